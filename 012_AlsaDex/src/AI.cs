/*
 * Settings objects for an analog input task: channels with range and terminal, the sample clock,
 * the trigger with its digital and analog comparators, the convert rate, recording and signal
 * routes. Most are plain property holders whose constructors set the defaults. Those defaults are
 * the internal clock with an expected external rate of 1e6 on PFI0, and a one-second circular
 * recording to a file named after the current time. The clock and trigger constructors are
 * internal, so only code in this assembly creates those objects.
 */
using System;

namespace AlsaDex
{
    public sealed class AIChannel
    {
        /// <summary>
        /// Fixed at construction; the ranges and terminal can still be changed later.
        /// </summary>
        public int ChannelID { get; private set; }

        public double RangeLow { get; set; }

        public double RangeHigh { get; set; }

        public AITerminal Terminal { get; set; }

        /// <summary>
        /// Takes the ranges as given; nothing here checks that rangeLow is below rangeHigh.
        /// </summary>
        public AIChannel(int channelId, double rangeLow, double rangeHigh, AITerminal terminalCfg)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Terminal = terminalCfg;
        }
    }

    public class AISampleClock
    {
        public AISampleClockSource Source { get; set; }

        public AIExternalSampleClock External { get; set; }

        /// <summary>
        /// External is filled even though Source starts as Internal, so callers can set the
        /// external terminal and rate before switching Source, without a null check.
        /// </summary>
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }
    }

    public class AIExternalSampleClock
    {
        public ClockTerminal Terminal { get; set; }

        public double ExpectedRate { get; set; }

        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.PFI0;
            ExpectedRate = 1e+6;
        }
    }

    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }

        public AITriggerMode Mode { get; set; }

        public AIDigitalTrigger Digital { get; set; }

        public AIAnalogTrigger Analog { get; set; }

        /// <summary>
        /// A negative count retriggers without end.
        /// </summary>
        public int ReTriggerCount { get; set; }

        public uint PreTriggerSamples { get; set; }

        /// <summary>
        /// Both the digital and the analog settings are created whatever the type, so changing Type
        /// later needs no new objects.
        /// </summary>
        internal AITrigger(AITriggerType type, AITriggerMode mode, int retriggerCount, uint preTriggerSamples)
        {
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
            Type = type;
            Mode = mode;
            ReTriggerCount = retriggerCount;
            PreTriggerSamples = preTriggerSamples;
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }

        public AIDigitalTriggerEdge Edge { get; set; }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }

        public AIAnalogTriggerComparator Comparator { get; set; }

        /// <summary>
        /// The three comparator objects are get-only and exist side by side; callers change their
        /// values, not the objects. Comparator chooses among them.
        /// </summary>
        public AIAnalogEdgeComparator Edge { get; } = new AIAnalogEdgeComparator();

        public AIAnalogHysteresisComparator Hysteresis { get; } = new AIAnalogHysteresisComparator();

        public AIAnalogWindowComparator Window { get; } = new AIAnalogWindowComparator();
    }

    public class AIAnalogEdgeComparator
    {
        public AIAnalogTriggerEdge Slope { get; set; }

        public double Threshold { get; set; }
    }

    public class AIAnalogHysteresisComparator
    {
        public AIAnalogTriggerEdge Slope { get; set; }

        public double HighThreshold { get; set; }

        public double LowThreshold { get; set; }
    }

    public class AIAnalogWindowComparator
    {
        public AIAnalogWindowCondition Condition { get; set; }

        public double HighThreshold { get; set; }

        public double LowThreshold { get; set; }
    }

    public sealed class AIAdvanced
    {
        /// <summary>
        /// Rate of the conversions within one scan; -1, the initial value, leaves it to the driver.
        /// </summary>
        public double ConvertRate { get; set; } = -1;
    }

    public sealed class AIRecord
    {
        public string FilePath { get; set; }

        public AIRecordMode Mode { get; set; }

        /// <summary>
        /// Seconds to record in CircularBuffer mode.
        /// </summary>
        public double Length { get; set; }

        public AIRecord()
        {
            // The default name is the local date and time to the second plus .bin, joined with a
            // backslash to the current directory. Two records made in the same second get the same
            // path.
            FilePath = Environment.CurrentDirectory + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin";
            Mode = AIRecordMode.CircularBuffer;
            // Together with CircularBuffer, this default records one second.
            Length = 1.0;
        }
    }

    /// <summary>
    /// Routes of AI signals to terminals, armed at Start and removed at Stop. No caller adds a
    /// route, so there is none to connect.
    /// </summary>
    public class AISignalExport
    {
        private readonly AlsaDexDevice devHandle;

        internal AISignalExport(AlsaDexDevice _devHandle)
        {
            this.devHandle = _devHandle;
        }

        internal void Arm()
        {
        }

        internal void Reset()
        {
        }
    }
}
