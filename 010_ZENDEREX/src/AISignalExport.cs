/*
 * Keeps a table of export routes for one device, keyed by destination terminal, with the source
 * stored as its enum name. Add only records routes; ConnectAll later parses each name back to the
 * source enum and asks the driver to route it, while DisconnectAll undoes every recorded route on
 * the hardware. Clear and ClearAll change both the table and the hardware. Each destination can
 * hold at most one source, and any nonzero driver result is raised as a JYDriverException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZENDEREX
{
    /// <summary>
    /// Represents the signal route of current task.
    /// </summary>
    public class AISignalExport
    {
        #region private fields
        private readonly IntPtr DeviceHanlde;
        #endregion

        /// <summary>
        /// One entry per destination; the value is the source name that ConnectAll parses back into
        /// the enum.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> RoutingPath { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AISignalExport"/> class.
        /// </summary>
        internal AISignalExport(IntPtr deviceHanlde)
        {
            this.DeviceHanlde = deviceHanlde;
            this.RoutingPath = new Dictionary<SignalExportDestination, string>();
        }

        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {
            // A destination that is already routed is rejected rather than overwritten, so it must
            // be cleared first.
            if (this.RoutingPath.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destination), this.RoutingPath[destination]));
            }

            this.RoutingPath.Add(destination, source.ToString());
        }

        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Every destination is checked before any is stored, so one conflict leaves the table
            // unchanged.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (this.RoutingPath.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destinations[i]), this.RoutingPath[destinations[i]]));
                }
            }

            // The indexer is used here, so a destination repeated within the list itself stores
            // the same source again instead of throwing.
            for (int i = 0; i < destinations.Count; i++)
            {
                this.RoutingPath[destinations[i]] = source.ToString();
            }
        }

        public void Clear(SignalExportDestination destination)
        {
            if (!this.RoutingPath.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.",
                    Enum.GetName(typeof(SignalExportDestination), destination)));
            }

            // The entry is removed before the driver call, so if the disconnect fails, the route
            // is already gone from the table.
            this.RoutingPath.Remove(destination);

            int result = JY9516Import.ZENDEREX_DisconnectSignalToExport(this.DeviceHanlde, (int)destination);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
            }
        }

        public void ClearAll()
        {
            // DisconnectAll walks the table's keys, so it has to run before the table is emptied;
            // if it throws, the table is kept.
            this.DisconnectAll();
            this.RoutingPath.Clear();
        }

        internal void ConnectAll()
        {
            foreach (var desInt in this.RoutingPath.Keys)
            {
                // A name that does not parse is skipped without a driver call.
                if (Enum.TryParse(this.RoutingPath[desInt], out AISignalExportSource source))
                {
                    int result = JY9516Import.ZENDEREX_RouteSignalToExport(this.DeviceHanlde, (int)desInt, (int)(source));
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
                    }
                }
            }
        }

        internal void DisconnectAll()
        {
            foreach (var desInt in this.RoutingPath.Keys)
            {
                int result = JY9516Import.ZENDEREX_DisconnectSignalToExport(this.DeviceHanlde, (int)desInt);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result, MethodInfo.GetCurrentMethod()));
                }
            }
        }
    }
}
