/*
 * Selects the counter timebase, either internal 200 MHz (the default) or external, and holds the
 * external terminal and frequency used when External is chosen.
 */
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 计数器功能通道对象，存储时钟输入源的相关配置.
    /// </summary>
    [DebuggerDisplay("CITimebase")]
    public sealed class CITimebase
    {
        /// <summary>
        /// 获取时钟输入源类型.
        /// </summary>
        public CITimebaseSource Source { get; set; }

        /// <summary>
        /// 获取外部时钟输入参数配置.
        /// </summary>
        public CIExternalTimebase External { get; set; }

        internal CITimebase()
        {
            this.Source = CITimebaseSource.Internal200MHz;

            // Created up front, so External is non-null until it is replaced.
            this.External = new CIExternalTimebase();
        }
    }
}
