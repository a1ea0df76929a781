/*
 * Integer codes for the analog-input settings: acquisition mode, sample clock and edge, input
 * impedance, filter, voltage range, trigger, recording and multi-card sync, with each member given
 * its number explicitly.
 */
namespace JYPCIe69814
{
    /// <summary>
    /// Normal is the frame mode the program selects.
    /// </summary>
    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        Record = 2,
        Normal = 3
    }

    public enum AIClockSource
    {
        Internal = 0,
        ExternalSampling = 1
    }

    public enum AIClockEdge
    {
        Rising = 0,
        Falling = 1
    }

    /// <summary>
    /// The values go to the channel parameter call as they are.
    /// </summary>
    public enum AIImpedance
    {
        Impedance50 = 0,
        ImpedanceHigh = 1
    }

    public enum AIFilter
    {
        None = 0
    }

    /// <summary>
    /// Range codes handed to the channel configuration call.
    /// </summary>
    public enum VendorRange
    {
        /// <summary>
        /// Codes start at 1, so default(VendorRange), which is 0, names no member.
        /// </summary>
        Src_0To10_V = 1,
        Src_0To5_V = 2,
        Src_0To1_V = 3,
        Src_0To0_5_V = 4,
        Src_0To0_1_V = 5
    }

    public enum AITriggerType
    {
        Immediate = 0,
        Software = 1,
        Digital = 2,
        Analog = 3
    }

    public enum AITriggerMode
    {
        AboutTriggerPoint = 0,
        Reference = 1
    }

    public enum AIDigitalTriggerSource
    {
        TRG = 0,
        SSI = 1
    }

    public enum AIDigitalTriggerEdge
    {
        Trigger_RisingEdge = 0,
        Trigger_FallingEdge = 1
    }

    public enum AIAnalogTriggerSource
    {
        /// <summary>
        /// One trigger source per input channel, with CH0 to CH3 as 0 to 3.
        /// </summary>
        CH0 = 0,
        CH1 = 1,
        CH2 = 2,
        CH3 = 3
    }

    public enum AIAnalogTriggerCondition
    {
        RisingEdgeSlope = 0,
        FallingEdgeSlope = 1
    }

    public enum RecordMode
    {
        /// <summary>
        /// Finite is what the AIRecord constructor sets, with a Length of 1 second.
        /// </summary>
        Finite = 0,
        Infinite = 1
    }

    public enum SyncTopology
    {
        /// <summary>
        /// Independent is the AISync default, paired with NONE routing.
        /// </summary>
        Independent = 0,
        Master = 1,
        Slave = 2
    }

    public enum SyncTriggerRouting
    {
        NONE = 0,
        TRG_IN_OUT = 1
    }
}
