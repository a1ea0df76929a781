/*
 * Holds analog-output sample clock settings: which clock source to use and, for an external clock,
 * its input terminal and expected rate. Construction is internal. A new instance starts on the
 * internal source, with the external part already set to terminal ECLK at 10000 Hz for when the
 * source is switched.
 */
namespace ZALLENOR
{
    /// <summary>
    /// 模拟通道输出采样时钟的类
    /// </summary>
    public class AOSampleClock
    {
        /// <summary>
        /// 多功能卡或多功能卡子系统采样时钟源类型
        /// </summary>
        public AOSampleClockSource Source { get; set; }

        public AOExternalSampleClock External { get; set; }

        internal AOSampleClock()
        {
            Source = AOSampleClockSource.Internal;
            External = new AOExternalSampleClock();
        }
    }
    /// <summary>
    /// 用于同步外部时钟设置的结构体类
    /// </summary>
    public class AOExternalSampleClock
    {
        /// <summary>
        /// 外部时钟源，为物理触发地址号
        /// 输入接口的相应引脚
        /// </summary>
        /// <value>取值为ClockTerminal</value>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 预期的外部时钟源的频率，默认值10000Hz
        /// </summary>
        public double ExpectedRate { get; set; }

        internal AOExternalSampleClock()
        {
            Terminal = ClockTerminal.ECLK;
            ExpectedRate = 10000;
        }
    }
}
