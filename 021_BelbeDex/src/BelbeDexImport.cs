/*
 * Binds the native JY9702Core library through P/Invoke and supplies the integer codes its calls
 * take, all as static members of one class that holds no state of its own. A device is found with
 * JY9702Core_GetDeviceList or opened with JY9702Core_Open or JY9702Core_Open_WithAliasName, which
 * return a cardId through an out parameter. Every other device call then takes that cardId as its
 * first argument. Each JY9702Core entry point uses StdCall and returns an int. The two nested
 * structs fix the byte layout used when device records are marshalled between managed and native
 * memory.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace BelbeDex
{
    /// <summary>
    /// Imports functions and constants from 
    /// JY9702Core.dll
    /// </summary>
    internal class BelbeDexImport
    {
        /********** BelbeDex Constants *********/
        
        public const int PFI_0_OUT_0 = 8;
        public const int PFI_0_OUT_1 = 9;
        public const int PFI_0_OUT_2 = 10;
        public const int PFI_0_OUT_3 = 11;
        public const int PFI_0_OUT_4 = 12;
        public const int PFI_0_OUT_5 = 13;
        public const int PFI_0_OUT_6 = 14;
        public const int PFI_0_OUT_7 = 15;
        public const int PFI_PXI_Trig_OUT_0 = 16;
        public const int PFI_PXI_Trig_OUT_1 = 17;
        public const int PFI_PXI_Trig_OUT_2 = 18;
        public const int PFI_PXI_Trig_OUT_3 = 19;
        public const int PFI_PXI_Trig_OUT_4 = 20;
        public const int PFI_PXI_Trig_OUT_5 = 21;
        public const int PFI_PXI_Trig_OUT_6 = 22;
        public const int PFI_PXI_Trig_OUT_7 = 23;
        /// <summary>
        /// Values 1 to 7 sit below the pin blocks, and 24 to 26 follow further down, so the OUT
        /// identifiers in this first set, pins included, all differ and cover 1 to 26 with no gaps.
        /// </summary>
        public const int ClkManager_0_divider_0_OUT = 3;
        public const int ClkManager_0_master_trigger_OUT = 4;
        public const int Tx_Engine_0_generation_done_OUT = 5;
        public const int Tx_Engine_0_ready_for_start_trigger_OUT = 2;
        public const int Tx_Engine_0_running_OUT = 6;
        public const int Tx_Engine_0_start_trigger_out_OUT = 1;
        public const int AXIS_Clk_OUT = 7;
        /// <summary>
        /// The input pin identifiers reuse exactly the numbers of the matching outputs, so
        /// PFI_0_IN_3 and PFI_0_OUT_3 are both 11 and the integer alone does not tell the two
        /// apart.
        /// </summary>
        public const int PFI_0_IN_0 = 8;
        public const int PFI_0_IN_1 = 9;
        public const int PFI_0_IN_2 = 10;
        public const int PFI_0_IN_3 = 11;
        public const int PFI_0_IN_4 = 12;
        public const int PFI_0_IN_5 = 13;
        public const int PFI_0_IN_6 = 14;
        public const int PFI_0_IN_7 = 15;
        public const int PFI_PXI_Trig_IN_0 = 16;
        public const int PFI_PXI_Trig_IN_1 = 17;
        public const int PFI_PXI_Trig_IN_2 = 18;
        public const int PFI_PXI_Trig_IN_3 = 19;
        public const int PFI_PXI_Trig_IN_4 = 20;
        public const int PFI_PXI_Trig_IN_5 = 21;
        public const int PFI_PXI_Trig_IN_6 = 22;
        public const int PFI_PXI_Trig_IN_7 = 23;
        /// <summary>
        /// Inputs below 8 overlap the outputs too: Tx_Engine_0_start_trigger_in_IN and
        /// Tx_Engine_0_start_trigger_out_OUT are both 1, and Routing_Matrix_0_p_0_2_out_IN shares 2
        /// with Tx_Engine_0_ready_for_start_trigger_OUT.
        /// </summary>
        public const int ClkManager_0_trigger_in_IN = 0;
        public const int Standard_Waveform_0_sync_ch0_OUT = 24;
        public const int Standard_Waveform_0_sync_ch1_OUT = 25;
        public const int Tx_Engine_0_start_trigger_in_IN = 1;
        public const int Routing_Matrix_0_p_0_2_out_IN = 2;
        public const int PFI_Trigger_ui_0_0_di_OUT = 26;
        /// <summary>
        /// TriggerIn opens a second, shorter-named set whose values copy the first. TriggerIn
        /// equals PFI_Trigger_ui_0_0_di_OUT at 26, and PFI_In_n, PXI_Trig_In_n, PFI_Out_n and
        /// PXI_Trig_Outn repeat 8 + n and 16 + n.
        /// </summary>
        public const int TriggerIn = 26;
        public const int PFI_In_0 = 8;
        public const int PFI_In_1 = 9;
        public const int PFI_In_2 = 10;
        public const int PFI_In_3 = 11;
        public const int PFI_In_4 = 12;
        public const int PFI_In_5 = 13;
        public const int PFI_In_6 = 14;
        public const int PFI_In_7 = 15;
        public const int PXI_Trig_In_0 = 16;
        public const int PXI_Trig_In_1 = 17;
        public const int PXI_Trig_In_2 = 18;
        public const int PXI_Trig_In_3 = 19;
        public const int PXI_Trig_In_4 = 20;
        public const int PXI_Trig_In_5 = 21;
        public const int PXI_Trig_In_6 = 22;
        public const int PXI_Trig_In_7 = 23;
        /// <summary>
        /// These aliases match the engine outputs by value: AOStartTrigger 1,
        /// AOReadyForStartTrigger 2, AOGenerationDone 5, AORunning 6 and AOSampleClk 7 equal the
        /// Tx_Engine_0 and AXIS_Clk_OUT constants, so either name sends the same number.
        /// </summary>
        public const int AOReadyForStartTrigger = 2;
        public const int AOStartTrigger = 1;
        public const int AOGenerationDone = 5;
        public const int AORunning = 6;
        public const int AOSampleClk = 7;
        public const int Standard_Waveform_sync_ch0 = 24;
        public const int Standard_Waveform_sync_ch1 = 25;
        /// <summary>
        /// TriggerOut is 3, the same value as ClkManager_0_divider_0_OUT.
        /// </summary>
        public const int TriggerOut = 3;
        public const int PFI_Out_0 = 8;
        public const int PFI_Out_1 = 9;
        public const int PFI_Out_2 = 10;
        public const int PFI_Out_3 = 11;
        public const int PFI_Out_4 = 12;
        public const int PFI_Out_5 = 13;
        public const int PFI_Out_6 = 14;
        public const int PFI_Out_7 = 15;
        public const int PXI_Trig_Out0 = 16;
        public const int PXI_Trig_Out1 = 17;
        public const int PXI_Trig_Out2 = 18;
        public const int PXI_Trig_Out3 = 19;
        public const int PXI_Trig_Out4 = 20;
        public const int PXI_Trig_Out5 = 21;
        public const int PXI_Trig_Out6 = 22;
        public const int PXI_Trig_Out7 = 23;
        /// <summary>
        /// From here on, the constants are plain ints whose values overlap across unrelated groups.
        /// 0 is Finite, None, AWGDataSourceDDS, Sine, ImmediateTrigger, ClockSource_Local_VCO_10M
        /// and PllWorkMode_Dual_Loop_With_Nested_Zero_Delay at once, so the compiler cannot catch a
        /// constant passed to the wrong parameter.
        /// </summary>
        public const int Finite = 0;
        public const int ContinuousWrapping = 1;
        public const int Stream = 2;
        public const int DDS = 3;
        /// <summary>
        /// None and SampleClk form their own pair at 0 and 1, apart from the mode values above even
        /// though they share those numbers.
        /// </summary>
        public const int None = 0;
        public const int SampleClk = 1;
        /// <summary>
        /// The data-source pair numbers differently from the mode list: AWGDataSourceDDS is 0 while
        /// the mode DDS is 3, so the two DDS names cannot stand in for each other.
        /// </summary>
        public const int AWGDataSourceDDS = 0;
        public const int AWGDataSourceSoftware = 1;
        /// <summary>
        /// Output range codes are neither contiguous nor ordered by anything visible here (1, 5, 6
        /// and 10), so a range must be passed as one of these constants and cannot be derived from
        /// a list index.
        /// </summary>
        public const int AWGOutputRange_Disable = 1;
        public const int AWGOutputRange_1vpp = 5;
        public const int AWGOutputRange_2p5vpp = 6;
        public const int AWGOutputRange_10vpp = 10;
        /// <summary>
        /// Waveform codes 0 to 2 are contiguous, so an index into a three-item list ordered Sine,
        /// Square, Triangle maps straight onto them.
        /// </summary>
        public const int Sine = 0;
        public const int Square = 1;
        public const int Triangle = 2;
        public const int ImmediateTrigger = 0;
        public const int SoftTrigger = 1;
        public const int DigitalTrigger = 2;
        /// <summary>
        /// Clock source codes run 0 to 3 and PLL work modes 0 to 2 with no gaps.
        /// JY9702Core_ConfigDeviceClock takes both as untyped ints, so an out-of-range value is not
        /// stopped on the managed side.
        /// </summary>
        public const int ClockSource_Local_VCO_10M = 0;
        public const int ClockSource_PXIe_Clk100 = 1;
        public const int ClockSource_External_Clk = 2;
        public const int ClockSource_Clk_from_FPGA = 3;
        public const int PllWorkMode_Dual_Loop_With_Nested_Zero_Delay = 0;
        public const int PllWorkMode_Dual_Loop = 1;
        public const int PllWorkMode_PLL2_Single_Loop = 2;
        /// <summary>
        /// Each trigger condition is a single distinct bit (2, 4, 8, 16), and bit 0 is unused,
        /// unlike the 0-based lists above. Nothing in this class settles whether the bits may be
        /// combined.
        /// </summary>
        public const int Rising_Edge_Trigger = 2;
        public const int Falling_Edge_Trigger = 4;
        public const int High_Level_Trigger = 8;
        public const int Low_Level_Trigger = 16;


        /// <summary>
        /// This is a const because DllImport arguments must be compile-time constants. The library
        /// is loaded by this name on the first call into any of its imports, so a missing DLL shows
        /// up as DllNotFoundException at that call rather than when the class is first touched.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY9702Core.dll";

        /// <summary>
        /// RtlMoveMemory copies count bytes from src to dest and tolerates overlapping ranges.
        /// count is in bytes, not elements, and both pointers must stay valid for the whole copy;
        /// importing from kernel32.dll ties this helper to Windows.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

        /// <summary>
        /// deviceInfos is a raw pointer, so the marshaller converts nothing. The caller owns the
        /// unmanaged buffer and must read records out of it itself, and deviceInfoLength is passed
        /// through as given with no check against the buffer's real size.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_GetDeviceList", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_GetDeviceList(IntPtr deviceInfos, int deviceInfoLength);

        /// <summary>
        /// cardId is filled through a pointer to the caller's int, and that value is the handle the
        /// other imports take as their first argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_Open", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_Open(int slotNumber, out int cardId);

        /// <summary>
        /// With no CharSet given, the alias string is marshalled as a null-terminated ANSI copy, so
        /// characters outside the system code page do not reach the native side intact.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_Open_WithAliasName", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_Open_WithAliasName(string aliasName, out int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_Close", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_Close(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_GetTemperature", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_GetTemperature(int cardId, out double fpgaTemp);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_ConfigDeviceClock", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_ConfigDeviceClock(int cardId, int clockSource, double refClkFreq, int workMode, int sampelClock);

        /// <summary>
        /// The out string arrives as a native character pointer that the marshaller copies into a
        /// new managed string after the call. errorCode comes back separately from the int return
        /// value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_GetLastError", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_GetLastError(int cardId, out string message, out int errorCode);

        /// <summary>
        /// source and destination are untyped ints. Because of the overlaps among the routing
        /// constants above, a number such as 11 names both PFI_0_IN_3 and PFI_0_OUT_3, so only the
        /// argument position separates them here.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_ExportSignal", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_ExportSignal(int cardId, int source, int destination);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_CommitRoutingMatrix", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_CommitRoutingMatrix(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_ResetGPIO", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_ResetGPIO(int cardID);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_Init", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_Init(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SendSoftwareTrigger", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SendSoftwareTrigger(int cardId);

        /// <summary>
        /// channelMask is a plain int, and no constants for it are declared in this class, so its
        /// values come entirely from the caller.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetEnabledChannels", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetEnabledChannels(int cardId, int channelMask);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetGenerationMode", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetGenerationMode(int cardId, int generationMode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_Commit", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_Commit(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetOutputRange", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetOutputRange(int cardId, int ch0Range, int ch1Range);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_Start", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_Start(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_Stop", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_Stop(int cardId);

        /// <summary>
        /// Each out bool uses the default 4-byte Win32 BOOL marshalling and reads as true for any
        /// nonzero value written. samplesGenerated is a 64-bit unsigned count and
        /// availableBufferLength a 32-bit one.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_GetGenerationStatus", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_GetGenerationStatus(int cardId, out bool complete, out ulong samplesGenerated, out uint availableBufferLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetDigitalGain", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetDigitalGain(int cardId, int channelMask, double digitalgain);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetTriggerType", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetTriggerType(int cardId, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetDigitalTrigger", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetDigitalTrigger(int cardId, int digitalTriggerType, int digitalTriggerSource);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetSampleRate", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetSampleRate(int cardId, double sampleRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_GetSampleRate", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_GetSampleRate(int cardId, out double sampleRate);

        /// <summary>
        /// dataBuffer is passed through untouched, so the caller must keep the memory it points at
        /// allocated or pinned until the call returns. actualSamples comes back as a separate
        /// unsigned count that callers can compare with samplesToWrite.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_WriteDataBinary16", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_WriteDataBinary16(int cardId, IntPtr dataBuffer, uint samplesToWrite, out uint actualSamples, int timeout);

        /// <summary>
        /// This follows the same pattern as JY9702Core_AWG_WriteDataBinary16: an unmanaged pointer
        /// whose lifetime the caller owns, an unsigned sample count, an out count and an int
        /// timeout.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_WriteDbl64", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_WriteDbl64(int cardId, IntPtr dataBuffer, uint samplesToWrite, out uint actualSamples, int timeout);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetBufferLength", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetBufferLength(int cardId, uint length);

        /// <summary>
        /// The buffer length above is uint, but samplesToWrite here is a signed int. A count above
        /// int.MaxValue therefore cannot be expressed through this call, even though the write
        /// calls accept uint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetSamplesToWrite", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetSamplesToWrite(int cardId, int samplesToWrite);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetDataSource", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetDataSource(int cardId, int channelMask, int dataSource);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetBITFrequency", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetBITFrequency(int cardId, double expectedFrequency);

        /// <summary>
        /// All nine arguments go by value. channelId is a single index, unlike the channelMask
        /// taken by JY9702Core_AWG_SetDataSource and JY9702Core_AWG_SetDigitalGain.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_ConfigDDS", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_ConfigDDS(int cardId, int channelId, int waveType, double frequency, double amplitude, double offset, double dutyCycle, double phaseOffset, double phaseCompare);

        /// <summary>
        /// By the default rules, each bool is marshalled as a 4-byte BOOL, 1 for true and 0 for
        /// false.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetEnableInverseSinc", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetEnableInverseSinc(int cardId, bool enableInverseSinc, bool enableOverflowProtection);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetEnableInterpolator", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetEnableInterpolator(int cardId, bool enableInterpolation);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetChannelDelay", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetChannelDelay(int cardId, double ch0Delay, double ch1Delay);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_GetChannelDelay", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_GetChannelDelay(int cardId, out double ch0Delay, out double ch1Delay);

        /// <summary>
        /// enabled is an int rather than a bool, and no constants for it are declared in this
        /// class, so the caller chooses the integer.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetBasebandModeEnabled", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetBasebandModeEnabled(int cardId, int enabled);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetCenterFrequency", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetCenterFrequency(int cardId, int channelMask, double frequency);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_ConfigMultiBoardSync", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_ConfigMultiBoardSync(int cardId, int syncMode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetSyncClkMode", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetSyncClkMode(int cardId, int syncMode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_SetSlaveSamplaClkSyncTrigger", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_SetSlaveSamplaClkSyncTrigger(int cardId, int syncTriggerSource);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_ConfigPll", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_ConfigPll(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_CheckPllStatus", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_CheckPllStatus(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_HardwareSyncClkOutPre", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_HardwareSyncClkOutPre(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_HardwareSyncClkOutPost", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_HardwareSyncClkOutPost(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_AWG_ClkSyncSendSoftwareTrigger", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_AWG_ClkSyncSendSoftwareTrigger(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702Core_DisableCalibration", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702Core_DisableCalibration(int cardId, bool disable);

        /// <summary>
        /// byte[] is blittable, so the marshaller pins the array and passes a pointer to its first
        /// element. lineCount is the only length the native side receives, so it must not exceed
        /// lines.Length.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DI_AddLines", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DI_AddLines(int cardId, byte[] lines, int lineCount);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DI_Start", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DI_Start(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DI_Stop", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DI_Stop(int cardId);

        /// <summary>
        /// Two overloads bind the same export, JY9702_DI_ReadSinglePoint. This one passes a pinned
        /// byte array plus a line index, and because the array is pinned rather than copied, values
        /// written by the native side land directly in readValues.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DI_ReadSinglePoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DI_ReadSinglePoint(int cardId, byte[] readValues, int lineID);

        /// <summary>
        /// This overload passes only a pointer to one byte through out, with no line index. C#
        /// chooses between the two overloads by the argument list at the call site.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DI_ReadSinglePoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DI_ReadSinglePoint(int cardId, out byte readValue);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DO_AddLines", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DO_AddLines(int cardId, byte[] lines, int lineCount);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DO_Start", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DO_Start(int cardId);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DO_Stop", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DO_Stop(int cardId);

        /// <summary>
        /// The writer pair mirrors the reader pair: either an array plus a line index or a single
        /// byte by value, and both reach the one export JY9702_DO_WriteSinglePoint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DO_WriteSinglePoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DO_WriteSinglePoint(int cardId, byte[] readValues, int lineID);

        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "JY9702_DO_WriteSinglePoint", CallingConvention = CallingConvention.StdCall)]
        public static extern int JY9702_DO_WriteSinglePoint(int cardId, byte readValue);

        /// <summary>
        /// With no StructLayout attribute, C# lays this out sequentially with ANSI strings.
        /// aliasName takes 64 bytes, the int sits at offset 64, then 33 + 65 + 6 × 16 bytes of text
        /// end at byte 262, padded to 264 for the int's 4-byte alignment. Marshal.SizeOf gives 264,
        /// and the field order must not change.
        /// </summary>
        public struct JY9702DeviceInfo
        {
            /// <summary>
            /// ByValTStr stores the text inline in a fixed character array whose SizeConst counts
            /// the terminating null, so at most 63 characters fit here and longer text is cut off.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string aliasName;

            /// <summary>
            /// 64 is a multiple of 4, so slotNumber needs no padding before it.
            /// </summary>
            public int slotNumber;
            
            /// <summary>
            /// The sizes 33 and 65 leave the following fields at offsets 101 and 166. No padding is
            /// inserted there because those fields are single-byte characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string serialNumber;
            
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string model;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string PlatformType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string HardwareVer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string FirmwareVer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string FrameworkVer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string DriverSetVer;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string ProductionDate;
        }


        /// <summary>
        /// This struct is also laid out sequentially. Three Int16 fields take 6 bytes and 10 + 8
        /// bytes of text follow, putting HWRev at offset 24. One pad byte puts ProductionDate at
        /// 26, then 5 reserved bytes end at 33, rounded up to 34 for 2-byte alignment.
        /// </summary>
        internal struct JY9702DeviceInfox
        {
            public Int16 StartSentinel;
            public Int16 EEPROMSize;
            public Int16 CalibrationAddr;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string SerialNumber;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string Model;
            
            public byte HWRev;

            /// <summary>
            /// ProductionDate is a 16-bit integer here but a 16-character string in
            /// JY9702DeviceInfo, so the two records cannot be converted field for field.
            /// </summary>
            public Int16 ProductionDate;

            /// <summary>
            /// ByValArray keeps exactly 5 bytes inline in the record instead of a pointer to a
            /// separate array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 5)]
            public byte[] Reserved;
        }
    }
}
