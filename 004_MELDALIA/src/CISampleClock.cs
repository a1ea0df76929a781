/*
 * Groups the three sample clock configurations of a counter channel and selects one of them
 * through Source. Each sub-object is created once here; its reference cannot be replaced, but its
 * settings can be changed. MaxSampleRate is the shared upper limit that all three rate setters
 * check.
 */
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示用于设置连续任务时，任务对应的采样时钟.
    /// </summary>
    [DebuggerDisplay("Count SampClk")]
    public class CISampleClock
    {
        /// <summary>
        /// 表示计数器功能通道的最大采样率.
        /// </summary>
        internal const double MaxSampleRate = 10000000.0;

        /// <summary>
        /// 计数器功能通道的采样时钟属性对象.
        /// </summary>
        public CISampleClockSource Source { get; set; }

        /// <summary>
        /// 获取外部时钟配置对象.
        /// </summary>
        public CIExternalSampleClock External { get; }

        /// <summary>
        /// 获取内部时钟配置对象.
        /// </summary>
        public CIInternalSampleClock Internal { get; }
        /// <summary>
        /// 获取隐式时钟配置对象.
        /// </summary>
        public CIImplicitSampleClock Implicit { get; }

        internal CISampleClock()
        {
            // Implicit is the default source.
            this.Source = CISampleClockSource.Implicit;

            this.External = new CIExternalSampleClock();
            this.Internal = new CIInternalSampleClock();
            this.Implicit = new CIImplicitSampleClock();
        }
    }
}
