namespace VALDERIX
{
    /// <summary>
    /// Whether the trigger detection circuit is looking for a low level or a high
    /// level.
    /// </summary>
    public enum LevelPolarity
    {
        LowLevel = 0,
        HighLevel = 1, 
        /// <summary>
        /// None is 2, placed after the two real levels.
        /// </summary>
        None = 2
    }
}
