/*
 * Holds the desired reference-clock setup as plain properties that reach the hardware only when
 * Commit runs, while Locked and ActualSource query the driver on each read. Commit checks the
 * device type first. It then checks IsCommitAllowed, which the owning device clears while tasks
 * are registered. Finally it maps the source to a driver code and sends it with
 * External.Frequency.
 */
using System;

namespace MELDALIA
{
    public sealed class ExternalReferenceClock
    {
        public ExternalReferenceClockTerminal Terminal { get; set; }
        public int Frequency { get; set; }
    }

    public sealed class ReferenceClock
    {
        IntPtr _deviceHandle;
        private bool _isPXIeDevice;

        internal ReferenceClock(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;

            Source = ReferenceClockSource.Internal;
            External = new ExternalReferenceClock();

            IsCommitAllowed = true;
        }

        internal bool IsCommitAllowed { get; set; }

        public bool Locked
        {
            get
            {
                int err = 0;
                // The driver's return value is ignored; the lock state arrives in the out
                // parameter and only 1 counts as locked.
                JY5211Import.MELDALIA_GetReferenceClockLockedState(_deviceHandle, out err);

                return err == 1;
            }
        }

        internal ReferenceClockSource ActualSource
        {
            get
            {
                int ret = 0;
                JY5211Import.MELDALIA_GetCurrentReferenceClock(_deviceHandle, out ret);
                return (ReferenceClockSource)ret;
            }
        }

        public ReferenceClockSource Source { get; set; }

        public ExternalReferenceClock External { get; }

        public void Commit()
        {
            // Non-PXIe cards are rejected first, so they get this error even while tasks are
            // running.
            if (!_isPXIeDevice && Source != ReferenceClockSource.Internal)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are only allowed to use the internal clock");
            }

            if (!IsCommitAllowed)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReferenceClockCommitDenied, "Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }

            int clkSource;
            // Internal maps to 0 whatever External.Terminal holds; an external source maps to 1
            // for StarTrig and to 2 for any other terminal. External.Frequency is sent in every
            // case and is 0 if never set.
            if (Source == ReferenceClockSource.Internal)
            {
                clkSource = 0;
            }
            else if (External.Terminal == ExternalReferenceClockTerminal.StarTrig)
            {
                clkSource = 1;
            }
            else
            {
                clkSource = 2;
            }

            // Any nonzero result fails, and Source and External keep the rejected values.
            if (JY5211Import.MELDALIA_SetDeviceReferenceClock(_deviceHandle, clkSource, External.Frequency) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReferenceClockCommitFailed, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
            }
        }
    }
}
