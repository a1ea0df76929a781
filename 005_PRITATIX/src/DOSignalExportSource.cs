/*
 * Digital output signals that can be exported through DOSignalExport.
 */
namespace PRITATIX
{
    public enum DOSignalExportSource
	{
        #region "内部输入信号"
        StartTrig = 51,
        SampleClock = 54
        #endregion
	}
}
