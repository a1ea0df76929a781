/*
 * Holds two-edge separation settings: a timebase preset to the internal 200 MHz source, and two
 * input terminals that both start at Default. The CI task's Start routes the first terminal to the
 * counter's gate and the second to its auxiliary input.
 */
namespace ZALLENOR
{
    /// <summary>
    /// 两边沿测量通道类
    /// </summary>
    public sealed class TwoEdgeSeparation
    {
        internal TwoEdgeSeparation(uint channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal200MHz;
            //定义为第一个测量脉冲。
            FirstInputTerminal = InputTerminal.Default;
            //定义为第二个测量脉冲。
            SecondInputTerminal = InputTerminal.Default;
        }

        /// <summary>
        /// 计算各个脉冲时间间隔的时间基准
        /// </summary>
        public CITimebase Timebase { get; set; }
        /// <summary>
        /// 定义为第一个测量脉冲
        /// </summary>
        public InputTerminal FirstInputTerminal { get; set; }
        /// <summary>
        /// 定义为第二个测量脉冲
        /// </summary>
        public InputTerminal SecondInputTerminal { get; set; }
    }
}
