/*
 * Sample clock choices for CI, with Implicit at 0 ahead of Internal and External.
 */
namespace VALDERIX
{
    public enum CISampleClockSource : int
    {
        Implicit = 0,
        Internal = 1,
        External = 2,
    }
}
