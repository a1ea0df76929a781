/*
 * Drives one board counter as an edge counter and frequency meter through the native USB67230
 * calls. Start marks the counter busy in the device's TimerReserved flags after its control call
 * succeeds. ReadCounter and ReadFrequency require that started state. Stop only clears the flags
 * and makes no hardware call.
 */
namespace JYUSB67230 {
	/// <summary>
	/// Counter-input task for one of the two counters on a board. The control word is rebuilt by
	/// Start and kept for later calls, so bits set after Start stay set until the next Start.
	/// </summary>
	public sealed class JYUSB67230CITask {
		/// <summary>
		/// Filter width in device ticks; 0 means no filter, which makes Start skip the filter
		/// setup.
		/// </summary>
		private ushort _minPulseWidthTick;

		private JYUSB67230Device _devHandle;

		private int _channelID;

		private bool _ciStarted;

		private uint _dwCtrl;

		public double MinPulseWidth {
			get {
				if (_minPulseWidthTick == 0) {
					return 0.0;
				}
				// Converts ticks back to the property's unit: 5 ticks gives 5 * 1000 / 48, about
				// 104.17.
				return (double)(int)_minPulseWidthTick * 1000.0 / 48.0;
			}
			set {
				if (value == 0.0) {
					_minPulseWidthTick = 0;
				} else {
					// Any non-zero width maps to at least one tick: 100 gives 4.8, rounded to 5,
					// while 10 gives 0.48, clamped to 1, so the getter then returns about 20.83
					// rather than 10.
					_minPulseWidthTick = ((value * 0.048 > 1.0) ? ((ushort)System.Math.Round(value * 0.048)) : ((ushort)1));
				}
			}
		}

		public CIEdge Polarity { get; set; }

		public JYUSB67230CITask(int boardNum, int chnId) {
			_devHandle = JYUSB67230Device.GetInstance((ushort)boardNum);
			if (_devHandle == null) {
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
			}
			// Only counters 0 and 1 support counter input.
			if (chnId != 0 && chnId != 1) {
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "计数器：" + chnId + ",不支持CI操作！");
			}
			_channelID = chnId;
			MinPulseWidth = 0.0;
			Polarity = CIEdge.Rising;
			_dwCtrl = 0u;
		}

		public void ReadCounter(ref uint buf) {
			if (!_ciStarted) {
				throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
			}
			short status = USB67230Import.UD_CTR_ReadRisingEdgeCounter(_devHandle.CardID, (ushort)_channelID, out buf);
			if (status < 0) {
				JYLog.Print("GCTR Read Failed");
				throw new JYDriverException((int)status, "GCTR Read Failed");
			}
		}

		public void ReadFrequency(ref double frequency) {
			if (!_ciStarted) {
				throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
			}
			// The edge counter is read into this local and discarded; only its status is checked
			// before the frequency read.
			uint pBuffer = 0u;
			int status = USB67230Import.UD_CTR_ReadRisingEdgeCounter(_devHandle.CardID, (ushort)_channelID, out pBuffer);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_CTR_ReadRisingEdgeCounter error code:{0}", status);
			}
			status = USB67230Import.UD_CTR_ReadFrequency(_devHandle.CardID, (ushort)_channelID, out frequency);
			if (status < 0) {
				frequency = 0.0;
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_CTR_ReadFrequency error code:{0}", status);
			}
			// Readings above 10,000,000 are reported as 0.
			frequency = ((frequency > 10000000.0) ? 0.0 : frequency);
		}

		/// <summary>
		/// Bit 2 (UD_CTR_Reset_Rising_Edge_Counter) is ORed into the stored word, so the filter,
		/// polarity and frequency-reset bits from the last Start are sent again. This method does
		/// not check the started state; before any Start the word sent is just 2, and Start later
		/// rebuilds it from 0.
		/// </summary>
		public void ResetCounter() {
			_dwCtrl |= 2u;
			short status = USB67230Import.UD_CTR_Control(_devHandle.CardID, (ushort)_channelID, _dwCtrl);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_CTR_Control error code:{0}", status);
			}
		}

		public void Start() {
			if (_ciStarted) {
				return;
			}
			// The busy flag lives on the device object, so a counter started by another task on
			// the same device object blocks this Start.
			if (_devHandle.TimerReserved[_channelID]) {
				JYLog.Print(JYLogLevel.ERROR, "定时计数器{0}被占用", _channelID);
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "定时计数器{0}被占用", _channelID);
			}
			// Bit 1 enables the filter, bits 2 and 4 reset the edge and frequency counters, and
			// bit 8 selects falling edges; with the filter on and Falling the word is 1|2|4|8 =
			// 15.
			_dwCtrl = 0u;
			if (MinPulseWidth != 0.0) {
				_dwCtrl |= 1u;
				short filterStatus = USB67230Import.UD_CTR_SetupMinPulseWidth(_devHandle.CardID, (ushort)_channelID, _minPulseWidthTick);
				if (filterStatus < 0) {
					JYLog.Print(JYLogLevel.ERROR, "UD_CTR_SetupMinPulseWidth error code:{0}", filterStatus);
					throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_CTR_SetupMinPulseWidth error code:{0}", filterStatus);
				}
			} else {
				_dwCtrl |= 0u;
			}
			_dwCtrl |= 2u;
			_dwCtrl |= 4u;
			if (Polarity == CIEdge.Rising) {
				_dwCtrl |= 0u;
			} else {
				_dwCtrl |= 8u;
			}
			short status = USB67230Import.UD_CTR_Control(_devHandle.CardID, (ushort)_channelID, _dwCtrl);
			if (status < 0) {
				JYLog.Print(JYLogLevel.ERROR, "CI Start Failed");
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "CI Start Failed");
			}
			// Flags are set only after the control call succeeds, so a failed Start leaves the
			// counter free.
			_ciStarted = true;
			_devHandle.TimerReserved[_channelID] = true;
		}

		public void Stop() {
			if (_ciStarted) {
				_ciStarted = false;
				_devHandle.TimerReserved[_channelID] = false;
			}
		}
	}
}
