/*
 * Rising or falling edge for analog triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum AIAnalogTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
