/*
 * Keeps a table of analog-output signal routes keyed by destination, with the source held as its
 * enum name. Add only records routes and touches no hardware. Arm later reads the table and
 * applies each route through the native routing call on the shared device handle. Clear, ClearAll
 * and Reset disconnect destinations on the device first and then drop them from the table.
 */
using System;
using System.Collections.Generic;

// JYDriver
using VALDERIX.VirtualChannel;

namespace VALDERIX
{
    public class AOSignalExport
    {
        private readonly JY5113Device devHandle;
        /// <summary>
        /// Each destination holds at most one source, so the keys are the set of outputs that
        /// currently have a route.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }
        public void Add(AOSignalExportSource source, SignalExportDestination destination)
        {
            // A second route to a taken destination is refused rather than overwritten, and the
            // message names the source already recorded there.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                                            string.Format("Set signal export failed because the " +
                                                          $"{Enum.GetName(typeof(SignalExportDestination), destination)} has already been set to export {Destination[destination]} signal"));
            }
            Destination.Add(destination, source.ToString());
        }
        /// <summary>
        /// Destinations are checked and added one at a time. If a later entry is taken, the earlier
        /// ones in the list stay recorded when the exception is thrown. A destination listed twice
        /// fails on its second occurrence.
        /// </summary>
        public void Add(AOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            for (int i = 0; i < destinations.Count; i++)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                                                string.Format("Set signal export failed because the " +
                                                              $"{Enum.GetName(typeof(SignalExportDestination), destinations[i])} has already been set to export {Destination[destinations[i]]} signal"));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                                            $"Clear signal export failed because there is no signal route to {Enum.GetName(typeof(SignalExportDestination), destination)}.");
            }
            else
            {
                // The device is disconnected before the entry is removed, so a nonzero status
                // throws and leaves the route in the table.
                int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }
                Destination.Remove(destination);
            }
        }
        public void ClearAll()
        {
            // The first failing disconnect throws before the table is cleared, so every entry
            // stays, including ones already disconnected on the device.
            foreach (var destination in Destination.Keys)
            {
                int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }
            }
            Destination.Clear();
        }
        internal void Arm()
        {
            foreach (var item in Destination.Keys)
            {
                AOSignalExportSource source;
                // The source was stored with ToString, so parsing restores the enum. An entry
                // whose name does not parse is skipped without routing.
                if (Enum.TryParse(Destination[item], out source))
                {
                    int status = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, (int)source, (int)item);
                    if (status != 0)
                    {
                        throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                    }
                }
            }
        }
        internal void Reset()
        {
            foreach (var destination in Destination.Keys)
            {
                // Same disconnect-then-clear sequence as ClearAll, for use inside the library.
                int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }
            }
            Destination.Clear();
        }
        internal AOSignalExport(JY5113Device _deviceHandle)
        {
            devHandle = _deviceHandle;
            // A new instance starts with no routes until Add is called.
            Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
