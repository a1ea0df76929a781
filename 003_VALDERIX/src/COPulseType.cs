/*
 * Ways a counter output pulse can be specified, numbered 0 to 2.
 */
namespace VALDERIX
{
    public enum COPulseType : int
    {
        DutyCycleFrequency = 0,
        HighLowTime = 1,
        HighLowTick = 2,
    }
}
