namespace SOLLEREL
{
    /// <summary>
    /// 电源线频率值。
    /// </summary>
    public enum PowerLineFrequency
    {
        /// <summary>
        /// 50Hz。
        /// </summary>
        _50Hz = 0,

        /// <summary>
        /// 60Hz。
        /// </summary>
        _60Hz = 1
    }
}
