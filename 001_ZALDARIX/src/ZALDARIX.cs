using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace ZALDARIX
{
    /// <summary>
    /// 关于JY9813的Device类（采集设备类）
    /// </summary>
    public class JY9813Device
    {
        /// <summary>
        /// 板卡编号,取值范围由具体硬件型号决定
        /// </summary>
        private ushort _cardnumber;
        private string _cardName;
        /// <summary>
        /// Static and shared by every instance and both GetInstance overloads; null until the first
        /// card opens.
        /// </summary>
        private static List<JY9813Device> _listThisInst = null;
        private IntPtr _handle;

        /// <summary>
        /// This buffer is reused on every SerialNumber read, and its length must match the 10
        /// passed to the library.
        /// </summary>
        private byte[] serialNumber = new byte[10];

        public string SerialNumber
        {
            get
            {
                // The serial number is read from the device on every access, not cached; a nonzero
                // return throws with the library's code.
                int errorCode = JY9813Import.ZALDARIX_GetDeviceSerialNumber(_handle, serialNumber, 10);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
                else
                {
                    // Encoding.Default is the system ANSI code page. Every NUL byte is removed,
                    // not just the trailing padding, so a serial "ABC" followed by seven zero
                    // bytes comes back as "ABC".
                    return Encoding.Default.GetString(serialNumber).Replace("\0", "");
                }
            }
        }
        /// <summary>
        /// 通道数
        /// </summary>
        private readonly uint _channelCnt = 4;
        /// <summary>
        /// Fixed at 4 and not read from the hardware.
        /// </summary>
        public uint ChannelCount
        {
            get { return _channelCnt; }
        }

        /// <summary>
        /// 最大采样速率
        /// </summary>
        private readonly double _maxSampleRate = 20000000;
        /// <summary>
        /// 20,000,000 Sa/s, i.e. 20 MS/s. This repeats JY9813Import.ZALDARIX_MAX_SampleRate, so the
        /// two must be kept equal.
        /// </summary>
        public double MaxSampleRate
        {
            get { return _maxSampleRate; }
        }
        /// <summary>
        /// 最小采样速率
        /// </summary>
        private readonly double _minSampleRate = 2000;
        /// <summary>
        /// 2,000 Sa/s. This repeats JY9813Import.ZALDARIX_MIN_SampleRate, so the two must be kept
        /// equal.
        /// </summary>
        public double MinSampleRate
        {
            get { return _minSampleRate; }
        }

        /// <summary>
        /// Overwritten by the DeviceID getter, which is also what IsPXIeDevice goes through.
        /// </summary>
        private int _deviceID = 0x9813;


        /// <summary>
        /// Queries the library through DeviceID on every read, so _handle must already be set. The
        /// constructors read it once and hand the result to ReferenceClock as a fixed value.
        /// </summary>
        internal bool IsPXIeDevice
        {
            get { return DeviceID == 0x9813; }
        }

        /// <summary>
        /// Assigned only in the constructors and only after a successful open. It holds task hash
        /// codes, with no duplicates.
        /// </summary>
        List<int> RuningTasks
        {
            get;
        }

        /// <summary>
        /// True while at least one task is registered; this drives both the commit lock and the
        /// status light.
        /// </summary>
        internal bool Reserved
        {
            get
            {
                return RuningTasks.Count > 0;
            }
        }

        /// <summary>
        /// A hash code that is already registered is ignored, so the status light is not
        /// reconfigured for a duplicate. After an add Reserved is always true, so commits become
        /// blocked and the light is set to frequency 2, which the import docs list as blinking.
        /// </summary>
        internal void AddRuningTask(int taskHashCode)
        {
            if (!RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Add(taskHashCode);
                // This must come after the Add, because it reads Reserved, which counts the list.
                this.ReferenceClock.IsCommitAllowed = !Reserved;
                if(Reserved)
                {
                    // If the light call fails it throws, but by then the task is already
                    // registered and commits are already blocked.
                    this.ConfigBlinker(true, 2);
                }
            }
        }

        /// <summary>
        /// A hash code that was never registered is ignored. Commits are allowed again and the
        /// light turned off only when the last task is removed.
        /// </summary>
        internal void RemoveRuningTask(int taskHashCode)
        {
            if (RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Remove(taskHashCode);
                this.ReferenceClock.IsCommitAllowed = !Reserved;
                if(!Reserved)
                {
                    this.ConfigBlinker(false, 0);
                }
            }
        }

        /// <summary>
        /// Does nothing once the handle has been zeroed by Release. On failure the exception always
        /// carries -1 instead of the library's own return code.
        /// </summary>
        private void ConfigBlinker(bool enable, uint frequency)
        {
            if (_handle == IntPtr.Zero)
                return ;
            var ret = JY9813Import.ZALDARIX_SetDeviceStatusLed(_handle, enable,frequency);
            if(ret!=0)
                throw new JYDriverException (-1, "Set Device Status Led Falied!");
        }

        private ReferenceClock _referenceClock;

        /// <summary>
        /// Set in both constructors, so every instance that GetInstance returns has one.
        /// </summary>
        public ReferenceClock ReferenceClock
        {
            get
            {
                return _referenceClock;
            }
        }

        public int DeviceID
        {
            get
            {
                // Each read queries the device and overwrites the stored ID, so the initializer
                // value only matters until the first read.
                var ret = JY9813Import.ZALDARIX_GetDeviceID(_handle, out _deviceID);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                return _deviceID;
            }
        }

        /// <summary>
        /// 更新产品校准常量
        /// </summary>
        public void UpdateCalibrationInfo()
        {
            var ret =JY9813Import.ZALDARIX_UpdateCalibrationInfo(_handle);            
            if (ret != 0)
            {
                // The numeric code is prepended to the message text, e.g. a code of -10002 gives
                // "-10002" followed by the text.
                throw new JYDriverException(ret, ret+SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// 设备句柄
        /// </summary>
        public IntPtr Handle
        {
            // Becomes IntPtr.Zero once Release has closed the card.
            get
            {
                return this._handle;
            }
        }


        /// <summary>
        /// 简单工厂模式创建实例
        /// </summary>
        /// <param name="slotNumber">插槽编号</param>
        /// <returns></returns>
        public static JY9813Device GetInstance(ushort slotNumber)
        {
            // The cache holds one instance per slot number. A constructor failure leaves the cache
            // untouched, so a later call tries to open the slot again.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardnumber == slotNumber))
            {
                JY9813Device _thisInst = null;
                try
                {
                    _thisInst = new JY9813Device(slotNumber);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    // The constructor's exception is kept as the inner exception, and its message
                    // is copied into the new one alongside the slot number.
                    throw new JYDriverException (string.Format("Device Inital Failed，cardNum = {0}, Msg={1}",slotNumber,ex.Message),ex);
                }
                // The static list is created on the first successful open and is shared by both
                // GetInstance overloads.
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9813Device>();
                }
                _listThisInst.Add(_thisInst);
                return _thisInst;
            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Returns the cached instance without reopening the card or rereading its state.
                return _listThisInst.Find(t => t._cardnumber == slotNumber);
            }
        }

        public static JY9813Device GetInstance(string cardName)
        {
            // Names are compared with ==, an ordinal and case-sensitive match, so names differing
            // only in case open separate instances.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == cardName))
            {
                JY9813Device _thisInst = null;
                try
                {
                    _thisInst = new JY9813Device(cardName);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message), ex);
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9813Device>();
                }
                _listThisInst.Add(_thisInst);
                return _thisInst;
            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Returns the cached instance opened earlier under exactly this name.
                return _listThisInst.Find(t => t._cardName == cardName);
            }
        }

       

        /// <summary>
        /// 初始化板卡
        /// </summary>
        /// <param name="cardNum">插槽号</param>
        private JY9813Device(ushort cardNum)
        {
            IntPtr hDevice = IntPtr.Zero;
            // The ushort slot number widens to the int parameter without loss.
            int retVal = JY9813Import.ZALDARIX_Open(cardNum, out hDevice);
            // Only a negative return counts as failure; 0 and positive values are both taken as
            // success.
            if (retVal < 0)//失败返回
            {
                this._handle = IntPtr.Zero;
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
            else
            {
                this._cardnumber = cardNum;
                //会话句柄             
                this._handle = hDevice;
                RuningTasks = new List<int>();
                // The handle is assigned above this line because IsPXIeDevice queries the library
                // through _handle. ReferenceClock gets its own copy of the IntPtr value, so
                // zeroing _handle in Release is not seen by it.
                _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
            }
        }

        private JY9813Device(string cardName)
        {
            IntPtr hDevice = IntPtr.Zero;
            // The name is marshalled with the default DllImport character set, which is ANSI
            // because no CharSet is given.
            int retVal = JY9813Import.ZALDARIX_OpenByName(cardName, out hDevice);
            if (retVal < 0)//失败返回
            {
                this._handle = IntPtr.Zero;
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
            else
            {
                this._cardName = cardName;
                //会话句柄             
                this._handle = hDevice;
                RuningTasks = new List<int>();
                // Same ordering as the slot constructor: the handle is set first, then the task
                // list, then the clock that reads the device type.
                _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
            }
        }

        /// <summary>
        /// 释放关闭板卡
        /// </summary>
        /// <returns>返回0表示正常，负数表示关闭失败</returns>
        private int Release()
        {
            // The zero-handle guard makes a second call do nothing. The close result is only
            // logged, and the method always returns 0 whether or not the close succeeded.
            if (_handle != IntPtr.Zero)
            {
                int retVal = JY9813Import.ZALDARIX_Close(_handle);
                JYLog.Print("Release Card, ret = {0}",retVal);
                // Removing the entry by handle means a later GetInstance opens the card again
                // rather than returning this closed instance.
                int index = _listThisInst.FindIndex(t => t.Handle == _handle);
                _listThisInst.RemoveAt(index);
                // Cleared after the close, so ConfigBlinker and a repeat Release see a closed
                // device.
                _handle = IntPtr.Zero;
            }
            return 0;
        }

        #region 析构函数
        /// <summary>
        /// While an instance is held in the static cache it stays reachable, so this finalizer does
        /// not run before the cache lets go of it.
        /// </summary>
        ~JY9813Device()
        {
            Release();
        }
        #endregion

    }

    /// <summary>
    /// A plain holder for external-clock settings. Nothing reaches the hardware until
    /// ReferenceClock.Commit.
    /// </summary>
    public sealed class ExternalReferenceClock
    {
        private ExternalReferenceClockTerminal _terminal;
        public ExternalReferenceClockTerminal  Terminal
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
        private double _frequency;
        public double Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                _frequency = value;
            }
        }

        /// <summary>
        /// Defaults to the CLK_IN terminal at 10e+6, i.e. 10,000,000 Hz.
        /// </summary>
        internal ExternalReferenceClock()
        {
            Terminal = ExternalReferenceClockTerminal.CLK_IN;
            Frequency = 10e+6;
        }
    }

    /// <summary>
    /// Holds the clock source locally; only Commit sends it to the device, using the handle
    /// captured when the device was opened.
    /// </summary>
    public sealed class ReferenceClock
    {
        /// <summary>
        /// Written by the owning device's task tracking: false from the first registered task until
        /// the last one is removed.
        /// </summary>
        internal bool IsCommitAllowed { get; set; }
        private IntPtr _deviceHandle;
        private bool _isPXIeDevice;
        internal ReferenceClock(IntPtr deviceHandle,bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            Source = ReferenceClockSource.Internal;
            _isPXIeDevice = isPXIeDevice;
            External = new ExternalReferenceClock();
            // Starts true because a device has no registered tasks when it is constructed.
            IsCommitAllowed = true;
        }
        private ReferenceClockSource _referenceClockSource;
        public ReferenceClockSource Source
        {
            get
            {
                return _referenceClockSource;
            }

            set
            {
                _referenceClockSource = value;

            }
        }

        /// <summary>
        /// Has a public setter, but Commit reads it unconditionally, so it must not be set to null.
        /// </summary>
        public ExternalReferenceClock External { get; set; }

        /// <summary>
        /// The checks run in a fixed order: device type first, then running tasks, then the library
        /// call. Nothing reaches the hardware until both checks pass. External must be non-null
        /// here, because its Terminal is read before anything else.
        /// </summary>
        public void Commit()
        {
            // This check reads only the terminal and never Source. A non-PXIe device whose
            // Terminal is PXIe_Clk100 is rejected even when Source would select the internal
            // clock.
            if (!_isPXIeDevice && External.Terminal == ExternalReferenceClockTerminal.PXIe_Clk100)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are only allowed to use the PXIe_Clk100");
            }

            // IsCommitAllowed is false while the owning device has at least one registered task,
            // so the clock cannot be changed under a running acquisition.
            if (!IsCommitAllowed)
            {
                throw new JYDriverException(-1, "Changing the reference clock configuration is not allowed at this time because at least one task is running.");
            }

            // When Source's numeric value is 0 the terminal and frequency are ignored and the call
            // gets (0, 10e+6), i.e. 10,000,000 Hz. Otherwise it gets the terminal's numeric value.
            // The frequency is then fixed at 100e+6 (100,000,000 Hz) for PXIe_Clk100 whatever
            // External.Frequency holds, or External.Frequency for any other terminal, e.g.
            // 10,000,000 for the default CLK_IN.
            int ret = JY9813Import.ZALDARIX_SetDeviceReferenceClock(
                _deviceHandle,
                (int)Source == 0 ? 0 : (int)External.Terminal,
                (int)Source == 0 ? 10e+6 : (External.Terminal == ExternalReferenceClockTerminal.PXIe_Clk100? 100e+6 : External.Frequency)
                );
            if (ret != 0)
            {
                // A nonzero return may leave the timebase unusable until the card is restarted, as
                // this message tells the user.
                throw new JYDriverException(ret, "Config Timebase Failed. This may be due to an invalid clock parameter being commited. Shutdown and restart to recover.");
            }
        }
    }

    /// <summary>
    /// Holds the library's numeric constants and P/Invoke entry points. The calls return an int
    /// status, which the docs here describe as 0 on success.
    /// </summary>
    internal class JY9813Import
    {
        /// <summary>
        /// 最大采样速率
        /// </summary>
    
        public const double ZALDARIX_MAX_SampleRate = 20000000;
        /// <summary>
        /// 最小采样速率
        /// </summary>
        public const double ZALDARIX_MIN_SampleRate = 2000;

        /// <summary>
        /// Confirmation 采样取有限数
        /// </summary>
        public const int ZALDARIX_Finite = 0;

        /// <summary>
        /// Confirmation 采样连续
        /// </summary>
        public const int ZALDARIX_Continuous = 1;

        /// <summary>
        /// Confirmation 使用内部时钟拍
        /// </summary>
        public const int ZALDARIX_InternalClock = 0;

        /// <summary>
        /// Confirmation 使用外部时钟拍
        /// </summary>
        public const int ZALDARIX_ExternalClock = 1;

        /// <summary>
        /// Confirmation 立即触发
        /// </summary>
        public const int ZALDARIX_TriggerType_Immediately = 0;

        /// <summary>
        /// Confirmation 数字触发
        /// </summary>
        public const int ZALDARIX_TriggerType_Digital = 2;

        /// <summary>
        /// Confirmation 模拟触发
        /// </summary>
        public const int ZALDARIX_TriggerType_Analog = 3;

        /// <summary>
        /// Confirmation 软触发
        /// </summary>
        public const int ZALDARIX_TriggerType_Soft = 1;

        /// <summary>
        /// Confirmation 启动软触发
        /// </summary>
        public const int ZALDARIX_Soft_Start_Trigger = 0;

        /// <summary>
        /// Confirmation 参考软触发
        /// </summary>
        public const int ZALDARIX_Soft_Ref_Trigger = 1;

        /// <summary>
        ///  上升沿
        /// </summary>
        public const int ZALDARIX_DigitalTriggerEdge_Rising = 0;

        /// <summary>
        ///  下降沿
        /// </summary>
        public const int ZALDARIX_DigitalTriggerEdge_Falling = 1;

        /// <summary>
        ///  触发源PXI0
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_0 = 8;

        /// <summary>
        /// 触发源PXI1
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_1 = 9;

        /// <summary>
        ///  触发源PXI2
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_2 = 10;

        /// <summary>
        ///  触发源PXI3
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_3 = 11;

        /// <summary>
        ///  触发源PXI4
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_4 = 12;

        /// <summary>
        /// 触发源PXI5
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_5 = 13;

        /// <summary>
        /// 触发源PXI6
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_6 = 14;

        /// <summary>
        /// 触发源PXI7
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXI_7 = 15;


        /// <summary>
        /// 触发源为前面板触发源TRIG_IN
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_TRIG_IN = 16;

		/// <summary>
        /// 触发源为PXIe_DStarB
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXIe_DStarB = 17;

        /// <summary>
        /// 触发源为PXIe_DStarC
        /// </summary>
        public const int ZALDARIX_DigitalTriggerSource_PXIe_DStarC = 18;

        /// <summary>
        ///  触发信号输出到PXI_0
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_0 = 8;

        /// <summary>
        ///  触发信号输出到PXI_1
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_1 = 9;

        /// <summary>
        ///  触发信号输出到PXI_2
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_2 = 10;

        /// <summary>
        ///  触发信号输出到PXI_3
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_3 = 11;

        /// <summary>
        ///  触发信号输出到PXI_4
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_4 = 12;

        /// <summary>
        /// 触发信号输出到PXI_5
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_5 = 13;

        /// <summary>
        /// 触发信号输出到PXI_6
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_6 = 14;

        /// <summary>
        /// 触发信号输出到PXI_7
        /// </summary>
        public const int ZALDARIX_TriggerOut_PXI_7 = 15;

        /// <summary>
        /// 触发信号输出到TRG_OUT
        /// </summary>
        public const int ZALDARIX_TriggerOut_TRG_OUT = 16;

        /// <summary>
        ///  触发信号输出到PXI_0
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_0 = 8;

        /// <summary>
        ///  触发信号输出到PXI_1
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_1 = 9;

        /// <summary>
        ///  触发信号输出到PXI_2
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_2 = 10;

        /// <summary>
        ///  触发信号输出到PXI_3
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_3 = 11;

        /// <summary>
        ///  触发信号输出到PXI_4
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_4 = 12;

        /// <summary>
        /// 触发信号输出到PXI_5
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_5 = 13;

        /// <summary>
        /// 触发信号输出到PXI_6
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_6 = 14;

        /// <summary>
        /// 触发信号输出到PXI_7
        /// </summary>
        public const int ZALDARIX_SyncSignal_PXI_7 = 15;

        /// <summary>
        ///  StartTrigger信号
        /// </summary>
        public const int ZALDARIX_StartTrigger = 3;
        /// <summary>
        ///  参考触发信号
        /// </summary>
        public const int ZALDARIX_RefTrigger = 4;



        /// <summary>
        ///  独立模式
        /// </summary>
        public const int ZALDARIX_Independent = 0;

        /// <summary>
        ///  Master模式
        /// </summary>
        public const int ZALDARIX_MASTER = 1;

        /// <summary>
        ///  Slave模式
        /// </summary>
        public const int ZALDARIX_SLAVE = 3;

        /// <summary>
        ///  同步到TRIG_IN信号
        /// </summary>
        public const int SyncSignal_IN = 22;

        /// <summary>
        ///  同步到TRIG_OUT信号
        /// </summary>
        public const int SyncSignal_OUT = 0;

        /// <summary>
        ///  用于多板卡同步的采样时钟
        /// </summary>
        public const int ZALDARIX_PLL_SYNC_OUT = 23;

        /// <summary>
        ///  内部10MHz
        /// </summary>
        public const int ZALDARIX_Onboard_10M = 0;

        /// <summary>
        ///  外部10MHz参考时钟
        /// </summary>
        public const int ZALDARIX_Extenal_Ref_10M = 1;

        /// <summary>
        ///  倍频的100MHz参考时钟
        /// </summary>
        public const int ZALDARIX_CB_100M = 2;

        /// <summary>
        ///  当源信号从大的值传到小的值，当源信号值高于触发电平传输停止。
        /// </summary>
        public const int ZALDARIX_AnalogTriggerCondition_RisingHysteresis = 2;

        /// <summary>
        /// 当源信号从值传到大的小值，当源信号值低于触发电平传输停止。
        /// </summary>
        public const int ZALDARIX_AnaloglTriggerCondition_FallingHysteresis = 3;

        /// <summary>
        /// 一旦信号进入此窗口，便开始传输数据。
        /// </summary>
        public const int ZALDARIX_AnalogTriggerCondition_EnteringWindow = 0;

        /// <summary>
        /// 当源信号离开此窗口，传输的数据将会停止。
        /// </summary>
        public const int ZALDARIX_AnaloglTriggerCondition_LeavingWindow = 1;

        /// <summary>
        ///  指派模拟触发类型为磁滞触发
        /// </summary>
        public const int ZALDARIX_AnalogTriggerType_Hysteresis = 1;

        /// <summary>
        ///  指派模拟触发类型为窗口触发
        /// </summary>

        public const int ZALDARIX_AnalogTriggerType_Window = 0;

        /// <summary>
        ///  AC耦合
        /// </summary>
        public const int ZALDARIX_AI_AC_Couple = 1;

        /// <summary>
        /// DC耦合
        /// </summary>
        public const int ZALDARIX_AI_DC_Couple = 0;

        /// <summary>
        /// 匹配50欧
        /// </summary>
        public const int ZALDARIX_AI_OHM_50 = 1;

        /// <summary>
        /// 高阻
        /// </summary>
        public const int ZALDARIX_AI_OHM_1M = 0;

        /// <summary>
        /// The library is loaded by the normal DLL search on the first call into it. A missing file
        /// surfaces then as DllNotFoundException, not when this class loads.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY9813Core.dll";

        #region Device函数
		        /// <summary>
        /// 打开连接设备
        /// </summary>
        /// <param name="slotNumber">插槽编号</param>
        /// <param name="hInst">设备句柄</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_Open(int slotNumber, out IntPtr hDevice);

        /// <summary>
        /// Open device by chassis slot address
        /// </summary>
        /// <param name="slotNumber">Slot address name</param>
        /// <param name="hDevice">Device handle</param>
        /// <returns>0 indicates success, -1 indicates failure</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_OpenByName(string slotNumber, out IntPtr hDevice);

        #endregion

        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <param name="hDevice">设备句柄</param> 
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_Close(IntPtr hDevice);

        #region 板卡配置
        /// <summary>
        /// 禁用校准功能
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>返回0表示正确，反之错误代码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_DisableCalibration(IntPtr hDevice, bool disable);

        /// <summary>
        ///  配置设备状态灯
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="enable">控制使能，true使能</param>
        /// <param name="frequency">状态灯频率，0:关闭 1:常量 2:闪烁</param>
        /// <returns>返回0表示正确，反之错误代码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_SetDeviceStatusLed(IntPtr hDevice, bool enable, uint frequency);

        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="deviceID">返回设备ID</param>
        /// <returns>返回0表示正确，反之错误代码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_GetDeviceID(IntPtr hDevice, out int deviceID);

        /// <summary>
        /// 设备序列号
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="serialNumber">序列号数组</param>
        /// <param name="length">数组长度,默认为10</param>
        /// <returns>返回0表示正确，反之错误代码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);
        #endregion

  

		#region 时钟基准配置
        /// <summary>
        ///  配置板卡参考时钟
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="clkSource">参考时钟源，1:板卡外参考 0:板卡内部</param>
        /// <param name="frequnecy">参考时钟频率：内部、外部参考都是10M，PXIe背板参考是100M</param>
        /// <returns>返回0表示正确，反之错误代码 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_SetDeviceReferenceClock(IntPtr hDevice, int clkSource, double frequnecy);
		#endregion

  

        #region AI函数
        /// <summary>
        /// 设置通道
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="channelCount">通道数</param>
        /// <param name="channelNum">通道号</param>
        /// <param name="lowrange">量程下限</param>
        /// <param name="highrange">量程上限</param>
        /// <param name="coupling">耦合方式</param>
        /// <param name="impedance">阻抗方式</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_EnableChannel(IntPtr hDevice, int channelCount, byte[] channelNum, double[] lowrange, double[] highrange,int[] coupling, int[] impedance);

        /// <summary>
        /// 定义采样拍时钟源
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="clockSource">采样拍时钟类型，1-外部时钟拍，0--内部时钟/param>
        /// <param name="externalSampleRate">外部参考时钟频率</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetSampleClock(IntPtr hDevice, int clockSource, double externalSampleRate);

        /// <summary>
        /// 执行PLL配置
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_CommitPLLConfiguration(IntPtr hDevice);

        /// <summary>
        /// 配置采样率
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="sampleRate">预设采样率(Sa/s)</param>
        /// <param name="actualSampleRate">实际采样率(Sa/s)</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /// <summary>
        /// 设置有限采样模式
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="mode">采样工作模式 ZALDARIX_Finite 或 ZALDARIX_Continuous</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetMode(IntPtr hDevice, int mode);

        /// <summary>
        /// 定义要采样的点数
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="sampleToAcquire">指定的采样点数</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetSamplesToAcquire(IntPtr hDevice, UInt64 sampleToAcquire);

        /// <summary>
        /// 开始硬件设备采集
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_Start(IntPtr hDevice);

        /// <summary>
        /// 停止硬件设备采集
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_Stop(IntPtr hDevice);

        /// <summary>
        /// 【电压值】读取数据
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="dataBuffer">存储读取数据缓冲区</param>
        /// <param name="dataLength">存储读取数据长度</param>
        /// <param name="timeOut">超时时间(ms)，-1表示无限等待</param>
        /// <param name="actualReadLength">实际读取数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ReadData(IntPtr hDevice, double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// 【电压值】读取数据
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="dataBuffer">存储读取数据缓冲区</param>
        /// <param name="dataLength">存储读取数据长度</param>
        /// <param name="timeOut">超时时间(ms)，-1表示无限等待</param>
        /// <param name="actualReadLength">实际读取数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// 【原始码值】读取数据
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="dataBuffer">存储读取数据缓冲区</param>
        /// <param name="dataLength">存储读取数据长度</param>
        /// <param name="timeOut">超时时间(ms)，-1表示无限等待</param>
        /// <param name="actualReadLength">实际读取数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ReadRawData(IntPtr hDevice, Int16[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// 【流式数据】读取数据，没有CalInfo相关处理
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="dataBuffer">存储读取数据缓冲区</param>
        /// <param name="dataLength">存储读取数据长度</param>
        /// <param name="timeOut">超时时间(ms)，-1表示无限等待</param>
        /// <param name="actualReadLength">实际读取数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ReadStreamData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// 【原始码值】读取数据
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="dataBuffer">存储读取数据缓冲区</param>
        /// <param name="dataLength">存储读取数据长度</param>
        /// <param name="timeOut">超时时间(ms)，-1表示无限等待</param>
        /// <param name="actualReadLength">实际读取数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// 码值转换电压值
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="rawData">原始码值</param>
        /// <param name="scaleData">电压值</param>
        /// <param name="dataLength">数据长度</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_ScaleData(IntPtr hDevice, int channelCount, Int16[] rawData, double[] scaleData, int dataLength);

		
        /// <summary>
        /// 指派启动触发类型
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerTyp">触发类型, 可选JY9813_TriggerType_Immediately 或 ZALDARIX_TriggerType_Digital 或 ZALDARIX_TriggerType_Analog</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetStartTriggerType(IntPtr hDevice, int triggerTyp);

        /// <summary>
        /// 禁用设备采样延时
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="disable">禁用设置 1-禁止延时功能,0-正常延时功能</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_DisableTriggerDelay(IntPtr hDevice, bool disable);

        /// <summary>
        /// 禁用多板卡采样同步
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="disable">禁用设置 1-禁止多板卡采样同步功能,0-正常延时功能</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_DisableMultiCardTriggerSync(IntPtr hDevice, bool disable);
        /// <summary>
        /// 配置数字启动触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerEdge">触发边沿类型, 0--上升沿触发 1--下降沿触发</param>
        /// <param name="triggerSource">触发源类型</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerEdge, int triggerSource);

        /// <summary>
        /// 设置窗口启动触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_EnteringWindow(当采样点进入窗口时触发)
        /// 1:JY9812_AnalogTriggerCondition_LeavingWindow (当采样点离开窗口时触发）</param>
        /// <param name="highThreshold">窗口触发高门限(-3V~3V之间)</param>
        /// <param name="lowThreshold">窗口触发低门限（-3V~3V之间）</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// 设置边沿触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_RisingHysteresis
        /// （当采样点提升至阈值时触发），1:JY9812_AnalogTriggerCondition_FallingHysteresis（当采样点降低至阈值时触发）</param>
        /// <param name="threshold">边沿触发阈值(-3V~3V)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double threshold);


        /// <summary>
        /// 设置磁滞触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_RisingHysteresis
        /// （当采样点提升至阈值时触发），1:JY9812_AnalogTriggerCondition_FallingHysteresis（当采样点降低至阈值时触发）</param>
        /// <param name="highThreshold">磁滞触发区间高门限(-3V~3V)</param>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);


        /// <summary>
        ///  指派参考触发类型
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerTyp">触发类型，可选JY9813_TriggerType_Immediately 或 ZALDARIX_TriggerType_Digital 或 ZALDARIX_TriggerType_Analog</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        /// <summary>
        /// 配置数字参考触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerEdge">触发边沿类型, 0--上升沿触发 1--下降沿触发</param>
        /// <param name="triggerSource">触发源类型</param>
        /// <returns>正确返回0，反之错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerEdge, int triggerSource);

        /// <summary>
        /// 设置窗口参考触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_EnteringWindow(当采样点进入窗口时触发)
        /// 1:JY9812_AnalogTriggerCondition_LeavingWindow (当采样点离开窗口时触发）</param>
        /// <param name="highThreshold">窗口触发高门限(-3V~3V之间)</param>
        /// <param name="lowThreshold">窗口触发低门限（-3V~3V之间）</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// 设置边沿参考触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_RisingHysteresis
        /// （当采样点提升至阈值时触发），1:JY9812_AnalogTriggerCondition_FallingHysteresis（当采样点降低至阈值时触发）</param>
        /// <param name="threshold">边沿触发阈值(-3V~3V)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double threshold);


        /// <summary>
        /// 设置磁滞参考触发
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerSource">触发源，0-3 对应 CH0-CH3</param>
        /// <param name="triggerCondition">触发条件，0:JY9812_AnalogTriggerCondition_RisingHysteresis
        /// （当采样点提升至阈值时触发），1:JY9812_AnalogTriggerCondition_FallingHysteresis（当采样点降低至阈值时触发）</param>
        /// <param name="highThreshold">磁滞触发区间高门限(-3V~3V)</param>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// 设置触发前采样点
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="preTriggerSamples">预触发采样点</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetPreTriggerSamples(IntPtr hDevice, UInt32 preTriggerSamples);

        /// <summary>
        /// 设置重触发次数
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="reTriggerCount">重触发次数</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SetReTriggerCount(IntPtr hDevice, UInt64 reTriggerCount);


        /// <summary>
        /// 获取FIFO缓冲区状态
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="avaliableSamples">读取缓冲区内可读采样数</param>
        /// <param name="transferedSamples">以完成读取的采样数</param>
        /// <param name="overrun">缓冲区异常情况</param>
        /// <returns>状态结果码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_CheckBufferStatus(IntPtr hDevice, out UInt64 avaliableSamples, out UInt64 transferedSamples, out bool overrun);

        /// <summary>
        /// 主动触发多次采集
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="triggerMode">触发源, 0-启动软触发，1-参考软触发</param>
        /// <returns>状态结果吗</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_AI_SendSoftTrigger(IntPtr hDevice, int triggerMode);

        /// <summary>
        /// 设置多板卡AI采样时钟同步方式
        /// </summary>
        /// <param name="hDevice">设备句柄号</param>
        /// <param name="devicePrepety">设备同步属性,Independent 或 MASTER 或 SLAVE</param>
        /// <returns>返回状态码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_SetAISampleClkSyncTopology(IntPtr hDevice, int devicePrepety);

        /// <summary>
        /// 设置多板卡AI采样起点同步方式
        /// </summary>
        /// <param name="hDevice">设备句柄号</param>
        /// <param name="devicePrepety">设备同步属性,Independent 或 MASTER 或 SLAVE</param>
        /// <returns>返回状态码</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_SetAIStartPointSyncTopology(IntPtr hDevice, int devicePrepety);
        #endregion

        /// <summary>
        /// 配置信号路由
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="sourceSignal">源信号</param>
        /// <param name="destination">目的信号</param>
        /// <returns>状态返回值 0-成功</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_SignalRouting(IntPtr hDevice, int sourceSignal, int destination);

        /// <summary>
        /// 信号路由解绑
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <param name="sourceSignal">源信号</param>
        /// <param name="distination">目的信号</param>
        /// <returns>状态值 0成功，其他失败</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_DisconnectSignalRouting(IntPtr hDevice, int sourceSignal, int distination);

        /// <summary>
        /// 更新产品校准常量
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>状态值 0成功，其他失败</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int ZALDARIX_UpdateCalibrationInfo(IntPtr hDevice);
    }
}
