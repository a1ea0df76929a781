/*
 * Bandwidth choices for AI; the int values do not follow frequency order.
 */
namespace VALDERIX
{
    public enum AIBandWidth : int
    {
        _39KHz = 0,
        _15KHz = 1,
        _80KHz = 2,
    }
}
