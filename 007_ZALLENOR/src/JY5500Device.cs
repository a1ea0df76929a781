/*
 * Opens one data-acquisition card by slot number or by name, keeps every opened instance in a
 * static list so later GetInstance calls return the same object, and exposes per-model
 * capabilities chosen by switching on a cached device ID. The device handle opened in the
 * constructor is shared with the PFISetting and ReferenceClock objects it creates. Tasks register
 * through AddRuningTask and RemoveRuningTask: while any is registered, reference-clock commits are
 * blocked and the status LED blinks. The handle is closed by Release, which only the finalizer
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZALLENOR
{
	public class JY5500Device{

        ushort _cardnumber;
        string _cardName;
		private uint diffChannelCount;
		private uint seChannelCount;
		private double maxSampleRateSingleChannel;
		private uint aoChannelCount;
		/// <summary>
		/// Cached model code that DiffChannelCount, SEChannelCount, MaxSampleRateSingleChannel and
		/// AOChannelCount switch on; it keeps this initial value until the DeviceID getter
		/// overwrites it from the driver, which construction already triggers through IsPXIeDevice.
		/// </summary>
		private int _deviceID = 21776;
        /// <summary>
        /// Static cache of every device opened by either GetInstance overload; created on first use
        /// and only ever added to here.
        /// </summary>
        private static List<JY5500Device> _listThisInst;
        public double BoardClockRate { get; } = 1e8;  // board clock
        public string SerialNumber
		{
			get { 
				// Each read asks the driver to fill the shared 10-byte _serialNumber buffer; a
				// non-success code throws with the driver's code and its message.
				int ret = JY5500Import.ZALLENOR_GetDeviceSerialNumber(_handle, _serialNumber,_serialNumber.Length);
				if(ret != JYDriver.SUCCESS)
				{
					throw new JYDriverException(ret,SolbeNor.GetErrorCodeMessage(ret));
				}
				// Decoded with the system default encoding, and NUL padding is stripped so a
				// serial shorter than 10 bytes has no trailing zero characters.
				return Encoding.Default.GetString(_serialNumber).Replace("\0","");
			}
		}

		public uint DiffChannelCount
		{
			get 
			{ 
				// IDs 0x370a, 0x370b, 0x5510, 0x5511, 0xb510 and 0xb511 give 16, the 0x370f group
				// gives 8, and the 0x370c group and any unlisted ID fall through to the default of
				// 16.
				switch (_deviceID)
				{
					case 0x370a://NI5500-100
					case 0x370b://NI5500-100
					case 0x5510://NI5500Pex-100
					case 0x5511://NI5500Pex-100
					case 0xb510://NI5500Pex-100
					case 0xb511://NI5500Pex-100
						diffChannelCount = 16;
						break;
					case 0x370f://NI5500-200
					case 0x3710://NI5500-200
					case 0x5515://NI5500Pex-200
					case 0x5516://NI5500Pex-200
					case 0xb515://NI5500Pex-200
					case 0xb516://NI5500Pex-200
						diffChannelCount = 8;
						break;
					case 0x370c://NI5500-210
					case 0x370e://NI5500-210
					case 0x5512://NI5500Pex-210
					case 0x5514://NI5500Pex-210
					case 0xb512://NI5500Pex-210
					case 0xb514://NI5500Pex-210
					default:
						diffChannelCount = 16;
						break;
				}
                return diffChannelCount;
			}
		}
		public uint SEChannelCount 
		{
			get 
			{
				// Same three ID groups as DiffChannelCount, giving 32, 16 and 32, which is twice
				// the differential count in each case.
				switch (_deviceID)
				{
					case 0x370a://NI5500-100
					case 0x370b://NI5500-100
					case 0x5510://NI5500Pex-100
					case 0x5511://NI5500Pex-100
					case 0xb510://NI5500Pex-100
					case 0xb511://NI5500Pex-100
						seChannelCount = 32;
						break;
					case 0x370f://NI5500-200
					case 0x3710://NI5500-200
					case 0x5515://NI5500Pex-200
					case 0x5516://NI5500Pex-200
					case 0xb515://NI5500Pex-200
					case 0xb516://NI5500Pex-200
						seChannelCount = 16;
						break;
					case 0x370c://NI5500-210
					case 0x370e://NI5500-210
					case 0x5512://NI5500Pex-210
					case 0x5514://NI5500Pex-210
					case 0xb512://NI5500Pex-210
					case 0xb514://NI5500Pex-210
					default:
						seChannelCount = 32;
						break;
				}
                return seChannelCount;
			}
		}
		public double MaxSampleRateSingleChannel 
		{
			get 
			{
				// Groups IDs differently from the channel-count getters: 0x370a, 0x370f, 0x5510,
				// 0x5515, 0xb510 and 0xb515 give 2,000,000, the 0x370b row of six gives 1,250,000,
				// and every other ID gives 2,000,000.
				switch (_deviceID)
				{
					case 0x370a://NI5500-100
					case 0x370f://NI5500-200
					case 0x5510://NI5500Pex-100
					case 0x5515://NI5500Pex-200
					case 0xb510://NI5500Pex-100
					case 0xb515://NI5500Pex-200
						maxSampleRateSingleChannel = 2000000;
						break;
					case 0x370b://NI5500-100
					case 0x3710://NI5500-200
					case 0x5511://NI5500Pex-100
					case 0x5516://NI5500Pex-200
					case 0xb511://NI5500Pex-100
					case 0xb516://NI5500Pex-200
						maxSampleRateSingleChannel = 1250000;
						break;
					default:
						maxSampleRateSingleChannel = 2000000;
						break;
				}
                return maxSampleRateSingleChannel;
			}
		}
        public double MaxSampleRateMutilChannel { get; } = 1000000;
        /// <summary>
        /// 0x4000000 is 67,108,864 samples.
        /// </summary>
        public uint AIBufferSize { get; } = 0x4000000;  // 计数單位：樣本
        /// <summary>
        /// The update-rate ceiling falls as more output channels run together: 2.86, 2.0, 1.54 and
        /// 1.25 million for one to four channels.
        /// </summary>
        public double MaxUpdateRateSingleChannel { get; } = 2860000;  // 最高更新速率
        public double MaxUpdateRateTwoChannel { get; } = 2000000;  // 双通道最高更新速率
        public double MaxUpdateRateThreeChannel { get; } = 1540000;// 三通道最高更新速率
        public double MaxUpdateRateFourChannel { get; } = 1250000;// 四通道最高更新速率
        /// <summary>
        /// It has no setter and neither constructor assigns it, so it always reads false, while
        /// IsAOSync is fixed at true.
        /// </summary>
        public bool IsAISync  // 同步
        {
            get;
        }
        public bool IsAOSync { get; } = true;  // 同步
		public uint AOChannelCount
		{
			get 
			{
				// Both the 0x370a and the 0x370f groups give 4 output channels; the 0x370c group
				// and any unlisted ID give 2.
				switch (_deviceID)
				{
					case 0x370a://NI5500-100
					case 0x370b://NI5500-100
					case 0x5510://NI5500Pex-100
					case 0x5511://NI5500Pex-100
					case 0xb510://NI5500Pex-100
					case 0xb511://NI5500Pex-100
						aoChannelCount = 4;
						break;
					case 0x370f://NI5500-200
					case 0x3710://NI5500-200
					case 0x5515://NI5500Pex-200
					case 0x5516://NI5500Pex-200
					case 0xb515://NI5500Pex-200
					case 0xb516://NI5500Pex-200
						aoChannelCount = 4;
						break;
					case 0x370c://NI5500-210
					case 0x370e://NI5500-210
					case 0x5512://NI5500Pex-210
					case 0x5514://NI5500Pex-210
					case 0xb512://NI5500Pex-210
					case 0xb514://NI5500Pex-210
					default:
						aoChannelCount = 2;
						break;
				}
                return aoChannelCount;
			}
		}
        /// <summary>
        /// Fixed 10-byte buffer that every SerialNumber read refills.
        /// </summary>
        byte[] _serialNumber = new byte[10];
        private IntPtr _handle;

        internal bool IsPXIeDevice
        {
            get
            {
                // Each comparison reads DeviceID, so this can make up to four driver queries; only
                // these four IDs count, and the 0xb5xx IDs return false.
                return this.DeviceID == 0x5510 || this.DeviceID == 0x5511 || this.DeviceID == 0x5515 || this.DeviceID == 0x5516;
            }
        }

        /// <summary>
        /// Hash codes of the tasks currently using this device; a non-empty list is what Reserved
        /// reports.
        /// </summary>
        private List<int> RuningTasks
        {
            get;
        }

        internal bool Reserved
        {
            get { return this.RuningTasks.Count > 0; }
        }

        internal void AddRuningTask(int taskHashCode)
        {
            // A hash code already present is ignored, so one RemoveRuningTask call always clears
            // it.
            if (!this.RuningTasks.Exists(t => { return t == taskHashCode; }))
            {
                this.RuningTasks.Add(taskHashCode);
                // After an add the list is non-empty, so commits become disallowed and the LED is
                // set blinking with frequency argument 2.
                this.ReferenceClock.IsCommitAllowed = !this.Reserved;
                if (this.Reserved)
                {
                    this.ConfigBlinker(true, 2);
                }
            }
        }

        internal void RemoveRuningTask(int taskHashCode)
        {
            // Unknown hash codes are ignored, leaving the clock lock and the LED untouched.
            if (this.RuningTasks.Exists(t => { return t == taskHashCode; }))
            {                
                this.RuningTasks.Remove(taskHashCode);
                this.ReferenceClock.IsCommitAllowed = !this.Reserved;
                // Only removing the last task re-allows reference-clock commits and turns the LED
                // off.
                if (!this.Reserved)
                {
                    this.ConfigBlinker(false, 0);
                }
            }
        }        

        private void ConfigBlinker(bool enable, uint frequency)
        {
            // Nothing is sent once Release has zeroed the handle or if the device never opened.
            if (this._handle == IntPtr.Zero)
                return;
            if (JY5500Import.ZALLENOR_SetDeviceStatusLed(_handle, enable, frequency) != JYDriver.SUCCESS)
            {
                throw new JYDriverException(-1, "Set Device Status Led Falied!");
            }
        }
        public ReferenceClock ReferenceClock
        {
            get
            {
                return this._referenceClock;
            }
        }

        public PFISetting PFI { get; }

        public int DeviceID
        {
            get
            {                
                // Every read queries the driver and overwrites the _deviceID cache that the
                // capability getters switch on.
                int ret = JY5500Import.ZALLENOR_GetDeviceID(this._handle, out _deviceID);
                if (ret != JYDriver.SUCCESS)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                return _deviceID;
            }
        }
        
        public IntPtr Handle
        {
            get
            {
                return _handle;
            }
        }
        /// <summary>
        /// 使用单例模式，防止重复初始化设备
        /// </summary>
        /// <param name="cardNum"></param>
        /// <returns></returns>
        internal static JY5500Device GetInstance(UInt16 cardNum)
        {
            // The number lookup only matches instances opened by number (null _cardName), so a
            // card opened by name is never returned for a number request.
            if (_listThisInst == null || !_listThisInst.Exists(t => { return t._cardnumber == cardNum && t._cardName == null;}))
            {
                JY5500Device inst = null;
                try
                {
                    // The constructor throws when the driver cannot open the card; that is logged
                    // and rethrown with the card number, keeping the original as the inner
                    // exception.
                    inst = new JY5500Device(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message);
                    throw new JYDriverException(string.Format("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, ex.Message), ex);
                }
                if (_listThisInst == null)
                    _listThisInst = new List<JY5500Device>();
                _listThisInst.Add(inst);
                return inst;
            }
            else
            {
                // Returns the same instance that the Exists check above found.
                return _listThisInst.Find(t =>
                {
                    return t._cardnumber == cardNum && t._cardName == null;
                });
            }
        }
        /// <summary>
        /// 使用单例模式，防止重复初始化设备
        /// </summary>
        /// <param name="cardName"></param>
        /// <returns></returns>
        internal static JY5500Device GetInstance(string cardName)
        {
            // The name lookup compares _cardName only.
            if (_listThisInst == null || !_listThisInst.Exists(t => { return t._cardName == cardName; }))
            {
                JY5500Device inst = null;
                try
                {
                    inst = new JY5500Device(cardName);
                }
                catch (Exception ex)
                {
                    JYLog.JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message), ex);
                }
                if (_listThisInst == null)
                    _listThisInst = new List<JY5500Device>();
                _listThisInst.Add(inst);
                return inst;
            }
            else
            {
                return _listThisInst.Find(t =>
                {
                    return t._cardName == cardName;
                });
            }
        }
        /// <summary>
        /// 私有的构造函数防止在类的外部实例化对象
        /// </summary>
        /// <param name="cardNum"></param>
        private JY5500Device(UInt16 cardNum)
		{
			IntPtr tmpHandle = IntPtr.Zero;
			// On failure _handle stays zero and no fields besides it are set.
			if(JY5500Import.ZALLENOR_Open(cardNum, out tmpHandle) != JYDriver.SUCCESS)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
			}

            _cardnumber = cardNum;
            // The handle must be stored before PFI and ReferenceClock are built, since they copy
            // its value, and before IsPXIeDevice queries the driver through it and refreshes
            // _deviceID.
            _handle = tmpHandle;
            RuningTasks = new List<int>();
            this.PFI = new PFISetting(this._handle, false);
            _referenceClock = new ReferenceClock(this._handle, this.IsPXIeDevice);
        }
        private JY5500Device(String cardName)
        {
            IntPtr tmpHandle = IntPtr.Zero;
            // Same sequence as the number constructor, but the card is opened by alias name and
            // _cardnumber stays 0.
            if (JY5500Import.ZALLENOR_OpenByName(cardName, out tmpHandle) != JYDriver.SUCCESS)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
            }

            _cardName = cardName;
            _handle = tmpHandle;
            RuningTasks = new List<int>();
            this.PFI = new PFISetting(this._handle, false);
            _referenceClock = new ReferenceClock(this._handle, this.IsPXIeDevice);
        }
        /// <summary>
        /// 释放资源。调用Release后，需自然销毁JY5500Device对象，如果执意不调用Release，则会在析构时自动释放资源
        /// </summary>
        /// <returns>SUCCESS = 0</returns>
        private int Release()
		{
            // A zero handle means already released or never opened, so repeat calls return SUCCESS
            // without touching the driver.
            if (this._handle == IntPtr.Zero)
                return JYDriver.SUCCESS;

            int ret = JYDriver.FAILURE;
			ret = JY5500Import.ZALLENOR_Close(_handle);
			// Only negative codes count as failure here; on failure the handle is left unchanged
			// and the method throws.
			if (ret < JYDriver.SUCCESS)
			{
				JYLog.JYLog.Print(JYLog.JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", ret);
                throw new JYDriverException(ret);
            }			
            // Zeroing the handle makes later Release and ConfigBlinker calls no-ops.
            _handle = IntPtr.Zero;
            return JYDriver.SUCCESS;
        }
        private ReferenceClock _referenceClock;

        ~JY5500Device()
        {
            // Runs Release when the object is collected, so the handle is closed even without an
            // explicit call.
            Release();
        }
        /// <summary>
        /// 获取各硬件的默认内部通路端子标识;
        /// </summary>
        /// <param name="counterInterface">内部连线接口种类</param>
        /// <param name="channelID">对应通道编号</param>
        /// <param name="deviceID">设备ID号，不同的硬件型号获得的结果不一样;</param>
        /// <returns></returns>
        internal static uint GetDefautTerminal(CounterInterface counterInterface, uint channelID, int deviceID)
        {
            // Each counter channel owns three consecutive terminals: for channel 2, the source is
            // 6, the gate is 7 and the aux is 8, whatever the deviceID.
            switch (counterInterface)
            {
                case CounterInterface.Source:
                    return channelID * 3;
                case CounterInterface.Gate:
                    return 1 + channelID * 3;
                case CounterInterface.Aux:
                    return 2 + channelID * 3;
                case CounterInterface.Out:
                    uint defaultTerminal = 0;
                    // The Out terminal base depends on the deviceID passed in, not on this
                    // instance: channel 1 gives 9 for 0x370f and 13 for 0x370a or any unlisted ID.
                    switch (deviceID)
                    {
                        case 0x370a://NI5500-100
                        case 0x370b://NI5500-100
                        case 0x5510://NI5500Pex-100
                        case 0x5511://NI5500Pex-100
                        case 0xb510://NI5500Pex-100
                        case 0xb511://NI5500Pex-100
                            defaultTerminal = (uint)12 + channelID;
                            break;
                        case 0x370f://NI5500-200
                        case 0x3710://NI5500-200
                        case 0x5515://NI5500Pex-200
                        case 0x5516://NI5500Pex-200
                        case 0xb515://NI5500Pex-200
                        case 0xb516://NI5500Pex-200
                            defaultTerminal = (uint)8 + channelID;
                            break;
                        case 0x370c://NI5500-210
                        case 0x370e://NI5500-210
                        case 0x5512://NI5500Pex-210
                        case 0x5514://NI5500Pex-210
                        case 0xb512://NI5500Pex-210
                        case 0xb514://NI5500Pex-210
                        default:
                            defaultTerminal = (uint)12 + channelID;
                            break;
                    }
                    return defaultTerminal;
                default:
                    // Interface values other than the four handled throw NotImplementedException.
                    throw new NotImplementedException();
            }
        }
    }
}
