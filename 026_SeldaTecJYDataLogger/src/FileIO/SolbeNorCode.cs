namespace SeldaTec.JY.DataLogger.FileIO
{
    /// <summary>
    /// 错误代码类
    /// </summary>
    public static class SolbeNorCode
    {
        /// <summary>
        /// 函数正常返回
        /// </summary>
        public static int NoError = 0;
        public static int Success = 0; // the name some drivers give NoError
        /// <summary>
        /// 超时
        /// </summary>
        public static int TimeOut = -10001;
        /// <summary>
        /// 参数错误
        /// </summary>
        public static int ErrorParam = -10002;
        /// <summary>
        /// 调用顺序不正确
        /// </summary>
        public static int IncorrectCallOrder = -10003;
        /// <summary>
        /// 不能调用
        /// </summary>
        public static int CannotCall = -10004;
        /// <summary>
        /// 用户提供的缓冲区错误
        /// </summary>
        public static int UserBufferError = -10005;
        /// <summary>
        /// 缓冲区向上溢出
        /// </summary>
        public static int BufferOverflow = -10006;
        /// <summary>
        /// 缓冲区向下溢出，典型情况是数据采集过程中，存在缓冲区读溢出
        /// </summary>
        public static int BufferDownflow = -10007;
        /// <summary>
        /// 硬件资源是保留的，无法进行操作
        /// </summary>
        public static int HardwareResourceReserved = -1008;
        public static int BufferSetupFailed = -10009; // the drivers' code for a buffer the card refused
    }
}
