/*
 * Rising or falling edge for CO digital triggers, stored as 0 and 1.
 */
namespace VALDERIX
{
    public enum CODigitalTriggerEdge : int
    {
        Rising = 0,
        Falling = 1,
    }
}
