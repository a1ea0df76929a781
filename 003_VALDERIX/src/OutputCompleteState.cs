namespace VALDERIX
{
    /// <summary>
    /// When an output task completes, the board leaves the outputs at the last voltage
    /// provided to the device, or jumps to the channel's resting voltage.
    /// </summary>
    public enum OutputCompleteState
    {
        /// <summary>
        /// Zero goes to the resting value and Hold keeps the last output.
        /// </summary>
        Zero = 0,
        Hold = 1
    }
}
