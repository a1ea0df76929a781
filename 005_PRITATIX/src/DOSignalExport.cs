/*
 * Keeps a table of which digital output signal is exported to which terminal, and applies it to
 * the device. Add only records entries, keyed by destination and storing the source's enum name.
 * Arm later parses each name back and makes one routing call per entry. Clear, ClearAll and Reset
 * make disconnect calls through the device handle and drop entries. Any nonzero native return is
 * raised as a JYDriverException.
 */
using System;
using System.Collections.Generic;
namespace PRITATIX
{
    public class DOSignalExport
    {
        private readonly JY5310Device devHandle;
        /// <summary>
        /// Each destination holds one source; the value is the source's name, not its number.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }
        public void Add(DOSignalExportSource source, SignalExportDestination destination)
        {
            // A destination holds one route, so adding it again throws, even with the same source.
            if (this.Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    $"Set signal export failed because the {Enum.GetName(typeof(SignalExportDestination), destination)} has already been set to export {this.Destination[destination]} signal");
            }
            this.Destination.Add(destination, source.ToString());
        }
        public void Add(DOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries are added one at a time, so a conflict at a later index throws after the
            // earlier ones are already stored. A destination that repeats within the list fails on
            // its second occurrence.
            for (int i = 0; i < destinations.Count; i++)
            {
                if (this.Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        $"Set signal export failed because the {Enum.GetName(typeof(SignalExportDestination), destinations[i])} has already been set to export {this.Destination[destinations[i]]} signal");
                }
                this.Destination.Add(destinations[i], source.ToString());
            }
        }
        public void Clear(SignalExportDestination destination)
        {
            if (!this.Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    $"Clear signal export failed because there is no signal route to {Enum.GetName(typeof(SignalExportDestination), destination)}.");
            }
            int errorCode = JY5310Import.PRITATIX_DisconnectSignalRouting(this.devHandle.Handle,
                (int)destination);
            // On failure the entry stays, so the table still shows the route.
            if (errorCode != 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
            this.Destination.Remove(destination);
        }
        public void ClearAll()
        {
            IEnumerator<SignalExportDestination> iterator = this.Destination.Keys.GetEnumerator();
            while (iterator.MoveNext())
            {
                int errorCode = JY5310Import.PRITATIX_DisconnectSignalRouting(this.devHandle.Handle,
                    (int)iterator.Current);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            // The table is cleared only after every disconnect succeeds. An error leaves all
            // entries in place, including ones already disconnected. Clearing inside the loop
            // would also make the enumerator throw.
            this.Destination.Clear();
        }
        internal void Arm()
        {
            IEnumerator<SignalExportDestination> iterator = this.Destination.Keys.GetEnumerator();
            while (iterator.MoveNext())
            {
                DOSignalExportSource source;
                // Names that don't parse as a DOSignalExportSource are skipped without error.
                // Parsed values are cast to int and sent together with the destination code.
                if (Enum.TryParse(this.Destination[iterator.Current], out source))
                {
                    int errorCode = JY5310Import.PRITATIX_SignalRouting(this.devHandle.Handle,
                        (int)source, (int)iterator.Current);

                    if (errorCode != 0)
                    {
                        throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                    }
                }
            }
        }
        internal void Reset()
        {
            IEnumerator<SignalExportDestination> iterator = this.Destination.Keys.GetEnumerator();
            while (iterator.MoveNext())
            {
                int errorCode = JY5310Import.PRITATIX_DisconnectSignalRouting(this.devHandle.Handle,
                    (int)iterator.Current);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            // Same disconnect-then-clear behavior as ClearAll.
            this.Destination.Clear();
        }
        internal DOSignalExport(JY5310Device _devHandle)
        {
            this.devHandle = _devHandle;
            this.Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
