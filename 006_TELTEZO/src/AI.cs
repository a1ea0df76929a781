/*
 * Holds the analog-input configuration objects of a 5320 AI task: channels, sample clock, trigger
 * with its digital and analog blocks, record file, multi-card sync, advanced settings and signal
 * export. The top-level types have internal constructors, so callers get them from the task and
 * change them through properties. Each parent creates its nested objects when it is constructed,
 * so the external clock, the comparators and DSMode start non-null. Only AISignalExport calls the
 * driver: Arm connects the stored destination-to-source routes on the card handle, and Reset
 * disconnects them and empties the map.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TELTEZO
{
    /// <summary>
    /// Analog input channel; created only inside the library by AddChannel.
    /// </summary>
    public sealed class AIChannel
    {
        public int ChannelID { get; private set; }
        public double RangeLow { set; get; }
        public double RangeHigh { set; get; }
        public AIBandWidth BandWidth { set; get; }

        /// <summary>
        /// ChannelID has a private setter, so a channel keeps the ID it was created with, while its
        /// range and bandwidth stay editable.
        /// </summary>
        internal AIChannel(int channelId, double rangeLow, double rangeHigh, AIBandWidth bandWidth)
        {
            this.ChannelID = channelId;
            this.RangeLow = rangeLow;
            this.RangeHigh = rangeHigh;
            this.BandWidth = bandWidth;
        }
    }

    public class AISampleClock
    {
        public AISampleClockSource Source { set; get; }
        public AIExternalSampleClock External { set; get; }
        internal AISampleClock()
        {
            this.Source = AISampleClockSource.Internal;
            this.External = new AIExternalSampleClock();
        }
    }

    public class AIExternalSampleClock
    {
        public ClockTerminal Terminal { set; get; }
        public double ExpectedRate { set; get; }

        internal AIExternalSampleClock()
        {
            this.Terminal = ClockTerminal.PFI0;
            this.ExpectedRate = 1e+6;
        }
    }

    /// <summary>
    /// A ReTriggerCount below 0 means retrigger without limit. Digital and Analog always exist.
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { set; get; }
        public AITriggerMode Mode { set; get; }
        public AIDigitalTrigger Digital { set; get; }
        public AIAnalogTrigger Analog { set; get; }
        public int ReTriggerCount { set; get; }
        public uint PreTriggerSamples { set; get; }

        internal AITrigger(AITriggerType type, AITriggerMode mode, int reTriggerCount, uint preTriggerSamples)
        {
            // Both trigger blocks are built regardless of Type, so values set on one block are
            // still there after Type is switched away and back.
            this.Digital = new AIDigitalTrigger();
            this.Analog = new AIAnalogTrigger();
            this.Type = type;
            this.Mode = mode;
            this.ReTriggerCount = reTriggerCount;
            this.PreTriggerSamples = preTriggerSamples;
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { set; get; }
        public AIDigitalTriggerEdge Edge { set; get; }

        internal AIDigitalTrigger()
        {
            this.Source = AIDigitalTriggerSource.PFI0;
            this.Edge = AIDigitalTriggerEdge.Rising;
        }
    }

    /// <summary>
    /// Only the comparator chosen by Comparator is sent to the driver.
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { set; get; }
        public AIAnalogTriggerComparator Comparator { set; get; }
        public AIAnalogEdgeComparator Edge { set; get; }
        public AIAnalogHysteresisComparator Hysteresis { set; get; }
        public AIAnalogWindowComparator Window { set; get; }

        internal AIAnalogTrigger()
        {
            this.Source = AIAnalogTriggerSource.Channel_0;
            // All three comparator objects are built, and Edge is the default choice. Switching
            // Comparator picks up whatever values that comparator object already holds.
            this.Comparator = AIAnalogTriggerComparator.Edge;
            this.Edge = new AIAnalogEdgeComparator();
            this.Hysteresis = new AIAnalogHysteresisComparator();
            this.Window = new AIAnalogWindowComparator();
        }
    }

    /// <summary>
    /// Threshold starts at 0.0 and Slope at the zero value of AIAnalogTriggerEdge. This class has a
    /// public default constructor.
    /// </summary>
    public class AIAnalogEdgeComparator
    {
        public double Threshold { set; get; }
        public AIAnalogTriggerEdge Slope { set; get; }
    }

    /// <summary>
    /// LowThreshold has no initializer, so a new hysteresis band spans 0.0 to 3.0.
    /// </summary>
    public class AIAnalogHysteresisComparator
    {
        public double HighThreshold { set; get; } = 3.0;
        public double LowThreshold { set; get; }
        public AIAnalogTriggerEdge Slope { set; get; }
    }

    /// <summary>
    /// A new window spans 0.0 to 3.0, and Condition starts at the zero value of
    /// AIAnalogWindowCondition.
    /// </summary>
    public class AIAnalogWindowComparator
    {
        public double HighThreshold { set; get; } = 3.0;
        public double LowThreshold { set; get; }
        public AIAnalogWindowCondition Condition { set; get; }
    }

    /// <summary>
    /// Record mode settings: the file to write and, for a finite record, its length in seconds.
    /// </summary>
    public sealed class AIRecord
    {
        public string FilePath { set; get; }
        public RecordMode Mode { set; get; }
        public double Length { set; get; }

        internal AIRecord()
        {
            // The default file is placed in the process's current directory and named from local
            // time, down to the second, plus .bin. Records created within the same second
            // therefore get the same default path.
            this.FilePath = Path.Combine(Environment.CurrentDirectory, DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin");
            this.Mode = RecordMode.Finite;
            this.Length = 1.0;
        }
    }

    /// <summary>
    /// Multi-card sync settings; an independent card uses none of the routings.
    /// </summary>
    public sealed class AISync
    {
        public SyncTopology Topology { set; get; }
        public SyncTriggerRouting TriggerRouting { set; get; }
        public SyncPulseRouting PulseRouting { set; get; }

        internal AISync(JY5320AITask task)
        {
            // Defaults to an independent card, with the trigger and pulse routings set to two
            // different PXI trigger lines.
            this.Topology = SyncTopology.Independent;
            this.TriggerRouting = SyncTriggerRouting.PXI_Trig0;
            this.PulseRouting = SyncPulseRouting.PXI_Trig1;
        }
    }

    /// <summary>
    /// Dual storage mode (DSMode) and the other advanced settings.
    /// </summary>
    public sealed class AIAdvanced
    {
        public DSMode DSMode { set; get; }

        internal AIAdvanced()
        {
            // DSMode is created here, so DSMode.Enable can be read at once; Enable starts false.
            this.DSMode = new DSMode();
        }
    }

    public sealed class DSMode
    {
        public bool Enable { set; get; }
    }

    /// <summary>
    /// Routes of analog-input signals, connected at Start and removed at Stop.
    /// </summary>
    public class AISignalExport
    {
        private readonly JY5320Device devHandle;
        /// <summary>
        /// The map is keyed by destination, so each destination holds at most one source, and a new
        /// assignment replaces the old one.
        /// </summary>
        internal Dictionary<SignalExportDestination, AISignalExportSource> Destination { get; }

        /// <summary>
        /// Passes source, then destination, to the driver for each entry. The first nonzero return
        /// throws, and the routes made before it stay connected.
        /// </summary>
        internal void Arm()
        {
            foreach (var route in this.Destination)
            {
                int errorCode = JY5320Import.TELTEZO_SignalRouting(this.devHandle.Handle, (int)route.Value, (int)route.Key);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
        }

        /// <summary>
        /// Clear runs only after every disconnect succeeds; a failing call throws and leaves all
        /// entries in place.
        /// </summary>
        internal void Reset()
        {
            foreach (var destination in this.Destination.Keys)
            {
                int errorCode = JY5320Import.TELTEZO_DisconnectSignalRouting(this.devHandle.Handle, (int)destination);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            this.Destination.Clear();
        }

        internal AISignalExport(JY5320Device _devHandle)
        {
            this.devHandle = _devHandle;
            this.Destination = new Dictionary<SignalExportDestination, AISignalExportSource>();
        }
    }
}
