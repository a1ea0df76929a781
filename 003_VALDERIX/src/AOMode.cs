/*
 * AO output modes; the values are not in declaration order, with Single at 3.
 */
namespace VALDERIX
{
    public enum AOMode : int
    {
        Single = 3,
        Finite = 0,
        ContinuousNoWrapping = 2,
        ContinuousWrapping = 1,
    }
}
