namespace VALDERIX
{
    /// <summary>
    /// The digital trigger edge for digital output task.
    /// </summary>
    public enum DODigitalTriggerEdge
    {
        /// <summary>
        /// Rising edge.
        /// </summary>
        Rising = 0,
        /// <summary>
        /// Falling edge.
        /// </summary>
        Falling = 1
    }
}
