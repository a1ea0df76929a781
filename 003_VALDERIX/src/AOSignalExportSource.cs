/*
 * AO export sources; 28 matches AO_StartTrig in the other trigger source enums.
 */
namespace VALDERIX
{
    public enum AOSignalExportSource : int
    {
        StartTrig = 28,
        SampleClock = 35,
    }
}
