namespace ZALLENOR
{
    /// <summary>
    /// TwoPulseEncoder configuration
    /// </summary>
    public sealed class TwoPulseEncoder
    {
        /// <summary>
        /// Defaults: the count starts at 0 and both inputs use the Default terminal.
        /// </summary>
        internal TwoPulseEncoder(uint channelID)
        {
            InitialCount = 0;
            AInputTerminal = InputTerminal.Default;
            BInputTerminal = InputTerminal.Default;
        }
        /// <summary>
        /// Specifies an initial value to load on the counter when it counts the pulse.
        /// </summary>
        public int InitialCount { get; set; }
        /// <summary>
        /// Specifies the input terminal for the A channel of the encoder.
        /// </summary>
        public InputTerminal AInputTerminal { get; set; }
        /// <summary>
        /// Specifies the input terminal for the B channel of the encoder.
        /// </summary>
        public InputTerminal BInputTerminal { get; set; }
    }
}
