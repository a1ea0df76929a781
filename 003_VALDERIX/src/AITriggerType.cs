/*
 * AI trigger types, including Analog at 2, which the CI and CO trigger types leave out.
 */
namespace VALDERIX
{
    public enum AITriggerType : int
    {
        Immediate = 0,
        Digital = 1,
        Analog = 2,
        Soft = 3,
    }
}
