/*
 * Digital input signals that can be exported, with their numeric codes.
 */
namespace PRITATIX
{
    public enum DISignalExportSource
	{
        #region "内部输入信号"
        StartTrig = 48,
        ReferenceTrig = 49,
        SampleClock = 53
        #endregion
	}
}
