namespace ZALLENOR
{
    /// <summary>
    /// AI通道的设置
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// 通道号
        /// </summary>
        public int ChannelID { get; private set; }
        /// <summary>
        /// 采集量程的下限
        /// </summary>
        public double RangeLow { get; set; }
        /// <summary>
        /// 采集量程的上限
        /// </summary>
        public double RangeHigh { get; set; }
        /// <summary>
        /// /终端配置
        /// </summary>
        public AITerminal Terminal { get; set; }

        /// <summary>
        /// AI通道的构造函
        /// </summary>
        /// <param name="channelId">通道号</param>
        /// <param name="rangeLow">量程下限, 需要和ADRange参数中的量程相匹配</param>
        /// <param name="rangeHigh">量程上限, 需要和ADRange参数中的量程相匹配</param>
        /// <param name="terminalCfg">终端配置</param>
        public AIChannel(int channelId, double rangeLow, double rangeHigh, AITerminal terminalCfg = AITerminal.NRSE)
        {
            // Stores the range bounds exactly as given. Nothing here checks that RangeLow is below
            // RangeHigh or that the pair matches a range the card supports.
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Terminal = terminalCfg;
        }
    }
}
