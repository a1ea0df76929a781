/*
 * Keeps, for one counter channel, a table of which exported source each output destination
 * carries, and turns that table into hardware routes. Add and Clear edit the table, and Clear and
 * ClearAll also remove routes through the driver. The counter task calls Arm after committing its
 * configuration, which connects each stored route, and calls Reset on stop, which disconnects them
 * but keeps the table for the next start. Sources are stored by enum name and parsed back in Arm.
 */
namespace MELDALIA
{
    using System;
    using System.Collections.Generic;

    public class CISignalExport
    {
        private readonly JY5211Device devHandle;
        /// <summary>
        /// Selects which per-channel source number Arm routes; see GetSourceSignalForChannel.
        /// </summary>
        private readonly Int32 _channel;

        /// <summary>
        /// Keyed by destination, so a destination carries at most one source, while one source may
        /// go to many destinations.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }

        /// <summary>
        /// Only records the route; nothing reaches the hardware until Arm runs. A destination
        /// already in the table throws, and the message names the source it holds.
        /// </summary>
        public void Add(CISignalExportSource source, SignalExportDestination destination)
        {
            if ( Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// Each entry is checked and added in list order. A duplicate partway through throws after
        /// the earlier destinations have already been added, and a destination repeated within the
        /// list throws on its second occurrence.
        /// </summary>
        public void Add(CISignalExportSource source, List<SignalExportDestination> destinations)
        {
            for (int index = 0; index < destinations.Count; index++)
            {
                if (Destination.ContainsKey(destinations[index]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[index]), Destination[destinations[index]]));
                }
                Destination.Add(destinations[index], source.ToString());
            }
        }

        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,  string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }

            // The entry is removed only after the driver returns 0, so a failed disconnect leaves
            // the route in the table.
            int result = JY5211Import.MELDALIA_DisconnectSignalRouting(devHandle.Handle, (Int32)destination);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            Destination.Remove(destination);
        }

        public void ClearAll()
        {
            // A failing disconnect throws before Destination.Clear runs, so every entry stays in
            // the table, including ones already disconnected.
            foreach(SignalExportDestination destination in Destination.Keys)
            {
                int result = JY5211Import.MELDALIA_DisconnectSignalRouting(devHandle.Handle, (Int32)destination);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            Destination.Clear();
        }

        internal void Arm()
        {
            foreach(SignalExportDestination destination in Destination.Keys)
            {
                // Values that do not parse back to a CISignalExportSource are skipped without
                // routing.
                if (Enum.TryParse(Destination[destination], out CISignalExportSource source))
                {
                    Int32 sourceSignal = 0;
                    GetSourceSignalForChannel(source, ref sourceSignal);
                    int result = JY5211Import.MELDALIA_SignalRouting(devHandle.Handle, sourceSignal, (Int32)destination);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects the same way ClearAll does but leaves the table intact, so the next Arm
        /// connects the same routes again.
        /// </summary>
        internal void Reset()
        {
            foreach(SignalExportDestination destination in Destination.Keys)
            {
                int result = JY5211Import.MELDALIA_DisconnectSignalRouting(devHandle.Handle, (Int32)destination);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        internal CISignalExport(JY5211Device _devHandle, Int32 channel)
        {
            devHandle = _devHandle;
            _channel = channel;
            Destination = new Dictionary<SignalExportDestination, string>();
        }

        /// <summary>
        /// Maps the channel to the driver's source signal number. SampleClock gives 8 plus the
        /// channel and every other source gives 24 plus the channel, so channel 3 yields 11 or 27.
        /// A channel outside 0 to 7 matches no case and leaves sourceSignal as passed in, which is
        /// 0 when called from Arm.
        /// </summary>
        private void GetSourceSignalForChannel(CISignalExportSource source, ref Int32 sourceSignal)
        {
            if (source == CISignalExportSource.SampleClock)
            {
                switch (_channel)
                {
                    case 0:
                        sourceSignal = 8;
                        break;
                    case 1:
                        sourceSignal = 9;
                        break;
                    case 2:
                        sourceSignal = 10;
                        break;
                    case 3:
                        sourceSignal = 11;
                        break;
                    case 4:
                        sourceSignal = 12;
                        break;
                    case 5:
                        sourceSignal = 13;
                        break;
                    case 6:
                        sourceSignal = 14;
                        break;
                    case 7:
                        sourceSignal = 15;
                        break;
                }
            }
            else
            {
                switch (_channel)
                {
                    case 0:
                        sourceSignal = 24;
                        break;
                    case 1:
                        sourceSignal = 25;
                        break;
                    case 2:
                        sourceSignal = 26;
                        break;
                    case 3:
                        sourceSignal = 27;
                        break;
                    case 4:
                        sourceSignal = 28;
                        break;
                    case 5:
                        sourceSignal = 29;
                        break;
                    case 6:
                        sourceSignal = 30;
                        break;
                    case 7:
                        sourceSignal = 31;
                        break;
                }
            }
        }
    }
}
