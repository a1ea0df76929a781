// Stand-in for the driver library JY5710 (AO, DI and DO tasks of the 5711 cards), which no folder holds: a plain device.
// Board 0 opens; AO writes are kept; a DI read gives back what DO last wrote on the same lines.
using System;
using System.Collections.Generic;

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

    internal static class Board
    {
        /// <summary>
        /// The digital lines of board 0 as DO last set them.
        /// </summary>
        internal static readonly bool[] Lines = new bool[32];

        internal static void Open(int boardNum)
        {
            if (boardNum != 0)
            {
                throw new ArgumentException("No JY5710 board " + boardNum);
            }
        }
    }

    public class JY5710AOTask
    {
        private readonly List<int> _channels = new List<int>();
        private Array _data;

        public JY5710AOTask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public AOMode Mode { get; set; }
        public double UpdateRate { get; set; } = 1000;
        public int SamplesToUpdate { get; set; } = 1000;
        public AOTrigger Trigger { get; } = new AOTrigger();

        public void AddChannel(int channel)
        {
            _channels.Add(channel);
        }

        public void RemoveChannel(int channel)
        {
            _channels.RemoveAll(c => channel == -1 || c == channel);
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void SendSoftwareTrigger()
        {
        }

        public bool WaitUntilDone(int timeout)
        {
            return true;
        }

        public void WriteData(double[,] buf, int timeout)
        {
            _data = buf;
        }

        public void WriteData(double[] buf, int timeout)
        {
            _data = buf;
        }

        public void WriteSinglePoint(double[] buf)
        {
            _data = buf;
        }
    }

    public class JY5710DITask
    {
        private readonly List<int> _lines = new List<int>();

        public JY5710DITask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public void AddChannel(int[] lines)
        {
            _lines.AddRange(lines);
        }

        /// <summary>
        /// The board has one port: removing it removes every line.
        /// </summary>
        public void RemoveChannel(int port)
        {
            _lines.Clear();
        }

        public void Start()
        {
        }

        public void ReadSinglePoint(ref bool[] buf)
        {
            for (int i = 0; i < _lines.Count && i < buf.Length; i++)
            {
                buf[i] = Board.Lines[_lines[i]];
            }
        }
    }

    public class JY5710DOTask
    {
        public JY5710DOTask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public List<int> Channels { get; } = new List<int>();

        public void AddChannel(int[] lines)
        {
            Channels.AddRange(lines);
        }

        /// <summary>
        /// The board has one port: removing it removes every line.
        /// </summary>
        public void RemoveChannel(int port)
        {
            Channels.Clear();
        }

        public void Start()
        {
        }

        public void WriteSinglePoint(bool[] buf)
        {
            for (int i = 0; i < Channels.Count && i < buf.Length; i++)
            {
                Board.Lines[Channels[i]] = buf[i];
            }
        }
    }
}
