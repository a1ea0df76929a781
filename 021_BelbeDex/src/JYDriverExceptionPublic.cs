/*
 * Names negative error codes that the wrapper classes cast to int and pass to JYDriverException
 * when their own checks fail, such as a missing device, a bad line number, a short buffer or an
 * export terminal already in use.
 */
namespace BelbeDex
{
    /// <summary>
    /// JY9702标准异常值
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        UnKnown = 0,

        OpenDeviceFailed = -10001,

        CloseDeviceFailed = -10002,

        ResetDeviceFailed = -10003,

        GetDevicePropertyFailed = -10004,

        SetDevicePropertyFailed = -10005,

        HardwareResourceIsReserved = -10006,
        MethodNotPermitedToCallWhenCurrentStatus = -10007,
        InvalidUserDataBuffer = -10008,
        NoChannelAdded = -10009,
        NotSupportOperationForCurrentDevice = -10010,

        CreatTaskFailed = -10100,

        StartTaskFailed = -10101,

        StopTaskFailed = -10102,

        TaskHasNotStarted = -10103,

        TaskHasStartedCannotPerformTheSetOperation = -10104,


        ChannelNumberParameterInvalid = -10105,

        ChannelInputRangeParameterInvalid = -10106,

        ChannelTerminalParameterInvalid = -10107,

        ChannelCouplingParameterInvalid = -10108,

        SampeleModeParameterInvalid = -10109,

        SampleClockParameterInvalid = -10110,

        SampleRateParameterInvalid = -10111,

        UpdateRateParameterInvalid = -10112,

        TriggerParameterInvalid = -10113,

        ReferenceTriggerDoesNotMatchWithSampleMode = -10114,

        PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint = -10115,

        /// <summary>
        /// The data transfer codes from here run from -10016 to -10030, so numerically they sit
        /// between the device group ending at -10010 and the task group starting at -10100.
        /// </summary>
        ReadDataFailed = -10016,

        ReadDataTimeout = -10017,

        WriteDataFailed = -10018,

        WriteDataTimeout = -10019,

        WriteDataLengthCannotBeLessThanN = -10020,

        BufferDataOverflow = -10021,

        BufferDataDownflow = -10022,

        CheckBufferFailed = -10023,

        PointInvalidInFiniteMode = -10024,
        ReadPointInvalid = -10025,
        OnlySupportRecordMode = -10026,
        SendSoftTirggerFailed = -10027,
        TaskTimeout = -10028,     //任务执行过长 或者 发生死锁
        CounterParametersInvalid = -10029,
        WritePointInvalid = -10030,
        SignalExportDestinationInvalid = -10031,
        /// <summary>
        /// No member has -10032, so casting that value gives an unnamed enum value.
        /// </summary>
        InvalidParameter = -10033,
        InvalidOperation = -10034
    }
}
