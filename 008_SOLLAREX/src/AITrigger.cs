/*
 * Holds the AI trigger settings for the card: type, mode, retrigger count, pre-trigger samples,
 * and a digital source and edge that start at PFI0 on a rising edge.
 */
namespace SOLLAREX
{
    /// <summary>
    /// 表示AI数字触发相关的属性
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        internal AIDigitalTrigger()
        {
            Source = AIDigitalTriggerSource.PFI0;
            Edge = AIDigitalTriggerEdge.Rising;
        }

        /// <summary>
        /// 获取和设置数字触发的来源，默认为PFI0
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        /// <summary>
        /// 获取和设置数字触发的边沿，默认为上升沿
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }
    }

    /// <summary>
    /// 表示AI触发相关的属性
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// Digital is get-only and built here, so it exists for the trigger's whole lifetime
        /// whatever Type is. ReTriggerCount is unsigned, so it cannot hold a negative value.
        /// </summary>
        internal AITrigger(AITriggerType type, AITriggerMode mode, uint reTriggerCount, uint preTriggerSamples)
        {
            Digital = new AIDigitalTrigger();
            Type = type;
            Mode = mode;
            ReTriggerCount = reTriggerCount;
            PreTriggerSamples = preTriggerSamples;
        }

        /// <summary>
        /// 获取和设置触发类型
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// 获取和设置触发模式
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// 获取数字触发的属性
        /// </summary>
        public AIDigitalTrigger Digital { get; }

        /// <summary>
        /// 获取和设置重新触发次数
        /// </summary>
        public uint ReTriggerCount { get; set; }

        /// <summary>
        /// 获取和设置预触发的数量
        /// </summary>
        public uint PreTriggerSamples { get; set; }
    }
}
