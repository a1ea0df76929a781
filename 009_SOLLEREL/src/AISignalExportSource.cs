/*
 * Names the AI signals that can be exported, each with a fixed code.
 */
namespace SOLLEREL
{
    public enum AISignalExportSource
    {
        StartTrig = 25,

        ReferenceTrig = 27,

        SampleClock = 1,
    }
}
