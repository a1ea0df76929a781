/*
 * Counter input modes; Single is listed first but holds 2.
 */
namespace VALDERIX
{
    public enum CIMode : int
    {
        Single = 2,
        Finite = 0,
        Continuous = 1,
    }
}
