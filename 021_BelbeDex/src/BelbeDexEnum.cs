namespace BelbeDex
{
    /// <summary>
    /// 日志级别
    /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// 调试信息
        /// </summary>
        DEBUG = 0,

        /// <summary>
        /// 普通信息
        /// </summary>
        INFO = 1,

        /// <summary>
        /// 警告信息
        /// </summary>
        WARN = 2,

        /// <summary>
        /// 错误信息
        /// </summary>
        ERROR = 3,

        /// <summary>
        /// 致命错误信息
        /// </summary>
        FATAL = 4
    };

    /// <summary>
    /// 工作模式
    /// </summary>
    public enum AOMode
    {
        /// <summary>
        /// 有限点模式
        /// </summary>
        Finite = 0,

        /// <summary>
        /// 连续模式（环形输出）
        /// </summary>
        ContinuousWrapping = 1,

        /// <summary>
        /// 连续模式（非环形输出）
        /// </summary>
        ContinuousNoWrapping = 2,

        /// <summary>
        /// 直通模式
        /// </summary>
        DDS = 3,
    }

    /// <summary>
    /// 触发类型
    /// </summary>
    public enum AOTriggerType
    {
        /// <summary>
        /// 立即触发
        /// </summary>
        Immediate = 0,

        /// <summary>
        /// 数字触发
        /// </summary>
        Digital = 1,

        /// <summary>
        /// 软件触发
        /// The value 2 is not defined; these values go to the driver as ints.
        /// </summary>
        Soft = 3,
    }


    /// <summary>
    /// 波形类型
    /// </summary>
    public enum WaveformType
    {
        /// <summary>
        /// The numeric values are cast and passed straight to the driver.
        /// </summary>
        Sine = 0,
        Square = 1,
        Triangle = 2
    }
    /// <summary>
    /// 外部数字触发类型
    /// </summary>
    public enum AODigitalTriggerEdge
    {
        /// <summary>
        /// 上升沿触发
        /// </summary>
        Rising = 2,

        /// <summary>
        /// 下降沿触发
        /// </summary>
        Falling = 4,

        /// <summary>
        /// 高电平触发
        /// </summary>
        High =  8,

        /// <summary>
        /// 低电平触发
        /// </summary>
        Low = 16
    }

    /// <summary>
    /// 外部数字触发源
    /// </summary>
    public enum AODigitalTriggerSource
    {
        /// <summary>
        /// The numbers are driver codes. TRIG_IN here is 26, while the TRG export destination is 3.
        /// </summary>
        TRIG_IN = 26,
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
    }

    /// <summary>
    /// 外部参考时钟类型
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        /// <summary>
        /// 通过背板PXIe_Clk100接口，外部参考时钟输入，PXI输入时钟使用
        /// </summary>
        PXIe_Clock100 = 1,

        /// <summary>
        /// 通过REF_IN接口外部参考时钟输入，外部SMA输入时钟使用
        /// </summary>
        REF_IN = 2

    }


    /// <summary>
    /// 可以导出触发脉冲、采样脉冲、开始脉冲
    /// </summary>
    public enum SignalExportDestination
    {

        /// <summary>
        /// These values are passed as ints to JY9702Core_ExportSignal as the destination.
        /// </summary>
        TRG = 3,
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
    }

    /// <summary>
    /// 参考时钟源
    /// </summary>
    public enum ReferenceClockSource
    {
        /// <summary>
        /// 内部参考时钟，板卡本地100M参考时钟
        /// </summary>
        Internal = 0,

        /// <summary>
        /// 外部参考时钟，通过后置REF_IN接口或者PXIE CLK100接口输入
        /// </summary>
        External = 1
    }

    /// <summary>
    /// 同步拓扑
    /// </summary>
    public enum SyncTopology
    {
        /// <summary>
        /// The value is passed directly to JY9702Core_AWG_ConfigMultiBoardSync, so Slave must stay
        /// 3.
        /// </summary>
        Independent = 0,   // 不同步
        Master = 1,        // 主卡
        Slave = 3,         // 从卡
    }

    /// <summary>
    /// 同步时钟模式（AISync 的主卡/从卡传 1）
    /// </summary>
    public enum DeviceClockSyncMode
    {
        Internal = 0,
    }

    /// <summary>
    /// 多机同步触发信号的路由信号
    /// </summary>
    public enum SyncTriggerRouting
    {
        /// <summary>
        /// NONE is -1 and has no PXI trigger line.
        /// </summary>
        NONE = -1,

        PXI_Trig0 = 16,

        PXI_Trig1 = 17,

        PXI_Trig2 = 18,

        PXI_Trig3 = 19,

        PXI_Trig4 = 20,

        PXI_Trig5 = 21,

        PXI_Trig6 = 22,

        PXI_Trig7 = 23,
    }

    /// <summary>
    /// 多机同步脉冲信号的路由信号
    /// </summary>
    public enum SyncPulseRouting
    {
        /// <summary>
        /// NONE is -1 and has no PXI trigger line.
        /// </summary>
        NONE = -1,

        PXI_Trig0 = 16,

        PXI_Trig1 = 17,

        PXI_Trig2 = 18,

        PXI_Trig3 = 19,

        PXI_Trig4 = 20,

        PXI_Trig5 = 21,

        PXI_Trig6 = 22,

        PXI_Trig7 = 23,
    }
}
