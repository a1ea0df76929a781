/*
 * Holds frequency-measurement settings: a timebase preset to the internal 200 MHz source, and the
 * pulse input terminal, which the CI task's Start routes to the counter's gate.
 */
namespace ZALLENOR
{
    /// <summary>
    /// 脉冲频率测量通道类
    /// </summary>
    public sealed class FrequencyMeas
    {
        internal FrequencyMeas(uint channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal200MHz;
            InputTerminal = ZALLENOR.InputTerminal.Default;
        }

        /// <summary>
        /// 计算各个脉冲时间间隔的时间基准
        /// </summary>
        /// <value>时钟时基</value>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// 用于接收脉冲信号的物理输入端子
        /// </summary>
        /// <value>InputTerminal</value>
        public InputTerminal InputTerminal { get; set; }
    }
}
