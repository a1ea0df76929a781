namespace SOLLEREL
{
    /// <summary>
    /// 热电偶连接状态。
    /// </summary>
    public enum ThermocoupleConnectionStatus
    {
        /// <summary>
        /// 正常状态。
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 开路。
        /// </summary>
        OpenCircuit = 1,

        /// <summary>
        /// 短路。
        /// </summary>
        ShortCircuit = 2
    }
}
