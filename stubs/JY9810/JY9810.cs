// Stand-in for the driver library JY9810 (AI task of the 9815/9817 cards), which no folder holds: a plain device. Board 0
// opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite, frame or continuous run gets its
// samples at the sample rate since Start, a finite or frame one up to the requested samples (a read, or the wait for a
// finite run's end, waits for them, up to its timeout).
// The task takes its common members from the shared stubs/StubDevice.
using System;
using StubDevice;

namespace JY9810
{
    public enum AIMode { Finite, Continuous, Frame }
    public enum AICoupling { DC, AC }
    public enum AIImpedance { ImpedanceHigh, Impedance50Ohm }
    public enum AITriggerType { Immediate, Analog }
    public enum AITriggerMode { Start, Reference }
    public enum AIAnalogTriggerSource { Channel_0, Channel_1, Channel_2, Channel_3 }
    public enum AIAnalogTriggerEdge { Rising, Falling }
    public enum AIAnalogWindowCondition { Entering, Leaving }
    /// <summary>
    /// The callers name the edge comparator both Edge and Edging.
    /// </summary>
    public enum AIAnalogTriggerComparator { Edge, Hysteresis, Window, Edging = Edge }

    public class AIEdgeTrigger
    {
        public AIAnalogTriggerEdge Slope { get; set; }
        public double Threshold { get; set; }
    }

    public class AIHysteresisTrigger
    {
        public AIAnalogTriggerEdge Slope { get; set; }
        public double HighThreshold { get; set; }
        public double LowThreshold { get; set; }
    }

    public class AIWindowTrigger
    {
        public AIAnalogWindowCondition Condition { get; set; }
        public double HighThreshold { get; set; }
        public double LowThreshold { get; set; }
    }

    public class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerComparator Comparator { get; set; }
        public AIEdgeTrigger Edge { get; } = new AIEdgeTrigger();
        public AIHysteresisTrigger Hysteresis { get; } = new AIHysteresisTrigger();
        public AIWindowTrigger Window { get; } = new AIWindowTrigger();
    }

    public class AITrigger
    {
        public AITriggerType Type { get; set; }
        public AITriggerMode Mode { get; set; }
        public uint PreTriggerSamples { get; set; }
        public AIAnalogTrigger Analog { get; } = new AIAnalogTrigger();
    }

    public class JY9810AITask : AITask
    {
        public JY9810AITask(int boardNum)
        {
            if (boardNum != 0)
            {
                throw new ArgumentException("No JY9810 board " + boardNum);
            }
        }

        public AIMode Mode { get; set; }
        public ulong SamplesToAcquire { get; set; } = 1000;
        public bool DisableCalibration { get; set; }
        public AITrigger Trigger { get; } = new AITrigger();
        public ulong AvailableSamples { get { return (ulong)Available; } }
        protected override long RunSamples { get { return Mode == AIMode.Continuous ? -1 : (long)SamplesToAcquire; } }

        public void AddChannel(int[] channels, double rangeLow, double rangeHigh, AICoupling coupling, AIImpedance impedance)
        {
            AddedChannels.AddRange(channels);
        }
    }
}
