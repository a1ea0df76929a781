/*
 * Declares the integer codes and the P/Invoke entry points of the native core library used by the
 * rest of the driver. Every import comes from the same DLL with the Cdecl convention and returns
 * an int status, which JY6301Device checks before throwing JYDriverException. Most calls take the
 * handle produced by SOLLAREX_Open or SOLLAREX_OpenByName as their first argument; the two
 * sample-rate lookup calls take none. The codes are plain ints rather than enums, so nothing in
 * the type system ties a value to the call that accepts it.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAREX
{
    /// <summary>
    /// No access modifier means internal, so these raw imports are reachable only inside the
    /// assembly.
    /// </summary>
    class JY6301Import
    {

        /// <summary>
        /// Sample modes passed to SOLLAREX_AI_SetSampleMode.
        /// </summary>
        public const int SOLLAREX_AI_Finite = 0;

        public const int SOLLAREX_AI_Continuous = 1;

        public const int SOLLAREX_AI_Single = 2;

        #region Terminal Type

        /// <summary>
        /// Terminal types for SOLLAREX_AI_SetTerminalType and the sample-rate parse calls.
        /// </summary>
        public const int SOLLAREX_AI_2Wire = 0;

        public const int SOLLAREX_AI_3Wire = 1;

        public const int SOLLAREX_AI_4Wire = 2;

        #endregion

        #region TriggerSel

        /// <summary>
        /// Trigger selector values, also used by SOLLAREX_AI_SendSoftTrigger.
        /// </summary>
        public const int SOLLAREX_TriggerSel_Start = 0;

        /// <summary>
        /// The selectors 0 to 2 overlap numerically with the trigger type codes below, so which
        /// meaning applies depends only on the call the value is passed to.
        /// </summary>
        public const int SOLLAREX_TriggerSel_Reference = 1;

        public const int SOLLAREX_TriggerSel_Advance = 2;

        #endregion

        #region TriggerType

        /// <summary>
        /// Immediately is 0, so a zero-initialised int passed to a Set…TriggerType call selects it.
        /// </summary>
        public const int SOLLAREX_TriggerType_Immediately = 0;

        public const int SOLLAREX_TriggerType_Digital = 1;

        public const int SOLLAREX_TriggerType_Analog = 2;

        public const int SOLLAREX_TriggerType_Soft = 3;

        #endregion

        #region Digital Edge

        public const int SOLLAREX_DigitalTriggerEdge_Rising = 0;

        public const int SOLLAREX_DigitalTriggerEdge_Falling = 1;

        #endregion

        #region Trigger Source

        public const int SOLLAREX_DigitalTriggerSource_PFI_0 = 8;

        public const int SOLLAREX_DigitalTriggerSource_PFI_1 = 9;

        public const int SOLLAREX_DigitalTriggerSource_PFI_2 = 10;

        public const int SOLLAREX_DigitalTriggerSource_PFI_3 = 11;

        public const int SOLLAREX_DigitalTriggerSource_PFI_4 = 12;

        public const int SOLLAREX_DigitalTriggerSource_PFI_5 = 13;

        public const int SOLLAREX_DigitalTriggerSource_PFI_6 = 14;

        public const int SOLLAREX_DigitalTriggerSource_PFI_7 = 15;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_0 = 16;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_1 = 17;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_2 = 18;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_3 = 19;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_4 = 20;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_5 = 21;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_6 = 22;

        public const int SOLLAREX_DigitalTriggerSource_PXITrigger_7 = 23;

        /// <summary>
        /// STAR is 7, just below the PFI block; no source code here uses 0 to 6.
        /// </summary>
        public const int SOLLAREX_DigitalTriggerSource_STAR = 7;

        #endregion


        #region Signal export
        /// <summary>
        /// Export sources use 1 and 24 to 31, while export terminals use 7 to 23, so a source code
        /// and a terminal code never share a number.
        /// </summary>
        public const int SOLLAREX_SignalExportSource_SampleClock = 1;

        public const int SOLLAREX_SignalExportSource_ReadyForStartTrig = 24;

        public const int SOLLAREX_SignalExportSource_StartTrigOut = 25;

        public const int SOLLAREX_SignalExportSource_ReadyForRefTrig = 26;

        public const int SOLLAREX_SignalExportSource_RefTrigOut = 27;

        public const int SOLLAREX_SignalExportSource_ReadyForAdvTrig = 28;

        public const int SOLLAREX_SignalExportSource_AdvTrigOut = 29;

        public const int SOLLAREX_SignalExportSource_EndOfRecord = 30;

        public const int SOLLAREX_SignalExportSource_EndOfAcquisition = 31;


        public const int SOLLAREX_SignalExportTerminal_PFI_0 = 8;

        public const int SOLLAREX_SignalExportTerminal_PFI_1 = 9;

        public const int SOLLAREX_SignalExportTerminal_PFI_2 = 10;

        public const int SOLLAREX_SignalExportTerminal_PFI_3 = 11;

        public const int SOLLAREX_SignalExportTerminal_PFI_4 = 12;

        public const int SOLLAREX_SignalExportTerminal_PFI_5 = 13;

        public const int SOLLAREX_SignalExportTerminal_PFI_6 = 14;

        public const int SOLLAREX_SignalExportTerminal_PFI_7 = 15;

        public const int SOLLAREX_SignalExportTerminal_BUS_0 = 16;

        public const int SOLLAREX_SignalExportTerminal_BUS_1 = 17;

        public const int SOLLAREX_SignalExportTerminal_BUS_2 = 18;

        public const int SOLLAREX_SignalExportTerminal_BUS_3 = 19;

        public const int SOLLAREX_SignalExportTerminal_BUS_4 = 20;

        public const int SOLLAREX_SignalExportTerminal_BUS_5 = 21;

        public const int SOLLAREX_SignalExportTerminal_BUS_6 = 22;

        public const int SOLLAREX_SignalExportTerminal_BUS_7 = 23;

        public const int SOLLAREX_SignalExportTerminal_STAR = 7; //only applicable to PXIe device

        #endregion

        #region Sample Clock Source
        public const int SOLLAREX_InternalSampleClock = 0;

        public const int SOLLAREX_ExternalSampleClock = 1;
        #endregion 


        #region Analog trigger type

        public const int SOLLAREX_AnalogTriggerType_Hysteresis = 0;

        public const int SOLLAREX_AnalogTriggerType_Window = 1;

        #endregion


        #region Analog trigger condition

        /// <summary>
        /// Conditions 0 and 1 form the hysteresis pair and 2 and 3 the window pair; they go to the
        /// triggerCondition argument of the start, reference and advance analog calls.
        /// </summary>
        public const int SOLLAREX_AnalogTriggerCondition_RisingHysteresis = 0;

        public const int SOLLAREX_AnalogTriggerCondition_FallingHysteresis = 1;

        public const int SOLLAREX_AnalogTriggerCondition_EnteringWindow = 2;

        public const int SOLLAREX_AnalogTriggerCondition_LeavingWindow = 3;

        #endregion

        #region FPGA_CLK

        public const int SOLLAREX_FPGA_CLK_25M = 0;

        public const int SOLLAREX_FPGA_CLK_100M = 1;

        #endregion

        public const int SOLLAREX_ReadDataType_Resistance = 0;

        public const int SOLLAREX_ReadDataType_Temperature = 1;


        #region Core DLL function
        /// <summary>
        /// The runtime resolves this file when an imported function is first called, so a missing
        /// DLL shows up as DllNotFoundException on that call rather than at startup.
        /// </summary>
        public const string UDDASK_DLL_FILE_NAME = "JY6301Core.dll";

        #region open device

        /// <summary>
        /// JY6301Device keeps the returned handle only when the status is 0.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_Open(int slotNumber, out IntPtr hDevice);

        /// <summary>
        /// With no CharSet given, the name is marshaled as an ANSI, NUL-terminated string.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_OpenByName(string cardName, out IntPtr hDevice);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_GetDeviceID(IntPtr hDevice, out int deviceID);

        /// <summary>
        /// The native side writes up to length bytes into serialNumber, so the array must be at
        /// least that long; the default of 10 matches JY6301Device's buffer.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);

        /// <summary>
        /// JY6301Device zeroes its own copy of the handle after a successful close.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_Close(IntPtr hDevice);

        #endregion


        #region AI Base Config

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetTerminalType(IntPtr hDevice, int terminalType);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetRTDType(IntPtr hDevice, int type);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetReadDataType(IntPtr hDevice, int dataType);

        /// <summary>
        /// channelsCount sets how many entries are read from channelsIndex and maxResistanceRange;
        /// both arrays go across as bare pointers, so each needs at least that many elements, one
        /// range per listed channel.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_EnableChannel(IntPtr hDevice, uint channelsCount, uint[] channelsIndex, double[] maxResistanceRange);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetExternalSampleClockTerminal(IntPtr hDevice, int extSampleClkSrc);

        /// <summary>
        /// actualSampleRate returns the rate actually applied and powerLineRejEnabled whether
        /// rejection ended up on, so both can differ from what was requested.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetSampleRate(IntPtr hDevice, double sampleRate, int REJ60, int sampleClkSrc, out double actualSampleRate, out int powerLineRejEnabled);

        /// <summary>
        /// Takes no device handle, so it works only from the requested rate, the REJ60 flag,
        /// terminal type and the first chCount entries of chIndex.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_GetActualSampleRate(double sampleRate, int REJ60, int terminalType, uint[] chIndex, uint chCount, out double actualSampleRate, out int powerLineRejEnabled);


        /// <summary>
        /// Same inputs as GetActualSampleRate, but it reports the chosen filter type and actualFS
        /// instead of the rejection flag.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ParseSampleRate(double sampleRate, int REJ60, int terminalType, uint[] chIndex, uint chCount, out double actualSampleRate, out int actualFilterType, out int actualFS);


        /// <summary>
        /// The mode constants are int while this parameter is uint; non-negative int constants
        /// convert implicitly, so they pass without a cast.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetSampleMode(IntPtr hDevice, uint mode);

        /// <summary>
        /// JY6301Device.MaxSamplesToAcquireSingleChannel (128,000,000) fits in this uint.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetSamplesToAcquire(IntPtr hDevice, uint samplesToAcquire);

        #endregion


        #region AI Acquisition Operation

        /// <summary>
        /// Takes no settings of its own; channels, rate, mode and triggers come only from the
        /// earlier calls on the same handle.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_Start(IntPtr hDevice);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_Stop(IntPtr hDevice);

        /// <summary>
        /// The two ReadData overloads differ only in buffer type; in both, dataBuffer must hold at
        /// least dataLength values, and actualReadLength reports how many were written.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadData(IntPtr hDevice, [MarshalAs(UnmanagedType.LPArray)] double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);


        /// <summary>
        /// The caller owns the memory behind the pointer and has to keep it valid until the call
        /// returns.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Reads int raw values instead of ReadData's doubles, with the same length and count
        /// rules.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadRawData(IntPtr hDevice, [MarshalAs(UnmanagedType.LPArray)] int[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// The signature carries no buffer length, so the caller has to size dataBuffer to what the
        /// native side writes for channelID.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadSinglePoint(IntPtr hDevice, [MarshalAs(UnmanagedType.LPArray)] double[] dataBuffer, int channelID);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadSinglePoint(IntPtr hDevice, IntPtr dataBuffer, int channelID);

        /// <summary>
        /// Returns a single value through an out double, so no buffer sizing is involved.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadSinglePointOfSpecifiedChannel(IntPtr hDevice, int chID, out double readValue);

        #endregion


        #region AI Triggers

        /// <summary>
        /// The start, reference and advance stages each get the same three calls: a type setter
        /// taking a TriggerType code, a digital setter and an analog setter.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /// <summary>
        /// triggerSource takes a DigitalTriggerSource code and triggerEdge a Rising or Falling
        /// code.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// The per-stage analog calls take only a condition; thresholds are passed only through
        /// SOLLAREX_AI_SetAnalogTrigger.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetAnalogStartTrigger(IntPtr hDevice, int triggerCondition);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerType);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetAnalogReferenceTrigger(IntPtr hDevice, int triggerCondition);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetAdvanceTriggerType(IntPtr hDevice, int triggerType);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetDigitalAdvanceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetAnalogAdvanceTrigger(IntPtr hDevice, int triggerCondition);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetAnalogTrigger(IntPtr hDevice, uint triggerSource, int triggerType, double highThreshold, double lowThreshold);

        /// <summary>
        /// Both counts are uint, so a negative int cannot be passed without an explicit cast.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetReTriggerCount(IntPtr hDevice, uint reTriggerCount);
    
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SendSoftTrigger(IntPtr hDevice, int triggerSel);

        #endregion


        #region AI Buffer Status Check

        /// <summary>
        /// JY6301Device.AIBufferSize (536,870,912) fits in this uint.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_SetBufferSize(IntPtr hDevice, uint bufferSize);

        /// <summary>
        /// Out Boolean uses default bool marshaling, a 4-byte Win32 BOOL, so the native side writes
        /// a 32-bit value.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_CheckBufferStatus(IntPtr hDevice, out ulong availableSamplesCount, out Boolean overflow);

        /// <summary>
        /// Same as CheckBufferStatus plus a transferedSamples count.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_CheckBufferStatusEx(IntPtr hDevice, out ulong availableSamplesCount, out ulong transferedSamples,out Boolean overflow);

        /// <summary>
        /// done is reported separately from the status code.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_WaitUntilDone(IntPtr hDevice, int timeout, out Boolean done);

        /// <summary>
        /// Reports three int flags in one call.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_Diagnose(IntPtr hDevice, out int syncFailed, out int convertOverflow, out int sampleOverflow);
        #endregion

        #region AI Calibration

        /// <summary>
        /// 获取校准系数
        /// </summary>
        /// <param name="gain">增益系数数组，长度为hDevice指向的设备所包含的通道数量</param>
        /// <param name="offset">偏移系数数组，长度为hDevice指向的设备所包含的通道数量</param>
        /// <returns></returns>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_PerformSelfCalibration(IntPtr hDevice, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = (int)JY6301Device.ChannelCount_Max)] int[] gain, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = (int)JY6301Device.ChannelCount_Max)] int[] offset, [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = (int)JY6301Device.ChannelCount_Max)] double[] excitationCurrentMismatch);

        /// <summary>
        /// 获取默认校准系数
        /// </summary>
        /// <param name="gain">增益系数数组，长度为hDevice指向的设备所包含的通道数量</param>
        /// <param name="offset">偏移系数数组，长度为hDevice指向的设备所包含的通道数量</param>
        /// <returns></returns>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_GetDefaultCalibrationCoefficient(IntPtr hDevice, [Out, MarshalAs(UnmanagedType.LPArray)]double[] refResistance, [Out, MarshalAs(UnmanagedType.LPArray)] int[] gain, [Out, MarshalAs(UnmanagedType.LPArray)] int[] offset, [Out, MarshalAs(UnmanagedType.LPArray)] double[] excitationCurrentMismatch);

        /// <summary>
        /// Arrays marked [In] are only sent to the native side. Unlike PerformSelfCalibration,
        /// which fixes SizeConst at ChannelCount_Max (32), no length is declared here, so the
        /// caller decides the sizes.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_WriteCalibrationCoefficientToEEPROM(IntPtr hDevice, [In, MarshalAs(UnmanagedType.LPArray)] double[] refResistance, [In, MarshalAs(UnmanagedType.LPArray)] int[] gain, [In, MarshalAs(UnmanagedType.LPArray)] int[] offset, [In, MarshalAs(UnmanagedType.LPArray)] double[] excitationCurrentMismatch);

        /// <summary>
        /// Takes the same four array types as the write call, so the arrays filled here can be
        /// passed straight to WriteCalibrationCoefficientToEEPROM.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_AI_ReadCalibrationCoefficientFromEEPROM(IntPtr hDevice,[Out,MarshalAs(UnmanagedType.LPArray)]double[] refResistance, [Out, MarshalAs(UnmanagedType.LPArray)] int[] gain, [Out, MarshalAs(UnmanagedType.LPArray)] int[] offset, [Out, MarshalAs(UnmanagedType.LPArray)] double[] excitationCurrentMismatch);

        #endregion

        #region Signal Routing

        /// <summary>
        /// destination comes before source; disconnecting needs only the destination.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_SignalRouting(IntPtr hDevice, int destination, int source);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SOLLAREX_DisconnectSignalRouting(IntPtr hDevice, int destination);
        #endregion
        #endregion

    }
}
