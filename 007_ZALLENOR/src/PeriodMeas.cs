/*
 * Holds period-measurement settings: a timebase preset to the internal 200 MHz source, and the
 * pulse input terminal, which the CI task's Start routes to the counter's gate when Type is
 * Period.
 */
namespace ZALLENOR
{
    /// <summary>
    /// 脉冲周期测量通道类
    /// </summary>
    public sealed class PeriodMeas
    {
        internal PeriodMeas(uint channelID)
        {
            Timebase = new CITimebase();
            Timebase.Source = CITimebaseSource.Internal200MHz;
            InputTerminal = ZALLENOR.InputTerminal.Default;
        }

        /// <summary>
        /// 脉冲周期测量中计算各个脉冲时间间隔的时间基准
        /// </summary>
        /// <value>CITimebase</value>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// 用于接收脉冲信号的物理输入端子
        /// </summary>
        /// <value>InputTerminal</value>
        public InputTerminal InputTerminal { get; set; }
    }
}
