namespace SOLLAREX
{
    /// <summary>
    /// 定义了所有的异常，涉及内核使用的异常转换到Public里
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// 定义的驱动接口超时异常信息码
        /// </summary>
        Timeout = -10002,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -10000,
        /// <summary>
        /// 定义驱动程序内部错误，与硬件接触的机制发生错误
        /// </summary>
        InterError = -10001,

        /// <summary>
        /// 传入参数不合法
        /// </summary>
        ErrorParam = -10003,

        /// <summary>
        /// 不允许的调用顺序
        /// </summary>
        CannotCall = -10004,

        /// <summary>
        /// 功能：用户缓冲区没有分配空间或者传入地址无效
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        UserBufferError = -10005,
        /// <summary>
        /// 功能：缓冲区溢出
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        BufferOverflow = -10006,
        /// <summary>
        /// 功能：缓冲区下溢
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        BufferDownflow = -10007,
        /// <summary>
        /// 功能：用户缓冲区的空间不够
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        UserBufferLenError = -10008,
        /// <summary>
        /// 功能：所需求的硬件资源已被系统保护
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        HardwareResourceReserved = -10009,
        /// <summary>
        /// 功能：初始化类失败
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        InitializeFailed = -10010,

        /// <summary>
        /// 功能：任务状态和所需触发状态不符
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        TriggerStateNotMatch = -10011,

        /// <summary>
        /// 功能：PLL锁定失败
        /// 用户可以获取异常信息，进行相关处理
        /// </summary>
        PLLLockFailed = -10012,

        /// <summary>
        /// 功能：当前设备不支持对应的操作
        /// 用户可以对无效属性进行定制
        /// </summary>
        NotSupportOperationForCurrentDevice = -10013,

        /// <summary>
        /// 启动任务失败
        /// 可能的原因:用户配置存在问题或者者硬件资源不够
        /// </summary>
        StartTaskFailed = -10014,

        /// <summary>
        /// 功能：停止任务失败
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        StopTaskFailed = -10015,

        /// <summary>
        /// 功能：设置的触发引脚要锁定到板卡引脚内部
        ///  用户可以获取异常信息，进行相关处理
        /// </summary>
        SignalExportDestinationInvalid = -10016,

        /// <summary>
        /// 通过资源分配类AcqResourceAllocaltor分配所需硬件资源时,在所需资源被占用的情况下抛出该异常
        /// 用户可捕捉该异常对当前任务进行重置
        /// </summary>
        HardwareResourceIsReserved = -10017,

        /// <summary>
        /// HardwareResourceReserved (-10009) and HardwareResourceIsReserved (-10017) are separate
        /// codes. Together the codes fill -10000 to -10019 with no gaps or repeats, so a new member
        /// needs a value outside that range.
        /// </summary>
        PerformCalibrationFailed = -10018,

        /// <summary>
        /// Values are explicit, so listing order (Timeout before Unknown, for example) does not
        /// affect the numbers.
        /// </summary>
        ResetCalibratiobFailed = -10019,

    }

}
