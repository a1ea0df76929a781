/*
 * Keeps a table of signal export routes for one counter channel of a CI task and drives the
 * device's routing calls from it. The table maps each destination to the name of its source. Add
 * only records routes. Arm, run when the task starts, turns each recorded source into this
 * channel's device signal number and connects it. Reset disconnects every route but keeps the
 * table, while Clear and ClearAll disconnect routes and also drop their entries. A destination
 * holds at most one source, and both Add overloads reject a destination already in the table.
 */
using System;
using System.Collections.Generic;

namespace ZALLENOR
{
    /// <summary>
    /// Output Signal configuration for CITask
    /// </summary>
    public  class CISignalExport
    {
        /// <summary>
        /// Device whose Handle every routing and disconnect call goes through.
        /// </summary>
        private readonly JY5500Device devHandle;
        /// <summary>
        /// Counter channel index, used only to choose the source signal number;
        /// GetSourceSignalForChannel maps channels 0 to 3.
        /// </summary>
        private readonly int _channel;
        /// <summary>
        /// Signal output destination dictionary(Destination, Source)
        /// </summary>
        internal Dictionary<SignalExportDestination,string> Destination { get; }

        /// <summary>
        /// Adds a signal output route
        /// </summary>
        /// <param name="source">Signal output sources</param>
        /// <param name="destination">Signal output destination</param>
        public void Add(CISignalExportSource source, SignalExportDestination destination)
        {
            // A destination already in the table is refused rather than overwritten, and the
            // message names the source stored for it.
            if(Destination.ContainsKey(destination))
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                $"Set signal export failed because the {Enum.GetName(typeof(SignalExportDestination), destination)} has already been set to export {Destination[destination]} signal");

            // The source is stored as its enum name, and Arm parses it back with Enum.TryParse.
            Destination.Add(destination,source.ToString());
        }

        /// <summary>
        /// Adds a signal output route
        /// </summary>
        /// <param name="source">Signal output sources</param>
        /// <param name="destinations">Signal output destination(s)</param>
        public void Add(CISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time, so if a later destination is already present, the
            // exception leaves the earlier destinations of this call in the table.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (Destination.ContainsKey(destinations[i]))
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
            $"Set signal export failed because the {Enum.GetName(typeof(SignalExportDestination), destinations[i])} has already been set to export {Destination[destinations[i]]} signal");

                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// Clears a signal output route
        /// </summary>
        /// <param name="destination">Signal output destination</param>
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, 
                    $"Clear signal export failed because there is no signal route to {Enum.GetName(typeof(SignalExportDestination), destination)}.");
            // The hardware route is torn down before the entry is removed, so a failed disconnect
            // throws and the destination stays listed.
            var result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);

            if (result != SolbeNor.Sucess)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            Destination.Remove(destination);
        }
        /// <summary>
        /// Clears all the previously specified routes.
        /// </summary>
        public void ClearAll()
        {
            // The dictionary is not changed inside the loop and is emptied only after every
            // disconnect has succeeded, so a failure leaves all entries in place.
            foreach (var item in Destination.Keys)
            {
                    var result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)item);
                    if (result != SolbeNor.Sucess)
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
                Destination.Clear();
        }

        internal void Arm()
        {
            foreach (var destination in Destination.Keys)
            {
                // Values come only from Add as CISignalExportSource names, so parsing normally
                // succeeds; an entry that fails to parse is skipped without routing.
                if(Enum.TryParse(Destination[destination],out CISignalExportSource source))
                {
                    // Starts at 0 and keeps that value when the channel has no case in
                    // GetSourceSignalForChannel.
                    int sourceSignal = 0;
                    GetSourceSignalForChannel(source, ref sourceSignal);
                    var result = JY5500Import.ZALLENOR_SignalRouting(devHandle.Handle, sourceSignal, (int)destination);
                    if (result != SolbeNor.Sucess)
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// Disconnects every route like ClearAll but keeps them listed, so the next Start arms
        /// them again.
        /// </summary>
        internal void Reset()
        {
            // Same disconnect loop as ClearAll, but Destination is not cleared.
            foreach (var destination in Destination.Keys)
            {
                var result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (result != SolbeNor.Sucess)
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        internal CISignalExport(JY5500Device _devHandle, int channel)
        {
            devHandle = _devHandle;
            _channel = channel;
            Destination = new Dictionary<SignalExportDestination, string>();
        }
        /// <summary>
        /// Get the output signal source of each channel CI
        /// </summary>
        /// <param name="source"></param>
        /// <param name="sourceSignal"></param>
        private void GetSourceSignalForChannel(CISignalExportSource source, ref int sourceSignal)
        {
            // Every source other than SampleClock takes the else branch. For example, channel 2
            // with SampleClock yields 59, and channel 2 with any other source yields 76.
            if (source == CISignalExportSource.SampleClock)
            {
                switch (_channel)
                {
                    case 0x00:// Z1 SampleClock
                        sourceSignal = 36;
                        break;
                    case 0x01:// Z2 SampleClock
                        sourceSignal =50;
                        break;
                    case 0x02:// Z3 SampleClock
                        sourceSignal = 59;
                        break;
                    case 0x03:// Z4 SampleClock
                        sourceSignal = 65;
                        break;
                    // A channel outside 0 to 3 leaves sourceSignal unchanged at the caller's
                    // value.
                    default:
                        break;
                }
            }
            else
            {
                switch (_channel)
                {
                    case 0x00:// Z1 ArmStartTrigger 
                        sourceSignal = 68;
                        break;
                    case 0x01:// Z2 ArmStartTrigger 
                        sourceSignal = 73;
                        break;
                    case 0x02:// Z3 ArmStartTrigger 
                        sourceSignal = 76;
                        break;
                    case 0x03:// Z4 ArmStartTrigger 
                        sourceSignal = 79;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
