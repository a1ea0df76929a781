/*
 * Digital-input configuration objects hold per-task settings: channel line, sample clock source
 * with external-clock defaults, trigger type/mode with a digital edge trigger, and signal-export
 * routes. DISignalExport is the only part that calls the native driver. Add only records a route
 * in its Destination map. Arm pushes every recorded route to the device through the shared device
 * handle. Clear, ClearAll and Reset disconnect routes on the device and then drop them from the
 * map, so routes take effect only between Arm and a disconnect.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;

namespace VALDERIX
{
    public sealed class DIChannel
    {
        public int LineNum { get; set; }

        internal DIChannel(int lineNum)
        {
            LineNum = lineNum;
        }

    }
    public class DISampleClock
    {
        public DISampleClockSource Source  { get; set; }
        public DIExternalSampleClock External { get; set; }

        internal DISampleClock()
        {
            // A new clock defaults to the internal source. The external settings (PFI0 terminal,
            // expected rate 10000) are still created so they are ready if Source is switched.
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
            Terminal = ClockTerminal.PFI0;
            ExpectedRate = 10000;
        }
    }
    public class DISignalExport
    {
        private readonly JY5113Device devHandle;

        /// <summary>
        /// Maps each destination terminal to the source enum's name as a string. A destination can
        /// carry only one source, but one source may feed several destinations.
        /// </summary>
        internal Dictionary <SignalExportDestination, string> Destination { get; }

        public void Add(DISignalExportSource source, SignalExportDestination destination)
        {
            // A destination already in use is rejected rather than overwritten, and the message
            // names the source it currently exports.
            if (this.Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    String.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destination), this.Destination[destination]));
            }
            this.Destination.Add(destination, source.ToString());
        }

        public void Add(DISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time. If destinations[2] is taken, destinations[0] and
            // [1] stay recorded when the exception is thrown. A list naming the same destination
            // twice throws on its second occurrence.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (this.Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        String.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                        Enum.GetName(typeof(SignalExportDestination), destinations[i]), this.Destination[destinations[i]]));
                }
                this.Destination.Add(destinations[i], source.ToString());
            }
        }

        public void Clear(SignalExportDestination destination)
        {
            if (!(this.Destination.ContainsKey(destination)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    String.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            // The native disconnect runs before the map entry is removed, so a failed call leaves
            // the route recorded.
            int ret = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            this.Destination.Remove(destination);
        }

        public void ClearAll()
        {
            // A failed disconnect throws before the map is cleared. All entries then remain,
            // including those already disconnected on the device.
            foreach (var i in this.Destination.Keys)
            {
                int ret = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)i);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            this.Destination.Clear();
        }

        /// <summary>
        /// Routes are applied in dictionary key order, and the first native error stops the
        /// remaining routings.
        /// </summary>
        internal void Arm()
        {
            DISignalExportSource ese;
            foreach (var i in this.Destination.Keys)
            {
                // The stored name is parsed back to the enum to get the numeric source code. A
                // name that does not parse is skipped without routing.
                if (Enum.TryParse(this.Destination[i], out ese))
                {
                    int ret = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, (int)ese, (int)i);
                    if (ret != 0)
                    {
                        throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same disconnect-then-clear sequence as ClearAll, for internal callers.
        /// </summary>
        internal void Reset()
        {
            foreach (var i in this.Destination.Keys)
            {
                int ret = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)i);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            this.Destination.Clear();
        }

        internal DISignalExport(JY5113Device _deviceHandle)
        {
            devHandle = _deviceHandle;

            this.Destination = new Dictionary<SignalExportDestination, string>();
        }

    }
    public sealed class DITrigger
    {
        public DITriggerType Type { get; set; }

        public DITriggerMode Mode { get; set; }
        public DIDigitalTrigger Digital { get; set; }

        public UInt32 PreTriggerSamples { get; set; }

        /// <summary>
        /// Defaults give an immediate start trigger with no pre-trigger samples and a rising-edge
        /// digital trigger on PFI0.
        /// </summary>
        internal DITrigger(DITriggerType type = DITriggerType.Immediate, int retriggerCount = 0, UInt32 preTriggerSamples = 0, DITriggerMode mode = DITriggerMode.Start)
        {
            this.Digital = new DIDigitalTrigger(DIDigitalTriggerEdge.Rising);
            this.Mode = mode;
            this.Type = type;
            this.PreTriggerSamples = preTriggerSamples;
        }
    }
    public sealed class DIDigitalTrigger
    {
        public DIDigitalTriggerSource Source { get; set; }

        public DIDigitalTriggerEdge Edge{ get; set; }

        internal DIDigitalTrigger(DIDigitalTriggerEdge edge = DIDigitalTriggerEdge.Rising)
        {
            Source = DIDigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
}
