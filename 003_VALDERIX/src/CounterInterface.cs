/*
 * Internal list of counter connection points, from Source at 0 to Out at 4.
 */
namespace VALDERIX
{
    internal enum CounterInterface : int
    {
        Source = 0,
        Gate = 1,
        Aux = 2,
        SampleClock = 3,
        Out = 4,
    }
}
