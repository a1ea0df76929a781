/*
 * Configures a counter channel as a two-pulse encoder with A and B phase inputs and an initial
 * count, and reads count values back. ApplyOnboardItems and ReleaseOnboardItems claim and free the
 * two input terminals under the task's hash code. Commit writes the settings to the driver in a
 * fixed order.
 */
using System;
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示两脉冲编码器功能.
    /// </summary>
    [DebuggerDisplay("Count Type:TwoPEncoder")]
    public class TwoPulseEncoder : FunctionBase
    {
        internal TwoPulseEncoder(JY5211Device device, uint channelID, int taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            // The count starts at 0; A defaults to the channel's Source terminal and B to its Aux
            // terminal, the same inputs Commit routes them to.
            this.InitialCount = 0;
            this.AInputTerminal = ((InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, this.ChannelID));
            this.BInputTerminal = ((InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Aux, this.ChannelID));
        }

        /// <summary>
        /// 获取或设置A相信号输入端.
        /// </summary>
        public InputTerminal AInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置B相信号输入端.
        /// </summary>
        public InputTerminal BInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置初始化的计数器值.
        /// </summary>
        public uint InitialCount { get; set; }

        //override

        internal override void ApplyOnboardItems()
        {
            // Only the two phase inputs are claimed, because this function configures no timebase.
            this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)this.AInputTerminal, this.TaskHashCode, false);
            this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)this.BInputTerminal, this.TaskHashCode, false);
        }

        internal override void ReleaseOnboardItems()
        {
            // Returns quietly when there is no device, so release can run without one.
            if (this.Device == null)
            {
                return;
            }

            // Logs out the same two terminals that were registered, under the same task hash code.
            this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)this.AInputTerminal, this.TaskHashCode);
            this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)this.BInputTerminal, this.TaskHashCode);
        }

        internal override void Commit()
        {
            int retCode = 0;

            // Each step throws on a nonzero return code, which leaves only the earlier steps
            // applied.
            retCode = JY5211Import.MELDALIA_CI_SetCounterType(this.Device.Handle, this.ChannelID, (int)CounterFunctionType.TwoPulseEncoder);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }

            // InitialCount is sent with the second parameter fixed at 0.
            retCode = JY5211Import.MELDALIA_CI_SetCounterParament(this.Device.Handle, this.ChannelID, this.InitialCount, 0);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }

            // Signal reversal is always written as 0.
            retCode = JY5211Import.MELDALIA_CI_SetSignalReverse(this.Device.Handle, this.ChannelID, 0);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Signal Reverse Failed.");
            }

            // A goes to the source input and B goes to the aux input.
            retCode = JY5211Import.MELDALIA_CI_SetSourceTermianl(this.Device.Handle, this.ChannelID, (int)this.AInputTerminal);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }

            retCode = JY5211Import.MELDALIA_CI_SetAuxTermianl(this.Device.Handle, this.ChannelID, (int)this.BInputTerminal);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }
        }

        /// <summary>
        /// 从功能通道读取单个数据点.
        /// </summary>
        /// <param name="count">数据点的数值.</param>
        internal void ReadData(out uint count)
        {
            int retCode = 0;
            // This single read takes no timeout and returns the count as an unsigned value.
            retCode = JY5211Import.MELDALIA_CI_ReadSingleCountValue(this.Device.Handle, this.ChannelID, out count);
            if (retCode != 0)
            {
                // The driver's return code is included in the message.
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed, string.Format("Read data failed, error code: {0}.", retCode));
            }
        }

        /// <summary>
        /// 从功能通道读取多个采样点.
        /// </summary>
        /// <param name="buf">数据的结果集.</param>
        /// <param name="samplesToAcquire">指定读取的采样数.</param>
        /// <param name="timeout">读数据的超时，单位为毫秒.</param>
        internal void ReadData(ref uint[] buf, int samplesToAcquire, int timeout = 10000)
        {
            // The buffer must hold at least samplesToAcquire values; with 0 or a negative count
            // this check passes, and the next one throws.
            if(buf.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
            }

            int retCode = 0;
            UInt64 actualSampsPerChanRead = 0;
            // The count is cast to uint only after it is known to be positive; timeout defaults to
            // 10,000.
            retCode = JY5211Import.MELDALIA_CI_ReadCountValues(this.Device.Handle, this.ChannelID, buf, (uint)samplesToAcquire, timeout, out actualSampsPerChanRead);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed, string.Format("Read data failed, error code: {0}.", retCode));
            }
        }

    }
}
