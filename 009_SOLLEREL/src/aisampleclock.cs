/*
 * Holds sample clock settings for acquisition: the clock source, which defaults to internal, and
 * an external clock description with an input terminal and an expected rate. The external settings
 * exist from construction whatever the source is, and the expected rate setter rejects values
 * outside 0 to 800.
 */
namespace SOLLEREL
{
    /// <summary>
    /// 表示AI采集采样时钟相关的属性
    /// </summary>
    public class AISampleClock
    {
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }

        /// <summary>
        /// 获取或设置采样时钟的类型，默认为内采样时钟
        /// </summary>
        public AISampleClockSource Source { get; set; }

        /// <summary>
        /// 获取或设置外部采样时钟(只有当Source属性等于AISampleClockSource.External时有效)
        /// </summary>
        public AIExternalSampleClock External { get; set; }
    }

    /// <summary>
    /// 表示AI采集采样时钟相关的属性
    /// </summary>
    public class AIExternalSampleClock
    {
        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.PFI2;
            // Goes through the validating ExpectedRate setter, so the default must lie in the 0 to
            // 800 range.
            ExpectedRate = 100.0;
        }

        /// <summary>
        /// 获取或设置采集模块外部时钟源输入端，默认为PFI2
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        private double _expectedRate { get; set; }
        /// <summary>
        /// 获取或设置外部预期采样率，有效范围0-800Hz，默认100Hz
        /// </summary>
        public double ExpectedRate
        {
            get
            {
                return _expectedRate;
            }
            set
            {
                // Both ends are inclusive: 0 and 800 are accepted, while 800.5 throws.
                if (value < 0.0 || value > 800.0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("The valid expected rate is between 0 to {0}", 800.0));
                }

                _expectedRate = value;
            }
        }
    }
}
