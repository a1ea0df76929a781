using System;

namespace VALDERIX
{
    /// <summary>
    /// PFI terminals configuration.
    /// </summary>
    public class PFISetting
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        private PFIFilter _filter;

        /// <summary>
        /// Config PFI Instance
        /// </summary>
        /// <param name="deviceHandle"></param>
        /// <param name="isPXIeDevice"></param>
        internal PFISetting(IntPtr deviceHandle, bool isPXIeDevice)
        {
            // The handle and PXIe flag are passed unchanged to the filter, which makes the driver
            // calls.
            this._deviceHandle = deviceHandle;
            this._isPXIeDevice = isPXIeDevice;
            _filter = new PFIFilter(deviceHandle, isPXIeDevice);
        }

        /// <summary>
        /// Filter for each PFI terminal.
        /// </summary>
        public PFIFilter Filter { get { return _filter; } }
    }
}
