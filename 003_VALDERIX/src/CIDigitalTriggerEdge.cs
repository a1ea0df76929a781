/*
 * Rising or falling edge for CI digital triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum CIDigitalTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
