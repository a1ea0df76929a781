/*
 * Opens a card through the native driver and caches one shared instance per slot number or per
 * card name, so repeated GetInstance calls return the same open handle. The constructor stores the
 * handle before building the OnboardResourceManager, because the PXIe check reads the device ID
 * through that handle. SerialNumber and DeviceID query the driver on every read and turn any
 * nonzero status into a JYDriverException. The finalizer closes the handle through Release.
 */
using SOLLAREX;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

 
namespace SOLLAREX
{
    public class JY6301Device
    {
        #region Public propertis

        public const uint ChipsCount = 4;

        public const uint BoardClockRate = 100000000;

        public const uint AIBufferSize = (512 * 1024 * 1024U);

        public const double MaxSampleRateSingleChannel = 0.8e3;

        public const double MinSampleRate = 275e-3;

        public const int MaxSamplesToAcquireSingleChannel = 128 * 1000 * 1000;

        public const int MinSamplesToAcquire = 1;

        public const uint ThreeWireTopologyChnCount = 32;

        public const uint FourWireTopologyChnCount = 20;

        public const double MaxResistance = 400; //ohm

        public const double MaxTemperature = 850;

        public const double MinTemperarure = -200;

        public const int ConvertRateIndex_Max = 5;
        public const int ConvertRateIndex_Min = -1;

        public string SerialNumber
        {
            get
            {
                // The native call fills the shared 10-byte serialNumber field; the import's
                // default length argument is also 10, so the two sizes have to change together.
                int ret = JY6301Import.SOLLAREX_GetDeviceSerialNumber(_handle, serialNumber);
                if (ret != 0) {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                // Bytes are decoded with the system default code page and every NUL is removed,
                // including padding after a shorter serial.
                return Encoding.Default.GetString(serialNumber).Replace("\0", "");    //should trim."\0"
            }
        }

        private byte[] serialNumber = new byte[10];

        public IntPtr Handle { get { return _handle; } }

        public int DeviceID
        {
            get {
                int ret = JY6301Import.SOLLAREX_GetDeviceID(_handle, out _deviceID);
                if (ret != 0) {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                return _deviceID;
            }
        }

        /// <summary>
        /// Each access is a native DeviceID query, so a failed query throws rather than returning
        /// false.
        /// </summary>
        internal bool IsPXIeDevice { get { return this.DeviceID == 0x6301; } }

        #endregion

        #region Private method
        private IntPtr _handle = IntPtr.Zero;

        int _slotNumber;

        string _cardName;


        public const uint ChannelCount_Max = 32;

        /// <summary>
        /// Shared by both GetInstance overloads and created on the first successful open.
        /// </summary>
        static List<JY6301Device> _listThisInst;

        int _deviceID;

        /// <summary>
        /// On a failed open the constructor throws, and GetInstance adds to the cache only after
        /// construction returns, so nothing is cached.
        /// </summary>
        JY6301Device(int cardNum)
        {
            IntPtr handle;
            int ret = JY6301Import.SOLLAREX_Open(cardNum, out handle);
            if (ret != 0) {
                _handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, SolbeNor.GetErrorCodeMessage(ret, MethodInfo.GetCurrentMethod()));
            }
            _slotNumber = cardNum;
            _handle = handle;

            // Has to come after _handle is assigned: IsPXIeDevice reads DeviceID through _handle.
            ResourceManager = new OnboardResourceManager(IsPXIeDevice);
        }

        JY6301Device(string cardName)
        {
            IntPtr handle = IntPtr.Zero;
            int ret = JY6301Import.SOLLAREX_OpenByName(cardName, out handle);
            if (ret != 0) {
                _handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, SolbeNor.GetErrorCodeMessage(ret, MethodInfo.GetCurrentMethod()));
            }
            _cardName = cardName;
            _handle = handle;

            ResourceManager = new OnboardResourceManager(IsPXIeDevice);
        }

        internal static JY6301Device GetInstance(int cardNum)
        {
            // Matches only instances with a null _cardName, so an instance opened by a non-null
            // name is never returned here.
            if (_listThisInst == null || _listThisInst.Exists(t => (t._cardName == null && t._slotNumber == cardNum)) == false) {
                JY6301Device inst = null;
                inst = new JY6301Device(cardNum);
                if (_listThisInst == null) {
                    _listThisInst = new List<JY6301Device>();
                }
                _listThisInst.Add(inst);
                return inst;
            } else {
                return _listThisInst.Find(t => (t._cardName == null && t._slotNumber == cardNum));
            }
        }

        internal static JY6301Device GetInstance(string cardName)
        {
            // Uses ordinary case-sensitive string equality, so names differing only in case open
            // separate instances.
            if (_listThisInst == null || _listThisInst.Exists(t => (t._cardName == cardName)) == false) {
                JY6301Device inst = null;
                inst = new JY6301Device(cardName);
                if (_listThisInst == null) {
                    _listThisInst = new List<JY6301Device>();
                }
                _listThisInst.Add(inst);
                return inst;
            }
            else {
                return _listThisInst.Find(t => (t._cardName == cardName));
            }
        }

        #endregion

        #region IDisposable  member

        internal OnboardResourceManager ResourceManager { get; private set; }

        public bool AIReserved { get; set; }

        /// <summary>
        /// The native close runs whenever the handle is open, and the handle is then cleared.
        /// </summary>
        private int Release()
        {
            // A handle that was never opened or is already released returns 0 at once, so calling
            // Release twice does nothing the second time.
            if (_handle == System.IntPtr.Zero) {
                return 0;
            }
            int ret = -1;
            if (_handle != System.IntPtr.Zero) {
                ret = JY6301Import.SOLLAREX_Close(_handle);
                // Only a negative status counts as failure here; in that case the method throws
                // before _handle is cleared.
                if (ret < 0) {
                    JYLog.Print(JYLogLevel.ERROR, "UD_AI_AsyncClear Failed! Error Code:{0}", ret);
                    throw new JYDriverException(ret);
                }
            }
            _handle = System.IntPtr.Zero;
            return 0;
        }

        ~JY6301Device()
        {
            Release();
        }
        #endregion
    }
}
