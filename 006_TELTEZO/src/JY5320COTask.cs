/*
 * Drives one counter-output channel of a device. The caller sets mode, timebase, trigger,
 * terminals and exports, supplies pulses, then calls Start, which sends every setting to the
 * native driver in a fixed order. In Single mode, WriteSinglePoint stores one COPulse for Start or
 * updates it on the fly once running; other modes take pulse arrays through WriteData, packed
 * three words per pulse. The _isStart flag, set only after a successful Start and cleared by Stop,
 * gates status reads, software triggers and on-the-fly updates.
 */
using System;
using System.Linq;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责计数通道的生成任务
    /// </summary>
    public sealed class JY5320COTask
    {
        #region 构造函数
        /// <summary>
        /// 创建JY5320COTask实例
        /// </summary>
        /// <param name="slotNum">板卡槽号</param>
        /// <param name="channel">计数通道索引</param>
        public JY5320COTask(Int32 slotNum, Int32 channel)
        {
            // The slot number is cast to ushort before the lookup; a null instance from the device
            // lookup becomes an InitializeFailed exception.
            _devHandle = JY5320Device.GetInstance((ushort)slotNum);

            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            // The channel index is used for every native call, and the same index goes to
            // COSignalExport, which assigns native source numbers only for channels 0 and 1.
            _channelID = (UInt32)channel;

            // New tasks start in Single mode, so Start needs a pulse from WriteSinglePoint unless
            // Mode is changed.
            _mode = COMode.Single;

            Timebase = new COTimebase();

            SignalExport = new COSignalExport(this._devHandle, channel);

            // The output and external clock terminals start at the device defaults for this
            // channel, so Start can send them without the caller setting them.
            OutputTerminal = (IOTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Out, this._channelID);

            Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, this._channelID);
        }



        /// <summary>
        /// 创建JY5320COTask实例
        /// </summary>
        /// <param name="boardName">板卡设备名称</param>
        /// <param name="channel">计数通道索引</param>
        public JY5320COTask(String boardName, Int32 channel)
        {
            // Performs the same setup as the slot-number constructor, but finds the device by its
            // board name.
            _devHandle = JY5320Device.GetInstance(boardName);

            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            _channelID = (UInt32)channel;

            _mode = COMode.Single;

            Timebase = new COTimebase();

            SignalExport = new COSignalExport(this._devHandle, channel);

            OutputTerminal = (IOTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Out, this._channelID);

            Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, this._channelID);
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置CO计数通道的运行模式
        /// </summary>
        public COMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// 获取或设置计数通道的输出通道
        /// </summary>
        public IOTerminal OutputTerminal { get; set; }

        /// <summary>
        /// 获取或设置CO计数通道的时间基准
        /// </summary>
        public COTimebase Timebase { get; set; }

        /// <summary>
        /// 获取或设置CO计数通道的开始触发的配置信息
        /// </summary>
        public COTrigger Trigger { get; set; } = new COTrigger(COTriggerType.Immediate);

        /// <summary>
        /// 获取或设置输出脉冲前的初始延迟
        /// </summary>
        public Double InitialDelay
        {
            get { return _initialDelay; }
            set { _initialDelay = value; }
        }

        /// <summary>
        /// 获取或设置波形生成的空闲状态
        /// </summary>
        public COIdleState IdleState
        {
            get { return _idleState; }
            set { _idleState = value; }
        }

        /// <summary>
        /// 获取或设置在有限模式时 波形更新的脉冲数
        /// </summary>
        public UInt32 SamplesToUpdate
        {
            get { return _samplesToUpdate; }
            set { _samplesToUpdate = value; }
        }

        /// <summary>
        /// 获取运行缓存中可用空间的数量
        /// </summary>
        public UInt32 AvaliableLenInSamples
        {
            get
            {
                // Returns 0 before Start and in Single mode, where no buffer is used. Otherwise it
                // queries the driver's buffer status, which also refreshes the transferred-sample
                // and underflow fields, and throws on a native error.
                if (!_isStart)
                {
                    return 0;
                }

                if (this.Mode == COMode.Single)
                {
                    return 0;
                }

                _result = JY5320Import.TELTEZO_CO_CheckBufferStatus(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered, out _bufferUnderflow);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }

                return _bufferAvailable;
            }
        }


        /// <summary>
        /// 获取已传送的样本数
        /// </summary>
        public UInt64 TransferedSamples
        {
            get
            {
                // Uses the same native buffer query as AvaliableLenInSamples and returns its
                // transferred-sample count, with 0 before Start or in Single mode.
                if (!_isStart)
                {
                    return 0;
                }

                if (this.Mode == COMode.Single)
                {
                    return 0;
                }

                JY5320Import.TELTEZO_CO_CheckBufferStatus(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered, out _bufferUnderflow);

                return _samplesTransfered;
            }
        }


        /// <summary>
        /// 获取已传送的脉冲数
        /// </summary>
        public UInt32 TransferedPulses
        {
            get
            {
                // Unlike the buffer properties, this count is read in every mode once started,
                // from the native counter status.
                if (!_isStart)
                {
                    return 0;
                }

                JY5320Import.TELTEZO_CO_CheckCounterStatus(_devHandle.Handle, _channelID, out _pulsesTransfered, out _counterUnderflow);

                return _pulsesTransfered;
            }
        }


        /// <summary>
        /// 获取创建任务的设备实例
        /// </summary>
        public JY5320Device Device
        {
            get
            {
                return _devHandle;
            }
        }


        /// <summary>
        /// 获取或设置CO计数通道输出信号的配置信息
        /// </summary>
        public COSignalExport SignalExport { get; set; }
        #endregion


        #region 公开方法
        /// <summary>
        /// 写入单点模式的脉冲信号 不支持任何其他模式
        /// </summary>
        /// <param name="pulse">脉冲信号的实例</param>
        public void WriteSinglePoint(COPulse pulse)
        {
            _result = SolbeNor.Sucess;

            if (pulse == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Parameter cannot be null.");
            }

            // Before Start the pulse is only stored, and Start converts it later. Once running, it
            // is converted immediately at the current timebase and sent as an on-the-fly frequency
            // change.
            if (_isStart)
            {
                UInt32 lowTicks = 0;
                UInt32 highTicks = 0;
                pulse.ToHighLowTick(Timebase.ActualFreq, out highTicks, out lowTicks);

                _result = JY5320Import.TELTEZO_CO_SetFrequencyOnFly(_devHandle.Handle, _channelID, highTicks, lowTicks);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                        string.Format("Failed to update pulse parameters. Error code = {0}", _result));
                }
            }
            else
            {
                _pulse = pulse;
            }
        }


        /// <summary>
        /// 写入多点模式的脉冲信号
        /// </summary>
        /// <param name="pulsesGroup">脉冲信号组</param>
        /// <param name="samplesToWrite">每次写入脉冲组的长度</param>
        /// <param name="timeout">超时未写入完成 则超时 -1为一直等待直到写完或终止任务</param>
        public void WriteData(COPulse[] pulsesGroup, int samplesToWrite, int timeout = 10000)
        {
            // The checks run in this order: a buffer shorter than samplesToWrite, fewer than 2
            // samples, more than 16000000 samples, then any unlimited pulse.
            if (pulsesGroup.Length < samplesToWrite)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The length of the user buffer must equal or greater than samplesToWriite.");
            }

            if (samplesToWrite < 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The number of samples to be written at a time cannot be less than 2.");
            }

            if (samplesToWrite > 16000000)//16 M
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The number of samples to be written at a time cannot be greater than 16M.");
            }

            // Every element of pulsesGroup is checked, not only the first samplesToWrite, so a
            // pulse with Count -1 anywhere in the array is rejected.
            foreach (COPulse curItem in pulsesGroup)
            {
                if (curItem.IsCountUnlimited)//countUnlimited 每一个组的脉冲的数量为-1(无限)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The number of pulses (COPulse.Count) in each group cannot be -1 (unlimited) in non-Single mode.");
                }
            }

            // While running, only ContinuousNoWrapping accepts more data. Finite and
            // ContinuousWrapping data must be written before Start, and Single mode never uses
            // this method.
            if (_isStart)
            {
                switch (Mode)
                {
                    case COMode.ContinuousNoWrapping:
                        break;

                    case COMode.Single:
                        throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "When the mode is single, this method is not allowed to be called.");

                    case COMode.Finite:
                    case COMode.ContinuousWrapping:
                        throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.");

                    default:
                        throw new NotImplementedException();
                }
            }

            _result = SolbeNor.Sucess;
            UInt32 samplesWrited = 0;

            // The buffer holds three UInt32 values per pulse and is kept between calls,
            // reallocated only when samplesToWrite changes; for 4 pulses it has 12 elements.
            if (_dataBuffer == null)
            {
                _dataBuffer = new UInt32[samplesToWrite * 3];
            }
            else
            {
                if (_dataBuffer.Length != samplesToWrite * 3)
                {
                    _dataBuffer = new UInt32[samplesToWrite * 3];//刷入缓存 --BUFFER
                }
            }

            // Buffered pulses are converted at Timebase.ActualFreq, as Single mode uses. E.g. at
            // 200 MHz a 1 µs high time gives 200 ticks.
            double timebase = Timebase.ActualFreq;

            for (int i = 0; i < samplesToWrite; i++)
            {
                UInt32 lowTicksRow;
                UInt32 highTicksRow;

                pulsesGroup[i].ToHighLowTick(timebase, out highTicksRow, out lowTicksRow);

                // Each pulse fills offsets i*3, i*3+1 and i*3+2 with high ticks, low ticks and
                // repeat count; for example, a HighLowTick pulse of 10, 20 with Count 5 fills 10,
                // 20, 5.
                _dataBuffer[i * 3] = highTicksRow;
                _dataBuffer[i * 3 + 1] = lowTicksRow;
                _dataBuffer[i * 3 + 2] = (UInt32)pulsesGroup[i].Count;
            }


            // The pulse count, not the word count, is passed, so for 4 pulses the driver gets 4
            // along with a 12-word buffer; a native error code throws.
            _result = JY5320Import.TELTEZO_CO_WriteData(_devHandle.Handle, _channelID, _dataBuffer, (UInt32)samplesToWrite, timeout, out samplesWrited);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _countOfLastPulsesToSend = pulsesGroup[samplesToWrite - 1].Count;
        }
        
        
        /// <summary>
        /// 生成软触发信号 触发波形的生成
        /// </summary>
        public void SendSoftwareTrigger()
        {
            _result = SolbeNor.Sucess;

            // Before Start the call does nothing and raises no error.
            if (_isStart)
            {
                _result = JY5320Import.TELTEZO_CO_SendSoftTrigger(_devHandle.Handle, _channelID);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
            }

            return;
        }


        /// <summary>
        /// 开始生成的任务
        /// </summary>
        public void Start()
        {
            _result = SolbeNor.Sucess;
            Int32 pulsesCount = 0;

            // Settings go to the driver in this order: enable, source and output terminals, mode,
            // timebase, start trigger, then the Single-mode pulse or the ContinuousNoWrapping
            // update count, counter parameters, export routing and finally start. The first native
            // error throws, and later steps do not run.
            _result = JY5320Import.TELTEZO_CO_EnableChannel(_devHandle.Handle, _channelID);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _result = JY5320Import.TELTEZO_CO_SetSourceTerminal(_devHandle.Handle, _channelID, (Int32)Timebase.External.Terminal);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _result = JY5320Import.TELTEZO_CO_SetOutTerminal(_devHandle.Handle, _channelID, (Int32)OutputTerminal);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _result = JY5320Import.TELTEZO_CO_SetMode(_devHandle.Handle, _channelID, (Int32)_mode);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            Double actualTimebase = 0;
            // Both the source enum and the frequency from ActualFreq are sent, and pulses are
            // converted with that same frequency, so an external clock needs External.Frequency
            // set to its real rate for the tick counts to match.
            _result = JY5320Import.TELTEZO_CO_SetTimeBase(_devHandle.Handle, _channelID, (Int32)Timebase.Source, Timebase.ActualFreq, out actualTimebase);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            _result = JY5320Import.TELTEZO_CO_SetStartTriggerType(_devHandle.Handle, _channelID, (Int32)Trigger.Type);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            // The digital trigger port and edge are sent only for the Digital type; for other
            // types the Digital object is ignored.
            if (Trigger.Type == COTriggerType.Digital)
            {
                _result = JY5320Import.TELTEZO_CO_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (Int32)Trigger.Digital.Source, (Int32)Trigger.Digital.Edge);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
            }

            if (this.Mode == COMode.Single)
            {
                UInt32 lowTicks = 0;
                UInt32 highTicks = 0;

                // Without a stored pulse, Start throws here after the earlier settings have
                // already been sent to the driver.
                if (_pulse == null)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "must be write pulse first");
                }

                _pulse.ToHighLowTick(Timebase.ActualFreq, out highTicks, out lowTicks);

                _result = JY5320Import.TELTEZO_CO_SetFrequency(_devHandle.Handle, _channelID, highTicks, lowTicks);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }

                // Only in Single mode does the pulse's Count reach SetCounterParament; other modes
                // send 0, and their counts travel per pulse in the WriteData buffer.
                pulsesCount = _pulse.Count;
            }


            // SamplesToUpdate is sent only in ContinuousNoWrapping and has no effect in other
            // modes.
            if (Mode == COMode.ContinuousNoWrapping)
            {
                _result = JY5320Import.TELTEZO_CO_SetSamplesToUpdate(_devHandle.Handle, _channelID, _samplesToUpdate);

                if (_result != SolbeNor.Sucess)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
            }

            _result = JY5320Import.TELTEZO_CO_SetCounterParament(_devHandle.Handle, _channelID, pulsesCount, (Int32)_idleState, _initialDelay);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            // Export routes are armed after all counter settings and just before the native start,
            // so an arming failure throws before start is called.
            this.SignalExport.Arm();
            _result = JY5320Import.TELTEZO_CO_Start(_devHandle.Handle, _channelID);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            // The running flag is set only after every step has succeeded, and the task registers
            // with the device by its hash code, which Stop uses to unregister it.
            _isStart = true;
            Device.AddRuningTask(this.GetHashCode());
        }


        /// <summary>
        /// 终止正在运行的任务
        /// </summary>
        public void Stop()
        {
            // _isStart is cleared first, so from here on the status properties return 0 and
            // WriteSinglePoint only stores pulses, even if a later step throws.
            _isStart = false;
            // Reset disconnects and forgets every export route, so exports must be added again
            // before the next Start.
            this.SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());

            _result = SolbeNor.Sucess;

            _result = JY5320Import.TELTEZO_CO_Stop(_devHandle.Handle, _channelID);

            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }
        }

        /// <summary>
        /// 等待正在运行的任务生成完成
        /// </summary>
        /// <param name="timeout">等待的超时时间，一旦达到这个时间就返回指示已经超时的标志 超时一直等待任务完成或者终止任务</param>
        /// <returns>超时时返回false,否则返回true</returns>
        public Boolean WaitUntilDone(int timeout = -1)
        {
            // The native done flag is polled until it is set or timeout ms (-1: no limit) have
            // passed; the result is the last isDone it reported.
            _result = SolbeNor.Sucess;
            bool isDone = false;
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            _result = JY5320Import.TELTEZO_CO_WaitUntilDone(_devHandle.Handle, _channelID, out isDone);
            while (_result == SolbeNor.Sucess && !isDone && (timeout == -1 || watch.ElapsedMilliseconds < timeout))
            {
                // Sleeping 1 ms between polls keeps the loop from spinning; a timeout of 0 still
                // makes exactly one native query.
                System.Threading.Thread.Sleep(1);
                _result = JY5320Import.TELTEZO_CO_WaitUntilDone(_devHandle.Handle, _channelID, out isDone);
            }

            // A native error ends polling and throws instead of returning false, so false means
            // only that the time ran out.
            if (_result != SolbeNor.Sucess)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }

            return isDone;
        }
        #endregion


        #region 私有字段
        /// <summary>
        /// The pulse stored by WriteSinglePoint before Start and read by Start in Single mode.
        /// </summary>
        private COPulse _pulse;
        /// <summary>
        /// The packed WriteData buffer, three words per pulse, kept between calls.
        /// </summary>
        private UInt32[] _dataBuffer;
        private Int32 _countOfLastPulsesToSend;
        /// <summary>
        /// The latest values from the native buffer and counter status queries, refreshed by the
        /// status properties.
        /// </summary>
        private UInt32 _bufferAvailable;
        private UInt64 _samplesTransfered;
        private UInt32 _pulsesTransfered;
        private Boolean _bufferUnderflow;
        private Boolean _counterUnderflow;
        /// <summary>
        /// The last native return code, shared by all methods and overwritten by each call.
        /// </summary>
        private Int32 _result;
        /// <summary>
        /// True only between a successful Start and the next Stop.
        /// </summary>
        private Boolean _isStart;
        private COMode _mode;
        private Double _initialDelay;
        private COIdleState _idleState;
        private UInt32 _samplesToUpdate;

        private readonly JY5320Device _devHandle;
        private UInt32 _channelID;
        #endregion
    }
}
