namespace SOLLEREL
{
    /// <summary>
    /// 断线检测电流。
    /// </summary>
    public enum BurnoutCurrentValue
    {
        /// <summary>
        /// 0.5微安。
        /// </summary>
        _0p5uA = 1,

        /// <summary>
        /// 2微安。
        /// </summary>
        _2uA = 2,

        /// <summary>
        /// 4微安。
        /// </summary>
        _4uA = 3
    }
}
