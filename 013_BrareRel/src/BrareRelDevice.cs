/*
 * Keeps one BrareRelDevice per vendor card number in a static list, registering the card with the
 * vendor library the first time it is requested. GetInstance looks the number up; if it is absent,
 * it builds a new device, whose constructor calls Initiate to register through DSA_Register_Card.
 * A failed registration throws, and GetInstance catches it, logs it and returns null. The ID
 * returned by registration is stored in _cardID until Release, called from the finalizer, frees
 * the card and sets it back to -1. The other fields are fixed hardware figures exposed through
 * read-only properties, plus two settable reservation flags.
 */
using System;
using System.Collections.Generic;
using DSAAtlantic2InterfaceForCS;

namespace BrareRel
{
    internal class BrareRelDevice
    {
        #region Field

        /// <summary>
        /// 板卡类型（型号编码）
        /// </summary>
        private readonly ushort cardType = 2;

        /// <summary>
        /// 存储厂家分配的具体硬件对象的编号，从1开始
        /// </summary>
        private ushort _cardnumber;

        /// <summary>
        /// 板卡时钟源速率(单位Hz)
        /// </summary>
        private readonly double _boardClkRate = 10000000;

        /// <summary>
        /// 差分输入通道数
        /// </summary>
        private readonly uint _diffChannelCnt = 8;

        /// <summary>
        /// 单端输入通道数
        /// </summary>
        private readonly uint _seChannelCnt;

        /// <summary>
        /// AD采样通道最高单通道采样频率,最大线路传输频率（根据线路传输最大速率）
        /// </summary>
        private readonly double _maxSampleRateSingleChannel = 204800;

        /// <summary>
        /// AD通道同步支持
        /// </summary>
        private readonly bool _isAISync = true;

        /// <summary>
        /// 板卡识别编号，有效值大于等于0，由DSA_Register_Card()函数返回
        /// </summary>
        private short _cardID;

        /// <summary>
        /// AO通道数
        /// </summary>
        private readonly uint _aoChannelCnt = 2;

        /// <summary>
        /// AO通道最高单通道采样频率
        /// </summary>
        private readonly double _maxUpdateRateSingleChannel = 1000000;

        /// <summary>
        /// AO通道同步支持
        /// </summary>
        private readonly bool _isAOSync;
        /// <summary>
        /// 并行曲线缓冲区大小(KB)
        /// </summary>
        private readonly uint _aiDBFBlockSize = 2;
        /// <summary>
        /// 环形数据缓冲区大小
        /// </summary>
        private readonly uint _AINDBFBlockSize = 256;

        /// <summary>
        /// 环形数据缓冲区大小(KB)
        /// </summary>
        private readonly uint _AODBFBlockSize = 512;
        /// <summary>
        /// 复位曲线数据区大小(KB)
        /// </summary>
        private readonly uint _AONDBFBlockSize = 256;

        #endregion

        #region  Property
        /// <summary>
        /// 板卡类型编码
        /// </summary>
        public ushort CardType { get { return cardType; } }
        /// <summary>
        /// 板卡时钟频率
        /// </summary>
        public double BoardClkRate { get { return _boardClkRate; } }

        /// <summary>
        /// AD通道差分通道数
        /// </summary>
        public uint DiffChannelCount { get { return _diffChannelCnt; } }
        /// <summary>
        /// AD通道单端通道数
        /// </summary>
        public uint SEChannelCount { get { return _seChannelCnt; } }

        /// <summary>
        /// AD单通道最大采集频率
        /// </summary>
        public double MaxSampleRateSingleChannel { get { return _maxSampleRateSingleChannel; } }

        /// <summary>
        /// AD通道是否支持同步模式
        /// </summary>
        public bool IsAISync { get { return _isAISync; } }

        /// <summary>
        /// AO通道数
        /// </summary>
        public uint AOChannelCount { get { return _aoChannelCnt; } }

        /// <summary>
        /// DA单通道最大采集频率
        /// </summary>
        public double MaxUpdateRateSingleChannel { get { return _maxUpdateRateSingleChannel; } }

        /// <summary>
        /// AO通道是否支持同步模式
        /// </summary>
        public bool IsAOSync { get { return _isAOSync; } }

        /// <summary>
        /// 板卡实例的编号
        /// </summary>
        public ushort CardID { get { return (ushort)this._cardID; } }

        /// <summary>
        /// AI曲线缓冲区的大小
        /// </summary>
        public uint AIDBFBlockSize { get { return _aiDBFBlockSize; } }

        /// <summary>
        /// AI循环缓冲区的大小
        /// </summary>
        public uint AINDBFBlockSize { get { return _AINDBFBlockSize; } }
        /// <summary>
        /// AO曲线缓冲区的大小
        /// </summary>
        public uint AODBFBlockSize { get { return _AODBFBlockSize; } }
        /// <summary>
        /// AO循环缓冲区的大小
        /// </summary>
        public uint AONDBFBlockSize { get { return _AONDBFBlockSize; } }



        /// <summary>
        /// AI是否被占用
        /// </summary>
        private bool _aiReserved = false;
        /// <summary>
        /// AI是否被占用
        /// </summary>
        public bool AIReserved
        {
            // A plain stored flag. Nothing in this class reads or changes it, so callers are the
            // ones that mark the AI side as in use.
            get { return _aiReserved; }
            set { _aiReserved = value; }
        }

        /// <summary>
        /// AO是否被占用
        /// </summary>
        private bool _aoReserved = false;
        /// <summary>
        /// AO是否被占用
        /// </summary>
        public bool AOReserved
        {
            // Same plain flag for the AO side, with no checks in this class.
            get { return _aoReserved; }
            set { _aoReserved = value; }
        }
        #endregion

        #region Method

        /// <summary>
        /// 板卡对象管理
        /// </summary>
        private static List<BrareRelDevice> _listThisInst;

        /// <summary>
        /// 获取板卡对象
        /// </summary>
        /// <param name="cardNum">板卡编号</param>
        /// <returns></returns>
        public static BrareRelDevice GetInstance(ushort cardNum)
        {
            // A null list means no card has been requested yet. For example, GetInstance(1) called
            // twice registers card 1 only once, and the second call returns the object stored by
            // the first.
            if (_listThisInst == null || _listThisInst.Exists(t => t._cardnumber == cardNum) == false)
            {
                BrareRelDevice jyInst = null;
                try
                {
                    // The constructor throws when registration fails, so a failed device never
                    // reaches the list and a later call with the same number tries to register
                    // again.
                    jyInst = new BrareRelDevice(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    // Callers get null rather than the exception, so they must check the result
                    // before using it.
                    return null;
                }

                // The list is created only after the first successful construction.
                if (_listThisInst == null)
                {
                    _listThisInst = new List<BrareRelDevice>();
                }
                _listThisInst.Add(jyInst);
                return jyInst;

            }
            else
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Exists has already confirmed a match, so Find returns the stored instance here.
                return _listThisInst.Find(t => t._cardnumber == cardNum);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cardNum">板卡编号</param>
        private BrareRelDevice(ushort cardNum)
        {
            _cardnumber = cardNum;
            // -1 marks the card as unregistered, so Release does nothing unless Initiate stored a
            // valid ID. While the ID is -1, the ushort cast in CardID reads it as 65535.
            _cardID = -1;

            // The exception carries the failure back to GetInstance, which turns it into a null
            // result.
            if (!Initiate()) throw new Exception("初始化失败，可能是板卡编号错误！");

        }

        private bool Initiate()
        {
            short rv = -1;

            //注册板卡
            rv = DSAVendorImport.DSA_Register_Card(cardType/*型号编码*/, _cardnumber/*多板捆绑时的板卡编号*/);
            // A negative return means registration failed, and _cardID keeps its -1.
            if (rv < 0) return false;
            // The non-negative value is the ID that Release later passes to DSA_Release_Card.
            _cardID = rv;

            return true;
        }

        private int Release()
        {
            // 释放板卡
            if (_cardID >= 0)
            {
                // The ID is cast back to ushort, which is safe here because the check above
                // guarantees it is non-negative.
                DSAVendorImport.DSA_Release_Card((ushort)_cardID);
                // Resetting to -1 makes a second Release call a no-op.
                _cardID = -1;
            }
            return 0;
        }


        /// <summary>
        /// The finalizer runs only once the object becomes unreachable. Instances held in the
        /// static list stay reachable, so their cards stay registered while the list holds them.
        /// </summary>
        ~BrareRelDevice()
        {
            Release();
        }

        #endregion
    }
}
