using System;
using System.Collections.Generic;

namespace VALDERIX
{
    public sealed class DOTrigger
    {
        /// <summary>
        /// DOTrigger Type of DO Operation
        /// </summary>
        public DOTriggerType Type { get; set; }                 

        /// <summary>
        /// Digital Trigger configuration of DO trigger
        /// </summary>
        public DODigitalTrigger Digital { get; set; }

        /// <summary>
        /// The reTriggerCount argument is accepted but never stored, so any value given here has no
        /// effect.
        /// </summary>
        internal DOTrigger(DOTriggerType type = DOTriggerType.Immediate,
            int reTriggerCount = 0)
        {
            // Built before Type is set so Digital is never null, even for an Immediate trigger.
            Digital = new DODigitalTrigger();
            Type = type;
        }
    }


    /// <summary>
    /// Digital trigger settings; a new instance listens on PFI0 with the edge given, rising by
    /// default.
    /// </summary>
    public sealed class DODigitalTrigger
    {
        /// <summary>        
        /// Digital trigger source        
        /// </summary>
        public DODigitalTriggerSource Source { get; set; }

        /// <summary>        
        /// DigitalTrigger Edge.
        /// </summary>
        public DODigitalTriggerEdge Edge { get; set; }

        internal DODigitalTrigger(DODigitalTriggerEdge edge
            = DODigitalTriggerEdge.Rising)
        {
            Source = DODigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }


    /// <summary>
    /// Keeps the routes from DO signals to destination terminals; nothing reaches the device until
    /// Arm.
    /// </summary>
    public class DOSignalExport
    {
        /// <summary>
        /// Device whose handle is passed to every routing and disconnect call.
        /// </summary>
        private readonly JY5113Device devHandle;

        /// <summary>
        /// the signal export destination term and where the signal was exported from
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; private set; }
        

        /// <summary>
        /// Add signal that you want to output to the destination term
        /// </summary>
        /// <param name="source">Signal exports source</param>
        /// <param name="destination">Signal exports destination</param>
        public void Add(DOSignalExportSource source, SignalExportDestination destination)
        {
            // Each destination may carry only one signal, so a second Add to the same terminal
            // throws and leaves the first route alone.
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destination),
                    Destination[destination])
                );
            }
            // The source is stored by name and parsed back in Arm; renaming a DOSignalExportSource
            // member breaks that round trip.
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// Add signal that you want to output to the destination terms
        /// </summary>
        /// <param name="source">Signal exports source</param>
        /// <param name="destinations">Signal exports destinations</param>
        public void Add(DOSignalExportSource source, List<SignalExportDestination> destinations)
        {
            // Destinations before a duplicate stay added when the loop throws, so a failed call
            // can leave a partial set.
            for (int i = 0; i < destinations.Count; i++)
            {
                // A destination listed twice in the same list also throws, on its second
                // appearance.
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(
                    JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                    Enum.GetName(typeof(SignalExportDestination), destinations[i]),
                    Destination[destinations[i]])
                    );
                }
                Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// Clears a specific signal route. The signal route is cleared for a specific destination terminal.
        /// </summary>
        /// <param name="destination">Signal exports destination</param>
        public void Clear(SignalExportDestination destination)
        {
            // Clearing a destination with no route is an error rather than a no-op.
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.", 
                    Enum.GetName(typeof(SignalExportDestination), destination))
                );
            }
            // The device route is cut first; the entry is dropped only if that succeeds, so a
            // failed call keeps the map matching the hardware.
            int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
            if (status != 0)
            {
                throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
            }

            Destination.Remove(destination);
        }

        /// <summary>
        /// Clears all signal routes.
        /// </summary>
        public void ClearAll()
        {
            // On a failed disconnect the loop stops and nothing is removed, including routes
            // already disconnected.
            foreach (var item in Destination.Keys)
            {
                int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }
            }
            Destination.Clear();
        }

        /// <summary>
        /// Sets signal routes for export
        /// </summary>
        internal void Arm()
        {
            // Called when the task starts; every stored route is sent to the device, in dictionary
            // order.
            foreach (var item in Destination.Keys)
            {
                DOSignalExportSource value;
                // A name that does not parse back to a DOSignalExportSource is skipped without any
                // error.
                if (Enum.TryParse<DOSignalExportSource>(Destination[item], out value))
                {
                    int status = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, (int)value, (int)item);
                    if (status != 0)
                    {
                        throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                    }
                }
            }
        }

        /// <summary>
        /// Same work as ClearAll, kept internal for the library's own reset path.
        /// </summary>
        internal void Reset()
        {
            foreach (var item in Destination.Keys)
            {
                int status = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)item);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }
            }
            Destination.Clear();
        }

        /// <summary>
        /// Starts with no routes; Destination is created here, so it is never null.
        /// </summary>
        internal DOSignalExport(JY5113Device _deviceHandle)
        {
            devHandle = _deviceHandle;
            Destination = new Dictionary<SignalExportDestination, string>();
        }
    }
}
