/*
 * Sets the PFI logic level and per-terminal input filtering on a card by forwarding each change to
 * the driver through the device handle copied at construction. PFISetting creates and owns the
 * PFIFilter, which shares that handle. The logic level reported by the getter is the last value
 * the driver accepted, starting at Level_5p0 and not read back from hardware. Each call throws on
 * a nonzero driver result.
 */
using System;

namespace MELDALIA
{
    public class PFISetting
    {
        IntPtr _deviceHandle;
        private bool _isPXIeDevice;

        PFIFilter _filter;

        /// <summary>
        /// Updated only after the driver accepts a new level, so a failed set leaves the previous
        /// value in place.
        /// </summary>
        PowerLevel _actualLogicLevel = PowerLevel.Level_5p0;

        internal PFISetting(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;
            _filter = new PFIFilter(deviceHandle, isPXIeDevice);
        }

        public PowerLevel LogicLevel
        {
            get
            {
                return _actualLogicLevel;
            }

            set
            {
                int err = 0;
                err = JY5211Import.MELDALIA_SetPFIPower(_deviceHandle, (int)value);
                if (err != SolbeNor.Success)
                {
                    throw new Exception(SolbeNor.GetErrorCodeMessage(err, GetType()));
                }
                _actualLogicLevel = value;
            }
        }

        public PFIFilter Filter
        {
            get
            {
                return _filter;
            }
        }
    }

    public class PFIFilter
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;

        /// <summary>
        /// Receives the width the driver reports after each Enable or Disable call and is
        /// overwritten by the next one; no member returns it.
        /// </summary>
        int _actualMinPulseWidth = 0;

        internal PFIFilter(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;
        }

        public void Enable(IOTerminal terminal, int minPulseWidth)
        {
            // Accepts widths from 8 to 65280 * 8 = 522,240 inclusive; 7 or 522,241 throws before
            // any driver call.
            if (minPulseWidth < 8 || minPulseWidth > 65280 * 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.FilterParameterInvalid, string.Format("The valid range of the minimum pulse width is from {0} to {1}", 8, 65280 * 8));
            }

            int err = JY5211Import.MELDALIA_SetPFIFilter(_deviceHandle, (int)terminal, true, minPulseWidth, out _actualMinPulseWidth);
            if (err != SolbeNor.Success)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(err, GetType()));
            }
        }

        /// <summary>
        /// Terminals are set one at a time and the loop stops at the first failure, leaving earlier
        /// terminals enabled; a null array throws NullReferenceException.
        /// </summary>
        public void Enable(IOTerminal[] terminals, int minPulseWidth)
        {
            foreach (var t in terminals)
            {
                Enable(t, minPulseWidth);
            }
        }

        public void Enable(IOTerminal[] terminals, int[] minPulseWidth)
        {
            // Lengths are compared before any terminal is touched, so a mismatch changes nothing.
            if (terminals.Length != minPulseWidth.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.FilterParameterInvalid, "The length of array: terminals must be equal to the array: minPulseWidth.");
            }

            for (int i = 0; i < terminals.Length; i++)
            {
                Enable(terminals[i], minPulseWidth[i]);
            }
        }

        public void Disable(IOTerminal terminal)
        {
            // Disabling passes 8, the smallest width Enable accepts, together with the false flag.
            int err = JY5211Import.MELDALIA_SetPFIFilter(_deviceHandle, (int)terminal, false, 8, out _actualMinPulseWidth);
            if (err != SolbeNor.Success)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(err, GetType()));
            }
        }

        public void Disable(IOTerminal[] terminals)
        {
            foreach (var t in terminals)
            {
                Disable(t);
            }
        }

        public void DisableAll()
        {
            // Walks every defined IOTerminal value and stops at the first one the driver rejects.
            foreach (IOTerminal t in Enum.GetValues(typeof(IOTerminal)))
            {
                Disable(t);
            }
        }
    }
}
