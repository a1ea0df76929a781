/*
 * Rising or falling edge for AO digital triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum AODigitalTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
