namespace MELMETO
{
    /// <summary>
    /// Represents the configuration of one AI channel.
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// Gets the zero-based index of the AI channel.
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary>
        /// Gets or sets the lowest voltage value of the voltage range of the AI channel.
        /// </summary>
        public double RangeLow { get; set; }

        /// <summary>
        /// Gets or sets the highest voltage value of the voltage range of the AI channel.
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// Gets or sets the coupling of the AI channel.
        /// </summary>
        public AICoupling Coupling { get; set; }

        /// <summary>
        /// Gets or sets the impedance of the AI channel.
        /// </summary>
        public AIImpedance Impedance { get; set; }

        #region Private API

        /// <summary>
        /// Only the driver creates channels, so ChannelID stays fixed while range, coupling and
        /// impedance can be changed by the caller; impedance defaults to 50 ohm when not given.
        /// </summary>
        internal AIChannel(int channelID, double rangeLow, double rangeHi, AICoupling coupling, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            ChannelID = channelID;
            RangeLow = rangeLow;
            RangeHigh = rangeHi;
            Coupling = coupling;
            Impedance = impedance;
        }

        #endregion
    }
}
