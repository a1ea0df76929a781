/*
 * Chooses the CO channel clock, either internal at one of three fixed rates or external. It
 * exposes the resulting frequency in Hz, which JY5320COTask uses to convert pulses into ticks and
 * passes to the native timebase call.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责时基配置的读取
    /// </summary>
    public sealed class COTimebase
    {
        #region 构造函数
        internal COTimebase()
        {
            Source = COTimebaseSource.Internal100MHz;

            External = new COExternalTimebase();
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置CO计数通道的时钟源配置
        /// </summary>
        public COTimebaseSource Source { get; set; }

        /// <summary>
        /// 获取或设置CO计数通道使用外部时钟源时的配置信息
        /// </summary>
        public COExternalTimebase External { get; set; }
        #endregion


        #region 内部属性
        /// <summary>
        /// 根据时钟源的不同获取具体的时钟频率
        /// </summary>
        internal double ActualFreq
        {
            get
            {
                // The internal sources map to fixed rates of 100 MHz, 5 MHz and 100 kHz. External
                // reads External.Frequency, which is 100000000 unless changed. Any other value
                // throws.
                switch (Source)
                {
                    case COTimebaseSource.Internal100MHz:
                        return 100000000;

                    case COTimebaseSource.Internal5MHz:
                        return 5000000;

                    case COTimebaseSource.Internal100kHz:
                        return 100000;

                    case COTimebaseSource.External:
                        return External.Frequency;

                    default:
                        throw new NotImplementedException();
                }
            }
        }
        #endregion
    }
}
