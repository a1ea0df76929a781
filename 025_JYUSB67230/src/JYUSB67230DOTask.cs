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

	/// <summary>
	/// Digital-output task for port 0. Writes go only to the lines in Channels[0].
	/// </summary>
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
			// Null or empty selects all 16 lines. Otherwise every index must be between 0 and 15.
			if (lineNum != null && lineNum.Length != 0 && (lineNum.Max() >= 16 || lineNum.Min() < 0)) {
				JYLog.Print(JYLogLevel.ERROR, "Error LineNumber, Min lineNum={0}, Max LineNum={1}", lineNum.Min(), lineNum.Max());
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
			}
			if (lineNum == null || lineNum.Length == 0) {
				int num2 = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
				if (num2 >= 0) {
					Channels.RemoveAt(num2);
				}
				int[] array = new int[16];
				for (int i = 0; i < 16; i++) {
					array[i] = i;
				}
				Channels.Add(new DOChannel(portNum, array));
				return;
			}
			// Duplicates of lines already added are rejected. The merged entry is moved to the end
			// of the list.
			int num3 = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
			if (num3 >= 0) {
				for (int i = 0; i < lineNum.Length; i++) {
					for (int j = 0; j < Channels[num3].BitNum.Length; j++) {
						if (lineNum[i] == Channels[num3].BitNum[j]) {
							JYLog.Print(JYLogLevel.ERROR, "不能重复添加位号");
							throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "不能重复添加位号");
						}
					}
				}
				DOChannel dOChannel = Channels[num3];
				Channels.RemoveAt(num3);
				List<int> list = new List<int>();
				list.AddRange(dOChannel.BitNum);
				list.AddRange(lineNum);
				dOChannel.BitNum = list.ToArray();
				Channels.Add(dOChannel);
			} else {
				DOChannel item = new DOChannel(portNum, lineNum);
				Channels.Add(item);
			}
		}

		public void RemoveChannel(int[] bitNum) {
			int portNum = 0;
			int num = Channels.FindIndex((DOChannel t) => t.PortNum == portNum);
			if (num >= 0) {
				// Null or empty removes the whole port entry. Unknown lines are ignored.
				if (bitNum == null || bitNum.Length == 0) {
					Channels.RemoveAt(num);
					return;
				}
				DOChannel dOChannel = Channels[num];
				List<int> list = new List<int>();
				list.AddRange(dOChannel.BitNum);
				int[] array = bitNum;
				foreach (int item in array) {
					if (list.Contains(item)) {
						list.Remove(item);
					}
				}
				Channels[num].BitNum = list.ToArray();
			}
		}

		public void WriteSinglePoint(bool[] buf) {
			int bufIdx = 0;
			DOChannel dOChannel = Channels[0];
			// The buffer length is checked before reserving, so a short buffer never leaves lines
			// reserved. buf[k] drives BitNum[k].
			if (buf.Length < dOChannel.BitNum.Length) {
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
			}
			if (ReserveCfgDO() < 0) {
				JYLog.Print("硬件已经被占用，DO失败");
				throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
			}
			int[] bitNum = dOChannel.BitNum;
			foreach (int num in bitNum) {
				ushort data = (ushort)((!buf[bufIdx++]) ? ((ushort)0) : 1);
				short num2 = USB67230Import.UD_DO_WriteLine(_deviceHandle.CardID, 0, (ushort)num, data);
				// Any non-zero status, not only a negative one, counts as failure. The lines are
				// released before throwing.
				if (num2 != 0) {
					UnReserveDO();
					throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_WriteLine error code:{0}", num2);
				}
			}
			int num4 = UnReserveDO();
			if (num4 < 0) {
				throw new JYDriverException(num4);
			}
		}

		public void SetInitPattern(uint data) {
			// The argument is passed as out, so the value the caller supplies is overwritten
			// rather than sent.
			short num2 = USB67230Import.UD_DO_SetInitPattern(_deviceHandle.CardID, 0, out data);
			if (num2 < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_SetInitPattern error code:{0}", num2);
			}
		}

		public uint GetInitPattern() {
			uint dwPattern = 0u;
			short num2 = USB67230Import.UD_DO_GetInitPattern(_deviceHandle.CardID, 0, out dwPattern);
			if (num2 < 0) {
				throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "UD_DO_SetInitPattern error code:{0}", num2);
			}
			return dwPattern;
		}

		private int ReserveCfgDO() {
			if (Channels.Count <= 0) {
				JYLog.Print("当前没有添加DO通道");
				return SolbeNorCode.IncorrectCallOrder;
			}
			DOChannel dOChannel = Channels[0];
			int[] bitNum = dOChannel.BitNum;
			// All lines are checked first, so a conflict reserves nothing.
			foreach (int num in bitNum) {
				if (_deviceHandle.DOLineReserved[num]) {
					JYLog.Print("DO资源已被占用，DILineNumber={0}", num);
					return SolbeNorCode.HardwareResourceReserved;
				}
			}
			int[] bitNum2 = dOChannel.BitNum;
			foreach (int num2 in bitNum2) {
				_deviceHandle.DOLineReserved[num2] = true;
			}
			return SolbeNorCode.NoError;
		}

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
