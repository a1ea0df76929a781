/*
 * Holds the terminal and frequency of an external counter timebase, used when CITimebase.Source
 * selects the external clock.
 */
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示计数输入采样时钟源为外部输入的配置对象.
    /// </summary>
    [DebuggerDisplay("CIExternalTimebase")]
    public sealed class CIExternalTimebase
    {
        /// <summary>
        /// 获取外部时钟输入端口.
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 获取外部时钟输入频率.
        /// </summary>
        public double Frequency { get; set; }

        internal CIExternalTimebase()
        {
            // Frequency stays 0 until it is set.
            this.Terminal = ClockTerminal.PFI0;
        }
    }
}
