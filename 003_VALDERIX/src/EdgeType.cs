namespace VALDERIX
{
    /// <summary>
    /// Specifies on which edge of the encoder A input signal to start
    /// counting.
    /// </summary>
    public enum EdgeType
    {
        /// <summary>
        /// Any counts on both the rising and the falling edge.
        /// </summary>
        Rising = 0, 
        Falling = 1, 
        Any = 2, 
    }
}
