/*
 * Output level a counter holds when idle; HighLevel is 1, LowLevel is 0.
 */
namespace VALDERIX
{
    public enum COIdleState : int
    {
        HighLevel = 1,
        LowLevel = 0,
    }
}
