namespace SOLLEREL
{
    /// <summary>
    /// ZENNEMEX DAQmx API的错误代码。
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// 未知错误。
        /// </summary>
        Unknown = -10000,

        /// <summary>
        /// 内部错误。
        /// </summary>
        InterError = -10001,

        /// <summary>
        /// 超时。
        /// </summary>
        Timeout = -10002,

        /// <summary>
        /// 无效参数。
        /// </summary>
        ErrorParam = -10003,

        /// <summary>
        /// 当前不允许调用。
        /// </summary>
        CannotCall = -10004,

        /// <summary>
        /// 缓冲区指针错误。
        /// </summary>
        UserBufferError = -10005,

        /// <summary>
        /// 缓冲区溢出。
        /// </summary>
        BufferOverflow = -10006,

        /// <summary>
        /// 缓冲区下溢。
        /// </summary>
        BufferDownflow = -10007,

        /// <summary>
        /// 缓存区大小错误。
        /// </summary>
        UserBufferLenError = -10008,

        /// <summary>
        /// 硬件资源已被预留。
        /// </summary>
        HardwareResourceReserved = -10009,

        /// <summary>
        /// 系统初始化失败。
        /// </summary>
        InitializeFailed = -10010,

        /// <summary>
        /// 触发状态与工作参数不匹配。
        /// </summary>
        TriggerStateNotMatch = -10011,

        /// <summary>
        /// PLL锁定失败。
        /// </summary>
        PLLLockFailed = -10012,

        /// <summary>
        /// 当前设备不支持该操作。
        /// </summary>
        NotSupportOperationForCurrentDevice = -10013,

        /// <summary>
        /// 启动采集任务失败。
        /// </summary>
        StartTaskFailed = -10014,

        /// <summary>
        /// 停止任务失败。
        /// </summary>
        StopTaskFailed = -10015,

        /// <summary>
        /// 信号导出目的地无效。
        /// </summary>
        SignalExportDestinationInvalid = -10016,

        /// <summary>
        /// 硬件资源被其他用户占用。
        /// </summary>
        HardwareResourceIsReserved = -10017,

        /// <summary>
        /// 执行校准失败。
        /// </summary>
        PerformCalibrationFailed = -10018,

        /// <summary>
        /// 重置校准失败。
        /// </summary>
        ResetCalibratiobFailed = -10019,
    }
}
