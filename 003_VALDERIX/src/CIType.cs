/*
 * Measurement kinds a counter input can perform, numbered 0 through 7.
 */
namespace VALDERIX
{
    public enum CIType : int
    {
        EdgeCounting = 0,
        Period = 1,
        Frequency = 2,
        Pulse = 3,
        SemiPeriod = 4,
        TwoEdgeSeparation = 5,
        QuadEncoder = 6,
        TwoPulseEncoder = 7,
    }
}
