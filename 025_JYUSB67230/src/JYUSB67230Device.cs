/*
 * Keeps registered boards in a static list that is searched by card number before any driver call,
 * so only a miss reaches the register function. Once added, an entry stays for the life of the
 * process, because nothing here removes it. A failure is not stored, so a later call for the same
 * number tries registering again.
 */
using System;
using System.Collections.Generic;

namespace JYUSB67230 {
	/// <summary>
	/// JYUSB67230板卡信息描述类：每个板卡号只注册一次，DI/DO线和两个定时计数器的占用表由所有任务共享。
	/// </summary>
	internal class JYUSB67230Device {
		private const ushort CardType = 0;	// UD_Register_Card的卡类型

		private static List<JYUSB67230Device> _listThisInst;
		private ushort _cardnumber;
		private short _cardID;

		public bool[] DILineReserved = new bool[16];
		public bool[] DOLineReserved = new bool[16];
		public bool[] TimerReserved = new bool[2];

		public ushort CardID {
			get { return (ushort)_cardID; }
		}

		/// <summary>
		/// 返回板卡号对应的实例；注册失败时返回null，且不保存。
		/// </summary>
		public static JYUSB67230Device GetInstance(ushort cardNum) {
			if (_listThisInst == null) {
				_listThisInst = new List<JYUSB67230Device>();
			}
			JYUSB67230Device dev = _listThisInst.Find(t => t._cardnumber == cardNum);
			if (dev != null) {
				JYLog.Print("硬件已经初始化，直接返回实例!");
				return dev;
			}
			short id = USB67230Import.UD_Register_Card(CardType, cardNum);
			if (id < SolbeNorCode.NoError) {
				JYLog.Print("硬件初始化失败，cardNum = {0}, ErrorCode={1}", cardNum, id);
				return null;
			}
			dev = new JYUSB67230Device { _cardnumber = cardNum, _cardID = id };
			_listThisInst.Add(dev);
			return dev;
		}
	}
}
