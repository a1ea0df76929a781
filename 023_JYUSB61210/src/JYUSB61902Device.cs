/*
 * Keeps one registered instance per board number in a static list. Every task asking for the same
 * board gets the same object, so it shares that board's card ID and AIReserved flag. GetInstance
 * registers a board with the driver only on the first request. The other properties are fixed
 * capability values.
 */
using System.Collections.Generic;

namespace JYUSB61210
{
    /// <summary>
    /// USB61210板卡信息描述类：每个板卡号只注册一次，AI占用标志由所有任务共享。
    /// </summary>
    internal class JYUSB61902Device
    {
        private const ushort CardType = 0;	// UD_Register_Card的卡类型

        private static List<JYUSB61902Device> _listThisInst;
        private ushort _cardnumber;
        private short _cardID;

        public ushort CardID
        {
            get { return (ushort)_cardID; }
        }

        /// <summary>
        /// Matches the four per-channel settings that UD_AI_Channel_Config takes.
        /// </summary>
        public uint MaxChannelCount { get; } = 4;	// 4路AI

        /// <summary>
        /// 各通道共用2MHz的AD，IsAISync为false时多通道平分此采样率
        /// </summary>
        public double MaxSampleRateSingleChannel { get; } = 2e6;

        public bool IsAISync { get; } = false;

        public uint AIDBFBlockSize { get; } = 2;

        public uint AINDBFBlockSize { get; } = 2;

        /// <summary>
        /// Because every task on a board holds this same object, a value set by one task is seen by
        /// all of them.
        /// </summary>
        public bool AIReserved { get; set; }

        /// <summary>
        /// 返回板卡号对应的实例；注册失败时返回null，且不保存。
        /// </summary>
        public static JYUSB61902Device GetInstance(ushort cardNum)
        {
            if (_listThisInst == null)
            {
                _listThisInst = new List<JYUSB61902Device>();
            }
            // The lookup is by board number, not by the card ID the driver returned.
            JYUSB61902Device dev = _listThisInst.Find(t => t._cardnumber == cardNum);
            if (dev != null)
            {
                JYLog.Print("硬件已经初始化，直接返回实例!");
                return dev;
            }
            short id = USB61210Import.UD_Register_Card(CardType, cardNum);
            // A failed registration is not stored, so a later call for the same board tries to
            // register again.
            if (id < SolbeNorCode.NoError)
            {
                JYLog.Print("硬件初始化失败，cardNum = {0}, ErrorCode={1}", cardNum, id);
                return null;
            }
            dev = new JYUSB61902Device { _cardnumber = cardNum, _cardID = id };
            _listThisInst.Add(dev);
            return dev;
        }
    }
}
