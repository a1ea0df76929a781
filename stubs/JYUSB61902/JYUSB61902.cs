// Stand-in for the driver library JYUSB61902 (AI, AO, DI, DO, CI and CO tasks of the USB-61902), which no folder holds: a
// plain device. Board 0 opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite run has the
// requested samples ready at once, a continuous one gets them at the sample rate since Start (a read waits for them, up to
// its timeout); AO writes are kept; a DI read gives back what DO last wrote on the same lines; a counter
// counts a 1 kHz clock from Start, and measures a 1 kHz, 50 % duty input.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JYUSB61902
{
    public enum AIMode { Finite, Continuous }
    public enum AOMode { Finite, ContinuousWrapping, ContinuousNoWrapping }
    public enum AOTriggerType { None, Digital }
    public enum AODigitalTriggerEdge { Rising, Falling }
    public enum CIMode { Counting, Measurement }
    public enum CIClockSource { Internal, Other }
    public enum CIGateSource { Internal, External }
    public enum CIClockEdge { Rising, Falling }
    public enum CountDirection { Up, Down }
    public enum MeasureType { Frequency, Period, PulseWidth }
    public enum COMode { TP, DigitalFrequencyOut, FrequencyDivision, StopWatch, SingleTrigger, PulseWidthMeasurement, PeriodMeasurement, ChangeDetection }
    public enum COPulseType { Frequency, Time, Tick }
    public enum COClockSource { Internal, External }
    public enum COGateSource { Internal, External }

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
                throw new ArgumentException("No JYUSB61902 board " + boardNum);
            }
        }
    }

    public class JYUSB61902AITask
    {
        private readonly List<int> _channels = new List<int>();
        private readonly Stopwatch _clock = new Stopwatch();
        private long _sample;

        public JYUSB61902AITask(int boardNum)
        {
            Board.Open(boardNum);
        }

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
            _channels.AddRange(channels);
        }

        /// <summary>
        /// -1 removes every channel.
        /// </summary>
        public void RemoveChannel(int channel)
        {
            _channels.RemoveAll(c => channel == -1 || c == channel);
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
                for (int c = 0; c < _channels.Count; c++)
                    buf[i, c] = Value(_sample, _channels[c]);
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
                for (int c = 0; c < _channels.Count; c++)
                    buf[i * _channels.Count + c] = Value(_sample, _channels[c]);
        }

        public void ReadData(ref double[] buf, int timeout)
        {
            ReadData(ref buf, buf.Length / Math.Max(1, _channels.Count), timeout);
        }

        public void ReadSinglePoint(ref double[] buf)
        {
            ReadData(ref buf, 1, -1);
        }
    }

    public class AODigitalTrigger
    {
        public AODigitalTriggerEdge Edge { get; set; }
    }

    public class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digital { get; } = new AODigitalTrigger();
        public uint Delay { get; set; }
        public int ReTriggerCount { get; set; }
    }

    public class JYUSB61902AOTask
    {
        private readonly List<int> _channels = new List<int>();
        private Array _data;

        public JYUSB61902AOTask(int boardNum)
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

    public class JYUSB61902DITask
    {
        private readonly List<int> _lines = new List<int>();

        public JYUSB61902DITask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public void AddChannel(int[] lines)
        {
            _lines.AddRange(lines);
        }

        public void RemoveChannel(int[] lines)
        {
            _lines.RemoveAll(l => Array.IndexOf(lines, l) >= 0);
        }

        public void ReadSinglePoint(ref bool[] buf)
        {
            for (int i = 0; i < _lines.Count && i < buf.Length; i++)
            {
                buf[i] = Board.Lines[_lines[i]];
            }
        }
    }

    public class JYUSB61902DOTask
    {
        private readonly List<int> _lines = new List<int>();

        public JYUSB61902DOTask(int boardNum)
        {
            Board.Open(boardNum);
        }

        public void AddChannel(int[] lines)
        {
            _lines.AddRange(lines);
        }

        public void RemoveChannel(int[] lines)
        {
            _lines.RemoveAll(l => Array.IndexOf(lines, l) >= 0);
        }

        public void WriteSinglePoint(bool[] buf)
        {
            for (int i = 0; i < _lines.Count && i < buf.Length; i++)
            {
                Board.Lines[_lines[i]] = buf[i];
            }
        }
    }

    public class CICounter
    {
        public uint InitialCount { get; set; }
        public CIClockSource ClockSource { get; set; }
        public CIGateSource GateSource { get; set; }
        public CountDirection Direction { get; set; }
    }

    public class CIMeasure
    {
        public MeasureType Type { get; set; }
    }

    public class JYUSB61902CITask
    {
        private readonly Stopwatch _clock = new Stopwatch();

        public JYUSB61902CITask(int boardNum, int counter)
        {
            Board.Open(boardNum);
        }

        public CIMode Mode { get; set; }
        public CICounter Counter { get; } = new CICounter();
        public CIMeasure Measure { get; } = new CIMeasure();

        public void Start()
        {
            _clock.Restart();
        }

        public void Stop()
        {
            _clock.Stop();
        }

        /// <summary>
        /// InitialCount plus (or, counting down, minus) the 1 kHz clock's ticks since Start.
        /// </summary>
        public void ReadCounter(ref uint value)
        {
            uint ticks = (uint)_clock.ElapsedMilliseconds;
            value = Counter.Direction == CountDirection.Up ? Counter.InitialCount + ticks : Counter.InitialCount - ticks;
        }

        public void ReadMeasure(ref double value)
        {
            value = Measure.Type == MeasureType.Frequency ? 1000 : Measure.Type == MeasureType.Period ? 0.001 : 0.0005;
        }
    }

    public class COClock
    {
        public COClockSource Source { get; set; }
    }

    public class COGate
    {
        public COGateSource Source { get; set; }
    }

    public class COPulseTime
    {
        public double High { get; set; }
        public double Low { get; set; }
    }

    public class COPulseTick
    {
        public uint High { get; set; }
        public uint Low { get; set; }
    }

    public class COPulseDutyCycleFrequency
    {
        public double Frequency { get; set; }
        public double DutyCycle { get; set; }
    }

    public class COPulse
    {
        public COPulseType Type { get; set; }
        public uint Count { get; set; }
        public COPulseTime Time { get; } = new COPulseTime();
        public COPulseTick Tick { get; } = new COPulseTick();
        public COPulseDutyCycleFrequency DutyCycleFrequency { get; } = new COPulseDutyCycleFrequency();
    }

    public class JYUSB61902COTask
    {
        public JYUSB61902COTask(int boardNum, int counter)
        {
            Board.Open(boardNum);
        }

        public COMode Mode { get; set; }
        public COClock Clock { get; } = new COClock();
        public COGate Gate { get; } = new COGate();
        public COPulse Pulse { get; } = new COPulse();

        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}
