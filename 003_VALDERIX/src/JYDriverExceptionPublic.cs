namespace VALDERIX
{
    /// <summary>
    /// #区分已知和未知的枚举类型请使用此枚举，判断未知时请使用JYDriverExceptionPublic.UnKnown比较
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// 无效IO卡实例
        /// </summary>
        InvalidAxisAdaptor = unchecked((int)0x80000100) - 10,
        /// <summary>
        /// 申请量(或结果)指针不能为null
        /// </summary>
        BufferIsNull,
        /// <summary>
        /// IOCtl执行失败(函数的返回值为FALSE或申请量<0xf0(见程序段InsideFuncIOCtl))
        /// </summary>
        IOCtlError,
        /// <summary>
        /// 申请量大于0xf0(见程序段InsideFuncIOCtl的卡号专用区)
        /// </summary>
        OutofRange,
        /// <summary>
        /// 轴号无效的轴号(详见参数定义)
        /// </summary>
        InvalidAxisNo,
        /// <summary>
        /// 内存分配失败
        /// </summary>
        MemoryAllocFailed,
        /// <summary>
        /// 设备没有打开(可能没有调用CreateFile函数或者设备已经关闭)
        /// </summary>
        NotOpened,
        /// <summary>
        /// 产生操作超时
        /// </summary>
        SmallTimeout,
        /// <summary>
        /// CO列表中找不到指定Index的CO
        /// </summary>
        NotExistDicEntryEM,
        /// <summary>
        /// 接口类型无效
        /// </summary>
        IOCTLNotSupport,
        /// <summary>
        /// 设备已经连接
        /// </summary>
        Connected,
        /// <summary>
        /// 设备未连接
        /// </summary>
        UnConnect,
        /// <summary>
        /// 动态链接库中没有找到对应名称输出函数
        /// </summary>
        FUNNoFound,
        /// <summary>
        /// 动态链接库加载失败
        /// </summary>
        DLLLOADFAIL,
        /// <summary>
        /// 串口未连接
        /// </summary>
        ComNotConnect,
        /// <summary>
        /// 以太网未连接
        /// </summary>
        ENNotConnect,
        /// <summary>
        /// 设备未连接
        /// </summary>
        NotConnected,
        /// <summary>
        /// 连接错误
        /// </summary>
        ConnectError,
        /// <summary>
        /// 端口已关闭
        /// </summary>
        IsClosed,
        /// <summary>
        /// 向另一个端口写入数据，但未连接（调用Connect()方法）
        /// </summary>
        IsNotConnect,
        /// <summary>
        /// 初始化起始端口出错，端口被占或者有其它问题
        /// </summary>
        InitStartPortError,
        /// <summary>
        /// 创建文件名不能为null
        /// </summary>
        OpenError,
        /// <summary>
        /// 该文件已经成功开启过
        /// </summary>
        OpenErrorAllreadyError,
        /// <summary>
        /// 创建文件名不能为null
        /// </summary>
        OpenNotExists,
        /// <summary>
        /// 文件打开出错, 检测文件格式是否正确
        /// </summary>
        OpenErrorNotJYC,
        /// <summary>
        /// 文件默认参数有误
        /// </summary>
        ConfParamError,
        /// <summary>
        /// 文件默认参数命令串内部数值错误
        /// </summary>
        CMDArgsIllegalErr,
        /// <summary>
        /// 文件默认参数命令串参数数量错误
        /// </summary>
        CMDArgsNumErr,
        /// <summary>
        /// 创建文件名不能为null
        /// </summary>
        CreateError,
        /// <summary>
        /// 创建文件名不能为null
        /// </summary>
        CreateErrorAllreadyOpened,
        /// <summary>
        /// 创建文件名不能为null
        /// </summary>
        CreateErrorAllreadyExist,
        /// <summary>
        /// 默认路径参数out为空
        /// </summary>
        ConfPathIsNull,
        /// <summary>
        /// 读操作之前必须先保存
        /// </summary>
        ReadBeforeSave,
        /// <summary>
        /// JYMemCeil.Tag参数类型与调用函数不符
        /// </summary>
        StatusRecTagTypeErr,
        /// <summary>
        /// 轴参数配置-缺少参数登记
        /// </summary>
        CfgParaCount,
        /// <summary>
        /// NULL对象
        /// </summary>
        NullPtr,
        /// <summary>
        /// 在串口操作过程中发生错误
        /// </summary>
        RWError,
        /// <summary>
        /// AxisTeach命令错误
        /// </summary>
        AxisTeachCmdError,
        /// <summary>
        /// 未申请正确示教引用计数
        /// </summary>
        AxisTeachNoValid,
        /// <summary>
        /// 不能申请该示教
        /// </summary>
        TeachNoAcquire,
        /// <summary>
        /// 函数尚未完成
        /// </summary>
        NotComplete,
        /// <summary>
        /// 当前已处于登记序列中
        /// </summary>
        NowMyEntry,
        /// <summary>
        /// 其他序列正在操作
        /// </summary>
        OtherEntryRun,
        /// <summary>
        /// 传指针参数错误
        /// </summary>
        PtrParamError,
        /// <summary>
        /// 反馈码传入指针不能为空
        /// </summary>
        ErrorReturn,
        /// <summary>
        /// 生成JYC文件
        /// </summary>
        ExceedRange,
        /// <summary>
        /// Every member from InvalidAxisAdaptor to EventOnReceiveOfDriverNotSet takes the previous
        /// value plus one. The run starts at unchecked((int)0x80000100) - 10, that is -2147483392 -
        /// 10 = -2147483402, so BufferIsNull is -2147483401. Adding, removing or reordering a
        /// member shifts every later value, and with it the ErrorCode stored by the enum-based
        /// JYDriverException constructors. New members therefore go at the end, before UnKnown.
        /// UnKnown is pinned to -1, outside the negative run, so it never equals a listed code.
        /// </summary>
        RightPathNoFound,
        //比较器相关的 错误码
        CPsClonTypeisWrong,
        /// <summary>
        /// The comparator codes continue the same run without explicit values. A code logged as an
        /// integer maps back to its name only through this exact order.
        /// </summary>
        CpsSpaceZero,
        CpsSpaceNegative,
        CpsTArrayIsNull,
        CpsTRangeInvalid,/// 比较器 数据区错误 当StartT 》 EndT
        /// <summary>
        /// JYDLL 未设置 OnReceive 事件
        /// </summary>
        EventOnReceiveOfDriverNotSet,
        /// <summary>
        /// 未知错误
        /// </summary>
        UnKnown = -1,
        Successful = 0, // the native calls' success status
        InitializeFailed = -10000,
        TimeOut = -10001,
        ErrorParam = -10002,
        IncorrectCallOrder = -10003,
        CannotCall = -10004,
        UserBufferError = -10005,
        BufferOverflow = -10006,
        BufferDownflow = -10007,
        HardwareResourceReserved = -10008,
        /// <summary>
        /// Some members are lowercase, such as aiIsStart and adlinkErr, and a rename would break
        /// callers that use them by name.
        /// </summary>
        aiIsStart = -10009,
        RangeError = -10010,
        terminalCfgError = -10011,
        AddChnIdError = -10012,
        AddChnIdsError = -10013,
        IncorrectModeChoose = -10014,
        RawDataLenError = -10015,
        ErrorSamplesperChannel = -10016,
        UserBufferLenError = -10017,
        adlinkErr = -10018,
        ConfigDoubleBufferError = -10019,
        samplesPerChannelError = -10020,
        SampleOver = -10021,
        AOIncorrectCallOrder = -10022,
        AOIsStart = -10023,
        ErrorSampleToUpdate = -10024,
        AOUserBufferError = -10025,
        IncorrectWriteCallOrder = -10026,
        IncorrectWriteUseBuff = -10027,
        CountChanlIdError = -10028,
        CINotStart = -10029,
        CannotCallReadMeasure = -10030,
        ExternalClockRateError = -10031,
        DIOConfigError = -10032,
        CONotStart = -10033,
        LineNumError = -10034,
        DIBitLenError = -10035,
        DOLineNumError = -10036,
        /// <summary>
        /// NoError is -10037 and not 0, so a check for success has to compare against this member
        /// and not against zero.
        /// </summary>
        NoError = -10037,
        ConfigContAcqError = -10038,
        InterError = -10039,
        CallError = -10040,
        SignalExportDestinationInvalid = -10041,
        InvalidParameter = -10042,
        InvalidUserDataBuffer = -10043,
        ReadPointInvalid = -10044,
        NoChannelAdded = -10045,
        WritePointInvalid = -10046,
        NotSupportOperationForCurrentDevice = -10047
    }
}
