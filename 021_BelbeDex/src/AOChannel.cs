/*
 * Holds one output channel's range, digital gain and delay, which ConfigChannel reads on each
 * commit.
 */
namespace BelbeDex
{
    /// <summary>
    /// 某一通道的属性配置
    /// </summary>
    public sealed class AOChannel
    {
        /// <summary>
        /// 通道ID [0,1]
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary>
        /// 输出电压下限
        /// </summary>
        public double RangeLow { get; set; }

        /// <summary>
        /// 输出电压上限
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// 数字增益
        /// </summary>
        public double Gain { get; set; }

        /// <summary>
        /// 通道延迟
        /// </summary>
        public double Delay { get; set; }

        internal AOChannel(int channelId, double rangeLow, double rangeHigh, double gain, double delay)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Gain = gain;
            Delay = delay;
            // The range is snapped at once to the smallest supported span that holds it, so
            // RangeLow and RangeHigh may widen here, e.g. [-1, 1] becomes [-1.25, 1.25]; limits
            // beyond ±5 throw.
            BelbeDexAOTask.GetAdjustedRange(this);
        }
    }
}
