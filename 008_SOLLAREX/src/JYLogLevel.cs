namespace SOLLAREX
{
    /// <summary>
    /// 日志等级
    /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// 详细模式
        /// </summary>
        DEBUG,
        /// <summary>
        /// 一般模式
        /// </summary>
        INFO,
        /// <summary>
        /// 警告
        /// </summary>
        WARN,
        /// <summary>
        /// 错误
        /// </summary>
        ERROR,
        /// <summary>
        /// 致命错误，将导致断电
        /// </summary>
        FATAL
    }

}
