/*
 * Records which output destination should carry which analog-output signal, and makes the driver
 * calls that create or remove those routes on the device. Add only edits an in-memory map, keyed
 * by destination, that stores the source enum's name. Arm later parses each name back and asks the
 * driver to route it. Reset and ClearAll ask the driver to disconnect every mapped destination,
 * and Clear disconnects one. A destination carries one source at a time, while one source may go
 * to many destinations.
 */
using System;
using System.Collections.Generic;

namespace ZALLENOR
{
    public class AOSignalExport
    {
        private readonly JY5500Device devHandle;

        /// <summary>
        /// The source is kept as its enum name, so Arm has to parse it back; a name that fails to
        /// parse is skipped there rather than routed.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }

        public void Add(AOSignalExportSource source, SignalExportDestination destination)
        {
            // A destination already in the map throws before anything changes, so it has to be
            // cleared before it can be reassigned.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        public void Add(AOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time, so a clash at a later index throws after the
            // earlier destinations have already been added. A destination listed twice throws on
            // its second occurrence.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
			// The driver disconnect runs before the map entry is removed, so a failed disconnect
			// leaves the entry in place.
			int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
			if (result != 0)
			{
				throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
			}
            Destination.Remove(destination);
        }

        public void ClearAll()
        {
            // If a disconnect fails partway through, the exception skips the Clear below, so the
            // whole map stays as it was.
            foreach (var item in Destination.Keys)
            {
                int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            Destination.Clear();
        }

        internal void Arm()
        {
            foreach (var item in Destination.Keys)
            {
                AOSignalExportSource source;
                if (Enum.TryParse<AOSignalExportSource>(Destination[item], out source))
                {
					int result = JY5500Import.ZALLENOR_SignalRouting(devHandle.Handle, (int)source, (int)item);
					if (result != 0)
					{
						throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
					}
                }
            }
        }

        /// <summary>
        /// Called from the AO task's Stop; it removes every route but keeps the map, so the next
        /// start arms the exports again.
        /// </summary>
        internal void Reset()
        {
            foreach (var item in Destination.Keys)
            {
                int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        internal AOSignalExport(JY5500Device _devHandle)
        {
            devHandle = _devHandle;
            Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
