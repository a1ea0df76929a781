namespace VALDERIX
{
    /// <summary>
    /// The output state for counter output tasks when the count is idle.
    /// </summary>
    public enum EdgeCntOunEvtIdleState
    {
        /// <summary>
        /// The line is held low while the count is idle.
        /// </summary>
        LowLevel = 0, 
        HighLevel = 1, 
    }
}
