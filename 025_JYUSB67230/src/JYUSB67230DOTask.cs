/*
 * Selects digital-output lines on port 0 and writes them one at a time, and also sets or reads the
 * port's initial output pattern. AddChannel and RemoveChannel gather the lines into a single
 * DOChannel under the same rules as the input task. WriteSinglePoint checks the buffer, reserves
 * the lines in the device's DOLineReserved flags, writes each one and releases them.
 * SetInitPattern and GetInitPattern call the native functions directly, without any reservation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

namespace JYUSB67230 {
	public sealed class DOChannel {
		public int PortNum { get; set; }

		public int[] BitNum { get; set; }

		public DOChannel(int portNum, int[] bitNum) {
			PortNum = portNum;
			BitNum = bitNum;
		}
	}

	public sealed class JYUSB67230DOTask {
		private JYUSB67230Device _deviceHandle;

		public List<DOChannel> Channels { get; }

		public JYUSB67230DOTask(int boardNum) {
			_deviceHandle = JYUSB67230Device.GetInstance((ushort)boardNum);
			if (_deviceHandle == null) {
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
			}
			Channels = new List<DOChannel>();
		}

		public void AddChannel(int[] lineNum) {
			int portNum = 0;
			if (lineNum != null && lineNum.Length != 0 && (lineNum.Max() >= 16 || lineNum.Min() < 0)) {
				JYLog.Print(JYLogLevel.ERROR, "Error LineNumber, Min lineNum={0}, Max LineNum={1}", lineNum.Min(), lineNum.Max());
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
			}
			if (lineNum == null || lineNum.Length == 0) {
				int existingIndex = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
				if (existingIndex >= 0) {
					Channels.RemoveAt(existingIndex);
				}
				int[] array = new int[16];
				for (int i = 0; i < 16; i++) {
					array[i] = i;
				}
				Channels.Add(new DOChannel(portNum, array));
				return;
			}
			int portIndex = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
			if (portIndex >= 0) {
				for (int i = 0; i < lineNum.Length; i++) {
					for (int j = 0; j < Channels[portIndex].BitNum.Length; j++) {
						if (lineNum[i] == Channels[portIndex].BitNum[j]) {
							JYLog.Print(JYLogLevel.ERROR, "不能重复添加位号");
							throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "不能重复添加位号");
						}
					}
				}
				DOChannel dOChannel = Channels[portIndex];
				Channels.RemoveAt(portIndex);
				List<int> list = new List<int>();
				list.AddRange(dOChannel.BitNum);
				list.AddRange(lineNum);
				dOChannel.BitNum = list.ToArray();
				Channels.Add(dOChannel);
			} else {
				// The caller's array is kept by reference, not copied.
				DOChannel item = new DOChannel(portNum, lineNum);
				Channels.Add(item);
			}
		}

		/// <summary>
		/// Null or empty drops the channel; otherwise listed lines are removed once each and absent
		/// ones are ignored.
		/// </summary>
		public void RemoveChannel(int[] bitNum) {
			int portNum = 0;
			int portIndex = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
			if (portIndex >= 0) {
				if (bitNum == null || bitNum.Length == 0) {
					Channels.RemoveAt(portIndex);
					return;
				}
				DOChannel dOChannel = Channels[portIndex];
				List<int> list = new List<int>();
				list.AddRange(dOChannel.BitNum);
				int[] array = bitNum;
				foreach (int item in array) {
					if (list.Contains(item)) {
						list.Remove(item);
					}
				}
				Channels[portIndex].BitNum = list.ToArray();
			}
		}

		public void WriteSinglePoint(bool[] buf) {
			int bufIdx = 0;
			DOChannel dOChannel = Channels[0];
			// The buffer is checked before reserving, so this failure needs no release.
			if (buf.Length < dOChannel.BitNum.Length) {
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
			}
			// Any negative result from ReserveCfgDO throws; a busy line makes it return before
			// marking anything.
			if (ReserveCfgDO() < 0) {
				JYLog.Print("硬件已经被占用，DO失败");
				throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
			}
			int[] bitNum = dOChannel.BitNum;
			foreach (int line in bitNum) {
				ushort data = (ushort)((!buf[bufIdx++]) ? ((ushort)0) : 1);
				short writeStatus = USB67230Import.UD_DO_WriteLine(_deviceHandle.CardID, 0, (ushort)line, data);
				// Any non-zero status, not only a negative one, counts as failure. The lines are
				// released before throwing.
				if (writeStatus != 0) {
					UnReserveDO();
					throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_WriteLine error code:{0}", writeStatus);
				}
			}
			int status = UnReserveDO();
			if (status < 0) {
				throw new JYDriverException(status);
			}
		}

		/// <summary>
		/// Passes the 32-bit pattern by reference for port 0; no line reservation is involved.
		/// </summary>
		public void SetInitPattern(uint data) {
			short status = USB67230Import.UD_DO_SetInitPattern(_deviceHandle.CardID, 0, ref data);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_SetInitPattern error code:{0}", status);
			}
		}

		public uint GetInitPattern() {
			uint dwPattern = 0u;
			short status = USB67230Import.UD_DO_GetInitPattern(_deviceHandle.CardID, 0, out dwPattern);
			if (status < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_SetInitPattern error code:{0}", status);
			}
			return dwPattern;
		}

		/// <summary>
		/// Returns a code instead of throwing; every line is checked before any is marked, so a
		/// busy line leaves the flags unchanged.
		/// </summary>
		private int ReserveCfgDO() {
			if (Channels.Count <= 0) {
				JYLog.Print("当前没有添加DO通道");
				return SolbeNorCode.IncorrectCallOrder;
			}
			DOChannel dOChannel = Channels[0];
			int[] bitNum = dOChannel.BitNum;
			foreach (int line in bitNum) {
				if (_deviceHandle.DOLineReserved[line]) {
					JYLog.Print("DO资源已被占用，DILineNumber={0}", line);
					return SolbeNorCode.HardwareResourceReserved;
				}
			}
			int[] bitNum2 = dOChannel.BitNum;
			foreach (int line in bitNum2) {
				_deviceHandle.DOLineReserved[line] = true;
			}
			return SolbeNorCode.NoError;
		}

		/// <summary>
		/// Clears the flags of the current channel's lines; WriteSinglePoint calls it on the
		/// success path and before its write-failure throw.
		/// </summary>
		private int UnReserveDO() {
			if (Channels.Count <= 0) {
				JYLog.Print("当前没有添加DI通道");
				return SolbeNorCode.IncorrectCallOrder;
			}
			DOChannel dOChannel = Channels[0];
			for (int i = 0; i < dOChannel.BitNum.Length; i++) {
				_deviceHandle.DOLineReserved[dOChannel.BitNum[i]] = false;
			}
			return SolbeNorCode.NoError;
		}
	}
}
