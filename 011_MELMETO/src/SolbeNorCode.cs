namespace MELMETO
{
    /// <summary>
    /// 错误码定义
    /// </summary>
    public static class SolbeNorCode
    {
        /// <summary>
        /// 函数执行成功
        /// </summary>
        public static int Success = 0;
        /// <summary>
        /// 操作发生超时
        /// </summary>
        public static int TimeOut = -10001;
        /// <summary>
        /// 函数执行参数 错误
        /// </summary>
        public static int ErrorParam = -10002;
        /// <summary>
        /// 函数执行发生异常
        /// </summary>
        public static int IncorrectCallOrder = -10003;
        /// <summary>
        /// 正在运行的任务不能执行此函数
        /// </summary>
        public static int CannotCall = -10004;
        /// <summary>
        /// 用户缓冲区错误
        /// </summary>
        public static int UserBufferError = -10005;
        /// <summary>
        /// 缓冲区溢出错误
        /// </summary>
        public static int BufferOverflow = -10006;
        /// <summary>
        /// 缓冲区下溢出错误
        /// </summary>
        public static int BufferDownflow = -10007;
        /// <summary>
        /// 硬件资源已被预留
        /// </summary>
        public static int HardwareResourceReserved = -10008;
        /// <summary>
        /// 缓冲区设置失败
        /// </summary>
        public static int BufferSetupFailed = -10009;
    }

}
