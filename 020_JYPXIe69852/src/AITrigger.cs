/*
 * Trigger settings for an acquisition task: type, start-point or reference mode, digital and
 * analog sub-settings, retrigger count and frequency, pre-trigger sample count and delay. A new
 * object is an immediate start-point trigger with both sub-setting objects already created and
 * every numeric field at zero.
 */
namespace JYPXIe69852
{
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }
        public AITriggerMode Mode { get; set; }
        public AIDigitalTrigger Digital { get; set; }
        public AIAnalogTrigger Analog { get; set; }
        public int ReTriggerCount { get; set; }
        public int ReTriggerFrequency { get; set; }
        public uint PreTriggerSamples { get; set; }
        public double Delay { get; set; }

        internal AITrigger()
        {
            Type = AITriggerType.Immediate;
            Mode = AITriggerMode.StartPoint;
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        public double Level { get; set; }
    }
}
