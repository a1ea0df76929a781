// The shared plain-device behaviour of the managed driver stand-ins (stubs/JY9810, JY5710, JYPXI62206, JYUSB61902,
// JYUSB61903): each stand-in keeps its own namespace, enums and task classes, which take the common members from these.
// Board 0 opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite or continuous run gets
// its samples at the sample rate since Start, a finite one up to the requested samples (a read, or the wait for a finite
// run's end, waits for them, up to its timeout); AO writes are kept; a DI read gives back what DO last wrote on the same
// lines of the same device.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace StubDevice
{
    public class Board
    {
        private readonly string _name;

        public Board(string name)
        {
            _name = name;
        }

        /// <summary>
        /// The digital lines of board 0 as DO last set them.
        /// </summary>
        public bool[] Lines { get; } = new bool[32];

        public void Open(int boardNum)
        {
            if (boardNum != 0)
            {
                throw new ArgumentException("No " + _name + " board " + boardNum);
            }
        }
    }

    public abstract class AITask
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private long _sample;

        protected List<int> AddedChannels { get; } = new List<int>();

        /// <summary>
        /// Samples per channel a finite run acquires; -1 for a continuous run.
        /// </summary>
        protected abstract long RunSamples { get; }

        public double SampleRate { get; set; } = 1000;

        /// <summary>
        /// Samples per channel produced and not read yet.
        /// </summary>
        protected long Available { get { return Math.Max(0, Produced - _sample); } }

        /// <summary>
        /// Samples per channel produced since Start at the sample rate; a finite run stops at its samples.
        /// </summary>
        private long Produced
        {
            get
            {
                long n = (long)(_clock.Elapsed.TotalSeconds * SampleRate);
                return RunSamples >= 0 ? Math.Min(n, RunSamples) : n;
            }
        }

        /// <summary>
        /// -1 removes every channel.
        /// </summary>
        public void RemoveChannel(int channel)
        {
            AddedChannels.RemoveAll(c => channel == -1 || c == channel);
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

        /// <summary>
        /// A finite run is done once all its samples are produced; a continuous one never holds up the caller.
        /// </summary>
        public bool WaitUntilDone(int timeout)
        {
            WaitProduced(RunSamples, timeout);
            return Produced >= RunSamples;
        }

        /// <summary>
        /// Waits until sample end - 1 is produced (at most a finite run's last) or the timeout (ms, -1 none) has passed.
        /// </summary>
        private void WaitProduced(long end, int timeout)
        {
            if (RunSamples >= 0)
                end = Math.Min(end, RunSamples);
            Stopwatch waited = Stopwatch.StartNew();
            while (_clock.IsRunning && Produced < end && (timeout < 0 || waited.ElapsedMilliseconds < timeout))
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
                for (int c = 0; c < AddedChannels.Count; c++)
                    buf[i, c] = Value(_sample, AddedChannels[c]);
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
                for (int c = 0; c < AddedChannels.Count; c++)
                    buf[i * AddedChannels.Count + c] = Value(_sample, AddedChannels[c]);
        }

        public void ReadData(ref double[] buf, int timeout)
        {
            ReadData(ref buf, buf.Length / Math.Max(1, AddedChannels.Count), timeout);
        }
    }

    public abstract class AOTask
    {
        private Array _data;

        protected List<int> AddedChannels { get; } = new List<int>();

        public double UpdateRate { get; set; } = 1000;
        public int SamplesToUpdate { get; set; } = 1000;

        /// <summary>
        /// -1 removes every channel.
        /// </summary>
        public void RemoveChannel(int channel)
        {
            AddedChannels.RemoveAll(c => channel == -1 || c == channel);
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

    public abstract class DITask
    {
        private readonly bool[] _board;

        protected DITask(Board board)
        {
            _board = board.Lines;
        }

        protected List<int> AddedLines { get; } = new List<int>();

        public void AddChannel(int[] lines)
        {
            AddedLines.AddRange(lines);
        }

        public void ReadSinglePoint(ref bool[] buf)
        {
            for (int i = 0; i < AddedLines.Count && i < buf.Length; i++)
            {
                buf[i] = _board[AddedLines[i]];
            }
        }
    }

    public abstract class DOTask
    {
        private readonly bool[] _board;

        protected DOTask(Board board)
        {
            _board = board.Lines;
        }

        protected List<int> AddedLines { get; } = new List<int>();

        public void AddChannel(int[] lines)
        {
            AddedLines.AddRange(lines);
        }

        public void WriteSinglePoint(bool[] buf)
        {
            for (int i = 0; i < AddedLines.Count && i < buf.Length; i++)
            {
                _board[AddedLines[i]] = buf[i];
            }
        }
    }
}
