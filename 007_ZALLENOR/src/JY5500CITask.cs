/*
 * Runs one counter-input channel on a device found by slot number or board name. Callers set Type,
 * Mode, the trigger, the sample clock and the settings object for the chosen measurement, then
 * call Start, read values, and call Stop. Start sends the whole configuration to the driver in a
 * fixed order and only then starts the counter. The private started flag it sets gates the status
 * queries, software triggers and most reads. Single mode is read with ReadSinglePoint, other modes
 * with the buffered ReadData overloads, and each overload accepts only certain measurement types.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// 计数测量通道任务类
    /// </summary>
    public sealed class JY5500CITask
    {
        private CIType _type;
        /// <summary>
        /// 获取或设置测量类型
        /// </summary>
        /// <value>CIType枚举</value>
        public CIType Type
        {
            get
            {
                return _type;
            }
            // Any value is accepted here. Start picks the counter type and terminals from it, and
            // each read overload throws if the value is not one that overload serves.
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// 触发类型
        /// </summary>
        public CITrigger Trigger { get; set; } = new CITrigger(CITriggerType.Immediate);

        /// <summary>
        /// 获取开始计数/测量后的有效数据量
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                // Before Start, or after Stop, this reports 0 without asking the driver.
                if (!_isStart)
                {
                    return 0;
                }
                // One driver query fills the available, transferred and overrun fields together,
                // so this property and TransferedSamples share the same cached status.
                _result = JY5500Import.ZALLENOR_CI_CheckBufferStatusEx(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);
                if (_result != 0)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
                // An overrun throws instead of returning the count, so reading this property also
                // reports a buffer overflow.
                if (_overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "BufferDataOverflow");
                }
                return _availableSamples;
            }
        }
        /// <summary>
        /// 获取开始计数/测量后已传送的数据量
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Makes the same status query as AvailableSamples, but returns only the
                // transferred count and does not act on the overrun flag.
                if (_isStart)
                {
                    _result = JY5500Import.ZALLENOR_CI_CheckBufferStatusEx(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The device is looked up once, in the constructor, and never replaced; Device exposes it.
        /// </summary>
        private readonly JY5500Device _devHandle;
        private uint _channelID;
        /// <summary>
        /// Set only at the end of a successful Start, and cleared as the first step of Stop.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// These are scratch fields written by the buffer-status query. They hold meaningful values
        /// only right after one of the two sample-count properties has run.
        /// </summary>
        private int _result;
        private ulong _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
        private CIMode _mode;
        /// <summary>
        /// 获取或设置采样工作模式。
        /// </summary>
        /// <value>CIMode枚举</value>
        public CIMode Mode
        {
            get
            {
                return _mode;
            }
            // Single mode skips the sample clock and sample count setup in Start and allows only
            // ReadSinglePoint; any other mode allows only ReadData.
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// CI采样时钟设置
        /// </summary>
        public CISampleClock SampleClock { get; set; }

        private uint _samplesToAcquire;
        /// <summary>
        /// 按每通道计数的数量
        /// </summary>
        public uint SamplesToAcquire
        {
            get
            {
                return _samplesToAcquire;
            }
            // Start sends this value to the driver only when Mode is not Single. ReadData takes
            // its own count on each call.
            set
            {
                _samplesToAcquire = value;
            }
        }

        public EdgeCounting EdgeCounting { get; set; }

        public FrequencyMeas FrequencyMeas { get; set; }

        public PeriodMeas PeriodMeas { get; set; }

        public PulseMeas PulseMeas { get; set; }

        public TwoEdgeSeparation TwoEdgeSeparation { get; set; }

        public QuadEncoder QuadEncoder { get; set; }

        public TwoPulseEncoder TwoPulseEncoder { get; set; }
 
        /// <summary>
        /// Start calls its Arm just before starting the counter, and Stop calls its Reset before
        /// stopping it.
        /// </summary>
        public CISignalExport SignalExport { get; set; }
 
        public JY5500Device Device
        {
            get
            {
                return _devHandle;
            }
        }

        /// <summary>
        /// CI通道计任务管道构造函数
        /// </summary>
        /// <param name="slotNum">插槽号</param>
        /// <param name="channel">通道号</param>
        public JY5500CITask(int slotNum, int channel)
        {
            // The slot number is narrowed to ushort without a check, so 65537 would select slot 1.
            _devHandle = JY5500Device.GetInstance((ushort)slotNum);
            // A null result means the lookup found no device, so construction fails here.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            _channelID = (uint)channel;
            // The defaults are edge counting in Single mode, with 100 samples per channel for the
            // buffered modes.
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;
            SampleClock = new CISampleClock();
            // Every measurement settings object is built up front, so Start can read any of them
            // whatever Type is. QuadEncoder.ZReloadEnabled, for example, is sent for every type.
            EdgeCounting = new EdgeCounting(_channelID);
            QuadEncoder = new QuadEncoder(_channelID);
            TwoPulseEncoder = new TwoPulseEncoder(_channelID);
            FrequencyMeas = new FrequencyMeas(_channelID);
            PeriodMeas = new PeriodMeas(_channelID);
            PulseMeas = new PulseMeas(_channelID);
            TwoEdgeSeparation = new TwoEdgeSeparation(_channelID);
            SignalExport = new CISignalExport(_devHandle, channel);
            _samplesToAcquire = 100;
        }

        /// <summary>
        /// CI通道计任务管道构造函数
        /// 可以根据设备序列号选择对应设备
        /// </summary>
        /// <param name="boardName">设备序列号</param>
        /// <param name="channel">通道号</param>
        public JY5500CITask(string boardName, int channel)
        {
            // Same setup as the slot-number constructor; only the device lookup differs.
            _devHandle = JY5500Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            _channelID = (uint)channel;
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;
            SampleClock = new CISampleClock();
            EdgeCounting = new EdgeCounting(_channelID);
            QuadEncoder = new QuadEncoder(_channelID);
            TwoPulseEncoder = new TwoPulseEncoder(_channelID);
            FrequencyMeas = new FrequencyMeas(_channelID);
            PeriodMeas = new PeriodMeas(_channelID);
            PulseMeas = new PulseMeas(_channelID);
            TwoEdgeSeparation = new TwoEdgeSeparation(_channelID);
            SignalExport = new CISignalExport(_devHandle, channel);
            _samplesToAcquire = 100;
        }

        /// <summary>
        /// 开启测量任务。
        /// </summary>
        public void Start()
        {
            int result = 0;
            // The channel is enabled before any configuration call is made.
            result = JY5500Import.ZALLENOR_CI_EnableChannel(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // These locals carry the values for the driver calls below. A terminal variable left
            // at 0 means the chosen type did not set it.
            int counterInitValue = 0;
            int counterDir = 0;
            int pol = 0;
            int counterType = 0;     //边沿，计频，周期，脉冲，脉宽，TwoEdgeTiming,正交编码，two pluse编码
            int timeBaseIndex = 0;   //计频，计周，计脉宽，计两边沿使用，边沿计数不使用
            int counterInputType = 0; //输入端子 记录端子索引

            int periodInputType = 0;
            int doInputType = 0;
            int dirInputType = 0;

            // Counter type codes sent to the driver: edge counting 0, frequency and period 1,
            // pulse 2, two-edge 3, quadrature X1/X2/X4 as 4/5/6, and two-pulse encoder 7. An
            // unknown Type falls back to edge-counting code 0 with no terminals set.
            switch (Type)
            {
                case CIType.EdgeCounting:
                    {
                        counterType = 0;
                        counterInitValue = EdgeCounting.InitialCount;
                        counterDir = (int)EdgeCounting.Direction;
                        // Rising maps to 0 and every other edge to 1. This becomes the
                        // signal-reverse value sent later; other types leave it at 0.
                        pol = EdgeCounting.ActiveEdge == EdgeType.Rising ? 0 : 1;
                        counterInputType = (int)EdgeCounting.InputTerminal;
                        periodInputType = (int)EdgeCounting.Pause.Terminal;
                        dirInputType = (int)EdgeCounting.DirTerminal;
                        doInputType = (int)EdgeCounting.OutEvent.Terminal;
                        break;
                    }
                // Frequency and period send the same counter type and gate terminal. They differ
                // only in which driver array the read methods hand back.
                case CIType.Frequency:
                    {
                        counterType = 1;
                        periodInputType = (int)FrequencyMeas.InputTerminal;
                        timeBaseIndex = 0;
                        break;
                    }
                case CIType.Period:
                    {
                        counterType = 1;
                        periodInputType = (int)PeriodMeas.InputTerminal;
                        timeBaseIndex = 0;
                        break;
                    }
                case CIType.Pulse:
                    {
                        counterType = 2;
                        periodInputType = (int)PulseMeas.InputTerminal;
                        timeBaseIndex = 0;
                        break;
                    }
                // The first edge input goes to the gate and the second to the auxiliary input.
                case CIType.TwoEdgeSeparation:
                    {
                        counterType = 3;
                        timeBaseIndex = 0;
                        periodInputType = (int)TwoEdgeSeparation.FirstInputTerminal;
                        dirInputType = (int)TwoEdgeSeparation.SecondInputTerminal;
                        break;
                    }
                case CIType.TwoPulseEncoder:
                    {
                        // The A and B inputs go to the source and the auxiliary input. The gate
                        // stays unset and gets the device default below.
                        counterType = 7; //two pluse编码
                        counterInitValue = TwoPulseEncoder.InitialCount;
                        counterInputType = (int)TwoPulseEncoder.AInputTerminal;
                        dirInputType = (int)TwoPulseEncoder.BInputTerminal;
                        break;
                    }
                case CIType.QuadEncoder:
                    {
                        switch (QuadEncoder.EncodingType)
                        {
                            case QuadEncodingType.X1:
                                counterType = 4; //x1编码
                                break;
                            case QuadEncodingType.X2:
                                counterType = 5;//x2编码
                                break;
                            case QuadEncodingType.X4:            //x4编码
                                counterType = 6;
                                break;
                            // Any encoding other than X1, X2 or X4 is treated as X1.
                            default:
                                counterType = 4;
                                break;
                        }
                        counterInitValue = QuadEncoder.InitialCount;
                        counterInputType = (int)QuadEncoder.AInputTerminal;
                        // A goes to the source, Z to the gate and B to the auxiliary input.
                        periodInputType = (int)QuadEncoder.ZInputTerminal;
                        dirInputType = (int)QuadEncoder.BInputTerminal;
                        break;
                    }
                default:
                    counterType = 0;
                    break;
            }
            // Each terminal still at 0 is replaced by the device default for its counter
            // interface, in the order source, gate, aux, out. For Frequency only the gate was set,
            // so the other three come from the defaults.
            if (counterInputType == 0)
            {
                counterInputType = (int)JY5500Device.GetDefautTerminal(CounterInterface.Source, _channelID, _devHandle.DeviceID);
            }
            if (periodInputType == 0)
            {
                periodInputType = (int)JY5500Device.GetDefautTerminal(CounterInterface.Gate, _channelID, _devHandle.DeviceID);
            }
            if (dirInputType == 0)
            {
                dirInputType = (int)JY5500Device.GetDefautTerminal(CounterInterface.Aux, _channelID, _devHandle.DeviceID);
            }
            if (doInputType == 0)
            {
                doInputType = (int)JY5500Device.GetDefautTerminal(CounterInterface.Out, _channelID, _devHandle.DeviceID);
            }

            // Terminals are applied in the same source, gate, aux, out order. Any non-zero driver
            // result throws with that code's message.
            result = JY5500Import.ZALLENOR_CI_SetSourceTerminal(_devHandle.Handle, _channelID, counterInputType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = JY5500Import.ZALLENOR_CI_SetGateTerminal(_devHandle.Handle, _channelID, periodInputType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = JY5500Import.ZALLENOR_CI_SetAuxTerminal(_devHandle.Handle, _channelID, dirInputType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = JY5500Import.ZALLENOR_CI_SetOutTerminal(_devHandle.Handle, _channelID, doInputType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = JY5500Import.ZALLENOR_CI_SetCounterType(_devHandle.Handle, _channelID, (int)counterType);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = JY5500Import.ZALLENOR_CI_SetSignalReverse(_devHandle.Handle, _channelID, (int)pol);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Z reload comes from QuadEncoder for every measurement type, so it is sent even when
            // Type is not QuadEncoder.
            result = JY5500Import.ZALLENOR_CI_SetZReloadEnabled(_devHandle.Handle, _channelID, QuadEncoder.ZReloadEnabled);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Only edge counting and the two encoder types set an initial value, and only edge
            // counting sets a direction. Other types send 0 for whatever they leave alone.
            result = JY5500Import.ZALLENOR_CI_SetCounterParament(_devHandle.Handle, _channelID, (int)counterInitValue, (int)counterDir);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Pause and count-event settings apply only to counter type 0, which covers edge
            // counting and the fallback for an unknown Type.
            if (counterType == 0) //边沿计数的特定属性
            {
                // A polarity of None turns the pause trigger off; any other polarity turns it on
                // with that polarity.
                bool isOpenPause = EdgeCounting.Pause.ActivePolarity == LevelPolarity.None ? false : true;
                result = JY5500Import.ZALLENOR_CI_SetPauseTriggerLevel(_devHandle.Handle, _channelID, isOpenPause, (int)EdgeCounting.Pause.ActivePolarity);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
                result = JY5500Import.ZALLENOR_CI_SetEdgeCountEvent(_devHandle.Handle, _channelID, (int)EdgeCounting.OutEvent.IdleState,
                    EdgeCounting.OutEvent.Threshold);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            result = JY5500Import.ZALLENOR_CI_SetMode(_devHandle.Handle, _channelID, (int)_mode);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // The timebase index is 0 for every type.
            result = JY5500Import.ZALLENOR_CI_SetTimeBase(_devHandle.Handle, _channelID, timeBaseIndex);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Single mode takes one reading on demand, so it needs no sample clock or sample
            // count.
            if (_mode != CIMode.Single)
            {
                double sampleRate = 0;
                // The rate comes from the settings object that matches the source. The internal
                // one reads back rounded, so a requested 3000 Hz is sent as about 3000.03 Hz.
                if (SampleClock.Source == CISampleClockSource.Implicit)
                {
                    sampleRate = SampleClock.Implicit.ExpectedRate;
                }
                else if (SampleClock.Source == CISampleClockSource.Internal)
                {
                    sampleRate = SampleClock.Internal.Rate;
                }
                else
                {
                    sampleRate = SampleClock.External.ExpectedRate;
                }
                // The external terminal is passed whatever the source is.
                result = JY5500Import.ZALLENOR_CI_SetSampleClock(_devHandle.Handle, _channelID, (int)SampleClock.Source, (int)SampleClock.External.Terminal,
                    sampleRate);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
                result = JY5500Import.ZALLENOR_CI_SetSamplesToAcquire(_devHandle.Handle, _channelID, _samplesToAcquire);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            // The trigger type is always sent; the digital source and edge follow only for a
            // digital trigger.
            result = JY5500Import.ZALLENOR_CI_SetStartTriggerType(_devHandle.Handle, _channelID, (int)Trigger.Type);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            if (Trigger.Type == CITriggerType.Digital)
            {
                result = JY5500Import.ZALLENOR_CI_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            // Exports are armed before the counter starts, so their routes are in place when
            // counting begins.
            SignalExport.Arm();
            result = JY5500Import.ZALLENOR_CI_Start(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // The started flag and the device's running-task entry are set only after the driver
            // start succeeds. The entry is keyed by this object's hash code, and Stop removes the
            // same key.
            _isStart = true;
            Device.AddRuningTask(GetHashCode());          
        }

        /// <summary>
        /// 发软件触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            // Before Start, or after Stop, this call does nothing and raises no error.
            if (_isStart) //一次单点和连续采集可以用
            {
                result = JY5500Import.ZALLENOR_CI_SendSoftTrigger(_devHandle.Handle, _channelID);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// 停止计数测量任务
        /// </summary>
        public void Stop()
        {
            // The flag is cleared first, so the status properties return 0 and most reads refuse
            // the task from here on, even if a later step throws.
            _isStart = false;
            // Exports are reset and the task is unregistered before the driver stop, the reverse
            // of the order in Start.
            SignalExport.Reset();
            Device.RemoveRuningTask(GetHashCode());
            int result = 0;
            result = JY5500Import.ZALLENOR_CI_Stop(_devHandle.Handle, _channelID);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 单点读取计数的数据
        /// </summary>
        /// <param name="count">计数</param>
        public void ReadSinglePoint(ref uint count)
        {
            // Only Single mode and the three counting types are served. The count comes straight
            // from the driver's out parameter.
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "JY5500CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }
            switch (Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    {
                        int result = JY5500Import.ZALLENOR_CI_ReadSingleCountValue(_devHandle.Handle, _channelID, out count);
                        if (result != 0)
                        {
                            throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                        }
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 连续读取计数的数据
        /// </summary>
        /// <param name="bufCount">用于存储计数数组</param>
        /// <param name="samplesToAcquire">原需读取数据的数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref uint[] bufCount, int samplesToAcquire, int timeout = 10000)
        {
            int result = 0;
            ulong actualSamples = 0;
            // Checks run in order: started, buffered mode, buffer length, then a positive count.
            // The first check that fails throws.
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            // Single mode is read through ReadSinglePoint instead.
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
            }
            if (bufCount.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
            }
            switch (Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    {
                        // The driver writes up to samplesToAcquire counts into the caller's array,
                        // waiting at most timeout.
                        result = JY5500Import.ZALLENOR_CI_ReadCountValues(_devHandle.Handle, _channelID, bufCount, (uint)samplesToAcquire, timeout, out actualSamples);
                        if (result != 0)
                        {
                            throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                        }
                    }

                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 连续读取计数的数据
        /// </summary>
        /// <param name="bufCount">用于存储计数数组</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref uint[] bufCount, int timeout = 10000)
        {
            // Reads a full buffer. An empty array gives a count of 0 and so throws
            // ReadPointInvalid.
            ReadData(ref bufCount, bufCount.Length, timeout);
        }

        /// <summary>
        /// Scratch space for the driver's second output array, which the caller did not ask for.
        /// </summary>
        private double[] bufTemp;
        /// <summary>
        /// 连续读取测量方式为计频、计周和计脉宽的测量值。
        /// </summary>
        /// <param name="bufMeasurement">用于存储测量数值的数组</param>
        /// <param name="samplesToAcquire">原需读取数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement, int samplesToAcquire, int timeout = 10000)
        {
            int result = 0;
            ulong actualSamples = 0;
            // The scratch array is sized to the request before any validation runs.
            if (bufTemp == null || bufTemp.Length != samplesToAcquire)
            {
                bufTemp = new double[samplesToAcquire];
            }
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
            }
            if (bufMeasurement.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
            }
            switch (Type)
            {
                // Period values come from the driver's second array and frequency values from its
                // first, and the unused array goes to the scratch buffer. Pulse and every other
                // type throw.
                case CIType.Period:
                    {
                        result = JY5500Import.ZALLENOR_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufTemp, bufMeasurement, (uint)samplesToAcquire, timeout,
                            out actualSamples);
                        if (result != 0)
                        {
                            throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                        }
                    }
                    break;
                case CIType.Frequency:
                    {
                        result = JY5500Import.ZALLENOR_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement, bufTemp, (uint)samplesToAcquire, timeout, out actualSamples);
                        if (result != 0)
                        {
                            throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                        }
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
            // The scratch array is dropped and a full collection is forced, so the next call
            // allocates it again.
            bufTemp = null;
            GC.Collect();
        }

        /// <summary>
        /// 连续读取测量方式为计频、计周和计脉宽的测量值。
        /// </summary>
        /// <param name="bufMeasurement">用于存储测量数值的数组</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement, int timeout = 10000)
        {
            // Reads a full buffer of period or frequency measurements.
            ReadData(ref bufMeasurement, bufMeasurement.Length, timeout);
        }

        /// <summary>
        /// 单点读取测量方式为计频和计周的测量结果
        /// </summary>
        /// <param name="measurement">计频或计周值</param>
        /// <param name="timeout">读取超时时间</param>
        public void ReadSinglePoint(ref double measurement, int timeout = 10000)
        {
            int result = 0;
            // Holds whichever of the driver's two values this type does not return.
            double measurement2 = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");

            }
            switch (Type)
            {
                case CIType.Period:
                    // As in the buffered read, period is the driver's second value and frequency
                    // its first.
                    result = JY5500Import.ZALLENOR_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement2, out measurement, timeout);
                    break;
                case CIType.Frequency:
                    result = JY5500Import.ZALLENOR_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out measurement2, timeout);
                    break;
                default:
                    result = JY5500Import.ZALLENOR_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out measurement2, timeout);
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 单点读取测量方式为计脉宽和计两边沿的测量结果
        /// </summary>
        /// <param name="measurement1">计脉宽或第一个测量的值</param>
        /// <param name="measurement2">计两边沿第二个测量的值</param>
        /// <param name="timeout">读取超时时间</param>
        public void ReadSinglePoint(ref double measurement1, ref double measurement2, int timeout = 10000)
        {
            int result = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode != CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");

            }
            switch (Type)
            {
                case CIType.Pulse:
                case CIType.TwoEdgeSeparation:
                    {
                        // Pulse and two-edge both get two values from one call, written to the
                        // first and second parameters in that order.
                        result = JY5500Import.ZALLENOR_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement1, out measurement2, timeout);
                        if (result != 0)
                        {
                            throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                        }
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 连续读取测量方式为计脉宽和计两边沿的测量值。
        /// </summary>
        /// <param name="bufMeasurement1">用于存储第一个测量值的数组</param>
        /// <param name="bufMeasurement2">用于存储第二个测量值的数组</param>
        /// <param name="samplesToAcquire">原需读取数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, int samplesToAcquire, int timeout = 10000)
        {
            int result = 0;
            ulong actualSamples = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            }
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
            }
            // Both buffers must hold the requested count; the overload below also checks that
            // the two lengths match.
            if (samplesToAcquire < 0)
            {
                // A count of 0 passes both this check and the length check and reaches the driver.
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
            }
            if (bufMeasurement1.Length < samplesToAcquire || bufMeasurement2.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            switch (Type)
            {
                case CIType.Pulse:
                    // For pulse the driver fills its first array into the caller's first buffer,
                    // as for two-edge and the single-point read.
                    result = JY5500Import.ZALLENOR_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement1, bufMeasurement2, (uint)samplesToAcquire, timeout,
                        out actualSamples);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                case CIType.TwoEdgeSeparation:
                    result = JY5500Import.ZALLENOR_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement1, bufMeasurement2, (uint)samplesToAcquire, timeout,
                        out actualSamples);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 连续读取测量方式为计脉宽和计两边沿的测量值。
        /// </summary>
        /// <param name="bufMeasurement1">用于存储第一个测量值的数组</param>
        /// <param name="bufMeasurement2">用于存储第二个测量值的数组</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, int timeout = 10000)
        {
            // The two buffers must be the same length, so that one length can serve as the count
            // for both.
            if (bufMeasurement1.Length != bufMeasurement2.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The size of the two buffers must be equal.");
            }
            ReadData(ref bufMeasurement1, ref bufMeasurement2, bufMeasurement1.Length, timeout);
        }
   }
}
