namespace JYPXIe69852
{
    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        Record = 2,
        SingleSample = 3
    }

    public enum AIClockSource
    {
        Internal = 0,
        ExternalSampling = 1,
        PXIStarSampling = 2,
        External10MHzRef = 3,
        PXICLK10MHzRef = 4,
        PXIeCLK100MHzRef = 5
    }

    public enum AIClockEdge
    {
        Rising = 0,
        Falling = 1
    }

    /// <summary>
    /// The values go to the channel parameter call as they are.
    /// </summary>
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

    public enum AITriggerType
    {
        Immediate = 0,
        Software = 1,
        Digital = 2,
        Analog = 3
    }

    public enum AITriggerMode
    {
        StartPoint = 0,
        Reference = 1
    }

    public enum AIDigitalTriggerSource
    {
        TRGIN = 0,
        SSI = 1,
        PXIStar = 2,
        PXIeStar = 3
    }

    /// <summary>
    /// Rising must stay 0: the trigger setup compares the edge against (int)Rising.
    /// </summary>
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

    /// <summary>
    /// The trigger setup takes 0 as the rising condition.
    /// </summary>
    public enum AIAnalogTriggerCondition
    {
        RisingEdge = 0,
        FallingEdge = 1
    }

    public enum RecordMode
    {
        Finite = 0,
        Infinite = 1
    }

    public enum SyncTopology
    {
        Independent = 0,
        Master = 1,
        Slave = 2
    }

    /// <summary>
    /// The value is the signal line handed to the route and disconnect calls.
    /// </summary>
    public enum SyncTriggerRouting
    {
        NONE = 0,
        TRG_IN_OUT = 1
    }

    public enum SyncRole
    {
        Master = 0,
        Slave = 1
    }

    internal enum AD_CHANNEL_PARAM
    {
        AI_COUPLING = 0,
        AI_IMPEDANCE = 1
    }
}
