// Stand-in for the driver library JYPXI62206 (AI, AO, DI and DO tasks of the PXI-62206), which no folder holds: a plain
// device. Board 0 opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite or continuous run
// gets its samples at the sample rate since Start, a finite one up to the requested samples (a read, or the wait for a
// finite run's end, waits for them, up to its timeout); AO writes are kept; a DI read gives back what DO last wrote on the same lines. The tasks take their
// common members from the shared stubs/StubDevice.
using System.Collections.Generic;
using StubDevice;

namespace JYPXI62206
{
    public enum AIMode { Finite, Continuous }
    public enum AOMode { Finite, ContinuousWrapping, ContinuousNoWrapping }
    public enum AOTriggerType { None, Digital }
    public enum AODigitalTriggerEdge { Rising, Falling }
    public enum AODigitalTriggerSource { PFI0, PFI1 }

    internal static class Card
    {
        internal static readonly Board Board = new Board("JYPXI62206");
    }

    public class JYPXI62206AITask : AITask
    {
        public JYPXI62206AITask(int boardNum)
        {
            Card.Board.Open(boardNum);
        }

        public List<int> Channels { get { return AddedChannels; } }
        public AIMode Mode { get; set; }
        public int SamplesToAcquire { get; set; } = 1000;
        public int AvailableSamples { get { return (int)Available; } }
        protected override long RunSamples { get { return Mode == AIMode.Continuous ? -1 : (long)SamplesToAcquire; } }

        public void AddChannel(int[] channels)
        {
            AddedChannels.AddRange(channels);
        }

        public void ReadSinglePoint(ref double[] buf)
        {
            ReadData(ref buf, 1, -1);
        }
    }

    public class AODigitalTrigger
    {
        public AODigitalTriggerEdge Edge { get; set; }
        public AODigitalTriggerSource Source { get; set; }
    }

    public class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digitial { get; } = new AODigitalTrigger();
        public double Delay { get; set; }
        public int ReTriggerCount { get; set; }
    }

    public class JYPXI62206AOTask : AOTask
    {
        public JYPXI62206AOTask(int boardNum)
        {
            Card.Board.Open(boardNum);
        }

        public AOMode Mode { get; set; }
        public AOTrigger Trigger { get; } = new AOTrigger();

        public void AddChannel(int channel, double rangeLow, double rangeHigh)
        {
            AddedChannels.Add(channel);
        }
    }

    public class JYPXI62206DITask : DITask
    {
        public JYPXI62206DITask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        public void RemoveChannel(int line)
        {
            AddedLines.Remove(line);
        }
    }

    public class JYPXI62206DOTask : DOTask
    {
        public JYPXI62206DOTask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        public void RemoveChannel(int line)
        {
            AddedLines.Remove(line);
        }
    }
}
