/*
 * Keeps one object per card number for a 4-channel acquisition card, storing every created
 * instance in a static list so that GetInstance hands back the existing object for a number
 * already registered. The private constructor registers the card through the native import and
 * stores the returned ID, which later native calls need. Release, called from the finalizer, frees
 * the native card and removes the instance from the shared list. The other properties report fixed
 * limits of the board, plus one settable flag.
 */
using System;
using System.Collections.Generic;

namespace IxviTra
{
    class JY69834Device
    {
        private readonly UInt16 PCIe_9834 = 0x37;
        /// <summary>
        /// Card type code that both registration calls in the constructor pass.
        /// </summary>
        private readonly UInt16 PXIe_9834 = 0x39;
        /// <summary>
        /// Lookup key for the static list; 0 selects plain registration, and any other value is
        /// passed to registration by PXI slot.
        /// </summary>
        UInt16 _cardnumber;
        /// <summary>
        /// Holds every successfully registered device; it is created on the first success and
        /// shrinks only through Release.
        /// </summary>
        private static List<JY69834Device> _listThisInst;

        readonly double _boardClkRate = 80E6;     //固定频率    
        readonly uint _channelCnt = 4;            //4通道
        readonly double _maxSampleRate = 80E6;
        readonly double _minSampleRate = 4.768371866248361;
        readonly uint _aiDBFBlockSize = 8;        //AI板内存块大小 8M
        readonly uint _AINDBFBlockSize = 8;       //AIN板内存块大小 8M

        /// <summary>
        /// Holds -1 while no card is registered, otherwise the non-negative ID returned by
        /// registration.
        /// </summary>
        short _cardID;

        /// <summary>
        /// 时钟频率
        /// </summary>
        public double BoardClkRate
        {
            get
            {
                return _boardClkRate;
            }
        }

        /// <summary>
        /// AI通道数量
        /// </summary>
        public uint ChannelCount
        {
            get
            {
                return _channelCnt;
            }
        }

        /// <summary>
        /// 最大采样率
        /// </summary>
        public double MaxSampleRate
        {
            get
            {
                return _maxSampleRate;
            }
        }

        /// <summary>
        /// 最小采样率
        /// </summary>
        public double MinSampleRate
        {
            get
            {
                return _minSampleRate;
            }
        }

        /// <summary>
        /// 返回WD_AI板卡内部的ID
        /// </summary>
        public UInt16 CardID
        {
            get
            {
                // After Release resets the field to -1, this cast returns 65535.
                return (UInt16)_cardID;
            }
        }

        /// <summary>
        /// AI板内存块大小
        /// </summary>
        public uint AIDBFBlockSize
        {
            get
            {
                return _aiDBFBlockSize;
            }
        }

        /// <summary>
        /// AIN板内存块大小
        /// </summary>
        public uint AINDBFBlockSize
        {
            get
            {
                return _AINDBFBlockSize;
            }
        }

        private bool _aiReserved;

        /// <summary>
        /// AI的DDR存储是否使用保持功能
        /// 默认保持false
        /// </summary>
        public bool AIReserved
        {
            get
            {
                return _aiReserved;
            }
            set
            {
                _aiReserved = value;
            }
        }

        /// <summary>
        /// 静态函数，获取实例
        /// </summary>
        /// <returns></returns>
        public static JY69834Device GetInstance(UInt16 cardNum)
        {
            // A new device is built only when no listed instance has this card number.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardnumber == cardNum))
            {
                JY69834Device dev = null;
                try
                {
                    dev = new JY69834Device(cardNum);
                }
                catch (Exception e)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", e.Message);
                    // When registration fails, nothing is added to the list and the caller gets
                    // null, so callers must check for it.
                    return null;
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<JY69834Device>();
                }
                _listThisInst.Add(dev);

                return dev;
            }
            else 
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Returns the earlier instance, so its settings such as AIReserved are shared by
                // every caller using this number.
                return _listThisInst.Find(t => t._cardnumber == cardNum);
            }
        }

        JY69834Device(UInt16 cardNum)
        {
            _cardnumber = cardNum;
            // Both branches throw on a negative return code, so a constructed object always holds
            // a non-negative ID.
            _cardID = -1;
            short CardRet = -1;

            if (_cardnumber == 0)
            {
                CardRet = JY69834Import.WD_Register_Card(PXIe_9834, _cardnumber); //注册卡
                if (CardRet < 0)
                {
                    throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
                }

                //记录注册的卡的ID号，后续的其他操作需要输入此ID
                _cardID = CardRet;
            }
            else                            //编号不为0时按PXI槽位注册
            {
                CardRet = JY69834Import.WD_Register_Card_By_PXISlot_GA(PXIe_9834, _cardnumber);
                if (CardRet < 0)
                {
                    throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
                }

                //记录注册的卡的ID号，后续的其他操作需要输入此ID
                _cardID = CardRet;
            }
        }

        int Release()
        {
            // A second call finds -1 and does nothing, which keeps the native release and list
            // removal to one time each.
            if (_cardID >= 0)
            {
                short iRet = JY69834Import.WD_Release_Card((UInt16)_cardID);
                JYLog.Print("Release Card, ret = {0}", iRet);
                // Looks up by ID rather than card number; this runs before _cardID is reset, so
                // the entry still matches.
                int index = _listThisInst.FindIndex(t => t.CardID == _cardID);
                _listThisInst.RemoveAt(index);
                _cardID = -1;
            }

            return 0;
        }

        ~JY69834Device()
        {
            // Frees the native registration if the object is finalized.
            Release();
        }
    }
}
