using System;

namespace ELDETO
{
    /// <summary>
    /// Contains the AI start trigger, reference trigger, advance trigger params.
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// The trigger type for this trigger.
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// The trigger mode for this trigger.
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// Digital triggers with this trigger.
        /// </summary>
        public AIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// Initializes a new instance of the AITrigger struct.
        /// </summary>
        internal AITrigger()
        {
            // Digital settings always exist, so callers can set Source and Edge without a null
            // check even while Type is Immediate.
            this.Digital = new AIDigitalTrigger();
            // An immediate start trigger is the default, so acquisition begins on start unless the
            // caller changes Type.
            this.Type = AITriggerType.Immediate;
            this.Mode = AITriggerMode.Start;
        }
    }

    /// <summary>
    /// Contains the three digital triggers to be used.
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// 数字触发类型.
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        /// <summary>
        /// 数字触发边沿.
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; }

        /// <summary>
        /// Initializes a new instance of the AIDigitalTrigger struct.
        /// </summary>
        internal AIDigitalTrigger()
        {
            // Defaults to GPI0 on a rising edge; these only matter once Type selects a digital
            // trigger.
            this.Source = AIDigitalTriggerSource.GPI0;
            this.Edge = AIDigitalTriggerEdge.Rising;
        }
    }
}
