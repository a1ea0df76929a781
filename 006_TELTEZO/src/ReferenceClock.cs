/*
 * Keeps a device's reference clock source choice and pushes it to the driver on Commit. Commit
 * rejects external sources on non-PXIe devices, and it rejects any change while the owning device
 * has running tasks.
 */
namespace TELTEZO;

public sealed class ReferenceClock
{
    nint _deviceHandle;
    bool _isPXIeDevice;
    ReferenceClockSource _referenceClockSource;

    internal bool IsCommitAllowed { get; set; }

    internal ReferenceClock(nint deviceHandle, bool isPXIeDevice)
    {
        _deviceHandle = deviceHandle;
        Source = ReferenceClockSource.Internal;
        _isPXIeDevice = isPXIeDevice;
        External = new ExternalReferenceClock();
        IsCommitAllowed = true;
    }

    public ReferenceClockSource Source
    {
        get => _referenceClockSource;
        set => _referenceClockSource = value;
    }

    public ExternalReferenceClock External { get; set; }

    public void Commit()
    {
        if (!_isPXIeDevice && (Source != ReferenceClockSource.Internal))
            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Non-PXIe devices are only allowed to use the onboard clock");

        // JY5320Device clears this flag whenever a task is registered and sets it again once none
        // remain.
        if (!IsCommitAllowed)
            throw new JYDriverException(-1, "Changing the reference clock configuration is not allowed at this time because at least one task is running.");

        // The driver receives 0 for Internal and 1 for every other source.
        int state = JY5320Import.TELTEZO_SetDeviceReferenceClock(_deviceHandle, Source == ReferenceClockSource.Internal ? 0u : 1u);

        if (state != 0)
            throw new JYDriverException(state, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
    }
}
