/*
 * Drives one counter-output channel of a device, found by slot number or by name, as a pulse
 * generator through native driver calls. Settings are kept in properties and fields until Start.
 * Start sends them to the driver in a fixed order (terminals, pause trigger, mode, timebase, start
 * trigger, then mode-specific pulse data), arms signal export and starts the channel. Single mode
 * uses one pulse stored by WriteSinglePoint. The other modes take pulse arrays that WriteData
 * packs into low-tick, high-tick and count triples. The status properties query the driver only
 * while the task is started, and Stop or WaitUntilDone end or await the run.
 */
using System;
using System.Runtime.InteropServices;

namespace VALDERIX
{
    public sealed class JY5113COTask
    {
        #region Private Member
        /// <summary>
        /// Pulse stored by WriteSinglePoint before the task starts; in Single mode Start throws if
        /// it is still null, and otherwise converts it to ticks.
        /// </summary>
        private COPulse _pulse;
        private COMode _mode;
        private double _initialDelay;
        private COIdleState _idleState;
        /// <summary>
        /// Sent to the driver only when Start runs in Finite mode; ignored in the other modes.
        /// </summary>
        private uint _samplesToUpdate;
        private readonly JY5113Device _devHandle;
        private uint _channelID;
        /// <summary>
        /// Reusable packed buffer holding three uints per pulse; WriteData reallocates it only when
        /// the sample count changes.
        /// </summary>
        private uint[] _dataBuffer = null;
        /// <summary>
        /// Set by WriteData to the Count of the last pulse written.
        /// </summary>
        private int _countOfLastPulsesToSend = 0;
        /// <summary>
        /// Out targets of the driver status calls; each property read overwrites them.
        /// </summary>
        private uint _bufferAvailable = 0;
        private UInt64 _samplesTransfered = 0;
        private UInt32 _pulsesTransfered = 0;
        private bool _bufferUnderflow = false;
        private bool _counterUnderflow = false;
        /// <summary>
        /// Return code of the most recent AvaliableLenInSamples, TransferedSamples or
        /// TransferedPulses driver query.
        /// </summary>
        private int _result = 0;
        /// <summary>
        /// True only between a successful Start and the next Stop; it decides whether status reads
        /// hit the driver, whether WriteSinglePoint updates the hardware, and whether a software
        /// trigger is sent.
        /// </summary>
        private bool _isStart = false;
        #endregion

        /// <summary>
        /// 起始触发，如果改变参数请在start之前。
        /// </summary>
        public COTrigger Trigger { get; set; }

        /// <summary>
        /// Both constructors set the same defaults: Single mode, an immediate start trigger, and
        /// the channel's default out, source and gate terminals; only the device lookup differs.
        /// </summary>
        public JY5113COTask(int slotNum, int channel)
        {
            // The int slot number is cast to UInt16 without a range check, so out-of-range values
            // wrap (for example 65537 becomes 1).
            _devHandle = JY5113Device.GetInstance((UInt16)slotNum);

            // A null instance means no device was found, so this throws before any field depends
            // on the handle.
            if (_devHandle == null)
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver", new object[0]);

            _channelID = (uint)channel;
            _mode = COMode.Single;
            Timebase = new COTimebase();
            SignalExport = new COSignalExport(_devHandle, channel);

            // Default terminals depend on the channel number, so each channel starts on its own
            // out, source and gate pins.
            OutputTerminal = (IOTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Out, _channelID);
            Timebase.External.Terminal =
                (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, _channelID);
            Pause = new PauseTrigger();
            Pause.Terminal =
                (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, _channelID);
            Trigger = new COTrigger(COTriggerType.Immediate);
        }

        /// <summary>
        /// Same setup as the slot-number constructor, but the device is looked up by board name.
        /// </summary>
        public JY5113COTask(string boardName, int channel)
        {
            _devHandle = JY5113Device.GetInstance(boardName);

            if (_devHandle == null)
                throw new JYDriverException(
                    JYDriverExceptionPublic.InitializeFailed,
                    "Device Inital Failed,Please Check Device AliasName or Device Driver。",
                    new object[0]);

            _channelID = (uint)channel;
            _mode = COMode.Single;
            Timebase = new COTimebase();
            SignalExport = new COSignalExport(_devHandle, channel);

            OutputTerminal = (IOTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Out, _channelID);
            Timebase.External.Terminal =
                (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Source, _channelID);
            Pause = new PauseTrigger();
            Pause.Terminal =
                (InputTerminal)JY5113Device.GetDefautTerminal(CounterInterface.Gate, _channelID);
            Trigger = new COTrigger(COTriggerType.Immediate);
        }

        /// <summary>
        /// 计数器工作模式,如果改变参数请在start之前。
        /// </summary>
        public COMode Mode
        {
            get
            {
              return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// 输出端子,如果改变参数请在start之前。
        /// </summary>
        public IOTerminal OutputTerminal { get; set; }

        /// <summary>
        /// 设置PauseTrigger.ActivePolarity的值为None，则不使用暂停触发。
        /// </summary>
        public PauseTrigger Pause { get; set; }

        /// <summary>
        /// 时基
        /// </summary>
        public COTimebase Timebase { get; set; }

        /// <summary>
        /// 产生脉冲的等待延时，如果改变参数请在start之前。
        /// </summary>
        public double InitialDelay
        {
            get
            {
                return _initialDelay;
            }
            set
            {
                _initialDelay = value;
            }
        }

        /// <summary>
        /// 脉冲发送暂停后，保持的电平。
        /// </summary>
        public COIdleState IdleState
        {
            get
            {
                return _idleState;
            }
            set
            {
                _idleState = value;
            }
        }

        /// <summary>
        /// 有限模式下修改数据比较点。如果改变参数请在start之前。
        /// </summary>
        public uint SamplesToUpdate
        {
            get
            {
                return _samplesToUpdate;
            }
            set
            {
                _samplesToUpdate = value;
            }
        }

        /// <summary>
        /// 缓冲中剩余的空间，返回为0则表示缓冲已满，不进行数据写入操作。
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // Returns 0 before Start and in Single mode, the same value as a full buffer, so
                // callers that check it write nothing.
                if (!_isStart)
                    return 0;
                if (Mode == COMode.Single)
                    return 0;
                // One driver call fills the available space, the transferred count and the
                // underflow flag; only the space is returned, and a nonzero code throws.
                _result = JY5113Import.VALDERIX_CO_CheckBufferStatus(
                    _devHandle.Handle,
                    _channelID,
                    out _bufferAvailable,
                    out _samplesTransfered,
                    out _bufferUnderflow);
                if (_result != SolbeNor.Sucess)
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result), new object[0]);
                return _bufferAvailable;
            }
        }

        /// <summary>
        /// 已经发送完成的样本数。
        /// </summary>
        public UInt64 TransferedSamples
        {
            get
            {
                // Returns 0 before Start or in Single mode; otherwise it returns the driver's
                // count without examining the status code.
                if (!_isStart)
                    return 0;
                if (Mode == COMode.Single)
                    return 0;
                _result = JY5113Import.VALDERIX_CO_CheckBufferStatus(
                     _devHandle.Handle,
                     _channelID,
                     out _bufferAvailable,
                     out _samplesTransfered,
                     out _bufferUnderflow);
                return _samplesTransfered;
            }
        }

        /// <summary>
        /// 已经发送完成的PWM脉冲数
        /// </summary>
        public UInt32 TransferedPulses
        {
            get
            {
                // Unlike the buffer queries, this also asks the driver in Single mode, because it
                // reads the counter status rather than the buffer status.
                if (!_isStart)
                    return 0;
                _result = JY5113Import.VALDERIX_CO_CheckCounterStatus(
                     _devHandle.Handle,
                     _channelID,
                     out _pulsesTransfered,
                     out _counterUnderflow);
                return _pulsesTransfered;
            }
        }

        /// <summary>
        /// 设备的引用
        /// </summary>
        public JY5113Device Device
        {
            get
            {
                return _devHandle;
            }
        }

        /// <summary>
        /// 配置一个信号的导出属性
        /// </summary>
        public COSignalExport SignalExport { get; set; }

        /// <summary>
        /// 单次写入COPulse脉冲信息
        /// </summary>
        /// <param name="pulse">COPulse脉冲信息</param>
        public void WriteSinglePoint(COPulse pulse)
        {
            int result = 0;
            // A null pulse is rejected whether or not the task is running.
            if (pulse == null)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Parameter cannot be null.", new object[0]);
            // While the task is running, the pulse goes straight to the hardware through the
            // on-the-fly call and _pulse is left unchanged; before Start it is only stored for
            // Start to use.
            if (_isStart)
            {
                uint high = 0;
                uint low = 0;
                // ToHighLowTick returns low first, then high, using the timebase's ActualFreq; the
                // driver call receives them in that same order.
                pulse.ToHighLowTick(Timebase.ActualFreq, out low, out high);
                result = JY5113Import.VALDERIX_CO_SetFrequencyOnFly(_devHandle.Handle, _channelID, low, high);
                if (result != SolbeNor.Sucess)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Failed to update pulse parameters. Error code = {0}", result), new object[0]);
            }
            else
                _pulse = pulse;
        }

        /// <summary>
        /// 写脉冲数组信息
        /// </summary>
        /// <param name="pulsesGroup">存放脉冲信息的数组</param>
        /// <param name="samplesToWrite">实际传送的数据组数</param>
        /// <param name="timeout">超时</param>
        public void WriteData(COPulse[] pulsesGroup, int samplesToWrite, int timeout = 10000)
        {
            // Checks run in order: user buffer length, then a range of 2 to 16,000,000 samples,
            // then the unlimited-count test.
            if (pulsesGroup.Length < samplesToWrite)
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The length of the user buffer must equal or greater than samplesToWriite.", new object[0]);

            if (samplesToWrite < 2)
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The number of samples to be written at a time cannot be less than 2.", new object[0]);

            if (samplesToWrite > 16000000)
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The number of samples to be written at a time cannot be greater than 16M.", new object[0]);

            // The loop walks the whole array, not only the first samplesToWrite entries, so an
            // unlimited pulse past that point is still rejected.
            foreach (var pulse in pulsesGroup)
            {
                if (pulse.IsCountUnlimited)
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                        "The number of pulses (COPulse.Count) in each group cannot be -1 (unlimited) in non-Single mode.", new object[0]);
            }

            // Before Start, any mode passes this check; after Start, only ContinuousNoWrapping may
            // keep adding data.
            if (_isStart)
            {
                switch (Mode)
                {
                    case COMode.Single:
                        throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "When the mode is single, this method is not allowed to be called.", new object[0]);
                    case COMode.Finite:
                    case COMode.ContinuousWrapping:
                        throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.", new object[0]);
                    case COMode.ContinuousNoWrapping:
                        break;
                }
            }

            int err = SolbeNor.Sucess;
            uint samplesWritten = 0;

            // For example, samplesToWrite = 4 needs a 12-element buffer; a later call with 4
            // reuses it, while a call with 5 allocates 15.
            if (_dataBuffer == null)
                _dataBuffer = new uint[samplesToWrite * 3];
            else if (_dataBuffer.Length != samplesToWrite * 3)
                _dataBuffer = new uint[samplesToWrite * 3];

            // Pulse i fills indices 3i, 3i+1 and 3i+2; for i = 2 that is low at 6, high at 7 and
            // the count at 8.
            for (int i = 0; i < samplesToWrite; ++i)
            {
                uint high = 0;
                uint low = 0;
                pulsesGroup[i].ToHighLowTick(Timebase.ActualFreq, out low, out high);
                _dataBuffer[i * 3] = low;
                _dataBuffer[i * 3 + 1] = high;
                _dataBuffer[i * 3 + 2] = (uint)pulsesGroup[i].Count;
            }

            // The driver receives the number of pulses, not the number of uints, along with the
            // caller's timeout.
            err = JY5113Import.VALDERIX_CO_WriteData(_devHandle.Handle, _channelID, _dataBuffer, (uint)samplesToWrite,timeout, out samplesWritten);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            _countOfLastPulsesToSend = pulsesGroup[samplesToWrite - 1].Count;
        }

        /// <summary>
        /// 发送软触发。
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int err = SolbeNor.Sucess;
            // Before Start this returns without doing anything or throwing.
            if (_isStart)
            {
                err = JY5113Import.VALDERIX_CO_SendSoftTrigger(_devHandle.Handle, _channelID);
                if (err != SolbeNor.Sucess)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
                }
            }
        }

        /// <summary>
        /// 开始计数器
        /// </summary>
        public void Start()
        {
            int err = SolbeNor.Sucess;

            // Stays 0 except in Single mode, where it takes the stored pulse's Count; it is passed
            // to SetCounterParament.
            int framesToWrite = 0;
            #region 配置前提条件

            // Each driver step throws on its first error, leaving earlier settings applied and
            // _isStart false, so the task is not registered as running.
            err = JY5113Import.VALDERIX_CO_EnableChannel(_devHandle.Handle, _channelID);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            err = JY5113Import.VALDERIX_CO_SetSourceTerminal(_devHandle.Handle, _channelID, (int)Timebase.External.Terminal);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            err = JY5113Import.VALDERIX_CO_SetOutTerminal(_devHandle.Handle, _channelID, (int)OutputTerminal);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            // Polarity None turns the pause trigger off, but the polarity value is still passed
            // with the flag.
            bool usePauseTrigger = Pause.ActivePolarity == LevelPolarity.None ? false : true;
            err = JY5113Import.VALDERIX_CO_SetPauseTriggerLevel(this.Device.Handle, _channelID, usePauseTrigger, (int)Pause.ActivePolarity);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            err = JY5113Import.VALDERIX_CO_SetGateTerminal(_devHandle.Handle, _channelID, (int)Pause.Terminal);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            err = JY5113Import.VALDERIX_CO_SetMode(_devHandle.Handle, _channelID, (int)_mode);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            double actualFreq = 0;
            // The driver's achieved frequency is returned in actualFreq but not stored; tick
            // conversions in this class use Timebase.ActualFreq.
            err = JY5113Import.VALDERIX_CO_SetTimeBase(_devHandle.Handle, _channelID, (int)Timebase.Source, Timebase.ActualFreq, out actualFreq);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            err = JY5113Import.VALDERIX_CO_SetStartTriggerType(_devHandle.Handle, _channelID, (int)Trigger.Type);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }
            // A source and edge are sent only for a digital start trigger; other trigger types
            // need only the type.
            if (Trigger.Type == COTriggerType.Digital)
            {
                err = JY5113Import.VALDERIX_CO_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                if (err != SolbeNor.Sucess)
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }
            #endregion

            #region 按模式配置

            if (Mode == COMode.Single)
            {
                uint highTick = 0;
                uint lowTick = 0;
                // In Single mode, WriteSinglePoint must be called before Start.
                if (_pulse == null)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "must be write pulse first", new object[0]);
                _pulse.ToHighLowTick(Timebase.ActualFreq, out lowTick, out highTick);
                err = JY5113Import.VALDERIX_CO_SetFrequency(_devHandle.Handle, _channelID, lowTick, highTick);
                if (err != SolbeNor.Sucess)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
                }
                framesToWrite = (int)_pulse.Count;
            }
            // Continuous modes skip both branches, so they reach SetCounterParament with
            // framesToWrite = 0.
            if (Mode == COMode.Finite)
            {
                err = JY5113Import.VALDERIX_CO_SetSamplesToUpdate(_devHandle.Handle, _channelID, _samplesToUpdate);
                if (err != SolbeNor.Sucess)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
                }
            }
            // Idle state and initial delay are sent in every mode, together with the frame count
            // chosen above.
            err = JY5113Import.VALDERIX_CO_SetCounterParament(_devHandle.Handle, _channelID, framesToWrite, (int)_idleState, _initialDelay);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }
            #endregion

            // Signal export is armed before the channel starts.
            SignalExport.Arm();

            err = JY5113Import.VALDERIX_CO_Start(_devHandle.Handle, _channelID);

            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }

            // The flag is set and the task registered under its hash code only after the driver
            // start succeeds.
            _isStart = true;
            Device.AddRuningTask(this.GetHashCode());
        }

        /// <summary>
        /// 停止计数器
        /// </summary>
        public void Stop()
        {
            // State is cleared, signal export reset and the task unregistered before the driver
            // stop, so a failing stop still leaves this object marked as stopped.
            _isStart = false;
            SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());
            int err = SolbeNor.Sucess;
            err = JY5113Import.VALDERIX_CO_Stop(_devHandle.Handle, _channelID);
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }
        }

        /// <summary>
        /// 等待计数器任务完成或者超时,输入参数以毫秒为单位
        /// </summary>
        /// <returns>true:成功 false：失败</returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            int err = SolbeNor.Sucess;
            bool bdone = false;
            // This polls the driver's done flag until it is set or timeout ms (-1: no limit) have
            // passed, returns the last flag, and throws on any driver error.
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // Querying once before the loop lets a finished task return without sleeping; timeout
            // 0 or any negative value other than -1 also ends after this single query, because
            // ElapsedMilliseconds is never below it.
            err = JY5113Import.VALDERIX_CO_WaitUntilDone(_devHandle.Handle, _channelID, out bdone);
            while (err == SolbeNor.Sucess && !bdone && (timeout == -1 || watch.ElapsedMilliseconds < timeout))
            {
                // Waits 1 ms between polls.
                System.Threading.Thread.Sleep(1);
                err = JY5113Import.VALDERIX_CO_WaitUntilDone(_devHandle.Handle, _channelID, out bdone);
            }
            if (err != SolbeNor.Sucess)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err), new object[0]);
            }
            // False means the timeout ran out before the driver reported that the task was done.
            return bdone;
        }
    }
}
