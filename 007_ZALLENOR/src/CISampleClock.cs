/*
 * Holds the counter-input sample clock: a source choice plus separate settings for internal,
 * implicit and external clocks. The CI task's Start reads only the one that matches the source.
 * The internal rate is rounded to a whole divider of 2e8 when it is read back.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// CI采样时钟设置类
    /// </summary>
    public class CISampleClock
    {
        /// <summary>
        /// 多功能卡或多功能卡子系统采样时钟源类型
        /// </summary>
        public CISampleClockSource Source { get; set; }

        public CIExternalSampleClock External { get; set; }

        public CIImplicitSampleClock Implicit { get; set; }

        /// <summary>
        /// This property is get-only, so the internal settings object can be changed but not
        /// replaced.
        /// </summary>
        public CIInternalSampleClock Internal { get; }

        internal CISampleClock()
        {
            Source = CISampleClockSource.Internal;
            Implicit = new CIImplicitSampleClock();
            Internal = new CIInternalSampleClock();
            External = new CIExternalSampleClock();
        }
    }

    /// <summary>
    /// 用于内部时钟设置的结构体
    /// </summary>
    public class CIInternalSampleClock
    {
        private double _rate;
        /// <summary>
        /// 多功能数据采集卡的采样时钟中对CI内部时钟的频率的设置
        /// 采样频率实际值会被取整分频，一般不是输入的频率值
        /// </summary>
        public double Rate
        {
            get
            {
                // The stored rate is turned into a whole divider of 200 MHz, and the getter
                // returns the rate that divider gives. A stored 3000 gives divider 66666 and reads
                // back as about 3000.03, while 1000 reads back exactly. A rate above 2e8 floors to
                // divider 0 and reads back as positive infinity.
                uint result = (uint)Math.Floor(2e8 / _rate);
                return 2e8 / (uint)result;
            }
            set
            {
                _rate = value;
                if (_rate <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate cannot less than or equal to 0");
                }
            }
        }

        internal CIInternalSampleClock()
        {
            Rate = 1000;
        }
    }

    public class CIImplicitSampleClock
    {
        public double ExpectedRate { get; set; }

        internal CIImplicitSampleClock()
        {
            ExpectedRate = 1000;
        }
    }

    /// <summary>
    /// 用于同步外部时钟设置的结构体
    /// </summary>
    public class CIExternalSampleClock
    {
        /// <summary>
        /// 外部采样时钟源，为物理地址号，用于设置CI采样时钟的源引脚
        /// </summary>
        /// <value>ClockTerminal</value>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 预期的外部采样时钟源的频率
        /// </summary>
        public double ExpectedRate { get; set; }

        internal CIExternalSampleClock()
        {
            ExpectedRate = 1000;
        }
    }
}
