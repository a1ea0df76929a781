/*
 * Holds the digital-input settings that a 5310 DI task configures: port channels, the sample
 * clock, the trigger and the signal routes to export. Every constructor here is internal. Each
 * parent builds its nested object (the external clock or the digital trigger) when it is
 * constructed, so those objects start non-null with fixed defaults. DISignalExport is the only
 * type that calls the driver. Arm connects the entries placed in Destination through the device
 * handle, and Reset disconnects them and empties the map.
 */
using System.Collections.Generic;

namespace PRITATIX
{
    /// <summary>
    /// Digital-input channel selected by port number; created only inside the library.
    /// </summary>
    public sealed class DIChannel
    {
        public int PortNum { set; get; }

        internal DIChannel(int portNum)
        {
            this.PortNum = portNum;
        }
    }

    public class DISampleClock
    {
        public DISampleClockSource Source { set; get; }
        public DIExternalSampleClock External { set; get; }
        /// <summary>
        /// Source starts as Internal, but External is still built, holding PFI0 and an expected
        /// rate of 10000.
        /// </summary>
        internal DISampleClock()
        {
            this.Source = DISampleClockSource.Internal;
            this.External = new DIExternalSampleClock();
        }
    }

    public class DIExternalSampleClock
    {
        public ClockTerminal Terminal { set; get; }
        public double ExpectedRate { set; get; }

        internal DIExternalSampleClock()
        {
            this.Terminal = ClockTerminal.PFI0;
            this.ExpectedRate = 10000;
        }
    }

    /// <summary>
    /// reTriggerCount is accepted but not stored, as in DOTrigger.
    /// </summary>
    public sealed class DITrigger
    {
        public DITriggerType Type { set; get; }
        public DITriggerMode Mode { set; get; }
        public uint PreTriggerSamples { set; get; }
        public DIDigitalTrigger Digital { set; get; }

        /// <summary>
        /// The digital trigger is created whatever type is passed, starting at PFI0 on a rising
        /// edge.
        /// </summary>
        internal DITrigger(DITriggerType type, int reTriggerCount, uint preTriggerSamples, DITriggerMode mode)
        {
            this.Digital = new DIDigitalTrigger();
            this.Type = type;
            this.PreTriggerSamples = preTriggerSamples;
            this.Mode = mode;
        }
    }

    public sealed class DIDigitalTrigger
    {
        public DIDigitalTriggerSource Source { set; get; }
        public DIDigitalTriggerEdge Edge { set; get; }

        internal DIDigitalTrigger()
        {
            this.Source = DIDigitalTriggerSource.PFI0;
            this.Edge = DIDigitalTriggerEdge.Rising;
        }
    }

    /// <summary>
    /// Routes of digital-input signals, connected at Start and removed at Stop.
    /// </summary>
    public class DISignalExport
    {
        private readonly JY5310Device devHandle;
        /// <summary>
        /// The map is keyed by destination, so each destination holds at most one source; assigning
        /// a destination again replaces its source.
        /// </summary>
        internal Dictionary<SignalExportDestination, DISignalExportSource> Destination { get; }

        /// <summary>
        /// Passes source, then destination, for each entry. The first nonzero return throws, and
        /// the routes connected before it stay connected.
        /// </summary>
        internal void Arm()
        {
            foreach (var route in this.Destination)
            {
                int errorCode = JY5310Import.PRITATIX_SignalRouting(this.devHandle.Handle, (int)route.Value, (int)route.Key);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
        }

        /// <summary>
        /// Disconnects by destination alone. Clear runs only after the loop, so a failing
        /// disconnect throws and leaves every entry in Destination.
        /// </summary>
        internal void Reset()
        {
            foreach (var destination in this.Destination.Keys)
            {
                int errorCode = JY5310Import.PRITATIX_DisconnectSignalRouting(this.devHandle.Handle, (int)destination);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            this.Destination.Clear();
        }

        internal DISignalExport(JY5310Device _devHandle)
        {
            this.devHandle = _devHandle;
            this.Destination = new Dictionary<SignalExportDestination, DISignalExportSource>();
        }
    }
}
