/*
 * Counter output modes, numbered like AOMode with Single at 3.
 */
namespace VALDERIX
{
    public enum COMode : int
    {
        Single = 3,
        Finite = 0,
        ContinuousNoWrapping = 2,
        ContinuousWrapping = 1,
    }
}
