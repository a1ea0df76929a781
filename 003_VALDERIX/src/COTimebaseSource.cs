/*
 * Timebase choices for CO, numbered the same as CITimebaseSource.
 */
namespace VALDERIX
{
	public enum COTimebaseSource : int
	{
		Internal100MHz = 0,
		Internal5MHz = 1,
		Internal100kHz = 2,
		External = 3,
	}
}
