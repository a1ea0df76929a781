/*
 * Stores the expected rate for a counter channel's implicitly clocked continuous task;
 * CISampleClock creates it, and its setter keeps the rate within (0, CISampleClock.MaxSampleRate].
 */
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示计数器功能通道的隐式连续任务的采样时钟配置对象.
    /// </summary>
    [DebuggerDisplay("Count ImplicitSampClk")]
    public class CIImplicitSampleClock
    {
        private double _rate;

        /// <summary>
        /// 获取和最大采样速率有关，最小读取速率.
        /// </summary>
        public double ExpectedRate
        {
            get { return this._rate; }
            set
            {
                if (value <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, string.Format("The sampling rate must be greater than 0."));
                }
                // The limit check is inclusive, so exactly 10,000,000 is stored while 10,000,000.1
                // throws.
                if (value > CISampleClock.MaxSampleRate)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, string.Format("The maximum allowed sampling rate is {0}", CISampleClock.MaxSampleRate));
                }
                _rate = value;
            }
        }

        internal CIImplicitSampleClock()
        {
            // The default goes through the setter, so it must itself lie within the allowed range.
            this.ExpectedRate = 1000;
        }
    }
}
