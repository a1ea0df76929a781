/*
 * Wraps one opened acquisition card behind a native handle, and keeps one cached instance per slot
 * number or per alias in a static list so repeated lookups share the same handle. The private
 * constructors open the card through AlsaDexImport and build the PFI settings on that handle.
 * GetInstance is the only way in, and it turns open failures into JYDriverException. Callers
 * register running tasks by hash code, and the status LED blinks while at least one task is
 * registered. The serial number and device ID are read from the driver on every access, and the
 * finalizer releases the handle.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AlsaDex
{
    public class AlsaDexDevice
    {
        ushort _cardnumber;
        string _cardName;
        byte[] serialNumber = new byte[10];
        /// <summary>
        /// Shared by both GetInstance overloads; it is created on the first successful open, so it
        /// stays null until then.
        /// </summary>
        static List<AlsaDexDevice> _listThisInst;
        IntPtr _handle;
        public double BoardClockRate { get; } = 100000000.0;
        public uint DiffChannelCount { get; set; } = 16;
        public uint SEChannelCount { get; set; } = 32;
        public double MaxSampleRateSingleChannel { get; } = 500000.0;
        public double MaxSampleRateMutilChannel { get; } = 500000.0;
        public bool IsAISync { get; }
        public string SerialNumber
        {
            get
            {
                // The same 10-byte buffer is refilled by the driver on every read, and its length
                // is passed as the size limit.
                int status = AlsaDexImport.AlsaDex_GetDeviceSerialNumber(_handle, serialNumber, serialNumber.Length);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }

                // Decodes with the system default code page and removes every NUL, so a serial
                // shorter than the buffer comes back without padding.
                return Encoding.Default.GetString(serialNumber).Replace("\0", "");
            }

        }

        public uint AOChannelCount { get; set; } = 4;
        public uint DIOPortCount { get; } = 6;
        public double MaxUpdateRate { get; } = 2860000;
        public bool IsAOSync { get; }
        internal bool IsPXIeDevice
        {
            get { return false; }
        }

        /// <summary>
        /// Holds hash codes of the tasks using this card; AddRuningTask keeps duplicates out.
        /// </summary>
        List<int> RuningTasks { get; }

        internal bool Reserved
        {
            get { return RuningTasks.Count > 0; }
        }

        private int _deviceID = 0xA111;//实际的值 为 41233
        internal void AddRuningTask(int taskHashCode)
        {
            // A task added twice is ignored, so the LED is not reconfigured for it.
            if (!RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Add(taskHashCode);
                // Always true after an add, so each newly registered task re-enables blinking at
                // frequency 2.
                if (Reserved)
                {
                    ConfigBlinker(true, (uint)2);
                }
            }
        }

        internal void RemoveRuningTask(int taskHashCode)
        {
            if (RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Remove(taskHashCode);
                // The LED is switched off only when the last registered task is removed; for
                // example, with tasks A and B registered, removing A leaves it blinking.
                if (!Reserved)
                {
                    ConfigBlinker(false, 0);
                }
            }
        }

        void ConfigBlinker(bool enable, uint frequency)
        {
            // Does nothing for a card without an open handle, so task bookkeeping still works
            // after Release.
            if (_handle == IntPtr.Zero)
            {
                return;
            }

            int error = AlsaDexImport.AlsaDex_SetDeviceStatusLed(_handle, enable, frequency);
            if (error != 0)
            {
                // The driver's own error code is replaced by -1 here.
                throw new JYDriverException(-1, "Set Device Status Led Falied!");
            }
        }

        public PFISetting PFI { get; }

        public int DeviceID
        {
            get
            {
                // Queried fresh on each read. The driver output overwrites the field's initial
                // value, and a failed call throws instead of returning it.
                int status = AlsaDexImport.AlsaDex_GetDeviceID(_handle, out _deviceID);
                if (status != 0)
                {
                    throw new JYDriverException(status, SolbeNor.GetErrorCodeMessage(status));
                }

                return _deviceID;
            }
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        public bool AIReserved { get; set; }

        public bool AOReserved { get; set; }
        /// <summary>
        /// Returns the cached instance for this slot. A card opened only by alias has a non-null
        /// _cardName and never matches here.
        /// </summary>
        internal static AlsaDexDevice GetInstance(ushort cardNum)
        {
            // A slot instance matches only when its _cardName is null and its number is equal.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == null && t._cardnumber == cardNum))
            {
                AlsaDexDevice cardInst = null;
                try
                {
                    // Any constructor failure is logged and rethrown wrapped, with the original as
                    // the inner exception; nothing is cached in that case.
                    cardInst = new AlsaDexDevice(cardNum);
                }
                catch (Exception exp)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, exp.Message);
                    throw new JYDriverException(string.Format("硬件初始化失败，cardNum = {0}, Msg={1}", cardNum, exp.Message), exp);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<AlsaDexDevice>();
                }

                _listThisInst.Add(cardInst);
                return cardInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == null && t._cardnumber == cardNum);
            }
        }
        internal static AlsaDexDevice GetInstance(string cardName)
        {
            // Alias lookup compares names exactly, so the same card opened by slot and by alias
            // gives two separate instances, each opened on its own.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardName == cardName))
            {
                AlsaDexDevice cardInst = null;
                try
                {
                    cardInst = new AlsaDexDevice(cardName);
                }
                catch (Exception exp)
                {
                    JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, exp.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, exp.Message), exp);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<AlsaDexDevice>();
                }

                _listThisInst.Add(cardInst);
                return cardInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == cardName);
            }
        }
        private AlsaDexDevice(ushort cardNum)
        {
            IntPtr hardHandle = IntPtr.Zero;
            // Only a negative status counts as failure; zero or a positive status keeps the
            // returned handle.
            int stu = AlsaDexImport.AlsaDex_Open(cardNum, out hardHandle);
            if (stu < 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device SlotNum or Device Driver！");
            }
            _cardnumber = cardNum;
            _handle = hardHandle;

            // PFI and the task list are built only after a successful open, so they receive the
            // opened handle.
            PFI = new PFISetting(_handle, IsPXIeDevice);
            RuningTasks = new List<int>();
        }

        private AlsaDexDevice(string cardName)
        {
            IntPtr hardHandle = IntPtr.Zero;
            int stu = AlsaDexImport.AlsaDex_OpenByName(cardName, out hardHandle);
            if (stu < 0)
            {
                _handle = IntPtr.Zero;
                throw new Exception("Device Inital Failed,Please Check Device AliasName or Device Driver！");
            }
            _cardName = cardName;
            _handle = hardHandle;

            PFI = new PFISetting(_handle, IsPXIeDevice);
            RuningTasks = new List<int>();
        }

        /// <summary>
        /// Returns 0 on every path that does not throw and zeroes the handle, so a repeated call
        /// returns at once.
        /// </summary>
        private int Release()
        {
            if (_handle == IntPtr.Zero)
            {
                return 0;
            }

            int stu = -1;

            // The native close is issued only while AIReserved is set; otherwise only the managed
            // handle is cleared.
            if (AIReserved)
            {
                stu = AlsaDexImport.AlsaDex_Close(_handle);
                if (stu < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", stu);
                    throw new JYDriverException(stu);
                }
            }

            _handle = IntPtr.Zero;
            return 0;
        }

        ~AlsaDexDevice()
        {
            // Runs when the instance is collected; instances cached in the static list stay
            // referenced, so they are not collected.
            Release();
        }

        internal static uint GetDefautTerminal(CounterInterface counterInterface, uint channelID)
        {
            // Source, Gate and Aux take three consecutive terminals per channel, and Out takes one
            // per channel starting at 12; for example, channel 2 maps to 6, 7, 8 and 14.
            switch (counterInterface)
            {
                case CounterInterface.Source:
                    return 0 + channelID * 3;
                case CounterInterface.Gate:
                    return 1 + channelID * 3;
                case CounterInterface.Aux:
                    return 2 + channelID * 3;
                case CounterInterface.Out:
                    return 12 + channelID;
                default:
                    // Any other interface value is rejected.
                    throw new NotImplementedException();
            }
        }
    }
}
