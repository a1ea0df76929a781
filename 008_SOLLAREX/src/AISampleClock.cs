/*
 * Holds the AI sample-clock choice and the external clock's terminal and expected rate. Internal
 * constructors create both objects with their defaults.
 */
namespace SOLLAREX
{
    /// <summary>
    /// 表示AI采集采样时钟相关的属性
    /// </summary>
    public sealed class AISampleClock
    {
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            // External is get-only, so this one instance stays for the clock's lifetime, and
            // callers edit its Terminal and ExpectedRate in place.
            External = new AIExternalSampleClock();
        }

        /// <summary>
        /// 获取或设置采样时钟的类型，默认为内采样时钟
        /// </summary>
        public AISampleClockSource Source { get; set; }

        /// <summary>
        /// 获取外部采样时钟(只有当Source属性等于AISampleClockSource.External时有效)
        /// </summary>
        public AIExternalSampleClock External { get; }
    }

    /// <summary>
    /// 表示AI外部采样时钟相关的属性
    /// </summary>
    public sealed class AIExternalSampleClock
    {
        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.PFI2;
            ExpectedRate = 100.0;
        }

        /// <summary>
        /// 获取或设置外部时钟源输入端，默认为PFI2
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 获取或设置外部预期采样率，默认100Hz
        /// </summary>
        public double ExpectedRate { get; set; }
    }
}
