/*
 * Keeps one device object per card number in a static list. GetInstance builds one through the
 * private constructor, which registers the card with the driver and clears any pending
 * asynchronous analog input and output; later calls for the same number return the stored object.
 * The driver-assigned ID is kept apart from the card number and is used when the finalizer runs
 * Release, which frees the card and removes the object from the list. Fixed board figures are
 * exposed as read-only properties.
 */
using System;
using System.Collections.Generic;

namespace JYPXI62022
{
    internal class JYPXI62022Device
    {
        private readonly ushort cardType = 14;
        private readonly double _boardClkRate = 80000000.0;   //Hz
        private readonly uint _diffChannelCnt = 16;
        private readonly double _maxSampleRateSingleChannel = 250000; // Hz
        private readonly bool _isAISync = true;
        private ushort _cardnumber; //盒子上标识的卡号0-7

        /// <summary>
        /// Shared by every instance; it is created on the first successful construction and entries
        /// are matched by card number.
        /// </summary>
        private static List<JYPXI62022Device> _listThisInst;

        private short _cardID;   //控制API使用
        private readonly uint _aiDBFBlockSize = 2;
        private readonly uint _AINDBFBlockSize = 2;

        public bool[] DIOLineReserved = new bool[4];
        public bool[] TimerReserved = new bool[2];
        private bool _aiReserved;

        public ushort CardType
        {
            get { return cardType; }
        }

        public double BoardClkRate
        {
            get { return _boardClkRate; }
        }

        public uint DiffChannelCount
        {
            get { return _diffChannelCnt; }
        }

        public double MaxSampleRateSingleChannel
        {
            get { return _maxSampleRateSingleChannel; }
        }

        public bool IsAISync
        {
            get { return _isAISync; }
        }

        public ushort CardID
        {
            // The stored ID is -1 before registration and after release, and the cast turns that
            // into 65535.
            get { return (ushort)_cardID; }
        }

        public uint AIDBFBlockSize
        {
            get { return _aiDBFBlockSize; }
        }

        public uint AINDBFBlockSize
        {
            get { return _AINDBFBlockSize; }
        }

        public bool AIReserved
        {
            get { return _aiReserved; }
            set { _aiReserved = value; }
        }

        /// <summary>
        /// 总入口，单例模式
        /// </summary>
        /// <param name="cardNum"></param>
        /// <returns></returns>
        public static JYPXI62022Device GetInstance(ushort cardNum)
        {
            // A null list means no card has been registered yet, so both conditions lead to a new
            // registration.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardnumber == cardNum))
            {
                JYPXI62022Device thisInst = null;
                try
                {
                    thisInst = new JYPXI62022Device(cardNum);
                }
                catch (Exception ex)
                {
                    // Nothing is added to the list on failure, so a later call for the same number
                    // tries to register again.
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    return null;
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JYPXI62022Device>();
                }
                _listThisInst.Add(thisInst);
                JYLog.Print("硬件已经初始化,cardID={0}!", thisInst.CardID);
                return thisInst;
            }
            else
            {
                var inst = _listThisInst.Find(t => t._cardnumber == cardNum);
                JYLog.Print("硬件已经初始化，直接返回实例!");
                return inst;
            }
        }

        private JYPXI62022Device(ushort cardNum)
        {
            _cardID = -1;
            // A negative result is a failure; a non-negative one becomes the ID used by all later
            // driver calls.
            short ret = PXI62022Import.D2K_Register_Card(cardType, cardNum);    //得到控制板卡的卡ID标识了,
            if (ret < 0)
            {
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
            _cardnumber = cardNum;
            _cardID = ret;  //这个值是以注册顺序编号的，用于之后控制板卡，与板卡序号不同
            uint value, value2;
            // Both clears discard their out values; they only flush operations left pending on the
            // card.
            PXI62022Import.D2K_AI_AsyncClear((ushort)_cardID,out value2, out value);
            PXI62022Import.D2K_AO_AsyncClear((ushort)_cardID,out value, 0);
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <returns></returns>
        private int Release()
        {
            // A value of -1 marks a card that was never registered or is already released, so a
            // second call does nothing.
            if (_cardID >= 0)
            {
                short ret = PXI62022Import.D2K_Release_Card((ushort)_cardID);
                JYLog.Print("Release Card, ret = {0}", ret);
                // The entry is found by driver ID, not by card number, before it is removed.
                var index =_listThisInst.FindIndex(t => t.CardID == _cardID);
                _listThisInst.RemoveAt(index);
                _cardID = -1;
            }

            return SolbeNorCode.NoError;
        }

        ~JYPXI62022Device()
        {
            JYLog.Print("~JYPXI62022Device, _cardID = {0}", _cardID);
            Release();
        }
    }
}
