using System;
using System.Collections.Generic;

namespace ZALLENOR
{
    /// <summary>
    /// Represents the property of DO signal export.
    /// You can use <see cref="ZALLENOR.DOSignalExport.Add"/> to add one signal export, 
    ///  and You can use <see cref="ZALLENOR.DOSignalExport.Clear"/> to clear a specified signal export;
    ///  and You can use <see cref="ZALLENOR.DOSignalExport.ClearAll"/> to clear all signal exports you set.
    /// </summary>
    public class DOSignalExport
    {
        /// <summary>
        /// Its Handle is passed to every routing call. It is set once, in the constructor.
        /// </summary>
        private readonly JY5500Device devHandle;

        /// <summary>
        /// The signal export destinations and the signal sources of these destinations.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }

        /// <summary>
        /// Set a export signal.
        /// </summary>
        /// <param name="source">The source signal to export.</param>
        /// <param name="destination">The terminal to export signals to.</param>
        public void Add(DOSignalExportSource source, SignalExportDestination destination)
        {
            // Only one source is allowed per destination. A destination already in the table
            // throws instead of being overwritten.
            if(Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            }
            // This only records the route; the device is not touched until Arm. The source is
            // stored by name and parsed back there, and a name that does not parse is skipped.
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// Set multiple signal exports from the same source.
        /// </summary>
        /// <param name="source">The source signal to export.</param>
        /// <param name="destinations">The terminals to export the signal to.</param>
        public void Add(DOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time. If a later destination is already present, the
            // earlier ones stay added when the exception is thrown. A destination listed twice in
            // the argument throws on its second occurrence.
            for (int i = 0; i < destinations.Count; i++)
            {
                if(Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// Clear a signal export.
        /// </summary>
        /// <param name="destination">The destination to clear</param>
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            }
            // The route is disconnected on the device first. The entry is removed only after the
            // driver returns 0, so after a failure the table still lists it.
            int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            Destination.Remove(destination);
        }

        /// <summary>
        /// Clear all signal exports.
        /// </summary>
        public void ClearAll()
        {
            // This stops at the first nonzero driver code. The table is then not cleared, so
            // destinations disconnected before that point are still listed.
            foreach(SignalExportDestination destination in Destination.Keys)
            {
                int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            // The table is cleared after the loop, because removing keys while enumerating Keys
            // would throw InvalidOperationException.
            Destination.Clear();
        }

        /// <summary>
        /// Sends every recorded route to the device. It throws at the first nonzero code, and
        /// routes applied before that point stay applied.
        /// </summary>
        internal  void Arm()
        {
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                if(Enum.TryParse(Destination[destination], out DOSignalExportSource export))
                {
                    // The enum values themselves go to the driver as the source and terminal
                    // numbers.
                    int result = JY5500Import.ZALLENOR_SignalRouting(devHandle.Handle, (int)export, (int)destination);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                }
            }
        }

        /// <summary>
        /// Reset the signal exports.
        /// </summary>
        internal  void Reset()
        {
            // Disconnects like ClearAll but keeps the table, so the next Start arms the routes
            // again. With an empty table it makes no driver calls.
            foreach (SignalExportDestination destination in Destination.Keys)
            {
                int result = JY5500Import.ZALLENOR_DisconnectSignalRouting(devHandle.Handle, (int)destination);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }
        
        /// <summary>
        /// Starts with no routes.
        /// </summary>
        internal DOSignalExport(JY5500Device _devHandle)
        {
            devHandle = _devHandle;
            Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
