using System;
using System.Runtime.InteropServices;

namespace ZALLENOR
{
    #region enum
    /// <summary>
    /// Values rise with severity, from DEBUG 0 to FATAL 4, so a threshold can be checked
    /// numerically (level &gt;= WARN).
    /// </summary>
    public enum JYLogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARN = 2,
        ERROR = 3,
        FATAL = 4
    }

    public enum RecordMode
    {
        Finite = 0,
        Infinite = 1,
    }

    public enum OutputCompleteState
    {
        Zero = 0,
        Hold = 1,
    }

    public enum LevelPolarity
    {
        LowLevel = 0,
        HighLevel = 1,
        None = 2,
    }

    public enum PowerLineFrequency
    {
        _50Hz = 0,
        _60Hz = 1,
    }

    public enum EdgeCntOunEvtIdleState
    {
        LowLevel = 0,
        HighLevel = 1,
    }

    public enum EdgeType
    {
        Rising = 0,
        Falling = 1,
    }

    public enum ReferenceClockSource
    {
        Internal = 0,
        External = 1,
    }

    /// <summary>
    /// No member is 0, so default(ExternalReferenceClockTerminal) is not a named terminal; set it
    /// explicitly.
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        PXIe_Clk100 = 1,
    }

    /// <summary>
    /// The numeric value is not the multiplier: X4 is 2, not 4.
    /// </summary>
    public enum QuadEncodingType
    {
        X1 = 0,
        X2 = 1,
        X4 = 2,
    }

    public enum FileFormat
    {
        Bin = 0,
    }

    /// <summary>
    /// Single is 2 here but 3 in DOMode, so a DI mode cannot be cast to a DO mode by number.
    /// </summary>
    public enum DIMode
    {
        Finite = 0,
        Continuous = 1,
        Single = 2,
    }

    public enum DITriggerMode
    {
        Start = 0,
        Reference = 1,
    }

    /// <summary>
    /// There is no member with value 2; Soft is 3, the same as in DOTriggerType. Keep the gap when
    /// adding members.
    /// </summary>
    public enum DITriggerType
    {
        Immediate = 0,
        Digital = 1,
        Soft = 3,
    }

    /// <summary>
    /// Members are numbered explicitly and are not in value order (the PXI lines at 40-47 are
    /// listed before 16), so never renumber by position. Enum.GetValues returns them sorted by
    /// value, not in this listing order.
    /// </summary>
    public enum DIDigitalTriggerSource
    {
        PFI0 = 0,           // PFI Signal
        PFI1 = 1,           // PFI Signal
        PFI2 = 2,           // PFI Signal
        PFI3 = 3,           // PFI Signal
        PFI4 = 4,           // PFI Signal
        PFI5 = 5,           // PFI Signal
        PFI6 = 6,           // PFI Signal
        PFI7 = 7,           // PFI Signal
        PFI8 = 8,           // PFI Signal
        PFI9 = 9,           // PFI Signal
        PFI10 = 10,         // PFI Signal
        PFI11 = 11,         // PFI Signal
        PFI12 = 12,         // PFI Signal
        PFI13 = 13,         // PFI Signal
        PFI14 = 14,         // PFI Signal
        PFI15 = 15,         // PFI Signal
        PXI_Trig0 = 40,     // PXI Signal
        PXI_Trig1 = 41,     // PXI Signal
        PXI_Trig2 = 42,     // PXI Signal
        PXI_Trig3 = 43,     // PXI Signal
        PXI_Trig4 = 44,     // PXI Signal
        PXI_Trig5 = 45,     // PXI Signal
        PXI_Trig6 = 46,     // PXI Signal
        PXI_Trig7 = 47,     // PXI Signal
        AI_StartTrig = 16,  // Internal Signal
        AI_ReferenceTrig = 17, // Internal Signal
        AO_StartTrig = 26,  // Internal Signal
        DO_StartTrig = 29,  // Internal Signal
        CI_0_StartTrig = 68, // Internal Signal
        CI_1_StartTrig = 73, // Internal Signal
        CI_2_StartTrig = 76, // Internal Signal
        CI_3_StartTrig = 79, // Internal Signal
        CO_0_StartTrig = 69, // Internal Signal
        CO_1_StartTrig = 74, // Internal Signal
        CO2_StartTrig = 77,  // Internal Signal
        CO_3_StartTrig = 80, // Internal Signal
        CO_0_Output = 37, // Internal Signal
        CO_1_Output = 51, // Internal Signal
        CO_2_Output = 60, // Internal Signal
        CO_3_Output = 66, // Internal Signal
    }

    public enum DOMode
    {
        Finite = 0,
        ContinuousWrapping = 1,
        ContinuousNoWrapping = 2,
        Single = 3,
    }

    public enum DOTriggerType
    {
        Immediate = 0,
        Digital = 1,
        Soft = 3,
    }

    /// <summary>
    /// DI_StartTrig 22 and DI_ReferenceTrig 23 share their codes with
    /// DISignalExportSource.StartTrig and ReferenceTrig.
    /// </summary>
    public enum DODigitalTriggerSource
    {
        PFI0 = 0,           // PFI Signal
        PFI1 = 1,           // PFI Signal
        PFI2 = 2,           // PFI Signal
        PFI3 = 3,           // PFI Signal
        PFI4 = 4,           // PFI Signal
        PFI5 = 5,           // PFI Signal
        PFI6 = 6,           // PFI Signal
        PFI7 = 7,           // PFI Signal
        PFI8 = 8,           // PFI Signal
        PFI9 = 9,           // PFI Signal
        PFI10 = 10,         // PFI Signal
        PFI11 = 11,         // PFI Signal
        PFI12 = 12,         // PFI Signal
        PFI13 = 13,         // PFI Signal
        PFI14 = 14,         // PFI Signal
        PFI15 = 15,         // PFI Signal
        PXI_Trig0 = 40,     // PXI Signal
        PXI_Trig1 = 41,     // PXI Signal
        PXI_Trig2 = 42,     // PXI Signal
        PXI_Trig3 = 43,     // PXI Signal
        PXI_Trig4 = 44,     // PXI Signal
        PXI_Trig5 = 45,     // PXI Signal
        PXI_Trig6 = 46,     // PXI Signal
        PXI_Trig7 = 47,     // PXI Signal
        AI_StartTrig = 16,  // Internal Signal
        AI_ReferenceTrig = 17, // Internal Signal
        AO_StartTrig = 26,  // Internal Signal
        DI_StartTrig = 22, // Internal Signal
        DI_ReferenceTrig = 23, // Internal Signal
        CI_0_StartTrig = 68, // Internal Signal
        CI_1_StartTrig = 73, // Internal Signal
        CI_2_StartTrig = 76, // Internal Signal
        CI_3_StartTrig = 79, // Internal Signal
        CO_0_StartTrig = 69, // Internal Signal
        CO_1_StartTrig = 74, // Internal Signal
        CO_2_StartTrig = 77, // Internal Signal
        CO_3_StartTrig = 80, // Internal Signal
        CO_0_Output = 37, // Internal Signal
        CO_1_Output = 51, // Internal Signal
        CO_2_Output = 60, // Internal Signal
        CO_3_Output = 66, // Internal Signal
    }

    public enum DODigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1,
    }

    public enum DISampleClockSource
    {
        Internal = 0,
        External = 1,
    }

    public enum DOSampleClockSource
    {
        Internal = 0,
        External = 1,
    }

    /// <summary>
    /// StartTrig 22 and ReferenceTrig 23 equal DODigitalTriggerSource.DI_StartTrig and
    /// DI_ReferenceTrig.
    /// </summary>
    public enum DISignalExportSource
    {
        StartTrig = 22,
        ReferenceTrig = 23,
        SampleClock = 53,
    }

    /// <summary>
    /// StartTrig 29 equals DIDigitalTriggerSource.DO_StartTrig.
    /// </summary>
    public enum DOSignalExportSource
    {
        StartTrig = 29,
        SampleClock = 54,
    }

    /// <summary>
    ///  Signal terminal. When "Default" is selected, the trigger source will be selected automatically according to the number of inputs.
    /// </summary>
    public enum InputTerminal
    {
        /// <summary>
        /// Default is 0, which is PFI0 in PFITerminal and SignalExportDestination, so casting
        /// across enums turns Default into PFI0.
        /// </summary>
        Default = 0,
        /// <summary>
        /// The PXI trigger lines are 40-47 here but 32-39 in IOTerminal and
        /// SignalExportDestination, so the same line cannot be converted between these enums with
        /// an int cast.
        /// </summary>
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        /// <summary>
        /// These codes (37, 51, 60, 66) match the CO_n_Output members of the trigger source enums.
        /// </summary>
        CI_0_OutPut = 37, // Internal Signal
        CI_1_OutPut = 51, // Internal Signal
        CI_2_OutPut = 60, // Internal Signal
        CI_3_OutPut = 66, // Internal Signal
    }

    /// <summary>
    ///  Signal terminal. When "Default" is selected, the output will on all terminals. Multiple outputs are supported.
    /// </summary>
    public enum IOTerminal
    {
        Default = 0,
        /// <summary>
        /// Values are not single bits, so members cannot be OR-ed together: 32 | 33 is 33, which is
        /// PXI_Trig1.
        /// </summary>
        PXI_Trig0 = 32,
        PXI_Trig1 = 33,
        PXI_Trig2 = 34,
        PXI_Trig3 = 35,
        PXI_Trig4 = 36,
        /// <summary>
        /// 37 here is PXI_Trig5, but 37 is CO_0_Output in the trigger source enums, so numbers
        /// cannot be compared across these enums.
        /// </summary>
        PXI_Trig5 = 37,
        PXI_Trig6 = 38,
        PXI_Trig7 = 39,
    }

    public enum PFITerminal
    {
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
    }

    public enum SignalExportDestination
    {
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        /// <summary>
        /// The PXI trigger lines use 32-39, matching IOTerminal, not the trigger source enums.
        /// </summary>
        PXI_Trig0 = 32,
        PXI_Trig1 = 33,
        PXI_Trig2 = 34,
        PXI_Trig3 = 35,
        PXI_Trig4 = 36,
        PXI_Trig5 = 37,
        PXI_Trig6 = 38,
        PXI_Trig7 = 39,
    }

    /// <summary>
    /// Every code except UnKnown is negative, and UnKnown is also default(JYDriverExceptionPublic).
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// 未知异常
        /// </summary>
        UnKnown = 0,

        Success = 0,

        #region Device 操作失败
        /// <summary>
        /// 打开设备失败。未找到设备或设备被占用
        /// </summary>
        OpenDeviceFailed = -10001,

        /// <summary>
        /// 关闭失败，未打开过采卡
        /// </summary>
        CloseDeviceFailed = -10002,

        /// <summary>
        /// 重置设备失败
        /// </summary>
        ResetDeviceFailed = -10003,

        /// <summary>
        /// 获取设备属性失败
        /// </summary>
        GetDevicePropertyFailed = -10004,

        /// <summary>
        /// 设置设备属性失败
        /// </summary>
        SetDevicePropertyFailed = -10005,

        /// <summary>
        /// 硬件资源已被占用
        /// </summary>
        HardwareResourceIsReserved = -10006,

        /// <summary>
        /// 当前状态不允许调用该方法
        /// </summary>
        MethodNotPermitedToCallWhenCurrentStatus = -10007,

        /// <summary>
        /// 入参缓冲区有误
        /// </summary>
        InvalidUserDataBuffer = -10008,

        /// <summary>
        /// 未配置通道
        /// </summary>
        NoChannelAdded = -10009,

        NotSupportOperationForCurrentDevice = -10010,
        #endregion

        #region Task 操作失败
        /// <summary>
        /// 创建任务失败
        /// </summary>
        CreatTaskFailed = -10100,

        /// <summary>
        /// 启动失败
        /// </summary>
        StartTaskFailed = -10101,

        /// <summary>
        /// 停止任务失败
        /// </summary>
        StopTaskFailed = -10102,

        /// <summary>
        /// 任务尚未启动
        /// </summary>
        TaskHasNotStarted = -10103,

        /// <summary>
        /// 任务已启动，无法进行设置
        /// </summary>
        TaskHasStartedCannotPerformTheSetOperation = -10104,

        /// <summary>
        /// 通道号非法
        /// </summary>
        ChannelNumberParameterInvalid = -10105,

        /// <summary>
        /// 输入量程参数非法
        /// </summary>
        ChannelInputRangeParameterInvalid = -10106,

        /// <summary>
        /// 端子参数非法
        /// </summary>
        ChannelTerminalParameterInvalid = -10107,

        /// <summary>
        /// 耦合参数非法
        /// </summary>
        ChannelCouplingParameterInvalid = -10108,

        /// <summary>
        /// 采样模式参数非法
        /// </summary>
        SampeleModeParameterInvalid = -10109,

        /// <summary>
        /// 时钟参数非法
        /// </summary>
        SampleClockParameterInvalid = -10110,

        /// <summary>
        /// 采样率参数非法
        /// </summary>
        SampleRateParameterInvalid = -10111,

        /// <summary>
        /// 刷新率参数非法
        /// </summary>
        UpdateRateParameterInvalid = -10112,

        /// <summary>
        /// 触发参数非法
        /// </summary>
        TriggerParameterInvalid = -10113,

        /// <summary>
        /// 基准触发与采样模式不匹配
        /// </summary>
        ReferenceTriggerDoesNotMatchWithSampleMode = -10114,

        /// <summary>
        /// 预触发点数不能大于采样数
        /// </summary>
        PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint = -10115,

        /// <summary>
        /// 读取数据失败
        /// </summary>
        ReadDataFailed = -10016,

        /// <summary>
        /// 读数据超时
        /// </summary>
        ReadDataTimeout = -10017,

        /// <summary>
        /// 写数据失败
        /// </summary>
        WriteDataFailed = -10018,

        /// <summary>
        /// 写数据超时
        /// </summary>
        WriteDataTimeout = -10019,
        #endregion

        #region 驱动内部操作失败
        /// <summary>
        /// 写数据长度必须大于N
        /// </summary>
        WriteDataLengthCannotBeLessThanN = -10020,
        #endregion

        BufferDataOverflow = -10021,

        BufferDataDownflow = -10022,

        CheckBufferFailed = -10023,

        PointInvalidInFiniteMode = -10024,

        /// <summary>
        /// 读取的数量不能大于读缓冲区大小或者可读数量
        /// </summary>
        ReadPointInvalid = -10025,

        /// <summary>
        /// 仅在RecordMode为Infinite时支持调用
        /// </summary>
        OnlySupportRecordMode = -10026,

        SendSoftTirggerFailed = -10027,

        TaskTimeout = -10028,

        CounterParametersInvalid = -10029,

        /// <summary>
        /// 写数据长度必须大于N
        /// </summary>
        WritePointInvalid = -10030,

        /// <summary>
        /// 导出目的地无效
        /// </summary>
        SignalExportDestinationInvalid = -10031,

        InvalidParameter = -10033,
    }
    #endregion

    #region Struct

    /// <summary>
    /// Not public: only code in this assembly can call it.
    /// </summary>
    static class WinAPI
    {
        /// <summary>
        /// memcpy follows the C standard. length is a byte count, not an element count. The source
        /// and destination ranges must not overlap, and both pointers must stay valid, with managed
        /// buffers pinned, until the call returns.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }

    #endregion

}
