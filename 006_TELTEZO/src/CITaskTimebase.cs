/*
 * Describes the reference clock for frequency, period and pulse measurements: a source choice,
 * plus the terminal and frequency used when that source is external. ActualFreq turns the source
 * into hertz, and the task passes that value to the driver when it starts.
 */
using System;

namespace TELTEZO
{
    public sealed class CIExternalTimebase
    {

        /// <summary>
        /// 用于用于频率与周期测量的基准时钟计数端子.
        /// </summary>
        public InputTerminal Terminal { get; set; }

        /// <summary>
        /// 基准时钟频率，Hz,整数，范围在1Hz~100MHz之间.
        /// </summary>
        public double Frequency { get; set; }

        internal CIExternalTimebase()
        {
            Frequency = 100000000;
        }
    }

    public sealed class CITimebase
    {
        /// <summary>
        /// 获取或设置频率与周期测量的基准时钟.
        /// <para>可选内部时钟源或设定可用的外部时钟源.</para>
        /// </summary>
        public CITimebaseSource Source { get; set; }

        public CIExternalTimebase External { get; set; }


        internal double ActualFreq
        {
            get
            {
                // Each internal source has a fixed frequency. The external source reports whatever
                // Frequency holds, 100 MHz unless changed. Any unlisted source value throws
                // NotImplementedException.
                switch (Source)
                {
                    case CITimebaseSource.Internal100MHz:
                        return 100000000.0;
                    case CITimebaseSource.Internal5MHz:
                        return 5000000.0;
                    case CITimebaseSource.Internal100kHz:
                        return 100000.0;
                    case CITimebaseSource.External:
                        return External.Frequency;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        internal CITimebase()
        {
            Source = CITimebaseSource.Internal100MHz;
            External = new CIExternalTimebase();
        }
    }
}
