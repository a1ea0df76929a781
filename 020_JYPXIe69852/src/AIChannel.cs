/*
 * Holds one channel's input range, coupling and impedance; only code in this assembly can create
 * it, and the channel number cannot change afterwards.
 */
namespace JYPXIe69852
{
    public sealed class AIChannel
    {
        public int ChannelID { get; }
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public AICoupling Coupling { get; set; }
        public AIImpedance Impedance { get; set; }

        internal AIChannel(int channelID, double rangeLow, double rangeHi, AICoupling coupling, AIImpedance impedance)
        {
            ChannelID = channelID;
            RangeLow = rangeLow;
            RangeHigh = rangeHi;
            Coupling = coupling;
            Impedance = impedance;
        }
    }
}
