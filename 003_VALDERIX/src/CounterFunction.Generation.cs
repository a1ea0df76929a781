using System;
using System.Collections.Generic;

namespace VALDERIX
{
    /// <summary>
    /// This class is used to fill the parameter of VALDERIX_SetCOAttr.
    /// The trigger type is defined by the VALDERIX_CTR_TrigType in VALDERIX.h.
    /// </summary>
    public sealed class COTrigger
    {
        public COTriggerType Type { get; set; }
        public CODigitalTrigger Digital { get; set; }

        /// <summary>
        /// Like CITrigger, this defaults to Immediate with a PFI0 rising-edge digital trigger ready
        /// to use.
        /// </summary>
        internal COTrigger(COTriggerType type = COTriggerType.Immediate)
        {
            Digital = new CODigitalTrigger(CODigitalTriggerEdge.Rising);
            Type = type;
        }
    }
    /// <summary>
    /// This class is used to fill the parameter of VALDERIX_SetCOAttr.
    /// The edge of the digital trigger is defined by the VALDERIX_CTR_TrigDigiEdge in VALDERIX.h.
    /// </summary>
    public sealed class CODigitalTrigger
    {
        public CODigitalTriggerSource Source { get; set; }
        public CODigitalTriggerEdge Edge { get; set; }

        internal CODigitalTrigger(CODigitalTriggerEdge edge = CODigitalTriggerEdge.Rising)
        {
            Source = CODigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
    /// <summary>
    /// This class determines the pulse type(Normal mode) of the digital pulse train applied by the channel.
    /// The pulse type is defined by VALDERIX_CTR_PlsType in VALDERIX.h.
    /// </summary>
    public class COPulse
    {
        /// <summary>
        /// If you want to apply only one pulse, set the Count parameter to 1.
        /// </summary>
        /// <param name="type">One of the enumerated frequency generation pulse types.</param>
        /// <param name="param1">The parameter depends on the type of pulse that you choose for the type parameter of JY_CO_Pulse. 
        /// If type is set to JY_CO_PulseType_DutyCycleFrequency, param1 represents frequency, else if type is set to JY_CO_PulseType_HighLowTick or JY_CO_PulseType_HighLowTime, param1 represents the high ticks/time.</param>
        /// <param name="param2">The parameter depends on the type of pulse that you choose for the type parameter of JY_CO_Pulse. 
        /// If type is set to JY_CO_PulseType_DutyCycleFrequency, param2 represents duty cycle(0-1), else if type is set to JY_CO_PulseType_HighLowTick or JY_CO_PulseType_HighLowTime, param2 represents the low ticks/time.</param>
        /// <param name="count">The number of pulses the channel generates.</param>
        public COPulse(COPulseType type, double param1, double param2, int count)
        {
            // -1 means generate without limit, as IsCountUnlimited shows. Zero and other negative
            // counts are rejected.
            if (count != -1 && count < 1)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The number of pulses must be equal to -1 or greater than 0 in Single mode.");
            if (param1 < 0 || param2 < 0)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Pulse parameter cannot be less than 0.");
            // The duty cycle must lie strictly between 0 and 1, so that both the high and low
            // parts are nonzero fractions. Param1 may still be 0 here.
            if (type == COPulseType.DutyCycleFrequency && (param2 >= 1 || param2 <= 0))
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Duty cycle must be greater than 0 and less than 1.");
            Type = type;
            Param1 = param1;
            Param2 = param2;
            Count = count;
        }
        internal COPulseType Type { get; private set; }
        internal double Param1 { get; private set; }
        internal double Param2 { get; private set; }
        internal int Count { get; private set; }
        internal bool IsCountUnlimited { get { return Count == -1; } }
        /// <summary>
        /// This converts the pulse settings to high and low tick counts at the timebase rate in Hz.
        /// The casts to UInt32 do not check the range, so values above UInt32.MaxValue do not come
        /// out as that number.
        /// </summary>
        internal void ToHighLowTick(double timebase, out UInt32 highTicks, out UInt32 lowTicks)
        {
            switch (Type)
            {
                case COPulseType.HighLowTick:
                    highTicks = (UInt32)Param1;
                    lowTicks = (UInt32)Param2;
                    break;
                case COPulseType.HighLowTime:
                    // Times are in seconds multiplied by the ticks per second. For example, at 100
                    // MHz, 1.5e-6 s high gives 150 ticks.
                    highTicks = (UInt32)Math.Round(timebase * Param1); 
                    lowTicks = (UInt32)Math.Round(timebase * Param2); 
                    break;
                case COPulseType.DutyCycleFrequency:
                    // At 100 MHz, 1 kHz and a duty cycle of 0.25, the period is 100000 ticks, so
                    // highTicks is 25000.
                    highTicks = (UInt32)Math.Round(timebase / Param1 * Param2);
                    // The low part is the rounded period minus the high part, so high plus low
                    // always equals the whole period. In the example above, lowTicks is 75000.
                    lowTicks = (UInt32)Math.Round(timebase / Param1) - highTicks;
                    break;
                default:
                    // The out parameters have to be assigned before the throw for the method to
                    // compile.
                    highTicks = 0;
                    lowTicks = 0;
                    throw new NotImplementedException();
            }
        }
    }
    /// <summary>
    /// This class sets the source of counter timebase. 
    /// If you set the source of Timebase to External, you must configure the External.Terminal and External.Frequency.
    /// </summary>
    public sealed class COExternalTimebase
    {
        public InputTerminal Terminal { get; set; }
        public double Frequency { get; set; }       // Hz, unit

        internal COExternalTimebase()
        {
            // The external frequency defaults to 100e6 Hz. It should be set to the real external
            // clock rate, because ActualFreq returns it directly for the tick conversion.
            Frequency = 100e6;                          // default
        }
    }
    /// <summary>
    /// This class sets the source of counter timebase. The timebase source is defined by VALDERIX_CO_TimebaseSource in VALDERIX.h. 
    /// </summary>
    public sealed class COTimebase
    {
        public COTimebaseSource Source { get; set; }
        public COExternalTimebase External { get; set; }

        /// <summary>
        /// This is the tick rate in Hz passed to ToHighLowTick. An unknown source throws instead of
        /// guessing a rate.
        /// </summary>
        internal double ActualFreq
        {
            get
            { 
                switch (Source)
                {
                    case COTimebaseSource.Internal100MHz:
                        return 100e6;
                    case COTimebaseSource.Internal5MHz:
                        return 5e6;
                    case COTimebaseSource.Internal100kHz:
                        return 100e3;
                    case COTimebaseSource.External:
                        return External.Frequency;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        internal COTimebase()
        {
            Source = COTimebaseSource.Internal100MHz;   // default value
            External = new COExternalTimebase();
        }
    }
    /// <summary>
    /// This class is for signal export of Counter operation.
    /// </summary>
    public class COSignalExport
    {
        private readonly JY5113Device devHandle;
        private readonly int _channel;

        /// <summary>
        /// This holds the same destination-to-source-name map as CISignalExport, with one source
        /// per terminal.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }
        /// <summary>
        /// Adds the specified signal export instruction.
        /// </summary>
        /// <param name="source">The input signal for the route. You must choose from the list.</param>
        /// <param name="destination"> The export terminal that you expect the destination signal exports on.</param>
        public void Add(COSignalExportSource source, SignalExportDestination destination)
        {
            if (Destination.ContainsKey(destination))
                throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid, string.Format("Set signal export failed because the {0} has already been set to export {1} signal",Enum.GetName(typeof(SignalExportDestination),destination),Destination[destination]));
            else
                Destination.Add(destination, source.ToString());
        }
        /// <summary>
        /// As with the CI version, a duplicate stops the loop and leaves the earlier destinations
        /// added.
        /// </summary>
        public void Add(COSignalExportSource source, List<SignalExportDestination> destinations)
        {
            for (int i = 0; i < destinations.Count; i++)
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
            // The map entry is removed only after the driver disconnect returns 0.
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
            // If a disconnect fails, the map is left whole, even for terminals that were already
            // disconnected.
            foreach(var des in Destination.Keys)
            {
                Int32 errCode = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (Int32)des);
                if (errCode != 0)
                    throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
            }
            Destination.Clear();
        }
        internal void Arm()
        {
            foreach (var des in Destination.Keys)
            {
                COSignalExportSource source;
                // Entries that do not parse as a COSignalExportSource are skipped without routing
                // them.
                if (Enum.TryParse(Destination[des], out source))
                {
                    Int32 sourceSignal = 0;
                    GetSourceSignalForChannel(source, ref sourceSignal);
                    Int32 errCode = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, sourceSignal, (Int32)des);
                    if (errCode != 0)
                        throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
                }
            }
        }
        internal void Reset()
        {
            foreach (var des in Destination.Keys)
            {
                Int32 errCode = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (Int32)des);
                if (errCode != 0)
                    throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
            }
            Destination.Clear();
        }
        internal COSignalExport(JY5113Device _devHandle, Int32 channel)
        {
            devHandle = _devHandle;
            _channel = channel;

            Destination = new Dictionary<SignalExportDestination, string>();
        }

        private void GetSourceSignalForChannel(COSignalExportSource source, ref Int32 sourceSignal)
        {
            // The output maps to driver signal 42 or 43 for channels 0 and 1, and every other
            // source to 30 or 31. Any other channel leaves the signal at 0.
            if (source == COSignalExportSource.Output)
            {
                switch (_channel)
                {
                    case 0: sourceSignal = 42; break;
                    case 1: sourceSignal = 43; break;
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
