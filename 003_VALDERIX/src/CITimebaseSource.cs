/*
 * Timebase choices for CI: three internal rates and an external source.
 */
namespace VALDERIX
{
    public enum CITimebaseSource : int
    {
        Internal100MHz = 0,
        Internal5MHz = 1,
        Internal100kHz = 2,        
        External = 3,
    }
}
