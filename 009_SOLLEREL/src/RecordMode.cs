namespace SOLLEREL
{
    /// <summary>
    /// 记录模式。
    /// </summary>
    public enum RecordMode
    {
        /// <summary>
        /// 有限记录。
        /// </summary>
        Finite = 0,

        /// <summary>
        /// 无限记录。
        /// </summary>
        Infinite = 1,
    }
}
