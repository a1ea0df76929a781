// Stand-in for the driver library JY5710 (AO, DI and DO tasks of the 5711 cards), which no folder holds: a plain device.
// Board 0 opens; AO writes are kept; a DI read gives back what DO last wrote on the same lines. The tasks take their
// common members from the shared stubs/StubDevice.
using System.Collections.Generic;
using StubDevice;

namespace JY5710
{
    public enum AOMode { Finite, ContinuousWrapping, ContinuousNoWrapping }
    /// <summary>
    /// The callers name the software trigger both SwTrig and SoftwareTrigger, the digital one Digital and DigitalEdgeTrigger.
    /// </summary>
    public enum AOTriggerType { Immediate, SwTrig, Digital, SoftwareTrigger = SwTrig, DigitalEdgeTrigger = Digital }
    public enum AODigitalTriggerEdge { Rising, Falling }
    public enum AODigitalTriggerSource { PFI0, PFI1 }

    public class AODigitalTrigger
    {
        public AODigitalTriggerEdge Edge { get; set; }
        public AODigitalTriggerSource Source { get; set; }
    }

    public class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digital { get; } = new AODigitalTrigger();
    }

    internal static class Card
    {
        internal static readonly Board Board = new Board("JY5710");
    }

    public class JY5710AOTask : AOTask
    {
        public JY5710AOTask(int boardNum)
        {
            Card.Board.Open(boardNum);
        }

        public AOMode Mode { get; set; }
        public AOTrigger Trigger { get; } = new AOTrigger();

        public void AddChannel(int channel)
        {
            AddedChannels.Add(channel);
        }

        public void SendSoftwareTrigger()
        {
        }
    }

    public class JY5710DITask : DITask
    {
        public JY5710DITask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        /// <summary>
        /// The board has one port: removing it removes every line.
        /// </summary>
        public void RemoveChannel(int port)
        {
            AddedLines.Clear();
        }

        public void Start()
        {
        }
    }

    public class JY5710DOTask : DOTask
    {
        public JY5710DOTask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        public List<int> Channels { get { return AddedLines; } }

        /// <summary>
        /// The board has one port: removing it removes every line.
        /// </summary>
        public void RemoveChannel(int port)
        {
            AddedLines.Clear();
        }

        public void Start()
        {
        }
    }
}
