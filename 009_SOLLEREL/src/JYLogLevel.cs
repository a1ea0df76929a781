namespace SOLLEREL
{
    /// <summary>
    /// JY6302日志等级。
    /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// 调试。
        /// </summary>
        DEBUG,

        /// <summary>
        /// 提示。
        /// </summary>
        INFO,

        /// <summary>
        /// 警告。
        /// </summary>
        WARN,

        /// <summary>
        /// 错误。
        /// </summary>
        ERROR,

        /// <summary>
        /// 严重。
        /// </summary>
        FATAL,
    }
}
