using System;

namespace BelbeDex
{
    public enum AOTriggerType
    {
        Immediate = 0,
        Digital = 1,
        /// <summary>
        /// The value 2 is not defined; these values go to the driver as ints.
        /// </summary>
        Soft = 3
    }

    public sealed class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digital { get; set; }

        /// <summary>
        /// The digital edge defaults to rising but is sent only when Type is Digital.
        /// </summary>
        internal AOTrigger()
        {
            Digital = new AODigitalTrigger(AODigitalTriggerEdge.Rising);
            Type = AOTriggerType.Immediate;
        }
    }
}
