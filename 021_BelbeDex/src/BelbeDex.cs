/*
 * Opens hardware cards through native calls and caches one device object per slot number or alias
 * name in a static list shared by all callers. GetInstance returns the cached object or builds a
 * new one, whose constructor opens the card and attaches a ReferenceClock bound to the returned
 * card ID. Release closes the native handle once and marks it closed with -1; Dispose also drops
 * the object from the cache, and the finalizer releases it while ignoring errors.
 * ReferenceClock.Commit pushes the chosen clock source and frequency to the card.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BelbeDex
{
    public class BelbeDexDevice
    {

        private int _slotNumber;
        private string _aliasName;
        /// <summary>
        /// Shared by both GetInstance overloads and by Dispose; it is created lazily, so it stays
        /// null until the first GetInstance call.
        /// </summary>
        private static List<BelbeDexDevice> _listThisInst;

        private int _cardID;
        //防止删除在此处设置为只读属性
        public int CardID { get { return _cardID; } }
        public Boolean AOReserved { get; set; }
        public ReferenceClock ReferenceClock { get; }

        internal static BelbeDexDevice GetInstance(ushort slotNum)
        {
            if (_listThisInst == null)
            {
                _listThisInst = new List<BelbeDexDevice>();
            }

            // A card that fails to open is never added, so a later call with the same slot tries
            // to open it again.
            if (!_listThisInst.Exists(item => item._slotNumber == slotNum))
            {
                BelbeDexDevice dev = null;
                try
                {
                    dev = new BelbeDexDevice(slotNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", slotNum, ex.Message);
                    // The original exception is kept as the inner exception, and its message is
                    // repeated in the wrapper's text.
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", slotNum, ex.Message), ex);
                }
                _listThisInst.Add(dev);
                return dev;
            }
            else
            {
                return _listThisInst.Find(t => t._slotNumber == slotNum);
            }
        }

        internal static BelbeDexDevice GetInstance(string cardName)
        {
            // Slot-opened cards store their slot as the alias, so GetInstance("3") returns a card
            // already opened on slot 3 instead of opening a new one.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._aliasName == cardName))
            {
                BelbeDexDevice dev = null;
                try
                {
                    dev = new BelbeDexDevice(cardName);
                }
                catch (Exception ex)
                {
                    JYLog.Print("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message);
                    throw new JYDriverException(string.Format("Device Inital Failed，cardNum = {0}, Msg={1}", cardName, ex.Message), ex);
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<BelbeDexDevice>();
                }
                _listThisInst.Add(dev);
                return dev;
            }
            else
            {
                return _listThisInst.Find(t => t._aliasName == cardName);
            }
        }

        public double BoardClockRate { get; } = 10000000;

        public uint AOChannelCount { get; set; } = 2;

        /// <summary>
        /// 250 × 1,000,000 gives 2.5e8.
        /// </summary>
        public double MaxUpdateRate { get; } = Convert.ToDouble(250) * 1000000;

        public bool IsAOSync { get; } = true;
        
        private BelbeDexDevice(ushort slotNum)
        {
            int ret = BelbeDexImport.JY9702Core_Open(slotNum, out _cardID);
            // Both the return code and the card ID are checked, since either one being negative
            // means the open failed.
            if (ret < 0 || _cardID < 0)
            {
                throw (new Exception("Device Initial Failed! " + SolbeNor.GetErrorCodeMessage(ret)));
            }

            _slotNumber = slotNum;
            _aliasName = slotNum.ToString();
            AOReserved = false;
            // The clock object keeps the card ID it receives here, so it must be built after the
            // open succeeds.
            this.ReferenceClock = new ReferenceClock(_cardID);
        }

        private BelbeDexDevice(string aliasName)
        {
            int ret = BelbeDexImport.JY9702Core_Open_WithAliasName(aliasName, out _cardID);
            if (ret < 0 || _cardID < 0)
            {
                throw (new Exception("Device Initial Failed !" + SolbeNor.GetErrorCodeMessage(ret)));
            }
            // An alias-opened card has no real slot, so its slot key is -1, which no slot lookup
            // matches.
            _slotNumber = -1;
            _aliasName = aliasName;
            AOReserved = false;
            this.ReferenceClock = new ReferenceClock(_cardID);
        }

        /// <summary>
        /// Reads at most 20 device entries into an unmanaged buffer and scans all 20 slots. When
        /// cardName is non-null it matches by alias, otherwise by slot. If nothing matches,
        /// deviceInfo stays a default struct with a null alias. The returned value is the status of
        /// the list call, not of the match.
        /// </summary>
        private static int GetFittedDeviceInfo(ushort slotNum, string cardName, out BelbeDexImport.JY9702DeviceInfo deviceInfo)
        {
            // get card list
            int infoSize = Marshal.SizeOf(typeof(BelbeDexImport.JY9702DeviceInfo));
            IntPtr infoList = Marshal.AllocHGlobal(infoSize * 20);
            int ret = BelbeDexImport.JY9702Core_GetDeviceList(infoList, 20);

            deviceInfo = new BelbeDexImport.JY9702DeviceInfo();
            deviceInfo.aliasName = null;
            IntPtr infoIterator = infoList;
            for (int i = 0; i < 20; i++, infoIterator += infoSize)
            {
                BelbeDexImport.JY9702DeviceInfo info = (BelbeDexImport.JY9702DeviceInfo)Marshal.PtrToStructure(infoIterator, typeof(BelbeDexImport.JY9702DeviceInfo));
                if (cardName != null ? cardName.Equals(info.aliasName) : info.slotNumber == slotNum)
                {
                    deviceInfo = info;
                    break;
                }
            }
            // The buffer is freed after the copy, which is safe because PtrToStructure copies each
            // entry into a managed struct.
            Marshal.FreeHGlobal(infoList);
            return ret;
        }

        private int Release()
        {
            // A card ID of -1 marks a handle that is already closed, so repeated calls from
            // Dispose and the finalizer close the card only once.
            if (_cardID < 0)
            {
                return 0;
            }
            int ret = BelbeDexImport.JY9702Core_Close(_cardID);
            if (ret < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Device Close Failed! Error Code:{0}", ret);
                // The card ID is not reset when the close fails, so a later call tries the close
                // again.
                throw new JYDriverException(ret);
            }
            _cardID = -1;
            return 0;
        }

        public void Dispose()
        {
            // If Release throws, the next line is skipped and the object stays in the cache.
            Release();
            // Removes only this card from the shared cache, so a later GetInstance for it opens a
            // new device.
            _listThisInst.Remove(this);
        }

        ~BelbeDexDevice()
        {
            try
            {
                // A failed close is ignored here, so the finalizer never throws.
                Release();
            }
            catch (Exception)
            {
            }
        }
    }

    
    public class ReferenceClock
    {
        private int _deviceID;

        internal bool IsCommitAllowed { get; set; }

        public ReferenceClockSource Source { get; set; }
        public ExternalReferenceClock External { get; set; }
        internal ReferenceClock(int deviceID)
        {
            this._deviceID = deviceID;
            Source = ReferenceClockSource.Internal;
            External = new ExternalReferenceClock();
            this.IsCommitAllowed = true;
        }

        /// <summary>
        /// 将配置信息配置到板卡上
        /// </summary>
        public void Commit()
        {
            // With an internal source, the frequency is fixed at 1e7 on terminal 0, and the
            // External settings are ignored.
            double frequency = Source == ReferenceClockSource.Internal ? 1e7 : External.Frequency;
            int terminal = Source == ReferenceClockSource.Internal ? 0 : (int)External.Terminal;
            // The export flag is 1 for either source.
            int exportRef = Source == ReferenceClockSource.Internal ? 1 : 1;
            // The last argument is always 0, and a negative result is raised as a driver
            // exception.
            int ret = BelbeDexImport.JY9702Core_ConfigDeviceClock(_deviceID, terminal, frequency, exportRef, 0);
            if (ret < 0)
            {
                throw new JYDriverException(ret);
            }
        }
    }

    
    public class ExternalReferenceClock
    {
        public ExternalReferenceClockTerminal Terminal { get; set; }
        public double Frequency { get; set; }
        internal ExternalReferenceClock()
        {
            // These defaults match the internal 1e7 rate, so switching Source to External alone
            // changes only the terminal to REF_IN.
            this.Terminal = ExternalReferenceClockTerminal.REF_IN;
            this.Frequency = 1e7;
        }
    }
}
