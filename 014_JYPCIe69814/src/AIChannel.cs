/*
 * Holds one analog input channel's settings. The channel number is fixed when the object is built,
 * while range, impedance and filter can still be changed afterwards; only code in this assembly
 * can build one.
 */
namespace JYPCIe69814
{
    public sealed class AIChannel
    {
        public int ChannelID { get; }
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public AIImpedance Impedance { get; set; }
        public AIFilter Filter { get; set; }

        internal AIChannel(int channelID, double rangeLow, double rangeHigh, AIImpedance impedance, AIFilter filter)
        {
            ChannelID = channelID;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Impedance = impedance;
            Filter = filter;
        }
    }
}
