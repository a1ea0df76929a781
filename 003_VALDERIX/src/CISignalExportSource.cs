/*
 * CI signals that can be exported: StartTrig is 0, SampleClock is 1.
 */
namespace VALDERIX
{
    public enum CISignalExportSource : int
    {
        StartTrig = 0,
        SampleClock = 1,
    }
}
