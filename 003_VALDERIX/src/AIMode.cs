/*
 * AI acquisition modes; Single is declared first but holds 2, so go by the values, not the order.
 */
namespace VALDERIX
{
    public enum AIMode : int
    {
        Single = 2,
        Finite = 0,
        Continuous = 1,
        Record = 3,
    }
}
