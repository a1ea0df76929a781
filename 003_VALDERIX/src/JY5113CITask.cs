/*
 * Sets up and runs one counter-input channel on a 5113 board through the JY5113Import driver
 * calls, then reads counts or measurements back from it. A constructor finds the device by slot
 * number or by alias and creates a default parameter object for every counter type, all bound to
 * the same channel number. Callers then set Type, Mode, SampleClock, Trigger and the matching
 * parameter object, and call Start. Start pushes the whole configuration to the driver in a fixed
 * order, arms signal export, starts the counter and registers the task with the device under its
 * hash code. Each read overload accepts only a matching Mode (single point or buffered) and Type,
 * and Stop reverses the Start sequence.
 */
using System;
using System.Linq;

namespace VALDERIX
{
    /// <summary>
    /// 5113型设备计数器输入应用实体类。
    /// </summary>
    public sealed class JY5113CITask
    {
        /// <summary>
        /// Selects which parameter object Start reads and which read overloads are accepted; both
        /// constructors set it to EdgeCounting.
        /// </summary>
        private CIType _type;
        /// <summary>
        /// Cast to int and sent by VALDERIX_CI_SetMode in Start; Single skips the sample-clock
        /// block there, is the only mode the ReadSinglePoint overloads accept, and is rejected by
        /// every ReadData overload.
        /// </summary>
        private CIMode _mode;

        /// <summary>
        /// Both constructors set this to 100 and Start sends it to the driver; the ReadData
        /// overloads take their own sample count and do not read this field.
        /// </summary>
        private UInt32 _samplesToAcquire;
        /// <summary>
        /// Set once in the constructor and never replaced; its Handle is the first argument of
        /// every driver call in this class.
        /// </summary>
        private readonly JY5113Device _devHandle;
        /// <summary>
        /// Stored as unsigned because the driver calls take UInt32; the int passed to a constructor
        /// is cast unchanged.
        /// </summary>
        private UInt32 _channelID;

        /// <summary>
        /// 计数器输入启动触发器参数。
        /// </summary>
        public CITrigger Trigger
        {
            // Starts as an Immediate trigger; Start always sends Trigger.Type and reads
            // Trigger.Digital only when that type is Digital.
            get;
            set;
        } = new CITrigger(CITriggerType.Immediate);

        #region 状态获取属性

        /// <summary>
        /// Becomes true only after VALDERIX_CI_Start succeeds and is cleared at the start of Stop;
        /// the sample-count properties, SendSoftwareTrigger and most reads check it first.
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        /// Holds the code from the last buffer-status query made by AvailableSamples or
        /// TransferedSamples.
        /// </summary>
        private Int32 _result = (int)JYDriverExceptionPublic.Successful;

        /// <summary>
        /// Written by the buffer-status call, which also fills the transferred count and the
        /// overrun flag, so both count properties share these three fields.
        /// </summary>
        private ulong _availableSamples = 0;


        //已成功传输至缓冲区的采样数
        private ulong _transferedSamples = 0;

        //缓冲区是否溢出，溢出后读取可用采样数时将抛出异常
        private bool _overrun = false;

        //测量值读取时使用的临时缓冲区
        private double[] bufTemp = null;

        /// <summary>
        /// 获取缓冲区中的可用采样数，任务未启动时返回0。
        /// </summary>
        public UInt64 AvailableSamples
        {
            get
            {
                if (!_isStart)
                { return 0; }

                // One status call refreshes the available count, the transferred count and the
                // overrun flag together.
                _result = JY5113Import.VALDERIX_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);

                if (_result != (int)JYDriverExceptionPublic.Successful)
                {
                    // The message text is looked up from the same code by
                    // SolbeNor.GetErrorCodeMessage, the same pattern every failing driver call in
                    // this class follows.
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }

                //在完成一次读取任务以后都有可能存在数据溢出的问题。
                if (_overrun)
                {
                    // This test runs only after a successful status call, so a driver failure
                    // reports its own code and not BufferOverflow.
                    throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferDataOverflow");
                }

                return _availableSamples;
            }
        }

        /// <summary>
        /// 获取已成功传输至缓冲区的采用数。
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Returns the transferred count from the same status call without raising on its
                // code or on the overrun flag; an overflow therefore surfaces only through
                // AvailableSamples.
                if (_isStart)
                {
                    _result = JY5113Import.VALDERIX_CI_CheckBufferStatus(_devHandle.Handle, _channelID, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                // A task that is not started reports 0, the same as AvailableSamples.
                return 0;
            }
        }

        /// <summary>
        /// 采样方式。
        /// </summary>
        public CIMode Mode
        {
            // Only stored here; the hardware sees the new mode at the next Start.
            get
            { return _mode; }
            set
            { _mode = value; }
        }


        #endregion

        #region 计数器输入回调参数属性

        /// <summary>
        /// 采样时钟参数。
        /// </summary>
        public CISampleClock SampleClock
        {
            // Start reads this only when Mode is not Single; its Source decides which of Implicit,
            // Internal or External supplies the rate.
            get;
            set;
        }

        /// <summary>
        /// 缓冲区大小。
        /// </summary>
        public UInt32 SamplesToAcquire
        {
            // Changing this after Start has no effect on the running task until Start is called
            // again.
            get
            { return _samplesToAcquire; }
            set
            { _samplesToAcquire = value; }
        }

        #endregion


        #region 计数器输入功能参数属性

        /// <summary>
        /// 计数器输入类型。
        /// </summary>
        public CIType Type
        {
            // A new value reaches the hardware only at the next Start, but the read overloads test
            // the current value at once, so changing it while running changes which reads are
            // accepted.
            get
            { return _type; }
            set
            { _type = value; }
        }

        /// <summary>
        /// 计数器输入类型参数-边缘计数。
        /// </summary>
        public EdgeCounting EdgeCounting
        {
            // Besides count settings, this object supplies the pause gate and output event that
            // Start writes only when the counter type is Edge.
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-频率测量。
        /// </summary>
        public FrequencyMeas FrequencyMeas
        {
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-周期测量。
        /// </summary>
        public PeriodMeas PeriodMeas
        {
            // Shares the Frequency counter type in Start; only which of the two driver output
            // slots a read returns tells period apart from frequency.
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-半周期测量。
        /// </summary>
        public SemiPeriodMeas SemiPeriodMeas
        {
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-脉宽测量。
        /// </summary>
        public PulseMeas PulseMeas
        {
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-双边沿分割测量。
        /// </summary>
        public TwoEdgeSeparation TwoEdgeSeparation
        {
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-正交编码器。
        /// </summary>
        public QuadEncoder QuadEncoder
        {
            // Start sends ZReloadEnabled from this object whatever Type is selected, so its value
            // also reaches the driver for non-encoder types.
            get;
            set;
        }

        /// <summary>
        /// 计数器输入类型参数-双脉冲编码器。
        /// </summary>
        public TwoPulseEncoder TwoPulseEncoder
        {
            get;
            set;
        }

        /// <summary>
        /// 计数器输入信号导出设备。
        /// </summary>
        public CISignalExport SignalExport
        {
            // Start calls Arm on this before starting the counter and Stop calls Reset on it.
            get;
            set;
        }

        /// <summary>
        /// 获取计数器输入应用的设备对象。
        /// </summary>
        public JY5113Device Device
        {
            // Start and Stop register and remove the task through this same device object.
            get { return _devHandle; }
        }

        #endregion


        /// <summary>
        /// 以计数器输入通道、板卡插槽号初始化新实例。
        /// </summary>
        /// <param name="slotNum">板卡插槽号。</param>
        /// <param name="channel">通道。</param>
        public JY5113CITask(int slotNum, int channel)
        {
            //调用对象加载对应设备
            _devHandle = JY5113Device.GetInstance((ushort)slotNum);
            // When no device matches the slot number, InitializeFailed is thrown and no parameter
            // objects are created.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            // The same channel number is handed to every parameter object below, so switching Type
            // later needs no new objects.
            _channelID = (UInt32)channel;
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;

            //实例化子属性
            SampleClock = new CISampleClock();
            // Each counter type keeps its own settings object, so settings made for one type stay
            // intact while another type is selected.
            EdgeCounting = new EdgeCounting(_channelID);
            QuadEncoder = new QuadEncoder(_channelID);
            TwoPulseEncoder = new TwoPulseEncoder(_channelID);
            FrequencyMeas = new FrequencyMeas(_channelID);
            PeriodMeas = new PeriodMeas(_channelID);
            PulseMeas = new PulseMeas(_channelID);
            SemiPeriodMeas = new SemiPeriodMeas(_channelID);
            TwoEdgeSeparation = new TwoEdgeSeparation(_channelID);
            // Signal export receives the device object and the original int channel, not the
            // converted _channelID.
            SignalExport = new CISignalExport(_devHandle, channel);

            // This default and the ones above are repeated in the alias constructor; both must be
            // kept in step when a default changes.
            _samplesToAcquire = 100;
        }

        /// <summary>
        /// 以计数器输入通道、板卡别名初始化新实例。
        /// </summary>
        /// <param name="boardName">板卡别名。</param>
        /// <param name="channel">通道。</param>
        public JY5113CITask(string boardName, int channel)
        {
            //调用对象加载对应设备
            _devHandle = JY5113Device.GetInstance(boardName);
            // Same as the slot constructor except that the lookup uses the board alias; a null
            // result throws InitializeFailed with an alias-specific message.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }
            _channelID =(UInt32) channel;
            _type = CIType.EdgeCounting;
            _mode = CIMode.Single;

            //实例化子属性
            SampleClock = new CISampleClock();
            EdgeCounting = new EdgeCounting(_channelID);
            QuadEncoder = new QuadEncoder(_channelID);
            TwoPulseEncoder = new TwoPulseEncoder(_channelID);
            FrequencyMeas = new FrequencyMeas(_channelID);
            PeriodMeas = new PeriodMeas(_channelID);
            PulseMeas = new PulseMeas(_channelID);
            SemiPeriodMeas = new SemiPeriodMeas(_channelID);
            TwoEdgeSeparation = new TwoEdgeSeparation(_channelID);
            SignalExport = new CISignalExport(_devHandle, channel);

            _samplesToAcquire = 100;
        }

        /// <summary>
        /// 以指定任务执行本计数器输入任务。
        /// </summary>
        public void Start()
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;

            // Enabling the channel comes first; if it fails, Start throws before any configuration
            // is written.
            errorCode = JY5113Import.VALDERIX_CI_EnableChannel(_devHandle.Handle, _channelID);
            //设备未启动工作模式
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }


            // These starting values stand for every type that does not override them: source 0,
            // gate 1, aux 2, output 4, initial count and direction 0, Rising start edge; for
            // example Frequency keeps aux terminal 2 and initial count 0.
            int initCount = 0;
            int dir = 0;
            int countDir = 0;
            int counterType = (int)CounterType.Edge;
            // A fresh timebase that is sent only when a measurement type sets useTimeBase.
            CITimebase timeBase = new CITimebase();
            EdgeType pulseStartEdge = EdgeType.Rising;
            int srcTerminalID = 0;
            int gateTerminalID = 1;
            int auxTerminalID = 2;
            int outTerminalID = 4;
            bool useTimeBase = false;

            #region 配置计数器

            //计数器工作模式更改，配置相应的计数器参数
            switch (this.Type)
            {
                case CIType.EdgeCounting:
                    counterType = (int)CounterType.Edge;
                    initCount = this.EdgeCounting.InitialCount;
                    dir = (int)this.EdgeCounting.Direction;
                    // The active edge becomes a reverse flag later sent by
                    // VALDERIX_CI_SetSignalReverse: Rising gives 0 and any other edge gives 1;
                    // every other type leaves it 0.
                    countDir = (this.EdgeCounting.ActiveEdge == EdgeType.Rising ? 0 : 1);
                    pulseStartEdge = EdgeType.Rising;
                    srcTerminalID = (int)this.EdgeCounting.InputTerminal;
                    gateTerminalID = (int)this.EdgeCounting.Pause.Terminal;
                    auxTerminalID = (int)this.EdgeCounting.DirTerminal;
                    outTerminalID = (int)this.EdgeCounting.OutEvent.Terminal;
                    useTimeBase = false;
                    break;
                // For measurement types the measured signal goes to the gate terminal while the
                // source terminal carries the external timebase terminal.
                case CIType.Frequency:
                    counterType = (int)CounterType.Frequency;
                    timeBase = this.FrequencyMeas.Timebase;
                    gateTerminalID = (int)this.FrequencyMeas.InputTerminal;
                    srcTerminalID = (int)this.FrequencyMeas.Timebase.External.Terminal;
                    useTimeBase = true;
                    break;
                case CIType.Period:
                    // Period programs the same Frequency counter type as frequency measurement;
                    // the read methods then return the driver's second output slot instead of the
                    // first.
                    counterType = (int)CounterType.Frequency;
                    timeBase = this.PeriodMeas.Timebase;
                    gateTerminalID = (int)this.PeriodMeas.InputTerminal;
                    srcTerminalID = (int)this.PeriodMeas.Timebase.External.Terminal;
                    useTimeBase = true;
                    break;
                case CIType.Pulse:
                    counterType = (int)CounterType.Pulse;
                    timeBase = this.PulseMeas.Timebase;
                    // Pulse and SemiPeriod are the only types that change the starting edge from
                    // its Rising default.
                    pulseStartEdge = this.PulseMeas.StartingEdge;
                    gateTerminalID = (int)this.PulseMeas.InputTerminal;
                    srcTerminalID = (int)this.PulseMeas.Timebase.External.Terminal;
                    useTimeBase = true;
                    break;
                case CIType.SemiPeriod:
                    counterType = (int)CounterType.SemiPeriod;
                    timeBase = this.SemiPeriodMeas.Timebase;
                    pulseStartEdge = this.SemiPeriodMeas.StartingEdge;
                    gateTerminalID = (int)this.SemiPeriodMeas.InputTerminal;
                    srcTerminalID = (int)this.SemiPeriodMeas.Timebase.External.Terminal;
                    useTimeBase = true;
                    break;
                case CIType.TwoEdgeSeparation:
                    counterType = (int)CounterType.TwoEdgeSeparation;
                    timeBase = this.TwoEdgeSeparation.Timebase;
                    // The two compared inputs go to the gate and aux terminals, and the source
                    // terminal takes the timebase as for other measurements.
                    gateTerminalID = (int)this.TwoEdgeSeparation.FirstInputTerminal;
                    srcTerminalID = (int)this.TwoEdgeSeparation.Timebase.External.Terminal;
                    auxTerminalID = (int)this.TwoEdgeSeparation.SecondInputTerminal;
                    useTimeBase = true;
                    break;
                case CIType.TwoPulseEncoder:
                    counterType = (int)CounterType.DualEncoder;
                    initCount = this.TwoPulseEncoder.InitialCount;
                    // Encoder A goes to the source terminal and B to aux; the gate terminal stays
                    // at its default of 1 for this type.
                    srcTerminalID = (int)this.TwoPulseEncoder.AInputTerminal;
                    auxTerminalID = (int)this.TwoPulseEncoder.BInputTerminal;
                    useTimeBase = false;
                    break;
                case CIType.QuadEncoder:
                    // X1, X2 and X4 choose single, two-fold and four-fold encoder counters; any
                    // other value falls back to SingleEncoder.
                    switch (this.QuadEncoder.EncodingType)
                    {
                        case QuadEncodingType.X1:
                            counterType = (int)CounterType.SingleEncoder;
                            break;
                        case QuadEncodingType.X2:
                            counterType = (int)CounterType.TwoFoldEncoder;
                            break;
                        case QuadEncodingType.X4:
                            counterType = (int)CounterType.FourFoldEncoder;
                            break;
                        default:
                            counterType = (int)CounterType.SingleEncoder;
                            break;
                    }
                    initCount = this.QuadEncoder.InitialCount;
                    srcTerminalID = (int)this.QuadEncoder.AInputTerminal;
                    // For quadrature encoding the Z input uses the gate terminal and B the aux
                    // terminal.
                    gateTerminalID = (int)this.QuadEncoder.ZInputTerminal;
                    auxTerminalID = (int)this.QuadEncoder.BInputTerminal;
                    useTimeBase = false;
                    break;
                default:
                    // An unrecognised Type falls back to an Edge counter with the default values,
                    // so the Edge-only block below still applies EdgeCounting's pause and event
                    // settings.
                    counterType = (int)CounterType.Edge;
                    break;
            }

            //写入信号输入端参数
            errorCode = JY5113Import.VALDERIX_CI_SetSourceTerminal(_devHandle.Handle, _channelID, srcTerminalID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
            errorCode = JY5113Import.VALDERIX_CI_SetGateTerminal(_devHandle.Handle, _channelID, gateTerminalID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
            errorCode = JY5113Import.VALDERIX_CI_SetAuxTerminal(_devHandle.Handle, _channelID, auxTerminalID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
            // The output terminal is sent only when Type is EdgeCounting; for other types no
            // output-terminal call is made.
            if (this.Type == CIType.EdgeCounting)
            {
            errorCode = JY5113Import.VALDERIX_CI_SetOutTerminal(_devHandle.Handle, _channelID, outTerminalID);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            //设置计数器类型
            errorCode = JY5113Import.VALDERIX_CI_SetCounterType(_devHandle.Handle, _channelID, counterType);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //设置计数器值是否反向
            errorCode = JY5113Import.VALDERIX_CI_SetSignalReverse(_devHandle.Handle, _channelID, countDir);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //设置允许Z相复位
            errorCode = JY5113Import.VALDERIX_CI_SetZReloadEnabled(_devHandle.Handle, _channelID, this.QuadEncoder.ZReloadEnabled);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //根据不同功能写入功能参数,测量型的置0
            errorCode = JY5113Import.VALDERIX_CI_SetCounterParament(_devHandle.Handle, _channelID, initCount, dir);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //根据计数器类型定义测量型的起始有效边沿
            errorCode = JY5113Import.VALDERIX_CI_SetStartingEdge(_devHandle.Handle, _channelID, (int)pulseStartEdge);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            // True for EdgeCounting and for any unrecognised Type that fell back to Edge.
            if (counterType == (int)CounterType.Edge)
            {
                //设置暂停触发电平
                errorCode = JY5113Import.VALDERIX_CI_SetPauseTriggerLevel(_devHandle.Handle, _channelID, this.EdgeCounting.Pause.ActivePolarity != LevelPolarity.None, (int)this.EdgeCounting.Pause.ActivePolarity);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }

                //边沿计数事件
                errorCode = JY5113Import.VALDERIX_CI_SetEdgeCountEvent(_devHandle.Handle, _channelID, (int)this.EdgeCounting.OutEvent.IdleState, this.EdgeCounting.OutEvent.Threshold);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            if (counterType == (int)CounterType.TwoEdgeSeparation)
            {
                // Goes through this.Device.Handle, which is the same object as _devHandle.
                errorCode = JY5113Import.VALDERIX_CI_SetValueReturnMode(this.Device.Handle, _channelID, (int)this.TwoEdgeSeparation.EdgeSeparationMode);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            //设置测量类型计数器输入工作模式
            errorCode = JY5113Import.VALDERIX_CI_SetMode(_devHandle.Handle, _channelID, (int)_mode);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //设置采样数
            errorCode = JY5113Import.VALDERIX_CI_SetSamplesToAcquire(_devHandle.Handle, _channelID, _samplesToAcquire);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            // True for the five timebased measurement types; the frequency the driver reports back
            // in Freq is not kept.
            if (useTimeBase)
            {
                //设置时间基准参数
                errorCode = JY5113Import.VALDERIX_CI_SetTimeBase(_devHandle.Handle, _channelID, (int)timeBase.Source, timeBase.ActualFreq, out double Freq);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            #endregion


            #region 配置回调参数

            // Single-point tasks read one value on request, so only buffered modes set up a sample
            // clock.
            if (_mode != CIMode.Single)
            {
                //设置共用时钟参数
                double clockRate = 0;
                // Implicit forces this to false; Internal and External take their own
                // IgnoreFirstSampleClock setting.
                bool IgnoreFirstClock = true;

                if (SampleClock.Source == CISampleClockSource.Implicit)
                {
                    clockRate = SampleClock.Implicit.ExpectedRate;
                    IgnoreFirstClock = false;
                }
                else if (SampleClock.Source == CISampleClockSource.Internal)
                {
                    clockRate = SampleClock.Internal.Rate;
                    IgnoreFirstClock = SampleClock.Internal.IgnoreFirstSampleClock;
                }
                else
                {
                    clockRate = SampleClock.External.ExpectedRate;
                    IgnoreFirstClock = SampleClock.External.IgnoreFirstSampleClock;
                }
                // The external terminal is passed whatever the source is, so the driver receives
                // it even for Implicit or Internal clocks.
                errorCode = JY5113Import.VALDERIX_CI_SetSampleClock(_devHandle.Handle, _channelID, (int)SampleClock.Source, (int)SampleClock.External.Terminal, clockRate);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }

                errorCode = JY5113Import.VALDERIX_CI_SetFirstSampleClock(_devHandle.Handle, _channelID, IgnoreFirstClock);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }

                errorCode = JY5113Import.VALDERIX_CI_SetSamplesToAcquire(_devHandle.Handle, _channelID, _samplesToAcquire);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            #endregion

            #region 启动触发

            //配置启动触发
            errorCode = JY5113Import.VALDERIX_CI_SetStartTriggerType(_devHandle.Handle, _channelID, (int)Trigger.Type);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            if (Trigger.Type == CITriggerType.Digital)
            {
                errorCode = JY5113Import.VALDERIX_CI_SetDigitalStartTrigger(_devHandle.Handle, _channelID, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                if (errorCode != (int)JYDriverExceptionPublic.Successful)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }

            #endregion

            #region 启动信号导出

            // Signal export is armed before the counter is started. If VALDERIX_CI_Start then fails,
            // _isStart stays false and the task is not registered with the device.
            SignalExport.Arm();

            #endregion

            //启动计数器输入任务
            errorCode = JY5113Import.VALDERIX_CI_Start(_devHandle.Handle, _channelID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            // The flag is set only after the driver start succeeds, so every failure above leaves
            // the task not started.
            _isStart = true;

            // The hash code is the key the device uses for this task; Stop removes the same key.
            this.Device.AddRuningTask(this.GetHashCode());
        }

        /// <summary>
        /// 发送软件触发信号。
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;


            // A task that is not started returns silently, unlike the read methods, which throw
            // CannotCall.
            if (!_isStart)
            { return; }

            errorCode = JY5113Import.VALDERIX_CI_SendSoftTrigger(_devHandle.Handle, _channelID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
        }

        /// <summary>
        /// 停止当前计数器输入。
        /// </summary>
        public void Stop()
        {
            // The flag is cleared, export is reset and the task is removed before the driver stop,
            // so a failing VALDERIX_CI_Stop throws after the task is already marked stopped.
            _isStart = false;

            SignalExport.Reset();

            this.Device.RemoveRuningTask(GetHashCode());

            int errorCode = (int)JYDriverExceptionPublic.Successful;

            errorCode = JY5113Import.VALDERIX_CI_Stop(_devHandle.Handle, _channelID);
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

        }

        #region 读任务函数

        /*********************************************
         * *支持4种类型的采集任务：
         * 1.计数值读取
         * 2.测量值读取
         * 3.计数值多点读取
         * 4.测量值多点读取
         * *********************************************
         */

        /// <summary>
        /// 用于边沿计数、正交编码、双脉冲编码的单点计数值读取。
        /// </summary>
        /// <param name="count"></param>
        public void ReadSinglePoint(ref UInt32 count)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;

            // The mode is tested before the type, so a buffered task of a counting type gets the
            // mode error.
            if (Mode!=CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "VALDERIX_CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            // Only the three counting types return a raw count; measurement types must use the
            // double overloads.
            switch (Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    errorCode = JY5113Import.VALDERIX_CI_ReadSingleCountValue(_devHandle.Handle, _channelID, out count);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 用于边沿计数、正交编码、双脉冲编码的批量计数值读取。
        /// </summary>
        /// <param name="bufCount">计数缓存数组。</param>
        /// <param name="samplesToAcquire">待读取数据数量。</param>
        /// <param name="timeout">超时时间。</param>
        public void ReadData(ref UInt32[] bufCount, int samplesToAcquire, int timeout = 10000)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;
            ulong samplesRead = 0;

            // Checks run in a fixed order: started, then mode, then buffer length, then a positive
            // sample count.
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (Mode== CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            //判断用户传入的数据接收缓冲区是否有效
            if (bufCount.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "ReadPointInvalid!");
            }

            switch (Type)
            {
                case CIType.EdgeCounting:
                case CIType.QuadEncoder:
                case CIType.TwoPulseEncoder:
                    // The driver fills bufCount in place; the number of samples it reports through
                    // samplesRead is not returned to the caller.
                    errorCode = JY5113Import.VALDERIX_CI_ReadCountValues(_devHandle.Handle, _channelID, bufCount, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 用于边沿计数、正交编码、双脉冲编码的批量计数值读取，读取数量为数组长度。
        /// </summary>
        /// <param name="bufCount">计数缓存数组。</param>
        /// <param name="timeout">超时时间。</param>
        public void ReadData(ref UInt32[] bufCount, int timeout=10000)
        {
            // Reads the whole array; the count comes from bufCount.Length, so a null array throws
            // NullReferenceException before any other test.
            ReadData(ref bufCount, bufCount.Length, timeout);
        }

        /// <summary>
        /// 读取频率、周期、半周期类型的采样数据。
        /// </summary>
        /// <param name="bufMeasurement">每个采样值存储的缓冲数组。</param>
        /// <param name="samplesToAcquire">采样数据数量。</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement, int samplesToAcquire, int timeout = 10000)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;
            ulong samplesRead = 0;

            // The driver always fills two arrays per sample, and bufTemp receives the one the
            // caller does not want; it is reallocated whenever its length differs from
            // samplesToAcquire.
            if (bufTemp == null || bufTemp.Length != samplesToAcquire)
            {
                bufTemp = new double[samplesToAcquire];
            }

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            //判断用户传入的数据接收缓冲区是否有效
            if (bufMeasurement.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "ReadPointInvalid!");
            }

            //调用测量值读取函数
            switch (Type)
            {
                case CIType.Frequency:
                    // Frequency keeps the driver's first output array.
                    errorCode = JY5113Import.VALDERIX_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement, bufTemp, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                case CIType.Period:
                    // Period swaps the arrays so the caller gets the driver's second output,
                    // matching the single-point Period read.
                    errorCode = JY5113Import.VALDERIX_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufTemp, bufMeasurement, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                case CIType.SemiPeriod:
                    // SemiPeriod keeps the first output array, like Frequency.
                    errorCode = JY5113Import.VALDERIX_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement, bufTemp, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }

            // The scratch buffer is dropped after a successful read, so the next call allocates
            // again; if a read throws, the buffer is kept for reuse.
            bufTemp = null;
            GC.Collect();
        }

        /// <summary>
        /// 读取频率、周期、半周期类型的采样数据。
        /// </summary>
        /// <param name="bufMeasurement">每个采样值存储的缓冲数组。</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement, int timeout = 10000)
        {
            // The sample count is the full length of bufMeasurement.
            ReadData(ref bufMeasurement, bufMeasurement.Length, timeout);
        }

        /// <summary>
        /// 读取频率、周期、半周期类型的单次采样数据。
        /// </summary>
        /// <param name="measurement">测量值。</param>
        /// <param name="timeout">超时时间</param>
        public void ReadSinglePoint(ref double measurement, int timeout=10000)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;
            // Receives the driver output the caller does not ask for.
            double buf = 0;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (Mode!=CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "JY5113CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            //调用测量值读取函数
            switch (Type)
            {
                // Slot choice matches the buffered read: Frequency and SemiPeriod keep the first
                // value and Period keeps the second.
                case CIType.Frequency:
                    errorCode = JY5113Import.VALDERIX_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out buf, timeout);                   
                    break;
                case CIType.Period:
                    errorCode = JY5113Import.VALDERIX_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out buf, out measurement, timeout);
                    break;
                case CIType.SemiPeriod:
                    errorCode = JY5113Import.VALDERIX_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out buf, timeout);
                    break;
                default:
                    // For other types the driver read still runs and may write measurement, then
                    // ErrorParam is thrown whatever code it returned.
                    errorCode= JY5113Import.VALDERIX_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out buf, timeout);
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }

            // One status check covers the three measurement cases, since each sets errorCode
            // without testing it.
            if (errorCode != (int)JYDriverExceptionPublic.Successful)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
        }

        /// <summary>
        /// 用于脉宽、双边沿分割测量类型的单次采样点读取。
        /// </summary>
        /// <param name="measurement1">采样的第一周期。</param>
        /// <param name="measurement2">采样的第二周期。</param>
        /// <param name="timeout">超时时间</param>
        public void ReadSinglePoint(ref double measurement1, ref double measurement2, int timeout = 10000)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (Mode!=CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "JY5113CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
            }

            //调用测量值读取函数
            switch (Type)
            {
                // Pulse and TwoEdgeSeparation return both driver outputs, first into measurement1
                // and second into measurement2.
                case CIType.Pulse:
                case CIType.TwoEdgeSeparation:
                    errorCode = JY5113Import.VALDERIX_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement1, out measurement2, timeout);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        ///  用于脉宽、双边沿分割测量类型的批量采样点读取.
        /// </summary>
        /// <param name="bufMeasurement1">采样的第一周期存储缓冲区。</param>
        /// <param name="bufMeasurement2">采样的第二周期存储缓冲区。</param>
        /// <param name="samplesToAcquire">采样点数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, int samplesToAcquire, int timeout = 10000)
        {
            int errorCode = (int)JYDriverExceptionPublic.Successful;
            ulong samplesRead = 0;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current sample mode is not applicable to this method overload.");
            }

            //判断用户传入的数据接收缓冲区是否有效
            if (bufMeasurement1.Length < samplesToAcquire || bufMeasurement2.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }

            //调用测量值读取函数
            switch (Type)
            {
                case CIType.Pulse:
                    // Pulse passes bufMeasurement1 as the driver's first array and bufMeasurement2
                    // as its second. This matches the TwoEdgeSeparation call below and
                    // the single-point Pulse read, which fills measurement1 from the first
                    // slot.
                    errorCode = JY5113Import.VALDERIX_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement1, bufMeasurement2, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                case CIType.TwoEdgeSeparation:
                    errorCode = JY5113Import.VALDERIX_CI_ReadMeasureValues(_devHandle.Handle, _channelID, bufMeasurement1, bufMeasurement2, (UInt32)samplesToAcquire, timeout, out samplesRead);
                    if (errorCode != (int)JYDriverExceptionPublic.Successful)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The current application type is not applicable to this method overload.");
            }
        }

        /// <summary>
        /// 用于脉宽、双边沿分割测量类型的批量采样点读取.
        /// </summary>
        /// <param name="bufMeasurement1">采样的第一周期存储缓冲区。</param>
        /// <param name="bufMeasurement2">采样的第二周期存储缓冲区。</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, int timeout=10000)
        {
            // The two arrays must be the same length, for example 100 and 99 are rejected, so the
            // length of the first array serves as the sample count.
            if (bufMeasurement1.Length != bufMeasurement2.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The size of the two buffers must be equal.");
            }
            ReadData(ref bufMeasurement1, ref bufMeasurement2, bufMeasurement1.Length, timeout);
        }


        #endregion
    }
}
