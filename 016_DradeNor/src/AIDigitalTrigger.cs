/*
 * Holds digital trigger settings, defaulting to the TRGIN source and a rising edge when built
 * inside this assembly.
 */
namespace DradeNor
{
    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }

        internal AIDigitalTrigger()
        {
            Source = AIDigitalTriggerSource.TRGIN;
            Edge = AIDigitalTriggerEdge.Rising;
        }
    }
}
