using System;

namespace ZALLENOR
{
    /// <summary>
    /// CI trigger configuration
    /// </summary>
    public sealed class CITrigger
    {
        /// <summary>
        /// Digital is always created, so it is never null even for an immediate trigger, and its
        /// settings are kept if Type changes later.
        /// </summary>
        internal CITrigger(CITriggerType type = CITriggerType.Immediate)
        {
            Digital = new CIDigitalTrigger(CIDigitalTriggerEdge.Rising);
            Type = type;
        }
        /// <summary>
        /// Specifies the trigger type
        /// </summary>
        public CITriggerType Type { get; set; }
        /// <summary>
        /// Initiate Acquisition on an Edge of a Digital Signal .
        /// </summary>
        public CIDigitalTrigger Digital { get; set; }
    }
    /// <summary>
    /// CI Digital trigger parameter config.
    /// </summary>
    public sealed class CIDigitalTrigger
    {
        internal CIDigitalTrigger(CIDigitalTriggerEdge edge= CIDigitalTriggerEdge.Rising)
        {
            // Defaults to PFI0; the edge comes from the caller and is rising when omitted.
            Source = CIDigitalTriggerSource.PFI0;
            Edge = edge;
        }
        /// <summary>
        /// Specifies the digital trigger source.
        /// </summary>
        public CIDigitalTriggerSource Source { get; set; }
        /// <summary>
        /// Specifies on which edge of the digital signal to acquire or generate samples.
        /// </summary>
        public CIDigitalTriggerEdge Edge { get; set; }
    }
}
