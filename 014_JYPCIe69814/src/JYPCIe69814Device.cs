/*
 * Registers one card per card number with the WD driver and keeps one shared instance per number
 * in a static list, which GetInstance hands out. Each instance also reports the card's fixed clock
 * rate, channel count, sample rate limits and buffer block sizes. Registration happens in the
 * private constructor, which throws when the driver returns a negative card ID. GetInstance turns
 * that failure into a log message and a null return, so callers must check for null. The finalizer
 * releases the registered card.
 */
using System;
using System.Collections.Generic;

namespace JYPCIe69814
{
    class JYPCIe69814Device
    {
        private readonly UInt16 cardType = 0;
        UInt16 _cardnumber;
        /// <summary>
        /// The list is created on the first successful registration. It holds at most one instance
        /// per card number, because GetInstance looks a number up before adding it.
        /// </summary>
        private static List<JYPCIe69814Device> _listThisInst;

        readonly double _boardClkRate = 100E6;    //固定频率
        readonly uint _channelCnt = 4;            //4通道
        readonly double _maxSampleRate = 100E6;
        readonly double _minSampleRate = 1525.9;
        readonly uint _aiDBFBlockSize = 8;        //AI板内存块大小
        readonly uint _AINDBFBlockSize = 512;     //AIN板内存块大小

        /// <summary>
        /// This is the ID returned by WD_Register_Card, and it is non-negative once the constructor
        /// has finished.
        /// </summary>
        short _cardID;

        /// <summary>
        /// 时钟频率
        /// </summary>
        public double BoardClkRate { get { return _boardClkRate; } }

        /// <summary>
        /// AI通道数量
        /// </summary>
        public uint ChannelCount { get { return _channelCnt; } }

        /// <summary>
        /// 最大采样率
        /// </summary>
        public double MaxSampleRate { get { return _maxSampleRate; } }

        /// <summary>
        /// 最小采样率
        /// </summary>
        public double MinSampleRate { get { return _minSampleRate; } }

        /// <summary>
        /// 返回WD_AI板卡内部的ID
        /// </summary>
        public UInt16 CardID { get { return (UInt16)_cardID; } }

        /// <summary>
        /// AI板内存块大小
        /// </summary>
        public uint AIDBFBlockSize { get { return _aiDBFBlockSize; } }

        /// <summary>
        /// AIN板内存块大小
        /// </summary>
        public uint AINDBFBlockSize { get { return _AINDBFBlockSize; } }

        /// <summary>
        /// 该模块AI是否被占用
        /// </summary>
        public bool AIReserved { get; set; }

        /// <summary>
        /// 静态函数，获取实例
        /// </summary>
        public static JYPCIe69814Device GetInstance(UInt16 cardNum)
        {
            // The create path runs when the list is null or holds no instance for this number. For
            // example, a second call with card 0 after a success takes the else branch and returns
            // the first instance.
            if (_listThisInst == null || !_listThisInst.Exists(t => t._cardnumber == cardNum))
            {
                JYPCIe69814Device dev = null;
                try
                {
                    dev = new JYPCIe69814Device(cardNum);
                }
                catch (Exception e)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", e.Message);
                    // A failed registration adds nothing to the list, so a later call with the
                    // same number tries to register the card again.
                    return null;
                }
                if (_listThisInst == null)
                {
                    _listThisInst = new List<JYPCIe69814Device>();
                }
                _listThisInst.Add(dev);
                return dev;
            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                return _listThisInst.Find(t => t._cardnumber == cardNum);
            }
        }

        JYPCIe69814Device(UInt16 cardNum)
        {
            _cardnumber = cardNum;
            _cardID = PCIe69814Import.WD_Register_Card(cardType, _cardnumber); //注册卡
            // A negative return from registration counts as failure, and throwing here keeps the
            // unregistered object out of the list.
            if (_cardID < 0)
            {
                throw new Exception("初始化失败，请检查板卡编号或线缆连接！");
            }
        }

        ~JYPCIe69814Device()
        {
            // If the constructor threw, the object is still finalized with a negative ID, and this
            // check skips the release.
            if (_cardID >= 0)
            {
                PCIe69814Import.WD_Release_Card((UInt16)_cardID);
            }
        }
    }
}
