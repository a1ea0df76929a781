/*
 * AI export sources; 24 and 25 match AI_StartTrig and AI_ReferenceTrig in the other trigger source
 * enums.
 */
namespace VALDERIX
{
    public enum AISignalExportSource : int
    {
        StartTrig = 24,
        ReferenceTrig = 25,
        SampleClock = 34,
    }
}
