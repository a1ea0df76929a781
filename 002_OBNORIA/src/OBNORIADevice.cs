using System;
using System.Collections.Generic;
using JYInterop;

namespace OBNORIA
{
    /// <summary>
    /// One registered card, shared by every task on the same board number. Written from what the
    /// tasks read of it.
    /// </summary>
    public class OBNORIADevice
    {
        #region Field

        /// <summary>
        /// Card type code handed to registration: the model number.
        /// </summary>
        private readonly ushort cardType = 2405;

        private ushort _cardnumber;

        private short _cardID;

        private readonly uint _diffChannelCnt = 4;

        private readonly double _maxSampleRateSingleChannel = 128000;

        private readonly double _minSampleRateSingleChannel = 1;

        private readonly uint _aiDBFBlockSize = 512;

        #endregion

        #region  Property
        public uint DiffChannelCount { get { return _diffChannelCnt; } }

        public double MaxSampleRateSingleChannel { get { return _maxSampleRateSingleChannel; } }

        public double MinSampleRateSingleChannel { get { return _minSampleRateSingleChannel; } }

        public ushort CardID { get { return (ushort)this._cardID; } }

        public uint AIDBFBlockSize { get { return _aiDBFBlockSize; } }

        /// <summary>
        /// Set while an AI task runs; only one AI task per board may run.
        /// </summary>
        public bool AIReserved { get; set; }

        /// <summary>
        /// One flag per DIO line; line 0 is taken while an AI task uses the digital trigger.
        /// </summary>
        public bool[] DIOLineReserved { get; } = new bool[2];
        #endregion

        #region Method

        private static List<OBNORIADevice> _listThisInst;

        /// <summary>
        /// Returns the instance of the board, registering it on first use; null if the board does
        /// not register.
        /// </summary>
        public static OBNORIADevice GetInstance(ushort cardNum)
        {
            if (_listThisInst == null || _listThisInst.Exists(t => t._cardnumber == cardNum) == false)
            {
                OBNORIADevice jyInst = null;
                try
                {
                    jyInst = new OBNORIADevice(cardNum);
                }
                catch (Exception ex)
                {
                    JYLog.Print("硬件初始化失败，Msg={0}", ex.Message);
                    return null;
                }

                if (_listThisInst == null)
                {
                    _listThisInst = new List<OBNORIADevice>();
                }
                _listThisInst.Add(jyInst);
                return jyInst;
            }
            else
            {
                return _listThisInst.Find(t => t._cardnumber == cardNum);
            }
        }

        private OBNORIADevice(ushort cardNum)
        {
            _cardnumber = cardNum;
            _cardID = USB62405Import.UD_Register_Card(cardType, cardNum);
            if (_cardID < 0) throw new Exception("初始化失败，可能是板卡编号错误！");
        }

        ~OBNORIADevice()
        {
            USB62405Import.UD_Release_Card((ushort)_cardID);
        }

        #endregion
    }
}
