/*
 * Holds the trigger type and digital trigger settings that ConfigTrigger sends; the defaults are
 * immediate start and a rising edge.
 */
using System;

namespace BelbeDex
{
    public sealed class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digital { get; set; }

        internal AOTrigger()
        {
            Digital = new AODigitalTrigger(AODigitalTriggerEdge.Rising);
            Type = AOTriggerType.Immediate;
        }
    }
}
