/*
 * Drives one counter channel through its life cycle. The constructors bind to a device and build a
 * settings object for every measurement type. The caller then picks Type, Mode and the matching
 * settings, Start turns them into an ordered series of driver calls, and the read methods fetch
 * results until Stop. The _isStart flag is shared state: Start sets it only after the driver start
 * succeeds, Stop clears it, and most reads and buffer queries check it first. Type and Mode are
 * only stored when set, so changes take effect at the next Start. Every nonzero driver result
 * becomes a JYDriverException carrying the driver's message.
 */
using System;
using System.Linq;

namespace TELTEZO
{
    /// <summary>
    /// Configures one counter channel of a TELTEZO card, starts and stops it, and reads single
    /// values or buffered series; the measurement type and mode chosen here decide which read
    /// overloads are allowed.
    /// </summary>
    public sealed class JY5320CITask
    {
        /// <summary>
        /// _type, _mode and _samplesToAcquire are plain stores behind Type, Mode and
        /// SamplesToAcquire; only Start and the reads consult them.
        /// </summary>
        private CIType _type;
        private CIMode _mode;
        private uint _samplesToAcquire;

        /// <summary>
        /// Fixed at construction; supplies the native handle for every driver call.
        /// </summary>
        private readonly JY5320Device _devHandle;
        private uint _channelID;
        /// <summary>
        /// True between a successful Start and the next Stop. Reads, buffer queries and software
        /// triggers depend on it.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// These four fields receive the out values of the buffer-status query and are overwritten
        /// on every AvailableSamples or TransferedSamples read.
        /// </summary>
        private Int32 _result;
        private UInt64 _availableSamples;
        private UInt64 _transferedSamples;
        private bool _overrun;
        /// <summary>
        /// Scratch array for the driver output that a single-buffer double read does not return to
        /// the caller. It is sized to the request and dropped after a successful read.
        /// </summary>
        private double[] bufTemp;
        /// <summary>
        /// A new task starts on an immediate trigger. Start programs a digital source and edge only
        /// when the trigger type is Digital.
        /// </summary>
        public CITrigger Trigger { get; set; } = new CITrigger(CITriggerType.Immediate);

        #region Constructure
        public JY5320CITask(Int32 slotNum, Int32 channel)
        {
            _devHandle = JY5320Device.GetInstance((UInt16)slotNum);
            // A null instance from GetInstance stops construction with InitializeFailed before any
            // settings object is built.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            this._channelID = (UInt32)channel;

            // Every measurement's settings are built up front with this channel's default
            // terminals, so changing Type later never meets a null settings object.
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;
            this.SampleClock = new CISampleClock();

            this.EdgeCounting = new EdgeCounting(this._channelID);
            this.QuadEncoder = new QuadEncoder(this._channelID);
            this.TwoPulseEncoder = new TwoPulseEncoder(this._channelID);
            this.FrequencyMeas = new FrequencyMeas(this._channelID);
            this.PeriodMeas = new PeriodMeas(this._channelID);
            this.PulseMeas = new PulseMeas(this._channelID);
            this.SemiPeriodMeas = new SemiPeriodMeas(this._channelID);
            this.TwoEdgeSeparation = new TwoEdgeSeparation(this._channelID);
            this.SignalExport = new CISignalExport(_devHandle, channel);

            // One hundred samples is the default count sent to the driver at Start.
            _samplesToAcquire = 100;
        }

        /// <summary>
        /// Same setup as the slot-number constructor, but the device is looked up by its board
        /// name.
        /// </summary>
        public JY5320CITask(string boardName, Int32 channel)
        {
            _devHandle = JY5320Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            this._channelID = (UInt32)channel;

            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;
            this.SampleClock = new CISampleClock();

            this.EdgeCounting = new EdgeCounting(this._channelID);
            this.QuadEncoder = new QuadEncoder(this._channelID);
            this.TwoPulseEncoder = new TwoPulseEncoder(this._channelID);
            this.FrequencyMeas = new FrequencyMeas(this._channelID);
            this.PeriodMeas = new PeriodMeas(this._channelID);
            this.PulseMeas = new PulseMeas(this._channelID);
            this.SemiPeriodMeas = new SemiPeriodMeas(this._channelID);
            this.TwoEdgeSeparation = new TwoEdgeSeparation(this._channelID);
            this.SignalExport = new CISignalExport(_devHandle, channel);
            _samplesToAcquire = 100;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Type decides which settings object Start reads and which read overloads are accepted.
        /// Edge counting and the two encoders use UInt32 reads; the other types use double reads.
        /// </summary>
        public CIType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public UInt64 AvailableSamples
        {
            // Before Start, or after Stop, no query is made and zero is returned.
            get
            {
                /*服务没启动,一定为0个点数*/
                if (!_isStart)
                {
                    return 0;
                }

                /*查询接口*/
                _result = JY5320Import.TELTEZO_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);
                // A failed query and an overrun both throw, so a caller polling this property
                // learns of an overrun before calling ReadData.
                if (_result != 0)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }

                /*数据异常*/
                if (_overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferDataOverflow");
                }

                return _availableSamples;
            }
        }

        public UInt64 TransferedSamples
        {
            get
            {
                // Uses the same status query as AvailableSamples and returns its transferred
                // count, or zero when the task is not started.
                if (_isStart)
                {
                    /*查询接口*/
                    _result = JY5320Import.TELTEZO_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Single mode allows only the ReadSinglePoint overloads. Any other mode allows only the
        /// ReadData overloads and makes Start program a sample clock.
        /// </summary>
        public CIMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Consulted only by Start in non-Single modes.
        /// </summary>
        public CISampleClock SampleClock { get; set; }

        /// <summary>
        /// Sent to the driver at Start, so a change while running takes effect only at the next
        /// Start.
        /// </summary>
        public UInt32 SamplesToAcquire
        {
            get { return _samplesToAcquire; }
            set { _samplesToAcquire = value; }
        }

        public EdgeCounting EdgeCounting { get; set; }
        public FrequencyMeas FrequencyMeas { get; set; }
        public PeriodMeas PeriodMeas { get; set; }
        public SemiPeriodMeas SemiPeriodMeas { get; set; }
        public PulseMeas PulseMeas { get; set; }
        public TwoEdgeSeparation TwoEdgeSeparation { get; set; }
        public QuadEncoder QuadEncoder { get; set; }
        public TwoPulseEncoder TwoPulseEncoder { get; set; }

        /// <summary>
        /// Shares this task's device and channel; Start arms it and Stop resets it.
        /// </summary>
        public CISignalExport SignalExport { get; set; }
        public JY5320Device Device
        {
            get
            {
                return _devHandle;
            }
        }
        #endregion

        /// <summary>
        /// Enables the channel first. It then sets terminals, counter type, polarity, Z reload,
        /// initial count and direction, and starting edge, followed by optional pause and event
        /// settings, mode, sample count, optional timebase and sample clock, trigger and signal
        /// export. Finally it starts the counter. Any nonzero driver result throws at once, so
        /// later steps are skipped and _isStart stays false.
        /// </summary>
        public void Start()
        {
            Int32 result = 0;

            /*起动*/
            result = JY5320Import.TELTEZO_CI_EnableChannel(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*需要根据类型进行后续转换处理*/
            Int32 initialCount = 0;
            Int32 countDirection = 0;
            Int32 edgeType = 0;
            Int32 argumentCount = 16;
            Int32 argumentGate = 17;
            Int32 argumentAux = 18;
            Int32 outEvent = 12;
            Int32 counterType = 0;
            Boolean useTimebase = false;

            /*需要预处理的参数*/
            CITimebase timebase = new CITimebase();
            EdgeType startingEdge = EdgeType.Rising;

            /*设置计数器的初值与方向*/
            switch (this.Type)
            {
                case CIType.EdgeCounting:
                    // SetCounterType receives this cast of CounterType. Edge counting also fills
                    // direction, edge, all four terminals, and later the pause and event settings.
                    counterType = (Int32)CounterType.EdgeCount;


                    initialCount = EdgeCounting.InitialCount;
                    countDirection = (Int32)EdgeCounting.Direction;

                    // Any ActiveEdge value other than 0 becomes 1, which is what the polarity call
                    // below receives; all other types send 0.
                    edgeType = ((Int32)EdgeCounting.ActiveEdge == 0) ? 0 : 1;
                    startingEdge = EdgeType.Rising;

                    argumentCount = (Int32)EdgeCounting.InputTerminal;
                    argumentGate = (Int32)EdgeCounting.Pause.Terminal;
                    argumentAux = (Int32)EdgeCounting.DirTerminal;
                    outEvent = (Int32)EdgeCounting.OutEvent.Terminal;

                    useTimebase = false;
                    break;

                // Frequency and Period program the same counter type; only the read methods tell
                // them apart, by which driver output they return.
                case CIType.Frequency:
                    counterType = (Int32)CounterType.PulseFrequency;
                    timebase = this.FrequencyMeas.Timebase;


                    // For the timed measurements, the measured signal goes on Gate and the
                    // external timebase terminal goes on the counting Source, whether or not the
                    // timebase is external.
                    argumentGate = (Int32)this.FrequencyMeas.InputTerminal;

                    argumentCount = (Int32)this.FrequencyMeas.Timebase.External.Terminal;

                    useTimebase = true;
                    break;

                case CIType.Period:
                    counterType = (Int32)CounterType.PulseFrequency;
                    timebase = this.PeriodMeas.Timebase;


                    argumentGate = (Int32)this.PeriodMeas.InputTerminal;

                    argumentCount = (Int32)this.PeriodMeas.Timebase.External.Terminal;

                    useTimebase = true;
                    break;

                case CIType.Pulse:
                    counterType = (Int32)CounterType.PulsePulseWidth;
                    timebase = this.PulseMeas.Timebase;
                    // Only Pulse and SemiPeriod take the starting edge from their settings; every
                    // other type sends Rising.
                    startingEdge = this.PulseMeas.StartingEdge;


                    argumentGate = (Int32)this.PulseMeas.InputTerminal;

                    argumentCount = (Int32)this.PulseMeas.Timebase.External.Terminal;

                    useTimebase = true;
                    break;

                case CIType.SemiPeriod:
                    counterType = (Int32)CounterType.PulseSemiPeriod;
                    timebase = this.SemiPeriodMeas.Timebase;
                    startingEdge = this.SemiPeriodMeas.StartingEdge;


                    argumentGate = (Int32)this.SemiPeriodMeas.InputTerminal;

                    argumentCount = (Int32)this.SemiPeriodMeas.Timebase.External.Terminal;

                    useTimebase = true;
                    break;

                case CIType.TwoEdgeSeparation:
                    counterType = (Int32)CounterType.TwoEdgeSeparation;
                    timebase = this.TwoEdgeSeparation.Timebase;


                    // Two-edge separation uses Gate for the first signal and Aux for the second.
                    argumentGate = (Int32)this.TwoEdgeSeparation.FirstInputTerminal;

                    argumentCount = (Int32)this.TwoEdgeSeparation.Timebase.External.Terminal;

                    argumentAux = (Int32)this.TwoEdgeSeparation.SecondInputTerminal;

                    useTimebase = true;
                    break;

                case CIType.TwoPulseEncoder:
                    counterType = (Int32)CounterType.TwoPulseEncoder;
                    // The two-pulse encoder sets an initial count but leaves direction at 0 and
                    // Gate at its default.
                    initialCount = TwoPulseEncoder.InitialCount;


                    argumentCount = (Int32)this.TwoPulseEncoder.AInputTerminal;

                    argumentAux = (Int32)this.TwoPulseEncoder.BInputTerminal;

                    useTimebase = false;
                    break;

                case CIType.QuadEncoder:
                    // The encoding type picks one of three counter types, and an unlisted value
                    // falls back to X1. For example, X4 sends CounterType.QuadEncoderX4.
                    switch (QuadEncoder.EncodingType)
                    {
                        case QuadEncodingType.X1:
                            counterType = (Int32)CounterType.QuadEncoderX1;
                            break;
                        case QuadEncodingType.X2:
                            counterType = (Int32)CounterType.QuadEncoderX2;
                            break;
                        case QuadEncodingType.X4:
                            counterType = (Int32)CounterType.QuadEncoderX4;
                            break;
                        default:
                            counterType = (Int32)CounterType.QuadEncoderX1;
                            break;
                    }
                    initialCount = this.QuadEncoder.InitialCount;


                    // The A phase goes to Source, Z to Gate and B to Aux.
                    argumentCount = (Int32)this.QuadEncoder.AInputTerminal;


                    argumentGate = (Int32)this.QuadEncoder.ZInputTerminal;

                    argumentAux = (Int32)this.QuadEncoder.BInputTerminal;

                    useTimebase = false;
                    break;
            }

            /*设置计数器通道的各个端口*/
            result = JY5320Import.TELTEZO_CI_SetSourceTerminal(_devHandle.Handle, _channelID, argumentCount);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5320Import.TELTEZO_CI_SetGateTerminal(_devHandle.Handle, _channelID, argumentGate);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5320Import.TELTEZO_CI_SetAuxTerminal(_devHandle.Handle, _channelID, argumentAux);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5320Import.TELTEZO_CI_SetOutTerminal(_devHandle.Handle, _channelID, outEvent);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置计数器的功能类型*/
            result = JY5320Import.TELTEZO_CI_SetCounterType(_devHandle.Handle, _channelID, counterType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置计信号极性*/
            result = JY5320Import.TELTEZO_CI_SetSignalReverse(_devHandle.Handle, _channelID, edgeType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置Z相复位状态*/
            result = JY5320Import.TELTEZO_CI_SetZReloadEnabled(_devHandle.Handle, _channelID, this.QuadEncoder.ZReloadEnabled);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置计数器的初值与方向*/
            result = JY5320Import.TELTEZO_CI_SetCounterParament(_devHandle.Handle, _channelID, initialCount, countDirection);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5320Import.TELTEZO_CI_SetStartingEdge(_devHandle.Handle, _channelID, (Int32)startingEdge);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置暂停触发与事件功能*/
            if (counterType == (Int32)CounterType.EdgeCount)
            {
                /*设置暂停触发电平*/
                bool Actived = (this.EdgeCounting.Pause.ActivePolarity == LevelPolarity.None) ? false : true;
                result = JY5320Import.TELTEZO_CI_SetPauseTriggerLevel(_devHandle.Handle, _channelID, Actived, (Int32)this.EdgeCounting.Pause.ActivePolarity);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }

                result = JY5320Import.TELTEZO_CI_SetEdgeCountEvent(_devHandle.Handle, _channelID, (Int32)this.EdgeCounting.OutEvent.IdleState, this.EdgeCounting.OutEvent.Threshold);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }

            /*设置采样模式*/
            result = JY5320Import.TELTEZO_CI_SetMode(_devHandle.Handle, _channelID, (Int32)_mode);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置采集点数*/
            result = JY5320Import.TELTEZO_CI_SetSamplesToAcquire(_devHandle.Handle, _channelID, _samplesToAcquire);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*选择Timebase信号源*/
            if (useTimebase)
            {
                double actualFreq = 0.0;
                result = JY5320Import.TELTEZO_CI_SetTimeBase(_devHandle.Handle, _channelID, (Int32)timebase.Source, timebase.ActualFreq, out actualFreq);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }

            /*连续采样模式下计数器时钟*/
            if (_mode != CIMode.Single)
            {
                double expectedRate = 0.0;
                bool ignoreFirstSampleClock = true;
                if (SampleClock.Source == CISampleClockSource.Implicit)
                {
                    expectedRate = SampleClock.Implicit.ExpectedRate;
                    ignoreFirstSampleClock = false;
                }
                else if (SampleClock.Source == CISampleClockSource.Internal)
                {
                    expectedRate = SampleClock.Internal.Rate;
                    ignoreFirstSampleClock = SampleClock.Internal.IgnoreFirstSampleClock;
                }
                else
                {
                    expectedRate = SampleClock.External.ExpectedRate;
                    ignoreFirstSampleClock = SampleClock.External.IgnoreFirstSampleClock;
                }

                // The external terminal is passed whatever the source, so the driver always gets a
                // terminal value.
                result = JY5320Import.TELTEZO_CI_SetSampleClock(_devHandle.Handle, _channelID, (Int32)this.SampleClock.Source, (Int32)SampleClock.External.Terminal, expectedRate);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }

                // The ignore flag chosen above goes out in a separate call after the clock source
                // and rate.
                result = JY5320Import.TELTEZO_CI_SetFirstSampleClock(_devHandle.Handle, _channelID, ignoreFirstSampleClock);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }

                result = JY5320Import.TELTEZO_CI_SetSamplesToAcquire(_devHandle.Handle, _channelID, _samplesToAcquire);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }

            /*设置触发模式与源*/
            result = JY5320Import.TELTEZO_CI_SetStartTriggerType(_devHandle.Handle, _channelID, (Int32)Trigger.Type);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*设置触发类型*/
            if (Trigger.Type == CITriggerType.Digital)
            {
                result = JY5320Import.TELTEZO_CI_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (Int32)Trigger.Digital.Source, (Int32)Trigger.Digital.Edge);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }

            //导出信号预起动处理
            this.SignalExport.Arm();

            /*进行起动COUNT操作.*/
            result = JY5320Import.TELTEZO_CI_Start(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            /*启动状态下*/
            this._isStart = true;

            /*启动运行任务*/
            this.Device.AddRuningTask(this.GetHashCode());
        }


        public void SendSoftwareTrigger()
        {
            Int32 result = 0;

            /*有效状态下，才可以**/
            if (this._isStart)
            {
                result = JY5320Import.TELTEZO_CI_SendSoftTrigger(_devHandle.Handle, _channelID);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        public void Stop()
        {
            /*设置起动模式*/
            this._isStart = false;

            /*停止导出信号*/
            this.SignalExport.Reset();

            /*回复任务*/
            this.Device.RemoveRuningTask(this.GetHashCode());


            /*停止计数器的计时.*/
            Int32 result = 0;
            result = JY5320Import.TELTEZO_CI_Stop(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        #region Read
        /// <summary>
        /// Only Mode is checked here, not whether the task was started. EdgeCounting, QuadEncoder
        /// and TwoPulseEncoder are accepted, and any other type throws ErrorParam.
        /// </summary>
        public void ReadSinglePoint(ref UInt32 count)
        {
            Int32 result = 0;
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "TELTEZO_CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            switch (this.Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    // Count reads pass no timeout, unlike the measurement reads.
                    result = JY5320Import.TELTEZO_CI_ReadSingleCountValue(_devHandle.Handle, _channelID, out count);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// Buffered count read for EdgeCounting, QuadEncoder and TwoPulseEncoder; timeout is passed
        /// to the driver unchanged, 10000 unless given.
        /// </summary>
        public void ReadData(ref UInt32[] bufCount, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            Int32 result = 0;
            UInt64 PointRead = 0;

            // Checks run in this order: task started, non-Single mode, buffer at least
            // samplesToAcquire long, then a positive count. For example, a 50-element buffer with
            // samplesToAcquire 100 throws UserBufferError.
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (this.Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            if (bufCount.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "ReadPointInvalid!");
            }

            switch (this.Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    // The driver's count of points read goes into PointRead and is not returned to
                    // the caller.
                    result = JY5320Import.TELTEZO_CI_ReadCountValues(_devHandle.Handle, _channelID,
                                                                              bufCount,
                                                                              (UInt32)samplesToAcquire,
                                                                              timeout,
                                                                              out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }

                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        public void ReadData(ref UInt32[] bufCount, Int32 timeout = 10000)
        {
            // Reads as many samples as the buffer holds; an empty buffer gives a count of 0 and
            // throws ReadPointInvalid.
            ReadData(ref bufCount, bufCount.Length, timeout);
        }

        /// <summary>
        /// Buffered read for Frequency, Period and SemiPeriod results; Pulse and TwoEdgeSeparation
        /// need the two-buffer overload.
        /// </summary>
        public void ReadData(ref double[] bufMeasurement, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            Int32 result = 0;
            UInt64 PointRead = 0;
            // bufTemp is sized to the request before any check, and the previous array is reused
            // only when its length matches.
            if (bufTemp == null || bufTemp.Length != samplesToAcquire)
            {
                bufTemp = new double[samplesToAcquire];
            }

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (this.Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            if (bufMeasurement.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "ReadPointInvalid!");
            }

            switch (this.Type)
            {
                // ReadMeasureValues fills two arrays. Frequency and SemiPeriod keep the first in
                // the caller's buffer and send the second to bufTemp.
                case CIType.Frequency:
                    result = JY5320Import.TELTEZO_CI_ReadMeasureValues(_devHandle.Handle, _channelID,
                                                                                bufMeasurement, bufTemp,
                                                                                (UInt32)samplesToAcquire,
                                                                                timeout,
                                                                                out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                case CIType.Period:
                    // Period swaps the two arrays, so the caller's buffer receives the driver's
                    // second output. The same counter type as Frequency thus yields the other
                    // value.
                    result = JY5320Import.TELTEZO_CI_ReadMeasureValues(_devHandle.Handle, _channelID,
                                                                          bufTemp, bufMeasurement,
                                                                          (UInt32)samplesToAcquire,
                                                                          timeout,
                                                                          out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                case CIType.SemiPeriod:
                    result = JY5320Import.TELTEZO_CI_ReadMeasureValues(_devHandle.Handle, _channelID,
                                                                                bufMeasurement, bufTemp,
                                                                                (UInt32)samplesToAcquire,
                                                                                timeout,
                                                                                out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;

                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
            // Reached only after a successful read: the scratch array is released and a full
            // collection is forced, so the next call allocates a fresh array.
            bufTemp = null;
            GC.Collect();
        }

        public void ReadData(ref double[] bufMeasurement, Int32 timeout = 10000)
        {
            // The buffer length becomes the sample count, under the same checks as the
            // explicit-count overload.
            ReadData(ref bufMeasurement, bufMeasurement.Length, timeout);
        }

        public void ReadSinglePoint(ref double measurement, Int32 timeout = 10000)
        {
            Int32 result = 0;
            double tmp = 0;
            // Unlike the count overload, this one requires a started task, and the driver result
            // is checked after the switch.
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (this.Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            switch (this.Type)
            {
                // Frequency and SemiPeriod return the driver's first output and Period returns its
                // second, as in the buffered read.
                case CIType.Frequency:
                    result = JY5320Import.TELTEZO_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out tmp, timeout);
                    break;
                case CIType.Period:
                    result = JY5320Import.TELTEZO_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out tmp, out measurement, timeout);
                    break;
                case CIType.SemiPeriod:
                    result = JY5320Import.TELTEZO_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out tmp, timeout);
                    break;
                default:
                    // Any other type still makes the driver call, then throws ErrorParam whatever
                    // the call returned.
                    result = JY5320Import.TELTEZO_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out tmp, timeout);
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }

            // Reached only for the three accepted types; a nonzero result throws with the driver's
            // message.
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Paired-value read for measurement types that return two numbers per sample, with the
        /// same started and Single-mode checks as the one-value overload.
        /// </summary>
        public void ReadSinglePoint(ref double measurement1, ref double measurement2, Int32 timeout = 10000)
        {
            Int32 result = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (this.Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            // Pulse and TwoEdgeSeparation return both driver outputs in driver order; all other
            // types throw ErrorParam.
            switch (this.Type)
            {
                case CIType.Pulse:
                case CIType.TwoEdgeSeparation:
                    result = JY5320Import.TELTEZO_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement1, out measurement2, timeout);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// Like the one-buffer overload, both buffers must hold at least samplesToAcquire items
        /// and samplesToAcquire must be positive.
        /// </summary>
        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            Int32 result = 0;
            UInt64 PointRead = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (this.Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            if (bufMeasurement1.Length < samplesToAcquire || bufMeasurement2.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "ReadPointInvalid!");
            }

            // Pulse and TwoEdgeSeparation use this overload; Frequency, Period and SemiPeriod must
            // use the one-buffer read.
            switch (this.Type)
            {
                case CIType.Pulse:
                    // Pulse passes the caller's buffers in the driver's order, so bufMeasurement1 gets
                    // the driver's first output, as in the single-point read.
                    result = JY5320Import.TELTEZO_CI_ReadMeasureValues(_devHandle.Handle, _channelID,
                                                                              bufMeasurement1, bufMeasurement2,
                                                                              (UInt32)samplesToAcquire,
                                                                              timeout,
                                                                              out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;

                // TwoEdgeSeparation uses the same buffer order as Pulse.
                case CIType.TwoEdgeSeparation:
                    result = JY5320Import.TELTEZO_CI_ReadMeasureValues(_devHandle.Handle, _channelID,
                                                                              bufMeasurement1, bufMeasurement2,
                                                                              (UInt32)samplesToAcquire,
                                                                              timeout,
                                                                              out PointRead);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, Int32 timeout = 10000)
        {
            // Unequal buffers are refused here, before the length of the first becomes the sample
            // count. The explicit-count overload accepts unequal buffers as long as each holds
            // enough.
            if (bufMeasurement1.Length != bufMeasurement2.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The size of the two buffers must be equal.");
            }

            ReadData(ref bufMeasurement1, ref bufMeasurement2, bufMeasurement1.Length, timeout);
        }
        #endregion
    }
}
