/*
 * Rising or falling edge for AI digital triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum AIDigitalTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
