/*
 * Window condition for analog triggers: Entering is 0, Leaving is 1.
 */
namespace VALDERIX
{
    public enum AIAnalogWindowCondition : int
    {
        Entering = 0,
        Leaving = 1,
    }
}
