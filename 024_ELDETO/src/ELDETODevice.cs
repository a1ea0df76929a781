/*
 * Keeps one object per card number for the USB-62401 board: GetInstance searches a static list and
 * creates a new instance only when no entry has that number. The constructor registers the card
 * with the driver, throws if registration fails, stores the returned ID and calls UD_AI_AsyncClear
 * on it. Fixed board limits are exposed through read-only properties, while AIReserved and the
 * DI/DO reservation arrays are public flags that callers set.
 */
using System;
using System.Collections.Generic;

namespace ELDETO
{
	/// <summary>
	/// ELDETO板卡信息描述类
	/// </summary>
	class ELDETODevice
	{
		private readonly UInt16 cardType = 4;	// 卡类型,USB-62401固定类型

		private readonly double _boardClkRate = 80e6;	// 板卡时钟频率，80MHz
		private readonly UInt32 _diffChannelCnt = 4;	// 差分路数，4路
		private readonly double _maxSampleRateSingleChannel = 2000;	// 单路最大采样率,2kHz
		private readonly double _minSampleRateSingleChannel = 20;	// 单路最小采样率,20Hz
		
		private readonly bool _isAISync = true;		// 是否支持多卡同步采样
		private readonly UInt32 _aiDBFBlockSize = 256;	// 触发FIFO容量为256,所以最小为256
		// 通道数需要整除的值，128好了
		private readonly UInt32 _AINDBFBlockSize = 128;
		public readonly int DILineCount = 4;
		public readonly int DOLineCount = 2;
		/// <summary>
		/// Each flag matches one line by index, so the arrays are the same length as DILineCount
		/// and DOLineCount.
		/// </summary>
		public bool[] DILineReserved = new bool[4];
		public bool[] DOLineReserved = new bool[2];

		private static I18nEntity i18n;
		private UInt16 _cardnumber;
		private static List<ELDETODevice> _listThisInst;
		private Int16 _cardID;
		private bool _aiReserved; //AI资源是否已被占用
		public UInt16 wPart1Cfg;

		#region 属性
		public UInt16 CardType
		{
			get { return cardType; }
		}

		public double BoardClkRate
		{
			get { return _boardClkRate; }
		}

		public UInt32 DiffChannelCount
		{
			get { return _diffChannelCnt; }
		}

		public double MaxSampleRateSingleChannel
		{
			get { return _maxSampleRateSingleChannel; }
		}

		public double MinSampleRateSingleChannel
		{
			get { return _minSampleRateSingleChannel; }
		}

		public bool IsAISync
		{
			get { return _isAISync; }
		}

		public UInt16 CardID
		{
			// Only IDs not below SolbeNorCode.NoError are ever stored, because the constructor
			// throws before assigning a failed result.
			get { return (UInt16)_cardID; }
		}

		public UInt32 AIDBFBlockSize
		{
            get { return _aiDBFBlockSize; }
        }

		public UInt32 AINDBFBlockSize
		{
			get { return _AINDBFBlockSize; }
		}

		public bool AIReserved
		{
			get { return _aiReserved; }
			set { _aiReserved = value; }
		}
		#endregion  //属性

		public static ELDETODevice GetInstance(UInt16 cardNum)
		{
			// The i18n entity is loaded before any construction because the constructor's failure
			// message reads from it.
			if (i18n == null)
			{
				i18n = I18nEntity.GetInstance("DEVICE");
			}

			if (_listThisInst != null)
				if (_listThisInst.Exists(t => t._cardnumber == cardNum))
				{
					JYLog.Print("硬件已经初始化，直接返回实例!");
					return _listThisInst.Find(t => t._cardnumber == cardNum);
				}
			// If the constructor throws, nothing is added to the list, so a later call with the
			// same number tries registration again.
			ELDETODevice t1 = new ELDETODevice(cardNum);
			if (_listThisInst == null)
				_listThisInst = new List<ELDETODevice>();
			_listThisInst.Add(t1);
			return t1;
		}

		private ELDETODevice(UInt16 cardNum)
		{
			// 初始化
			Int16 id = USB62401Import.UD_Register_Card(cardType, cardNum);
			if (id < SolbeNorCode.NoError)
			{
				JYLog.Print("硬件初始化失败，cardNum = {0}, ErrorCode={1}", cardNum, id);
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
					i18n.GetStr("Device.InitBoardFail"));
			}
			_cardnumber = cardNum;
			_cardID = id;

			UInt64 cnt;
			// The count returned through the out parameter is discarded.
			USB62401Import.UD_AI_AsyncClear((UInt16)_cardID, out cnt);
		}

		/// <summary>
		/// Returns 0 without doing other work; the finalizer below calls it.
		/// </summary>
		int Release()
		{
			return 0;
		}

		~ELDETODevice()// 析构函数
		{
			Release();
		}
	}
}
