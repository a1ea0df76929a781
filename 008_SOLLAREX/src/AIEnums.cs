namespace SOLLAREX
{

    /// <summary>
    /// Members have no explicit values, so they are 0 to 3 in declaration order. Reordering them
    /// changes what any stored or cast value means.
    /// </summary>
    public enum AIAnalogTriggerCondition
    {
        /// <summary>
        /// 上边界上升沿触发
        /// </summary>
        RisingHysteresis,
        /// <summary>
        /// 上边界下降沿触发
        /// </summary>
        FallingHysteresis,
        /// <summary>
        /// 进入窗口触发
        /// </summary>
        EnteringWindow,
        /// <summary>
        /// 离开窗口触发
        /// </summary>
        LeavingWindow
    }

    /// <summary>
    /// The explicit 0 and 1 keep the integer values fixed even if members are reordered.
    /// </summary>
    public enum AIDigitalTriggerEdge:int
    {
        /// <summary>
        /// 上升沿
        /// </summary>
        Rising = 0,
        /// <summary>
        /// 下降沿
        /// </summary>
        Falling = 1,
    }

    /// <summary>
    /// Each member takes its number from IOTerminal, so casting to int gives the board terminal
    /// number. ClockTerminal and SignalExportDestination use the same mapping and stay in step with
    /// it only through IOTerminal.
    /// </summary>
    public enum AIDigitalTriggerSource : int
    {
        /// <summary>
        /// PFI0
        /// </summary>
        PFI0 = (int)IOTerminal.PFI0,
        /// <summary>
        /// PFI1
        /// </summary>
        PFI1 = (int)IOTerminal.PFI1,
        /// <summary>
        /// PFI2
        /// </summary>
        PFI2 = (int)IOTerminal.PFI2,
        /// <summary>
        /// PFI3
        /// </summary>
        PFI3 = (int)IOTerminal.PFI3,
        /// <summary>
        /// PFI4
        /// </summary>
        PFI4 = (int)IOTerminal.PFI4,
        /// <summary>
        /// PFI5
        /// </summary>
        PFI5 = (int)IOTerminal.PFI5,
        /// <summary>
        /// PFI6
        /// </summary>
        PFI6 = (int)IOTerminal.PFI6,
        /// <summary>
        /// PFI7
        /// </summary>
        PFI7 = (int)IOTerminal.PFI7,
        /// <summary>
        /// PXI_Trig0
        /// </summary>
        PXI_Trig0 = (int)IOTerminal.PXI_Trig0,
        /// <summary>
        /// PXI_Trig1
        /// </summary>
        PXI_Trig1 = (int)IOTerminal.PXI_Trig1,
        /// <summary>
        /// PXI_Trig2
        /// </summary>
        PXI_Trig2 = (int)IOTerminal.PXI_Trig2,
        /// <summary>
        /// PXI_Trig3
        /// </summary>
        PXI_Trig3 = (int)IOTerminal.PXI_Trig3,
        /// <summary>
        /// PXI_Trig4
        /// </summary>
        PXI_Trig4 = (int)IOTerminal.PXI_Trig4,
        /// <summary>
        /// PXI_Trig5
        /// </summary>
        PXI_Trig5 = (int)IOTerminal.PXI_Trig5,
        /// <summary>
        /// PXI_Trig6
        /// </summary>
        PXI_Trig6 = (int)IOTerminal.PXI_Trig6,
        /// <summary>
        /// PXI_Trig7
        /// </summary>
        PXI_Trig7 = (int)IOTerminal.PXI_Trig7,
        /// <summary>
        /// PXI_Star
        /// </summary>
        PXI_Star = (int)IOTerminal.PXI_Star
    }

    /// <summary>
    /// 模拟量输入采集模式类型
    /// </summary>
    public enum AIMode
    {
        /// <summary>
        /// 有限点模式
        /// </summary>
        Finite,
        /// <summary>
        /// 连续采集模式
        /// </summary>
        Continuous,
        /// <summary>
        /// 单点模式
        /// </summary>
        Single,
        /// <summary>
        /// 记录点模式
        /// </summary>
        Record
    }

    /// <summary>
    /// AI采样时钟源类型
    /// </summary>
    public enum AISampleClockSource : int
    {
        /// <summary>
        /// 内部采样时钟
        /// </summary>
        Internal = 0,
        /// <summary>
        /// 外部采样时钟
        /// </summary>
        External = 1,
    }

    /// <summary>
    /// Values are explicit and not consecutive, so they do not depend on member order. A new member
    /// needs its own explicit value.
    /// </summary>
    public enum AISignalExportSource : int
    {
        /// <summary>
        /// 采样时钟源
        /// </summary>
        SampleClock = 1,
        /// <summary>
        /// 开始触发
        /// </summary>
        StartTrig = 25,
        /// <summary>
        /// 参考触发
        /// </summary>
        ReferenceTrig = 27
    }

    /// <summary>
    /// AI触发模式
    /// </summary>
    public enum AITriggerMode
    {
        /// <summary>
        /// 开始触发
        /// </summary>
        Start,
        /// <summary>
        /// 参考触发
        /// </summary>
        Reference
    }
    /// <summary>
    /// AI触发类型
    /// </summary>
    public enum AITriggerType
    {
        /// <summary>
        /// 立即执行模拟触发（任务启动后立即采样）
        /// </summary>
        Immediately,
        /// <summary>
        /// 数字触发（上升沿或下降沿边沿触发）
        /// </summary>
        Digital,
        /// <summary>
        /// 软件触发（忽略触发沿）
        /// </summary>
        Soft = 3
    }

    /// <summary>
    /// 时钟引脚
    /// </summary>
    public enum ClockTerminal : int
    {
        /// <summary>
        /// PFI0
        /// </summary>
        PFI0 = (int)IOTerminal.PFI0,
        /// <summary>
        /// PFI1
        /// </summary>
        PFI1 = (int)IOTerminal.PFI1,
        /// <summary>
        /// PFI2
        /// </summary>
        PFI2 = (int)IOTerminal.PFI2,
        /// <summary>
        /// PFI3
        /// </summary>
        PFI3 = (int)IOTerminal.PFI3,
        /// <summary>
        /// PFI4
        /// </summary>
        PFI4 = (int)IOTerminal.PFI4,
        /// <summary>
        /// PFI5
        /// </summary>
        PFI5 = (int)IOTerminal.PFI5,
        /// <summary>
        /// PFI6
        /// </summary>
        PFI6 = (int)IOTerminal.PFI6,
        /// <summary>
        /// PFI7
        /// </summary>
        PFI7 = (int)IOTerminal.PFI7,
        /// <summary>
        /// PXI_Trig0
        /// </summary>
        PXI_Trig0 = (int)IOTerminal.PXI_Trig0,
        /// <summary>
        /// PXI_Trig1
        /// </summary>
        PXI_Trig1 = (int)IOTerminal.PXI_Trig1,
        /// <summary>
        /// PXI_Trig2
        /// </summary>
        PXI_Trig2 = (int)IOTerminal.PXI_Trig2,
        /// <summary>
        /// PXI_Trig3
        /// </summary>
        PXI_Trig3 = (int)IOTerminal.PXI_Trig3,
        /// <summary>
        /// PXI_Trig4
        /// </summary>
        PXI_Trig4 = (int)IOTerminal.PXI_Trig4,
        /// <summary>
        /// PXI_Trig5
        /// </summary>
        PXI_Trig5 = (int)IOTerminal.PXI_Trig5,
        /// <summary>
        /// PXI_Trig6
        /// </summary>
        PXI_Trig6 = (int)IOTerminal.PXI_Trig6,
        /// <summary>
        /// PXI_Trig7
        /// </summary>
        PXI_Trig7 = (int)IOTerminal.PXI_Trig7,
        /// <summary>
        /// PXI_Star
        /// </summary>
        PXI_Star = (int)IOTerminal.PXI_Star
    }

    /// <summary>
    /// 文件存储格式
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// 二进制：实际采集到的AD码
        /// </summary>
        Bin = 0,
    }

    /// <summary>
    /// 板卡IO引脚
    /// </summary>
    internal enum IOTerminal : int
    {
        /// <summary>
        /// PFI0 to PFI7 are 8 to 15, and PXI_Trig0 to PXI_Trig7 are 16 to 23. The public terminal
        /// enums copy these numbers, so a change here changes every enum that refers to it.
        /// </summary>
        PFI0 = 8,
        PFI1 = 9,
        PFI2 = 10,
        PFI3 = 11,
        PFI4 = 12,
        PFI5 = 13,
        PFI6 = 14,
        PFI7 = 15,
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23,
        /// <summary>
        /// PXI_Star is 7, below PFI0, so numeric order differs from declaration order.
        /// </summary>
        PXI_Star = 7
    }

    /// <summary>
    /// 板上资源状态
    /// </summary>
    internal enum OnboardItemState
    {
        /// <summary>
        /// Declared first, so it has the value 0 and is the default for an unset field of this
        /// type.
        /// </summary>
        Ilde,
        InUse
    }

    /// <summary>
    /// 板上资源类型
    /// </summary>
    internal enum OnboardItemType
    {
        /// <summary>
        /// This is the only member, so every value of this type defaults to it.
        /// </summary>
        IOTerminal
    }

    /// <summary>
    /// 工频频率
    /// </summary>
    public enum PowerLineFrequency
    {
        /// <summary>
        /// 50Hz
        /// </summary>
        _50Hz,
        /// <summary>
        /// 60Hz
        /// </summary>
        _60Hz
    }

    /// <summary>
    /// RTD接线方式
    /// </summary>
    public enum RTDTerminal
    {
        /// <summary>
        /// 两线制
        /// </summary>
        TwoWire,
        /// <summary>
        /// 三线制
        /// </summary>
        ThreeWire,
        /// <summary>
        /// 四线制
        /// </summary>
        FourWire
    }

    /// <summary>
    /// RTD类型
    /// </summary>
    public enum RTDType
    {
        /// <summary>
        /// Same order as SOLLAREX.Utility.RTDType, so the first five members share the values 0 to
        /// 4. That enum adds TCR3750 as 5, which has no member here.
        /// </summary>
        TCR3851,
        TCR3916,
        TCR3920,
        TCR3911,
        TCR3928
    }

    /// <summary>
    /// 记录模式
    /// </summary>
    public enum RecordMode
    {
        /// <summary>
        /// 有限记录
        /// </summary>
        Finite,
        /// <summary>
        /// 无限记录
        /// </summary>
        Infinite
    }

    /// <summary>
    /// 信号导出目标引脚
    /// </summary>
    public enum SignalExportDestination : int
    {
        /// <summary>
        /// Same numbers as IOTerminal, so a source enum and a destination enum name the same pin
        /// with the same integer.
        /// </summary>
        PFI0 = (int)IOTerminal.PFI0,
        PFI1 = (int)IOTerminal.PFI1,
        PFI2 = (int)IOTerminal.PFI2,
        PFI3 = (int)IOTerminal.PFI3,
        PFI4 = (int)IOTerminal.PFI4,
        PFI5 = (int)IOTerminal.PFI5,
        PFI6 = (int)IOTerminal.PFI6,
        PFI7 = (int)IOTerminal.PFI7,
        PXI_Trig0 = (int)IOTerminal.PXI_Trig0,
        PXI_Trig1 = (int)IOTerminal.PXI_Trig1,
        PXI_Trig2 = (int)IOTerminal.PXI_Trig2,
        PXI_Trig3 = (int)IOTerminal.PXI_Trig3,
        PXI_Trig4 = (int)IOTerminal.PXI_Trig4,
        PXI_Trig5 = (int)IOTerminal.PXI_Trig5,
        PXI_Trig6 = (int)IOTerminal.PXI_Trig6,
        PXI_Trig7 = (int)IOTerminal.PXI_Trig7,
        PXI_Star = (int)IOTerminal.PXI_Star
    }
}
