namespace ZALLENOR
{
    /// <summary>
    /// Pause trigger configuration
    /// </summary>
    public sealed class PauseTrigger
    {
        internal PauseTrigger()
        {
            // Polarity starts at None. Terminal is left at the enum's zero value.
            ActivePolarity = LevelPolarity.None;
        }
        /// <summary>
        /// Specifies the active level polarity of the Pause Trigger.
        /// </summary>
        public LevelPolarity ActivePolarity { get; set; }
        /// <summary>
        /// Specifies the source terminal of the digital signal to use as 
        /// the Pause Trigger.
        /// </summary>
        public InputTerminal Terminal { get; set; }
    }
}
