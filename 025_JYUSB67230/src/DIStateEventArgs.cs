/*
 * Declares a packed two-field struct for native calls and the event argument carrying the 16-bit
 * change-of-state value.
 */
using System;
using System.Runtime.InteropServices;

namespace JYUSB67230 {
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct USBDAQ_DEVICE {
		[MarshalAs(UnmanagedType.U2)]
		public ushort wModuleType;

		[MarshalAs(UnmanagedType.U2)]
		public ushort wCardID;
	}

	public class DIStateEventArgs : EventArgs {
		public ushort Data { get; set; }

		public DIStateEventArgs(ushort data) {
			Data = data;
		}
	}
}
