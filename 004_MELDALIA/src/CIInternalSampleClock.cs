/*
 * Turns a requested internal sample rate into an integer divider of a 200 MHz base clock, and
 * reports back the rate that the divider actually gives.
 */
using System;
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示计数器功能通道的内部采样时钟配置对象.
    /// </summary>
    [DebuggerDisplay("Count InternalSampClk Rate={Rate}")]
    public class CIInternalSampleClock
    {
        private double _requiredSampleRate;
        internal uint Divder { get; private set; }

        /// <summary>
        /// 获取或设置计数器功能通道的内部采样的速率.
        /// </summary>
        public double Rate
        {
            // Reports the achieved rate, not the requested one.
            get { return (2.0E8 / this.Divder); }
            set
            {
                if (value <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, string.Format("The sampling rate must be greater than 0."));
                }
                if (value > CISampleClock.MaxSampleRate)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, string.Format("The maximum allowed sampling rate is {0}", CISampleClock.MaxSampleRate));
                }

                _requiredSampleRate = value;
                // Floor rounds the divider down, so the achieved rate is at or above the request:
                // 3,000,000 gives 66 and reads back as about 3,030,303, while 1000 gives 200,000
                // exactly.
                this.Divder = (uint)Math.Floor(2.0E8 / _requiredSampleRate);
            }
        }

        internal CIInternalSampleClock()
        {
            this.Rate = 1000;
        }
    }
}
