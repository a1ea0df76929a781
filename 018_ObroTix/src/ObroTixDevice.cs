/*
 * Describes one data acquisition card with fixed AI and AO capability constants, and registers it
 * with the driver through PXIE69529Import. GetInstance is the only way to get an object: it
 * returns a cached device for a card number or builds a new one. The private constructor registers
 * the card and throws if that fails. GetInstance catches the exception, logs it, and returns null.
 * A static list shared by all instances holds every device created so far, and the finalizer frees
 * the driver handle.
 */
using System;
using System.Collections.Generic;


namespace ObroTix
{
    /// <summary>
    /// The constructor is private, so callers must go through GetInstance.
    /// </summary>
    class ObroTixDevice
    {
        //Board type defines
        private readonly ushort cardType = 2; // 板卡的类型
        /// <summary>
        /// Clock rate in Hz, so 10000000 is 10 MHz.
        /// </summary>
        private readonly double _boardClkRate = 10000000;

        //Get Al parameters of instrument
        private readonly uint _diffChannelCnt = 8;
        private readonly uint _seChannelCnt = 0;
        //69529的单通道最大采样率
        private readonly double _maxSampleRateSingleChannel = 204800;
        //所有AI通道是否同步
        private readonly bool _isAISync = true;

        //Get AO parameters of instrument
        private readonly uint _aoChannelCnt = 2;
        //69529单通道最大更新速率
        private readonly double _maxUpdateRateSingleChannel = 1000000;
        //所有AO通道是否同步
        private readonly bool _isAOSync = false;
        
        /// <summary>
        /// The AI buffered size is in MB, while the other three block sizes are in bytes, so the
        /// four values cannot be compared directly.
        /// </summary>
        private readonly uint _aiDBFBlockSize = 2;//占用AI缓存的大小(MB)
        private readonly uint _AINDBFBlockSize = 256;//占用AI非缓存的大小(B)
        private readonly uint _AODBFBlockSize = 512;//占用AO缓存的大小(B)
        private readonly uint _AONDBFBlockSize = 256;//占用AO非缓存的大小(B)

        /// <summary>
        /// Card number the caller asked for. GetInstance uses it as the cache key, and Initiate
        /// uses it to choose the registration call.
        /// </summary>
        ushort _cardnumber = 0;

        /// <summary>
        /// Handle returned by driver registration. The value -1 means the card is not registered or
        /// has been released.
        /// </summary>
        short _cardID;

        /// <summary>
        /// 该模块AI是否被占用
        /// </summary>
        bool _aiReserved;

        /// <summary>
        /// 该模块AO是否被占用
        /// </summary>
        bool _aoReserved;

        /// <summary>
        /// 板卡类型偏移量
        /// </summary>
        public ushort CardType { get { return cardType; } }
        /// <summary>
        /// 时钟频率
        /// </summary>
        public double BoardClkRate { get { return _boardClkRate; } }
        /// <summary>
        /// 差分AI通道数量
        /// </summary>
        public uint DiffChannelCount { get { return _diffChannelCnt; } }
        /// <summary>
        /// 单端AI通道数量
        /// </summary>
        public uint SEChannelCount { get { return _seChannelCnt; } }        
        /// <summary>
        /// 单通道采样频率
        /// </summary>
        public double MaxSampleRateSingleChannel { get { return _maxSampleRateSingleChannel; } }
        /// <summary>
        /// 所有AI通道是否同步
        /// </summary>
        public bool IsAISync { get { return _isAISync; } }
        /// <summary>
        /// AO通道数量
        /// </summary>
        public uint AOChannelCount { get { return _aoChannelCnt; } }
        /// <summary>
        /// 单通道更新频率
        /// </summary>
        public double MaxUpdateRateSingleChannel { get { return _maxUpdateRateSingleChannel; } }
        /// <summary>
        /// 所有AO通道是否同步
        /// </summary>
        public bool IsAOSync { get { return _isAOSync; } }
        /// <summary>
        /// 设备ID
        /// </summary>
        public ushort CardID { get { return (ushort)_cardID; } }
        /// <summary>
        /// 占用AI缓存的中dbf的大小
        /// </summary>
        public uint AIDBFBlockSize { get { return _aiDBFBlockSize; } }
        /// <summary>
        /// 占用AI非缓存的中dbf的大小
        /// </summary>
        public uint AINDBFBlockSize { get { return _AINDBFBlockSize; } }
        /// <summary>
        /// 该模块AI是否被占用
        /// </summary>
        public bool AIReserved { get { return _aiReserved; } set { _aiReserved = value; } }
        /// <summary>
        /// 占用AO缓存的中dbf的大小
        /// </summary>
        public uint AODBFBlockSize { get { return _AODBFBlockSize; } }
        /// <summary>
        /// 占用AO非缓存的中dbf的大小
        /// </summary>
        public uint AONDBFBlockSize { get { return _AONDBFBlockSize; } }
        /// <summary>
        /// 该模块AO是否被占用
        /// </summary>
        public bool AOReserved { get { return _aoReserved; } set { _aoReserved = value; } }

        /// <summary>
        /// 声明存储已经实例化硬件的集合实例
        /// </summary>
        static List<ObroTixDevice> _listThisInst = null;
        /// <summary>
        /// 获取硬件的唯一实例
        /// </summary>
        /// <param name="cardNum"></param>
        /// <returns></returns>
        public static ObroTixDevice GetInstance(ushort cardNum)
        {
            // A new device is built when the list does not exist yet or has no entry for this card
            // number. Otherwise the cached object is returned, so two calls with card 1 give the
            // same instance.
            if (_listThisInst == null || (!_listThisInst.Exists(t => t._cardnumber == cardNum)))
            {
                ObroTixDevice temp = null;
                try
                {
                    //实例化对应的硬件函数实例
                    temp = new ObroTixDevice(cardNum);
                }
                catch (Exception ex)
                {
                    //实例化过程出现错误
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    // Nothing is cached on failure, so a later call with the same number tries
                    // registration again.
                    return null;
                }
                // The list is created lazily, only after a construction succeeds.
                if (_listThisInst == null)
                {
                    _listThisInst = new List<ObroTixDevice>();
                }
                _listThisInst.Add(temp);
                return temp;
            }
            else
            {
                //硬件已经被实例化返回唯一实例
                JYLog.Print("硬件已经初始化，直接返回实例!");
                // Find cannot miss here, because this branch is reached only when Exists has
                // already matched.
                return _listThisInst.Find(t => t._cardnumber == cardNum); ;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cardNum"></param>
        private ObroTixDevice(ushort cardNum)
        {
            _cardnumber = cardNum;
            // Set to -1 before Initiate, so a failed registration leaves the marker that Release
            // tests.
            _cardID = -1;
            if (!Initiate())
            {
                // Aborts construction; GetInstance catches this exception and turns it into a null
                // result.
                throw new Exception(@"初始化失败，可能是板卡编号错误！");
            }
        }

        /// <summary>
        /// 初始化硬件
        /// </summary>
        /// <returns></returns>
        private bool Initiate()
        {
            short nRet = -1;
            // Card number 0 registers through DSA_Register_Card, and any other number registers by
            // ID. Both calls pass the fixed card type 2.
            if (_cardnumber == 0)
            {
                nRet = PXIE69529Import.DSA_Register_Card(cardType, _cardnumber);
                // A negative return means registration failed. A value of zero or more is stored
                // as the handle.
                if (nRet < 0)
                {
                    return false;
                }
                _cardID = nRet;
            }
            else
            {
                nRet = PXIE69529Import.DSA_Register_Card_ByID(cardType, _cardnumber);
                if (nRet < 0)
                {
                    return false;
                }
                _cardID = nRet;
            }
            return true;
        }
        /// <summary>
        /// 释放硬件资源
        /// </summary>
        /// <returns></returns>
        private int Release()
        {
            int state = 0;
            // Skips cards that were never registered or are already released, so the driver frees
            // each handle once.
            if (_cardID >= 0)
            {
                state = PXIE69529Import.DSA_Release_Card((ushort)_cardID);
                // Reset so that a second call does nothing.
                _cardID = -1;
            }
            return 0;
        }
        /// <summary>
        /// Runs when the garbage collector reclaims the object, and it is the only caller of
        /// Release.
        /// </summary>
        ~ObroTixDevice()
        {
            Release();
        }
    }
}
