/*
 * Wraps one opened VALDERIX card and keeps it in a per-process cache. The internal GetInstance
 * overloads open a card by slot number or by alias through the JY5113Import driver calls. They
 * store the new object in a static list and hand back that same object on later requests. Each
 * constructor opens the handle and then builds the PFI settings and the reference clock around
 * that handle. Tasks register through AddRuningTask and RemoveRuningTask, which keep the reference
 * clock's commit flag and the status LED in step with whether any task is running. Driver statuses
 * other than SolbeNor.NOError are raised as JYDriverException.
 */
using System;
using System.Runtime.InteropServices;
using JY5315;
using System.Collections.Generic;
using System.Text;


namespace VALDERIX
{
    /// <summary>
    /// Device Class
    /// This class represents a VALDERIX device that is installed in the computer and
    /// available for use. 
    /// 
    ///  * C API:   VALDERIX_GetDeviceSerialNumber
    /// </summary>
    public class JY5113Device
    {
        #region private filed
        /// <summary>
        /// An instance is identified either by _cardnumber or by _cardName. Number-opened devices
        /// leave _cardName null, and alias-opened ones leave _cardnumber at 0. GetInstance matches
        /// on exactly that pairing.
        /// </summary>
        private UInt16 _cardnumber;
        private string _cardName;
        private IntPtr _handle;
        /// <summary>
        /// Fixed 10-byte buffer that the driver fills on every SerialNumber read. Its length is
        /// what the driver is told it may write.
        /// </summary>
        private Byte[] _serialNumber = new Byte[10];

        /// <summary>
        /// These backing fields hold no state of their own: each getter below writes a constant
        /// into its field and returns it.
        /// </summary>
        private UInt32 _diffChannelCount = 0;
        private UInt32 _seChannelCount = 0;
        private Double _maxSampleRate = 0;
        private UInt32 _aoChannelCount = 0;

        /// <summary>
        /// 参考时钟对象
        /// </summary>
        private ReferenceClock _referenceClock = null;

        //静态变量，用以存储driver的实例对象
        private static List<JY5113Device> _listThisInst = null;
        /// <summary>
        /// Initial value only; every DeviceID read overwrites it with the driver's output before
        /// returning it.
        /// </summary>
        private int _deviceID = 20755;
        #endregion

        /// <summary>
        /// This is a property proxy for function VALDERIX_GetDeviceSerialNumber
        /// </summary>
        public string SerialNumber
        {
            get
            {
                Int32 status = JY5113Import.VALDERIX_GetDeviceSerialNumber(_handle, _serialNumber, _serialNumber.Length);
                if (status != SolbeNor.NOError)
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                // Decodes with the process default encoding and strips NUL padding, so a serial
                // shorter than 10 bytes comes back without trailing zero characters.
                return System.Text.Encoding.Default.GetString(_serialNumber).Replace("\0", "");
            }
        }

        /// <summary>
        /// Differential (DIFF) channels count.
        /// </summary>
        public UInt32 DiffChannelCount
        {
            get
            {
                _diffChannelCount = 32;
                return _diffChannelCount;
            }
        }

        /// <summary>
        /// Single-ended (SE) channels count.
        /// </summary>
        public UInt32 SEChannelCount
        {
            get
            {
                _seChannelCount = 64;
                return _seChannelCount;
            }
        }

        /// <summary>
        /// Maximum AI sample rate of the board.
        /// </summary>
        public Double MaxSampleRate
        {
            get
            {
                _maxSampleRate = 1000000;
                return _maxSampleRate;
            }
        }

        /// <summary>
        /// Total analog input buffer size on board.
        /// </summary>
        public UInt32 AIBufferSize { get; } = 128 * 1024 * 1024;

        /// <summary>
        /// When true, the device supports AI synchronization.
        /// </summary>
        public bool IsAISync { get; } = true;

        /// <summary>
        /// Analog output (AO) channels count.
        /// </summary>
        public UInt32 AOChannelCount
        {
            get
            {
                _aoChannelCount = 4;
                return _aoChannelCount;
            }
        }

        /// <summary>
        /// Maximum AO update rate of the board.
        /// </summary>
        public Double MaxUpdateRate { get; } = 2000000;

        /// <summary>
        /// When true, the device supports AO synchronization(BSP,EDGE).
        /// </summary>
        public bool IsAOSync { get; } = true;

        /// <summary>
        /// Internal reference clock frequency.
        /// </summary>
        public double BoardClockRate { get; } = 100e6;

        internal bool _IsPXIeDevice
        {
            // Not cached: each read goes through DeviceID to the driver, so it needs a valid
            // handle and can throw JYDriverException. The constructors read it only after _handle
            // has been stored.
            get { return (DeviceID == 0x5113 || DeviceID == 0xF113); }
        }


        /// <summary>
        /// When the device has a task, the device cannot modify the reference clock
        /// </summary>
        List<int> _RuningTasks { get; }

        internal bool _Reserved
        {
            // True while at least one task hash is registered; this is what blocks
            // ReferenceClock.Commit.
            get { return _RuningTasks.Count > 0; }
        }

        internal IntPtr Handle { get => _handle; }

        internal void AddRuningTask(int taskHashCode)
        {
            // A hash already in the list is ignored, so registering the same task twice changes
            // nothing. After an add, _Reserved is always true, so commits become blocked and the
            // LED is set blinking with frequency 2. If that LED call throws, the task is already
            // recorded and commits already blocked.
            if (_RuningTasks.Exists((t) => t == taskHashCode) == false)
            {
                this._RuningTasks.Add(taskHashCode);
                ReferenceClock.IsCommitAllowed = !_Reserved;
                if (_Reserved)
                {
                    // 设备闪烁
                    ConfigBlinker(true, 2);
                }
            }
        }

        internal void RemoveRuningTask(int taskHashCode)
        {
            // An unknown hash is ignored. The LED is switched off only when the last registered
            // task leaves; removing one of two tasks keeps it blinking and commits still blocked.
            if (_RuningTasks.Exists((t) => t == taskHashCode))
            {
                this._RuningTasks.Remove(taskHashCode);
                ReferenceClock.IsCommitAllowed = !_Reserved;
                if (_Reserved == false)
                {
                    // 设备停止闪烁
                    ConfigBlinker(false, 0);
                }
            }
        }

        void ConfigBlinker(bool enable, UInt32 frequency)
        {
            // A zero handle, as left after Release, makes this a silent no-op instead of a driver
            // call.
            if (_handle == IntPtr.Zero)
                return;
            // 设备闪烁,停止
            Int32 status = JY5113Import.VALDERIX_SetDeviceStatusLed(_handle, enable, frequency);
            if (status != SolbeNor.NOError)
            {
                // The driver status is replaced by -1 here, so the original code does not reach
                // the caller through this exception.
                throw new JYDriverException(-1, "Set Device Status Led Falied!");
            }
        }

        /// <summary>
        /// 参考时钟配置对象
        /// This property allows programmatic control of the riference clock for the device.
        /// </summary>
        public ReferenceClock ReferenceClock
        {
            get
            {
                return _referenceClock;
            }
        }

        /// <summary>
        /// This is a method proxy for function VALDERIX_UpdateCalibrationInfo
        /// </summary>
        public void UpdateCalibrationInfo()
        {

            Int32 status = JY5113Import.VALDERIX_UpdateCalibrationInfo(_handle);

            // Unlike the other wrappers, this message puts the numeric status in front of its
            // description.
            if (status != SolbeNor.NOError)
                throw new JYDriverException(status, status.ToString() + SolbeNor.GetErrorCodeMessage(status));
        }

        /// <summary>
        /// 获取PFI对象.
        /// </summary>
        public PFISetting PFI
        {
            get;
        }

        /// <summary>
        /// This is a method proxy for function VALDERIX_GetDeviceID
        /// </summary>
        public int DeviceID
        {
            get
            {
                // Queries the driver on every read; the out parameter writes straight into
                // _deviceID.
                Int32 status = JY5113Import.VALDERIX_GetDeviceID(_handle, out _deviceID);
                if (status != SolbeNor.NOError)
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                return _deviceID;
            }
        }

        internal static JY5113Device GetInstance(UInt16 cardNum)
        {
            // Number lookup only matches number-opened instances (null alias), so opening a card
            // by alias and by number yields two separate objects, each with its own open call. The
            // static list is created on the first successful open. A failing constructor leaves
            // the list untouched and is rethrown as JYDriverException with the original as inner
            // exception.
            if ((_listThisInst == null) || !_listThisInst.Exists((t) => (t._cardName == null && t._cardnumber == cardNum)))
            {
                JY5113Device instance = null;
                try
                {
                    instance = new JY5113Device(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message);
                    throw new JYDriverException(string.Format("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message), ex);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5113Device>();
                }

                _listThisInst.Add(instance);
                return instance;
            }
            else
            {
                // Example: calling GetInstance(1) twice creates the object on the first call and
                // returns that same object here on the second.
                return _listThisInst.Find((t) => (t._cardName == null && t._cardnumber == cardNum));
            }
        }

        /// <summary>
        /// 初始化连接的外部设备
        /// </summary>
        internal static JY5113Device GetInstance(string aliasName)
        {
            // Same caching rule, keyed by the alias string with ordinary string equality.
            if ((_listThisInst == null) || !_listThisInst.Exists((t) => (t._cardName == aliasName)))
            {
                JY5113Device instance = null;
                try
                {
                    instance = new JY5113Device(aliasName);
                }
                catch (Exception ex)
                {
                    JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", aliasName, ex.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", aliasName, ex.Message), ex);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5113Device>();
                }

                _listThisInst.Add(instance);
                return instance;
            }
            else
            {
                return _listThisInst.Find((t) => (t._cardName == aliasName));
            }
        }

        private JY5113Device(UInt16 cardNum)
        {
            IntPtr hDevice = IntPtr.Zero;
            //open
            Int32 status = JY5113Import.VALDERIX_Open(cardNum, out hDevice);
            // On open failure the driver status is not kept; a plain Exception is thrown, which
            // GetInstance wraps.
            if (status != SolbeNor.NOError)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
            }

            _cardnumber = cardNum;
            _handle = hDevice;

            // The task list must exist before any task registers. It starts empty, matching the
            // reference clock's initial commit permission.
            _RuningTasks = new List<int>();

            // init PFI and Reference clock
            PFI = new PFISetting(_handle, false);
            // Order matters: _IsPXIeDevice queries the driver through _handle, so the handle must
            // be stored first. PFI always receives false for its PXIe flag, while the reference
            // clock receives the queried value.
            _referenceClock = new ReferenceClock(_handle, _IsPXIeDevice);
        }

        /// <summary>
        /// 初始化连接的外部设备
        /// </summary>
        private JY5113Device(string aliasName)
        {
            IntPtr hDevice = IntPtr.Zero;

            //open
            Int32 status = JY5113Import.VALDERIX_OpenByName(aliasName, out hDevice);

            if (status != SolbeNor.NOError)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
            }

            _cardName = aliasName;
            _handle = hDevice;

            _RuningTasks = new List<int>();

            // init PFI and Reference clock
            PFI = new PFISetting(_handle, false);
            _referenceClock = new ReferenceClock(_handle, _IsPXIeDevice);
        }

        //======================
        //通用功能
        //======================

        private void GetDeviceProperty()
        {

        }


        private Int32 Release()
        {
            Int32 status = -1;
            // A handle that is already closed or was never opened returns 0 without a driver call.
            if (_handle == IntPtr.Zero)
                return 0;
            status = JY5113Import.VALDERIX_Close(_handle);

            // Only negative statuses count as failure. The handle is cleared only after a
            // successful close, so a failed close leaves it set and the close can be attempted
            // again.
            if (status < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", status);
                throw new JYDriverException(status);
            }

            _handle = IntPtr.Zero;
            return 0;
        }

        /// <summary>
        /// Each counter channel owns four consecutive terminals in the order Source, Gate, Aux,
        /// Out. For example, channel 2's Gate is 2*4+1 = 9 and its Out is 11. SampleClock returns
        /// 16 for every channel, and any other interface value throws NotImplementedException.
        /// </summary>
        internal static UInt32 GetDefautTerminal(CounterInterface counterInterface, UInt32 channelID)
        {
            switch (counterInterface)
            {
                case CounterInterface.Source:
                    return channelID * 4 + 0;
                case CounterInterface.Gate:
                    return channelID * 4 + 1;
                case CounterInterface.Aux:
                    return channelID * 4 + 2;
                case CounterInterface.SampleClock:
                    return 16;
                case CounterInterface.Out:
                    return channelID * 4 + 3;
                default:
                    throw new NotImplementedException();
            }
        }

    }
}
