using System;
using System.Collections.Generic;

namespace VALDERIX
{
    /// <summary>
    /// This class is used to fill the parameter of VALDERIX_SetCIAttr.
    /// The trigger type is defined by the VALDERIX_CTR_TrigType in VALDERIX.h.
    /// </summary>
    public sealed class CITrigger
    {
        public CITriggerType Type { get; set; }
        public CIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// A new trigger is Immediate unless a type is given. Its digital settings are still filled
        /// in, with PFI0 and a rising edge, so switching Type to a digital trigger needs no further
        /// setup.
        /// </summary>
        internal CITrigger(CITriggerType type = CITriggerType.Immediate)
        {
            Digital = new CIDigitalTrigger(CIDigitalTriggerEdge.Rising);
            Type = type;
        }
    }
    /// <summary>
    /// This class is used to fill the parameter of VALDERIX_SetCIAttr.
    /// The edge of the digital trigger is defined by the VALDERIX_CTR_TrigDigiEdge in VALDERIX.h.
    /// </summary>
    public sealed class CIDigitalTrigger
    {
        public CIDigitalTriggerSource Source { get; set; }
        public CIDigitalTriggerEdge Edge { get; set; }

        internal CIDigitalTrigger(CIDigitalTriggerEdge edge = CIDigitalTriggerEdge.Rising)
        {
            Source = CIDigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
    /// <summary>
    /// This class is for signal export of Counter operation.
    /// </summary>
    public class CISignalExport
    {
        private readonly JY5113Device devHandle;
        private readonly Int32 _channel;

        /// <summary>
        /// This maps each export terminal to the name of its source enum value. A terminal can
        /// carry only one source, while one source may feed several terminals.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }
        /// <summary>
        /// Adds the specified signal export instruction.
        /// </summary>
        /// <param name="source">The input signal for the route. You must choose from the list.</param>
        /// <param name="destination"> The export terminal that you expect the destination signal exports on.</param>
        public void Add(CISignalExportSource source, SignalExportDestination destination)
        {
            // Adding to a terminal that is already routed throws instead of replacing the route.
            // Nothing touches hardware until Arm runs.
            if (Destination.ContainsKey(destination))
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
            else
                Destination.Add(destination, source.ToString());
        }
        /// <summary>
        /// A duplicate destination throws partway through, and entries added before it stay in
        /// place, so this is not all-or-nothing.
        /// </summary>
        public void Add(CISignalExportSource source, List<SignalExportDestination> destinations)
        {
            for (int i = 0; i < destinations.Count;i++ )
            {
                if (Destination.ContainsKey(destinations[i]))
                    throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal", Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
                else
                    Destination.Add(destinations[i], source.ToString());
            }
        }

        /// <summary>
        /// Clears the specified signal export instruction.
        /// </summary>
        /// <param name="destination"> The export terminal that you expect to clear.</param>
        public void Clear(SignalExportDestination destination)
        {
            // The hardware route is removed first, and the entry is dropped only when the driver
            // returns 0. A failure leaves the map unchanged.
            if (!Destination.ContainsKey(destination))
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Clear signal export failed because there is no signal route to {0}.", Enum.GetName(typeof(SignalExportDestination), destination)));
            Int32 errCode = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (Int32)destination);
            if (errCode != 0)
                throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
            else
                Destination.Remove(destination);
        }
        /// <summary>
        /// Clears the destination of all signals.
        /// </summary>
        public void ClearAll()
        {
            // If one disconnect fails, the exception is thrown before Clear, so every entry stays
            // in the map, including those already disconnected.
            foreach (var des in Destination.Keys)
            {
                Int32 errCode = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (Int32)des);
                if (errCode != 0)
                    throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
            }
            Destination.Clear();
        }
        internal void Arm()
        {
            foreach(var des in Destination.Keys)
            {
                CISignalExportSource source;
                // The stored text is parsed back into the enum. An entry that does not parse is
                // skipped silently.
                if (Enum.TryParse(Destination[des], out source))
                {
                    Int32 sourceSignal = 0;
                    // The source signal number depends on both the source and this channel. A
                    // channel other than 0 or 1 leaves the value at 0.
                    GetSourceSignalForChannel(source, ref sourceSignal);
                    Int32 errCode = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, sourceSignal, (Int32)des);
                    if (errCode != 0)
                        throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
                }
            }
        }
        internal void Reset()
        {
            // This does the same as ClearAll: it disconnects each routed terminal, then empties
            // the map only if all of them succeeded.
            foreach (var des in Destination.Keys)
            {
                Int32 errCode = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (Int32)des);
                if (errCode != 0)
                    throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
            }
            Destination.Clear();
        }
        internal CISignalExport(JY5113Device _devHandle, Int32 channel)
        {
            devHandle = _devHandle;
            _channel = channel;

            Destination = new Dictionary<SignalExportDestination, string>();
        }

        private void GetSourceSignalForChannel(CISignalExportSource source, ref Int32 sourceSignal)
        {
            // The sample clock maps to driver signal 38 or 39 for channels 0 and 1. Every other
            // source maps to 30 or 31.
            if (source == CISignalExportSource.SampleClock)
            {
                switch (_channel)
                {
                    case 0: sourceSignal = 38; break;
                    case 1: sourceSignal = 39; break;
                    default: break;
                }
            }
            else
            {
                switch (_channel)
                {
                    case 0: sourceSignal = 30; break;
                    case 1: sourceSignal = 31; break;
                    default: break;
                }
            }
        }
    }
}
