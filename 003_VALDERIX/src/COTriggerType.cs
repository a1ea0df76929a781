/*
 * CO trigger types, with 2 unused as in CITriggerType.
 */
namespace VALDERIX
{
    public enum COTriggerType : int
    {
        Immediate = 0,
        Digital = 1,
        Soft = 3,
    }
}
