/*
 * Defines the public enumerations callers use to pick clock edge, acquisition mode, trigger
 * sources and conditions, input coupling, impedance and timebase source.
 */
namespace DradeNor
{
    public enum AIClockEdge
    {
        Rising = 0,
        Falling = 1
    }

    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        Record = 2
    }

    public enum AIDigitalTriggerSource
    {
        TRGIN = 0,
        SSI = 1
    }

    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1
    }

    public enum AIAnalogTriggerSource
    {
        CH0 = 0,
        CH1 = 1
    }

    public enum AIAnalogTriggerCondition
    {
        RisingEdge = 0,
        FallingEdge = 1
    }

    public enum AICoupling
    {
        DC = 0,
        AC = 1
    }

    public enum AIImpedance
    {
        Impedance50Ohm = 0,
        ImpedanceHigh = 1
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference = 1
    }

    public enum AITriggerType
    {
        Immediate = 0,
        Software = 1,
        Digital = 2,
        Analog = 3
    }

    /// <summary>
    /// Numbering differs from the internal BaseClkSrc: CLKIN is 1 here but 0 there, so a plain
    /// integer cast between the two picks a different member.
    /// </summary>
    public enum TimeBaseSource
    {
        Internal = 0,
        CLKIN = 1,
        SSI = 2,
        PLL_Ref_Ext = 3
    }
}
