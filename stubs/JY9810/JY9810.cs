// Stand-in for the driver library JY9810 (AI task of the 9815/9817 cards), which no folder holds: a plain device. Board 0
// opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite or frame run has the requested
// samples ready at once, a continuous one gets them at the sample rate since Start (a read waits for them, up to its timeout).
using System;
using System.Collections.Generic;
using System.Diagnostics;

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

    public class JY9810AITask
    {
        private readonly List<int> _channels = new List<int>();
        private readonly Stopwatch _clock = new Stopwatch();
        private long _sample;

        public JY9810AITask(int boardNum)
        {
            if (boardNum != 0)
            {
                throw new ArgumentException("No JY9810 board " + boardNum);
            }
        }

        public AIMode Mode { get; set; }
        public double SampleRate { get; set; } = 1000;
        public ulong SamplesToAcquire { get; set; } = 1000;
        public bool DisableCalibration { get; set; }
        public AITrigger Trigger { get; } = new AITrigger();
        public ulong AvailableSamples { get { return Mode == AIMode.Continuous ? (ulong)Math.Max(0, Produced - _sample) : SamplesToAcquire; } }

        /// <summary>
        /// Samples per channel produced since Start at the sample rate.
        /// </summary>
        private long Produced { get { return (long)(_clock.Elapsed.TotalSeconds * SampleRate); } }

        public void AddChannel(int[] channels, double rangeLow, double rangeHigh, AICoupling coupling, AIImpedance impedance)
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

        private double Value(long k, int channel)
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
    }
}
