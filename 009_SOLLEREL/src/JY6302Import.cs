/*
 * Declares the native entry points of JY6302Core.dll and the integer codes they take. Every
 * function uses the Cdecl convention and returns an int status, which the device classes compare
 * with ErrorCode.Success. SOLLEREL_Open or SOLLEREL_OpenByName yields the device handle, and
 * nearly every other call takes that handle first. JY6302Device releases it through
 * SOLLEREL_Close, and its finalizer calls SOLLEREL_AI_Stop before doing so. Most read functions
 * come in two overloads: one takes a managed array, which the marshaler pins for the call, and one
 * takes an IntPtr to memory the caller must allocate and keep alive.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLEREL
{
	class JY6302Import
	{
		#region board constants
		/// <summary>
		/// The three sample modes are passed to SOLLEREL_AI_SetSampleMode.
		/// </summary>
		public const int SOLLEREL_AI_Finite = 0;

		/// <summary>
		/// SOLLEREL_AI_SetSampleMode takes a UInt32, so these int mode codes must be cast when
		/// passed.
		/// </summary>
		public const int SOLLEREL_AI_Continuous = 1;

		public const int SOLLEREL_AI_Single = 2;

		/// <summary>
		/// The trigger selectors are the values SOLLEREL_AI_SendSoftTrigger takes.
		/// </summary>
		public const int SOLLEREL_TriggerSel_Start = 0;

		public const int SOLLEREL_TriggerSel_Reference = 1;

		public const int SOLLEREL_TriggerSel_Advance = 2;

		/// <summary>
		/// Codes for the int triggerType argument of the start, reference and advance trigger-type
		/// setters.
		/// </summary>
		public const int SOLLEREL_TriggerType_Immediately = 0;

		public const int SOLLEREL_TriggerType_Digital = 1;

		public const int SOLLEREL_TriggerType_Soft = 2;

		/// <summary>
		/// Codes for the triggerEdge argument of the SetDigital*Trigger calls.
		/// </summary>
		public const int SOLLEREL_DigitalTriggerEdge_Rising = 0;

		public const int SOLLEREL_DigitalTriggerEdge_Falling = 1;

		/// <summary>
		/// Trigger sources use the same numbering as the export terminals below: PFI_0 to PFI_3 are
		/// 8 to 11, BUS_0 to BUS_7 are 16 to 23, and STAR is 7.
		/// </summary>
		public const int SOLLEREL_DigitalTriggerSource_PFI_0 = 8;

		public const int SOLLEREL_DigitalTriggerSource_PFI_1 = 9;

		public const int SOLLEREL_DigitalTriggerSource_PFI_2 = 10;

		public const int SOLLEREL_DigitalTriggerSource_PFI_3 = 11;

		public const int SOLLEREL_DigitalTriggerSource_BUS_0 = 16;

		public const int SOLLEREL_DigitalTriggerSource_BUS_1 = 17;

		public const int SOLLEREL_DigitalTriggerSource_BUS_2 = 18;

		public const int SOLLEREL_DigitalTriggerSource_BUS_3 = 19;

		public const int SOLLEREL_DigitalTriggerSource_BUS_4 = 20;

		public const int SOLLEREL_DigitalTriggerSource_BUS_5 = 21;

		public const int SOLLEREL_DigitalTriggerSource_BUS_6 = 22;

		public const int SOLLEREL_DigitalTriggerSource_BUS_7 = 23;

		public const int SOLLEREL_DigitalTriggerSource_STAR = 7;

		/// <summary>
		/// The export sources are 1 and 24 to 31, which stay clear of the terminal numbers 7 to 23.
		/// </summary>
		public const int SOLLEREL_SignalExportSource_SampleClock = 1;

		public const int SOLLEREL_SignalExportSource_ReadyForStartTrig = 24;

		public const int SOLLEREL_SignalExportSource_StartTrigOut = 25;

		public const int SOLLEREL_SignalExportSource_ReadyForRefTrig = 26;

		public const int SOLLEREL_SignalExportSource_RefTrigOut = 27;

		public const int SOLLEREL_SignalExportSource_ReadyForAdvTrig = 28;

		public const int SOLLEREL_SignalExportSource_AdvTrigOut = 29;

		public const int SOLLEREL_SignalExportSource_EndOfRecord = 30;

		public const int SOLLEREL_SignalExportSource_EndOfAcquisition = 31;

		public const int SOLLEREL_SignalExportTerminal_PFI_0 = 8;

		public const int SOLLEREL_SignalExportTerminal_PFI_1 = 9;

		public const int SOLLEREL_SignalExportTerminal_PFI_2 = 10;

		public const int SOLLEREL_SignalExportTerminal_PFI_3 = 11;

		public const int SOLLEREL_SignalExportTerminal_BUS_0 = 16;

		public const int SOLLEREL_SignalExportTerminal_BUS_1 = 17;

		public const int SOLLEREL_SignalExportTerminal_BUS_2 = 18;

		public const int SOLLEREL_SignalExportTerminal_BUS_3 = 19;

		public const int SOLLEREL_SignalExportTerminal_BUS_4 = 20;

		public const int SOLLEREL_SignalExportTerminal_BUS_5 = 21;

		public const int SOLLEREL_SignalExportTerminal_BUS_6 = 22;

		public const int SOLLEREL_SignalExportTerminal_BUS_7 = 23;

		public const int SOLLEREL_SignalExportTerminal_STAR = 7;

		/// <summary>
		/// Codes for the int sampleClkSrc argument of SOLLEREL_AI_SetSampleRate.
		/// </summary>
		public const int SOLLEREL_InternalSampleClock = 0;

		public const int SOLLEREL_ExternalSampleClock = 1;

		/// <summary>
		/// The CJ and HJ codes are separate sets that both start at 0, so a bare 0 does not say
		/// which set it comes from.
		/// </summary>
		public const int SOLLEREL_CJ_RAW_DATA = 0;
		public const int SOLLEREL_CJ_DEBOUNCED_DATA = 1;
		public const int SOLLEREL_CJ_USER_DATA = 2;

		public const int SOLLEREL_HJ_CONV_DATA = 0;
		public const int SOLLEREL_HJ_CONV_TIME = 1;
		#endregion
		/// <summary>
		/// The DllImport attributes below repeat the literal file name rather than referring to
		/// this constant, so changing only this constant leaves every import unchanged.
		/// </summary>
		public const string UDDASK_DLL_FILE_NAME = "JY6302Core.dll";

		/// <summary>
		/// On failure, JY6302Device keeps its handle at IntPtr.Zero and throws, so no other call is
		/// made with this out value.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_Open(int slotNumber, out IntPtr hDevice);
		/// <summary>
		/// Under the default CharSet, the card name is marshaled as an ANSI string.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_OpenByName(string cardName, out IntPtr hDevice);
		/// <summary>
		/// JY6302Device treats an ID of 0x6302 as a PXIe device.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetDeviceID(IntPtr hDevice, out int deviceID);
		/// <summary>
		/// The length of 10 matches the 10-byte buffer in JY6302Device, which strips NUL characters
		/// from the text the native side writes there.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_Close(IntPtr hDevice);

		/// <summary>
		/// The three arrays are parallel per-channel lists, and channelsCount tells the native side
		/// how many entries to read from each.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_EnableChannel(IntPtr hDevice, UInt32 channelsCount, UInt32[] channelsIndex, UInt32[] inputVoltageRangeGrade, UInt32[] thermocoupleType);
		
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetExternalSampleClockTerminal(IntPtr hDevice, int extSampleClkSrc);
		/// <summary>
		/// The rate the hardware achieves comes back through actualSampleRate, and the requested
		/// rate may not be the one in use.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetSampleRate(IntPtr hDevice, double sampleRate, int REJ60, int sampleClkSrc, out Double actualSampleRate, out int powerLineRejEnabled);
		/// <summary>
		/// Takes no handle, so it computes the resulting rate from the channel list alone without
		/// touching a device.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_GetActualSampleRate(Double sampleRate, int REJ60, UInt32[] chIndex, UInt32 chCount, out double actualSampleRate, out int powerLineRejEnabled);
		/// <summary>
		/// JY6302Device bounds this count between MinSamplesToAcquire (1) and
		/// MaxSamplesToAcquireSingleChannel (64000000).
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetSamplesToAcquire(IntPtr hDevice, UInt32 samplesToAcquire);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetSampleMode(IntPtr hDevice, UInt32 mode);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_EnableCJUserData(IntPtr hDevice, bool enable);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_Start(IntPtr hDevice);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_Stop(IntPtr hDevice);
		/// <summary>
		/// actualReadLength reports how many values were written, and callers should consume that
		/// many rather than dataLength.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJuctionData(IntPtr hDevice, double[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		/// <summary>
		/// With this overload, dataBuffer must point to at least dataLength doubles that stay valid
		/// until the call returns.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJuctionData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		/// <summary>
		/// Raw measuring-junction samples are 32-bit, whereas raw reference-junction samples are
		/// 16-bit, so IntPtr buffers must be sized to the matching width.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJuctionRawData(IntPtr hDevice, Int32[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJuctionRawData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionData(IntPtr hDevice, double[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionRawData(IntPtr hDevice, Int16[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionRawData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
		/// <summary>
		/// No length is passed, so the buffer must be large enough for everything the native side
		/// writes in one point.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJunctionSinglePoint(IntPtr hDevice, double[] dataBuffer);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadMeasuringJunctionSinglePoint(IntPtr hDevice, IntPtr dataBuffer);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionSinglePoint(IntPtr hDevice, double[] dataBuffer);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ReadReferenceJunctionSinglePoint(IntPtr hDevice, IntPtr dataBuffer);
		#region Trigger config..
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetStartTriggerType(IntPtr hDevice, int triggerType);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerType);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetAdvanceTriggerType(IntPtr hDevice, int triggerType);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetDigitalAdvanceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
		/// <summary>
		/// The pre-trigger count is unsigned, while the re-trigger count on the next declaration is
		/// a signed int.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetPreTriggerSamples(IntPtr hDevice, UInt32 preTriggerSamples);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetReTriggerCount(IntPtr hDevice, int reTriggerCount);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SendSoftTrigger(IntPtr hDevice, int triggerSel);
		#endregion
		/// <summary>
		/// JY6302Device.AIBufferSize (0x10000000) fits within this UInt32 argument.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetBufferSize(IntPtr hDevice, UInt32 bufferSize);
		/// <summary>
		/// Under default marshaling an out bool is a 4-byte Win32 BOOL, and the same holds for
		/// done, terminalBlockConnected and isNormal below.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_CheckBufferStatus(IntPtr hDevice, out UInt64 availableSamplesCount, out bool overflow);
		/// <summary>
		/// Like SOLLEREL_AI_CheckBufferStatus, but also returns the number of samples already
		/// transferred.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_CheckBufferStatusEx(IntPtr hDevice, out UInt64 availableSamplesCount, out UInt64 transferedSamples, out bool overflow);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_WaitUntilDone(IntPtr hDevice, int timeout, out bool done);
		
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_Diagnose(IntPtr hDevice, out int sampleIgnored);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_QueryOnboardRJTemperature(IntPtr hDevice, UInt32 channelID, out double referenceJunctionTemperature);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_SetUserRJTemperature(IntPtr hDevice, UInt32 channelIndex, double referenceJunctionTemperature);
		/// <summary>
		/// buf is a managed int array that the native side fills in place.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_DetectOpenThermocouple(IntPtr hDevice, int burnout, int samplesToAcquire, int[] buf, int timeout);

		#region
		/// <summary>
		/// A route is identified by its destination, which is why disconnecting takes only the
		/// destination.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_SignalRouting(IntPtr hDevice, int destination, int source);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_DisconnectSignalRouting(IntPtr hDevice, int destination);
		#endregion

		#region CJ configure
		/// <summary>
		/// terminalBlockSel selects connector 0 or 1, the two values that TerminalBlock creates
		/// TerminalBlockState objects for.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_EnableCJ(IntPtr hDevice, int terminalBlockSel, bool enable);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_EnableCJDebouncedData(IntPtr hDevice, bool enable);
		/// <summary>
		/// TerminalBlockState.Connected calls this on every read, so each read queries the device
		/// again.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetTerminalBlockConnectionStatus(IntPtr hDevice, int terminalBlockSel, out bool terminalBlockConnected);
		/// <summary>
		/// TerminalBlock.UpdateTimeout clamps its value to between 1000 and 10000 ms before calling
		/// this, so a request of 500 sends 1000 and one of 20000 sends 10000.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_SetCJUpdateDataTimeout(IntPtr hDevice, int timeout);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_SetCJUpdateInterval(IntPtr hDevice, int interval);
		/// <summary>
		/// The maximum bounce and the invalid bounce each have their own set/get pair, passed as
		/// doubles.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_SetCJMaxBounce(IntPtr hDevice, double bounceMax);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetCJMaxBounce(IntPtr hDevice, out double bounceMax);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_SetCJInvalidBounce(IntPtr hDevice, double bounceInvalid);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetCJInvalidBounce(IntPtr hDevice, out double bounceInvalid);
		/// <summary>
		/// Reports the debouncer state for one terminal block.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_GetCJDebouncingStatus(IntPtr hDevice, int terminalBlockSel, out bool isNormal);
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_ResetDebouncer(IntPtr hDevice);
		#endregion

		#region For Debug/Test..
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_EnableNonTCMode(IntPtr hDevice, bool enable);
		/// <summary>
		/// Works without a handle like SOLLEREL_AI_GetActualSampleRate, and additionally returns
		/// actualFilterType and actualFS.
		/// </summary>
		[DllImport("JY6302Core.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SOLLEREL_AI_ParseSampleRate(double sampleRate, int REJ60, uint[] chIndex, uint chCount, out double actualSampleRate, out int actualFilterType, out int actualFS);
		#endregion
	};
}
