namespace ZALLENOR
{
    /// <summary>
    /// CO timebase configuration.
    /// </summary>
    public sealed class COTimebase
    {
        internal COTimebase()
        {
            // Start sends this source to the hardware, but the task converts pulses to ticks at
            // 200 MHz whatever it holds.
            Source = COTimebaseSource.Internal200MHz;
        }
        /// <summary>
        /// Specifies the source terminal of the signal to use as the Timebase.
        /// </summary>
        public COTimebaseSource Source { get; set; }
    }
}
