namespace ZALLENOR
{
    /// <summary>
    /// CI Timebase configuration.
    /// </summary>
    public sealed class CITimebase
    {
        internal CITimebase()
        {
            // Defaults to the internal 200 MHz timebase.
            Source = CITimebaseSource.Internal200MHz;
        }
        /// <summary>
        /// Specifies the source terminal of the signal to use as the Timebase.
        /// </summary>
        public CITimebaseSource Source { get; set; }
    }
}
