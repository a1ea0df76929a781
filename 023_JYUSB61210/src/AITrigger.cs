/*
 * Holds AI trigger settings as plain mutable objects. Each AITrigger owns an analog part and a
 * digital part, and its constructor creates both, so neither is null after construction. The gate
 * argument goes into the digital part, while the analog part starts at its defaults: source CH0,
 * condition Rising, level 0. No value is checked here.
 */
using VALDERIX;

namespace JYUSB61210
{
    /// <summary>
    /// AI触发配置：触发类型、方式、延时(微秒，开始触发)、预触发点数(参考触发)、重触发次数及模拟/数字触发参数
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }

        public AITriggerMode Mode { get; set; }

        public double Delay { get; set; }

        public int PreTriggerSamples { get; set; }

        public int ReTriggerCount { get; set; }

        public AIAnalogTrigger Analog { get; set; }

        public AIDigitalTrigger Digital { get; set; }

        public AITrigger(AITriggerType type, AITriggerGate gate, AITriggerMode mode, double delay, int preTriggerSamples, int reTriggerCount)
        {
            Type = type;
            Mode = mode;
            Delay = delay;
            PreTriggerSamples = preTriggerSamples;
            ReTriggerCount = reTriggerCount;
            // A fresh analog setting means changing the trigger type never leaves Analog null;
            // callers set Source, Condition and Level afterwards.
            Analog = new AIAnalogTrigger();
            Digital = new AIDigitalTrigger { Gate = gate };
        }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }

        public AIAnalogTriggerCondition Condition { get; set; }

        /// <summary>
        /// 触发电平(V)
        /// </summary>
        public double Level { get; set; }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }

        public AIDigitalTriggerEdge Edge { get; set; }

        /// <summary>
        /// 门控触发：None为不用门控，门控时Source须为ExtDigital
        /// </summary>
        public AITriggerGate Gate { get; set; }
    }

    public enum AITriggerGate
    {
        None,
        HighActive,
        LowActive
    }

    public enum AIAnalogTriggerCondition
    {
        Rising,
        Falling
    }

    public enum AIAnalogTriggerSource
    {
        CH0,
        CH1,
        CH2,
        CH3
    }

    public enum AIDigitalTriggerSource
    {
        /// <summary>
        /// As the only member, this is also the default Source of every new AIDigitalTrigger, which
        /// is the source gating requires.
        /// </summary>
        ExtDigital
    }
}
