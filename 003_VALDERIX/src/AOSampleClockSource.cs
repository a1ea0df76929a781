/*
 * Internal or external sample clock for AO, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum AOSampleClockSource : int
    {
        Internal = 0,
        External = 1,
    }
}
