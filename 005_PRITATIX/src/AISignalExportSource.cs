/*
 * Analog input signals that can be exported, with their numeric codes.
 */
namespace PRITATIX
{
    public enum AISignalExportSource
    {
        #region "内部输入信号"
        StartTrig = 11,
        ReferenceTrig = 12,
        SampleClock = 59
        #endregion
    }
}
