/*
 * Keeps one counter channel's list of signal routes, each from a counter source to an export
 * destination, and makes the device routing calls from that list. Add only records routes. Arm,
 * called by the task's Start, turns each recorded route into a routing call. Reset, called by
 * Stop, disconnects the routes but keeps the list, so the next Start routes them again. Clear and
 * ClearAll disconnect on the device and also drop the entries. Sources are stored as enum names in
 * strings and are parsed back when Arm runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDALIA
{
    public class COSignalExport
    {
        private readonly JY5211Device devHandle;
        readonly int _channel;
        /// <summary>
        /// Maps each destination to the name of the source routed there. A destination can hold
        /// only one route, and both Add overloads refuse a destination that is already present.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }

        /// <summary>
        /// Only records the route; nothing reaches the device until Arm runs at task start.
        /// </summary>
        public void Add(COSignalExportSource source, SignalExportDestination destination)
        {
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        public void Add(COSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Destinations are checked and added one at a time. A duplicate at index 2 throws
            // after indexes 0 and 1 were already added, and those two stay listed.
            for (Int32 i = 0; i < destinations.Count; i++)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        public void Clear(SignalExportDestination destination)
        {
            // The device is disconnected before the entry is removed. If the disconnect call
            // fails, the route stays listed and a later Clear or ClearAll can try again.
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            Int32 err = SolbeNor.Success;
            err = JY5211Import.MELDALIA_DisconnectSignalRouting(this.devHandle.Handle, (Int32)destination);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }
            Destination.Remove(destination);
        }

        public void ClearAll()
        {
            Int32 err = SolbeNor.Success;
            SignalExportDestination[] keyArray = this.Destination.Keys.ToArray();
            foreach (SignalExportDestination key in keyArray)
            {
                err = JY5211Import.MELDALIA_DisconnectSignalRouting(this.devHandle.Handle, (Int32)key);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                }
            }
            // Reached only when every disconnect succeeded. A failure partway through leaves all
            // entries listed, including those already disconnected.
            Destination.Clear();
        }

        internal void Arm()
        {
            Int32 err = SolbeNor.Success;
            SignalExportDestination[] keyArray = this.Destination.Keys.ToArray();
            foreach (SignalExportDestination key in keyArray)
            {
                COSignalExportSource enumValue;
                // Add stores the enum's ToString, so TryParse recovers the same member. An entry
                // whose string does not parse is skipped and gets no routing call.
                if (Enum.TryParse<COSignalExportSource>(this.Destination[key], out enumValue) == true)
                {
                    Int32 sourceSignal = 0;
                    // For a channel outside 0 to 7, or a source other than CO_Source, the helper
                    // leaves sourceSignal at 0, and 0 is what gets routed.
                    GetSourceSignalForChannel(enumValue, ref sourceSignal);
                    err = JY5211Import.MELDALIA_SignalRouting(this.devHandle.Handle, sourceSignal, (Int32)key);
                    if (err != SolbeNor.Success)
                    {
                        throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                    }
                }
            }
        }

        /// <summary>
        /// Called by Stop; the routes stay listed, so the next Start arms them again.
        /// </summary>
        internal void Reset()
        {
            Int32 err = SolbeNor.Success;
            SignalExportDestination[] keyArray = this.Destination.Keys.ToArray();
            foreach (SignalExportDestination key in keyArray)
            {
                err = JY5211Import.MELDALIA_DisconnectSignalRouting(this.devHandle.Handle, (Int32)key);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                }
            }
        }

        internal COSignalExport(JY5211Device _devHandle, Int32 channel)
        {
            this.devHandle = _devHandle;
            _channel = channel;
            Destination = new Dictionary<SignalExportDestination, string>();
        }

        /// <summary>
        /// Turns CO_Source into this channel's own source signal by reusing the numeric values of
        /// the CO_Src0 to CO_Src7 members. For example, channel 3 yields
        /// (Int32)SignalExportDestination.CO_Src3.
        /// </summary>
        void GetSourceSignalForChannel(COSignalExportSource source, ref Int32 sourceSignal)
        {

            if (source == COSignalExportSource.CO_Source)
            {
                switch (this._channel)
                {
                    case 0:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src0;
                        break;
                    case 1:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src1;
                        break;
                    case 2:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src2;
                        break;
                    case 3:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src3;
                        break;
                    case 4:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src4;
                        break;
                    case 5:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src5;
                        break;
                    case 6:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src6;
                        break;
                    case 7:
                        sourceSignal = (Int32)SignalExportDestination.CO_Src7;
                        break;
                    default:
                        break;
                }
            }

        }

    }
}
