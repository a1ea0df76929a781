namespace ZALLENOR
{
    /// <summary>
    /// Represents the sample clock of DO. 
    /// You can use <see cref="ZALLENOR.DOSampleClockSource"/> to get or set the sample clock source 
    /// and use <see cref="ZALLENOR.DOExternalSampleClock"/> to get or set more configuration when the source <see cref="ZALLENOR.DOSampleClock.Source"/> of DO sample clock is set to external.
    /// </summary>
    public class DOSampleClock
    {
        /// <summary>
        /// Gets or sets the sample clock source of DO.
        /// <para>Internal: the internal sample clock</para>
        /// <para>External: the external sample clock</para>
        /// </summary>
        public DOSampleClockSource Source { get; set; }
        /// <summary>
        /// Gets or sets the property of external sample clock.
        /// </summary>
        public DOExternalSampleClock External { get; set; }

        /// <summary>
        /// The default source is the internal clock. External is created anyway, so its settings
        /// can be filled in before Source is switched.
        /// </summary>
        internal DOSampleClock()
        {
            Source = DOSampleClockSource.Internal;
            External = new DOExternalSampleClock();
        }
    }

    /// <summary>
    /// Represents the property of DO external sample clock.
    /// You can use <see cref="ZALLENOR.ClockTerminal"/> to get or set the source terminal of sample clock 
    /// and use <see cref="ZALLENOR.DOExternalSampleClock.ExpectedRate"/> to get or set the expected frequency of sample clock.
    /// </summary>
    public class DOExternalSampleClock
    {
        /// <summary>
        /// Gets or sets the <see cref="ClockTerminal"/> to receive clock signal for DO sample clock.
        /// <para>ECLK: internal clock of ECLK</para>
        /// <para>PXI_Trig0-PXI_Trig7: PXI_Trig0-7 terminal</para>
        /// </summary>
        public ClockTerminal Terminal { get; set; }
        /// <summary>
        /// Gets or sets the expected DO sample frequency.
        /// </summary>
        public double ExpectedRate { get; set; }
        /// <summary>
        /// The defaults are the ECLK terminal and an expected rate of 10000. ExpectedRate has no
        /// range check here, so zero or negative values are accepted.
        /// </summary>
        internal DOExternalSampleClock()
        {
            Terminal = ClockTerminal.ECLK;
            ExpectedRate = 10000;
        }
    }
}
