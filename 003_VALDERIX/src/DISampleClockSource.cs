namespace VALDERIX
{
    /// <summary>
    /// The sample clock source for digital input sampling.
    /// </summary>
    public enum DISampleClockSource
    {
        // 摘要:
        //     Specifies the board's internal sample clock generator.
        Internal = 0,
        // 摘要:
        //     Specifies an external source as the DI sample clock.
        External = 1
    }
}
