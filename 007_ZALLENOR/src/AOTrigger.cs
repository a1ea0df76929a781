/*
 * Holds the analog-output start trigger choice, plus the digital source and edge used when that
 * choice is digital. A new trigger defaults to an immediate start, with the digital part preset to
 * a rising edge on PFI0, so switching Type to digital alone already gives a complete setting.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// AO通道物理外部触发类
    /// </summary>
    public sealed class AOTrigger
    {
        /// <summary>
        /// 通道模拟输出开始触发方式，支持：
        /// 立即触发、数字边缘触发、软件触发
        /// </summary>
        /// <value>AOTriggerType</value>
        public AOTriggerType Type { get; set; }

        /// <summary>
        /// 数字触发源和触发边沿
        /// </summary>
        /// <value>AODigitalTrigger</value>
        public AODigitalTrigger Digital { get; set; }

        /// <summary>
        /// 内部构造方法
        /// </summary>
        /// <param name="type">外部触发类型</param>
        internal AOTrigger(AOTriggerType type = AOTriggerType.Immediate)
        {
            Digital = new AODigitalTrigger(AODigitalTriggerEdge.Rising);
            Type = type;
        }
    }


    /// <summary>
    /// 数字触发源和触发边沿
    /// </summary>
    public sealed class AODigitalTrigger
    {
        public AODigitalTriggerSource Source { get; set; }

        public AODigitalTriggerEdge Edge { get; set; }

        internal AODigitalTrigger(AODigitalTriggerEdge edge = AODigitalTriggerEdge.Rising)
        {
            // PFI0 is the default pin; callers of this constructor choose only the edge.
            Source = AODigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
}
