namespace VALDERIX
{
    /// <summary>
    /// The trigger mode of digital input task.
    /// </summary>
    public enum DITriggerMode
    {
        /// <summary>
        /// You configure a triggered acquisition by calling JYDI.ConfigureStartTrigger.
        /// </summary>
        Start,
        /// <summary>
        /// You configure a pretriggered acquisition by calling ConfigureReferenceTrigger
        /// because pretriggering always requires a reference trigger to stop the acquisition.
        /// </summary>
        Reference,
    }
}
