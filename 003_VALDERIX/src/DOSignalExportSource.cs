namespace VALDERIX
{
    /// <summary>
    /// StartTrig is 29, the same value as DO_StartTrig in the trigger-source enums.
    /// </summary>
    public enum DOSignalExportSource
    {
        //
        // 摘要:
        //     Specifies the event that occurs when the digital output hardware detects the
        //     start trigger.
        StartTrig = 29,
        //
        // 摘要:
        //     Specifies the event that occurs when the DO sample clock pulses.
        SampleClock = 37,
    }
}
