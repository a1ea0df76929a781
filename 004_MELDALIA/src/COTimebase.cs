/*
 * Holds the counter's clock source choice and, for an external source, its input terminal and
 * frequency. ActualFreq turns the choice into a rate in Hz that the task uses to convert pulse
 * timings into ticks.
 */
using System;

namespace MELDALIA
{
    /// <summary>
    /// 外部Sample时钟源
    /// </summary>
    public sealed class COExternalTimebase
    {
        /// <summary>
        /// 外部信号输入点
        /// </summary>
        public ClockTerminal Terminal { get; set; }
        /// <summary>
        /// 外部信号的频率 单位Hz
        /// </summary>
        public double Frequency { get; set; }
        internal COExternalTimebase()
        {
            Terminal = ClockTerminal.PFI0;
        }
    }
    /// <summary>
    /// Sample时钟源配置类
    /// </summary>
    public sealed class COTimebase
    {
        /// <summary>
        /// 采样时钟源
        /// </summary>
        public COTimebaseSource Source { get; set; }
        /// <summary>
        /// 外部时钟配置
        /// </summary>
        public COExternalTimebase External { get; set; }

        /// <summary>
        /// Returns fixed rates for the internal sources. For External it returns the user-set
        /// Frequency, which is 0 unless assigned, and any other enum value throws.
        /// </summary>
        internal Double ActualFreq
        {
            get
            {
                switch (this.Source)
                {
                    case COTimebaseSource.Internal200MHz:
                        return 200000000d;
                    case COTimebaseSource.Internal5MHz:
                        return 5000000d;
                    case COTimebaseSource.Internal100kHz:
                        return 100000d;
                    case COTimebaseSource.External:
                        return this.External.Frequency;
                    default:
                        throw new NotImplementedException();
                }
            }
        }
        internal COTimebase()
        {
            // Defaults to the 200 MHz internal clock; the task constructor then replaces the PFI0
            // external terminal with the channel's default.
            this.Source = COTimebaseSource.Internal200MHz;
            this.External = new COExternalTimebase();
        }
    }
}
