namespace MELMETO
{
    /// <summary>
    /// Represents the sample clock of the AI task.
    /// </summary>
    public class AISampleClock
    {
        /// <summary>
        /// Gets or sets the sample clock source.
        /// </summary>
        public AISampleClockSource Source { get; set; }

        /// <summary>
        /// Gets the configuration of the external sample clock.
        /// </summary>
        public AIExternalSampleClock External { get; set; }

        #region Private API

        /// <summary>
        /// A new clock uses the internal PLL, but the external settings are created as well so a
        /// caller can switch Source without having to allocate them.
        /// </summary>
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }

        #endregion
    }

    /// <summary>
    /// Represents the external sample clock signal.
    /// </summary>
    public class AIExternalSampleClock
    {
        /// <summary>
        /// Gets or sets the terminal of the sample clock.
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// Gets or sets the expected rate of the external sample clock signal.
        /// </summary>
        public double ExpectedRate { get; set; }

        #region Private API

        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.CLK_IN;
            // Default expected rate of 2e7, i.e. 20 MHz; AISync.Commit passes this value to the
            // driver even when the source is internal.
            ExpectedRate = 2e7;
        }

        #endregion
    }
}
