// Stand-in for the driver library JYUSB61903 (AI, AO, DI, DO, CI and CO tasks of the USB-61903), which no folder holds: a
// plain device. Board 0 opens; channel c at sample k reads 0.1 * (c + 1) * sin(2 pi k / 100) volts; a finite or continuous
// run gets its samples at the sample rate since Start, a finite one up to the requested samples (a read, or the wait for a
// finite run's end, waits for them, up to its timeout); AO writes are kept; a DI read gives back what DO last wrote on the same lines; a counter
// counts a 1 kHz clock from Start, and measures a 1 kHz, 50 % duty input. The AI, AO, DI and DO tasks take their common
// members from the shared stubs/StubDevice.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using StubDevice;

namespace JYUSB61903
{
    public enum AIMode { Finite, Continuous }
    public enum AOMode { Finite, ContinuousWrapping, ContinuousNoWrapping }
    public enum AOTriggerType { NoTrigger, DigitalLevel }
    public enum AODigitalTriggerEdge { Rising, Falling }
    public enum CIMode { Counting, OneShot }
    public enum CIClockSource { Internal, ExtClk }
    public enum CIGateSource { Internal, External }
    public enum CIClockEdge { Rising, Falling }
    public enum CountDirection { Up, Down }
    public enum MeasureType { Frequency, Period, PulseWidth }
    public enum COMode { GeneratePulseTrain, OneShot, OneShotTick, OneShotTrigger, OneShotTriggerTicks, PulseFreq, PulseTime, PulseTicks }
    public enum COPulseType { PulseFreq, PulseTime, PulseTick }
    public enum COClockSource { Internal, External }
    public enum COGateSource { Internal, External }

    internal static class Card
    {
        internal static readonly Board Board = new Board("JYUSB61903");
    }

    public class JYUSB61903AITask : AITask
    {
        public JYUSB61903AITask(int boardNum)
        {
            Card.Board.Open(boardNum);
        }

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
    }

    public class AOTrigger
    {
        public AOTriggerType Type { get; set; }
        public AODigitalTrigger Digital { get; } = new AODigitalTrigger();
        public uint Delay { get; set; }
        public int ReTriggerCount { get; set; }
    }

    public class JYUSB61903AOTask : AOTask
    {
        public JYUSB61903AOTask(int boardNum)
        {
            Card.Board.Open(boardNum);
        }

        public List<int> Channels { get { return AddedChannels; } }
        public AOMode Mode { get; set; }
        public AOTrigger Trigger { get; } = new AOTrigger();

        public void AddChannel(int channel, double rangeLow, double rangeHigh)
        {
            AddedChannels.Add(channel);
        }
    }

    public class JYUSB61903DITask : DITask
    {
        public JYUSB61903DITask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        public void RemoveChannel(int[] lines)
        {
            AddedLines.RemoveAll(l => Array.IndexOf(lines, l) >= 0);
        }
    }

    public class JYUSB61903DOTask : DOTask
    {
        public JYUSB61903DOTask(int boardNum)
            : base(Card.Board)
        {
            Card.Board.Open(boardNum);
        }

        public void RemoveChannel(int[] lines)
        {
            AddedLines.RemoveAll(l => Array.IndexOf(lines, l) >= 0);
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
        public CIClockSource ClockSource { get; set; }
        public CIClockEdge ClockEdge { get; set; }
        public double ExternalClockRate { get; set; }
    }

    public class JYUSB61903CITask
    {
        private readonly Stopwatch _clock = new Stopwatch();

        public JYUSB61903CITask(int boardNum, int counter)
        {
            Card.Board.Open(boardNum);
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
        public double PulseHighTime { get; set; }
        public double PulseLowTime { get; set; }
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

    public class JYUSB61903COTask
    {
        public JYUSB61903COTask(int boardNum, int counter)
        {
            Card.Board.Open(boardNum);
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
