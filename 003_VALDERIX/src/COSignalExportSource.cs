/*
 * CO signals that can be exported: StartTrig is 0, Output is 1.
 */
namespace VALDERIX
{
    public enum COSignalExportSource : int
    {
        StartTrig = 0,
        Output = 1,
    }
}
