/*
 * Whether an AI trigger acts as Start (0) or Reference (1).
 */
namespace VALDERIX
{
    public enum AITriggerMode : int
    {
        Start = 0,
        Reference = 1,
    }
}
