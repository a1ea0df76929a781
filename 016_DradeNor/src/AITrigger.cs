/*
 * Gathers trigger configuration: type and mode choose how acquisition starts, and the nested
 * digital and analog objects hold per-type settings.
 */
using System;

namespace DradeNor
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
        public int TriggeredCount { get; internal set; }
        public double Delay { get; set; }

        internal AITrigger()
        {
            Type = AITriggerType.Immediate;
            Mode = AITriggerMode.Start;
            // Nested settings objects are created up front, so Digital and Analog are non-null by
            // default.
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
            PreTriggerSamples = 0;
            Delay = 0;
            ReTriggerCount = 0;
        }
    }
}
