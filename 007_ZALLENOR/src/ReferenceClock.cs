/*
 * Holds the reference-clock choice for one device and applies it to the hardware only when Commit
 * is called. ExternalReferenceClock just carries a terminal selection. JY5500Device flips
 * IsCommitAllowed as tasks start and stop, so Commit throws while any task is running. Non-PXIe
 * devices may only commit source value 0.
 */
using System;

namespace ZALLENOR
{
    public sealed class ExternalReferenceClock
    {
        private ExternalReferenceClockTerminal _terminal;        
        public ExternalReferenceClockTerminal Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }
    }

    public sealed class ReferenceClock
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        private ReferenceClockSource _referenceClockSource;

        /// <summary>
        /// Starts true; JY5500Device sets it false while any task is registered.
        /// </summary>
        internal bool IsCommitAllowed { get; set; }

        internal ReferenceClock(IntPtr deviceHandle,bool isPXIeDevice)
        {
            this._deviceHandle = deviceHandle;
            // Setting Source only updates the field; nothing reaches the hardware until Commit.
            this.Source = ReferenceClockSource.Internal;
            this._isPXIeDevice = isPXIeDevice;
            this.External = new ExternalReferenceClock();
            IsCommitAllowed = true;
        }

        public ReferenceClockSource Source
        {
            get
            {
                return _referenceClockSource;
            }
            set
            {
                this._referenceClockSource = value;
            }
        }

        public ExternalReferenceClock External { get; set; }

        public void Commit()
        {
            // The PXIe check runs first, so a non-PXIe device with a non-zero source reports that
            // error even while tasks run.
            if (this._isPXIeDevice == false && (int)this.Source != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are only allowed to use the onboard clock");
            }
            else if (!this.IsCommitAllowed)
            {
                throw new JYDriverException(-1,"Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }
            int ret = 0;
            // The driver receives 0 for source value 0 and 1 for any other value; the External
            // terminal is not part of this call.
            ret = JY5500Import.ZALLENOR_SetDeviceReferenceClock(this._deviceHandle, (int)this.Source == 0 ? 0 : 1);
            if (ret != JYDriver.SUCCESS)
            {
                throw new JYDriverException(ret, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
            }
        }
    }   
}
