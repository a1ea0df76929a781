namespace SOLLEREL
{
    /// <summary>
    /// AI采样时钟源。
    /// </summary>
    public enum AISampleClockSource
    {
        /// <summary>
        /// 内部时钟。
        /// </summary>
        Internal = 0,

        /// <summary>
        /// 外部时钟。
        /// </summary>
        External = 1,
    }
}
