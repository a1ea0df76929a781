using System;

namespace ZALLENOR
{
    /// <summary>
    /// Holds the DO trigger settings. Digital is kept whatever Type is, but it only matters when
    /// Type is Digital.
    /// </summary>
    public sealed class DOTrigger
    {
        /// <summary>
        /// Gets or sets the trigger type for DO.
        /// <para>Immediate: trigger signal immediately generated after device start.</para>
        /// <para>Digital: in this trigger type, you can use <see cref="DOTrigger.Digital"/> to get or set more configuration
        /// in <see cref="ZALLENOR.DODigitalTrigger"/>.
        /// </para>
        /// </summary>
        public DOTriggerType Type { get; set; }
        /// <summary>
        /// Gets or sets the property of digital trigger of DO only when <see cref="ZALLENOR.DOTrigger.Type"/> is set to Digital.
        /// You can use <see cref="ZALLENOR.DODigitalTriggerSource"/> to get or set the source of DO trigger 
        /// <see cref="ZALLENOR.DODigitalTriggerEdge"/> to get or set the edge type.
        /// </summary>
        public DODigitalTrigger Digital { get; set; }
        
        internal DOTrigger(DOTriggerType type = DOTriggerType.Immediate, int reTriggerCount = 0)
        {
            // Digital is created even when Type is Immediate, so setting Type to Digital later
            // finds an object ready with a rising edge and a PFI0 source.
            Digital = new DODigitalTrigger(DODigitalTriggerEdge.Rising);
            Type = type;
        }
    }

    /// <summary>
    /// Represents the property of DO digital trigger.
    /// You can use <see cref="ZALLENOR.DODigitalTriggerSource"/> to get or set the source of DO trigger
    /// and use <see cref="ZALLENOR.DODigitalTriggerEdge"/> to get or set the edge type.
    /// </summary>
    public sealed class DODigitalTrigger
    {
        /// <summary>
        /// Gets or sets the digital trigger source of DO.
        /// <para>PFI0-PFI7: DO using the PFI0-PFI7 terminal as trigger source</para>
        /// <para>PXI_Trig0-PXI_Trig7: DO using the PXI_Trig0-PXI_Trig7 terminal as trigger source</para>
        /// <para>AI_StartTrig: DO using the AI_StartTrig terminal as trigger source</para>
        /// <para>AI_ReferenceTrig: DO using the AI_ReferenceTrig terminal as trigger source</para> 
        /// <para>AO_StartTrig: DO using the AO_StartTrig terminal as trigger source</para>
        /// <para>DI_StartTrig: DO using the DI_StartTrig terminal as trigger source</para>
        /// <para>DI_ReferenceTrig: DO using the DI_ReferenceTrig terminal as trigger source</para>
        /// <para>CI_0-3_StartTrig: DO using the CI_0-3_StartTrig terminal as trigger source</para>
        /// <para>CO_0-3_StartTrig: DO using the CO_0-3_StartTrig terminal as trigger source</para>
        /// <para>CO_0-3_Output: DO using the CO_0-3_Output terminal as trigger source</para>
        /// </summary>
        public DODigitalTriggerSource Source { get; set; }
        /// <summary>
        /// Gets or sets the digital trigger edge type of DO.
        /// <para>Rising: trigger signal generated on the rising edge</para>
        /// <para>Falling: trigger signal generated on the falling edge</para>
        /// </summary>
        public DODigitalTriggerEdge Edge { get; set; }
        
        /// <summary>
        /// Source always starts at PFI0; a caller can choose only the edge here. Both can be
        /// changed through the public setters afterwards.
        /// </summary>
        internal DODigitalTrigger(DODigitalTriggerEdge edge = DODigitalTriggerEdge.Rising)
        {
            Source = DODigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
}
