/*
 * Settings types and enums for analog input: a channel's range, coupling, terminal and IEPE flag,
 * a trigger with analog and digital sub-settings, and a buffer length. They only hold values and
 * check none of them. Each enum counts up from 0 in the order declared, so a cast to int gives 0,
 * 1, 2 and so on.
 */
namespace OBNORIA
{
    /// <summary>
    /// One analog input channel of an OBNORIAAITask.
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// ChannelID has no setter, so a channel's ID is fixed when it is made; range, coupling,
        /// terminal and IEPE can still be changed afterwards.
        /// </summary>
        public int ChannelID { get; }
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public Coupling Coupling { get; set; }
        public AITerminal Terminal { get; set; }
        public bool EnableIEPE { get; set; }

        /// <summary>
        /// Each argument is stored as given: a rangeLow above rangeHigh, or any channel ID, is
        /// accepted here.
        /// </summary>
        public AIChannel(int channelID, double rangeLow, double rangeHigh, Coupling coupling, AITerminal terminal, bool enableIEPE)
        {
            this.ChannelID = channelID;
            this.RangeLow = rangeLow;
            this.RangeHigh = rangeHigh;
            this.Coupling = coupling;
            this.Terminal = terminal;
            this.EnableIEPE = enableIEPE;
        }
    }

    /// <summary>
    /// Trigger settings; both sub-settings always exist, so Type can be switched without new objects.
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }
        /// <summary>
        /// Mode picks the trigger's role: Start 0, Reference 1 or Pause 2.
        /// </summary>
        public AITriggerMode Mode { get; set; }
        /// <summary>
        /// 0 means no retrigger, -1 retrigger without end.
        /// </summary>
        public int ReTriggerCount { get; set; }
        /// <summary>
        /// Delay, ReTriggerCount and PreTriggerSamples are not set in the constructor, so they
        /// start at 0.
        /// </summary>
        public int Delay { get; set; }
        public uint PreTriggerSamples { get; set; }
        /// <summary>
        /// Analog and Digital have public setters, so a caller can replace them, null included; the
        /// constructor fills both.
        /// </summary>
        public AIAnalogTrigger Analog { get; set; }
        public AIDigitalTrigger Digital { get; set; }

        public AITrigger()
        {
            this.Type = AITriggerType.None;
            this.Mode = AITriggerMode.Start;
            this.Analog = new AIAnalogTrigger();
            this.Digital = new AIDigitalTrigger();
        }
    }

    public sealed class AIAnalogTrigger
    {
        /// <summary>
        /// Source names one of four channels, CH0 to CH3, which cast to 0 through 3.
        /// </summary>
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        /// <summary>
        /// Trigger level in volts.
        /// </summary>
        public double Threshold { get; set; }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }
    }

    /// <summary>
    /// A half's sample count is the length times the rate: the default 0.2 s at 128000 Sa/s gives
    /// 0.2 × 128000 = 25600 samples per channel.
    /// </summary>
    public sealed class AIAdvanced
    {
        /// <summary>
        /// Length of one double-buffer half in seconds of samples.
        /// </summary>
        public double BufferLengthInSecond { get; set; } = 0.2;
    }

    /// <summary>
    /// Finite is 0, Continuous 1 and Undefined 2.
    /// </summary>
    public enum AIMode
    {
        Finite = 0,
        Continuous,
        /// <summary>
        /// No buffered acquisition: used by the single-point reads.
        /// </summary>
        Undefined,
    }

    public enum AIClockSource
    {
        Internal = 0,
        External,
    }

    public enum AIClockEdge
    {
        Rising = 0,
        Falling,
    }

    /// <summary>
    /// AC is 0 and DC is 1 in this enum.
    /// </summary>
    public enum Coupling
    {
        AC = 0,
        DC,
    }

    public enum AITerminal
    {
        Differential = 0,
        Pseudodifferential,
    }

    /// <summary>
    /// None is 0, Analog 1 and Digital 2.
    /// </summary>
    public enum AITriggerType
    {
        None = 0,
        Analog,
        Digital,
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference,
        Pause,
    }

    public enum AIAnalogTriggerSource
    {
        CH0 = 0,
        CH1,
        CH2,
        CH3,
    }

    public enum AIAnalogTriggerCondition
    {
        AboveLevel = 0,
        BelowLevel,
    }

    public enum AIDigitalTriggerSource
    {
        /// <summary>
        /// DI0 is the only source, so a digital trigger can come from one input only.
        /// </summary>
        DI0 = 0,
    }

    /// <summary>
    /// Edges and levels share one enum: Rising 0, Falling 1, High 2, Low 3.
    /// </summary>
    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling,
        High,
        Low,
    }
}
