/*
 * Holds the power-line frequency setting, 50 Hz unless changed after internal construction.
 */
namespace SOLLAREX
{
    public class PowerLineRejection
    {
        public PowerLineFrequency Frequency { get; set; }
        internal PowerLineRejection()
        {
            Frequency = PowerLineFrequency._50Hz;
        }
    }
}
