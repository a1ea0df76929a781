namespace VALDERIX
{
    public class DOSampleClock
    {
        /// <summary>
        /// source of the sample clock.
        /// </summary>
        public DOSampleClockSource Source { get; set; }

        /// <summary>
        /// Configure this property with route terminal of external sample clock
        /// </summary>
        public DOExternalSampleClock External { get; set; }

        internal DOSampleClock()
        {
            // A new clock defaults to the internal source, so External is read only once Source is
            // switched.
            Source = DOSampleClockSource.Internal;
            // Created up front so callers can set External.Terminal without a null check.
            External = new DOExternalSampleClock();
        }
    }

    /// <summary>
    /// This property specifies the terminal of the external sample clock to use
    /// </summary>
    public class DOExternalSampleClock
    {
        /// <summary>
        /// terminal of the external sample clock to use
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// This property specifies the expected rate of clock source if sample clock is external clock signal,
        /// and the unit is Hz.
        /// </summary>
        public double ExpectedRate { get; set; }         

        internal DOExternalSampleClock()
        {
            // Defaults used when the external clock is chosen without further setup: terminal PFI0
            // and 10000 Hz.
            Terminal = ClockTerminal.PFI0;
            ExpectedRate = 10000;
        }
    }
}
