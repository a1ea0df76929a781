/*
 * Holds settings for an edge-counting output event; the internal constructor sets the idle level
 * and threshold defaults.
 */
using System;

namespace VALDERIX
{
    public class EdgeCountingOutEvent
    {
        internal EdgeCountingOutEvent()
        {
            IdleState = EdgeCntOunEvtIdleState.LowLevel;
            // Defaults to the largest UInt32 value.
            Threshold = UInt32.MaxValue;
        }
        public EdgeCntOunEvtIdleState IdleState { get; set; }
        public UInt32 Threshold { get; set; }
        public IOTerminal Terminal { get; set; }
    }
}
