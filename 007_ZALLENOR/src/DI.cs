using System;

namespace ZALLENOR
{
    /// <summary>
    /// One DI port, as JY5500DITask adds it.
    /// </summary>
    public sealed class DIChannel
    {
        public int PortNum { get; set; }

        internal DIChannel(int portNum)
        {
            PortNum = portNum;
        }
    }

    /// <summary>
    /// Holds the DI trigger settings. Digital is kept whatever Type is, but it only matters when
    /// Type is Digital.
    /// </summary>
    public sealed class DITrigger
    {
        public DITriggerType Type { get; set; }
        public DITriggerMode Mode { get; set; }
        public DIDigitalTrigger Digital { get; set; }
        public UInt32 PreTriggerSamples { get; set; }

        internal DITrigger(DITriggerType type, int reTriggerCount, UInt32 preTriggerSamples, DITriggerMode mode)
        {
            Digital = new DIDigitalTrigger();
            Type = type;
            PreTriggerSamples = preTriggerSamples;
            Mode = mode;
        }
    }

    public sealed class DIDigitalTrigger
    {
        public DIDigitalTriggerSource Source { get; set; }
        public DIDigitalTriggerEdge Edge { get; set; }

        internal DIDigitalTrigger()
        {
            Source = DIDigitalTriggerSource.PFI0;
            Edge = DIDigitalTriggerEdge.Rising;
        }
    }

    public class DISampleClock
    {
        public DISampleClockSource Source { get; set; }
        public DIExternalSampleClock External { get; set; }

        internal DISampleClock()
        {
            Source = DISampleClockSource.Internal;
            External = new DIExternalSampleClock();
        }
    }

    public class DIExternalSampleClock
    {
        public ClockTerminal Terminal { get; set; }
        public double ExpectedRate { get; set; }

        internal DIExternalSampleClock()
        {
            Terminal = ClockTerminal.ECLK;
            ExpectedRate = 10000;
        }
    }

    /// <summary>
    /// DI offers no call that adds a route, so Arm and Reset have nothing to send.
    /// </summary>
    public class DISignalExport
    {
        private readonly JY5500Device devHandle;

        internal void Arm()
        {
        }

        internal void Reset()
        {
        }

        internal DISignalExport(JY5500Device _devHandle)
        {
            devHandle = _devHandle;
        }
    }
}
