namespace VALDERIX
{
    /// <summary>
    /// The sample clock source for digital output generation.
    /// </summary>
    public enum DOSampleClockSource
    {
        /// <summary>
        /// Specifies the board's internal sample clock generator.
        /// </summary>
        Internal = 0,
        /// <summary>
        /// Specifies an external source as the DO sample clock.
        /// </summary>
        External = 1
    }
}
