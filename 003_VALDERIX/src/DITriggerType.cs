namespace VALDERIX
{
    /// <summary>
    /// The trigger type of digital input task.
    /// </summary>
    public enum DITriggerType
    {
        //
        // 摘要:
        //     No trigger configuration.
        Immediate = 0,
        // 摘要:
        //     Triggering that refers to signals of digital TTL level.
        Digital = 1,
        // 摘要:
        //     You use this option to manually trigger the acquisition in software.
        Soft = 3,
    }
}
