namespace ELDETO
{
    internal delegate void CallbackDelegate();


    /// <summary>
    ///     AI trigger type
    /// </summary>
    public enum AITriggerType
    {
        /// <summary>
        ///     immediately start
        /// </summary>
        Immediate = 0x30,

        /// <summary>
        ///     PFI0 digital start trigger
        /// </summary>
        Digital = 0x31
    }

    /// <summary>
    ///     Acquire mode
    /// </summary>
    public enum AIMode
    {
        /// <summary>
        ///     single point acquisition
        /// </summary>
        Single = 0,

        /// <summary>
        ///     finite data acquisition
        /// </summary>
        Finite = 1,

        /// <summary>
        ///     continuous data acquisition, double buffered
        /// </summary>
        Continuous = 2
    }

    /// <summary>
    ///     AD(analog to digital) clock source
    /// </summary>
    public enum AIClockSource
    {
        /// <summary>
        ///     AD internal clock
        /// </summary>
        Internal = 0,

        /// <summary>
        ///     AD clock with external sampling signal
        /// </summary>
        External = 1
    }

    /// <summary>
    ///     edge selection of AD clock signal
    /// </summary>
    public enum AIClockEdge
    {
        /// <summary>
        ///     AD update counter(CT1) value on rising edge of source signal
        /// </summary>
        Rising = 0,

        /// <summary>
        ///     AD update counter(CT1) value on falling edge of source signal
        /// </summary>
        Falling = 1
    }

    /// <summary>
    ///     AI digital trigger edge
    /// </summary>
    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1,
        Low = 2,
        High = 3
    }

    /// <summary>
    ///     AI digital source
    /// </summary>
    public enum AIDigitalTriggerSource
    {
        GPI0 = 0x31
    }

    /// <summary>
    /// The mode value is ORed into the trigger control word as well. Start is 0, so it adds no
    /// bits.
    /// </summary>
    public enum AITriggerMode
    {
        Start = 0
    }

    public enum CountDirection
    {
        Down = 0,
        Up = 1,
        External = 4
    }

    public enum Coupling
    {
        AC = 0,
        DC = 1
    }

    /// <summary>
    /// These channel type codes differ from ChannelInType and are not interchangeable with it.
    /// </summary>
    public enum ChannelType
    {
        // Bases of the thermocouple and RTD groups below (the high byte); AI_Volt and
        // DifferentialAndSingleEnd are the plain voltage input.
        AI_Volt = 0,
        DifferentialAndSingleEnd = 0,
        AI_Thermo_BASE = 0x100,
        AI_RTD_PT100_BASE = 0x200,
        AI_RTD_PT1000_BASE = 0x300,

        Voltage = 0,
        //ADC Voltage
        Current = 0x0002,
        //4-20mA Current
        Resistor = 0x0006,
        //2-wire RTD

        FullBridge = 0x8,
        //Full Bridge
        HalfBridge = 0x9,
        //Half Bridge
        FullBridge350Ohm = 0xB,
        //Full Bridge  350 Type Sensor
        HalfBridge350Ohm = 0xC,
        //Half Bridge  350 Type Sensor
        FullBridge120Ohm = 0xD,
        //Full Bridge  120 Type Sensor
        HalfBridge120Ohm = 0xE,
        //Half Bridge  120 Type Sensor

        ThermoCouple_B_Type = 0x101,
        ThermoCouple_C_Type = 0x102,
        ThermoCouple_E_Type = 0x103,
        ThermoCouple_K_Type = 0x104,
        ThermoCouple_R_Type = 0x105,
        ThermoCouple_S_Type = 0x106,
        ThermoCouple_T_Type = 0x107,
        ThermoCouple_J_Type = 0x108,
        ThermoCouple_N_Type = 0x109,

        PT100_4Wire = 0x203,
        PT100_3Wire = 0x204,
        PT100_2Wire = 0x205,

        PT1000_4Wire = 0x301,
        PT1000_3Wire = 0x302,
        PT1000_2Wire = 0x303
    }

    /// <summary>
    /// The value is cast directly into the per-channel configuration word passed to the card, so
    /// the numbers must match the card's codes. A channel set to ThermoCouple enables cold-junction
    /// tracking.
    /// </summary>
    public enum ChannelInType
    {
        //PGA input ratio : 1
        //Support Channel Type: Channel_Internal_Diff_Zero
        //                     All Voltage Channel
        VoltAbove2D5 = 0,

        //PGA input ratio : 0.5
        //Support Channel Type: Channel_Internal_Diff_Zero
        //                     Voltage Channel and (-2.5)V~2.5V
        VoltBelow2D5 = 1,

        Current = 2,

        //支持测量Pt100 4线制
        RTD4Wire = 3,

        //支持测量Pt100 3线制
        RTD3Wire = 4,

        //支持测量Pt100 2线制
        RTD2Wire = 5,

        //支持测量0-400欧姆电阻
        Resistor = 6,

        //支持测量单端接地所有型号热电偶
        ThermoCouple = 7,

        //IIN输入，AIN+，AIN-用于输出，12V/350R桥压全桥连接
        FullBridge = 8,

        //IIN输入，AIN-用于输出，12V/350R桥压半桥连接
        HalfBridge = 9,

        //支持测量双端浮空的热电偶
        ThermoCoupleDifferential = 10,

        FullBridge350Ohm = 11,
        HalfBridge350Ohm = 12,
        FullBridge120Ohm = 13,
        HalfBridge120Ohm = 14
    }

    /// <summary>
    /// Delay mode is not supported. Modes 4 to 8 produce single or continuous PWM pulses from a
    /// gate or a trigger. Modes 10 and 11 produce continuous pulses, 10 starting immediately and 11
    /// after a delay.
    /// </summary>
    public enum COMode
    {
        //Delay mode is not supported

        //由门打开产生PWM单脉冲
        SingleGatedPulseGen = 4,

        //由trigger边沿产生PWM单脉冲
        SingleTrigPulseGen = 5,

        //由trigger的脉冲延迟产生PWM单脉冲
        RetrigSinglePulseGen = 6,

        //由trigger边沿产生PWM连续脉冲
        SingleTrigContPulseGen = 7,

        //由门打开产生PWM连续脉冲
        ContGatedPulseGen = 8,

        //由trigger边沿产生PWM连续脉冲--------立即启动
        SingleTrigContPulseGenPWM = 10,

        //由trigger边沿产生PWM连续脉冲---------延时启动
        ContGatedPulseGenPWM = 11
    }

    public enum COSignalLevel
    {
        //Pulse发生高电平
        High = 1,

        //Pulse发生低电平
        Low = 0
    }

    public enum COSignalEdge
    {
        //脉冲上升沿发散
        Rising = 0,

        //脉冲下降沿发散
        Falling = 1
    }

    public enum COPulseType
    {
        //Frequency控制
        DutyCycleFrequency = 0,

        //HighLow time控制
        HighLowTime = 1,

        //Ticks控制
        HighLowTick = 2
    }

    public enum COClockSource
    {
        //内部Clock
        Internal = 0,

        //外部Clock
        External = 1
    }

    /// <summary>
    /// External gate is 2, not 1.
    /// </summary>
    public enum COGateSource
    {
        //内部Gate
        Internal = 0,

        //外部Gate
        External = 2
    }

    /// <summary>
    /// Low-active is 2 and high-active is 0. These are not boolean-like values.
    /// </summary>
    public enum COPolarity
    {
        //输出低电平有效
        LowActive = 2,

        //输出高电平有效
        HighActive = 0
    }

    public enum CIMode
    {
        //计数器
        Counter = 1,

        //测量器
        Measure = 2
    }

    public enum CIClockEdge
    {
        //上升沿
        Rising = 0,

        //下降沿
        Falling = 1
    }

    public enum CIClockSource
    {
        //内部Clock
        Internal = 0,

        //外部Clock
        External = 1
    }

    /// <summary>
    /// External gate is 2, not 1, the same as in COGateSource.
    /// </summary>
    public enum CIGateSource
    {
        //内部Gate
        Internal = 0,

        //外部Gate
        External = 2
    }

    /// <summary>
    /// Low-active is 2 and high-active is 0, the same as in COPolarity.
    /// </summary>
    public enum CIPolarity
    {
        //低电平有效
        LowActive = 2,

        //高电平有效
        HighActive = 0
    }

    /// <summary>
    /// Sensor of a temperature channel: the thermocouple kinds are the low byte of their ChannelType.
    /// </summary>
    public enum ThermoType
    {
        Invalid = 0,
        ThermoCouple_B_Type = 0x1,
        ThermoCouple_C_Type = 0x2,
        ThermoCouple_E_Type = 0x3,
        ThermoCouple_K_Type = 0x4,
        ThermoCouple_R_Type = 0x5,
        ThermoCouple_S_Type = 0x6,
        ThermoCouple_T_Type = 0x7,
        ThermoCouple_J_Type = 0x8,
        ThermoCouple_N_Type = 0x9,
        RTD_PT100 = 0x200,
        RTD_PT1000 = 0x300
    }

    public enum MovingAverageStage
    {
        Disable = 0
    }

    // Codes of UD_GPTC_Control: 0 gate, 1 count direction, 2 arm/disarm, 3 reset.
    internal enum GPTCCtrlCode
    {
        CTRL_CMD_SET = 2,
        CTRL_CMD_RESET = 3
    }

    internal enum GPTCCtrlSetOption
    {
        CTRL_OPTION_DISARM = 0,
        CTRL_OPTION_ARM = 1
    }

    internal enum GPTCCtrlResetOption
    {
        CTRL_OPTION_OUTPUT_CTRL = 0
    }

    // Direction settings of the 16 DIO lines for UD_DIO_2401_Config.
    internal enum DigitalIOChannelConfig
    {
        Total16Line_ALLIN = 0,
        Per8Line_OUT_8LINE_IN = 1
    }

    internal enum DigitalIOPorts
    {
        Port0 = 0
    }

    internal enum AIParameterUnionUsedParams
    {
        APGA_1X = 0,
        BPGA_x2 = 1
    }
}
