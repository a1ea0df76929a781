/*
 * Describes AI triggering as a tree of settings. AITrigger picks the trigger type and mode and
 * holds a digital and an analog configuration at the same time. The analog configuration in turn
 * holds all three comparator setups (edge, hysteresis and window), so changing Comparator needs no
 * new objects. Every constructor is internal and fills in defaults: an immediate start trigger,
 * zero retrigger count and pre-trigger samples, digital PFI0 rising, and analog channel 0 with a
 * rising edge comparator.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// AI控制参数设置
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// 触发类型
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// 触发模式
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// 数字触发配置
        /// </summary>
        public AIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// 模拟触发配置
        /// </summary>
        public AIAnalogTrigger Analog { get; set; }

        /// <summary>
        /// 弹性触发计数
        /// </summary>
        public int ReTriggerCount { get; set; }
        /// <summary>
        /// 触发前采样点数
        /// </summary>
        public uint PreTriggerSamples { get; set; }

        /// <summary>
        /// Digital and Analog are both built before Type is set, so each sub-configuration exists
        /// whichever trigger type is chosen later.
        /// </summary>
        internal AITrigger(AITriggerType type = AITriggerType.Immediate,
                         AITriggerMode mode = AITriggerMode.Start,
                         int retriggerCount = 0,
                         uint preTriggerSamples = 0)
        {
            // The digital trigger starts on a rising edge, and its source is fixed to PFI0 by its
            // own constructor.
            Digital = new AIDigitalTrigger(AIDigitalTriggerEdge.Rising);
            Analog = new AIAnalogTrigger(AIAnalogTriggerSource.Channel_0, AIAnalogTriggerComparator.Edge);
            Type = type;
            Mode = mode;
            ReTriggerCount = retriggerCount;
            PreTriggerSamples = preTriggerSamples;
        }
    }

    /// <summary>
    /// 数字触发配置
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// 触发源
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        /// <summary>
        /// 触发边沿方式
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }
        /// <summary>
        /// Source is not a parameter; it always starts at PFI0, and only the edge can be chosen at
        /// construction.
        /// </summary>
        internal AIDigitalTrigger(AIDigitalTriggerEdge edge = AIDigitalTriggerEdge.Rising)
        {
            Source = AIDigitalTriggerSource.PFI0;
            Edge = edge;
        }

    }

    /// <summary>
    /// 模拟触发配置
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        /// <summary>
        /// 触发源
        /// </summary>
        public AIAnalogTriggerSource Source { get; set; }

        /// <summary>
        /// 比较类型
        /// </summary>
        public AIAnalogTriggerComparator Comparator { get; set; }

        /// <summary>
        /// 边沿比较模式
        /// </summary>
        public AIAnalogEdgeComparator Edge { get; set; }
        /// <summary>
        /// 滞回比较模式
        /// </summary>
        public AIAnalogHysteresisComparator Hysteresis { get; set; }

        /// <summary>
        /// 窗口比较模式
        /// </summary>
        public AIAnalogWindowComparator Window { get; set; }

        /// <summary>
        /// All three comparator objects are created here whatever Comparator is, so switching
        /// comparator keeps any thresholds set earlier on the others.
        /// </summary>
        internal AIAnalogTrigger(AIAnalogTriggerSource src = AIAnalogTriggerSource.Channel_0,
                                AIAnalogTriggerComparator comparator = AIAnalogTriggerComparator.Edge)
        {
            Source = src;
            Comparator = comparator;
            Edge = new AIAnalogEdgeComparator(AIAnalogTriggerEdge.Rising);
            Hysteresis = new AIAnalogHysteresisComparator(AIAnalogTriggerEdge.Rising);
            Window = new AIAnalogWindowComparator(AIAnalogWindowCondition.Entering);
        }
    }

    /// <summary>
    /// 滞回比较
    /// </summary>
    public class AIAnalogHysteresisComparator
    {
        /// <summary>
        /// 比较边沿
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }  //斜率
        /// <summary>
        /// 高阈值电压
        /// </summary>
        public double HighThreshold;
        /// <summary>
        /// 低阈值电压
        /// </summary>
        public double LowThreshold;

        /// <summary>
        /// Defaults are a rising slope with a high threshold of 3 and a low threshold of 0.
        /// </summary>
        internal AIAnalogHysteresisComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            Slope = slope;
            // The thresholds are public fields, not properties, so callers write them directly.
            HighThreshold = 3;
            LowThreshold = 0;
        }
    }


    /// <summary>
    /// 窗口比较
    /// </summary>
    public class AIAnalogWindowComparator
    {
        /// <summary>
        /// 判定条件
        /// </summary>
        public AIAnalogWindowCondition Condition { get; set; }

        /// <summary>
        /// 高阈值电压
        /// </summary>
        public double HighThreshold;

        /// <summary>
        /// 低阈值电压
        /// </summary>
        public double LowThreshold;

        /// <summary>
        /// Defaults are the Entering condition with a window from 0 up to 3.
        /// </summary>
        internal AIAnalogWindowComparator(AIAnalogWindowCondition condition = AIAnalogWindowCondition.Entering)
        {
            Condition = condition;
            HighThreshold = 3;
            LowThreshold = 0;
        }
    }

    /// <summary>
    /// 边沿比较模式
    /// </summary>
    public class AIAnalogEdgeComparator
    {
        /// <summary>
        /// 边沿比较模式
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// 阈值电压
        /// </summary>
        public double Threshold;

        /// <summary>
        /// Defaults are a rising slope crossing a threshold of 0.
        /// </summary>
        internal AIAnalogEdgeComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            Slope = slope;
            Threshold = 0;
        }
    }


}
