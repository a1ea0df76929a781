/*
 * Opens one hardware card through the native driver, by slot number or by card name, and keeps
 * each opened instance in a static list so that repeated GetInstance calls with the same key
 * return the same object. Each constructor obtains a handle, then builds the reference-clock and
 * PFI helpers on that handle plus an onboard resource manager, each given a PXIe flag read through
 * a DeviceID query. It then rejects the card if the PLL reports unlocked. Tasks register and
 * unregister by hash code; while at least one is registered, reference-clock commits are refused
 * and the status LED blinks. The handle is closed only by the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MELDALIA
{
    public class JY5211Device
    {
        public const double BaseClockFrequency = 200e6;   // Base clock frequency identical to PXI clock, 200 MHz.

        internal const int MaxBufferLength = 64 * 1024 * 1024;
        /// <summary>
        /// Passed as the frequency argument both when the LED is enabled and when it is disabled.
        /// </summary>
        private const int BlinkerFrequency = 2;

        /// <summary>
        /// Zero means not opened or already released; ConfigBlinker and Release return early on
        /// zero, while the other driver calls pass it through unchanged.
        /// </summary>
        private IntPtr _handle;
        /// <summary>
        /// Stays 0 for instances opened by name.
        /// </summary>
        private int _slotNum;
        /// <summary>
        /// Null marks an instance opened by slot; GetInstance(int) relies on this to tell the two
        /// kinds apart in the shared cache.
        /// </summary>
        private string _cardName;

        /// <summary>
        /// Shared by both GetInstance overloads and created lazily on the first successful open.
        /// Entries are added but never removed, so a cached device stays reachable while the list
        /// holds it, and its finalizer cannot run.
        /// </summary>
        private static List<JY5211Device> _listThisInst;
        private ReferenceClock _referenceClock;
        private PFISetting _pfiSeitting;
        /// <summary>
        /// Overwritten by the driver on each DeviceID read; it is not consulted as a cache.
        /// </summary>
        private int _deviceID;

        public string SerialNumber
        {
            get
            {
                // Fills the 10-byte serialNumber buffer on every read; a failure is wrapped with
                // its SolbeNor message text.
                int err = JY5211Import.MELDALIA_GetDeviceSerialNumber(_handle, serialNumber, 10);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                }
                // Decodes with the system default encoding and removes every NUL character, so a
                // serial shorter than 10 bytes comes back without its padding.
                return System.Text.Encoding.Default.GetString(serialNumber).Replace("\0", "");
            }
        }

        public static JY5211Device GetInstance(int slotNum)
        {
            // The cache is matched by slot number among instances opened by slot; one opened by
            // name keeps the default slot 0 and is skipped.
            if (_listThisInst == null || !_listThisInst.Exists(t => (t._cardName == null && t._slotNum == slotNum)))
            {
                JY5211Device thisInst = null;
                // Any construction failure, including an unlocked PLL, is logged and rethrown as
                // OpenDeviceFailed carrying the inner message, so the PLLUnlocked code does not
                // reach the caller. Nothing is cached, so the next call opens the slot again.
                try
                {
                    thisInst = new JY5211Device(slotNum);
                }
                catch (System.Exception e)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg = {1}", slotNum, e.Message);
                    throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, e.Message);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5211Device>();
                }
                // Only a fully constructed device reaches the cache.
                _listThisInst.Add(thisInst);
                return thisInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == null && t._slotNum == slotNum);
            }
        }

        public static JY5211Device GetInstance(string cardName)
        {
            // Matches on name alone, so a null cardName matches an instance opened by slot, whose
            // _cardName is null, and returns the first such one if any is cached.
            if (_listThisInst == null || !_listThisInst.Exists(t => (t._cardName == cardName)))
            {
                JY5211Device thisInst;
                try
                {
                    thisInst = new JY5211Device(cardName);
                }
                catch (System.Exception e)
                {
                    JYLog.Print("硬件初始化失败，cardNum = {0}, Msg={1}", cardName, e.Message);
                    throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, e.Message);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY5211Device>();
                }
                _listThisInst.Add(thisInst);
                return thisInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardName == cardName);
            }
        }

        /// <summary>
        /// Reused by every SerialNumber read; its length of 10 matches the size passed to the
        /// driver.
        /// </summary>
        private byte[] serialNumber = new byte[10];

        private JY5211Device(int slotNum)
        {
            IntPtr handle = IntPtr.Zero;

            // A negative return is failure; on success the handle arrives through the out
            // parameter.
            int ret = JY5211Import.MELDALIA_Open(slotNum, out handle);
            if (ret < 0)
            {
                _handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, string.Format("Hardware initialization failed with slot number: {0}.", slotNum));
            }
            _slotNum = slotNum;
            // _handle must be set before the helpers below, since IsPXIeDevice reads DeviceID
            // through it and the helpers copy the handle value when constructed.
            _handle = handle;

            RuningTasks = new List<int>();
            _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
            _pfiSeitting = new PFISetting(_handle, IsPXIeDevice);
            // IsPXIeDevice is evaluated three times here, each one a separate driver query.
            ResourceManager = new OnboardResourceManager(IsPXIeDevice);

            // Checked after the helpers exist because the lock state is read through the new
            // ReferenceClock. When this throws, the instance is never cached and its open handle
            // is closed only when the finalizer runs.
            if (!_referenceClock.Locked)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "PLL is not locked, which may be caused by invalid reference clock configuration or reference clock failure.");
            }
        }

        private JY5211Device(string cardName)
        {
            IntPtr handle = IntPtr.Zero;

            // Same sequence as the slot constructor; _slotNum keeps its default of 0.
            int ret = JY5211Import.MELDALIA_OpenByName(cardName, out handle);
            if (ret < 0)
            {
                _handle = IntPtr.Zero;
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, string.Format("Hardware initialization failed with card name: {0}.", cardName));
            }
            _cardName = cardName;
            _handle = handle;

            RuningTasks = new List<int>();
            _referenceClock = new ReferenceClock(_handle, IsPXIeDevice);
            _pfiSeitting = new PFISetting(_handle, IsPXIeDevice);
            ResourceManager = new OnboardResourceManager(IsPXIeDevice);

            if (!_referenceClock.Locked)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "PLL is not locked, which may be caused by invalid reference clock configuration or reference clock failure.");
            }
        }

        /// <summary>
        /// Returns 0 immediately when the handle is already zero. Otherwise the driver close is
        /// called, and the handle is then zeroed.
        /// </summary>
        private int Release()
        {
            if (_handle == IntPtr.Zero)
            {
                return 0;
            }
            int result = -1;
            if (_handle != IntPtr.Zero)
            {
                // A negative close result is logged and thrown before _handle is zeroed.
                result = JY5211Import.MELDALIA_Close(_handle);
                if (result < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "UD_AI_AsyncClear Failed! Error Code:{0}", result);
                    throw new JYDriverException(JYDriverExceptionPublic.CloseDeviceFailed, "CloseDeviceFailed!");
                }
            }
            _handle = IntPtr.Zero;
            return 0;
        }

        /// <summary>
        /// Release is private and called only here, so the driver handle is closed when the garbage
        /// collector finalizes the instance.
        /// </summary>
        ~JY5211Device()
        {
            Release();
        }

        internal IntPtr Handle => _handle;

        public ReferenceClock ReferenceClock => _referenceClock;

        public PFISetting PFI => _pfiSeitting;

        public int DeviceID
        {
            get
            {
                // Queries the driver on every read, including each IsPXIeDevice check; a failure
                // throws a plain Exception rather than JYDriverException.
                int err = JY5211Import.MELDALIA_GetDeviceID(_handle, out _deviceID);
                if (err != SolbeNor.Success)
                {
                    throw new Exception(SolbeNor.GetErrorCodeMessage(err, GetType()));
                }
                return _deviceID;
            }
        }

        /// <summary>
        /// True only when the driver-reported ID equals 21009; this flag decides whether
        /// ReferenceClock.Commit accepts an external source.
        /// </summary>
        internal bool IsPXIeDevice => DeviceID == 21009;

        private List<int> RuningTasks { get; }

        /// <summary>
        /// True while at least one task hash code is registered.
        /// </summary>
        internal bool Reserved => RuningTasks.Count > 0;

        internal OnboardResourceManager ResourceManager { get; private set; }

        /// <summary>
        /// Each counter channel owns four consecutive terminal numbers in the order Source, Gate,
        /// Aux, Out. For example, channel 2 with Gate gives 2 * 4 + 1 = 9. Any other enum value
        /// throws NotImplementedException.
        /// </summary>
        static internal UInt32 GetDefautTerminal(CounterInterface counterInterface, UInt32 channelID)
        {
            switch (counterInterface)
            {
                case CounterInterface.Source:
                    return channelID * 4 + 0;
                case CounterInterface.Gate:
                    return channelID * 4 + 1;
                case CounterInterface.Aux:
                    return channelID * 4 + 2;
                case CounterInterface.Out:
                    return channelID * 4 + 3;
                default:
                    throw new NotImplementedException();
            }
        }

        internal void AddRuningTask(int taskHashCode)
        {
            // Registering the same hash code twice does nothing, so a duplicate add neither
            // changes the count nor re-sends the LED command.
            if (!RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Add(taskHashCode);

                // Right after an add, Reserved is true, so commits are blocked and the LED is set
                // blinking. With tasks A then B, both adds send the enable command.
                ReferenceClock.IsCommitAllowed = !Reserved;

                if (Reserved)
                {
                    ConfigBlinker(true, BlinkerFrequency);
                }
            }
        }

        internal void RemoveRuningTask(int taskHashCode)
        {
            // Hash codes that were never added are ignored.
            if (RuningTasks.Exists(t => t == taskHashCode))
            {
                RuningTasks.Remove(taskHashCode);

                ReferenceClock.IsCommitAllowed = !Reserved;

                // Only removing the last registered task turns the LED off and allows commits
                // again; removing A while B remains changes nothing but the count.
                if (!Reserved)
                {
                    ConfigBlinker(false, BlinkerFrequency);
                }
            }
        }

        private void ConfigBlinker(bool enable, double frequency)
        {
            // Skips the LED command silently when no handle is open.
            if (_handle == IntPtr.Zero)
            {
                return;
            }

            int err = JY5211Import.MELDALIA_SetDeviceStatusLed(_handle, enable, frequency);
            if (err != SolbeNor.Success)
            {
                // Any nonzero driver result throws with the Unknown code.
                throw new JYDriverException(JYDriverExceptionPublic.Unknown, SolbeNor.GetErrorCodeMessage(err, GetType()));
            }
        }
    }
}
