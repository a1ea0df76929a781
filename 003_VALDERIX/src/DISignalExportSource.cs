namespace VALDERIX
{
    /// <summary>
    /// Digital input task signal export source.
    /// </summary>
    public enum DISignalExportSource
    {
        //
        // 摘要:
        //     Specifies the event that occurs when digital input hardware detects the start
        //     trigger.
        StartTrig = 26,
        //
        // 摘要:
        //     Specifies the event that occurs when the digital input hardware detects the reference
        //     trigger.
        ReferenceTrig = 27,
        //
        // 摘要:
        //     Specifies the event occurs when the DI sample clock pulses.
        SampleClock = 36,
    }
}
