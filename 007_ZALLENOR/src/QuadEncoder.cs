namespace ZALLENOR
{
    /// <summary>
    /// Quad encoder configuration
    /// </summary>
    public sealed class QuadEncoder
    {
        /// <summary>
        /// Defaults: X1 encoding, no reload on the index pulse, initial count 0, and the Default
        /// terminal for A, B and Z.
        /// </summary>
        internal QuadEncoder(uint channelID)
        {
            ZReloadEnabled = false;
            EncodingType = QuadEncodingType.X1;
            InitialCount = 0;
            AInputTerminal = InputTerminal.Default;
            ZInputTerminal = InputTerminal.Default;
            BInputTerminal = InputTerminal.Default;
        }

        /// <summary>
        /// Specifies the encoding type to be used for counting.
        /// </summary>
        public QuadEncodingType EncodingType { get; set; }
        /// <summary>
        /// Specifies whether to reload the counter with the value 
        /// contained in QuadEncoder.InitialCount when an index
        /// pulse occurs.
        /// </summary>
        public bool ZReloadEnabled { get; set; }
        /// <summary>
        /// Specifies an initial value to load on the counter when it counts the encoder.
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
        /// <summary>
        /// Specifies the input terminal for the Z channel of the encoder.
        /// </summary>
        public InputTerminal ZInputTerminal { get; set; }
    }
}
