/*
 * Wraps one driver device handle, opened either by card number or by alias name. Each opened
 * device is cached in a static list, so repeated lookups return the same object. On construction
 * the device ID is read from the driver and mapped to a sub-card ADC type and channel mode. The
 * channel count, DIO port count and maximum sample rate are derived from those two values each
 * time they are read. Tasks register and unregister by hash code, and while any are registered the
 * reference clock refuses commits and the status LED blinks. The handle is closed in Release,
 * which the finalizer calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELTEZO;

public class JY5320Device
{
    public const int LineCountPerPort = 2;
    public double BoardClockRate { get; } = 1e+8;
    public int SubCardADCType { get; set; }
    public int SubCardADCChannelNum { get; set; }

    /// <summary>
    /// Asks the driver on every read to refill the shared 10-byte buffer and throws with the
    /// driver's message on a nonzero status. It then decodes the bytes with the platform default
    /// encoding and strips every NUL, so a serial shorter than 10 bytes comes back without its zero
    /// padding.
    /// </summary>
    public string SerialNumber
    {
        get
        {
            var state = JY5320Import.TELTEZO_GetDeviceSerialNumber(_handle, _serialNumber, 10);
            if (state != 0) throw new JYDriverException(state, SolbeNor.GetErrorCodeMessage(state));


            return Encoding.Default.GetString(_serialNumber).Replace("\0", "");
        }
    }

    /// <summary>
    /// Recomputed from SubCardADCChannelNum on every read: 0 gives 32 channels, while 1 and any
    /// other value give 16. The backing field only keeps the last result.
    /// </summary>
    public uint DiffChannelCount
    {
        get
        {
            switch (this.SubCardADCChannelNum)
            {
                case (int)0:
                    _diffChannelCount = 32;
                    break;
                case (int)1:
                    _diffChannelCount = 16;
                    break;
                default:
                    _diffChannelCount = 16;
                    break;
            }
            return _diffChannelCount;
        }
    }
    uint _diffChannelCount = 0;
    byte[] _serialNumber = new byte[10];
    public uint AIBufferSize { get; } = 251658240;

    /// <summary>
    /// Chosen from SubCardADCType on each read: both 1M sub-card types and any unknown type give
    /// 1e6, and the 200K type gives 200e3.
    /// </summary>
    public double MaxSampleRate
    {
        get
        {
            switch (SubCardADCType)
            {
                case (int)SubCardType.NIMDAQ16AI1M:
                case (int)SubCardType.NIMDAQ24AI1M:
                    _maxSampleRate = 1e+6;
                    break;
                case (int)SubCardType.NIMDAQ24AI200K:
                    _maxSampleRate = 200e+3;
                    break;
                default:
                    _maxSampleRate = 1e+6;
                    break;
            }
            return _maxSampleRate;
        }
    }
    double _maxSampleRate = 1e+6;
    /// <summary>
    /// Follows the same channel-mode rule as DiffChannelCount: mode 0 gives 8 ports, and every
    /// other value gives 4.
    /// </summary>
    public int DIOPortCount
    {
        get
        {
            switch (SubCardADCChannelNum)
            {
                case (int)0:
                    _dioPortCount = 8;
                    break;
                case (int)1:
                    _dioPortCount = 4;
                    break;
                default:
                    _dioPortCount = 4;
                    break;
            }
            return _dioPortCount;
        }
    }
    int _dioPortCount = 0;
    public bool IsAISync { get; } = true;
    int _deviceID = 21265;
    ushort _cardnumber;
    private string _cardName;
    /// <summary>
    /// Process-wide cache of opened devices, created on the first successful open. This class adds
    /// entries to it but never removes them.
    /// </summary>
    static List<JY5320Device>? _listThisInst;
    /// <summary>
    /// True only for the six PXIe and X64 sub-card IDs listed. Each evaluation goes through
    /// DeviceID, so it queries the driver and needs a valid handle.
    /// </summary>
    internal bool _IsPXIeDevice
    {
        get
        {
            return DeviceID == (int)DeviceIDType.PXIe5320A0M ||
            DeviceID == (int)DeviceIDType.PXIe5320A0K ||
            DeviceID == (int)DeviceIDType.PXIe5320D0M ||
            DeviceID == (int)DeviceIDType.PXIe5320D0K ||
            DeviceID == (int)DeviceIDType.X64Sub5320A0M ||
            DeviceID == (int)DeviceIDType.X64Sub5320D0M;
        }
    }



    nint _handle;
    internal nint Handle
    {
        get { return _handle; }
    }

    /// <summary>
    /// Registers a task by hash code and ignores duplicates. After the add the list is non-empty,
    /// so _Reserved is true: the reference clock is told commits are not allowed, and the status
    /// LED is set blinking with frequency 2.
    /// </summary>
    internal void AddRuningTask(int taskHashCode)
    {
        if (_RuningTasks.Exists(t => t == (taskHashCode))) return;

        _RuningTasks.Add(taskHashCode);
        ReferenceClock.IsCommitAllowed = !this._Reserved;

        if (_Reserved)
        {
            ConfigBlinker(true, 2);
        }
    }

    /// <summary>
    /// Unregisters a task and ignores unknown codes. Because _Reserved stays true while any code
    /// remains, commits are re-allowed and the LED is switched off only once the last task has
    /// left.
    /// </summary>
    internal void RemoveRuningTask(int taskHashCode)
    {
        if (!_RuningTasks.Exists(t => t == (taskHashCode))) return;

        _RuningTasks.Remove(taskHashCode);
        ReferenceClock.IsCommitAllowed = !this._Reserved;
        if (!_Reserved)
        {
            ConfigBlinker(false, 0);
        }
    }

    /// <summary>
    /// Does nothing when the device is closed. Any nonzero driver status is reported as a generic
    /// -1 error instead of the driver's code.
    /// </summary>
    private void ConfigBlinker(bool enable, uint frequency)
    {
        if (_handle == IntPtr.Zero) return;

        var state = JY5320Import.TELTEZO_SetDeviceStatusLed(_handle, enable, frequency);
        if (state != 0)
            throw new JYDriverException(-1, "Set Device Status Led Falied!");
    }

    ReferenceClock _referenceClock;
    public ReferenceClock ReferenceClock
    {
        get { return this._referenceClock; }
    }
    /// <summary>
    /// Queries the driver on every read, stores the result in _deviceID, and throws with the
    /// driver's message on a nonzero status.
    /// </summary>
    public int DeviceID
    {
        get
        {
            var state = JY5320Import.TELTEZO_GetDeviceID(_handle, out _deviceID);
            if (state != 0) throw new JYDriverException(state, SolbeNor.GetErrorCodeMessage(state));

            return _deviceID;
        }
    }

    /// <summary>
    /// Returns the cached device opened by this card number, or opens and caches a new one. Devices
    /// opened by alias are skipped in the lookup, so the same board opened both ways yields two
    /// objects. A failed open is logged, wrapped and rethrown without touching the cache, so a
    /// later call tries again.
    /// </summary>
    internal static JY5320Device GetInstance(ushort cardNum)
    {
        if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == null && t._cardnumber == (cardNum)))
        {
            JY5320Device? tmp = null;
            try
            {
                tmp = new JY5320Device(cardNum);
            }
            catch (Exception ex)
            {
                JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message);
                throw new JYDriverException($"cardNum = {cardNum}, Msg={ex.Message}", ex);
            }

            if (_listThisInst == null)
            {
                _listThisInst = new List<JY5320Device>();
            }
            _listThisInst.Add(tmp);

            return tmp;
        }

        return _listThisInst.Find(t => t._cardName == null && t._cardnumber == (cardNum)) !;
    }
    /// <summary>
    /// Same caching as the card-number overload, but keyed by alias name.
    /// </summary>
    internal static JY5320Device GetInstance(string aliasName)
    {
        if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == (aliasName)))
        {
            JY5320Device? tmp = null;
            try
            {
                tmp = new JY5320Device(aliasName);
            }
            catch (Exception ex)
            {
                JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", aliasName, ex.Message);
                throw new JYDriverException($"aliasName = {aliasName}, Msg={ex.Message}", ex);
            }

            if (_listThisInst == null)
            {
                _listThisInst = new List<JY5320Device>();
            }
            _listThisInst.Add(tmp);

            return tmp;
        }

        return _listThisInst.Find(t => t._cardName == (aliasName)) !;
    }

    private JY5320Device(ushort cardNum)
    {
        nint device = IntPtr.Zero;
        // A nonzero status from the driver aborts construction, so no half-open object reaches the
        // cache.
        if (JY5320Import.TELTEZO_Open(cardNum, out device) != 0)
        {
            _handle = IntPtr.Zero;

            throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
        }
        _cardnumber = cardNum;

        // The handle must be stored before the ReferenceClock is built, because _IsPXIeDevice
        // reads DeviceID through _handle. GetDeviceProperty also queries the driver, so it runs
        // last.
        _handle = device;
        _RuningTasks = new List<int>();
        _referenceClock = new ReferenceClock(_handle, _IsPXIeDevice);

        GetDeviceProperty();
    }
    private JY5320Device(string aliasName)
    {
        nint device = IntPtr.Zero;
        if (JY5320Import.TELTEZO_OpenByAliasName(aliasName, out device) != 0)
        {
            _handle = IntPtr.Zero;

            throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
        }
        _cardName = aliasName;

        _handle = device;
        _RuningTasks = new List<int>();
        _referenceClock = new ReferenceClock(_handle, _IsPXIeDevice);

        GetDeviceProperty();
    }

    /// <summary>
    /// Reads DeviceID once and fixes the sub-card type and channel mode. IDs matched by raw number
    /// share a case with the named X64 IDs. Unrecognised IDs fall back to NIMDAQ24AI1M with
    /// Mode16DiffChan.
    /// </summary>
    void GetDeviceProperty()
    {
        switch (DeviceID)
        {
            case (int)DeviceIDType.PXIe5320A0M:
            case (int)DeviceIDType.PCI5320A0M:
            case (int)DeviceIDType.PCIe5320A0M:
                SubCardADCType = (int)SubCardType.NIMDAQ24AI1M;
                SubCardADCChannelNum = (int)ADCMode.Mode32DiffChan;
                break;
            case (int)DeviceIDType.PXIe5320A0K:
            case (int)DeviceIDType.PCI5320A0K:
            case (int)DeviceIDType.PCIe5320A0K:
                SubCardADCType = (int)SubCardType.NIMDAQ24AI200K;
                SubCardADCChannelNum = (int)ADCMode.Mode32DiffChan;
                break;
            case (int)DeviceIDType.X64Sub5320A0M:
            case 43809:
            case 47905:
                SubCardADCType = (int)SubCardType.NIMDAQ16AI1M;
                SubCardADCChannelNum = (int)ADCMode.Mode32DiffChan;
                break;
            case (int)DeviceIDType.PXIe5320D0M:
            case (int)DeviceIDType.PCI5320D0M:
            case (int)DeviceIDType.PCIe5320D0M:
                SubCardADCType = (int)SubCardType.NIMDAQ24AI1M;
                SubCardADCChannelNum = (int)ADCMode.Mode16DiffChan;
                break;
            case (int)DeviceIDType.PXIe5320D0K:
            case (int)DeviceIDType.PCI5320D0K:
            case (int)DeviceIDType.PCIe5320D0K:
                SubCardADCType = (int)SubCardType.NIMDAQ24AI200K;
                SubCardADCChannelNum = (int)ADCMode.Mode16DiffChan;
                break;
            case (int)DeviceIDType.X64Sub5320D0M:
            case 43810:
            case 47906:
                SubCardADCType = (int)SubCardType.NIMDAQ16AI1M;
                SubCardADCChannelNum = (int)ADCMode.Mode16DiffChan;
                break;
            default:
                SubCardADCType = (int)SubCardType.NIMDAQ24AI1M;
                SubCardADCChannelNum = (int)ADCMode.Mode16DiffChan;
                break;
        }
    }

    /// <summary>
    /// Hash codes of running tasks. Duplicates are kept out by AddRuningTask, not by the list
    /// itself.
    /// </summary>
    List<int> _RuningTasks { get; }
    internal bool _Reserved
    {
        get { return _RuningTasks.Count > 0; }
    }

    /// <summary>
    /// Closes the handle once. A device that is already closed returns 0 at once. A negative driver
    /// status is logged and thrown, and the handle is kept. Success zeroes the handle, so later
    /// calls do nothing.
    /// </summary>
    int Release()
    {
        int state = -1;
        if (_handle == IntPtr.Zero)
        {
            return 0;
        }

        state = JY5320Import.TELTEZO_Close(_handle);
        if (state < 0)
        {
            JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", state);
            throw new JYDriverException(state);
        }

        _handle = IntPtr.Zero;

        return 0;
    }

    /// <summary>
    /// Maps a counter signal to a terminal number. Each channel occupies a block of 8, with a fixed
    /// offset inside it. Example: Gate on channel 1 gives 17 + 1 * 8 = 25. Any other interface
    /// value throws NotImplementedException.
    /// </summary>
    internal static uint GetDefautTerminal(CounterInterface counterInterface, uint channelID)
    {
        switch (counterInterface)
        {
            case CounterInterface.Source:
                return 16u + channelID * 8u;
            case CounterInterface.Gate:
                return 17u + channelID * 8u;
            case CounterInterface.Aux:
                return 18u + channelID * 8u;
            case CounterInterface.SampleClock:
                return 19u + channelID * 8u;
            case CounterInterface.Out:
                return 12u + channelID * 8u;
            default: throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Release is called from here when the garbage collector finalizes the object.
    /// </summary>
    ~JY5320Device()
    {
        Release();
    }
}
