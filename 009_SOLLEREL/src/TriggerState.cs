namespace SOLLEREL
{
    /// <summary>
    /// AI的Arm触发方式。
    /// </summary>
    public enum AITriggerType
    {
        /// <summary>
        /// 立即触发，即不需要触发。
        /// </summary>
        Immediately = 0,

        /// <summary>
        /// 数字边沿触发。
        /// </summary>
        Digital = 1,

        /// <summary>
        /// 软件触发，即在AI调用Arm方法后AI即开始工作。
        /// </summary>
        Soft = 2,
    }

    /// <summary>
    /// AI的Arm触发设置。
    /// </summary>
    public enum AITriggerMode
    {
        /// <summary>
        /// 启动触发，即AI开始触发。
        /// </summary>
        Start = 0,

        /// <summary>
        /// 参考触发，即AI停止触发。
        /// </summary>
        Reference = 1
    }
}
