using System;




using JY5315;

namespace VALDERIX
{
    /// <summary>
    /// Class used to represent digital filtering for PFI terminals.
    /// The default filtering setting is disable.
    /// </summary>
    public class PFIFilter
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;

        private int _actualMinPulseWidth;


        /// <summary>
        /// No hardware call is made here; filter state changes only through Enable and Disable.
        /// </summary>
        internal PFIFilter(IntPtr deviceHandle, bool isPXIeDevice)
        {
            this._deviceHandle = deviceHandle;
            this._isPXIeDevice = isPXIeDevice;
        }

        /// <summary>
        /// Enable digital filter on the selected terminal with the specified minimum pulse width.
        /// </summary>
        public void Enable(PFITerminal terminal, int minPulseWidth)
        {
            // 8 to 522240, which is 1024 * 510, matching the bound shown in the message.
            if (minPulseWidth < 8 || minPulseWidth > 522240)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, $"The valid range of the minimum pulse width is from {8} to {1024 * 510}");
            }

            // The driver writes back the applied width, which may differ from the requested width;
            // only the last call's value is kept.
            var err = JY5113Import.VALDERIX_SetPFIFilter(_deviceHandle, (int)terminal, true, minPulseWidth, out _actualMinPulseWidth);

            if (err != 0)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }

        }

        /// <summary>
        /// Enable digital filter on the selected terminals with the specified minimum pulse width.
        /// </summary>
        public void Enable(PFITerminal[] terminals, int minPulseWidth)
        {
            // Stops at the first terminal that fails, so terminals before it stay enabled.
            foreach (var terminal in terminals)
            {
                Enable(terminal, minPulseWidth);
            }
        }

        /// <summary>
        /// Enable digital filter on the selected terminals with the specified minimum pulse width.
        /// </summary>
        public void Enable(PFITerminal[] terminals, int[] minPulseWidth)
        {
            // Arrays of unequal length are rejected before any terminal is changed.
            if (terminals.Length != minPulseWidth.Length)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, $"The length of array: terminals must be equal to the array: minPulseWidth.");
            }
            for (int i = 0; i < terminals.Length; i++)
            {
                Enable(terminals[i], minPulseWidth[i]);
            }
        }

        /// <summary>
        /// Disable digital filter on the selected terminal.
        /// </summary>
        public void Disable(PFITerminal terminal)
        {
            // Passes the minimum width 8 because the driver call needs a width even when the
            // filter is being disabled.
            var err = JY5113Import.VALDERIX_SetPFIFilter(_deviceHandle, (int)terminal, false, 8, out _actualMinPulseWidth);

            if (err != 0)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }
        }

        /// <summary>
        /// Disable digital filter on the selected terminals.
        /// </summary>
        public void Disable(PFITerminal[] terminals)
        {
            foreach (var terminal in terminals)
            {
                Disable(terminal);
            }
        }

        /// <summary>
        /// Disable digital filter on the all PFI terminals.
        /// </summary>
        public void DisableAll()
        {
            // Walks every value defined in PFITerminal, so adding a value to that type also makes
            // DisableAll send it to the driver.
            var terminals = Enum.GetValues(typeof(PFITerminal));
            foreach (PFITerminal terminal in terminals)
            {
                Disable(terminal);
            }
        }
    }
}
