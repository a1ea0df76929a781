/*
 * Rising or falling edge for DI digital triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum DIDigitalTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
