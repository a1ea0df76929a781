/*
 * Tracks which AI signal each export destination carries and applies those routes on the device.
 * Add, Clear and ClearAll only edit an in-memory table, and no hardware call happens until Arm
 * routes every stored entry or Reset disconnects them. Each source is stored as its enum name and
 * parsed back with Enum.TryParse before the native call.
 */
using System;
using System.Collections.Generic;

namespace MELMETO
{
    /// <summary>
    /// Represents the signal export.
    /// </summary>
    public class AISignalExport
    {
        /// <summary>
        /// Keyed by destination, so a destination can carry at most one source, while one source
        /// may feed several destinations.
        /// </summary>
        internal Dictionary<SignalExportDestination, String> Destination { get; }

        private readonly JY9818Device devHandle;

        /// <summary>
        /// The Add method used to export AI signal to specific signal export destinations.
        /// </summary>
        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {
            // A destination that is already routed is rejected, and the message names the source
            // it already carries.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    String.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destination),
                    Destination[destination]));
            }
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// The Add method used to export AI signal to specific signal export destinations.
        /// <para>Support batch export the same signal to multiple signal export destinations.</para>
        /// </summary>
        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Entries before a conflict stay added: for [PXI_Trig0, PXI_Trig1] with PXI_Trig1
            // taken, PXI_Trig0 is stored and then the exception is thrown. A destination repeated
            // in the list also throws on its second occurrence.
            for (int i = 0; i < destinations.Count; ++i)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        String.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                        Enum.GetName(typeof(SignalExportDestination), destinations[i]),
                        Destination[destinations[i]]));
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// The Clear method used to disconnect the single signal export destination.
        /// </summary>
        public void Clear(SignalExportDestination destination)
        {
            // Clearing an unrouted destination throws instead of doing nothing, and only the table
            // changes here.
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    String.Format("Clear signal export failed because there is no signal route to {0}.",
                    Enum.GetName(typeof(SignalExportDestination), destination)));
            }

            Destination.Remove(destination);
        }

        /// <summary>
        /// The Clear method used to disconnect all signal export destinations.
        /// </summary>
        public void ClearAll()
        {
            // Routes already armed on the device are left alone, so a later Reset finds nothing to
            // disconnect.
            Destination.Clear();
        }

        #region Private API
        internal AISignalExport(JY9818Device _devHandle)
        {
            devHandle = _devHandle;
            Destination = new Dictionary<SignalExportDestination, string>();
        }

        /// <summary>
        /// The first nonzero return code throws, so routes made earlier in the loop stay connected.
        /// </summary>
        internal void Arm()
        {
            foreach (var item in Destination.Keys)
            {
                AISignalExportSource src;
                // Entries whose stored name does not parse are skipped with no call and no error.
                if (Enum.TryParse(Destination[item], out src))
                {
                    int error = JY9818Import.MELMETO_SignalRouting(devHandle.Handle, (Int32)src, (Int32)item);

                    if (error != 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects the same source-destination pairs that Arm connects, with the same skip and
        /// throw rules.
        /// </summary>
        internal void Reset()
        {
            foreach (var item in Destination.Keys)
            {
                AISignalExportSource src;
                if (Enum.TryParse(Destination[item], out src))
                {
                    int error = JY9818Import.MELMETO_DisconnectSignalRouting(devHandle.Handle, (Int32)src, (Int32)item);

                    if (error != 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }
            }
        }
        #endregion

    }
}
