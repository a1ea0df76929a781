/*
 * Wraps one driver handle for a board opened through JY5310Import, keeping one JY5310Device per
 * card number or alias in a static list so repeated lookups return the same object. Tasks register
 * by hash code through AddRuningTask and RemoveRuningTask. Registering a task turns the status LED
 * on and locks the reference clock, and removing the last one reverses both. ReferenceClock shares
 * the device handle and sends its Source to the driver only when Commit is called while no task
 * runs. Nonzero driver returns become JYDriverException, and the finalizer closes the handle
 * through Release.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


namespace PRITATIX
{
 /// <summary>
 /// 5310设备对象，表示一个5310设备
 /// 一个板卡对象可以创建多个任务
 /// </summary>
    public class JY5310Device
    {
        public const int LineCountPerPort = 2; //每个端口的行个数
        public const int DIOPortCount = 8;//端口数
        private ushort _cardnumber;//设备编号
        private string _cardName;//设备别名
        /// <summary>
        /// Reused buffer that the driver fills on every SerialNumber read; its length matches the
        /// 10 passed to the driver.
        /// </summary>
        private byte[] serialNumber = new byte[10];//设备序列号
        /// <summary>
        /// Cache shared by every device, created lazily by the first GetInstance call; nothing here
        /// removes entries.
        /// </summary>
        static List<JY5310Device> _listThisInst;
        /// <summary>
        /// Zero means the board is not open or is already closed; ConfigBlinker and Release both
        /// test for it.
        /// </summary>
        private IntPtr _handle=IntPtr.Zero;
        private ReferenceClock _referenceClock;

        /// <summary>
        /// 获取设备的序列号
        /// </summary>
        public string SerialNumber
        {
            get
            {
                int retint = JY5310Import.PRITATIX_GetDeviceSerialNumber(_handle, serialNumber, 10);
                if (retint != 0)
                {
                    throw new JYDriverException(retint, SolbeNor.GetErrorCodeMessage(retint));
                }

                // Trailing NUL padding is stripped, so a 7-character serial padded with 3 zero
                // bytes comes back as 7 characters.
                return Encoding.Default.GetString(serialNumber).Replace("\0", "");
            }
        }

        /// <summary>
        /// 设备板卡主时钟频率
        /// </summary>
        public double BoardClockRate { get; } = 200000000;//200M

        /// <summary>
        /// 最大采样率：多路AI通道合计
        /// </summary>
        public double MaxSampleRate {
            get 
            {
                // Reads the cached _deviceID field, not the DeviceID property, so no driver query
                // happens; the field holds 21269 until DeviceID has been read at least once.
                switch (this._deviceID)
                {
                    case 21269:
                    case 41749:
                    case 45845:
                        maxSampleRate = 5000000.0;
                        break;
                    case 21266:
                    case 41746:
                    case 45842:
                        maxSampleRate = 2000000.0;
                        break;
                    // Unrecognised IDs fall back to the higher 5,000,000 rate.
                    default:
                        maxSampleRate = 5000000.0;
                        break;
                }
                return maxSampleRate;
            }
        }

        /// <summary>
        /// 差分通道数
        /// </summary>
        public uint DiffChannelCount { get;  } = 16U;
        private double maxSampleRate = 5000000.0;


        /// <summary>
        /// 缓存大小Byte
        /// </summary>
        public uint AIBufferSize { get;  } = 268435456U;



        /// <summary>
        /// 是否同步模式
        /// </summary>
        public bool IsAISync { get;  } = true;
        /// <summary>
        /// Start value only; every read of DeviceID overwrites it with the driver's answer.
        /// </summary>
        private int _deviceID= 21269;
        internal bool IsPXIeDevice
        {
            // Reads DeviceID up to twice, and each read is a driver round trip that can throw.
            get { return DeviceID == 21269 || DeviceID == 21266; }
        }

        /// <summary>
        /// Holds task hash codes, not task objects; it is assigned only in the constructors.
        /// </summary>
        List<int> RuningTasks
        {
            get;
        }

        /// <summary>
        /// 设备在运行中
        /// </summary>
        internal bool Reserved
        {
            get { return RuningTasks.Count > 0; }
        }

        internal IntPtr Handle
        {
            get { return _handle; }
        }

        internal void AddRuningTask(int taskHashCode)
        {
            // Duplicates are ignored, so a task registered twice counts once and the LED call
            // happens only on its first registration.
            if (!(RuningTasks.Exists(t => t == taskHashCode)))
            {
                RuningTasks.Add(taskHashCode);//标记该硬件开始运行
                // Right after an add the list is non-empty, so this always sets IsCommitAllowed to
                // false and Commit will refuse.
                ReferenceClock.IsCommitAllowed = !Reserved;//运行中的设备不允许设置主时钟
                if (Reserved)//启动心跳
                {
                    ConfigBlinker(true, 2);
                }
            }
  
        }

        internal void RemoveRuningTask(int taskHashCode)
        {
            if (RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Remove(taskHashCode);//结束该任务
                ReferenceClock.IsCommitAllowed = !Reserved;
                // Only removing the last task turns the LED off and allows Commit again. With
                // tasks A and B running, removing A leaves Reserved true, and removing B then
                // clears both.
                if (!Reserved)//关闭心跳
                {
                    ConfigBlinker(false, 0);
                }

            }

        }

        private void ConfigBlinker(bool enable, uint frequency)
        {
            // Does nothing when the board is not open, so no exception is raised in that case.
            if (_handle == System.IntPtr.Zero)
            {
                return;
            }
            if (JY5310Import.PRITATIX_SetDeviceStatusLed(_handle, enable, frequency) != 0)
            {
                throw new JYDriverException(-1, "Set Device Status Led Falied!");
            }
        }

        /// <summary>
        /// Gets an object to configure all parameters associated with the PXI Express chassis reference clock
        /// </summary>
        public ReferenceClock ReferenceClock
        {
            get { return _referenceClock; }
        }

        /// <summary>
        /// 设备ID
        /// </summary>
        public int DeviceID
        {
            get
            {
                // Each read queries the driver and refreshes _deviceID, which MaxSampleRate then
                // uses.
                int retint = JY5310Import.PRITATIX_GetDeviceID(_handle, out _deviceID);
                if (retint != 0)
                {
                    throw new JYDriverException(retint, SolbeNor.GetErrorCodeMessage(retint));
                }                
                return _deviceID;
            }
        }

        /// <param name="cardNum">设备编号（Hard numbered）</param>
        internal static JY5310Device GetInstance(ushort cardNum)
        {
            // Number lookups match only instances opened by number (_cardName null). A board
            // already opened by alias is therefore not reused here, and a new handle is opened.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == null && t._cardnumber == cardNum))
            {
                JY5310Device instance = null;
                try
                {
                    instance = new JY5310Device(cardNum);
                }
                catch (Exception e)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, e.Message);
                    // The constructor failure becomes the inner exception, and nothing is added to
                    // the cache.
                    throw new JYDriverException(String.Format("cardNum = {0}, Msg={1}", cardNum, e.Message),e);
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5310Device>();
                }
                // Only a successfully opened instance is cached, so a failed open can be retried
                // later.
                _listThisInst.Add(instance);

                return instance;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == null && t._cardnumber == cardNum);
            }
        }

        internal static JY5310Device GetInstance(string aliasName)
        {
            // Alias lookups match on the name alone, whatever the card number.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == aliasName))
            {
                JY5310Device instance = null;
                try
                {
                    instance = new JY5310Device(aliasName);
                }
                catch (Exception e)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", aliasName, e.Message);
                    throw new JYDriverException(String.Format("aliasName = {0}, Msg={1}", aliasName, e.Message),e);
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5310Device>();
                }
                _listThisInst.Add(instance);

                return instance;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == aliasName);
            }
        }

        JY5310Device(ushort cardNum)
        {
            IntPtr tHandle = IntPtr.Zero;
            // Any nonzero return means the open failed, and _handle stays zero.
            if (JY5310Import.PRITATIX_Open(cardNum, out tHandle) != 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
            }
            _cardnumber = cardNum;
            _handle = tHandle;
            RuningTasks = new List<int>();
            // The handle must be stored first, because IsPXIeDevice queries the driver through it.
            _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
        }

        JY5310Device(string aliasName)
        {
            IntPtr tHandle = IntPtr.Zero;
            if (JY5310Import.PRITATIX_OpenByAliasName(aliasName, out tHandle) != 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
            }
            _cardName = aliasName;
            _handle = tHandle;
            RuningTasks = new List<int>();
            _referenceClock = new ReferenceClock(_handle,IsPXIeDevice);
        }

        int Release()
        {
            int ret = -1;

            // A board that is already released reports success without calling the driver.
            if (_handle == IntPtr.Zero)
            {
                return 0;
            }

            ret = JY5310Import.PRITATIX_Close(_handle);
            // Only negative codes count as a close failure here.
            if (ret < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", ret);
                throw new JYDriverException(ret); ;
            }

            // Clearing the handle makes later Release calls, including the finalizer's, return
            // early.
            _handle = IntPtr.Zero;
            return 0;
        }

        ~JY5310Device()
        {
            // Runs on garbage collection, so the driver handle is closed even if no caller
            // releases the device.
            Release();
        }
    }

    public sealed class ExternalReferenceClock
    {
        private ExternalReferenceClockTerminal _terminal;
        public ExternalReferenceClockTerminal Terminal
        {
            get
            {
                return _terminal;
            }
            set
            {
                _terminal = value;
            }
        }
    }

    /// <summary>
    /// Gets and sets the source of the device reference clock.
    /// </summary>
    public sealed class ReferenceClock
    {
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        private ReferenceClockSource _referenceClockSource;
        /// <summary>
        /// JY5310Device sets this as tasks start and stop, so Commit can refuse while the board
        /// runs.
        /// </summary>
        internal bool IsCommitAllowed { get; set; }
        
        internal ReferenceClock(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            // New clocks default to Internal until a caller changes Source.
            Source = ReferenceClockSource.Internal;
            _isPXIeDevice = isPXIeDevice;
            External = new ExternalReferenceClock();
            IsCommitAllowed = true;
        }

        public ReferenceClockSource Source
        {
            get { return _referenceClockSource; }
            set { _referenceClockSource = value; }
        }

        public ExternalReferenceClock External
        {
            get;
            set;
        }
        public void Commit()
        {
            // On non-PXIe boards, a non-Internal source is rejected before the running-task check.
            if (!_isPXIeDevice) 
            {
                if (Source != PRITATIX.ReferenceClockSource.Internal)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Non-PXIe devices are only allowed to use the onboard clock");
                }
            }
            if (!IsCommitAllowed)
            {
                throw new JYDriverException(-1, "Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }
            // Internal is sent as 0 and any other source as 1.
            int retint = JY5310Import.PRITATIX_SetDeviceReferenceClock(_deviceHandle, (uint)((Source == ReferenceClockSource.Internal) ? 0 : 1));
            if (retint != 0)
            {
                throw new JYDriverException(retint, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
            }
        }
    }
}
