namespace VALDERIX
{
    /// <summary>
    /// The mode of recording of the timer in measure mode.
    /// </summary>
    public enum RecordMode
    {
        /// <summary>
        /// The timer stops after recording a finite number of records.
        /// </summary>
        Finite = 0, 
        /// <summary>
        /// The timer will measure with no limit to the number of the records.
        /// </summary>
        Infinite = 1, 
    }
}
