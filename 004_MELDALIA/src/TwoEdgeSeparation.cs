/*
 * Configures a counter channel to measure the separation between edges on two input terminals, and
 * reads the results back in both directions. The constructor picks default terminals for the
 * channel. ApplyOnboardItems and ReleaseOnboardItems register and free those terminals under the
 * task's hash code, and Commit pushes the settings to the driver in a fixed sequence. Each read
 * gets both directions from the driver; the overloads that take a SeparationType keep only one of
 * them.
 */
using System;
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示双边沿分离功能.
    /// </summary>
    [DebuggerDisplay("Count Type:TwoEdgeSep")]
    public class TwoEdgeSeparation : FunctionBase
    {
        internal TwoEdgeSeparation(JY5211Device device, uint channelID, int taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            // The timebase is created before its external terminal is set, because that assignment
            // goes through Timebase.External.
            this.Timebase = new CITimebase();
            this.Timebase.External.Terminal = (ClockTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, this.ChannelID);

            // The first input defaults to the channel's Gate terminal and the second to its Aux
            // terminal, which are the inputs Commit routes them to.
            this.FirstInputTerminal = ((InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, this.ChannelID));
            this.SecondInputTerminal = ((InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Aux, this.ChannelID));
        }

        /// <summary>
        /// 获取第一信号输入端.
        /// </summary>
        public InputTerminal FirstInputTerminal { get; set; }

        /// <summary>
        /// 获取第二信号输入端.
        /// </summary>
        public InputTerminal SecondInputTerminal { get; set; }

        /// <summary>
        /// 获取计时器时基相关配置对象.
        /// </summary>
        public CITimebase Timebase { get; set; }

        //override

        internal override void ApplyOnboardItems()
        {
            // Both signal terminals are always claimed; the external timebase terminal is claimed
            // only when the source is External.
            this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)this.FirstInputTerminal, this.TaskHashCode, false);
            this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)this.SecondInputTerminal, this.TaskHashCode, false);

            //External timebase
            if (this.Timebase.Source == CITimebaseSource.External)//如果是外部时间才需要占用外部IO口
            {
                this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)this.Timebase.External.Terminal, this.TaskHashCode, false);
            }
        }

        internal override void ReleaseOnboardItems()
        {
            // Without a device there is nothing to log out, so the method returns early.
            if (this.Device == null)
            {
                return;
            }

            this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)this.FirstInputTerminal, this.TaskHashCode);
            this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)this.SecondInputTerminal, this.TaskHashCode);

            //External timebase
            if (this.Timebase.Source == CITimebaseSource.External)//如果是外部时间才需要
            {
                // Release checks the current Source, so changing it between apply and release
                // changes which terminals get logged out.
                this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)this.Timebase.External.Terminal, this.TaskHashCode);
            }
        }

        internal override void Commit()
        {
            int retCode = 0;

            // Every step throws on a nonzero return code, so a failure leaves the channel with
            // only the earlier steps applied.
            retCode = JY5211Import.MELDALIA_CI_SetCounterType(this.Device.Handle, this.ChannelID, (int)CounterFunctionType.TwoEdgeSep);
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

            double actualTmbse = 0;
            // The timebase source and the external frequency are sent together, whichever source
            // is selected.
            retCode = JY5211Import.MELDALIA_CI_SetTimebase(this.Device.Handle, this.ChannelID, (int)this.Timebase.Source, this.Timebase.External.Frequency, out actualTmbse);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Timebase Failed.");
            }

            if (this.Timebase.Source == CITimebaseSource.External)
            {
                // Only an external timebase needs its terminal routed to the counter's source
                // input.
                retCode = JY5211Import.MELDALIA_CI_SetSourceTermianl(this.Device.Handle, this.ChannelID, (int)this.Timebase.External.Terminal);
                if (retCode != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
                }
            }
            
            // The first signal goes to the gate input and the second to the aux input.
            retCode = JY5211Import.MELDALIA_CI_SetGateTermianl(this.Device.Handle, this.ChannelID, (int)this.FirstInputTerminal);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }

            retCode = JY5211Import.MELDALIA_CI_SetAuxTermianl(this.Device.Handle, this.ChannelID, (int)this.SecondInputTerminal);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }
        }

        /// <summary>
        /// 从功能通道读取单个数据点.
        /// </summary>
        /// <param name="firstSeparation">First-Second's return value.</param>
        /// <param name="secondSeparation">Second-First's return value.</param>
        /// <param name="timeout">Read data timeout.</param>
        internal void ReadData(out double firstSeparation, out double secondSeparation, int timeout = 10000)
        {
            int retCode = 0;
            // Blocks for up to timeout (10,000 by default) and gets both separations from a single
            // driver call.
            retCode = JY5211Import.MELDALIA_CI_ReadSingleMeasureValue(this.Device.Handle, this.ChannelID, out firstSeparation, out secondSeparation, timeout);
            if (retCode != 0)
            {
                // The driver's return code is put in the message.
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed, string.Format("Read data failed, error code: {0}.", retCode));
            }
        }

        /// <summary>
        /// 从功能通道读取单个数据点.
        /// </summary>
        /// <param name="separation">The return value.</param>
        /// <param name="type">Second-First's return value or First-Second's return value.</param>
        /// <param name="timeout">Read data timeout.</param>
        internal void ReadData(out double separation, SeparationType type, int timeout = 10000)
        {
            double firstSeparation;
            double secondSeparation;
            // Delegates to the two-output overload, so it uses the same timeout and the same error
            // handling.
            this.ReadData(out firstSeparation, out secondSeparation, timeout);
            // Any value other than the two named types falls back to the first-to-second result.
            switch (type)
            {
                case SeparationType.FirstToSecond:
                    {
                        separation = firstSeparation;
                        break;
                    }
                case SeparationType.SecondToFirst:
                    {
                        separation = secondSeparation;
                        break;
                    }
                default:
                    {
                        separation = firstSeparation;
                        break;
                    }
            }
        }

        /// <summary>
        /// 从功能通道读取多个采样点.
        /// </summary>
        /// <param name="bufFirstSeparation">First-Second's return array.</param>
        /// <param name="bufSecondSeparation">Second-First's return array.</param>
        /// <param name="samplesToAcquire">Data capacity.</param>
        /// <param name="timeout">Read data timeout.</param>
        internal void ReadData(ref double[] bufFirstSeparation, ref double[] bufSecondSeparation, int samplesToAcquire, int timeout = 10000)
        {
            // Each buffer must hold at least samplesToAcquire values; for example, asking for 100
            // samples into a 50-element array throws.
            if (bufFirstSeparation.Length < samplesToAcquire || bufSecondSeparation.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            // Zero or negative counts are rejected before any driver call is made.
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
            }

            int retCode = 0;
            UInt64 actualSampsPerChanRead = 0;
            // Both arrays go to the driver in one call; the count is cast to uint only after the
            // check above has shown it is positive.
            retCode = JY5211Import.MELDALIA_CI_ReadMeasureValues(this.Device.Handle, this.ChannelID, bufFirstSeparation, bufSecondSeparation, (uint)samplesToAcquire, timeout, out actualSampsPerChanRead);
            if (retCode != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed, string.Format("Read data failed, error code: {0}.", retCode));
            }
        }

        /// <summary>
        /// 从功能通道读取多个采样点.
        /// </summary>
        /// <param name="bufSeparation">First-Second's return array or Second-First's return array.</param>
        /// <param name="type">First-Second's return array or Second-First's return array.</param>
        /// <param name="samplesToAcquire">Data capacity.</param>
        /// <param name="timeout">Read data timeout.</param>
        internal void ReadData(ref double[] bufSeparation, SeparationType type, int samplesToAcquire, int timeout = 10000)
        {
            // A scratch array of exactly samplesToAcquire elements receives the unwanted
            // direction, so it passes the length check in the two-buffer overload.
            double[] bufTemp = new double[samplesToAcquire];
            // FirstToSecond fills the caller's buffer from the first position; any other type,
            // including unnamed values, fills it from the second position.
            if (type == SeparationType.FirstToSecond)
            {
                this.ReadData(ref bufSeparation, ref bufTemp, samplesToAcquire, timeout);
            }
            else
            {
                this.ReadData(ref bufTemp, ref bufSeparation, samplesToAcquire, timeout);
            }
            // The scratch array is dropped, and a full garbage collection is forced after every
            // call.
            bufTemp = null;
            System.GC.Collect();
        }
    }
}
