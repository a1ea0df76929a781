/*
 * Opens an acquisition card through the native driver, by slot number or by name, and caches one
 * instance per key in a static list so that repeated GetInstance calls share one driver handle.
 * Each instance owns that handle, builds a ReferenceClock around it, and tracks running tasks by
 * hash code. Adding a task blocks reference-clock commits and sets the status LED blinking;
 * removing the last task allows commits again and turns the LED off. Serial number and device ID
 * are read from the driver on every access, and driver failures raise JYDriverException. The
 * finalizer closes the handle and drops the instance from the cache.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.ConstrainedExecution;


namespace MELMETO
{
    /// <summary>
    /// 构成设备的一个类
    /// </summary>
    public class JY9818Device
    {
        /// <summary>
        /// 板卡句柄
        /// </summary>
        private IntPtr _handle;
        /// <summary>
        /// 序列号数组
        /// </summary>
        byte[] serialNumber = new byte[10];
        ReferenceClock _referenceClock;
        /// <summary>
        /// 获取设备序列号
        /// </summary>
        public String SerialNumber
        {
            get
            {
                // Fills the shared 10-byte buffer; a nonzero return is a driver error code, which
                // is mapped to a message and thrown.
                int ret = JY9818Import.MELMETO_GetDeviceSerialNumber(_handle, serialNumber, 10);

                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                // Decodes with the system default code page and removes every NUL character, so
                // the padding after a serial shorter than 10 bytes does not reach the string.
                return Encoding.Default.GetString(serialNumber).Replace("\0", "");
            }
        }


        /// <summary>
        /// Fixed at 8; ChannelCount returns this value without asking the driver.
        /// </summary>
        readonly uint _channelCnt = 8;
        /// <summary>
        /// These limits are fixed and not read from the card. They equal MELMETO_MAX_SampleRate and
        /// MELMETO_MIN_SampleRate in JY9818Import, so change both places together.
        /// </summary>
        readonly double _maxSampleRate = 125000000;
        readonly double _minSampleRate = 2000;
        /// <summary>
        /// Starting value only; the DeviceID getter overwrites it with the driver's answer on every
        /// read.
        /// </summary>
        int _deviceID = 0x9818;
        /// <summary>
        /// _cardnumber and _cardName form the cache key: slot-opened instances keep _cardName null,
        /// and name-opened ones leave _cardnumber at 0.
        /// </summary>
        ushort _cardnumber;
        string _cardName;

        /// <summary>
        /// A negative result from MELMETO_Open counts as failure and any other value as success,
        /// unlike the later calls, which fail on any nonzero value.
        /// </summary>
        private JY9818Device(ushort cardNum)
        {
            IntPtr hd = new IntPtr();

            // 初始化设备，若失败则抛出异常
            if (JY9818Import.MELMETO_Open(cardNum, out hd) < 0)
            {
                // The handle is kept zero before throwing, so if the finalizer runs on this
                // half-built object, Release skips the close call.
                _handle = IntPtr.Zero;
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
            _cardnumber = cardNum;
            _handle = hd;
            RuningTasks = new List<int>();

            // Built after _handle is stored because IsPXIeDevice queries the driver through it;
            // the PXIe flag is read once here and stays fixed in the ReferenceClock. If that query
            // throws, the opened handle is already set, so Release can still close it.
            _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
        }
        /// <summary>
        /// Same steps as the slot constructor, but the driver opens the card by name.
        /// </summary>
        private JY9818Device(string cardName)
        {
            IntPtr hd = new IntPtr();

            // 初始化设备，若失败则抛出异常
            if (JY9818Import.MELMETO_OpenByName(cardName, out hd) < 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
            _cardName = cardName;
            _handle = hd;
            RuningTasks = new List<int>();

            _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
        }
        /// <summary>
        /// 通道数量
        /// </summary>
        public uint ChannelCount
        {
            get
            {
                return _channelCnt;
            }
        }
        /// <summary>
        /// 板卡支持的最大数据采集速率
        /// </summary>
        public double MaxSampleRate
        {
            get
            {
                return _maxSampleRate;
            }
        }
        /// <summary>
        /// 板卡支持的最低数据采集速率
        /// </summary>
        public double MinSampleRate
        {
            get
            {
                return _minSampleRate;
            }
        }
        /// <summary>
        /// 判定当前设备是否是一款PXIe的设备
        /// </summary>
        internal bool IsPXIeDevice
        {
            get
            {
                // Asks the driver on each read through DeviceID, so this can throw
                // JYDriverException; it is true only when the reported ID is 0x9818.
                return DeviceID == 0x9818;
            }
        }
        /// <summary>
        /// 正在运行的 任务列表
        /// </summary>
        private List<int> RuningTasks { get; }

        /// <summary>
        /// 设备预留 状态
        /// </summary>
        internal bool Reserved
        {
            get
            {
                // A device counts as reserved while at least one task hash code is registered.
                return RuningTasks.Count > 0;
            }
        }

        /// <summary>
        /// 添加一个运行的 任务（task)
        /// </summary>
        /// <param name="taskHashCode">task 的 hashCode </param>
        internal void AddRuningTask(int taskHashCode)
        {
            // A hash code already in the list is ignored, so adding the same task twice changes
            // neither the list, the commit lock nor the LED.
            if (!RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Add(taskHashCode);
                //发生变化时处理 时钟同步配置
                ReferenceClock.IsCommitAllowed = !Reserved;
                // After an add the list is never empty, so this branch always runs and
                // IsCommitAllowed has just become false; the LED call with frequency argument 2 is
                // repeated for every new task, not only the first.
                if (Reserved)
                {
                    //需要控制状态指示灯为 闪烁状态
                    ConfigBlinker(true, 2);
                }
            }
        }

        /// <summary>
        /// 移除正在运行的任务（task)
        /// </summary>
        /// <param name="taskHashCode">task 的 hashCode </param>
        internal void RemoveRuningTask(int taskHashCode)
        {
            // Removing a hash code that is not registered does nothing.
            if (RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Remove(taskHashCode);
                //发生变化时处理 时钟同步配置
                ReferenceClock.IsCommitAllowed = !Reserved;
                // Only when the last task leaves does the LED stop and, through the line above, do
                // commits become allowed again; while tasks remain, commits stay blocked.
                if (!Reserved)
                {
                    ConfigBlinker(false, 0);
                }
            }
        }


        /// <summary>
        /// Does nothing on a zero handle; any nonzero driver result throws with code -1 rather than
        /// the driver's own code.
        /// </summary>
        private void ConfigBlinker(bool enable, uint frequency)
        {
            if (_handle == IntPtr.Zero)
            {
                return;
            }
            if (JY9818Import.MELMETO_SetDeviceStatusLed(_handle, enable, frequency) != 0)
            {
                throw new JYDriverException(-1, "Set Device Status Led Falied!");
            }
        }


        /// <summary>
        /// Returns the same ReferenceClock object for the life of the device; its IsCommitAllowed
        /// flag is set by AddRuningTask and RemoveRuningTask.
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
                // Writes the driver's answer straight into _deviceID and then returns it; a
                // nonzero status throws before the return.
                int ret = JY9818Import.MELMETO_GetDeviceID(_handle, out _deviceID);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                return _deviceID;
            }
        }

        /// <summary>
        /// 刷新板卡内部存储的校准信息
        /// </summary>
        public void UpdateCalibrationInfo()
        {
            int ret = JY9818Import.MELMETO_UpdateCalibrationInfo(_handle);
            if (ret != 0)
            {
                // Unlike the other driver errors here, this message is prefixed with the numeric
                // code.
                throw new JYDriverException(ret, ret.ToString() + SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// 设备句柄
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return _handle;
            }
        }

        /// <summary>
        /// 通过板卡号获取设备实例，同一板卡号只创建一个实例。
        /// </summary>
        /// <param name="slotNumber">板卡号</param>
        /// <returns></returns>
        public static JY9818Device GetInstance(UInt16 slotNumber)
        {
            // A cache hit needs an instance opened by slot number (its _cardName is null) with the
            // same slot. A card opened by name never matches here, so opening by slot and by name
            // gives two separate instances and two Open calls.
            if (_listThisInst == null || !(_listThisInst.Exists(t => t._cardName == null && t._cardnumber == slotNumber)))
            {
                JY9818Device inst = null;
                try
                {
                    inst = new JY9818Device(slotNumber);
                }
                catch (Exception e)
                {
                    // Any constructor failure, including a driver exception from the device ID
                    // query, is logged and rethrown as JYDriverException with the original as
                    // inner exception, and nothing is added to the cache.
                    JYLog.Print("硬件初始化失败，Msg={0}", e.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", slotNumber, e.Message), e);
                }

                // The cache list is created on the first successful open.
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9818Device>();
                }

                _listThisInst.Add(inst);
                return inst;
            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Uses the same predicate as the Exists check above, so this branch returns the
                // cached instance and never null.
                return _listThisInst.Find(t => t._cardName == null && t._cardnumber == slotNumber);
            }

        }

        public static JY9818Device GetInstance(string cardName)
        {
            // Matches on _cardName alone; a null cardName matches any slot-opened instance,
            // because their _cardName is null.
            if (_listThisInst == null || !(_listThisInst.Exists(t => t._cardName == cardName)))
            {
                JY9818Device inst = null;
                try
                {
                    inst = new JY9818Device(cardName);
                }
                catch (Exception e)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", e.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, e.Message), e);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY9818Device>();
                }

                _listThisInst.Add(inst);
                return inst;
            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                return _listThisInst.Find(t => t._cardName == cardName);
            }
        }


        /// <summary>
        /// 所有实例列表
        /// </summary>
        static List<JY9818Device> _listThisInst;

        /// <summary>
        /// 释放实例
        /// </summary>
        /// <returns></returns>
        int Release()
        {
            // Acts only while a handle is open; the close status is logged but not checked, and
            // the method returns 0 in every case.
            if (_handle != IntPtr.Zero)
            {
                int ret = JY9818Import.MELMETO_Close(_handle);
                JYLog.Print("Release Card, ret = {0}", ret);
                // Finds the cached entry by handle value rather than by reference, then removes it
                // so that the next GetInstance opens the card again.
                int index = _listThisInst == null ? -1 : _listThisInst.FindIndex(t => t.Handle == _handle);
                if (index >= 0)
                {
                    _listThisInst.RemoveAt(index);
                }
                // With the handle zeroed, ConfigBlinker and any later Release skip the driver.
                _handle = IntPtr.Zero;
            }
            return 0;
        }

        /// <summary>
        /// Runs Release when the garbage collector finalizes the instance, including an instance
        /// whose constructor threw.
        /// </summary>
        ~JY9818Device()
        {
            Release();
        }

    }
}
