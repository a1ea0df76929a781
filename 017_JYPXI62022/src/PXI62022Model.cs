/*
 * Holds the settings objects and task classes for one board: analog-input channel, trigger and
 * sync settings, plus counter-input, counter-output and digital-input tasks. Each task gets its
 * board object from JYPXI62022Device.GetInstance. It turns its settings into mode and config bytes
 * for the native D2K_* calls in PXI62022Import, and any negative return becomes a
 * JYDriverException. The tasks share state through the board object's TimerReserved and
 * DIOLineReserved flags. A task sets those flags before it uses a timer or line and clears them
 * afterwards, so two tasks on the same board object cannot both hold one. The expected order is to
 * set properties, then Start (or ReadSinglePoint), read, and Stop.
 */
namespace JYPXI62022
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Holds one analog-input channel's ID and voltage range. The ID can only be set by the
    /// constructor, while both range bounds stay writable.
    /// </summary>
    public sealed class AIChannel
    {
        public int ChannelID { get; private set; }

        private double _rangeLow;
        public double RangeLow
        {
            get { return _rangeLow; }
            set { _rangeLow = value; }
        }

        private double _rangeHigh;
        public double RangeHigh
        {
            get { return _rangeHigh; }
            set { _rangeHigh = value; }
        }

        public AIChannel(int chnID, double rangeLow, double rangeHi)
        {
            ChannelID = chnID;
            _rangeLow = rangeLow;
            _rangeHigh = rangeHi;
        }
    }

    /// <summary>
    /// The constructor is internal, so only this assembly creates triggers. Its defaults give an
    /// immediate start trigger with no retriggers, no pre-trigger samples and zero delay.
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }

        public AITriggerMode Mode { get; set; }

        public AIDigitalTrigger Digital { get; set; }

        public int ReTriggerCount { get; set; }

        public uint PreTriggerSamples { get; set; }

        public double Delay { get; set; }

        internal AITrigger(
            AITriggerType type = AITriggerType.Immediate,
            AITriggerMode mode = AITriggerMode.Start,
            int retriggerCount = 0,
            uint preTriggerSamples = 0u,
            double triggerDelay = 0d)
        {
            // Digital is created here, so a new trigger never has a null digital sub-setting
            // unless a caller replaces it.
            Digital = new AIDigitalTrigger();
            Type = type;
            Mode = mode;
            ReTriggerCount = retriggerCount;
            PreTriggerSamples = preTriggerSamples;
            Delay = triggerDelay;
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }

        public AIDigitalTriggerEdge Edge { get; set; }

        /// <summary>
        /// The defaults are source AFI0 and a rising edge. They matter only when Type selects a
        /// digital trigger.
        /// </summary>
        internal AIDigitalTrigger()
        {
            Source = AIDigitalTriggerSource.AFI0;
            Edge = AIDigitalTriggerEdge.Rising;
        }
    }

    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }

        public SyncTriggerRouting TriggerRouting { get; set; }

        public SyncTimeBaseRouting TimeBaseRouting { get; set; }

        /// <summary>
        /// TimeBaseRouting is not assigned here, so it starts at the enum's zero value.
        /// </summary>
        internal AISync()
        {
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.NONE;
        }
    }

    /// <summary>
    /// Runs one general-purpose timer (channel 0 or 1) as an event counter or as a period
    /// measurement. Start reserves the timer, writes the hardware setup and enables it. ReadCounter
    /// and ReadMeasure read the count, and Stop releases the timer and resets it.
    /// </summary>
    public sealed class JYPXI62022CITask
    {
        private CIMode _applicationType;
        private Counter _counterParam;
        private Measure _measureParam;
        private readonly JYPXI62022Device _devHandle;
        private readonly int _channelID;
        /// <summary>
        /// Set only as the last step of a successful Start and cleared first thing in Stop.
        /// ReadCounter refuses to run while it is false.
        /// </summary>
        private bool _ciStarted;

        public JYPXI62022CITask(int boardNum, int channelID)
        {
            // boardNum is cast to ushort, so a negative value wraps; for example, -1 becomes
            // 65535.
            _devHandle = JYPXI62022Device.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new Exception("初始化失败，请检查板卡号或硬件连接！");
            }
            _channelID = channelID;
            _counterParam = new Counter();
            _measureParam = new Measure();
            _applicationType = CIMode.Counter;
        }

        public CIMode Mode
        {
            get { return _applicationType; }
            set { _applicationType = value; }
        }

        public Counter Counter
        {
            get { return _counterParam; }
            set { _counterParam = value; }
        }

        public Measure Measure
        {
            get { return _measureParam; }
            set { _measureParam = value; }
        }

        /// <summary>
        /// Requires a started task. The driver writes the raw count straight into buf through the
        /// out argument, and a negative return code becomes InterError.
        /// </summary>
        public void ReadCounter(ref uint buf)
        {
            if (!_ciStarted)
            {
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.IncorrectCallOrder,
                    "CITask开始，才能调用ReadCounter（）方法。");
            }

            if (PXI62022Import.D2K_GCTR_Read(_devHandle.CardID, (ushort)_channelID, out buf) < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }
        }

        /// <summary>
        /// Rejects counter mode and starts the task if needed. It waits for the count to pass 1,
        /// then waits for two reads taken 10 ms apart to agree, and converts the settled count with
        /// BoardClkRate. It always ends by calling Stop, so each call runs a full measurement
        /// cycle.
        /// </summary>
        public void ReadMeasure(ref double buf)
        {
            if (_applicationType == CIMode.Counter)
            {
                JYLog.Print("当前应用类型不允许调用该方法！");
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.CannotCall,
                    "计数模式不能调用ReadMeasure（）方法。");
            }

            // An unstarted task is started here, unlike ReadCounter, which throws instead.
            if (!_ciStarted)
            {
                Start();
            }

            uint readBuf1 = 0;
            uint readBuf2 = 0;
            // This single start time is the deadline for both loops below, so together they take
            // about 10 s at most, not 10 s each.
            var starTime = DateTime.Now;
            TimeSpan delt;

            // Polls every 1 ms until the count exceeds 1. If it times out, execution still falls
            // through to the settling loop, which runs at least once.
            while (true)
            {
                ReadCounter(ref readBuf1);
                if (readBuf1 > 1)
                {
                    break;
                }
                delt = DateTime.Now - starTime;
                if (delt.TotalMilliseconds > 10000)
                {
                    break;
                }
                Thread.Sleep(1);
            }

            // Compares two reads taken 10 ms apart. Equal values mean the measurement has stopped
            // changing. If the deadline passes first, the last read (readBuf2) is used anyway.
            do
            {
                ReadCounter(ref readBuf1);
                Thread.Sleep(10);
                ReadCounter(ref readBuf2);
                if (readBuf2 == readBuf1)
                {
                    break;
                }

                delt = DateTime.Now - starTime;
            } while (delt.TotalMilliseconds <= 10000);

            // Divides the settled count by BoardClkRate. For example, a count of 2000 at a rate of
            // 1000 gives 2.
            buf = readBuf2 / _devHandle.BoardClkRate;
            Stop();
        }

        /// <summary>
        /// Reserves the timer through ConfigCI, writes the setup, and then sets control item 2 to 0
        /// and then to 1. For counter mode with an internal gate, it also sets item 0 to 1. Calling
        /// it on a started task does nothing.
        /// </summary>
        public void Start()
        {
            try
            {
                var err = SolbeNorCode.NoError;
                if (_ciStarted)
                {
                    return;
                }

                // ConfigCI claims TimerReserved before any hardware call. It throws
                // HardwareResourceReserved if another task already holds this channel.
                ConfigCI();
                err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 0);
                if (err < 0)
                {
                    JYLog.Print("UD_GPTC_Control IntENABLE 0 Error,Code={0}", err);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }

                // Item 2 is written 0 and then 1, in that order, on every start, so the 1 is
                // always written over a cleared value.
                err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 1);
                if (err < 0)
                {
                    JYLog.Print("UD_GPTC_Control IntENABLE 1 Error,Code={0}", err);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }

                // The internal gate item is driven only for counter mode with an internal gate
                // source. Stop checks the same condition before clearing it.
                if (_counterParam.GateSource == CIGateSource.Internal && _applicationType == CIMode.Counter)
                {
                    err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 0, 1);
                    if (err < 0)
                    {
                        JYLog.Print("UD_GPTC_Control IntGate 1 Error,Code={0}", err);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }

                _ciStarted = true;
            }
            catch (JYDriverException e)
            {
                StopTask(e.ErrorCode);
                throw;
            }
            catch (Exception)
            {
                // Exceptions other than JYDriverException pass -10010 through the same check
                // before they are rethrown.
                StopTask(-10010);
                throw;
            }
        }

        /// <summary>
        /// Calls Stop for any code except HardwareResourceReserved. Start uses it to roll back
        /// after a failure.
        /// </summary>
        public void StopTask(int errCode)
        {
            if (errCode != SolbeNorCode.HardwareResourceReserved)
            {
                Stop();
            }
        }

        /// <summary>
        /// Releases the timer reservation, sets item 2 to 0, clears the internal gate when Start
        /// would have set it, and then resets the counter with D2K_GCTR_Reset.
        /// </summary>
        public void Stop()
        {
            var err = SolbeNorCode.NoError;

            // The flags are cleared before any hardware call, so they end up clear even if a later
            // driver call throws.
            _ciStarted = false;
            // Only channels 0 and 1 exist. Any other ID throws ErrorParam after _ciStarted has
            // already been cleared.
            if (_channelID == 0)
            {
                _devHandle.TimerReserved[0] = false;
            }
            else if (_channelID == 1)
            {
                _devHandle.TimerReserved[1] = false;
            }
            else
            {
                JYLog.Print("GPTC Number {0} Is Invalid!", _channelID);
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, " 通道ID只能是0和1。");
            }

            err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 0);
            if (err < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }

            if (_counterParam.GateSource == CIGateSource.Internal && _applicationType == CIMode.Counter)
            {
                err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 0, 0);
                if (err < 0)
                {
                    JYLog.Print("UD_GPTC_Control IntGate 0 Error,Code={0}", err);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }
            }

            // The reset runs last, after the enable and gate items are cleared, so the counter is
            // reset while disabled.
            err = PXI62022Import.D2K_GCTR_Reset(_devHandle.CardID, (ushort)_channelID);

            if (err < 0)
            {
                JYLog.Print("D2K_GCTR_Reset Error,Code={0}", err);
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }
        }

        /// <summary>
        /// Reserves the channel and packs the settings into a mode value and two config bytes. It
        /// then calls D2K_GCTR_SetupEx and, for Up or Down, writes the count direction. If it
        /// throws after the reservation, Start's catch calls Stop, which clears the flag.
        /// </summary>
        private void ConfigCI()
        {
            if (_channelID == 0)
            {
                if (_devHandle.TimerReserved[0])
                {
                    throw new JYDriverException(
                        (int)JYDriverExceptionPublic.HardwareResourceReserved,
                        " 通道ID0已经被占用。");
                }

                _devHandle.TimerReserved[0] = true;
            }
            else if (_channelID == 1)
            {
                if (_devHandle.TimerReserved[1])
                {
                    throw new JYDriverException(
                        (int)JYDriverExceptionPublic.HardwareResourceReserved,
                        " 通道ID1已经被占用。");
                }

                _devHandle.TimerReserved[1] = true;
            }
            else
            {
                JYLog.Print("GPTC Number {0} Is Invalid!", _channelID);
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, " 通道ID只能是0和1。");
            }

            ushort cfg1 = 0;
            ushort cfg2 = 0;
            ushort mode = 0;
            // Counter gives mode 1, single-period measurement gives 2, and any other measure type
            // gives 3. A CIMode that is neither case leaves mode at 0.
            switch (this.Mode)
            {
                case CIMode.Counter:
                    mode = 0x1;
                    break;
                case CIMode.Measure:
                    switch (this.Measure.Type)
                    {
                        case MeasureType.SinglePeriodMSR:
                            mode = 0x2;
                            break;
                        default:
                            mode = 0x3;
                            break;
                    }
                    break;
            }
            
            // cfg1 bit 0x08 is set for any clock source other than Internal. Bit 0x04 is set in
            // measure mode, and otherwise for any gate source other than Internal.
            switch (_counterParam.ClockSource)
            {
                case CIClockSource.Internal:
                    cfg1 |= 0x00;
                    break;
                default:
                    cfg1 |= 0x08;
                    break;
            }
            
            if (_applicationType == CIMode.Measure)
            {
                cfg1 |= 0x04;
            }
            else
            {
                switch (_counterParam.GateSource)
                {
                    case CIGateSource.Internal:
                        cfg1 |= 0x00;
                        break;
                    default:
                        cfg1 |= 0x04;
                        break;
                }
                
            }
            
            cfg1 |= 0x00;

            // cfg2 bit 0x02 is set for any polarity other than HighActive, and bit 0x01 for any
            // edge other than Rising. For example, a low-active gate with a falling clock edge
            // gives cfg2 = 0x03.
            switch (_counterParam.GatePolarity)
            {
                case CIPolarity.HighActive:
                    cfg2 |= 0x00;
                    break;
                default:
                    cfg2 |= 0x02;
                    break;
            }

            switch (_counterParam.ClockEdge)
            {
                case CIClockEdge.Rising:
                    cfg2 |= 0x00;
                    break;
                default:
                    cfg2 |= 0x01;
                    break;
            }

            // Only counter mode loads InitialCount. Measure mode always starts from 0.
            uint initCounter = 0;
            if (_applicationType == CIMode.Counter)
            {
                initCounter = _counterParam.InitialCount;
            }

            if (PXI62022Import.D2K_GCTR_SetupEx(
                _devHandle.CardID,
                (ushort)_channelID,
                mode,
                (byte)cfg1,
                (byte)cfg2,
                initCounter,
                0) < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }

            // Only Up (written as 1) and Down (written as 0) cause a write to control item 1. Any
            // other direction value leaves the hardware setting untouched.
            if (_counterParam.Direction == CountDirection.Down ||
                _counterParam.Direction == CountDirection.Up)
            {
                ushort dir = 0x00;
                if (_counterParam.Direction == CountDirection.Up)
                {
                    dir = 0x01;
                }

                if (PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 0x01, dir) < 0)
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }
            }
        }
    }

    /// <summary>
    /// Defaults to counting up from 0 on rising edges of the internal clock, with an internal,
    /// high-active gate. ConfigCI reads the clock and gate settings from this object.
    /// </summary>
    public sealed class Counter
    {
        internal Counter()
        {
            Direction = CountDirection.Up;
            InitialCount = 0u;
            ClockEdge = CIClockEdge.Rising;
            ClockSource = CIClockSource.Internal;
            GatePolarity = CIPolarity.HighActive;
            GateSource = CIGateSource.Internal;
        }

        public CIClockEdge ClockEdge { get; set; }

        public CIClockSource ClockSource { get; set; }

        public CountDirection Direction { get; set; }

        public CIPolarity GatePolarity { get; set; }

        public CIGateSource GateSource { get; set; }

        public uint InitialCount { get; set; }
    }

    /// <summary>
    /// Defaults to an internal clock on the rising edge. Type chooses between mode 2
    /// (SinglePeriodMSR) and mode 3 (everything else) in ConfigCI.
    /// </summary>
    public sealed class Measure
    {
        internal Measure()
        {
            ClockSource = CIClockSource.Internal;
            ClockEdge = CIClockEdge.Rising;
        }

        public CIClockEdge ClockEdge { get; set; }

        public CIClockSource ClockSource { get; set; }

        public MeasureType Type { get; set; }

        public double ExternalClockRate { get; set; }
    }

    /// <summary>
    /// Drives a pulse train or single pulse on timer channel 0 or 1. Clock, gate and pulse settings
    /// are packed into a D2K_GCTR_SetupEx call, with the COMode value passed directly as the
    /// hardware mode. For single-pulse modes, a background poller calls Stop when the pulse
    /// finishes.
    /// </summary>
    public sealed class JYPXI62022COTask
    {
        private COMode _applicationType;
        private COClock _clkSetting;
        private COGate _gateSettings;
        private COPulse _pulseParams;
        private readonly JYPXI62022Device _devHandle;
        private readonly int _channelID; // CO引脚索引
        private bool _coStarted;
        /// <summary>
        /// Set once ConfigCO has claimed TimerReserved, before _coStarted becomes true. This lets
        /// Stop release the reservation when Start fails after the claim.
        /// </summary>
        private bool _timerHeld;

        public JYPXI62022COTask(int boardNum, int channelID)
        {
            _devHandle = JYPXI62022Device.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new Exception("初始化失败，请检查板卡号或硬件连接！");
            }
            _channelID = channelID;
            _pulseParams = new COPulse();
            _gateSettings = new COGate();
            _clkSetting = new COClock();

            _applicationType = COMode.SingleGatedPulseGen;
        }

        public COMode Mode
        {
            get { return _applicationType; }
            set { _applicationType = value; }
        }

        public COClock Clock
        {
            get { return _clkSetting; }
            set { _clkSetting = value; }
        }

        public COGate Gate
        {
            get { return _gateSettings; }
            set { _gateSettings = value; }
        }

        public COPulse Pulse
        {
            get { return _pulseParams; }
            set { _pulseParams = value; }
        }

        /// <summary>
        /// Applies changed Clock, Gate or Pulse settings by running a full Stop and then Start. It
        /// throws IncorrectCallOrder if the task is not running.
        /// </summary>
        public void ApplyParam()
        {
            if (!_coStarted)
            {
                JYLog.Print("Task has not been Started...");
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.IncorrectCallOrder,
                    "COTask没有开始，不能调用ApplyParam()方法。");
            }

            Stop();
            Start();
        }

        /// <summary>
        /// Configures and reserves the timer, sets the internal gate (if used) to 0, sets item 2 to
        /// 0 and then 1, and finally sets the internal gate to 1. Holding the gate at 0 while the
        /// timer is enabled means output begins only when the gate is set to 1.
        /// </summary>
        public void Start()
        {
            try
            {
                var err = SolbeNorCode.NoError;
                if (_coStarted)
                {
                    return;
                }

                // If this throws ErrorParam for an external clock before the reservation, the
                // catch calls Stop. Stop returns at once because neither _coStarted nor _timerHeld
                // is set yet.
                ConfigCO(false);

                if (_gateSettings.Source == COGateSource.Internal)
                {
                    err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 0, 0);
                    if (err < 0)
                    {
                        JYLog.Print("D2K_GCTR_Control IntGate 1 Error,Code={0}", err);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }

                err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 0);
                if (err < 0)
                {
                    JYLog.Print("D2K_GCTR_Control IntENABLE 0 Error,Code={0}", err);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }

                err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 1);
                if (err < 0)
                {
                    JYLog.Print("D2K_GCTR_Control IntENABLE 1 Error,Code={0}", err);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }

                // The gate item is set to 1 only after the enable sequence, which is what starts
                // the configured output.
                if (_gateSettings.Source == COGateSource.Internal)
                {
                    err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 0, 1);
                    if (err < 0)
                    {
                        JYLog.Print("D2K_GCTR_Control IntGate 1 Error,Code={0}", err);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }

                // _coStarted must be true before StopTask runs, because the poller it starts exits
                // as soon as it sees the flag false.
                _coStarted = true;
                StopTask(SolbeNorCode.NoError);
            }
            catch (JYDriverException e)
            {
                // A HardwareResourceReserved failure skips Stop, so another task's TimerReserved
                // flag is left alone. Every other failure releases this task's claim.
                StopTask(e.ErrorCode);
                throw;
            }
            catch (Exception)
            {
                StopTask(-10010);
                throw;
            }
        }

        /// <summary>
        /// Called from Start, with NoError after success and with the error code on failure. It
        /// stops the task unless the code is NoError or HardwareResourceReserved. For the two
        /// single-pulse modes, after a successful start, it starts a poller on a thread-pool
        /// delegate. The poller calls Stop once bit 0x08 of D2K_GCTR_Status is set, or once the
        /// status read fails, and it ends when the task has been stopped.
        /// </summary>
        private void StopTask(int errCode)
        {
            if (errCode != SolbeNorCode.NoError && errCode != SolbeNorCode.HardwareResourceReserved)
            {
                Stop();
            }

            if (errCode == SolbeNorCode.NoError &&
                (_applicationType == COMode.SingleGatedPulseGen ||
                _applicationType == COMode.SingleTrigPulseGen))
            {
                // The lambda runs on another thread and reads _coStarted with no locking. It ends
                // by calling Stop itself, so Stop can run on that thread.
                Action process = () => {
                    ushort status;
                    Int16 err;

                    while (true)
                    {
                        if (!_coStarted)
                        {
                            return;
                        }

                        err = PXI62022Import.D2K_GCTR_Status(_devHandle.CardID, (ushort)_channelID, out status);

                        if (err < 0)
                        {
                            JYLog.Print("D2K_GCTR_Status Error, Code = {0}", err);
                            Stop();
                            return;
                        }

                        if ((status & 0x08) != 0)
                        {
                            Stop();
                            return;
                        }

                        Thread.Sleep(1);
                    }
                }; process.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// Returns at once if the task is not started and holds no timer, so a second Stop does nothing. Otherwise it
        /// clears the reservation flag first, then disables the timer.
        /// </summary>
        public void Stop()
        {
            var err = SolbeNorCode.NoError;
            if (!_coStarted && !_timerHeld)
            {
                return;
            }

            _coStarted = false;
            _timerHeld = false;
            // Channel IDs other than 0 and 1 throw here, after both flags have been cleared.
            if (_channelID == 0)
            {
                _devHandle.TimerReserved[0] = false;
            }
            else if (_channelID == 1)
            {
                _devHandle.TimerReserved[1] = false;
            }
            else
            {
                JYLog.Print("GPTC Number {0} Is Invalid!", _channelID);
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "GPIO引脚索引只能是0和1。");
            }

            // Only item 2 is set to 0 here. This Stop neither resets the counter nor clears the
            // internal gate item.
            err = PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 2, 0);
            if (err < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }
        }

        /// <summary>
        /// Checks the clock and pulse type, reserves the timer, packs cfg1 and cfg2 the same way as
        /// the counter-input setup, converts the pulse settings into two tick counts chosen by
        /// mode, and calls D2K_GCTR_SetupEx followed by control item 1 = 0.
        /// </summary>
        private void ConfigCO(bool changeParam)
        {
            // With an external clock the tick period is unknown to this code, so only HighLowTick
            // (raw ticks) is accepted. Time and duty-cycle settings are rejected before any
            // reservation.
            if (_clkSetting.Source == COClockSource.External && _pulseParams.Type != COPulseType.HighLowTick)
            {
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "外部时钟时，只允许按照Tick配置脉冲参数。");
            }

            if (_channelID == 0)
            {
                if (_devHandle.TimerReserved[0])
                {
                    throw new JYDriverException(
                        (int)JYDriverExceptionPublic.HardwareResourceReserved,
                        "DIO引脚0已被占用。");
                }

                _devHandle.TimerReserved[0] = true;
            }
            else if (_channelID == 1)
            {
                if (_devHandle.TimerReserved[1])
                {
                    throw new JYDriverException(
                        (int)JYDriverExceptionPublic.HardwareResourceReserved,
                        "DIO引脚1已被占用。");
                }

                _devHandle.TimerReserved[1] = true;
            }
            else
            {
                JYLog.Print("GPTC Number {0} Is Invalid!", _channelID);
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "DIO引脚索引只能是0和1。");
            }

            // From this point on, Stop releases the reservation even though the task has not
            // started.
            _timerHeld = true;

            ushort cfg1 = 0;
            ushort cfg2 = 0;

            // External clock sets cfg1 bit 0x08 and external gate sets bit 0x04. A non-HighActive
            // polarity sets cfg2 bit 0x02 and a non-Rising edge sets bit 0x01.
            switch (_clkSetting.Source)
            {
                case COClockSource.Internal:
                    cfg1 |= 0x00;
                    break;
                default:
                    cfg1 |= 0x08;
                    break;
            }

            switch (_gateSettings.Source)
            {
                case COGateSource.Internal:
                    cfg1 |= 0x00;
                    break;
                default:
                    cfg1 |= 0x04;
                    break;
            }

            switch (_gateSettings.Polarity)
            {
                case COPolarity.HighActive:
                    cfg2 |= 0x00;
                    break;
                default:
                    cfg2 |= 0x02;
                    break;
            }

            switch (_clkSetting.Edge)
            {
                case COSignalEdge.Rising:
                    cfg2 |= 0x00;
                    break;
                default:
                    cfg2 |= 0x01;
                    break;
            }

            uint lowTime = 0;
            uint highTime = 0;
            uint pulse_InitDelay = 0;
            uint pulse_HighTime = 0;
            // InitialDelay is truncated to a whole number and used as is, without the BoardClkRate
            // scaling that Time settings get.
            uint pulse_InitDelayList = (uint)_pulseParams.InitialDelay;

            switch (_pulseParams.Type)
            {
                // Seconds are converted to ticks by multiplying by BoardClkRate and truncating.
                // For example, at a rate of 1,000,000, Low = 0.0005 gives 500 ticks.
                case COPulseType.HighLowTime:
                {
                    if (_pulseParams.Time.Low <= 0 || _pulseParams.Time.High <= 0)
                    {
                        JYLog.Print("Param Error,PulseLowTime={0}, PulseHighTime={1}.",
                            _pulseParams.Time.Low,
                            _pulseParams.Time.High);
                        throw new JYDriverException(
                            (int)JYDriverExceptionPublic.ErrorParam,
                            "脉冲参数设置高低时间都应该大于0。");
                    }

                    lowTime = (uint)(_pulseParams.Time.Low * _devHandle.BoardClkRate);
                    highTime = (uint)(_pulseParams.Time.High * _devHandle.BoardClkRate);
                }
                    break;
                // The tick counts are cast straight to uint, so any fractional part is dropped;
                // 2.9 becomes 2.
                case COPulseType.HighLowTick:
                {
                    if (_pulseParams.Tick.Low <= 0 || _pulseParams.Tick.High <= 0)
                    {
                        JYLog.Print("Param Error,PulseLowTick={0}, PulseHighTick={1}.",
                            _pulseParams.Tick.Low,
                            _pulseParams.Tick.High);
                        throw new JYDriverException(
                            (int)JYDriverExceptionPublic.ErrorParam,
                            "脉冲参数设置高低Tick都应该大于0。");
                    }

                    lowTime = (uint)_pulseParams.Tick.Low;
                    highTime = (uint)_pulseParams.Tick.High;
                }
                    break;
                // One period is BoardClkRate / Frequency ticks, split by the duty cycle. For
                // example, at a rate of 1,000,000 with duty 0.25 and 1000 Hz, low = 750 and high =
                // 250.
                case COPulseType.DutyCycleFrequency:
                {
                    if (_pulseParams.DutyCycleFrequency.DutyCycle <= 0 ||
                        _pulseParams.DutyCycleFrequency.DutyCycle >= 1 ||
                        _pulseParams.DutyCycleFrequency.Frequency <= 0)
                    {
                        JYLog.Print("Param Error,DutyCycle={0}, Frequency={1}.",
                            _pulseParams.DutyCycleFrequency.DutyCycle,
                            _pulseParams.DutyCycleFrequency.Frequency);
                        throw new JYDriverException(
                            (int)JYDriverExceptionPublic.ErrorParam,
                            "脉冲参数设置占空比应该大于0小于1，频率应该大于0。");
                    }

                    lowTime = (uint)(_devHandle.BoardClkRate * (1 - _pulseParams.DutyCycleFrequency.DutyCycle) /
                                     _pulseParams.DutyCycleFrequency.Frequency);
                    highTime = (uint)(_devHandle.BoardClkRate * _pulseParams.DutyCycleFrequency.DutyCycle /
                                      _pulseParams.DutyCycleFrequency.Frequency);
                }
                    break;
            }

            // Continuous modes send the low time as the first count. Single-pulse modes send
            // InitialDelay instead, so their low time is not used. Any other mode sends 0 for both
            // counts.
            switch (_applicationType)
            {
                case COMode.ContGatedPulseGen:
                case COMode.SingleTrigContPulseGen:
                    pulse_InitDelay = lowTime;
                    pulse_HighTime = highTime;
                    break;
                case COMode.SingleGatedPulseGen:
                case COMode.SingleTrigPulseGen:
                case COMode.RetrigSinglePulseGen:
                    pulse_InitDelay = pulse_InitDelayList;
                    pulse_HighTime = highTime;
                    break;
            }

            // The COMode enum's numeric value is the hardware mode number, so changing the enum's
            // values or order changes what the board is told to do.
            if (PXI62022Import.D2K_GCTR_SetupEx(
                    _devHandle.CardID,
                    (ushort)_channelID, // 计时通道ID
                    (ushort)_applicationType, // 运行模式
                    (byte)cfg1, // 配置字1
                    (byte)cfg2, // 配置字2
                    pulse_InitDelay, // 初始延时脉冲宽度
                    pulse_HighTime //脉冲宽度
                ) < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }

            // Control item 1 is always written 0 after setup, unlike the counter-input setup,
            // which writes it only for an Up or Down direction.
            if (PXI62022Import.D2K_GCTR_Control(_devHandle.CardID, (ushort)_channelID, 1, 0) < 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
            }
        }
    }

    /// <summary>
    /// Defaults to a 50% duty cycle at 1000. ConfigCO requires 0 &lt; DutyCycle &lt; 1 and
    /// Frequency &gt; 0.
    /// </summary>
    public sealed class DutyCycleFrequency
    {
        internal DutyCycleFrequency()
        {
            DutyCycle = 0.5;
            Frequency = 1000d;
        }

        public double DutyCycle { get; set; }

        public double Frequency { get; set; }
    }

    /// <summary>
    /// Both halves default to 0.0005. ConfigCO multiplies them by BoardClkRate and requires both to
    /// be greater than 0.
    /// </summary>
    public sealed class Time
    {
        internal Time()
        {
            High = 0.0005;
            Low = 0.0005;
        }

        public double High { get; set; }

        public double Low { get; set; }
    }

    /// <summary>
    /// Both halves default to 40000 ticks. They are doubles but are truncated to uint in ConfigCO,
    /// which requires both to be greater than 0.
    /// </summary>
    public sealed class Tick
    {
        internal Tick()
        {
            High = 40000;
            Low = 40000;
        }

        public double High { get; set; }

        public double Low { get; set; }
    }

    public sealed class COClock
    {
        internal COClock()
        {
            Edge = COSignalEdge.Rising;
            Source = COClockSource.Internal;
        }

        public COSignalEdge Edge { get; set; }

        public COClockSource Source { get; set; }
    }

    public sealed class COGate
    {
        internal COGate()
        {
            Polarity = COPolarity.HighActive;
            Source = COGateSource.Internal;
        }

        public COPolarity Polarity { get; set; }

        public COGateSource Source { get; set; }
    }

    /// <summary>
    /// Type selects which one of DutyCycleFrequency, Time or Tick ConfigCO reads. The other two are
    /// kept but ignored. All three are created here, so none starts as null.
    /// </summary>
    public sealed class COPulse
    {
        internal COPulse()
        {
            InitialDelay = 0d;
            Type = COPulseType.HighLowTick;
            DutyCycleFrequency = new DutyCycleFrequency();
            Time = new Time();
            Tick = new Tick();
        }

        public double InitialDelay { get; set; }

        public COPulseType Type { get; set; }

        public DutyCycleFrequency DutyCycleFrequency { get; set; }

        public Time Time { get; set; }

        public Tick Tick { get; set; }
    }

    public sealed class JYPXI62022DITask
    {
        private readonly JYPXI62022Device _deviceHandle;
        private readonly List<DIChannel> _channels;

        public JYPXI62022DITask(int boardNum)
        {
            _deviceHandle = JYPXI62022Device.GetInstance((ushort)boardNum);
            if (_deviceHandle == null)
            {
                throw new Exception("初始化失败，请检查板卡号或硬件连接！");
            }
            _channels = new List<DIChannel>();
        }

        public List<DIChannel> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// Only port 0 is accepted, and line numbers must be 0–3. A null or empty bitNum selects
        /// all four lines. Otherwise the lines are added to the port's existing entry, or a new
        /// entry is created.
        /// </summary>
        public void AddChannel(int portNum, int[] bitNum)
        {
            if (portNum != 0)
            {
                JYLog.Print("Error PortNumber, portNum={0}", portNum);
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "只有一个DIO端口，portNum只能是0。");
            }

            // Range check for lines. It applies only when lines are given, because Max and Min
            // would throw on an empty array.
            if (bitNum != null && bitNum.Length != 0 && (bitNum.Max() >= 4 || bitNum.Min() < 0))
            {
                JYLog.Print("Error LineNumber, Min lineNum={0}, Max LineNum={1}", bitNum.Min(), bitNum.Max());
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "线号的索引为0-3。");
            }

            if (bitNum == null || bitNum.Length == 0)
            {
                var index = _channels.FindIndex(t => t.PortNum == portNum);
                if (index >= 0)
                {
                    _channels.RemoveAt(index);
                }

                var length = 4;
                var bits = new int[length];
                for (var i = 0; i < length; i++)
                {
                    bits[i] = i;
                }

                _channels.Add(new DIChannel(portNum, bits));
            }
            else
            {
                var index = _channels.FindIndex(t => t.PortNum == portNum);
                if (index >= 0)
                {
                    var chn = _channels[index];
                    _channels.RemoveAt(index);
                    var bitsList = new List<int>();
                    bitsList.AddRange(chn.BitNum);
                    bitsList.AddRange(bitNum);
                    chn.BitNum = bitsList.ToArray();
                    _channels.Add(chn);
                }
                else
                {
                    // The caller's array is stored, not a copy, so later changes to that array
                    // change the channel.
                    DIChannel chan = new DIChannel(portNum, bitNum);
                    _channels.Add(chan);
                }
            }
        }

        /// <summary>
        /// A null or empty bitNum removes the whole port entry. Otherwise it removes one occurrence
        /// of each listed line; for example, {0,1,1,2} minus {1} gives {0,1,2}. Lines that are not
        /// present are ignored, and an entry can end up with no lines.
        /// </summary>
        public void RemoveChannel(int portNum, int[] bitNum)
        {
            if (portNum != 0)
            {
                JYLog.Print("Error PortNumber, portNum={0}", portNum);
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.ErrorParam,
                    "只有一个DIO端口，portNum只能是0。");
            }

            var index = _channels.FindIndex(t => t.PortNum == portNum);
            if (index >= 0)
            {
                if (bitNum == null || bitNum.Length == 0)
                {
                    _channels.RemoveAt(index);
                }
                else
                {
                    var chan = _channels[index];
                    var bitlist = new List<int>();
                    bitlist.AddRange(chan.BitNum);
                    foreach (var bit in bitNum)
                    {
                        if (bitlist.Contains(bit))
                        {
                            bitlist.Remove(bit);
                        }
                    }
                    chan.BitNum = bitlist.ToArray();
                }
            }
        }

        /// <summary>
        /// Uses only the first channel entry. It writes true into buf[i] when the i-th listed line
        /// reads 1, in list order. buf must be at least as long as the line list, and any extra
        /// slots are left untouched.
        /// </summary>
        public void ReadSinglePoint(ref bool[] buf)
        {
            var err = SolbeNorCode.NoError;

            ReserveDIOCfg();
            var ctr = 0;
            ushort value = 0;
            var idx = _channels[0];
            // This check runs after the lines are reserved, so the failure path releases them
            // before throwing.
            if (buf.Length < idx.BitNum.Length)
            {
                JYLog.Print("User buffer error...bit count={0}, user buffer length={1}", idx.BitNum.Length, buf.Length);
                UnReserveDIO();
                throw new JYDriverException(
                 (int)JYDriverExceptionPublic.UserBufferError,
                 "用户缓冲区不足。");
            }

            foreach (var bit in idx.BitNum)
            {
                var port = (ushort)idx.PortNum;
                var line = (ushort)bit;
                var err1 = PXI62022Import.D2K_DI_ReadLine(_deviceHandle.CardID, port, line, out value);
                err = err1;
                if (err1 < 0)
                {
                    JYLog.Print("D2K_DI_ReadLine failed.Error code={0}", err);
                    UnReserveDIO();
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                }

                // Any value other than 1 is stored as false.
                buf[ctr++] = value == 1;
            }

            UnReserveDIO();
        }

        /// <summary>
        /// Throws if no channel has been added. All lines of the first entry are checked before any
        /// is claimed, so a conflict leaves nothing half-reserved. Each line is then claimed and
        /// set up with D2K_DIO_LineConfig (direction argument 1).
        /// </summary>
        private void ReserveDIOCfg()
        {
            var err = SolbeNorCode.NoError;

            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.IncorrectCallOrder,
                    "当前没有添加DI通道。");
            }

            var chn = _channels[0];
            foreach (var bit in chn.BitNum)
            {
                // DIOLineReserved is indexed by line number, which AddChannel limits to 0–3.
                if (_deviceHandle.DIOLineReserved[bit])
                {
                    JYLog.Print("DI资源已被占用，DILineNumber={0}", bit);
                    throw new JYDriverException(
                        (int)JYDriverExceptionPublic.HardwareResourceReserved,
                        " DI资源已被占用");
                }
            }

            try
            {
                foreach (var bit in chn.BitNum)
                {
                    _deviceHandle.DIOLineReserved[bit] = true;
                    var err1 = PXI62022Import.D2K_DIO_LineConfig(_deviceHandle.CardID, 0, (uint)bit, 1);
                    err = err1;
                    if (err1 < 0)
                    {
                        JYLog.Print("DI Line配置失败，DILineNumber={0}, Error code={1}", bit, err);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }
            }
            catch (JYDriverException)
            {
                UnReserveDIO();
                throw;
            }
            catch (Exception)
            {
                UnReserveDIO();
                throw;
            }
        }

        /// <summary>
        /// Clears the reservation flag for every line in the first entry. It throws
        /// IncorrectCallOrder if there are no entries.
        /// </summary>
        private void UnReserveDIO()
        {
            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException(
                    (int)JYDriverExceptionPublic.IncorrectCallOrder,
                    "当前没有添加DI通道。");
            }

            var port = _channels[0];
            foreach (var bit in port.BitNum)
            {
                _deviceHandle.DIOLineReserved[bit] = false;
            }
        }
    }

    /// <summary>
    /// Pairs a port number with the list of its selected lines. The DI task replaces BitNum with a
    /// new array whenever lines are added or removed.
    /// </summary>
    public sealed class DIChannel
    {
        private int _portNum;

        private int[] _bitNum;

        public int PortNum
        {
            get { return _portNum; }
            set { _portNum = value; }
        }

        public int[] BitNum
        {
            get { return _bitNum; }
            set { _bitNum = value; }
        }

        internal DIChannel(int portNum, int[] bitNum)
        {
            _portNum = portNum;
            _bitNum = bitNum;
        }
    }
}
