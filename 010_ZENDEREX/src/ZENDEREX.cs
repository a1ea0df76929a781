/*
 * Integer-valued enumerations for configuring an analog-input acquisition device and reading its
 * state, plus one internal struct laid out for marshaling to and from unmanaged code. The struct's
 * field order, packing and fixed string sizes set its binary layout, so it is the one type here
 * whose shape matters beyond its member values.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;

namespace ZENDEREX
{
    public enum ADCFilterType
    {
        WidebandLowRippleFilter = 0,
        Sinc5Filter = 1,
    }

    /// <summary>
    /// An enum variable holds any int, not only these three members, so code taking this type
    /// should check it before use.
    /// </summary>
    public enum AIAnalogTriggerComparator
    {
        Edge = 0,
        Hysteresis = 1,
        Window = 2,
    }

    /// <summary>
    /// Each value is the channel index, 0 to 15.
    /// </summary>
    public enum AIAnalogTriggerSource
    {
        Channel_0 = 0,
        Channel_1 = 1,
        Channel_2 = 2,
        Channel_3 = 3,
        Channel_4 = 4,
        Channel_5 = 5,
        Channel_6 = 6,
        Channel_7 = 7,
        Channel_8 = 8,
        Channel_9 = 9,
        Channel_10 = 10,
        Channel_11 = 11,
        Channel_12 = 12,
        Channel_13 = 13,
        Channel_14 = 14,
        Channel_15 = 15,
    }

    public enum AIAnalogTriggerEdge
    {
        Rising = 0,
        Falling = 1,
    }

    public enum AIAnalogWindowCondition
    {
        Entering = 0,
        Leaving = 1,
    }

    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1,
    }

    public enum AIDigitalTriggerSource
    {
        /// <summary>
        /// Ext_Trig takes 0, which shifts each PXI line up by one (PXI_Trig0 = 1, PXI_Trig7 = 8);
        /// the other terminal enums use the same numbering.
        /// </summary>
        Ext_Trig = 0,
        PXI_Trig0 = 1,
        PXI_Trig1 = 2,
        PXI_Trig2 = 3,
        PXI_Trig3 = 4,
        PXI_Trig4 = 5,
        PXI_Trig5 = 6,
        PXI_Trig6 = 7,
        PXI_Trig7 = 8,
        PXI_Star = 9,
    }

    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        Single = 2,
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference = 1,
    }

    public enum AITriggerType
    {
        Immediately = 0,
        Digital = 1,
        Software = 2,
        Analog = 3,
    }

    public enum ChoppingFrequency
    {
        fMod32 = 0,
        fMod8 = 1,
    }

    public enum Coupling
    {
        AC = 0,
        DC = 1,
    }

    /// <summary>
    /// With no member at 0, default(ExternalReferenceClockTerminal) is the unnamed value 0, not
    /// PXIe_Clk100.
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        PXIe_Clk100 = 1,
    }

    public enum HPFOrder
    {
        /// <summary>
        /// The value equals the order itself, so a cast to int gives 1 or 2 directly.
        /// </summary>
        OneOrder = 1,
        TwoOrder = 2,
    }

    public enum IEPEConnectionStatus
    {
        Normal = 0,
        OpenCircuit = 1,
        ShortCircuit = 2,
    }

    /// <summary>
    /// Codes count down from -10000 with a gap before QueryTemperatureFailed at -10154, so an
    /// unlisted negative code still casts to this type but matches no name.
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        Unknown = -10000,

        InterError = -10001,
        Timeout = -10002,
        ErrorParam = -10003,
        CannotCall = -10004,
        UserBufferError = -10005,
        BufferOverflow = -10006,
        BufferDownflow = -10007,
        UserBufferLenError = -10008,
        HardwareResourceReserved = -10009,
        InitializeFailed = -10010,
        TriggerStateNotMatch = -10011,
        PLLLockFailed = -10012,
        NotSupportOperationForCurrentDevice = -10013,
        StartTaskFailed = -10014,
        StopTaskFailed = -10015,
        SignalExportDestinationInvalid = -10016,
        HardwareResourceIsReserved = -10017,
        PerformCalibrationFailed = -10018,
        ResetCalibratiobFailed = -10019,

        QueryTemperatureFailed = -10154,
    }

    public enum JYLogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARN = 2,
        ERROR = 3,
        FATAL = 4,
    }

    public enum LPFMode
    {
        Normal = 0,
        WideBandwidth = 1,
    }

    public enum ReferenceClockSource
    {
        Internal = 0,
        External = 1,
    }

    /// <summary>
    /// Each value is a distinct power of two, so states can be combined or tested with bitwise AND,
    /// though the enum has no [Flags] attribute and ToString on a combination prints a number.
    /// </summary>
    public enum SamplingState
    {
        Idle = 1,
        WaitingForStart = 2,
        PreSampling = 4,
        WaitingForRefTrigger = 8,
        PostSampling = 16,
        RecordCompleted = 32,
        WaitingForAdvanceTrigger = 64,
        Done = 128,
    }

    public enum SignalExportDestination
    {
        Ext_Trig = 0,
        PXI_Trig0 = 1,
        PXI_Trig1 = 2,
        PXI_Trig2 = 3,
        PXI_Trig3 = 4,
        PXI_Trig4 = 5,
        PXI_Trig5 = 6,
        PXI_Trig6 = 7,
        PXI_Trig7 = 8,
        PXI_Star = 9,
    }

    public enum SyncTopology
    {
        Independent = 0,
        Master = 1,
        Slave = 2,
    }

    public enum SyncTriggerTerminal
    {
        Ext_Trig = 0,
        PXI_Trig0 = 1,
        PXI_Trig1 = 2,
        PXI_Trig2 = 3,
        PXI_Trig3 = 4,
        PXI_Trig4 = 5,
        PXI_Trig5 = 6,
        PXI_Trig6 = 7,
        PXI_Trig7 = 8,
        PXI_Star = 9,
    }

    /// <summary>
    /// The values are not contiguous (0, 1, 4, 5, 8, 9); a loop over 0 to 5 would not visit every
    /// member.
    /// </summary>
    public enum AISignalExportSource
    {
        SampleClock = 0x00000000,
        Sync = 0x00000001,
        ReadyForTrig = 0x00000004,
        Trig = 0x00000005,
        EndOfRecord = 0x00000008,
        EndOfAcquisition = 0x00000009,
    }

    #region 私有数据结构

    /// <summary>
    /// Pack = 1 leaves no padding, so the size is 12 for three ints, 12 for two BOOLs and the
    /// reserved int, then 33 + 3×65 + 6×16 = 324 bytes of strings, 348 in all; adding, removing or
    /// reordering a field changes this layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct FirmDriveInfo
    {
        public Int32 VID;           // -- VID
        public Int32 PID;           // -- PID
        public Int32 slotNum;       // -- 槽号
        /// <summary>
        /// UnmanagedType.Bool marshals as a 4-byte Win32 BOOL, so each bool here takes four bytes
        /// and any nonzero value reads as true.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool connected;      // -- 设备连接状态
        public Int32 reserved;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fStreaming;     // -- 设备是否挂桥启动

        /// <summary>
        /// ByValTStr stores the text inline as a fixed ANSI char array; SizeConst includes the
        /// terminating null, so at most 32 characters fit here and longer managed strings are
        /// truncated when marshaled out.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string serialNumber;              // 板卡序列号
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string vendorName;                // 板卡供应商
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string model;              // 板卡型号
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string aliasName;                // 别名
        /// <summary>
        /// The six 16-byte strings each hold at most 15 characters plus the null terminator.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string PlatformType;        //  平台类型
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string HardwareVer;          // 硬件版本
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string FirmwareVer;          // 固件版本
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string FrameworkVer;        // 框架版本
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string DriverSetVer;        // 驱动版本
        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string ProductionDate;        // 生产日期
    }

    #endregion
}
