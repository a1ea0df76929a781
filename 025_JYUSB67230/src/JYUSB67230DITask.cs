/*
 * Selects digital-input lines on port 0 and either reads them once or watches them for changes.
 * AddChannel and RemoveChannel gather the lines into a single DIChannel. ReadSinglePoint reserves
 * those lines in the device's DILineReserved flags, may set up debounce, reads each line and
 * releases them. DIStateMointorStart arms a change-of-state interrupt and registers COSEventWork
 * as the native callback, which raises OnDIStateEvent and registers itself again;
 * DIStateMointorStop undoes both steps.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

namespace JYUSB67230 {
	public enum JYLogLevel {
		DEBUG = 0,
		INFO = 1,
		WARN = 2,
		ERROR = 3,
		FATAL = 4
	}

	public sealed class DIChannel {
		public int PortNum { get; set; }

		public int[] BitNum { get; set; }

		internal DIChannel(int portNum, int[] bitNum) {
			PortNum = portNum;
			BitNum = bitNum;
		}
	}

	public delegate void OnDIStateEventHandler(object send, DIStateEventArgs e);

	internal delegate void CallbackDelegate();

	/// <summary>
	/// Values combine into DebounceEnableMask, one bit per input line: DI0 | DI3 gives 9.
	/// </summary>
	public enum DebounceEnable : uint {
		None = 0u,
		DI0 = 1u,
		DI1 = 2u,
		DI2 = 4u,
		DI3 = 8u,
		DI4 = 0x10u,
		DI5 = 0x20u,
		DI6 = 0x40u,
		DI7 = 0x80u,
		DI8 = 0x100u,
		DI9 = 0x200u,
		DI10 = 0x400u,
		DI11 = 0x800u,
		DI12 = 0x1000u,
		DI13 = 0x2000u,
		DI14 = 0x4000u,
		DI15 = 0x8000u
	}

	public sealed class JYUSB67230DITask {
		private JYUSB67230Device _deviceHandle;

		/// <summary>
		/// Event handle obtained when the interrupt is armed and reused by every re-registration in
		/// COSEventWork.
		/// </summary>
		private IntPtr _hEvent;

		private ushort _minPulseWidthTick;

		/// <summary>
		/// Keeps the delegate handed to native code referenced by the task; it holds only
		/// COSEventWork, since combining with a null delegate returns the added one.
		/// </summary>
		private COSCallbackDelegate COSCallback { get; set; }

		public List<DIChannel> Channels { get; }

		public double MinPulseWidth {
			get {
				// Never 0: the setter stores at least one tick, so after the constructor this
				// reads about 20.83.
				return (double)(int)_minPulseWidthTick * 1000.0 / 48.0;
			}
			set {
				_minPulseWidthTick = ((value * 0.048 > 1.0) ? ((ushort)Math.Round(value * 0.048)) : ((ushort)1));
			}
		}

		public uint DebounceEnableMask { get; set; }

		/// <summary>
		/// Lines watched for change of state; 0 makes DIStateMointorStart return without arming
		/// anything.
		/// </summary>
		public ushort DIStateEventMask { get; set; }

		public event OnDIStateEventHandler OnDIStateEvent;

		public JYUSB67230DITask(int boardNum) {
			_deviceHandle = JYUSB67230Device.GetInstance((ushort)boardNum);
			if (_deviceHandle == null) {
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
			}
			Channels = new List<DIChannel>();
			DebounceEnableMask = 0u;
			MinPulseWidth = 0.0;
			COSCallback = (COSCallbackDelegate)Delegate.Combine(COSCallback, new COSCallbackDelegate(COSEventWork));
		}

		public void AddChannel(int[] lineNum) {
			int portNum = 0;
			if (lineNum != null && lineNum.Length != 0 && (lineNum.Max() >= 16 || lineNum.Min() < 0)) {
				JYLog.Print(JYLogLevel.ERROR, "Error LineNumber, Min lineNum={0}, Max LineNum={1}", lineNum.Min(), lineNum.Max());
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
			}
			// Null or empty selects all 16 lines and replaces any lines added before.
			if (lineNum == null || lineNum.Length == 0) {
				int existingIndex = Channels.FindIndex((DIChannel t) => t.PortNum == portNum);
				if (existingIndex >= 0) {
					Channels.RemoveAt(existingIndex);
				}
				int[] array = new int[16];
				for (int i = 0; i < 16; i++) {
					array[i] = i;
				}
				Channels.Add(new DIChannel(portNum, array));
				return;
			}
			int portIndex = Channels.FindIndex((DIChannel t) => t.PortNum == portNum);
			// Any overlap with lines already added throws and leaves the channel unchanged:
			// existing {0,1} plus {3} gives {0,1,3}, while plus {1} throws.
			if (portIndex >= 0) {
				for (int i = 0; i < lineNum.Length; i++) {
					for (int j = 0; j < Channels[portIndex].BitNum.Length; j++) {
						if (lineNum[i] == Channels[portIndex].BitNum[j]) {
							JYLog.Print(JYLogLevel.ERROR, "不能重复添加位号");
							throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "不能重复添加位号");
						}
					}
				}
				DIChannel dIChannel = Channels[portIndex];
				Channels.RemoveAt(portIndex);
				List<int> list = new List<int>();
				list.AddRange(dIChannel.BitNum);
				list.AddRange(lineNum);
				dIChannel.BitNum = list.ToArray();
				Channels.Add(dIChannel);
			} else {
				// The caller's array is stored, not copied, so later changes to it change the
				// channel.
				DIChannel item = new DIChannel(portNum, lineNum);
				Channels.Add(item);
			}
		}

		public void RemoveChannel(int[] bitNum) {
			int portNum = 0;
			int portIndex = Channels.FindIndex((DIChannel t) => t.PortNum == portNum);
			if (portIndex >= 0) {
				// Null or empty removes the whole channel; otherwise each listed line is removed
				// once and absent lines are ignored, so the channel can stay in the list with no
				// lines.
				if (bitNum == null || bitNum.Length == 0) {
					Channels.RemoveAt(portIndex);
					return;
				}
				DIChannel dIChannel = Channels[portIndex];
				List<int> list = new List<int>();
				list.AddRange(dIChannel.BitNum);
				int[] array = bitNum;
				foreach (int item in array) {
					if (list.Contains(item)) {
						list.Remove(item);
					}
				}
				Channels[portIndex].BitNum = list.ToArray();
			}
		}

		public void ReadSinglePoint(ref bool[] buf) {
			// Reserving comes first, so the buffer check below must release the lines before it
			// throws.
			ReserveCfgDI();
			DIChannel dIChannel = Channels[0];
			if (buf.Length < dIChannel.BitNum.Length) {
				JYLog.Print(JYLogLevel.ERROR, "User buffer error...bit count={0}, user buffer length={1}", dIChannel.BitNum.Length, buf.Length);
				UnReserveDI();
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
			}
			ushort[] array = new ushort[Channels[0].BitNum.Length];
			for (int i = 0; i < Channels[0].BitNum.Length; i++) {
				short readStatus = USB67230Import.UD_DI_ReadLine(_deviceHandle.CardID, 0, (ushort)dIChannel.BitNum[i], out array[i]);
				if (readStatus < 0) {
					UnReserveDI();
					throw new JYDriverException((int)readStatus, "UD_DI_ReadLine error,code={0}", readStatus);
				}
				buf[i] = Convert.ToBoolean(array[i]);
			}
			int status = UnReserveDI();
			if (status < 0) {
				JYLog.Print(JYLogLevel.ERROR, "DI解除硬件的占用失败");
				throw new JYDriverException(status);
			}
		}

		public void DIStateMointorStart() {
			if (DIStateEventMask == 0) {
				JYLog.Print(JYLogLevel.WARN, "DIStateMointorStart error:DIStateEventMask==0");
				return;
			}
			// Because MinPulseWidth is never 0, whether debounce is set here depends only on
			// DebounceEnableMask.
			if (DebounceEnableMask != 0 && MinPulseWidth != 0.0) {
				short debounceStatus = USB67230Import.UD_DI_Control(_deviceHandle.CardID, 0, DebounceEnableMask);
				if (debounceStatus < 0) {
					throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DI_Control error code:{0}", debounceStatus);
				}
				debounceStatus = USB67230Import.UD_DI_SetupMinPulseWidth(_deviceHandle.CardID, _minPulseWidthTick);
				if (debounceStatus < 0) {
					throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DI_SetupMinPulseWidth error code:{0}", debounceStatus);
				}
			}
			// Arms the interrupt on port 0 and fills _hEvent, which the registration below passes
			// on, so these two calls must stay in this order.
			short status = USB67230Import.UD_DI_SetCOSInterrupt32(_deviceHandle.CardID, 0, DIStateEventMask, out _hEvent, bReset: false);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DI_SetCOSInterrupt32 error code:{0}", status);
			}
			IntPtr pcb = IntPtr.Zero;
			// Mode 1 registers COSCallback against _hEvent; DIStateMointorStop passes 0 with null
			// handles instead.
			status = USB67230Import.UD_DIO_INT_EventMessage(_deviceHandle.CardID, 1, _hEvent, pcb, 0u, COSCallback);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DIO_INT_EventMessage error code:{0}", status);
			}
		}

		public void DIStateMointorStop() {
			IntPtr pcb = IntPtr.Zero;
			int status = USB67230Import.UD_DIO_INT_EventMessage(_deviceHandle.CardID, 0, pcb, pcb, 0u, COSCallback);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DIO_INT_EventMessage error code:{0}", status);
			}
			// Sets the watched-line mask back to 0.
			status = USB67230Import.UD_DI_SetCOSInterrupt32(_deviceHandle.CardID, 0, 0u, out pcb, bReset: false);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DI_SetCOSInterrupt32 error code:{0}", status);
			}
		}

		private void ReserveCfgDI() {
			if (Channels.Count <= 0) {
				JYLog.Print("当前没有添加DI通道");
				throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "当前没有添加DI通道");
			}
			DIChannel dIChannel = Channels[0];
			int[] bitNum = dIChannel.BitNum;
			// Every line is checked before any is marked, so a conflict leaves no partial
			// reservation.
			foreach (int line in bitNum) {
				if (_deviceHandle.DILineReserved[line]) {
					JYLog.Print("DI资源已被占用，DILineNumber={0}", line);
					throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved, "DI资源已被占用");
				}
			}
			int[] bitNum2 = dIChannel.BitNum;
			foreach (int line in bitNum2) {
				_deviceHandle.DILineReserved[line] = true;
			}
			// If either setup call fails, the lines are released, but no exception is raised here.
			if (DebounceEnableMask != 0 && MinPulseWidth != 0.0) {
				if (USB67230Import.UD_DI_Control(_deviceHandle.CardID, 0, DebounceEnableMask) < 0) {
					UnReserveDI();
				}
				if (USB67230Import.UD_DI_SetupMinPulseWidth(_deviceHandle.CardID, _minPulseWidthTick) < 0) {
					UnReserveDI();
				}
			}
		}

		private int UnReserveDI() {
			if (Channels.Count <= 0) {
				JYLog.Print("当前没有添加DI通道");
				return SolbeNorCode.IncorrectCallOrder;
			}
			DIChannel dIChannel = Channels[0];
			int[] bitNum = dIChannel.BitNum;
			foreach (int line in bitNum) {
				_deviceHandle.DILineReserved[line] = false;
			}
			return SolbeNorCode.NoError;
		}

		private void COSEventWork() {
			// With no subscriber this returns before the registration at the end, so no further
			// callback is requested.
			if (this.OnDIStateEvent == null) {
				return;
			}
			uint data;
			short status = USB67230Import.UD_DI_GetCOSLatchData32(_deviceHandle.CardID, 0, out data);
			if (status < 0) {
				JYLog.Print(JYLogLevel.ERROR, "UD_DI_GetCOSLatchData32 error code:{0}", status);
			} else {
				// Only the low 16 bits of the latched value reach subscribers.
				this.OnDIStateEvent(this, new DIStateEventArgs((ushort)data));
			}
			// Repeats the registration from DIStateMointorStart after every event, even when the
			// latch read failed.
			IntPtr pcb = IntPtr.Zero;
			status = USB67230Import.UD_DIO_INT_EventMessage(_deviceHandle.CardID, 1, _hEvent, pcb, 0u, COSCallback);
			if (status < 0) {
				JYLog.Print(JYLogLevel.ERROR, "UD_DIO_INT_EventMessage error code:{0}", status);
			}
		}

		public delegate void COSCallbackDelegate();
	}
}
