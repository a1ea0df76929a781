using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace ZALDARIX
{
    /// <summary>
    /// JY9813 AI task: channels, mode, sample rate and analog trigger are kept here and sent to the
    /// card on Start, as the program's 9813 tasks and config forms use it.
    /// </summary>
    public sealed class JY9813AITask
    {
        /// <summary>
        /// Creates a JY9813AITask on the board in the given slot.
        /// </summary>
        /// <param name="slotNumber">Slot number of the board.</param>
        public JY9813AITask(int slotNumber)
        {
            _devHandle = JY9813Device.GetInstance((ushort)slotNumber);
            // Defaults are 10 MS/s, 1000 samples per channel, finite mode and an immediate start trigger.
            SampleRate = 10000000.0;
            SamplesToAcquire = 1000;
            Mode = AIMode.Finite;
            Trigger = new AITrigger();
        }

        /// <summary>
        /// Gets or sets the AI mode.
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the sample rate (Sa/s).
        /// </summary>
        public double SampleRate { get; set; }

        /// <summary>
        /// Gets or sets the samples per channel to acquire.
        /// </summary>
        public ulong SamplesToAcquire { get; set; }

        /// <summary>
        /// Gets the samples per channel ready in the card's buffer; 0 while the task is not started.
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                if (!_aiStarted)
                {
                    return 0;
                }
                Check(JY9813Import.ZALDARIX_AI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun));
                return _availableSamples;
            }
        }

        /// <summary>
        /// Gets the AITrigger object which is used to configure triggering parameters.
        /// </summary>
        public AITrigger Trigger { get; }

        /// <summary>
        /// Adds channels with one range, coupling and impedance. An ID out of the card's channels or
        /// already added is rejected and nothing is added.
        /// </summary>
        public void AddChannel(int[] channelIDs, double rangeLow, double rangeHigh, AICoupling coupling, AIImpedance impedance)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            foreach (int channelID in channelIDs)
            {
                if (channelID < 0 || channelID >= _devHandle.ChannelCount || _channels.Exists(t => t.ChannelID == channelID))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Number Parameter Invalid");
                }
            }
            foreach (int channelID in channelIDs)
            {
                _channels.Add(new AIChannel { ChannelID = channelID, RangeLow = rangeLow, RangeHigh = rangeHigh, Coupling = coupling, Impedance = impedance });
            }
        }

        /// <summary>
        /// Removes one channel by ID, or every channel when channelID is -1.
        /// </summary>
        public void RemoveChannel(int channelID)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            _channels.RemoveAll(t => channelID == -1 || t.ChannelID == channelID);
        }

        /// <summary>
        /// Reads scaled data, one column a channel.
        /// </summary>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            double[] buf1D = new double[buf.Length];
            ReadData(ref buf1D, samplesPerChannel, timeout);
            Buffer.BlockCopy(buf1D, 0, buf, 0, buf.Length * 8);
        }

        /// <summary>
        /// Reads scaled data, filling the whole buffer.
        /// </summary>
        public void ReadData(ref double[,] buf, int timeout)
        {
            ReadData(ref buf, buf.Length / _channels.Count, timeout);
        }

        /// <summary>
        /// Reads scaled data, channels interleaved.
        /// </summary>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been not started.");
            }
            if (buf.Length < samplesPerChannel * _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "BufferCannotEnough");
            }
            uint nActualRead;
            Check(JY9813Import.ZALDARIX_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out nActualRead));
        }

        /// <summary>
        /// Reads scaled data, filling the whole buffer.
        /// </summary>
        public void ReadData(ref double[] buf, int timeout)
        {
            ReadData(ref buf, buf.Length / _channels.Count, timeout);
        }

        /// <summary>
        /// Waits up to timeout ms (-1 without limit) until the card has transferred SamplesToAcquire samples per
        /// channel. A task not started counts as done; a continuous or frame task never is.
        /// </summary>
        public bool WaitUntilDone(int timeout = -1)
        {
            if (!_aiStarted)
            {
                return true;
            }
            if (Mode != AIMode.Finite)
            {
                return false;
            }
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                Check(JY9813Import.ZALDARIX_AI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun));
                if (_transferedSamples >= SamplesToAcquire)
                {
                    return true;
                }
                if (timeout != -1 && watch.ElapsedMilliseconds >= timeout)
                {
                    return false;
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Sends channels, mode, sample rate, samples to acquire and trigger to the card, then starts it.
        /// </summary>
        public void Start()
        {
            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "NoChannelAdded");
            }
            if (SampleRate < _devHandle.MinSampleRate || SampleRate > _devHandle.MaxSampleRate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sampling rate exceeds limit");
            }
            byte[] channelNum = new byte[_channels.Count];
            double[] regionLow = new double[_channels.Count];
            double[] regionHigh = new double[_channels.Count];
            int[] coupling = new int[_channels.Count];
            int[] impedance = new int[_channels.Count];
            for (int i = 0; i < _channels.Count; ++i)
            {
                channelNum[i] = (byte)_channels[i].ChannelID;
                regionLow[i] = _channels[i].RangeLow;
                regionHigh[i] = _channels[i].RangeHigh;
                coupling[i] = (int)_channels[i].Coupling;
                impedance[i] = (int)_channels[i].Impedance;
            }
            double actualSampleRate;
            // NFinite and MultiSample (the forms' "Frame") run finite blocks that retrigger without limit.
            bool frames = Mode == AIMode.NFinite || Mode == AIMode.MultiSample;
            Check(JY9813Import.ZALDARIX_AI_EnableChannel(_devHandle.Handle, _channels.Count, channelNum, regionLow, regionHigh, coupling, impedance));
            Check(JY9813Import.ZALDARIX_AI_SetMode(_devHandle.Handle, Mode == AIMode.Continuous ? JY9813Import.ZALDARIX_Continuous : JY9813Import.ZALDARIX_Finite));
            Check(JY9813Import.ZALDARIX_AI_SetSampleRate(_devHandle.Handle, SampleRate, out actualSampleRate));
            Check(JY9813Import.ZALDARIX_AI_SetSamplesToAcquire(_devHandle.Handle, SamplesToAcquire));
            Check(JY9813Import.ZALDARIX_AI_SetReTriggerCount(_devHandle.Handle, frames ? UInt64.MaxValue : 0));
            Check(ConfigTrigger());
            Check(JY9813Import.ZALDARIX_AI_Start(_devHandle.Handle));
            _aiStarted = true;
            _devHandle.AddRuningTask(GetHashCode());
        }

        /// <summary>
        /// Stops the task; the card is stopped only while the task runs.
        /// </summary>
        public void Stop()
        {
            _devHandle.RemoveRuningTask(GetHashCode());
            if (_aiStarted)
            {
                _aiStarted = false;
                Check(JY9813Import.ZALDARIX_AI_Stop(_devHandle.Handle));
            }
        }

        /// <summary>
        /// Sends the trigger type to the start or the reference trigger (the other gets Immediate),
        /// then the analog comparator settings. Results are OR-ed, as the other AI tasks do.
        /// </summary>
        private int ConfigTrigger()
        {
            IntPtr h = _devHandle.Handle;
            int err = JY9813Import.ZALDARIX_AI_SetPreTriggerSamples(h, Trigger.PreTriggerSamples);
            bool start = Trigger.Mode == AITriggerMode.Start;
            err |= JY9813Import.ZALDARIX_AI_SetStartTriggerType(h, start ? (int)Trigger.Type : JY9813Import.ZALDARIX_TriggerType_Immediately);
            err |= JY9813Import.ZALDARIX_AI_SetReferenceTriggerType(h, start ? JY9813Import.ZALDARIX_TriggerType_Immediately : (int)Trigger.Type);
            if (Trigger.Type != AITriggerType.Analog)
            {
                return err;
            }
            AIAnalogTrigger a = Trigger.Analog;
            switch (a.Comparator)
            {
                case AIAnalogTriggerComparator.Edge:
                    err |= start ? JY9813Import.ZALDARIX_AI_SetAnalogEdgeStartTrigger(h, (uint)a.Source, (int)a.Edge.Slope, a.Edge.Threshold)
                                 : JY9813Import.ZALDARIX_AI_SetAnalogEdgeReferenceTrigger(h, (uint)a.Source, (int)a.Edge.Slope, a.Edge.Threshold);
                    break;
                case AIAnalogTriggerComparator.Hysteresis:
                    err |= start ? JY9813Import.ZALDARIX_AI_SetAnalogHysteresisStartTrigger(h, (uint)a.Source, (int)a.Hysteresis.Slope, a.Hysteresis.HighThreshold, a.Hysteresis.LowThreshold)
                                 : JY9813Import.ZALDARIX_AI_SetAnalogHysteresisReferenceTrigger(h, (uint)a.Source, (int)a.Hysteresis.Slope, a.Hysteresis.HighThreshold, a.Hysteresis.LowThreshold);
                    break;
                default:
                    err |= start ? JY9813Import.ZALDARIX_AI_SetAnalogWindowStartTrigger(h, (uint)a.Source, (int)a.Window.Condition, a.Window.HighThreshold, a.Window.LowThreshold)
                                 : JY9813Import.ZALDARIX_AI_SetAnalogWindowReferenceTrigger(h, (uint)a.Source, (int)a.Window.Condition, a.Window.HighThreshold, a.Window.LowThreshold);
                    break;
            }
            return err;
        }

        /// <summary>
        /// Throws the driver's code with its text when a call did not succeed.
        /// </summary>
        private static void Check(int errorCode)
        {
            if (errorCode != SolbeNorCode.Success)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
        }

        private readonly JY9813Device _devHandle;
        private readonly List<AIChannel> _channels = new List<AIChannel>();
        private bool _aiStarted;
        private ulong _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
    }

    /// <summary>
    /// One channel of a JY9813AITask.
    /// </summary>
    internal sealed class AIChannel
    {
        public int ChannelID;
        public double RangeLow;
        public double RangeHigh;
        public AICoupling Coupling;
        public AIImpedance Impedance;
    }

    /// <summary>
    /// Trigger settings; the default is an immediate start trigger with no pre-trigger samples.
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; } = AITriggerType.Immediate;
        public AITriggerMode Mode { get; set; } = AITriggerMode.Start;
        public AIAnalogTrigger Analog { get; } = new AIAnalogTrigger();
        public uint PreTriggerSamples { get; set; }
    }

    /// <summary>
    /// Analog trigger: only the comparator chosen by Comparator is sent.
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerComparator Comparator { get; set; }
        public AIAnalogEdgeComparator Edge { get; } = new AIAnalogEdgeComparator();
        public AIAnalogHysteresisComparator Hysteresis { get; } = new AIAnalogHysteresisComparator();
        public AIAnalogWindowComparator Window { get; } = new AIAnalogWindowComparator();
    }

    public sealed class AIAnalogEdgeComparator
    {
        public AIAnalogTriggerEdge Slope { get; set; }
        public double Threshold { get; set; }
    }

    public sealed class AIAnalogHysteresisComparator
    {
        public AIAnalogTriggerEdge Slope { get; set; }
        public double HighThreshold { get; set; }
        public double LowThreshold { get; set; }
    }

    public sealed class AIAnalogWindowComparator
    {
        public AIAnalogWindowCondition Condition { get; set; }
        public double HighThreshold { get; set; }
        public double LowThreshold { get; set; }
    }

    /// <summary>
    /// AI mode; NFinite and MultiSample are the frame modes of the PCIe and PXIe forms.
    /// </summary>
    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        NFinite = 2,
        MultiSample = 3,
    }

    /// <summary>
    /// Channel coupling, valued as ZALDARIX_AI_DC_Couple / ZALDARIX_AI_AC_Couple.
    /// </summary>
    public enum AICoupling
    {
        DC = 0,
        AC = 1,
    }

    /// <summary>
    /// Channel impedance, valued as ZALDARIX_AI_OHM_1M / ZALDARIX_AI_OHM_50.
    /// </summary>
    public enum AIImpedance
    {
        ImpedanceHigh = 0,
        Impedance50Ohm = 1,
    }

    /// <summary>
    /// Trigger type, valued as the ZALDARIX_TriggerType_* codes.
    /// </summary>
    public enum AITriggerType
    {
        Immediate = 0,
        Analog = 3,
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference = 1,
    }

    public enum AIAnalogTriggerSource
    {
        Channel_0 = 0,
        Channel_1 = 1,
        Channel_2 = 2,
        Channel_3 = 3,
    }

    public enum AIAnalogTriggerComparator
    {
        Edge = 0,
        Hysteresis = 1,
        Window = 2,
    }

    public enum AIAnalogTriggerEdge
    {
        Rising = 0,
        Falling = 1,
    }

    public enum AIAnalogWindowCondition
    {
        Entering = 0,
        Leaving = 1,
    }
}
