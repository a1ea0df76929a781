/*
 * Describes one analog input channel: a fixed ID plus editable input range, coupling and
 * impedance.
 */
namespace DradeNor
{
    public sealed class AIChannel
    {
        public int ChannelID { get; }
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public AICoupling Coupling { get; set; }
        public AIImpedance Impedance { get; set; }

        /// <summary>
        /// Values are stored as given, and impedance falls back to 50 ohm when the caller omits it.
        /// </summary>
        internal AIChannel(int channelID, double rangeLow, double rangeHi, AICoupling coupling, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            ChannelID = channelID;
            RangeLow = rangeLow;
            RangeHigh = rangeHi;
            Coupling = coupling;
            Impedance = impedance;
        }
    }
}
