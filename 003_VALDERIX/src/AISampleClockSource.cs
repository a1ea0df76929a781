/*
 * Internal or external sample clock for AI, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum AISampleClockSource : int
    {
        Internal = 0,
        External = 1,
    }
}
