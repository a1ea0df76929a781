/*
 * Holds the AI sample-clock choice, which defaults to Internal. External clock settings (terminal
 * ECLK, expected rate 10000) are created up front and kept in External even while Source is
 * Internal. Both constructors are internal, so only the library creates these objects.
 */
namespace ZALLENOR
{
    /// <summary>
    /// 采样时钟
    /// </summary>
    public class AISampleClock
    {
        /// <summary>
        /// 采样时钟的源
        /// </summary>
        public AISampleClockSource Source { get; set; }
        public AIExternalSampleClock External { get; set; }

        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }
    }

    public class AIExternalSampleClock
    {
        /// <summary>
        /// 外部输入采样时钟使用的管脚
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 外部输入时钟的期望频率
        /// </summary>
        public double ExpectedRate { get; set; }

        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.ECLK;
            ExpectedRate = 10000;
        }
    }
}
