/*
 * Drives one counter-output channel. Settings are collected through properties and sent to the
 * device only when Start runs. In Single mode, WriteSinglePoint stores a COPulse that Start
 * converts to ticks; after Start, the same call changes the running pulse. Other modes take arrays
 * through WriteData, which packs them into a reusable uint buffer. _isStart, set by a successful
 * Start and cleared by Stop, decides whether writes are stored or sent. Start also arms the export
 * routes and registers the task with the device, and Stop undoes both.
 */
using System;
using System.Linq;
using System.Threading;

namespace ZALLENOR
{
    /// <summary>
    /// CO Task Controller
    /// </summary>
    public sealed class JY5500COTask
    {
        //Single
        private COPulse _pulse;
        //Buffer
        private uint[] _dataBuffer;
        //Buffer
        private int _countOfLastPulsesToSend;
        //Buffer param
        private uint _bufferAvailable;
        /// <summary>
        /// Filled together with _bufferAvailable and _bufferUnderflow by
        /// ZALLENOR_CO_CheckBufferStatusEx whenever a buffer status property queries the device.
        /// </summary>
        private ulong _samplesTransfered;
        /// <summary>
        /// Filled together with _counterUnderflow by ZALLENOR_CO_CheckCounterStatus when
        /// TransferedPulses is read.
        /// </summary>
        private uint _pulsesTransfered;
        private bool _bufferUnderflow;
        private bool _counterUnderflow;

        /// <summary>
        /// Status code of the latest driver call, compared with SolbeNor.Sucess after the call.
        /// </summary>
        private int _result;
        
        /// <summary>
        /// True only between a successful Start and Stop; it changes what WriteSinglePoint,
        /// WriteData and SendSoftwareTrigger do and lets the status properties query the device.
        /// </summary>
        private bool _isStart;

        private COMode _mode;
        private double _initialDelay;
        private COIdleState _idleState;
        private uint _samplesToUpdate;
        private readonly JY5500Device _devHandle;
        /// <summary>
        /// Stored unsigned to match the driver calls; the constructors cast the channel argument
        /// without a range check.
        /// </summary>
        private uint _channelID;

        /// <summary>
        /// CO trigger type
        /// </summary>
        public COTrigger Trigger { get; set; } = new COTrigger(COTriggerType.Immediate);

        /// <summary>
        /// Opens the device by slot number and turns a null instance into an OpenDeviceFailed
        /// exception. Mode starts as Single and OutputTerminal as Default.
        /// </summary>
        public JY5500COTask(int slotNum, int channel)
        {
            _devHandle = JY5500Device.GetInstance((ushort)slotNum);

            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            _channelID = (uint)channel;
            _mode = COMode.Single;
            TimeBase = new COTimebase();
            SignalExport = new COSignalExport(_devHandle, channel);
            OutputTerminal = IOTerminal.Default;
            
        }
        /// <summary>
        /// Same setup as the slot-number constructor, but the device is looked up by board name.
        /// </summary>
        public JY5500COTask(string boardName, int channel)
        {
            _devHandle = JY5500Device.GetInstance(boardName);

            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            _channelID = (uint)channel;
            _mode = COMode.Single;
            TimeBase = new COTimebase();
            OutputTerminal = IOTerminal.Default;
            SignalExport = new COSignalExport(_devHandle, channel);
        }
        /// <summary>
        /// CO work mode
        /// </summary>
        public COMode Mode { get => _mode; set => _mode = value; }

        /// <summary>
        /// CO output terminal - CTRx_OUTPUT
        /// </summary>
        public IOTerminal OutputTerminal { get; set; }
        /// <summary>
        /// CO time base.
        /// </summary>
        public COTimebase TimeBase { get; set; }

        /// <summary>
        /// CO delay time
        /// </summary>
        public double InitialDelay { get => _initialDelay; set => _initialDelay = value; }

        /// <summary>
        /// CO output state when stop.
        /// </summary>
        public COIdleState IdleState { get => _idleState; set => _idleState = value; }

        /// <summary>
        /// When it is continuous output mode, the configuration interrupt threshold value
        /// </summary>
        public uint SamplesToUpdate { get => _samplesToUpdate; set => _samplesToUpdate = value; }

        /// <summary>
        /// CO buffer available length
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // Before Start, and in Single mode, 0 is returned without a driver call.
                if (!_isStart)
                    return 0;
                if (Mode == COMode.Single)
                    return 0;

                // This one query also refreshes _samplesTransfered and _bufferUnderflow.
                _result = JY5500Import.ZALLENOR_CO_CheckBufferStatusEx(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered,out _bufferUnderflow);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                
                return _bufferAvailable;
            }
        }

        /// <summary>
        /// CO transferred samples.
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                if (!_isStart)
                    return 0;
                if (Mode == COMode.Single)
                    return 0;

                // Uses the same buffer status query as AvaliableLenInSamples but returns only the
                // transferred count.
                JY5500Import.ZALLENOR_CO_CheckBufferStatusEx(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered,out _bufferUnderflow);

                return _samplesTransfered;
            }
        }

        /// <summary>
        /// CO transferred pulses.
        /// </summary>
        public uint TransferedPulses
        {
            get
            {
                // Unlike the buffer properties, this works in every mode, Single included, as long
                // as the task is started.
                if (!_isStart)
                    return 0;

                JY5500Import.ZALLENOR_CO_CheckCounterStatus(_devHandle.Handle, _channelID, out _pulsesTransfered,out _counterUnderflow);

                return _pulsesTransfered;
            }

        }

        /// <summary>
        /// ZALLENOR Counter device
        /// </summary>
        public JY5500Device Device => _devHandle;

        /// <summary>
        /// TASK signal export setting.
        /// </summary>
        public COSignalExport SignalExport { get; set; }

        /// <summary>
        /// Write single Pulse
        /// </summary>
        /// <param name="pulse">COPulse object which must be setted in the constructor.</param>
        public void WriteSinglePoint(COPulse pulse)
        {
            _result = SolbeNor.Sucess;

            if (pulse == null)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Parameter cannot be null.");

            // While running, the new pulse goes straight to the hardware through
            // ZALLENOR_CO_SetFrequencyOnFly; before Start it is only kept in _pulse for Start to
            // program.
            if (_isStart)
            {
                // Both branches give 200000000 ticks per second, so that rate is used whatever the
                // timebase source.
                double timebase = 200000000;
                if (TimeBase.Source == COTimebaseSource.Internal200MHz)
                    timebase = 200000000;
                uint lowTick = 0;
                uint highTick = 0;
                pulse.ToHighLowTick(timebase, out highTick, out lowTick);
                 _result = JY5500Import.ZALLENOR_CO_SetFrequencyOnFly(_devHandle.Handle, _channelID, highTick, lowTick);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed, $"Failed to update pulse parameters. Error code = {_result}");
            }
            else
            {
                _pulse = pulse;
            }          
        }
        /// <summary>
        /// Write pulses
        /// </summary>
        /// <param name="pulsesGroup">User buffer of the pulses to write.</param>
        /// <param name="samplesToWrite">Specifies the number of pulses to write.</param>
        /// <param name="timeout">Timeout for the write operation in milliseconds.
        /// </param>
        public void WriteData(COPulse[] pulsesGroup, int samplesToWrite, int timeout = 10000)
        {
            // The checks run in this order: array length, a lower bound of 2, an upper bound of
            // 16000000, then no unlimited counts.
            if (pulsesGroup.Length < samplesToWrite)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The length of the user buffer must equal or greater than samplesToWriite.");

            if (samplesToWrite < 2)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of samples to be written at a time cannot be less than 2.");

            if (samplesToWrite > 16000000)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of samples to be written at a time cannot be greater than 16M.");

            // Scans the whole array, including elements past samplesToWrite, so every element must
            // have a finite count.
            foreach (var pulse in pulsesGroup)
            {
                if (pulse.IsCountUnlimited)
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of pulses (COPulse.Count) in each group cannot be -1 (unlimited) in non-Single mode.");
            }

            // After Start, only ContinuousNoWrapping accepts more data; before Start, any mode,
            // Single included, may load the buffer.
            if (_isStart)
            {
                switch (Mode)
                {
                    case COMode.ContinuousNoWrapping:
                        break;
                    case COMode.Single:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is single, this method is not allowed to be called.");
                    case COMode.Finite:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.");
                    case COMode.ContinuousWrapping:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.");
                    default:
                        throw new NotImplementedException();
                }
            }

            _result = SolbeNor.Sucess;

            uint availableSamples = 0;
            // A new array is made only when the needed size changes, so repeated writes of the
            // same length reuse one array.
            if (_dataBuffer == null)
                _dataBuffer = new uint[samplesToWrite * 3];
            else if (_dataBuffer.Length != (samplesToWrite * 3))
                _dataBuffer = new uint[samplesToWrite * 3];

            //目前还不能设置和控制CO采样时钟的时间基准，往下只能默认200M
            double timebase = 200000000;
            // Each pulse takes three slots: high ticks, low ticks, then count. Two pulses become
            // [h0, l0, c0, h1, l1, c1], six values.
            for (int i = 0; i < samplesToWrite; i++)
            {
                pulsesGroup[i].ToHighLowTick(timebase, out var highTick, out var lowTick);
                _dataBuffer[i * 3] = highTick;
                _dataBuffer[i * 3 + 1] = lowTick;
                _dataBuffer[i * 3 + 2] = (uint)pulsesGroup[i].Count;
            }
            // The driver receives samplesToWrite as the number of pulses, not the array length,
            // which is three times that.
            _result = JY5500Import.ZALLENOR_CO_WriteData(_devHandle.Handle, (uint)_channelID, _dataBuffer, (uint)samplesToWrite, timeout, out availableSamples);

            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            _countOfLastPulsesToSend = pulsesGroup[samplesToWrite - 1].Count;
        }

        /// <summary>
        /// Send software trigger
        /// </summary>
        public void SendSoftwareTrigger()
        {
            _result = SolbeNor.Sucess;

            // Before Start the call does nothing and does not throw.
            if (_isStart)
            {
                _result = JY5500Import.ZALLENOR_CO_SendSoftTrigger(_devHandle.Handle, _channelID);

                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }
        }

        /// <summary>
        /// Start CO task.
        /// </summary>

        public void Start()
        {
            _result = SolbeNor.Sucess;
            int sampleToWrite = 0;
            // Settings go out in a fixed order: channel, terminal, mode, timebase, trigger,
            // per-mode values, counter parameters, exports, then start. The first failing call
            // throws, and _isStart stays false.
            _result = JY5500Import.ZALLENOR_CO_EnableChannel(_devHandle.Handle, _channelID);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            int Terminal = 0;
            if (OutputTerminal == IOTerminal.Default)
            {
                // Default is resolved from the channel and device ID by
                // JY5500Device.GetDefautTerminal; any other value is passed as its enum number.
                Terminal = (int)JY5500Device.GetDefautTerminal(CounterInterface.Out, _channelID, _devHandle.DeviceID);
            }
            else
            {
                Terminal = (int)OutputTerminal;
            }
            
            _result = JY5500Import.ZALLENOR_CO_SetOutTerminal(_devHandle.Handle, _channelID,(int) Terminal);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            _result = JY5500Import.ZALLENOR_CO_SetMode(_devHandle.Handle, _channelID, (int)_mode);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            _result = JY5500Import.ZALLENOR_CO_SetTimeBase(_devHandle.Handle, _channelID, (int)TimeBase.Source);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            _result = JY5500Import.ZALLENOR_CO_SetStartTriggerType(_devHandle.Handle, _channelID, (int)Trigger.Type);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            // Source and edge are sent only for a digital trigger; for other trigger types the
            // Digital settings are ignored.
            if (Trigger.Type == COTriggerType.Digital)
            {
                _result = JY5500Import.ZALLENOR_CO_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            if (Mode == COMode.Single)
            {

                double timebase = 200000000;
                if (TimeBase.Source == COTimebaseSource.Internal200MHz)
                    timebase = 200000000;
                uint lowTick = 0;
                uint highTick = 0;
                // Single mode needs a pulse stored by WriteSinglePoint before Start.
                if (_pulse == null)
                    throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, "must be write pulse first");
                _pulse.ToHighLowTick(timebase, out highTick, out lowTick);
                _result = JY5500Import.ZALLENOR_CO_SetFrequency(_devHandle.Handle, _channelID, highTick, lowTick);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

                // In Single mode the pulse Count, which may be -1 for unlimited, becomes the count
                // passed to the counter; other modes pass 0.
                sampleToWrite = _pulse.Count;
            }
            // SamplesToUpdate reaches the driver only in ContinuousNoWrapping.
            if (Mode == COMode.ContinuousNoWrapping)
            {
                _result = JY5500Import.ZALLENOR_CO_SetSamplesToUpdate(_devHandle.Handle, _channelID, _samplesToUpdate);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _result = JY5500Import.ZALLENOR_CO_SetCounterParament(_devHandle.Handle, _channelID, sampleToWrite, (int)_idleState, _initialDelay);

            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            // Routes are connected after all counter settings and before the counter is started.
            SignalExport.Arm();
            _result = JY5500Import.ZALLENOR_CO_Start(_devHandle.Handle, _channelID);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            // The task counts as started only after ZALLENOR_CO_Start succeeds. The device records
            // it by hash code, and Stop removes the same code.
            _isStart = true;
            Device.AddRuningTask(this.GetHashCode());

        }

        /// <summary>
        /// Stop CO task
        /// </summary>

        public void Stop()
        {
            
            // _isStart is cleared and the export routes disconnected before the counter itself is
            // stopped.
            _isStart = false;
            SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());
            _result = SolbeNor.Sucess;

            _result = JY5500Import.ZALLENOR_CO_Stop(_devHandle.Handle, _channelID);

            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
        }

        /// <summary>
        /// Wait until task done
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout=-1)
        {
            _result = SolbeNor.Sucess;
            bool isDone = false;

            // Returns the driver's done flag; a failing status throws instead.
            _result = JY5500Import.ZALLENOR_CO_WaitUntilDone(_devHandle.Handle, (uint)_channelID,out isDone);
            if (_result != SolbeNor.Sucess)
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

            return isDone;
         }
    }
}
