namespace VALDERIX
{
    /// <summary>
    /// There is no value 2, so Soft is 3, which matches DITriggerType.
    /// </summary>
    public enum DOTriggerType
    {
        /// <summary>
        /// No trigger configuration.
        /// </summary>
        Immediate = 0,
        /// <summary>
        /// Triggering that refers to signals of digital TTL level.
        /// </summary>
        Digital = 1,
        /// <summary>
        /// You use this option to manually trigger the acquisition in software.
        /// </summary>
        Soft = 3,
    }
}
