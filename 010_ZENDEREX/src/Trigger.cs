using System;
using System.Reflection;

namespace ZENDEREX
{
    /// <summary>
    /// Represents the digital trigger settings.
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// Get/Set the source of the digital trigger signal.
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }
        /// <summary>
        /// Get/Set the edge of digital trigger.
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIDigitalTrigger"/> class.
        /// </summary>
        internal AIDigitalTrigger(AIDigitalTriggerEdge edge = AIDigitalTriggerEdge.Rising)
        {
            // Defaults to the external trigger input.
            this.Source = AIDigitalTriggerSource.Ext_Trig;
            this.Edge = edge;
        }
    }

    /// <summary>
    /// Represents the analog trigger settings.
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        /// <summary>
        /// The source of the analog trigger signal.
        /// </summary>
        public AIAnalogTriggerSource Source { get; set; }
        /// <summary>
        /// The mode of the analog trigger.
        /// </summary>
        public AIAnalogTriggerComparator Comparator { get; set; }
        /// <summary>
        /// Analog edge trigger settings.
        /// </summary>
        public AIAnalogEdgeComparator Edge { get; set; }
        /// <summary>
        /// Analog hysteresis trigger settings.
        /// </summary>
        public AIAnalogHysteresisComparator Hysteresis { get; set; }
        /// <summary>
        /// Analog window trigger settings.
        /// </summary>
        public AIAnalogWindowComparator Window { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIAnalogTrigger"/> class.
        /// </summary>
        internal AIAnalogTrigger(AIAnalogTriggerSource src = AIAnalogTriggerSource.Channel_0, AIAnalogTriggerComparator comparator = AIAnalogTriggerComparator.Edge)
        {
            // All three comparator objects always exist. Commit sends only the one selected by
            // Comparator.
            this.Source = src;
            this.Comparator = comparator;
            this.Edge = new AIAnalogEdgeComparator(AIAnalogTriggerEdge.Rising);
            this.Hysteresis = new AIAnalogHysteresisComparator(AIAnalogTriggerEdge.Rising);
            this.Window = new AIAnalogWindowComparator(AIAnalogWindowCondition.Entering);
        }

        internal void Commit(IntPtr deviceHandle)
        {
            AIAnalogTriggerSource sourceType = this.Source;
            int aIAnalogTriggerComparatorType;
            double an, al;
            // Native comparator codes: 0 is rising and 1 is falling for edge and hysteresis. For
            // window, 2 is entering and 3 is any other condition.
            switch (this.Comparator)
            {
                case AIAnalogTriggerComparator.Edge:
                    aIAnalogTriggerComparatorType = this.Edge.Slope == AIAnalogTriggerEdge.Rising ? 0 : 1;
                    // The single edge threshold is passed as both the high and low value, so the
                    // check that high is not below low always holds.
                    an = this.Edge.Threshold;
                    al = this.Edge.Threshold;
                    break;
                case AIAnalogTriggerComparator.Hysteresis:
                    aIAnalogTriggerComparatorType = this.Hysteresis.Slope == AIAnalogTriggerEdge.Rising ? 0 : 1;
                    an = this.Hysteresis.HighThreshold;
                    al = this.Hysteresis.LowThreshold;
                    break;
                case AIAnalogTriggerComparator.Window:
                    aIAnalogTriggerComparatorType = this.Window.Condition == AIAnalogWindowCondition.Entering ? 2 : 3;
                    an = this.Window.HighThreshold;
                    al = this.Window.LowThreshold;
                    break;
                default:
                    throw new NotImplementedException("Illegal comparator param.");
            }

            // The limit is ±10 V inclusive, whatever input range the source channel uses.
            if (an > 10d || an < -10d || al > 10d || al < -10d)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("The analog trigger threshold must be between {0} and {1}", -10d, 10d));
            }

            // Equal thresholds are allowed.
            if (an < al)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The high threshold of analog trigger must be greater than or equal to the low threshold.");
            }

            // The source is passed as its enum integer.
            var result = JY9516Import.ZENDEREX_AI_SetAnalogTrigger(deviceHandle, (uint)sourceType, aIAnalogTriggerComparatorType, an, al);
            if (result != 0)
            {
                // A failure here raises a plain Exception, not a JYDriverException.
                throw new Exception(SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }
        }
    }

    /// <summary>
    /// Represents the setttings of the analog hysteresis trigger.
    /// </summary>
    public class AIAnalogHysteresisComparator
    {
        /// <summary>
        /// The high threshold voltage of analog hysteresis trigger.
        /// </summary>
        public double HighThreshold;
        /// <summary>
        /// The low threshold voltage of analog hysteresis trigger.
        /// </summary>
        public double LowThreshold;
        /// <summary>
        /// Indicates the edge type of analog hysteresis trigger.
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIAnalogHysteresisComparator"/> class.
        /// </summary>
        internal AIAnalogHysteresisComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            this.Slope = slope;
            // Defaults give a 0.5 V band from 0 V to 0.5 V.
            this.HighThreshold = 0.5;
            this.LowThreshold = 0;
        }
    }

    /// <summary>
    /// Represents the setttings of the analog window trigger.
    /// </summary>
    public class AIAnalogWindowComparator
    {
        /// <summary>
        /// The high threshold voltage of analog window trigger.
        /// </summary>
        public double HighThreshold;
        /// <summary>
        /// The low threshold voltage of analog window trigger.
        /// </summary>
        public double LowThreshold;
        /// <summary>
        /// The window condition of analog window trigger.
        /// </summary>
        public AIAnalogWindowCondition Condition { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIAnalogWindowComparator"/> class.
        /// </summary>
        internal AIAnalogWindowComparator(AIAnalogWindowCondition condition = AIAnalogWindowCondition.Entering)
        {
            this.Condition = condition;
            // Same default band as the hysteresis comparator, from 0 V to 0.5 V.
            this.HighThreshold = 0.5;
            this.LowThreshold = 0;
        }
    }

    /// <summary>
    /// Represents the setttings of the analog edge trigger.
    /// </summary>
    public class AIAnalogEdgeComparator
    {
        /// <summary>
        /// The threshold voltage of analog edge trigger.
        /// </summary>
        public double Threshold;
        /// <summary>
        /// Indicates the edge type of analog edge trigger.
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIAnalogEdgeComparator"/> class.
        /// </summary>
        internal AIAnalogEdgeComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            this.Slope = slope;
            this.Threshold = 0;
        }
    }

    /// <summary>
    /// Represents the setttings of the trigger.
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AITrigger"/> class.
        /// </summary>
        internal AITrigger(AITriggerType type = AITriggerType.Immediately,
            AITriggerMode mode = AITriggerMode.Start, int reTriggerCount = 0, uint preTriggerSamples = 0)
        {
            // Digital and Analog are get-only. Callers change their members in place and cannot
            // replace them.
            this.Digital = new AIDigitalTrigger(AIDigitalTriggerEdge.Rising);
            this.Analog = new AIAnalogTrigger(AIAnalogTriggerSource.Channel_0, AIAnalogTriggerComparator.Edge);

            // Defaults are an immediate start trigger with no retriggers and no pretrigger
            // samples.
            this.Type = type;
            this.Mode = mode;
            this.ReTriggerCount = reTriggerCount;
            this.PreTriggerSamples = preTriggerSamples;
        }

        #region public properties
        /// <summary>
        /// Indicates the type of the trigger.
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// Indicates the mode of the trigger.
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// Indicates the digital trigger settings.
        /// </summary>
        public AIDigitalTrigger Digital { get; }

        /// <summary>
        /// Indicates the analog trigger settings.
        /// </summary>
        public AIAnalogTrigger Analog { get; }

        /// <summary>
        /// Indicates the reTrigger count.
        /// </summary>
        public int ReTriggerCount { get; set; }

        /// <summary>
        /// Indicates the count of pretrigger samples.
        /// </summary>
        public uint PreTriggerSamples { get; set; }
        #endregion
    }
}
