/*
 * Groups the analog input trigger settings: the kind and mode of trigger, a digital and an analog
 * sub-setting, and the retrigger, pretrigger and delay values. TriggeredCount is readable by
 * callers but settable only inside the assembly.
 */
namespace JYPCIe69814
{
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }
        public AITriggerMode Mode { get; set; }
        public AIDigitalTrigger Digital { get; set; }
        public AIAnalogTrigger Analog { get; set; }
        public int ReTriggerCount { get; set; }
        public uint PreTriggerSamples { get; set; }
        /// <summary>
        /// Callers can read this count, but only code in this assembly can set it.
        /// </summary>
        public int TriggeredCount { get; internal set; }
        public double Delay { get; set; }

        internal AITrigger()
        {
            Type = AITriggerType.Immediate;
            Mode = AITriggerMode.AboutTriggerPoint;
            // Both sub-settings are created here, so Digital and Analog are non-null right after
            // construction whichever Type is chosen; ReTriggerCount, PreTriggerSamples and Delay
            // keep their default of 0.
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }
        public double Threshold { get; set; }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        public double Level { get; set; }
    }
}
