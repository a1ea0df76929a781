using System;

namespace MELMETO
{
    /// <summary>
    /// Represents the trigger of the AI task.
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// Gets or sets the type of the AI task's trigger. Immediate is used by default for acquisition.
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// Gets or sets the mode of the AI task's trigger.
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// Gets the configurations of digital edge trigger.
        /// </summary>
        public AIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// Gets the configurations of analog trigger.
        /// </summary>
        public AIAnalogTrigger Analog { get; set; }

        /// <summary>
        /// Gets or sets the retrigger count of the number of AI task.
        /// </summary>
        public int ReTriggerCount { get; set; }

        /// <summary>
        /// Gets or sets the pre-trigger sample number of the number of AI task.
        /// </summary>
        public uint PreTriggerSamples { get; set; }

        #region Private API

        /// <summary>
        /// Default trigger is an immediate start trigger with no pre-trigger samples and no
        /// retriggers; the digital and analog settings are always allocated so switching Type needs
        /// no extra setup.
        /// </summary>
        internal AITrigger()
        {
            Type = AITriggerType.Immediate;
            Mode = AITriggerMode.Start;
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
            
            // PreTriggerSamples is unsigned, so it can never go negative; it only applies to a
            // reference trigger.
            PreTriggerSamples = 0;
            ReTriggerCount = 0;
        }

        #endregion
    }

    /// <summary>
    /// Represents the digital edge trigger of the AI task.
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// Gets or sets the source of the digital edge trigger.
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        /// <summary>
        /// Gets or sets the edge of the digital edge trigger.
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }

        #region Private API

        internal AIDigitalTrigger()
        {
            // Default digital source is PFI0 on the rising edge; AISync.Commit overwrites Source
            // for a slave card when a trigger route is set.
            Source = AIDigitalTriggerSource.PFI_0;
            Edge = AIDigitalTriggerEdge.Rising;
        }

        #endregion
    }

    /// <summary>
    /// Represents the analog trigger of the AI task.
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        /// <summary>
        /// Gets or sets the source of the analog trigger.
        /// </summary>
        public AIAnalogTriggerSource Source { get; set; }

        /// <summary>
        /// Gets or sets the comparator of the analog trigger.
        /// </summary>
        public AIAnalogTriggerComparator Comparator { get; set; }

        /// <summary>
        /// Gets the parameters of the edge comparison trigger.
        /// </summary>
        public AIAnalogEdgeComparator Edge { get; set; }

        /// <summary>
        /// Gets the configurations of the hysteresis comparison analog trigger.
        /// </summary>
        public AIAnalogHysteresisComparator Hysteresis { get; set; }
        
        /// <summary>
        /// Gets the configurations of the window comparison analog trigger.
        /// </summary>
        public AIAnalogWindowComparator Window { get; set; }

        #region Private API

        internal AIAnalogTrigger(AIAnalogTriggerSource src = AIAnalogTriggerSource.Channel_0,
            AIAnalogTriggerComparator comparator = AIAnalogTriggerComparator.Edge)
        {
            // All three comparator settings are built up front, and Comparator decides which one
            // applies.
            Source = src;
            Comparator = comparator;
            Edge = new AIAnalogEdgeComparator(AIAnalogTriggerEdge.Rising);
            Hysteresis = new AIAnalogHysteresisComparator(AIAnalogTriggerEdge.Rising);
            Window = new AIAnalogWindowComparator(AIAnalogWindowCondition.Entering);
        }

        #endregion
    }

    /// <summary>
    /// Represents the configurations of hysteresis comparison analog trigger.
    /// </summary>
    public class AIAnalogHysteresisComparator
    {
        /// <summary>
        /// Gets or sets the slope of the trigger signal when the trigger signal goes over or falls below the specified voltage level.
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// Gets or sets the upper level of hystersis window.
        /// </summary>
        public double HighThreshold;

        /// <summary>
        /// Gets or sets the lower level of hysteresis window.
        /// </summary>
        public double LowThreshold;

        #region Private API

        /// <summary>
        /// Default hysteresis band runs from 0 to 3 volts, with LowThreshold below HighThreshold.
        /// </summary>
        internal AIAnalogHysteresisComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            Slope = slope;
            HighThreshold = 3;
            LowThreshold = 0;
        }

        #endregion
    }

    /// <summary>
    /// Represents the configurations of the window comparison analog trigger.
    /// </summary>
    public class AIAnalogWindowComparator
    {
        /// <summary>
        /// Gets or sets the window condition of the window comparison trigger.
        /// Use this parameter to set the entering or leaving condition of the window comparison trigger. 
        /// </summary>
        public AIAnalogWindowCondition Condition { get; set; }

        /// <summary>
        /// Gets or sets the higher level of the window.
        /// HighThreshold specifies the value of a strictly higher bound relative to LowThreshold.
        /// </summary>
        public double HighThreshold;

        /// <summary>
        /// Gets or sets the lower level of the window.
        /// LowThreshold specifies the value of a non-strict lower bound relative to HighThreshold.
        /// </summary>
        public double LowThreshold;

        #region Private API

        /// <summary>
        /// Default window is 0 to 3 volts; HighThreshold must stay strictly above LowThreshold.
        /// </summary>
        internal AIAnalogWindowComparator(AIAnalogWindowCondition condition = AIAnalogWindowCondition.Entering)
        {
            Condition = condition;
            HighThreshold = 3;
            LowThreshold = 0;
        }

        #endregion
    }

    /// <summary>
    /// Represents the configurations of the edge comparison analog trigger.
    /// </summary>
    public class AIAnalogEdgeComparator
    {
        /// <summary>
        /// Gets or sets the edge of the analog edge trigger.
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// Entering the triggering thresholds.
        /// </summary>
        public double Threshold;

        #region Private API

        internal AIAnalogEdgeComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)
        {
            Slope = slope;
            // Default edge threshold is 0 volts.
            Threshold = 0;
        }

        #endregion
    }
}
