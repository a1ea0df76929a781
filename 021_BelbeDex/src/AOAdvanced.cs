/*
 * Holds extra output switches that ConfigAndCommit reads on each commit. By default interpolation
 * is on and the rest are off, and the 10e6 center frequency is sent only when baseband mode is on.
 */
namespace BelbeDex
{
    public sealed class AOAdvanced
    {
        public bool EnableInverseSinc { get; set; }
        public bool EnableInterpolation { get; set; }
        public bool EnableOverflowProtection { get; set; }
        public bool EnableBasebandMode { get; set; }
        public double CenterFrequency { get; set; }

        internal AOAdvanced()
        {
            EnableInterpolation = true;
            EnableOverflowProtection = false;
            EnableInverseSinc = false;
            EnableBasebandMode = false;
            CenterFrequency = 10e6;
        }
    }
}
