/*
 * Holds the sample-clock settings of a counter task: which source paces buffered reads, plus one
 * settings object for each of the three sources. CISampleClock creates all three at once, so
 * switching Source never leaves a sub-object null. When the task starts in a non-Single mode, it
 * reads only the object that matches Source. The internal clock's rate is turned into an integer
 * division of 200 MHz when read, so the value passed on can differ slightly from the value that
 * was set.
 */
using System;

namespace TELTEZO
{
    public class CISampleClock
    {
        /// <summary>
        /// 获取或设置计数任务采样时钟源.\n
        /// <para>根据输入信号定义，选择的采样时钟源必须支持上升沿或者下降沿的有效脉冲。</para>
        /// </summary>
        public CISampleClockSource Source { get; set; }

        /// <summary>
        /// 重新采样的时钟信号外部输入.
        /// </summary>
        public CIExternalSampleClock External { get; set; }

        /// <summary>
        /// 隐式采样工作频率，Hz
        /// <para>Source = 0时，这个参数才生效。</para>
        /// </summary>
        public CIImplicitSampleClock Implicit { get; set; }

        /// <summary>
        /// 用于重新采样的内部时钟设置
        /// </summary>
        public CIInternalSampleClock Internal { get; }
        #region internal members
        internal CISampleClock()
        {
            // Internal is the default source, so a new task uses the internal divider clock unless
            // Source is changed.
            Source = CISampleClockSource.Internal;//先设置为内部时钟源

            Implicit = new CIImplicitSampleClock();
            Internal = new CIInternalSampleClock();
            External = new CIExternalSampleClock();
        }
        #endregion
    }

    /// <summary>
    /// 用于重新采样的内部时钟设置.
    /// </summary>
    public class CIInternalSampleClock
    {
        private double _rate = 0;
        private bool _ignoreFirstSampleClock = false;

        /// <summary>
        /// 获取或设置计数任务内部采样时钟频率，Hz.
        /// <para>该参数实际上可取的期望值为：200,000,000除以1到2^30的整数，从200,000,000逆推、向下取整计算得到的当前频率.</para>
        /// </summary>
        public double Rate
        {
            get
            {
                // The rate becomes an integer divider of 200 MHz, rounded down, and is then
                // converted back. For 3000 Hz, 200000000 / 3000 = 66666.67 floors to 66666, so the
                // getter returns about 3000.03 Hz. For 1000 Hz the division is exact and the
                // getter returns 1000.
                UInt32 count = (UInt32)Math.Floor(200000000.0 / _rate);
                return 200000000.0 / count;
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

        public bool IgnoreFirstSampleClock
        {
            get
            {
                return _ignoreFirstSampleClock;
            }
            set
            {
                _ignoreFirstSampleClock = value;
            }
        }
        #region internal members
        internal CIInternalSampleClock()
        {
            // The default goes through the setter, so it also passes the positive-rate check. The
            // first clock edge is ignored by default for the internal and external sources; the
            // implicit source has no such setting.
            Rate = 1000;//设置默认值
            _ignoreFirstSampleClock = true;
        }

        #endregion
    }


    /// <summary>
    /// 隐式采样时钟设置.
    /// </summary>
    public class CIImplicitSampleClock
    {
        /// <summary>
        /// 隐式采样工作频率，Hz.
        /// </summary>
        public double ExpectedRate { get; set; }

        #region internal members
        internal CIImplicitSampleClock()
        {
            ExpectedRate = 1000;
        }
        #endregion
    }


    /// <summary>
    /// 重新采样的时钟信号外部输入.\n
    /// <para>采用的端子中的信号必须支持上升沿或者下降沿的有效脉冲。</para>
    /// </summary>
    public class CIExternalSampleClock
    {
        private bool _ignoreFirstSampleClock = false;

        /// <summary>
        /// 用于重新采样的时钟信号输入端子.\n
        /// <para>The terminal that receives the clock signal.</para>
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 时钟有效沿为上升沿或下降沿的脉冲频率，Hz.
        /// </summary>
        public double ExpectedRate { get; set; }

        public bool IgnoreFirstSampleClock
        {
            get
            {
                return _ignoreFirstSampleClock;
            }
            set
            {
                _ignoreFirstSampleClock = value;
            }
        }

        #region internal members
        internal CIExternalSampleClock()
        {
            ExpectedRate = 1000;
            _ignoreFirstSampleClock = true;
        }
        #endregion
    }


}
