// Stand-in for the driver library JYPXI62206 (AI, AO, DI and DO tasks of the PXI-62206), which no folder holds: a plain
// device. Board 0 opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite run has the
// requested samples ready at once, a continuous one gets them at the sample rate since Start (a read waits for them, up
// to its timeout); AO writes are kept; a DI read gives back what DO last wrote on the same lines.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JYPXI62206
{
    public enum AIMode { Finite, Continuous }
    public enum AOMode { Finite, ContinuousWrapping, ContinuousNoWrapping }
    public enum AOTriggerType { None, Digital }
    public enum AODigitalTriggerEdge { Rising, Falling }
    public enum AODigitalTriggerSource { PFI0, PFI1 }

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
                throw new ArgumentException("No JYPXI62206 board " + boardNum);
            }
        }
    }

    public class JYPXI62206AITask
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private long _sample;

        public JYPXI62206AITask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public List<int> Channels { get; } = new List<int>();
        public AIMode Mode { get; set; }
        public double SampleRate { get; set; } = 1000;
        public int SamplesToAcquire { get; set; } = 1000;
        public int AvailableSamples { get { return Mode == AIMode.Continuous ? (int)Math.Max(0, Produced - _sample) : SamplesToAcquire; } }

        /// <summary>
        /// Samples per channel produced since Start at the sample rate.
        /// </summary>
        private long Produced { get { return (long)(_clock.Elapsed.TotalSeconds * SampleRate); } }

        public void AddChannel(int[] channels)
        {
            Channels.AddRange(channels);
        }

        /// <summary>
        /// -1 removes every channel.
        /// </summary>
        public void RemoveChannel(int channel)
        {
            Channels.RemoveAll(c => channel == -1 || c == channel);
        }

        public void Start()
        {
            _sample = 0;
            _clock.Restart();
        }

        public void Stop()
        {
            _clock.Reset();
        }

        public bool WaitUntilDone(int timeout)
        {
            return true;
        }

        /// <summary>
        /// Continuous: waits until sample end - 1 is produced or the timeout (ms, -1 none) has passed.
        /// </summary>
        private void WaitProduced(long end, int timeout)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (Mode == AIMode.Continuous && _clock.IsRunning && Produced < end && (timeout < 0 || waited.ElapsedMilliseconds < timeout))
                System.Threading.Thread.Sleep(1);
        }

        private static double Value(long k, int channel)
        {
            return 0.1 * (channel + 1) * Math.Sin(2 * Math.PI * (k % 100) / 100);
        }

        /// <summary>
        /// buf[i, c]: sample i of the c-th added channel.
        /// </summary>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            WaitProduced(_sample + samplesPerChannel, timeout);
            for (int i = 0; i < samplesPerChannel; i++, _sample++)
                for (int c = 0; c < Channels.Count; c++)
                    buf[i, c] = Value(_sample, Channels[c]);
        }

        public void ReadData(ref double[,] buf, int timeout)
        {
            ReadData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// Samples interleaved channel by channel.
        /// </summary>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            WaitProduced(_sample + samplesPerChannel, timeout);
            for (int i = 0; i < samplesPerChannel; i++, _sample++)
                for (int c = 0; c < Channels.Count; c++)
                    buf[i * Channels.Count + c] = Value(_sample, Channels[c]);
        }

        public void ReadData(ref double[] buf, int timeout)
        {
            ReadData(ref buf, buf.Length / Math.Max(1, Channels.Count), timeout);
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

    public class JYPXI62206AOTask
    {
        private readonly List<int> _channels = new List<int>();
        private Array _data;

        public JYPXI62206AOTask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public AOMode Mode { get; set; }
        public double UpdateRate { get; set; } = 1000;
        public int SamplesToUpdate { get; set; } = 1000;
        public AOTrigger Trigger { get; } = new AOTrigger();

        public void AddChannel(int channel, double rangeLow, double rangeHigh)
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

    public class JYPXI62206DITask
    {
        private readonly List<int> _lines = new List<int>();

        public JYPXI62206DITask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public void AddChannel(int[] lines)
        {
            _lines.AddRange(lines);
        }

        public void RemoveChannel(int line)
        {
            _lines.Remove(line);
        }

        public void ReadSinglePoint(ref bool[] buf)
        {
            for (int i = 0; i < _lines.Count && i < buf.Length; i++)
            {
                buf[i] = Board.Lines[_lines[i]];
            }
        }
    }

    public class JYPXI62206DOTask
    {
        private readonly List<int> _lines = new List<int>();

        public JYPXI62206DOTask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public void AddChannel(int[] lines)
        {
            _lines.AddRange(lines);
        }

        public void RemoveChannel(int line)
        {
            _lines.Remove(line);
        }

        public void WriteSinglePoint(bool[] buf)
        {
            for (int i = 0; i < _lines.Count && i < buf.Length; i++)
            {
                Board.Lines[_lines[i]] = buf[i];
            }
        }
    }
}
