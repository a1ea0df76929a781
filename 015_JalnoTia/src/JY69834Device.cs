/*
 * Keeps one board object per card number. GetInstance holds a static list of created devices and
 * returns the existing entry for a card number it has already seen, or builds a new one. The
 * private constructor registers the card through the import layer and then reads a check code,
 * throwing if either step fails; GetInstance then logs the failure and returns null. Release, run
 * from the finalizer, frees the registered handle and removes the device from the static list. The
 * remaining members expose fixed board constants.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace JalnoTia
{
    internal class JY69834Device
    {
        #region PROPERTIES
        #region constants
        private readonly ushort PCIe_9834 = 55;
        private readonly ushort PXIe_9834 = 57;

        private readonly double _boardClkRate = 80000000.0;
        public double BoardClkRate => _boardClkRate;

        // 通道个数
        private readonly uint _channelCnt = 4;
        public uint ChannelCount => _channelCnt;

        private readonly double _maxSampleRate = 80000000.0;
        public double MaxSampleRate => _maxSampleRate;

        private readonly double _minSampleRate = 4.768371866248361;//Hz
        public double MinSampleRate => _minSampleRate;

        private readonly uint _aiDBFBlockSize = 8;
        private readonly uint _AINDBFBlockSize = 8;

        // 设备卡ID
        private ushort _cardnumber;
        private short _cardID;
        /// <summary>
        /// Until registration succeeds, _cardID is -1, which this cast reports as 65535.
        /// </summary>
        public ushort CardID => (ushort)_cardID;

        // AI相关
        public uint AIDBFBlockSize => _aiDBFBlockSize;
        public uint AINDBFBlockSize => _AINDBFBlockSize;

        private bool _aiReserved;   // AI预约成功标识
        public bool AIReserved
        {
            get { return _aiReserved; }
            set { _aiReserved = value; }
        }

        // 静态对象，判断是否已经初始化
        private static List<JY69834Device> _listThisInst;
        #endregion
        #endregion

        #region FUNCTIONS

        public static JY69834Device GetInstance(ushort cardNum)
        {
            // Instances are cached by card number, so a second call with the same number returns
            // the first object instead of registering the card again.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardnumber == cardNum))
            {
                JY69834Device jY69834Device = null;
                try
                {
                    jY69834Device = new JY69834Device(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    // A failed construction is logged and not cached, so a later call with the
                    // same number tries the registration again.
                    return null;
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY69834Device>();
                }
                _listThisInst.Add(jY69834Device);
                return jY69834Device;
            }
            JYLog.Print("硬件已经初始化，直接返回实例!");
            return _listThisInst.Find(t => t._cardnumber == cardNum);
        }

        private JY69834Device(ushort cardNum)
        {
            _cardnumber = cardNum;
            _cardID = -1;
            short ret = -1;
            ret = JY69834Import.WD_Register_Card(PCIe_9834, _cardnumber);
            if (ret < 0)
            {
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }

            // 检验码
            WDDaskProtectorRW98x4 protector = new WDDaskProtectorRW98x4();
            try
            {
                protector.ReadCheckCode((ushort)ret, _cardnumber);
            }
            catch (Exception)
            {
                throw new Exception("PCIe69834板卡校验失败，请与厂商联系！");
            }

            // The handle is stored only after both the registration and the check-code read
            // succeed, so a constructor that throws never leaves a nonnegative _cardID.
            _cardID = ret;  // 将CardID更新
        }

        private int Release()
        {
            // Setting _cardID back to -1 at the end means a repeated call returns without
            // releasing the card or touching the list again.
            if (_cardID >= 0)
            {
                short ret = JY69834Import.WD_Release_Card((ushort)_cardID);
                JYLog.Print("Release Card, ret = {0}", ret);

                int index = _listThisInst.FindIndex(t => t.CardID == _cardID);
                _listThisInst.RemoveAt(index);
                _cardID = -1;
            }

            return 0;
        }

        // 析构函数
        ~JY69834Device()
        {
            Release();
        }

        #endregion
    }
}
