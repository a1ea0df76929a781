/*
 * Exposes per-terminal input filtering for a card. PFISetting is built once per device with its
 * native handle and hands out a single PFIFilter that shares that handle. The filter methods call
 * AlsaDex_SetPFIFilter for each terminal in turn, and the array overloads loop over the
 * single-terminal forms. Every non-zero driver status becomes a JYDriverException.
 */
using System;
using System.Linq;

namespace AlsaDex
{
    public class PFISetting
    {
        /// <summary>
        /// IntPtr is a value type, so this copy does not change if the device later zeroes its own
        /// handle.
        /// </summary>
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        private PFIFilter _filter;

        internal PFISetting(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;
            _filter = new PFIFilter(deviceHandle, isPXIeDevice);
        }

        public PFIFilter Filter
        {
            get { return _filter; }
        }
    }

    public class PFIFilter
    {
        IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        /// <summary>
        /// Receives the width the driver actually applied; each Enable or Disable call overwrites
        /// it.
        /// </summary>
        private int _actualMinPulseWidth;

        internal PFIFilter(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;

        }

        public void Enable(PFITerminal terminal, int minPulseWidth)
        {
            // Accepts 8 through 522240 inclusive (1024 * 510); 7 or 522241 throw before any driver
            // call.
            if (minPulseWidth < 8 || minPulseWidth > (1024 * 510))
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter,
                    string.Format("The valid range of the minimum pulse width is from {0} to {1}", 8, 1024 * 510));
            }

            int status = AlsaDexImport.AlsaDex_SetPFIFilter(_deviceHandle, (int)terminal, true, minPulseWidth, out _actualMinPulseWidth);
            if (status != 0)
            {
                throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
            }
        }

        public void Enable(PFITerminal[] terminals, int minPulseWidth)
        {
            // Stops at the first failure, and terminals handled before it stay enabled.
            foreach (var item in terminals)
            {
                Enable(item, minPulseWidth);
            }
        }

        public void Enable(PFITerminal[] terminals, int[] minPulseWidth)
        {
            // Checked before any driver call, so no terminal changes on a length mismatch.
            if (terminals.Length != minPulseWidth.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The length of array: terminals must be equal to the array: minPulseWidth.");
            }

            for (int i = 0; i < terminals.Length; i++)
            {
                Enable(terminals[i], minPulseWidth[i]);
            }
        }

        public void Disable(PFITerminal terminal)
        {
            // The width argument is required even when disabling; 8 is the lowest value Enable
            // accepts.
            int status = AlsaDexImport.AlsaDex_SetPFIFilter(_deviceHandle, (int)terminal, false, 8, out _actualMinPulseWidth);
            if (status != 0)
            {
                throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
            }
        }

        public void Disable(PFITerminal[] terminals)
        {
            foreach (var item in terminals)
            {
                Disable(item);
            }
        }

        public void DisableAll()
        {
            // Walks every PFITerminal enum value, so its coverage follows that enum's members.
            var values = Enum.GetValues(typeof(PFITerminal));
            foreach (PFITerminal item in values)
            {
                Disable(item);
            }
        }
    }
}
