/*
 * Drives a USB digital I/O and counter board through three task classes (a counter/timer pulse
 * task, a digital input task and a digital output task) and also holds the settings of an AI task.
 * Each task gets a device handle for its board number and checks its settings. It then configures
 * the hardware through USB62401Import calls and throws JYDriverException with a localized message
 * whenever a call returns a code below SolbeNorCode.NoError. Tasks coordinate through the
 * DILineReserved and DOLineReserved flag arrays on the device handle: Start sets the flags for the
 * lines a task uses, Stop clears them, and adding or starting refuses lines already flagged. The
 * counter task claims every DI and DO line and must be started explicitly, while the digital tasks
 * start themselves on their first read or write.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ELDETO
{
    /// <summary>  
    /// 计数/定时任务
    /// </summary>  
    public sealed class ELDETOCOTask
    {
        /// <summary>
        /// 超时时间为10秒
        /// </summary>
        const int TimeOutMillisec = 10 * 1000;

        /// <summary>
        /// 作为设备操作的统一接口
        /// </summary>
        ELDETODevice _deviceHandle;

        /// <summary>
        /// 通道号
        /// </summary>
        int _channel;

        /// <summary>
        /// 是否已开启计数/定时任务的标志
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        /// Source of localized messages, obtained once per instance; every exception text in this
        /// class is looked up through it by key.
        /// </summary>
        private I18nEntity i18n;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="boardNum">设备号</param>
        public ELDETOCOTask(int boardNum)
        {
            //国际化数据
            i18n = I18nEntity.GetInstance(this);
            // The board number is cast to ushort, so values outside 0–65535 wrap (for example -1
            // becomes 65535) before the device handle is looked up.
            _deviceHandle = ELDETODevice.GetInstance((ushort)boardNum);
            // The counter index is fixed at 0, so every GPTC setup, control and clear call in this
            // class targets counter 0.
            this._channel = 0;
            // Defaults select tick-based pulses with zero initial delay and zero count; the nested
            // Tick object then supplies 40000 high and 40000 low ticks unless the caller changes
            // them.
            Pulse = new COPulse(COPulseType.HighLowTick, 0, 0);
            Clock = new COClock();
            Gate = new COGate();
        }

        #region 公有属性

        /// <summary>
        /// 计数/定时模式
        /// </summary>
        public COMode Mode { get; set; }

        /// <summary>
        /// 信号时钟参数
        /// </summary>
        public COClock Clock { get; set; }

        /// <summary>
        /// 门控信号参数
        /// </summary>
        public COGate Gate { get; set; }

        /// <summary>
        /// 脉冲产生功能的参数
        /// </summary>
        public COPulse Pulse { get; set; }

        #endregion

        #region 公有方法
        /// <summary>
        /// 开启计数/定时任务，启动硬件工作
        /// </summary>
        public void Start()
        {
            //检查设备是否已被占用
            StartTaskCheck();

            //配置通道
            ConfigChannel();

            //对计数/定时设备进行配置
            ConfigGPTC();

            //开始计数/定时任务
            this.StartCOTask();

            //设置资源状态
            SetAllStatus(_deviceHandle.DILineReserved, true);
            // Flags are set only after configuration and arming have all succeeded, so an
            // exception from any earlier step leaves every line unreserved and _isStart false.
            // Because every DI and DO line is claimed, digital tasks using the same flag arrays
            // reject those lines until Stop runs.
            SetAllStatus(_deviceHandle.DOLineReserved, true);

            //设置任务状态
            this._isStart = true;
        }

        /// <summary>
        /// 开始计数/定时任务
        /// </summary>
        private void StartCOTask()
        {
            int errCode;
            // The counter is disarmed and then armed, so arming always follows a disarm in the
            // same call; either failing call throws with the same label, before Start sets any
            // flag.
            errCode = USB62401Import.UD_GPTC_Control(_deviceHandle.CardID, (ushort)_channel, (ushort)GPTCCtrlCode.CTRL_CMD_SET,
                 (ushort)GPTCCtrlSetOption.CTRL_OPTION_DISARM);
            CheckErrCode(errCode, "CIParam.StartCIFail");

            errCode = USB62401Import.UD_GPTC_Control(_deviceHandle.CardID, (ushort)_channel, (ushort)GPTCCtrlCode.CTRL_CMD_SET,
                 (ushort)GPTCCtrlSetOption.CTRL_OPTION_ARM);
            CheckErrCode(errCode, "CIParam.StartCIFail");
        }

        /// <summary>
        /// 启动检查
        /// </summary>
        private void StartTaskCheck()
        {
            // Refuses to start if even one DI or DO line is flagged, because the counter task
            // claims all lines; the check runs before any hardware call, so a refusal changes
            // nothing on the board.
            if (!IsAllNotReserved(_deviceHandle.DILineReserved)
                || !IsAllNotReserved(_deviceHandle.DOLineReserved))
            {
                throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved, i18n.GetStr("COParam.ChannelReserved"));
            }
        }

        /// <summary>
        /// 硬件通道配置
        /// </summary>
        private void ConfigChannel()
        {
            //将8位DI,8位DO对应的I/O线设置为数字输入输出
            _deviceHandle.wPart1Cfg = (ushort)DigitalIOChannelConfig.Per8Line_OUT_8LINE_IN;
            // Applies the fixed 8-out/8-in split. The value is stored in wPart1Cfg on the device
            // handle just before the call, whether or not the call then succeeds.
            int errCode = USB62401Import.UD_DIO_2401_Config(_deviceHandle.CardID, _deviceHandle.wPart1Cfg);
            CheckErrCode(errCode, "COParam.ConfigChannelFail");
        }


        /// <summary>
        /// 初始化计数/定时的相关配置
        /// </summary>
        private void ConfigGPTC()
        {
            // InitGPTCCtrlParams fills these from Clock, Gate, Mode and Pulse at Start time, so
            // property changes made after Start reach the hardware only when Start runs again.
            uint dwLReg_Val1;
            uint dwLReg_Val2;
            ushort srcCtr;
            ushort polCtr;

            InitGPTCCtrlParams(out srcCtr, out polCtr, out dwLReg_Val1, out dwLReg_Val2);
            // The return code of the setup call is checked before the next call reuses it.
            int errCode = USB62401Import.UD_GPTC_Setup_N(_deviceHandle.CardID, (ushort)_channel, (ushort)Mode, srcCtr,
              polCtr, dwLReg_Val1, dwLReg_Val2, 0);
            CheckErrCode(errCode, "COParam.ConfigureCOFail");

            // After setup succeeds, the output control of the counter is reset; this happens
            // before StartCOTask arms the counter.
            errCode = USB62401Import.UD_GPTC_Control(_deviceHandle.CardID, (ushort)_channel, (ushort)GPTCCtrlCode.CTRL_CMD_RESET,
                 (ushort)GPTCCtrlResetOption.CTRL_OPTION_OUTPUT_CTRL);
            CheckErrCode(errCode, "COParam.ConfigureCOFail");

            // Only an external gate source leads to this extra control call, which passes literal
            // command and option values instead of the named enums; an internal gate skips it.
            if (Gate.Source == COGateSource.External)
            {
                errCode = USB62401Import.UD_GPTC_Control(_deviceHandle.CardID, (ushort)_channel, 0, 1);
                CheckErrCode(errCode, "COParam.ConfigureCOFail");
            }
        }

        private void InitGPTCCtrlParams(out ushort srcCtr, out ushort polCtr, out uint dwLReg_Val1, out uint dwLReg_Val2)
        {
            //srcCtr是用来配置时钟源和门控信号来源的值
            //polCtr是用来配置时钟的上升沿或输入有效电平的值
            //dwLReg_Val1和dwLReg_Val2 是用来配置脉冲发生的参数的值
            srcCtr = 0;
            // Each word starts at zero and is built only with OR, so the result depends solely on
            // the current Clock, Gate and Pulse settings.
            polCtr = 0;
            dwLReg_Val1 = 0;
            dwLReg_Val2 = 0;

            // The clock and gate source enum values are merged into one word by bitwise OR, and
            // the edge and polarity values likewise into polCtr; the hardware receives only the
            // merged words.
            srcCtr |= (ushort)Clock.Source;
            srcCtr |= (ushort)Gate.Source;
            polCtr |= (ushort)Clock.Edge;
            polCtr |= (ushort)Gate.Polarity;

            uint pulseHignTicks;
            uint pulseLowTicks;
            uint initDelay;
            // All three tick values are computed whatever the mode; the switch below picks which
            // two reach the registers.
            InitTickParams(out pulseHignTicks, out pulseLowTicks, out initDelay);
            //根据COMod的模式，配置寄存器参数
            switch (Mode)
            {
                //产生带脉冲的波型输出
                case COMode.SingleTrigContPulseGen:
                case COMode.ContGatedPulseGen:
                case COMode.SingleTrigContPulseGenPWM:
                case COMode.ContGatedPulseGenPWM:
                    // Continuous and PWM modes load the low-phase ticks into the first register
                    // and the high-phase ticks into the second; the initial delay is not used.
                    // With the Tick defaults both registers get 40000.
                    dwLReg_Val1 = pulseLowTicks;
                    dwLReg_Val2 = pulseHignTicks;
                    break;
                //产生脉冲的波型输出
                case COMode.SingleGatedPulseGen:
                case COMode.SingleTrigPulseGen:
                case COMode.RetrigSinglePulseGen:
                    // Single-pulse modes load the initial delay ticks first and the high ticks
                    // second, and the low ticks are not used. Any Mode not listed in either group
                    // leaves both registers at 0.
                    dwLReg_Val1 = initDelay;
                    dwLReg_Val2 = pulseHignTicks;
                    break;
            }
        }

        private void InitTickParams(out uint pulseHignTick, out uint pulseLowTick, out uint initDelay)
        {
            pulseHignTick = 0;
            pulseLowTick = 0;
            initDelay = 0;
            // Converts the selected pulse description into clock ticks; a Type other than the
            // three handled cases leaves all three outputs at 0.
            switch (Pulse.Type)
            {
                case COPulseType.HighLowTick:
                    // Tick values are stored as double, and the cast to uint drops any fraction,
                    // e.g. 1234.9 becomes 1234. InitialDelay is passed through unscaled in this
                    // case.
                    pulseHignTick = (uint)Pulse.Tick.High;
                    pulseLowTick = (uint)Pulse.Tick.Low;
                    initDelay = (uint)Pulse.InitialDelay;
                    break;
                case COPulseType.HighLowTime:
                    // Seconds are multiplied by BoardClkRate and truncated; if BoardClkRate were
                    // 1,000,000, the default 0.0005 s high time would give 500 ticks.
                    pulseHignTick = (uint)(Pulse.Time.High * _deviceHandle.BoardClkRate);
                    pulseLowTick = (uint)(Pulse.Time.Low * _deviceHandle.BoardClkRate);
                    initDelay = (uint)(Pulse.InitialDelay * _deviceHandle.BoardClkRate);
                    break;
                case COPulseType.DutyCycleFrequency:
                    // High ticks are DutyCycle × rate / Frequency and low ticks are (1 −
                    // DutyCycle) × rate / Frequency, each truncated. With the defaults 0.5 and
                    // 1000 Hz and a rate of 1,000,000, this gives 500 and 500 ticks.
                    pulseHignTick = (uint)(Pulse.DutyCycleFrequency.DutyCycle
                        * _deviceHandle.BoardClkRate / Pulse.DutyCycleFrequency.Frequency);
                    pulseLowTick = (uint)((1 - Pulse.DutyCycleFrequency.DutyCycle)
                        * _deviceHandle.BoardClkRate / Pulse.DutyCycleFrequency.Frequency);
                    initDelay = (uint)(Pulse.InitialDelay * _deviceHandle.BoardClkRate);
                    break;
            }
        }

        /// <summary>
        /// 停止计数/定时任务，停止硬件工作
        /// </summary>
        public void Stop()
        {
            // Calling Stop when the task was never started, or calling it twice, does nothing and
            // throws nothing.
            if (this._isStart)
            {
                int errCode;
                errCode = USB62401Import.UD_GPTC_Control(_deviceHandle.CardID, (ushort)_channel, (ushort)GPTCCtrlCode.CTRL_CMD_SET,
                 (ushort)GPTCCtrlSetOption.CTRL_OPTION_DISARM);
                CheckErrCode(errCode, "COParam.StopCIFail");

                // The counter is disarmed first and then cleared. If either call fails, the
                // exception leaves the reservation flags set and _isStart true.
                errCode = USB62401Import.UD_GPTC_Clear(_deviceHandle.CardID, (ushort)_channel);
                CheckErrCode(errCode, "COParam.StopCIFail");

                //设置资源的状态为false
                SetAllStatus(_deviceHandle.DILineReserved, false);
                SetAllStatus(_deviceHandle.DOLineReserved, false);

                this._isStart = false;
            }
        }

        #endregion

        #region 私有方法

        private void CheckTimeOut(DateTime startTime)
        {
            // Compares the wall-clock time elapsed since startTime with the 10-second limit and
            // throws a timeout exception once that limit is exceeded.
            if ((DateTime.Now - startTime).TotalMilliseconds > TimeOutMillisec)
            {
                throw new JYDriverException(SolbeNorCode.TimeOut, i18n.GetStr("CITask.MeasureTimeOut"));
            }
        }

        private void CheckErrCode(int errCode, string errLabel, params object[] param)
        {
            // Only codes below SolbeNorCode.NoError throw, so any code at or above it, positive
            // values included, counts as success. Extra params fill the placeholders of the
            // localized message.
            if (errCode < SolbeNorCode.NoError)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, param));
            }
        }

        internal void CheckModeIs(params COMode[] expectAIModes)
        {
            // Throws unless the current Mode equals one of the given modes; called with no
            // arguments it always throws.
            if (!expectAIModes.Any(expectAIMode => expectAIMode == Mode))
            {
                throw new JYDriverException(SolbeNorCode.CannotCall, i18n.GetFStr("CITask.InvalidInMode"), Mode.ToString());
            }
        }

        internal void SetAllStatus(bool[] statusFlag, bool status)
        {
            // Overwrites every entry in place, so the change is seen by anything else that holds
            // the same array.
            for (int i = 0; i < statusFlag.Length; i++)
            {
                statusFlag[i] = status;
            }
        }

        internal bool IsAllNotReserved(bool[] statusFlag)
        {
            // Returns false at the first set flag and true otherwise, including for an empty
            // array.
            foreach (var item in statusFlag)
            {
                if (item == true)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

    }

    /// <summary>  
    /// 计数/定时任务-时钟
    /// </summary>  
    public sealed class COClock
    {
        /// <summary>
        /// 计数方向，默认上升沿计数
        /// </summary>
        public COSignalEdge Edge { get; set; }

        /// <summary>
        /// 时钟源类型
        /// </summary>
        public COClockSource Source { get; set; }

        #region 内部方法
        internal COClock()
        {
            // Defaults to rising-edge counting on the internal clock. The constructor is internal,
            // so callers change an existing COClock through its properties.
            Edge = COSignalEdge.Rising;
            Source = COClockSource.Internal;
        }
        #endregion

    }

    /// <summary>  
    /// 计数/定时任务-门控信号
    /// </summary>  
    public sealed class COGate
    {
        /// <summary>
        /// 门控信号的极性，默认为高电平有效
        /// </summary>
        public COPolarity Polarity { get; set; }

        /// <summary>
        /// 门控信号的来源
        /// </summary>
        public COGateSource Source { get; set; }

        #region 内部方法
        internal COGate()
        {
            // Defaults to an active-high gate with an internal source; with Internal, ConfigGPTC
            // skips the extra external-gate control call.
            Polarity = COPolarity.HighActive;
            Source = COGateSource.Internal;
        }
        #endregion
    }

    /// <summary>  
    /// 计数/定时任务-脉冲-占空比 和 频率
    /// </summary>  
    public sealed class DutyCycleFrequency
    {
        /// <summary>
        /// 脉冲的占空比
        /// </summary>
        public double DutyCycle { get; set; }

        /// <summary>
        /// 脉冲的频率
        /// </summary>
        public double Frequency { get; set; }

        #region 内部方法
        internal DutyCycleFrequency()
        {
            // The defaults of 50% duty at 1000 Hz describe a 1 ms period, the same period as the
            // Time defaults of 0.0005 s high plus 0.0005 s low.
            DutyCycle = 0.5;
            Frequency = 1000;
        }
        #endregion
    }

    /// <summary>  
    /// 计数/定时任务-脉冲-时间
    /// </summary>  
    public sealed class Time
    {
        /// <summary>
        /// 脉冲的持续时间的绝对值
        /// </summary>
        public double High { get; set; }

        /// <summary>
        /// 脉冲的低电平保持时间
        /// </summary>
        public double Low { get; set; }

        #region 内部方法
        internal Time()
        {
            // High and low are in seconds, 0.0005 each by default; InitTickParams multiplies them
            // by BoardClkRate.
            High = 0.0005;
            Low = 0.0005;
        }
        #endregion
    }

    /// <summary>  
    /// 计数/定时任务-脉冲-计数
    /// </summary>  
    public sealed class Tick
    {
        /// <summary>
        /// 高电平周期数
        /// </summary>
        public double High { get; set; }

        /// <summary>
        /// 低电平周期数
        /// </summary>
        public double Low { get; set; }

        #region 内部方法
        internal Tick()
        {
            // The defaults of 40000 high and 40000 low ticks give an 80000-tick period; they are
            // used as they stand when Pulse.Type is HighLowTick.
            High = 40000;
            Low = 40000;
        }

        #endregion

    }

    /// <summary>  
    /// 计数/定时任务-脉冲
    /// </summary>  
    public sealed class COPulse
    {
        /// <summary>
        /// 初始延时。单位为秒，该延时值是当前硬件时钟周期数乘以硬件时钟周期之后所得到的时间值
        /// 例如：硬件时钟为20MHz，时钟周期为1/20000000 s，
        /// 加入用户输入时间值为0.0012，那么就根据计算公式 时钟个数 = 时间(秒)/时钟周期，得到时钟个数值为24000，
        /// 也是初始延时的计数器值
        /// </summary>
        public double InitialDelay { get; set; }

        /// <summary>
        /// 脉冲类型，包括高低电平时间为小数，高低电平计数为整数（时钟个数），占空比和频率
        /// </summary>
        public COPulseType Type { get; set; }

        /// <summary>
        /// 脉冲参数——占空比和频率
        /// </summary>
        public DutyCycleFrequency DutyCycleFrequency { get; set; }

        /// <summary>
        /// 脉冲参数——高低电平时间
        /// </summary>
        public Time Time { get; set; }

        /// <summary>
        /// 脉冲参数——高低电平计数
        /// </summary>
        public Tick Tick { get; set; }

        /// <summary>
        /// 脉冲个数
        /// </summary>
        public uint Count { get; set; }

        #region 内部方法
        internal COPulse(COPulseType type = COPulseType.HighLowTick, double initialDelay = 0, uint count = 0)
        {
            // All three parameter objects are created here, so switching Type finds one ready
            // unless a property was later set to null; Type alone decides which one InitTickParams
            // reads.
            InitialDelay = initialDelay;
            Type = type;
            DutyCycleFrequency = new DutyCycleFrequency();
            Time = new Time();
            Tick = new Tick();
            Count = count;
        }
        #endregion
    }

}
///数字输入
namespace ELDETO
{
    /// <summary>  
    /// 数字量输入任务
    /// </summary>  
    public sealed class ELDETODITask
    {
        /// <summary>
        /// 作为设备操作的统一接口
        /// </summary>
        private ELDETODevice _deviceHandle;

        private I18nEntity i18n;

        /// <summary>
        /// 是否启动采集任务的标记
        /// </summary>
        private bool _taskStarted = false;

        /// <summary>
        /// DI通道的列表
        /// </summary>
        private List<DIChannel> _channels;

        /// <summary>
        /// Starts with an empty channel list; Start refuses to run until at least one line has been
        /// added.
        /// </summary>
        public ELDETODITask(int boardNum)
        {
            i18n = I18nEntity.GetInstance(this);
            _deviceHandle = ELDETODevice.GetInstance((ushort)boardNum);
            _channels = new List<DIChannel>();
        }

        /// <summary>
        /// DI通道的实体列表
        /// </summary>
        public List<DIChannel> Channels
        {
            get
            {
                // Returns the task's own list rather than a copy, so changes made through it act
                // on the task directly.
                return this._channels;
            }
        }

        /// <summary>
        /// 添加DI通道
        /// </summary>
        /// <param name="lineNum">通道号，为0-15,为-1时表示添加所有通道</param>
        public void AddChannel(int lineNum)
        {
            //检查然后加入通道
            CheckSinleLineNum(lineNum);

            //lineNum为-1添加所有通道
            if (lineNum == -1)
            {
                // -1 replaces the list with one entry per line from 0 to DILineCount−1 and
                // discards earlier additions. Reservation is not checked here for this case, so a
                // flagged line is reported only when Start runs.
                Channels.Clear();
                for (int i = 0; i < _deviceHandle.DILineCount; i++)
                {
                    this._channels.Add(new DIChannel(i));
                }
            }
            else
            {
                // A single line is appended without looking for an existing entry, unlike the
                // array overload.
                this._channels.Add(new DIChannel(lineNum));
            }
        }

        /// <summary>
        /// Accepts -1 or 0..DILineCount−1; with 16 lines, for example, both 16 and -2 throw. The
        /// reservation test is skipped for -1 because -1 is not an array index.
        /// </summary>
        private void CheckSinleLineNum(int lineNum)
        {
            //lineNum的合法性检查
            if (lineNum < (-1) || lineNum >= (_deviceHandle.DILineCount))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("DIParam.WrongParamRange", lineNum, "[-1,"
                    + (_deviceHandle.DILineCount - 1) + "]"));
            }

            //检查操作的资源是否已被占用
            if ((-1 != lineNum) && _deviceHandle.DILineReserved[lineNum])
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam,
                    i18n.GetFStr("DIParam.PortReserved", lineNum));
            }
        }
        /// <summary>
        /// 添加DI通道
        /// </summary>
        /// <param name="lineNum">通道号，为0-15,一次可以添加多个通道</param>
        public void AddChannel(int[] lineNums)
        {
            //传入的道数的数组不为null,并且每个元素的值满足[0,15]
            CheckMultiLineNum(lineNums);

            //每个数组中的成员不能添加相同的通道好
            foreach (var lineNum in lineNums)
            {
                // Skips numbers already in the list, duplicates inside lineNums included, so [2,
                // 2, 5] adds 2 once and 5 once.
                if (_channels.All(channel => channel.LineNum != lineNum))
                {
                    this._channels.Add(new DIChannel(lineNum));
                };
            }
        }

        /// <summary>
        /// A null array, or any entry outside 0..DILineCount−1 (-1 included), rejects the whole
        /// call before anything is added. Reservation is then checked for every entry, so one
        /// flagged line also rejects the call and adds no channels.
        /// </summary>
        private void CheckMultiLineNum(int[] lineNums)
        {
            //lineNum的合法性检查
            if (lineNums == null || lineNums.Any(lineNum => lineNum < 0 || !(lineNum < _deviceHandle.DILineCount)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("DIParam.WrongParamRange", "lineNum", "[0,"
                    + (_deviceHandle.DILineCount - 1) +"]"));
            }

            //检查操作的资源是否已被占用
            foreach (int lineNum in lineNums)
            {
                if (_deviceHandle.DILineReserved[lineNum])
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam,
                        i18n.GetFStr("DIParam.PortReserved", lineNum));
                }
            }
        }

        /// <summary>
        /// 移除指定的DI通道
        /// </summary>
        /// <param name="lineNum">指定通道号</param>
        public void RemoveChannel(int lineNum)
        {
            // Removes only the first matching entry and ignores an unknown line without error;
            // reservation flags are not changed here.
            var index = _channels.FindIndex(channel => channel.LineNum == lineNum);
            if (index >= 0)
            {
                this._channels.RemoveAt(index);
            }
        }

        /// <summary>
        /// 按照数字量输入任务的
        /// 配置参数——通道、信号来源、触发源配置硬件设备
        /// </summary>
        public void Start()
        {
            // Validation runs before the hardware call, so an empty list or a flagged line throws
            // without configuring the port.
            CheckChannelConfig();

            //DI通道配置(8线输出,8线输入),不改动已启动的DO线
            short errCode = USB62401Import.UD_DIO_2401_Config(_deviceHandle.CardID,
                (ushort)DigitalIOChannelConfig.Per8Line_OUT_8LINE_IN);
            CheckErrCode(errCode, "DITask.ConfigChannelFail");

            // Flags are set only for lines in the current list, and only after configuration has
            // succeeded.
            SetLineReservedStatus(true);

            this._taskStarted = true;
        }

        /// <summary>
        /// 停止数字量输入任务
        /// </summary>
        public void Stop()
        {
            // Clears flags only for lines currently in the list, so a line removed after Start
            // keeps its flag. Stop also runs when the task was never started.
            SetLineReservedStatus(false);
            this._taskStarted = false;
        }

        /// <summary>
        /// 读取数字量输入任务——执行读取过程
        /// </summary>
        /// <param name="Buf">读取的状态数组</param>
        public void ReadSinglePoint(ref bool[] Buf)
        {
            // Start is called only while _taskStarted is false, so the first read reserves the
            // lines and later reads skip validation and configuration.
            if (!_taskStarted)
            {
                Start();
            }
            uint DiBit = 0;

            // Buf may be longer than the channel list, and entries past Channels.Count are left
            // untouched; a shorter buffer throws before the port is read.
            if (Buf.Length < _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, i18n.GetStr("DITask.InvalidBufSize"));
            }

            //读取DI通道的值
            short errCode = USB62401Import.UD_DI_ReadPort(_deviceHandle.CardID, (ushort)DigitalIOPorts.Port0, out DiBit);
            //检查错误状态
            CheckErrCode(errCode, "DITask.ReadDataFail");

            int i = 0;
            foreach (var item in Channels)
            {
                Buf[i++] = ((1 << (item.LineNum)) & DiBit) != 0;
            }
        }

        #region 私有方法
        /// <summary>
        /// Rejects an empty list and any line whose DI flag is already set; each log line is
        /// written before its exception.
        /// </summary>
        private void CheckChannelConfig()
        {
            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, i18n.GetStr("DIParam.EmptyChannel"));
            }
            foreach (var chanSet in _channels)
            {
                int lineNum = chanSet.LineNum;
                if (_deviceHandle.DILineReserved[lineNum])
                {
                    JYLog.Print("DI资源已被占用，DILineNumber={0}", lineNum);
                    throw new JYDriverException(SolbeNorCode.ErrorParam,
                        i18n.GetFStr("DIParam.PortReserved", lineNum));
                }
            }
        }

        /// <summary>
        /// 设置硬件资源使用状态
        /// </summary>
        /// <param name="status"></param>
        private void SetLineReservedStatus(bool status)
        {
            // Indexes the device's DI flag array by line number, which AddChannel keeps within
            // 0..DILineCount−1.
            foreach (var item in _channels)
            {
                _deviceHandle.DILineReserved[item.LineNum] = status;
            }
        }

        /// <summary>
        /// Only codes below SolbeNorCode.NoError throw; success codes of any value pass.
        /// </summary>
        internal void CheckErrCode(int errCode, string errLabel, params object[] param)
        {
            if (SolbeNorCode.NoError > errCode)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, param));
            }
        }

        #endregion

    }

    /// <summary>  
    /// 数字量输入任务——DI通道实体
    /// </summary>  
    public sealed class DIChannel
    {
        /// <summary>
        /// DI通道号
        /// </summary>
        public int LineNum { get; set; }

        /// <summary>
        /// The constructor is internal, so DI channels are created only through AddChannel, which
        /// checks the line number.
        /// </summary>
        internal DIChannel(int lineNum)
        {
            LineNum = lineNum;
        }
    }
}

namespace ELDETO
{
    /// <summary>  
    /// 数字量输出任务
    /// </summary>  
    public sealed class ELDETODOTask
    {
        /// <summary>
        /// 作为设备操作的统一接口
        /// </summary>
        private ELDETODevice _deviceHandle;

        private I18nEntity i18n;

        /// <summary>
        /// 是否启动采集任务的标记
        /// </summary>
        private bool _taskStarted = false;

        /// <summary>
        /// DO通道的列表
        /// </summary>
        private List<DOChannel> _channels;

        /// <summary>
        /// Starts empty; Start and WriteSinglePoint throw until at least one line has been added.
        /// </summary>
        public ELDETODOTask(int boardNum)
        {
            i18n = I18nEntity.GetInstance(this);
            _deviceHandle = ELDETODevice.GetInstance((ushort)boardNum);
            _channels = new List<DOChannel>();
        }

        /// <summary>
        /// DO通道的实体列表
        /// </summary>
        public List<DOChannel> Channels
        {
            get
            {
                return this._channels;
            }
        }

        /// <summary>
        /// 添加DO通道
        /// </summary>
        /// <param name="lineNum">通道号，为0~15,-1为添加全部通道</param>
        public void AddChannel(int lineNum)
        {
            //检查然后加入通道
            CheckSinleLineNum(lineNum);

            //lineNum为-1添加所有通道
            if (lineNum == -1)
            {
                // -1 replaces the list with every line from 0 to DOLineCount−1, and the
                // reservation check for that case is left to Start.
                Channels.Clear();
                for (int i = 0; i < _deviceHandle.DOLineCount; i++)
                {
                    this._channels.Add(new DOChannel(i));
                }
            }
            else
            {
                this._channels.Add(new DOChannel(lineNum));
            }
        }


        /// <summary>
        /// Accepts -1 or 0..DOLineCount−1, and tests the DO flag only for a concrete line, not for
        /// -1.
        /// </summary>
        private void CheckSinleLineNum(int lineNum)
        {
            //lineNum的合法性检查
            if (lineNum < (-1) || !(lineNum < (_deviceHandle.DOLineCount)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("DOParam.WrongParamRange", "lineNum", "[-1,"
                    + (_deviceHandle.DOLineCount - 1) +"]"));
            }

            //检查操作的资源是否已被占用
            if (-1 != lineNum && _deviceHandle.DOLineReserved[lineNum])
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam,
                    i18n.GetFStr("DOParam.PortReserved", lineNum));
            }
        }

        /// <summary>
        /// 添加DO通道
        /// </summary>
        /// <param name="lineNum">通道号，为0~15,一次可以添加多个通道</param>
        public void AddChannel(int[] lineNums)
        {
            //传入的道数的数组不为null,并且每个元素的值满足[0,15]
            CheckMultiLineNum(lineNums);

            //每个数组中的成员不能添加相同的通道好
            foreach (var lineNum in lineNums)
            {
                // Checks against the list as it grows, so repeats within lineNums are also added
                // only once.
                if (_channels.All(channel => channel.LineNum != lineNum))
                {
                    this._channels.Add(new DOChannel(lineNum));
                };
            }
        }

        /// <summary>
        /// Rejects a null array, any out-of-range entry (-1 included) or any flagged line before
        /// anything is added.
        /// </summary>
        private void CheckMultiLineNum(int[] lineNums)
        {
            //lineNum的合法性检查
            if (lineNums == null || lineNums.Any(lineNum => lineNum < 0 || !(lineNum < _deviceHandle.DOLineCount)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    i18n.GetFStr("DOParam.WrongParamRange", "lineNum", "[0,"
                    + (_deviceHandle.DOLineCount - 1) +"]"));
            }

            //检查操作的资源是否已被占用
            foreach (int lineNum in lineNums)
            {
                if (_deviceHandle.DOLineReserved[lineNum])
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam,
                        i18n.GetFStr("DOParam.PortReserved", lineNum));
                }
            }
        }

        /// <summary>
        /// 移除指定的DO通道
        /// </summary>
        /// <param name="lineNum">指定通道号</param>
        public void RemoveChannel(int lineNum)
        {
            var index = _channels.FindIndex(channel => channel.LineNum == lineNum);
            if (index >= 0)
            {
                this._channels.RemoveAt(index);
            }
        }

        /// <summary>
        /// 按照数字量输出任务的
        /// 配置参数——通道、信号来源、触发源配置硬件设备
        /// </summary>
        public void Start()
        {
            // A repeated Start returns at once, so the task's own flags are not checked again and
            // the port is not reconfigured.
            if (_taskStarted)
            {
                return;
            }

            CheckChannelConfig();
            //DO通道配置(8线输出,8线输入)
            short errCode = USB62401Import.UD_DIO_2401_Config(_deviceHandle.CardID,
              (ushort)DigitalIOChannelConfig.Per8Line_OUT_8LINE_IN);
            CheckErrCode(errCode, "DOTask.ConfigChannelFail");

            // Flags are set only after validation and configuration have both succeeded.
            SetLineReservedStatus(true);
            this._taskStarted = true;
        }

        /// <summary>
        /// 停止数字量输出任务
        /// </summary>
        public void Stop()
        {
            // Clears flags only for lines still in the list, and is allowed even when the task was
            // never started.
            SetLineReservedStatus(false);
            this._taskStarted = false;
        }

        /// <summary>
        /// 执行输出过程
        /// </summary>
        /// <param name="Buf">输出的状态数组</param>
        public void WriteSinglePoint(bool[] Buf)
        {
            if (!_taskStarted)
            {
                Start();
            }
            uint DiBit = 0;
            // A shorter Buf throws before anything is written; entries past Channels.Count are
            // ignored.
            if (Buf.Length < _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, i18n.GetStr("DOTask.InvalidBufSize"));
            }

            int i = 0;
            foreach (var item in Channels)
            {
                // Each true entry sets bit LineNum in a single word, and every line not in the
                // list is 0 in that word. Example: channels [2, 5] with Buf [true, false] give
                // 0x04.
                DiBit |= (uint)((Buf[i++]) ? (1 << item.LineNum) : 0);
            }

            short errCode = USB62401Import.UD_DO_WritePort(_deviceHandle.CardID, (ushort)DigitalIOPorts.Port0, DiBit);
            CheckErrCode(errCode, "DOTask.WriteDataFail");
        }


        #region 私有方法

        /// <summary>
        /// Rejects an empty list and any line whose DO flag is already set, logging before each
        /// exception.
        /// </summary>
        private void CheckChannelConfig()
        {
            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, i18n.GetStr("DOParam.EmptyChannel"));
            }
            foreach (var chanSet in _channels)
            {
                int lineNum = chanSet.LineNum;
                if (_deviceHandle.DOLineReserved[lineNum])
                {
                    JYLog.Print("DI资源已被占用，DOLineNumber={0}", lineNum);
                    throw new JYDriverException(SolbeNorCode.ErrorParam,
                        i18n.GetFStr("DOParam.PortReserved", lineNum));
                }
            }
        }

        /// <summary>
        /// 设置硬件资源使用状态
        /// </summary>
        /// <param name="status"></param>
        private void SetLineReservedStatus(bool status)
        {
            foreach (var item in _channels)
            {
                _deviceHandle.DOLineReserved[item.LineNum] = status;
            }
        }

        internal void CheckErrCode(int errCode, string errLabel, params object[] param)
        {
            if (SolbeNorCode.NoError > errCode)
            {
                throw new JYDriverException(errCode, i18n.GetFStr(errLabel, param));
            }
        }

        #endregion

    }

    /// <summary>  
    /// DO输出任务——DO通道实体
    /// </summary>  
    public sealed class DOChannel
    {
        /// <summary>
        /// DO的通道号
        /// </summary>
        public int LineNum { get; set; }

        /// <summary>
        /// The constructor is internal, so DO channels are created only through AddChannel, which
        /// checks the line number.
        /// </summary>
        internal DOChannel(int lineNum)
        {
            LineNum = lineNum;
        }
    }
}
namespace ELDETO.AITask
{
    /// <summary>
    /// AI任务配置参数
    /// </summary>
    internal class TaskConfiguration
    {
        /// <summary>
        /// AI的通道集合，记录了所有的AI通道
        /// </summary>
        internal List<AIChannel> Channels;
        /// <summary>
        /// Kept parallel to Channels: entry i is the ID of Channels[i], which RemoveChannel and
        /// GetChannelById rely on when they use one index for both lists.
        /// </summary>
        private List<ushort> _channelIDs;

        internal ushort[] AiChannelId
        {
            get
            {
                // ToArray returns a new array on each access, so callers cannot change _channelIDs
                // through it.
                return _channelIDs.ToArray();
            }
        }

        /// <summary>
        /// AI通道数
        /// </summary>
        internal int ChannelCount;

        /// <summary>
        /// AI任务模型
        /// </summary>
        internal AIMode _acquireMode;

        /// <summary>
        /// AI的采样频率
        /// </summary>
        internal double _adjustedSampleRate;

        /// <summary>
        /// AI的一个读取任务读取的总点数
        /// </summary>
        internal int _samplesToAcquire;

        /// <summary>
        /// AI的硬触发配置参数
        /// </summary>
        internal AITrigger _trigger = new AITrigger();

        /// <summary>
        /// AI的时钟类型
        /// </summary>
        internal AIClockSource _clockSource;

        /// <summary>
        /// AI的时钟沿类型
        /// </summary>
        internal AIClockEdge _clockEdge;

        /// <summary>
        /// 作为设备操作的统一接口
        /// </summary>
        private ELDETODevice _deviceHandle;

        /// <summary>
        /// 用来存储单点，转换后的数值
        /// </summary>
        internal double[] singlePointBuffer;

        /// <summary>
        /// 用来存储单点，转换前的数值
        /// </summary>
        internal uint[] singlePointRawBuffer;

        internal TaskConfiguration(ELDETODevice _deviceHandle)
        {
            this._deviceHandle = _deviceHandle;
            // The initial capacity is the differential channel count; the lists can still grow
            // beyond it.
            Channels = new List<AIChannel>((int)_deviceHandle.DiffChannelCount);
            _channelIDs = new List<ushort>((int)_deviceHandle.DiffChannelCount);
            // Puts the channels, rate, sample count, clock, trigger and mode into their default
            // state right after construction.
            ResetAllParameters();
        }

        internal void ResetAllParameters()
        {
            // Restores the defaults: a rate of 1000, no sample target, the internal clock on the
            // rising edge, a new default trigger and finite mode.
            Channels.Clear();
            _channelIDs.Clear();

            _adjustedSampleRate = 1000;

            _samplesToAcquire = 0;

            _clockSource = AIClockSource.Internal;

            _clockEdge = AIClockEdge.Rising;

            _trigger = new AITrigger();

            _acquireMode = AIMode.Finite;
        }

        internal void AddChannel(int chnID, ChannelType type, double rangeLow, double rangeHi,
            MovingAverageStage mvagStage)
        {
            // -1 adds, or adds again, every ID from 0 to DiffChannelCount−1 with the same type,
            // range and averaging stage.
            if (chnID == -1)
            {
                for (int i = 0; i < _deviceHandle.DiffChannelCount; i++)
                {
                    AddSingleChannel(i, type, rangeLow, rangeHi, mvagStage);
                }
                return;
            }
            AddSingleChannel(chnID, type, rangeLow, rangeHi, mvagStage);
        }

        /// <summary>
        /// Adding an ID that is already present first removes the old entry and then appends the
        /// new one, so the channel moves to the end of both lists with its new settings; e.g. IDs
        /// [0, 1, 2] become [0, 2, 1] after 1 is added again.
        /// </summary>
        private void AddSingleChannel(int channelId, ChannelType type, double rangeLow, double rangeHi,
            MovingAverageStage mvagStage)
        {
            // 如果已经添加过该通道，则先移除该通道
            if (_channelIDs.Contains((ushort)channelId))
            {
                RemoveChannel(channelId);
            }

            Channels.Add(new AIChannel(channelId, type, rangeLow, rangeHi, mvagStage));
            _channelIDs.Add((ushort)channelId);
            // ChannelCount is refreshed after every add and remove so that it matches
            // Channels.Count.
            ChannelCount = Channels.Count;
        }

        internal void RemoveChannel(int chnID)
        {
            // Finds the position in Channels and removes that same position from _channelIDs,
            // keeping the two lists aligned; an ID that is not present is only logged.
            var index = Channels.FindIndex(t => t.ChannelID == chnID);

            if (index >= 0)
            {
                Channels.RemoveAt(index);
                _channelIDs.RemoveAt(index);
                ChannelCount = Channels.Count;
            }
            else
            {
                JYLog.Print("Channel {0} is not added.", chnID);
            }
        }

        /// <summary>
        /// Empties both lists and sets ChannelCount to zero, leaving the rate, clock, trigger and
        /// mode settings as they are.
        /// </summary>
        internal void ClearChannels()
        {
            Channels.Clear();
            _channelIDs.Clear();
            ChannelCount = 0;
        }

        internal bool isTrigEnabled()
        {
            // Every trigger type other than Immediate counts as enabled, including Digital.
            return (_trigger.Type != AITriggerType.Immediate);
        }

        internal bool isDigitalTrigger()
        {
            return _trigger.Type == AITriggerType.Digital;
        }

        /// <summary>
        /// Chooses the range code from the first channel only: a RangeLow of 0 or more, e.g. 0 to
        /// 5, gives APGA_1X, and a negative RangeLow, e.g. -10, gives BPGA_x2. With no channels it
        /// returns 0.
        /// </summary>
        internal ushort GetAIChannelVoltageRange()
        {
            if(Channels.Count == 0)
            {
                return 0;
            }

            if (Channels[0].RangeLow >= 0)
            {
                return (ushort)AIParameterUnionUsedParams.APGA_1X;
            }
            else
            {
                return (ushort)AIParameterUnionUsedParams.BPGA_x2;
            }
        }

        internal AIChannel GetChannelById(ushort chnId)
        {
            // Searches the ID list and returns the AIChannel at the same index; null means the ID
            // was never added or has been removed.
            int index = _channelIDs.FindIndex((ushort channelId) => chnId == channelId);

            if (index >= 0)
            {
                return Channels[index];
            }
            return null;
        }
    }

}
