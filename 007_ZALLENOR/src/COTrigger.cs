using System;

namespace ZALLENOR
{
    /// <summary>
    /// CO trigger configuration
    /// </summary>
    public sealed class COTrigger
    {
        /// <summary>
        /// Digital is always created, so it is never null even for an immediate trigger, and its
        /// settings are kept if Type changes later. Start sends it only when Type is Digital.
        /// </summary>
        internal COTrigger(COTriggerType type = COTriggerType.Immediate)
        {
            Digital = new CODigitalTrigger(CODigitalTriggerEdge.Rising);
            Type = type;
        }
        /// <summary>
        /// Specifies the trigger type
        /// </summary>
        public COTriggerType Type { get; set; }
        /// <summary>
        /// Initiate output on an Edge of a Digital Signal .
        /// </summary>
        public CODigitalTrigger Digital { get; set; }
    }
    /// <summary>
    /// Digital trigger configuration
    /// </summary>
    public sealed class CODigitalTrigger
    {
        internal CODigitalTrigger(CODigitalTriggerEdge edge = CODigitalTriggerEdge.Rising)
        {
            // Defaults to PFI0; the edge comes from the caller and is rising when omitted.
            Source = CODigitalTriggerSource.PFI0;
            Edge = edge;
        }
        /// <summary>
        /// Specifies the digital trigger source.
        /// </summary>
        public CODigitalTriggerSource Source { get; set; }
        /// <summary>
        /// Specifies on which edge of the digital signal to acquire or generate samples.
        /// </summary>
        public CODigitalTriggerEdge Edge { get; set; }
    }
}
