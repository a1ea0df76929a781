namespace SOLLEREL
{
    /// <summary>
    /// Represents the Power Line Rejection settings
    /// </summary>
    public class PowerLineRejection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal PowerLineRejection()
        {
            // A new setting starts at 50 Hz until the caller sets Frequency.
            this.Frequency = PowerLineFrequency._50Hz;
        }

        /// <summary>
        /// Gets and sets the value of power line frequency.
        /// </summary>
        public PowerLineFrequency Frequency { get; set; }
    }
}
