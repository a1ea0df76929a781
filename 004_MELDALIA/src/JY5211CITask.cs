using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace MELDALIA
{
    public sealed class JY5211CITask
    {
        /// <summary>
        /// Written by the buffer status properties, so reading AvailableSamples or
        /// TransferedSamples also refreshes the other cached value.
        /// </summary>
        private int _result = 0;
        private UInt64 _availableSamples = 0;
        private UInt64 _transferedSamples = 0;
        private bool _overflow = false;
        private bool _isRuning = false;
        private CIType _type = CIType.EdgeCounting;
        private CIMode _mode = CIMode.Single;
        private int _samplesToAcquire = 100;
        private readonly JY5211Device _devHandle;
        private UInt32 _channelID;

        /// <summary>
        /// Shared setup for both public constructors: Single mode, edge counting, 100 samples and
        /// an immediate trigger.
        /// </summary>
        private JY5211CITask(Int32 channel)
        {
            _isRuning = false;
            _channelID = (UInt32)channel;
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;
            _samplesToAcquire = 100;
            SampleClock = new CISampleClock();
            Trigger = new CITrigger(CITriggerType.Immediate);
            Sync = new Sync();
        }

        public JY5211CITask(Int32 slotNum, Int32 channel)
            : this(channel)
        {
            _devHandle = JY5211Device.GetInstance((UInt16)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed.");
            }

            // Every function object is built up front with this task's hash code as its
            // resource-owner ID; Type only chooses which one Start uses.
            EdgeCounting = new EdgeCounting(_devHandle, (UInt32)channel, GetHashCode());
            FrequencyMeas = new FrequencyMeas(_devHandle, (UInt32)channel, GetHashCode());
            PeriodMeas = new PeriodMeas(_devHandle, (UInt32)channel, GetHashCode());
            PulseMeas = new PulseMeas(_devHandle, (UInt32)channel, GetHashCode());
            TwoEdgeSeparation = new TwoEdgeSeparation(_devHandle, (UInt32)channel, GetHashCode());
            QuadEncoder = new QuadEncoder(_devHandle, (UInt32)channel, GetHashCode());
            TwoPulseEncoder = new TwoPulseEncoder(_devHandle, (UInt32)channel, GetHashCode());
            SignalExport = new CISignalExport(_devHandle, channel);
        }

        public JY5211CITask(String boardName, Int32 channel)
            : this(channel)
        {
            _devHandle = JY5211Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed.");
            }
            EdgeCounting = new EdgeCounting(_devHandle, (UInt32)channel, GetHashCode());
            FrequencyMeas = new FrequencyMeas(_devHandle, (UInt32)channel, GetHashCode());
            PeriodMeas = new PeriodMeas(_devHandle, (UInt32)channel, GetHashCode());
            PulseMeas = new PulseMeas(_devHandle, (UInt32)channel, GetHashCode());
            TwoEdgeSeparation = new TwoEdgeSeparation(_devHandle, (UInt32)channel, GetHashCode());
            QuadEncoder = new QuadEncoder(_devHandle, (UInt32)channel, GetHashCode());
            TwoPulseEncoder = new TwoPulseEncoder(_devHandle, (UInt32)channel, GetHashCode());
            SignalExport = new CISignalExport(_devHandle, channel);
        }
        /// <summary>
        /// Bytes per sample in the onboard buffer: 4 for counts and encoder positions, 8 for
        /// time-based measurements. CheckParams uses it to cap finite buffer size.
        /// </summary>
        private int SizeOfSample
        {
            get
            {
                int SizeOfSample;

                switch (Type)
                {
                    case CIType.EdgeCounting:
                        SizeOfSample = sizeof(UInt32);
                        break;
                    case CIType.Frequency:
                        SizeOfSample = sizeof(UInt64);
                        break;
                    case CIType.Period:
                        SizeOfSample = sizeof(UInt64);
                        break;
                    case CIType.Pulse:
                        SizeOfSample = sizeof(UInt64);
                        break;
                    case CIType.QuadEncoder:
                        SizeOfSample = sizeof(UInt32);
                        break;
                    case CIType.TwoEdgeSeparation:
                        SizeOfSample = sizeof(UInt64);
                        break;
                    case CIType.TwoPulseEncoder:
                        SizeOfSample = sizeof(UInt32);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                return SizeOfSample;
            }
        }

        #region Public Methods

        /*****************Public Properties*******************/

        public bool IsRuning
        {
            get { return _isRuning; }
        }

        public CIType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public UInt64 AvailableSamples
        {
            get
            {
                /* If the task is not started, return 0 */
                if (!IsRuning)
                {
                    return 0;
                }

                // The overflow flag is checked on every read, so an overflow is raised as an
                // exception the next time either count is queried.
                _result = JY5211Import.MELDALIA_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overflow);
                if (_result != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CheckBufferFailed, SolbeNor.GetErrorCodeMessage(_result, GetType()));
                }
                if (_overflow)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "An overflow error occurred in the onboard data buffer.");
                }
                return _availableSamples;
            }
        }

        public UInt64 TransferedSamples
        {
            get
            {
                /* If the task is not started, return 0 */
                if (!IsRuning)
                {
                    return 0;
                }
                _result = JY5211Import.MELDALIA_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overflow);
                if (_result != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CheckBufferFailed, string.Format("Check buffer status failed, error code = {0}", _result));
                }
                if (_overflow)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "An overflow error occurred in the onboard data buffer.");
                }
                return _transferedSamples;
            }
        }

        public CIMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public Int32 SamplesToAcquire
        {
            get { return _samplesToAcquire; }
            set { _samplesToAcquire = value; }
        }

        public CITrigger Trigger { get; set; }

        public JY5211Device Device
        {
            get { return _devHandle; }
        }

        public Sync Sync { get; set; }

        public CISampleClock SampleClock { get; set; }

        public UInt32 ChannelID
        {
            get { return _channelID; }
        }

        public EdgeCounting EdgeCounting { get; set; }

        public FrequencyMeas FrequencyMeas { get; set; }

        public PeriodMeas PeriodMeas { get; set; }

        public PulseMeas PulseMeas { get; set; }

        public TwoEdgeSeparation TwoEdgeSeparation { get; set; }

        public QuadEncoder QuadEncoder { get; set; }

        public TwoPulseEncoder TwoPulseEncoder { get; set; }

        public CISignalExport SignalExport { get; set; }

        /// <summary>
        /// This function configures parameters and starts the sample.
        /// </summary>
        /// <exception cref="JYDriverException"></exception>
        public void Start()
        {
            // Checks run before any resource is reserved, so a failure here leaves nothing to
            // release.
            CheckParams();
            FunctionBase func;
            switch (Type)
            {
                case CIType.EdgeCounting:
                    func = EdgeCounting;
                    break;
                case CIType.Frequency:
                    // Only the frequency and period objects are given the task's mode and sample
                    // clock source; the other measurement types do not receive them here.
                    FrequencyMeas.Mode = Mode;
                    FrequencyMeas.SampleClkSource = SampleClock.Source;
                    func = FrequencyMeas;
                    break;
                case CIType.Period:
                    PeriodMeas.Mode = Mode;
                    PeriodMeas.SampleClkSource = SampleClock.Source;
                    func = PeriodMeas;
                    break;
                case CIType.Pulse:
                    func = PulseMeas;
                    break;
                case CIType.TwoEdgeSeparation:
                    func = TwoEdgeSeparation;
                    break;
                case CIType.QuadEncoder:
                    func = QuadEncoder;
                    break;
                case CIType.TwoPulseEncoder:
                    func = TwoPulseEncoder;
                    break;
                default:
                    throw new NotImplementedException();
            }

            try
            {
                // Task-level resources are reserved before the common config and the function's
                // own resources, so a reserved-resource error stops setup before hardware is
                // changed.
                ApplyOnboardItems();
                CommitCommonConfiguration();
                func.ApplyOnboardItems();
                func.Commit();
                SignalExport.Arm();
            }
            catch (Exception ex)
            {
                // On any setup failure both sets of reservations are released so another task can
                // claim the channel. The rethrow keeps the original exception and its type.
                ReleaseOnboardItems();
                func.ReleaseOnboardItems();
                throw;
            }

            int result = 0;
            result = JY5211Import.MELDALIA_CI_Start(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                // The hardware start can still fail after everything is reserved, so resources are
                // released again before throwing.
                ReleaseOnboardItems();
                func.ReleaseOnboardItems();
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(result, GetType()));
            }

            // The task is marked running only after the hardware start succeeds, so read methods
            // fail before that point.
            Device.AddRuningTask(GetHashCode());
            _isRuning = true;
        }

        /// <summary>
        /// This function sends software trigger signal.
        /// </summary>
        /// <exception cref="JYDriverException"></exception>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            result = JY5211Import.MELDALIA_CI_SendSoftTrigger(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SendSoftTirggerFailed, string.Format("Send software trigger signal failed, error code = {0}", result));
            }
        }

        /// <summary>
        /// This function stops the sample(including finite and continuous sample).
        /// </summary>
        /// <exception cref="JYDriverException"></exception>
        public void Stop()
        {
            // Cleared first so the buffer status properties return 0 right away, even if the stop
            // call below throws.
            _isRuning = false;
            // Removes every exported signal route but keeps the export list, so the next Start
            // arms the routes again.
            SignalExport.Reset();
            FunctionBase func;
            switch (Type)
            {
                case CIType.EdgeCounting:
                    func = EdgeCounting;
                    break;
                case CIType.Frequency:
                    func = FrequencyMeas;
                    break;
                case CIType.Period:
                    func = PeriodMeas;
                    break;
                case CIType.Pulse:
                    func = PulseMeas;
                    break;
                case CIType.TwoEdgeSeparation:
                    func = TwoEdgeSeparation;
                    break;
                case CIType.QuadEncoder:
                    func = QuadEncoder;
                    break;
                case CIType.TwoPulseEncoder:
                    func = TwoPulseEncoder;
                    break;
                default:
                    throw new NotImplementedException();
            }
            ReleaseOnboardItems();
            func.ReleaseOnboardItems();
            Device.RemoveRuningTask(GetHashCode());
            // The hardware stop is skipped when the device handle is zero, but resources are still
            // released above.
            if (Device.Handle != IntPtr.Zero)
            {
                int result = 0;
                result = JY5211Import.MELDALIA_CI_Stop(_devHandle.Handle, _channelID);
                if (result != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.StopTaskFailed, string.Format("Stop task failed, error code = {0}", result));
                }
            }
        }

        /// <summary>
        /// This function gets a sample measurement from the counter that is configured for edge counting or QEI with sample
        /// mode set to Single.
        /// </summary>
        /// <param name="count">The edge count read from the counter.</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadSinglePoint(out UInt32 count)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }
            switch (Type)
            {
                case CIType.EdgeCounting:
                    EdgeCounting.ReadData(out count);
                    return;
                case CIType.QuadEncoder:
                    QuadEncoder.ReadData(out count);
                    return;
                case CIType.TwoPulseEncoder:
                    TwoPulseEncoder.ReadData(out count);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufCount">The preallocated buffer to contain the samples read from the device.</param>
        /// <param name="samplesToAcquire">Specifies the number of pulse counts to read from each counter buffer. 
        /// If samplesToAcquire is greater than the number of available pulse counts, the function times out after timeout seconds.
        /// If samplesToAcquire exceeds the active buffer size, the task cannot read all the pulse counts from the device.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested pulse counts. 
        /// This value also applies to waiting for channel arming, if applicable.
        /// To specify an infinite wait, pass -1 (timeout only applies to EdgeCounting and QuadEncoder task type). 
        /// This value also applies to waiting for channel arming, if applicable.</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref UInt32[] bufCount, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "The current sample mode is not applicable to this method overload.");
            }
            switch (Type)
            {
                case CIType.EdgeCounting:
                    EdgeCounting.ReadData(ref bufCount, samplesToAcquire, timeout);
                    return;
                case CIType.QuadEncoder:
                    QuadEncoder.ReadData(ref bufCount, samplesToAcquire, timeout);
                    return;
                case CIType.TwoPulseEncoder:
                    TwoPulseEncoder.ReadData(ref bufCount, samplesToAcquire, timeout);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufCount">The preallocated buffer to contain the samples read from the device.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read the sample. 
        /// To specify an infinite wait, pass -1 (timeout only applies to EdgeCounting and QuadEncoder task type).</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref UInt32[] bufCount, Int32 timeout = 10000)
        {
            // Reads as many samples as the buffer holds; a null buffer throws here before the
            // running check.
            ReadData(ref bufCount, bufCount.Length, timeout);
        }

        /// <summary>
        /// This function gets a sample measurement from the counter that is configured for frequency or period measurement 
        /// with sample mode set to Single.
        /// </summary>
        /// <param name="measurement">The measurement read from the counter.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read the sample. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable.</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadSinglePoint(out Double measurement, Int32 timeout = 10000)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }
            switch (Type)
            {
                case CIType.Frequency:
                    FrequencyMeas.ReadData(out measurement, timeout);
                    return;
                case CIType.Period:
                    PeriodMeas.ReadData(out measurement, timeout);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufMeasurement">The preallocated buffer to contain the samples read from the device.</param>
        /// <param name="samplesToAcquire">Specifies the number of measurement to read. 
        /// If samplesToAcquire is greater than the number of available measurements, the function times out after timeout seconds.
        /// If samplesToAcquire exceeds the active buffer size, the task cannot read all the pulse counts from the device</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested measurement. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref Double[] bufMeasurement, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "The current sample mode is not applicable to this method overload.");
            }
            switch (Type)
            {
                case CIType.Frequency:
                    FrequencyMeas.ReadData(ref bufMeasurement, samplesToAcquire, timeout);
                    return;
                case CIType.Period:
                    PeriodMeas.ReadData(ref bufMeasurement, samplesToAcquire, timeout);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufMeasurement">The measurement read from the counter.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested measurement. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref Double[] bufMeasurement, Int32 timeout = 10000)
        {
            ReadData(ref bufMeasurement, bufMeasurement.Length, timeout);
        }

        /// <summary>
        /// This function gets a sample measurement from the counter that is configured for pulse or twoEdgeSeparation measurement 
        /// with sample mode set to Single.
        /// </summary>
        /// <param name="measurement1">The first element stands for the width of the pulse or the time between start edge and stop edge.</param>
        /// <param name="measurement2">The second element stands for the low time of the pulse.
        /// If the task is twoEdgeSeparation measurement, it will be ignored.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read the sample. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable.</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadSinglePoint(out Double measurement1, out Double measurement2, Int32 timeout = 10000)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }
            switch (Type)
            {
                case CIType.Pulse:
                    PulseMeas.ReadData(out measurement1, out measurement2, timeout);
                    return;
                case CIType.TwoEdgeSeparation:
                    TwoEdgeSeparation.ReadData(out measurement1, out measurement2, timeout);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufMeasurement1">The first element stands for the width of the pulse or the time between start edge and stop edge.</param>
        /// <param name="bufMeasurement2">The second element stands for the low time of the pulse. 
        /// If the task is twoEdgeSeparation measurement, it will be ignored.</param>
        /// <param name="samplesToAcquire">Specifies the number of pulse to read. 
        /// If samplesToAcquire is greater than the number of available measurements, the function times out after timeout seconds.
        /// If samplesToAcquire exceeds the active buffer size, the task cannot read all the pulse counts from the device</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested measurement. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref Double[] bufMeasurement1, ref Double[] bufMeasurement2, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                    "The current sample mode is not applicable to this method overload.");
            }
            switch (Type)
            {
                case CIType.Pulse:
                    PulseMeas.ReadData(ref bufMeasurement1, ref bufMeasurement2, samplesToAcquire, timeout);
                    return;
                case CIType.TwoEdgeSeparation:
                    TwoEdgeSeparation.ReadData(ref bufMeasurement1, ref bufMeasurement2, samplesToAcquire, timeout);
                    return;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
                        "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// This function reads samples from the counter buffer into a preallocated buffer.
        /// </summary>
        /// <param name="bufMeasurement1">The first element stands for the width of the pulse or the time between start edge and stop edge.</param>
        /// <param name="bufMeasurement2">The second element stands for the low time of the pulse. 
        /// If the task is twoEdgeSeparation measurement, it will be ignored.</param>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested measurement. 
        /// To specify an infinite wait, pass -1.This value also applies to waiting for channel arming, if applicable</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref Double[] bufMeasurement1, ref Double[] bufMeasurement2, Int32 timeout = 10000)
        {
            // Both buffers must be the same length because a single sample count is used for both
            // of them.
            if (bufMeasurement1.Length != bufMeasurement2.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The size of the two buffers must be equal.");
            }
            ReadData(ref bufMeasurement1, ref bufMeasurement2, bufMeasurement1.Length, timeout);
        }

        /// <summary>
        /// This function waits for the counting task to finish, time out, return false if not finished at time out. 
        /// Otherwise, return true. 
        /// </summary>
        /// <param name="timeout">The time, in milliseconds, to wait for the function to read all the requested data. To wait indefinitely, 
        /// pass -1.</param>
        /// <exception cref="JYDriverException"></exception>
        /// <returns>true - success; false - time out</returns>
        public bool WaitUntilDone(Int32 timeout = -1)
        {
            // A task that is not running counts as done. Continuous mode never finishes, so it
            // returns false at once without waiting.
            if (!IsRuning)
            {
                return true;
            }
            if (Mode == CIMode.Continuous)
            {
                return false;
            }
            if (Mode == CIMode.Single)
            {
                return true;
            }

            int result = 0;
            UInt64 acquired = 0;
            UInt64 available = 0;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            Boolean overflow;
            // A timeout of -1 waits with no limit; other values are compared with elapsed
            // milliseconds, polling about every 20 ms.
            while (stopwatch.ElapsedMilliseconds <= timeout || timeout == -1)
            {
                result = JY5211Import.MELDALIA_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out acquired, out available, out overflow);
                if (result != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CheckBufferFailed,
                        string.Format("Check buffer status failed, error code = {0}", result));
                }
                // Done when the two counts reported by the buffer status call add up to at least
                // SamplesToAcquire. With SamplesToAcquire 100, counts of 60 and 40 return true.
                if (acquired + available >= (UInt64)SamplesToAcquire)
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }


        //destructor
        ~JY5211CITask()
        {
            // The finalizer only releases reservations and the running-task entry while the device
            // handle is still open; the hardware is not stopped here.
            if (Device != null && Device.Handle != IntPtr.Zero)
            {
                FunctionBase func;
                switch (Type)
                {
                    case CIType.EdgeCounting:
                        func = EdgeCounting;
                        break;
                    case CIType.Frequency:
                        func = FrequencyMeas;
                        break;
                    case CIType.Period:
                        func = PeriodMeas;
                        break;
                    case CIType.Pulse:
                        func = PulseMeas;
                        break;
                    case CIType.TwoEdgeSeparation:
                        func = TwoEdgeSeparation;
                        break;
                    case CIType.QuadEncoder:
                        func = QuadEncoder;
                        break;
                    case CIType.TwoPulseEncoder:
                        func = TwoPulseEncoder;
                        break;
                    default:
                        throw new NotImplementedException();
                }
                ReleaseOnboardItems();
                func.ReleaseOnboardItems();
                Device.RemoveRuningTask(GetHashCode());
            }
        }
        #endregion

        #region Private Methods
        private void ApplyOnboardItems()
        {
            // The counter is reserved exclusively; terminals shared with other tasks, like the
            // clock and trigger inputs, are reserved without exclusivity.
            Device.ResourceManager.Register(OnboardItemType.Counter, (int)ChannelID, GetHashCode(), true);
            if (SampleClock.Source == CISampleClockSource.External)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, GetHashCode(), false);
            }
            // A slave does not reserve its digital trigger source; only its trigger routing
            // terminal is reserved.
            if (Trigger.Type == CITriggerType.Digital && Sync.Topology != SyncTopology.Slave)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, GetHashCode(), false);
            }
            if (Sync.Topology == SyncTopology.Master)
            {
                // The master must own the trigger routing terminal exclusively; slaves share it
                // without exclusivity, so several slaves can listen on one line.
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)Sync.TriggerRouting, GetHashCode(), true);
            }
            else if (Sync.Topology == SyncTopology.Slave)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)Sync.TriggerRouting, GetHashCode(), false);
            }
        }

        /// <summary>
        /// Must mirror ApplyOnboardItems condition for condition, or reservations would be left
        /// behind or logged out twice.
        /// </summary>
        private void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.Counter, (int)ChannelID, GetHashCode());
            if (SampleClock.Source == CISampleClockSource.External)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, GetHashCode());
            }
            if (Trigger.Type == CITriggerType.Digital && Sync.Topology != SyncTopology.Slave)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, GetHashCode());
            }
            if (Sync.Topology == SyncTopology.Master)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)Sync.TriggerRouting, GetHashCode());
            }
            else if (Sync.Topology == SyncTopology.Slave)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)Sync.TriggerRouting, GetHashCode());
            }
        }

        private void CheckParams()
        {
            if (!Device.ReferenceClock.Locked)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "The PLL is unlocked. Please check the reference clock configuration");
            }
            if (Sync.Topology != SyncTopology.Independent && Device.ReferenceClock.ActualSource != ReferenceClockSource.PXIe_Clk100)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SyncParameterInvalid, "To enable multi-card synchronization, PXIe_Clk100 must be used as the reference clock source");
            }
            // Finite buffers are capped at 67108864 bytes. With 8-byte samples the limit is
            // 8388608 samples; with 4-byte samples it is 16777216.
            if (Mode == CIMode.Finite && SamplesToAcquire * SizeOfSample > 67108864)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PointInvalidInFiniteMode, 
                    string.Format("Requeste buffer length (samples to acquire) exceeds the limit of {0} samples.", 67108864 / SizeOfSample));
            }
        }

        private void CommitCommonConfiguration()
        {
            int result;
            result = JY5211Import.MELDALIA_CI_EnableChannel(Device.Handle, ChannelID);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Channel Number Parameter Invalid");
            }
            result = JY5211Import.MELDALIA_CI_SetSampleMode(Device.Handle, ChannelID, (Int32)Mode);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "Config Sampele Mode Parameter Failed.");
            }
            result = JY5211Import.MELDALIA_CI_SetSamplesToAcquire(Device.Handle, ChannelID, (UInt32)SamplesToAcquire);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PointInvalidInFiniteMode, "Config Samples To Acquired Failed.");
            }
            CISampleClockSource oSampleClock;
            /* In the single sample mode, always set the sample clock source to Internal. */
            if (Mode == CIMode.Single)     
            {
                oSampleClock = CISampleClockSource.Internal;
            }
            else
            {
                oSampleClock = SampleClock.Source;
            }
            Double oSampleClockRate = 0;
            if (SampleClock.Source == CISampleClockSource.Internal)
            {
                oSampleClockRate = SampleClock.Internal.Rate;
            }
            else if (SampleClock.Source == CISampleClockSource.Implicit)
            {
                oSampleClockRate = SampleClock.Implicit.ExpectedRate;
            }
            else
            {
                oSampleClockRate = SampleClock.External.ExpectedRate;
            }
            // The external terminal is always passed, even when the chosen source does not use it.
            result = JY5211Import.MELDALIA_CI_SetSampleClock(Device.Handle, ChannelID, (Int32)oSampleClock, (Int32)SampleClock.External.Terminal, oSampleClockRate);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampleClockParameterInvalid, "Config Sample Clock Failed.");
            }
            result = JY5211Import.MELDALIA_CI_SetStartTriggerType(Device.Handle, ChannelID, (Int32)Trigger.Type);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TriggerParameterInvalid, "Config Start Trigger Failed.");
            }
            // The digital trigger settings are always written, whatever the trigger type, so they
            // must hold valid values even for an immediate trigger.
            result = JY5211Import.MELDALIA_CI_SetDigitalStartTrigger(Device.Handle, ChannelID, (Int32)Trigger.Digital.Source, (Int32)Trigger.Digital.Edge);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TriggerParameterInvalid, "Config Hardware Trigger Failed.");
            }
            result = JY5211Import.MELDALIA_CI_ConfigSync(Device.Handle, ChannelID, (Int32)Sync.Topology, (Int32)Sync.TriggerRouting);
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SyncParameterInvalid, "Config Sync Failed.");
            }
        }
        #endregion
    }

}
