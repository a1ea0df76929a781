namespace ZALLENOR
{
    /// <summary>
    /// Initiate input and output Edge Count of a Digital Signal .
    /// </summary>
    public class EdgeCountingOutEvent
    {
        /// <summary>
        /// The idle state starts low and the threshold at uint.MaxValue, the largest count.
        /// Terminal is left at the enum's zero value.
        /// </summary>
        internal EdgeCountingOutEvent()
        {
            IdleState = EdgeCntOunEvtIdleState.LowLevel;
            Threshold = uint.MaxValue;
        }
        /// <summary>
        /// Specifies the initial idle state of the Counter signal represented 
        /// by this channel.
        /// </summary>
        public EdgeCntOunEvtIdleState IdleState { get; set; }
        /// <summary>
        /// Specifies the count threshold.
        /// </summary>
        public uint Threshold { get; set; }
        /// <summary>
        /// Specifies the input/output terminal of the edge countering event
        /// </summary>
        public IOTerminal Terminal { get; set; }
    }
}
