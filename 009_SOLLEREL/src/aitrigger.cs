/*
 * Holds trigger settings for an acquisition: type, mode, retrigger count, pretrigger sample count
 * and a nested digital trigger with a source and an edge. The values are plain settable properties
 * with no checks. The defaults are immediate start triggering, zero retriggers, zero pretrigger
 * samples, source PFI0 and a rising edge.
 */
using System;

namespace SOLLEREL
{
    /// <summary>
    /// 表示AI数字触发相关的属性
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        internal AIDigitalTrigger(AIDigitalTriggerEdge edge = AIDigitalTriggerEdge.Rising)
        {
            this.Source = AIDigitalTriggerSource.PFI0;
            // The edge comes from the caller; AITrigger passes Rising.
            this.Edge = edge;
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
        internal AITrigger(AITriggerType type = AITriggerType.Immediately, AITriggerMode mode = AITriggerMode.Start, Int32 reTriggerCount=0, UInt32 preTriggerSamples = 0U)
        {
            // Digital has only a getter, so this instance lasts for the object's life and callers
            // change its Source and Edge in place.
            this.Digital = new AIDigitalTrigger(AIDigitalTriggerEdge.Rising);
            this.Type = type;
            this.Mode = mode;
            this.ReTriggerCount = reTriggerCount;
            this.PreTriggerSamples = preTriggerSamples;
        }

        /// <summary>
        /// 获取和设置触发类型，如立即触发和数字触发
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// 获取和设置触发模式，如开始触发和多次触发
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// 获取数字触发的属性
        /// </summary>
        public AIDigitalTrigger Digital { get; }

        /// <summary>
        /// 获取和设置重新触发次数
        /// </summary>
        public Int32 ReTriggerCount { get; set; }

        /// <summary>
        /// 获取和设置预触发的数量
        /// </summary>
        public UInt32 PreTriggerSamples { get; set; }
    }
}
