/*
 * Counting direction: Up is 0, Down is 1, External is 2.
 */
namespace VALDERIX
{
    public enum CountDirection : int
    {
        Up = 0,
        Down = 1,
        External = 2,
    }
}
