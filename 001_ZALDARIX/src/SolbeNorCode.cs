namespace ZALDARIX
{
    /// <summary>
    /// 错误码相关
    /// </summary>
    public static class SolbeNorCode
    {
        #region 函数操作错误码
        /// <summary>
        /// 正确完成函数操作
        /// </summary>
        public static int Success = 0;

        /// <summary>
        /// 函数操作超时返回
        /// </summary>
        public static int TimeOut = -10001;

        /// <summary>
        /// 函数操作参数错误
        /// </summary>
        public static int ErrorParam = -10002;

        /// <summary>
        /// 调用函数顺序错误
        /// </summary>
        public static int IncorrectCallOrder = -10003;

        /// <summary>
        /// 无法完成当前的函数调用
        /// </summary>
        public static int CannotCall = -10004;

        /// <summary>
        /// 用户提供的缓冲区大小错误(AI:BufferSetting|AO:AsyncSetBuffer)
        /// </summary>
        public static int UserBufferError = -10005;


        /// <summary>
        /// 缓冲区溢出导致数据丢失
        /// </summary>
        public static int BufferOverflow = -10006;

        /// <summary>
        /// 缓冲区下溢导致数据缺失
        /// </summary>
        public static int BufferDownflow = -10007;

        /// <summary>
        /// 驱动接收到调用硬件资源的命令，但资源已经被占用
        /// </summary>
        public static int HardwareResourceReserved = -10008;

        /// <summary>
        /// 在AI/AO执行过程中无法配置缓冲区
        /// </summary>
        public static int BufferSetupFailed = -10009;

        #endregion
    }
}
