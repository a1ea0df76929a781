/*
 * Three analog trigger comparison kinds, each pinned to an explicit int value.
 */
namespace VALDERIX
{
    public enum AIAnalogTriggerComparator : int
    {
        Edge = 0,
        Hysteresis = 1,
        Window = 2,
    }
}
