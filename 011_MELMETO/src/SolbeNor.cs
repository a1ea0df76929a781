/*
 * Defines a table of integer status codes for device operations, split by area: general device,
 * AI, AO, DI, DO, CIO, PFI and several engine-level blocks. It also turns a code back into text by
 * reflection. Every code is a public static readonly int of SolbeNor derived from a per-area base
 * value, and each carries a DescriptionAttribute string. GetErrorCodeName and GetErrorCodeMessage
 * both pass the integer to GetFieldInfoByErrorCode, which walks the public static fields and
 * returns the first whose value equals the code. The name comes from the field itself and the
 * message from its attribute. An unknown code gives an empty string from both methods, and a new
 * field added here becomes resolvable with no other change.
 */
namespace MELMETO
{
    /// <summary>
    /// Holds no instance state; every member is static, so the class only groups the code table and
    /// is the type whose fields the lookup reflects over. Fields must stay public and static, or
    /// the Public and Static binding flags will not see them and their codes will resolve to empty
    /// strings. Any public static field added here, of any type, is visited by the scan, but only
    /// int-valued ones can match.
    /// </summary>
    public class SolbeNor
    {
        /// <summary>
        /// The only non-negative code; every other value in the table is below zero, so zero can be
        /// read as success and any negative value as a failure. A lookup of 0 returns the name
        /// "Sucess" and the message "Sucess", spelled as the field and its description are.
        /// </summary>
        [System.ComponentModel.Description("Sucess")]
        public static readonly int Sucess = 0;
        /// <summary>
        /// Base of the general device block. The base is itself a public static field, so a lookup
        /// of -10000 resolves to "ErrorCodeOffset" rather than to an empty string. Codes of this
        /// block are ErrorCodeOffset minus 1 through minus 29, that is -10001 to -10029.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset")]
        public static readonly int ErrorCodeOffset = -10000;
        /// <summary>
        /// Static readonly initializers run in declaration order, so each derived code reads
        /// ErrorCodeOffset after it has been set: -10000 - 1 = -10001. If the offset were moved
        /// below a field that uses it, that field would read the default 0 and become -1. Because
        /// these are readonly fields rather than const, none of them can appear as a case label in
        /// a switch; comparisons have to use equality tests.
        /// </summary>
        [System.ComponentModel.Description("Error_OpenDeviceFailed")]
        public static readonly int Error_OpenDeviceFailed = (int)(ErrorCodeOffset - 1);
        /// <summary>
        /// Description strings in this block repeat their field names exactly, so for codes -10001
        /// to -10029 GetErrorCodeMessage and GetErrorCodeName return the same text. A lookup of
        /// -10002, for example, yields "Error_CloseDeviceFailed" from both.
        /// </summary>
        [System.ComponentModel.Description("Error_CloseDeviceFailed")]
        public static readonly int Error_CloseDeviceFailed =(int)( ErrorCodeOffset - 2);
        [System.ComponentModel.Description("Error_ResetDeviceFailed")]
        public static readonly int Error_ResetDeviceFailed = (int)( ErrorCodeOffset - 3);
        [System.ComponentModel.Description("Error_InitalDeviceFailed")]
        public static readonly int Error_InitalDeviceFailed = (int)(ErrorCodeOffset - 4);
        [System.ComponentModel.Description("Error_ActiveDeviceFailed")]
        public static readonly int Error_ActiveDeviceFailed = (int)(ErrorCodeOffset - 5);
        [System.ComponentModel.Description("Error_DeviceSlotNumberInvalid")]
        public static readonly int Error_DeviceSlotNumberInvalid = (int)(ErrorCodeOffset - 6);
        [System.ComponentModel.Description("Error_DeviceNumberInvalid")]
        public static readonly int Error_DeviceNumberInvalid = (int)(ErrorCodeOffset - 7);
        [System.ComponentModel.Description("Error_DeviceNameInvalid")]
        public static readonly int Error_DeviceNameInvalid = (int)(ErrorCodeOffset - 8);
        [System.ComponentModel.Description("Error_DeviceHandleInvalid")]
        public static readonly int Error_DeviceHandleInvalid = (int)(ErrorCodeOffset - 9);
        [System.ComponentModel.Description("Error_InitalEEPROMFailed")]
        public static readonly int Error_InitalEEPROMFailed = (int)(ErrorCodeOffset - 10);
        [System.ComponentModel.Description("Error_ReadEEPROMFailed")]
        public static readonly int Error_ReadEEPROMFailed = (int)(ErrorCodeOffset - 11);
        [System.ComponentModel.Description("Error_WriteEEPROMFailed")]
        public static readonly int Error_WriteEEPROMFailed = (int)(ErrorCodeOffset - 12);
        [System.ComponentModel.Description("Error_TimeBaseSourceInvalid")]
        public static readonly int Error_TimeBaseSourceInvalid = (int)(ErrorCodeOffset - 13);
        [System.ComponentModel.Description("Error_CLKMuxSelectFailed")]
        public static readonly int Error_CLKMuxSelectFailed = (int)(ErrorCodeOffset - 14);
        /// <summary>
        /// The PLL entries of this block run from -10015 to -10018 and are numerically unrelated to
        /// the PLL_DYNAMIC codes near -100000 further down, so a range test on one group does not
        /// cover the other.
        /// </summary>
        [System.ComponentModel.Description("Error_PLLSetFailed")]
        public static readonly int Error_PLLSetFailed = (int)(ErrorCodeOffset - 15);
        [System.ComponentModel.Description("Error_PLLLockFailed")]
        public static readonly int Error_PLLLockFailed = (int)(ErrorCodeOffset - 16);
        [System.ComponentModel.Description("Error_PLLCrashed")]
        public static readonly int Error_PLLCrashed = (int)(ErrorCodeOffset - 17);
        [System.ComponentModel.Description("Error_PLLOutputFreqOutOfRange")]
        public static readonly int Error_PLLOutputFreqOutOfRange = (int)(ErrorCodeOffset - 18);
        /// <summary>
        /// Get and Set attribute failures sit next to each other at -10019 and -10020; the device
        /// block has no unassigned value between -10001 and -10029.
        /// </summary>
        [System.ComponentModel.Description("Error_GetDeviceAttributeFailed")]
        public static readonly int Error_GetDeviceAttributeFailed = (int)(ErrorCodeOffset - 19);
        [System.ComponentModel.Description("Error_SetDeviceAttributeFailed")]
        public static readonly int Error_SetDeviceAttributeFailed = (int)(ErrorCodeOffset - 20);
        [System.ComponentModel.Description("Error_GetDeviceCalibrationDataFailed")]
        public static readonly int Error_GetDeviceCalibrationDataFailed = (int)(ErrorCodeOffset - 21);
        [System.ComponentModel.Description("Error_MallocMemoryFailed")]
        public static readonly int Error_MallocMemoryFailed = (int)(ErrorCodeOffset - 22);
        [System.ComponentModel.Description("Error_UnSupportOperation")]
        public static readonly int Error_UnSupportOperation = (int)(ErrorCodeOffset - 23);
        [System.ComponentModel.Description("Error_ReleaseDeviceResourceFailed")]
        public static readonly int Error_ReleaseDeviceResourceFailed = (int)(ErrorCodeOffset - 24);
        /// <summary>
        /// Error_ParamInvalid is -10000 - 25 = -10025. Each entry's subtrahend is written out
        /// explicitly rather than derived from its neighbour, so reordering declarations never
        /// changes a value. Inserting a new entry, however, means choosing an unused subtrahend by
        /// hand.
        /// </summary>
        [System.ComponentModel.Description("Error_ParamInvalid")]
        public static readonly int Error_ParamInvalid = (int)(ErrorCodeOffset - 25);
        [System.ComponentModel.Description("Error_DevicePropertyInvalid")]
        public static readonly int Error_DevicePropertyInvalid = (int)(ErrorCodeOffset - 26);
        [System.ComponentModel.Description("Error_DeviceCalibrationDataInvalid")]
        public static readonly int Error_DeviceCalibrationDataInvalid = (int)(ErrorCodeOffset - 27);
        [System.ComponentModel.Description("Error_DeviceCalibrationCRCVerifyFailed")]
        public static readonly int Error_DeviceCalibrationCRCVerifyFailed = (int)(ErrorCodeOffset - 28);
        /// <summary>
        /// Last entry of the device block, at -10029. A subtrahend of 100 or more would reach
        /// ErrorCodeOffset_AI or the codes below it. GetFieldInfoByErrorCode would then return
        /// whichever of the equal fields reflection lists first.
        /// </summary>
        [System.ComponentModel.Description("Error_Digitizer_DeviceCalibrationCoefficientFailed")]
        public static readonly int Error_Digitizer_DeviceCalibrationCoefficientFailed = (int)(ErrorCodeOffset - 29);

        /// <summary>
        /// Base of the AI block at -10100, one hundred below the device base. Main entries are
        /// ErrorCodeOffset_AI minus 1 through 42 (-10101 to -10142), and the Inter entries are
        /// minus 50 through 57 (-10150 to -10157).
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_AI")]
        public static readonly int ErrorCodeOffset_AI = -10100;
        /// <summary>
        /// In the main AI entries the Description text uses the Error_Digitizer_ prefix while the
        /// field is named Error_AI_. A lookup of -10101 therefore gives the name
        /// "Error_AI_ChannelNumberInvalid" but the message "Error_Digitizer_ChannelNumberInvalid".
        /// Code that shows or parses these strings cannot expect the two to match for -10101 to
        /// -10142.
        /// </summary>
        [System.ComponentModel.Description("Error_Digitizer_ChannelNumberInvalid")]
        public static readonly int Error_AI_ChannelNumberInvalid = (int)(ErrorCodeOffset_AI - 1);
        [System.ComponentModel.Description("Error_Digitizer_ChannelCountInvalid")]
        public static readonly int Error_AI_ChannelCountInvalid = (int)(ErrorCodeOffset_AI - 2);
        [System.ComponentModel.Description("Error_Digitizer_ChannelCountOverRang")]
        public static readonly int Error_AI_ChannelCountOverRang = (int)(ErrorCodeOffset_AI - 3);
        [System.ComponentModel.Description("Error_Digitizer_ChannelIndexOverRange")]
        public static readonly int Error_AI_ChannelIndexOverRange = (int)(ErrorCodeOffset_AI - 4);
        [System.ComponentModel.Description("Error_Digitizer_VoltageRangInvalid")]
        public static readonly int Error_AI_VoltageRangInvalid = (int)(ErrorCodeOffset_AI - 5);
        [System.ComponentModel.Description("Error_Digitizer_CurrentRangeInvalid")]
        public static readonly int Error_AI_CurrentRangeInvalid = (int)(ErrorCodeOffset_AI - 6);
        [System.ComponentModel.Description("Error_Digitizer_ResistanceRangeInvalid")]
        public static readonly int Error_AI_ResistanceRangeInvalid = (int)(ErrorCodeOffset_AI - 7);
        [System.ComponentModel.Description("Error_Digitizer_RTDTopologyTypeInvalid")]
        public static readonly int Error_AI_RTDTopologyTypeInvalid = (int)(ErrorCodeOffset_AI - 8);
        [System.ComponentModel.Description("Error_Digitizer_TerminalInvalid")]
        public static readonly int Error_AI_TerminalInvalid = (int)(ErrorCodeOffset_AI - 9);
        [System.ComponentModel.Description("Error_Digitizer_CoupingInvalid")]
        public static readonly int Error_AI_CoupingInvalid = (int)(ErrorCodeOffset_AI - 10);
        [System.ComponentModel.Description("Error_Digitizer_TimeBaseSourceInvalid")]
        public static readonly int Error_AI_TimeBaseSourceInvalid = (int)(ErrorCodeOffset_AI - 11);
        [System.ComponentModel.Description("Error_Digitizer_SampleClockSourceInvalid")]
        public static readonly int Error_AI_SampleClockSourceInvalid = (int)(ErrorCodeOffset_AI - 12);
        [System.ComponentModel.Description("Error_Digitizer_SampleRateInvalid")]
        public static readonly int Error_AI_SampleRateInvalid = (int)(ErrorCodeOffset_AI - 13);
        [System.ComponentModel.Description("Error_Digitizer_ConvertClockSourceInvalid")]
        public static readonly int Error_AI_ConvertClockSourceInvalid = (int)(ErrorCodeOffset_AI - 14);
        [System.ComponentModel.Description("Error_Digitizer_ConvertRateInvalid")]
        public static readonly int Error_AI_ConvertRateInvalid = (int)(ErrorCodeOffset_AI - 15);
        [System.ComponentModel.Description("Error_Digitizer_UnSupportSampleMode")]
        public static readonly int Error_AI_UnSupportSampleMode = (int)(ErrorCodeOffset_AI - 16);
        [System.ComponentModel.Description("Error_Digitizer_SamplesToAcquireInvalid")]
        public static readonly int Error_AI_SamplesToAcquireInvalid = (int)(ErrorCodeOffset_AI - 17);
        [System.ComponentModel.Description("Error_Digitizer_SamplesToAcquireOverRange")]
        public static readonly int Error_AI_SamplesToAcquireOverRange = (int)(ErrorCodeOffset_AI - 18);
        [System.ComponentModel.Description("Error_Digitizer_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_AI_SamplesToAcquireNotLessPreTriggerSamples = (int)(ErrorCodeOffset_AI - 19);
        [System.ComponentModel.Description("Error_Digitizer_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_AI_SampleModeAndTriggerModeNotMatch = (int)(ErrorCodeOffset_AI - 20);
        [System.ComponentModel.Description("Error_Digitizer_PreTriggerSamplesInvalid")]
        public static readonly int Error_AI_PreTriggerSamplesInvalid = (int)(ErrorCodeOffset_AI - 21);
        [System.ComponentModel.Description("Error_Digitizer_ReTriggerCountInvalid")]
        public static readonly int Error_AI_ReTriggerCountInvalid = (int)(ErrorCodeOffset_AI - 22);
        [System.ComponentModel.Description("Error_Digitizer_TriggerDelayInvalid")]
        public static readonly int Error_AI_TriggerDelayInvalid = (int)(ErrorCodeOffset_AI - 23);
        [System.ComponentModel.Description("Error_Digitizer_TriggerTypeInvalid")]
        public static readonly int Error_AI_TriggerTypeInvalid = (int)(ErrorCodeOffset_AI - 24);
        [System.ComponentModel.Description("Error_Digitizer_TriggerModeInvalid")]
        public static readonly int Error_AI_TriggerModeInvalid = (int)(ErrorCodeOffset_AI - 25);
        [System.ComponentModel.Description("Error_Digitizer_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AI_DigitalTriggerSourceInvalid = (int)(ErrorCodeOffset_AI - 26);
        [System.ComponentModel.Description("Error_Digitizer_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AI_AnalogTriggerSourceInvalid = (int)(ErrorCodeOffset_AI - 27);
        [System.ComponentModel.Description("Error_Digitizer_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AI_AnalogTriggerThresholdInvalid = (int)(ErrorCodeOffset_AI - 28);
        [System.ComponentModel.Description("Error_Digitizer_BufferSizeInvalid")]
        public static readonly int Error_AI_BufferSizeInvalid = (int)(ErrorCodeOffset_AI - 29);
        [System.ComponentModel.Description("Error_Digitizer_DiagnoseFailed")]
        public static readonly int Error_AI_DiagnoseFailed = (int)(ErrorCodeOffset_AI - 30);
        [System.ComponentModel.Description("Error_Digitizer_TLastNotAligned")]
        public static readonly int Error_AI_TLastNotAligned = (int)(ErrorCodeOffset_AI - 31);
        [System.ComponentModel.Description("Error_Digitizer_TriggerStateNotMatch")]
        public static readonly int Error_AI_TriggerStateNotMatch = (int)(ErrorCodeOffset_AI - 32);
        [System.ComponentModel.Description("Error_Digitizer_NotStart")]
        public static readonly int Error_AI_NotStart = (int)(ErrorCodeOffset_AI - 33);
        /// <summary>
        /// Two timeout codes exist in the AI block, -10134 for ReadDataTimeOut and -10138 for
        /// TimeOut. They are distinct values, so a test for one does not catch the other.
        /// </summary>
        [System.ComponentModel.Description("Error_Digitizer_ReadDataTimeOut")]
        public static readonly int Error_AI_ReadDataTimeOut = (int)(ErrorCodeOffset_AI - 34);
        [System.ComponentModel.Description("Error_Digitizer_BufferPointerIsNull")]
        public static readonly int Error_AI_BufferPointerIsNull = (int)(ErrorCodeOffset_AI - 35);
        [System.ComponentModel.Description("Error_Digitizer_DataAddressIsNull")]
        public static readonly int Error_AI_DataAddressIsNull = (int)(ErrorCodeOffset_AI - 36);
        /// <summary>
        /// Overflow codes differ per block: AI uses -10137, DI uses -10331, and the engine-level
        /// RX_ENGINE_FPGA_MEMORY_OVERFLOW is -1101. Each is a separate integer, and the table
        /// offers no shared value to test against.
        /// </summary>
        [System.ComponentModel.Description("Error_Digitizer_BufferOverflow")]
        public static readonly int Error_AI_BufferOverflow = (int)(ErrorCodeOffset_AI - 37);
        [System.ComponentModel.Description("Error_Digitizer_TimeOut")]
        public static readonly int Error_AI_TimeOut = (int)(ErrorCodeOffset_AI - 38);
        [System.ComponentModel.Description("Error_Digitizer_AnalogTriggerThresholdOverRange")]
        public static readonly int Error_AI_AnalogTriggerThresholdOverRange = (int)(ErrorCodeOffset_AI - 39);
        [System.ComponentModel.Description("Error_Digitizer_AnalogTriggerNoSupportStartTriggerMode")]
        public static readonly int Error_AI_AnalogTriggerNoSupportStartTriggerMode = (int)(ErrorCodeOffset_AI - 40);
        [System.ComponentModel.Description("Error_Digitizer_PreTriggerSamplesMustBeGreaterThanZero")]
        public static readonly int Error_AI_PreTriggerSamplesMustBeGreaterThanZero = (int)(ErrorCodeOffset_AI - 41);
        /// <summary>
        /// Here the field name and the description differ in wording, not only in prefix. A lookup
        /// of -10142 returns the name "Error_AI_SYNC_ADC_DATA_FAILED" but the message
        /// "Error_Digitizer_ExternalReferenceClockOrExternalSampleClockInvalid". Anything that logs
        /// both strings shows two different texts for the same code.
        /// </summary>
        [System.ComponentModel.Description("Error_Digitizer_ExternalReferenceClockOrExternalSampleClockInvalid")]
        public static readonly int Error_AI_SYNC_ADC_DATA_FAILED = (int)(ErrorCodeOffset_AI - 42);

        /// <summary>
        /// Inter entries start at a subtrahend of 50, so -10100 - 50 = -10150. Subtrahends 43 to 49
        /// are unassigned, which leaves room for further main entries without renumbering the Inter
        /// ones. From here on, descriptions match the field names again.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_Inter_ADCInitFailed")]
        public static readonly int Error_AI_Inter_ADCInitFailed = (int)(ErrorCodeOffset_AI - 50);
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetChannelFailed")]
        public static readonly int Error_AI_Inter_ADCSetChannelFailed = (int)(ErrorCodeOffset_AI - 51);
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetSampleRateFailed")]
        public static readonly int Error_AI_Inter_ADCSetSampleRateFailed = (int)(ErrorCodeOffset_AI - 52);
        [System.ComponentModel.Description("Error_AI_Inter_ADCEnableAdjustFailed")]
        public static readonly int Error_AI_Inter_ADCEnableAdjustFailed = (int)(ErrorCodeOffset_AI - 53);
        [System.ComponentModel.Description("Error_AI_Inter_ADCSetAdjustDataFailed")]
        public static readonly int Error_AI_Inter_ADCSetAdjustDataFailed = (int)(ErrorCodeOffset_AI - 54);
        [System.ComponentModel.Description("Error_AI_Inter_ADCStartFailed")]
        public static readonly int Error_AI_Inter_ADCStartFailed = (int)(ErrorCodeOffset_AI - 55);
        [System.ComponentModel.Description("Error_AI_Inter_ADCStoptFailed")]
        public static readonly int Error_AI_Inter_ADCStoptFailed = (int)(ErrorCodeOffset_AI - 56);
        /// <summary>
        /// Last AI code, at -10157; the whole block stays above -10200, the AO base.
        /// </summary>
        [System.ComponentModel.Description("Error_AI_Inter_RXInitFailed")]
        public static readonly int Error_AI_Inter_RXInitFailed = (int)(ErrorCodeOffset_AI - 57);





        /// <summary>
        /// Base of the AO block at -10200. Main codes run from -10201 to -10231 and Inter codes
        /// from -10250 to -10257, the same layout as the AI block. Here each Description equals its
        /// field name, unlike the AI main entries.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_AO")]
        public static readonly int ErrorCodeOffset_AO = -10200;
        [System.ComponentModel.Description("Error_AO_ChannelNumberInvalid")]
        public static readonly int Error_AO_ChannelNumberInvalid = (int)(ErrorCodeOffset_AO - 1);
        [System.ComponentModel.Description("Error_AO_ChannelCountInvalid")]
        public static readonly int Error_AO_ChannelCountInvalid = (int)(ErrorCodeOffset_AO - 2);
        [System.ComponentModel.Description("Error_AO_ChannelCountOverRang")]
        public static readonly int Error_AO_ChannelCountOverRang = (int)(ErrorCodeOffset_AO - 3);
        [System.ComponentModel.Description("Error_AO_ChannelIndexOverRange")]
        public static readonly int Error_AO_ChannelIndexOverRange = (int)(ErrorCodeOffset_AO - 4);
        [System.ComponentModel.Description("Error_AO_VoltageRangInvalid")]
        public static readonly int Error_AO_VoltageRangInvalid = (int)(ErrorCodeOffset_AO - 5);
        [System.ComponentModel.Description("Error_AO_CurrentRangeInvalid")]
        public static readonly int Error_AO_CurrentRangeInvalid = (int)(ErrorCodeOffset_AO - 6);
        [System.ComponentModel.Description("Error_AO_TerminalInvalid")]
        public static readonly int Error_AO_TerminalInvalid = (int)(ErrorCodeOffset_AO - 7);
        [System.ComponentModel.Description("Error_AO_CoupingInvalid")]
        public static readonly int Error_AO_CoupingInvalid = (int)(ErrorCodeOffset_AO - 8);
        [System.ComponentModel.Description("Error_AO_TimeBaseSourceInvalid")]
        public static readonly int Error_AO_TimeBaseSourceInvalid = (int)(ErrorCodeOffset_AO - 9);
        [System.ComponentModel.Description("Error_AO_SampleClockSourceInvalid")]
        public static readonly int Error_AO_SampleClockSourceInvalid = (int)(ErrorCodeOffset_AO - 10);
        /// <summary>
        /// Where AI has SampleRateInvalid, AO has UpdateRateInvalid, at -10211. Subtrahends are not
        /// aligned across blocks, so comparable conditions carry different offsets: the AI sample
        /// rate is -13 and the AO update rate is -11.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_UpdateRateInvalid")]
        public static readonly int Error_AO_UpdateRateInvalid = (int)(ErrorCodeOffset_AO - 11);
        [System.ComponentModel.Description("Error_AO_UnSupportSampleMode")]
        public static readonly int Error_AO_UnSupportSampleMode = (int)(ErrorCodeOffset_AO - 12);
        [System.ComponentModel.Description("Error_AO_SamplesToUpdateInvalid")]
        public static readonly int Error_AO_SamplesToUpdateInvalid = (int)(ErrorCodeOffset_AO - 13);
        [System.ComponentModel.Description("Error_AO_SamplesToUpdateOverRange")]
        public static readonly int Error_AO_SamplesToUpdateOverRange = (int)(ErrorCodeOffset_AO - 14);
        [System.ComponentModel.Description("Error_AO_ReTriggerCountInvalid")]
        public static readonly int Error_AO_ReTriggerCountInvalid = (int)(ErrorCodeOffset_AO - 15);
        [System.ComponentModel.Description("Error_AO_TriggerDelayInvalid")]
        public static readonly int Error_AO_TriggerDelayInvalid = (int)(ErrorCodeOffset_AO - 16);
        [System.ComponentModel.Description("Error_AO_TriggerTypeInvalid")]
        public static readonly int Error_AO_TriggerTypeInvalid = (int)(ErrorCodeOffset_AO - 17);
        [System.ComponentModel.Description("Error_AO_TriggerModeInvalid")]
        public static readonly int Error_AO_TriggerModeInvalid = (int)(ErrorCodeOffset_AO - 18);
        [System.ComponentModel.Description("Error_AO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AO_DigitalTriggerSourceInvalid = (int)(ErrorCodeOffset_AO - 19);
        [System.ComponentModel.Description("Error_AO_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AO_AnalogTriggerSourceInvalid = (int)(ErrorCodeOffset_AO - 20);
        [System.ComponentModel.Description("Error_AO_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AO_AnalogTriggerThresholdInvalid = (int)(ErrorCodeOffset_AO - 21);
        [System.ComponentModel.Description("Error_AO_BufferSizeInvalid")]
        public static readonly int Error_AO_BufferSizeInvalid = (int)(ErrorCodeOffset_AO - 22);
        [System.ComponentModel.Description("Error_AO_DiagnoseFailed")]
        public static readonly int Error_AO_DiagnoseFailed = (int)(ErrorCodeOffset_AO - 23);
        [System.ComponentModel.Description("Error_AO_TLastNotAligned")]
        public static readonly int Error_AO_TLastNotAligned = (int)(ErrorCodeOffset_AO - 24);
        [System.ComponentModel.Description("Error_AO_TriggerStateNotMatch")]
        public static readonly int Error_AO_TriggerStateNotMatch = (int)(ErrorCodeOffset_AO - 25);
        /// <summary>
        /// Each of AI, AO, DI and DO has its own NotStart code: -10133, -10226, -10327 and -10424.
        /// Each block numbers its own list independently.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_NotStart")]
        public static readonly int Error_AO_NotStart = (int)(ErrorCodeOffset_AO - 26);
        [System.ComponentModel.Description("Error_AO_WtiteDataTimeOut")]
        public static readonly int Error_AO_WtiteDataTimeOut = (int)(ErrorCodeOffset_AO - 27);
        [System.ComponentModel.Description("Error_AO_BufferPointerIsNull")]
        public static readonly int Error_AO_BufferPointerIsNull = (int)(ErrorCodeOffset_AO - 28);
        [System.ComponentModel.Description("Error_AO_DataAddressIsNull")]
        public static readonly int Error_AO_DataAddressIsNull = (int)(ErrorCodeOffset_AO - 29);
        [System.ComponentModel.Description("Error_AO_BufferUnderflow")]
        public static readonly int Error_AO_BufferUnderflow = (int)(ErrorCodeOffset_AO - 30);
        [System.ComponentModel.Description("Error_AO_TimeOut")]
        public static readonly int Error_AO_TimeOut = (int)(ErrorCodeOffset_AO - 31);
        /// <summary>
        /// Inter codes jump from subtrahend 31 to 50: -10200 - 50 = -10250. A new main AO entry has
        /// to take a subtrahend between 32 and 49 to avoid sharing a value with this sub-range.
        /// </summary>
        [System.ComponentModel.Description("Error_AO_Inter_DACInitFailed")]
        public static readonly int Error_AO_Inter_DACInitFailed = (int)(ErrorCodeOffset_AO - 50);
        [System.ComponentModel.Description("Error_AO_Inter_DACSetChannelFailed")]
        public static readonly int Error_AO_Inter_DACSetChannelFailed = (int)(ErrorCodeOffset_AO - 51);
        [System.ComponentModel.Description("Error_AO_Inter_DACSetSampleRateFailed")]
        public static readonly int Error_AO_Inter_DACSetSampleRateFailed = (int)(ErrorCodeOffset_AO - 52);
        [System.ComponentModel.Description("Error_AO_Inter_DACEnableAdjustFailed")]
        public static readonly int Error_AO_Inter_DACEnableAdjustFailed = (int)(ErrorCodeOffset_AO - 53);
        [System.ComponentModel.Description("Error_AO_Inter_DACSetAdjustDataFailed")]
        public static readonly int Error_AO_Inter_DACSetAdjustDataFailed = (int)(ErrorCodeOffset_AO - 54);
        [System.ComponentModel.Description("Error_AO_Inter_DACStartFailed")]
        public static readonly int Error_AO_Inter_DACStartFailed = (int)(ErrorCodeOffset_AO - 55);
        [System.ComponentModel.Description("Error_AO_Inter_DACStoptFailed")]
        public static readonly int Error_AO_Inter_DACStoptFailed = (int)(ErrorCodeOffset_AO - 56);
        [System.ComponentModel.Description("Error_AO_Inter_TXInitFailed")]
        public static readonly int Error_AO_Inter_TXInitFailed = (int)(ErrorCodeOffset_AO - 57);







        /// <summary>
        /// Base of the DI block at -10300. Main codes run from -10301 to -10332, and the single
        /// Inter code sits at -10350.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_DI")]
        public static readonly int ErrorCodeOffset_DI = -10300;
        /// <summary>
        /// DI and DO count Lines and Ports instead of Channels, so their first eight subtrahends
        /// cover line and port checks. For example, -10305 reads back as
        /// "Error_DI_PortNumberInvalid".
        /// </summary>
        [System.ComponentModel.Description("Error_DI_LineNumberInvalid")]
        public static readonly int Error_DI_LineNumberInvalid = (int)(ErrorCodeOffset_DI - 1);
        [System.ComponentModel.Description("Error_DI_LineCountInvalid")]
        public static readonly int Error_DI_LineCountInvalid = (int)(ErrorCodeOffset_DI - 2);
        [System.ComponentModel.Description("Error_DI_LineCountOverRang")]
        public static readonly int Error_DI_LineCountOverRang = (int)(ErrorCodeOffset_DI - 3);
        [System.ComponentModel.Description("Error_DI_LineIndexOverRange")]
        public static readonly int Error_DI_LineIndexOverRange = (int)(ErrorCodeOffset_DI - 4);
        [System.ComponentModel.Description("Error_DI_PortNumberInvalid")]
        public static readonly int Error_DI_PortNumberInvalid = (int)(ErrorCodeOffset_DI - 5);
        [System.ComponentModel.Description("Error_DI_PortCountInvalid")]
        public static readonly int Error_DI_PortCountInvalid = (int)(ErrorCodeOffset_DI - 6);
        [System.ComponentModel.Description("Error_DI_PortCountOverRang")]
        public static readonly int Error_DI_PortCountOverRang = (int)(ErrorCodeOffset_DI - 7);
        [System.ComponentModel.Description("Error_DI_PortIndexOverRange")]
        public static readonly int Error_DI_PortIndexOverRange = (int)(ErrorCodeOffset_DI - 8);
        [System.ComponentModel.Description("Error_DI_TimeBaseSourceInvalid")]
        public static readonly int Error_DI_TimeBaseSourceInvalid = (int)(ErrorCodeOffset_DI - 9);
        [System.ComponentModel.Description("Error_DI_SampleClockSourceInvalid")]
        public static readonly int Error_DI_SampleClockSourceInvalid = (int)(ErrorCodeOffset_DI - 10);
        [System.ComponentModel.Description("Error_DI_SampleRateInvalid")]
        public static readonly int Error_DI_SampleRateInvalid = (int)(ErrorCodeOffset_DI - 11);
        [System.ComponentModel.Description("Error_DI_UnSupportSampleMode")]
        public static readonly int Error_DI_UnSupportSampleMode = (int)(ErrorCodeOffset_DI - 12);
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireInvalid")]
        public static readonly int Error_DI_SamplesToAcquireInvalid = (int)(ErrorCodeOffset_DI - 13);
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireOverRange")]
        public static readonly int Error_DI_SamplesToAcquireOverRange = (int)(ErrorCodeOffset_DI - 14);
        [System.ComponentModel.Description("Error_DI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_DI_SamplesToAcquireNotLessPreTriggerSamples = (int)(ErrorCodeOffset_DI - 15);
        [System.ComponentModel.Description("Error_DI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_DI_SampleModeAndTriggerModeNotMatch = (int)(ErrorCodeOffset_DI - 16);
        [System.ComponentModel.Description("Error_DI_PreTriggerSamplesInvalid")]
        public static readonly int Error_DI_PreTriggerSamplesInvalid = (int)(ErrorCodeOffset_DI - 17);
        [System.ComponentModel.Description("Error_DI_ReTriggerCountInvalid")]
        public static readonly int Error_DI_ReTriggerCountInvalid = (int)(ErrorCodeOffset_DI - 18);
        [System.ComponentModel.Description("Error_DI_TriggerDelayInvalid")]
        public static readonly int Error_DI_TriggerDelayInvalid = (int)(ErrorCodeOffset_DI - 19);
        [System.ComponentModel.Description("Error_DI_TriggerTypeInvalid")]
        public static readonly int Error_DI_TriggerTypeInvalid = (int)(ErrorCodeOffset_DI - 20);
        [System.ComponentModel.Description("Error_DI_TriggerModeInvalid")]
        public static readonly int Error_DI_TriggerModeInvalid = (int)(ErrorCodeOffset_DI - 21);
        [System.ComponentModel.Description("Error_DI_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DI_DigitalTriggerSourceInvalid = (int)(ErrorCodeOffset_DI - 22);
        [System.ComponentModel.Description("Error_DI_BufferSizeInvalid")]
        public static readonly int Error_DI_BufferSizeInvalid = (int)(ErrorCodeOffset_DI - 23);
        [System.ComponentModel.Description("Error_DI_DiagnoseFailed")]
        public static readonly int Error_DI_DiagnoseFailed = (int)(ErrorCodeOffset_DI - 24);
        [System.ComponentModel.Description("Error_DI_TLastNotAligned")]
        public static readonly int Error_DI_TLastNotAligned = (int)(ErrorCodeOffset_DI - 25);
        [System.ComponentModel.Description("Error_DI_TriggerStateNotMatch")]
        public static readonly int Error_DI_TriggerStateNotMatch = (int)(ErrorCodeOffset_DI - 26);
        [System.ComponentModel.Description("Error_DI_NotStart")]
        public static readonly int Error_DI_NotStart = (int)(ErrorCodeOffset_DI - 27);
        [System.ComponentModel.Description("Error_DI_ReadDataTimeOut")]
        public static readonly int Error_DI_ReadDataTimeOut = (int)(ErrorCodeOffset_DI - 28);
        [System.ComponentModel.Description("Error_DI_BufferPointerIsNull")]
        public static readonly int Error_DI_BufferPointerIsNull = (int)(ErrorCodeOffset_DI - 29);
        [System.ComponentModel.Description("Error_DI_DataAddressIsNull")]
        public static readonly int Error_DI_DataAddressIsNull = (int)(ErrorCodeOffset_DI - 30);
        [System.ComponentModel.Description("Error_DI_BufferOverflow")]
        public static readonly int Error_DI_BufferOverflow = (int)(ErrorCodeOffset_DI - 31);
        [System.ComponentModel.Description("Error_DI_TimeOut")]
        public static readonly int Error_DI_TimeOut = (int)(ErrorCodeOffset_DI - 32);
        /// <summary>
        /// The only DI Inter entry: -10300 - 50 = -10350, following the same subtrahend-50
        /// convention as AI and AO.
        /// </summary>
        [System.ComponentModel.Description("Error_DI_Inter_RXInitFailed")]
        public static readonly int Error_DI_Inter_RXInitFailed = (int)(ErrorCodeOffset_DI - 50);




        /// <summary>
        /// Base of the DO block at -10400, with main codes -10401 to -10429 and one Inter code at
        /// -10450.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_DO")]
        public static readonly int ErrorCodeOffset_DO = -10400;
        [System.ComponentModel.Description("Error_DO_LineNumberInvalid")]
        public static readonly int Error_DO_LineNumberInvalid = (int)(ErrorCodeOffset_DO - 1);
        [System.ComponentModel.Description("Error_DO_LineCountInvalid")]
        public static readonly int Error_DO_LineCountInvalid = (int)(ErrorCodeOffset_DO - 2);
        [System.ComponentModel.Description("Error_DO_LineCountOverRang")]
        public static readonly int Error_DO_LineCountOverRang = (int)(ErrorCodeOffset_DO - 3);
        [System.ComponentModel.Description("Error_DO_LineIndexOverRange")]
        public static readonly int Error_DO_LineIndexOverRange = (int)(ErrorCodeOffset_DO - 4);
        [System.ComponentModel.Description("Error_DO_PortNumberInvalid")]
        public static readonly int Error_DO_PortNumberInvalid = (int)(ErrorCodeOffset_DO - 5);
        [System.ComponentModel.Description("Error_DO_PortCountInvalid")]
        public static readonly int Error_DO_PortCountInvalid = (int)(ErrorCodeOffset_DO - 6);
        [System.ComponentModel.Description("Error_DO_PortCountOverRang")]
        public static readonly int Error_DO_PortCountOverRang = (int)(ErrorCodeOffset_DO - 7);
        [System.ComponentModel.Description("Error_DO_PortIndexOverRange")]
        public static readonly int Error_DO_PortIndexOverRange = (int)(ErrorCodeOffset_DO - 8);
        [System.ComponentModel.Description("Error_DO_TimeBaseSourceInvalid")]
        public static readonly int Error_DO_TimeBaseSourceInvalid = (int)(ErrorCodeOffset_DO - 9);
        [System.ComponentModel.Description("Error_DO_SampleClockSourceInvalid")]
        public static readonly int Error_DO_SampleClockSourceInvalid = (int)(ErrorCodeOffset_DO - 10);
        [System.ComponentModel.Description("Error_DO_UpdateRateInvalid")]
        public static readonly int Error_DO_UpdateRateInvalid = (int)(ErrorCodeOffset_DO - 11);
        [System.ComponentModel.Description("Error_DO_UnSupportSampleMode")]
        public static readonly int Error_DO_UnSupportSampleMode = (int)(ErrorCodeOffset_DO - 12);
        [System.ComponentModel.Description("Error_DO_SamplesToUpdateInvalid")]
        public static readonly int Error_DO_SamplesToUpdateInvalid = (int)(ErrorCodeOffset_DO - 13);
        [System.ComponentModel.Description("Error_DO_SamplesToUpdateOverRange")]
        public static readonly int Error_DO_SamplesToUpdateOverRange = (int)(ErrorCodeOffset_DO - 14);
        [System.ComponentModel.Description("Error_DO_ReTriggerCountInvalid")]
        public static readonly int Error_DO_ReTriggerCountInvalid = (int)(ErrorCodeOffset_DO - 15);
        [System.ComponentModel.Description("Error_DO_TriggerDelayInvalid")]
        public static readonly int Error_DO_TriggerDelayInvalid = (int)(ErrorCodeOffset_DO - 16);
        [System.ComponentModel.Description("Error_DO_TriggerTypeInvalid")]
        public static readonly int Error_DO_TriggerTypeInvalid = (int)(ErrorCodeOffset_DO - 17);
        [System.ComponentModel.Description("Error_DO_TriggerModeInvalid")]
        public static readonly int Error_DO_TriggerModeInvalid = (int)(ErrorCodeOffset_DO - 18);
        [System.ComponentModel.Description("Error_DO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DO_DigitalTriggerSourceInvalid = (int)(ErrorCodeOffset_DO - 19);
        [System.ComponentModel.Description("Error_DO_BufferSizeInvalid")]
        public static readonly int Error_DO_BufferSizeInvalid = (int)(ErrorCodeOffset_DO - 20);
        [System.ComponentModel.Description("Error_DO_DiagnoseFailed")]
        public static readonly int Error_DO_DiagnoseFailed = (int)(ErrorCodeOffset_DO - 21);
        [System.ComponentModel.Description("Error_DO_TLastNotAligned")]
        public static readonly int Error_DO_TLastNotAligned = (int)(ErrorCodeOffset_DO - 22);
        [System.ComponentModel.Description("Error_DO_TriggerStateNotMatch")]
        public static readonly int Error_DO_TriggerStateNotMatch = (int)(ErrorCodeOffset_DO - 23);
        [System.ComponentModel.Description("Error_DO_NotStart")]
        public static readonly int Error_DO_NotStart = (int)(ErrorCodeOffset_DO - 24);
        /// <summary>
        /// GetErrorCodeName returns identifiers verbatim, so code -10425 yields exactly
        /// "Error_DO_WtiteDataTimeOut", and any string comparison against it must use that text.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_WtiteDataTimeOut")]
        public static readonly int Error_DO_WtiteDataTimeOut = (int)(ErrorCodeOffset_DO - 25);
        [System.ComponentModel.Description("Error_DO_BufferPointerIsNull")]
        public static readonly int Error_DO_BufferPointerIsNull = (int)(ErrorCodeOffset_DO - 26);
        [System.ComponentModel.Description("Error_DO_DataAddressIsNull")]
        public static readonly int Error_DO_DataAddressIsNull = (int)(ErrorCodeOffset_DO - 27);
        [System.ComponentModel.Description("Error_DO_BufferUnderflow")]
        public static readonly int Error_DO_BufferUnderflow = (int)(ErrorCodeOffset_DO - 28);
        [System.ComponentModel.Description("Error_DO_TimeOut")]
        public static readonly int Error_DO_TimeOut = (int)(ErrorCodeOffset_DO - 29);
        /// <summary>
        /// The single DO Inter code: -10400 - 50 = -10450.
        /// </summary>
        [System.ComponentModel.Description("Error_DO_Inter_TXInitFailed")]
        public static readonly int Error_DO_Inter_TXInitFailed = (int)(ErrorCodeOffset_DO - 50);




        /// <summary>
        /// Base of the CIO block at -10500. Main codes run from -10501 to -10531, followed by two
        /// Inter codes at -10550 and -10551.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_CIO")]
        public static readonly int ErrorCodeOffset_CIO = -10500;
        [System.ComponentModel.Description("Error_CIO_ChannelInvalid")]
        public static readonly int Error_CIO_ChannelInvalid = (int)(ErrorCodeOffset_CIO - 1);
        [System.ComponentModel.Description("Error_CIO_ChannelIsReserved")]
        public static readonly int Error_CIO_ChannelIsReserved = (int)(ErrorCodeOffset_CIO - 2);
        [System.ComponentModel.Description("Error_CIO_ConfigInitCountFailed")]
        public static readonly int Error_CIO_ConfigInitCountFailed = (int)(ErrorCodeOffset_CIO - 3);
        [System.ComponentModel.Description("Error_CIO_ConfigDirectionFailed")]
        public static readonly int Error_CIO_ConfigDirectionFailed = (int)(ErrorCodeOffset_CIO - 4);
        [System.ComponentModel.Description("Error_CIO_ConfigCounterTypeFailed")]
        public static readonly int Error_CIO_ConfigCounterTypeFailed = (int)(ErrorCodeOffset_CIO - 5);
        /// <summary>
        /// The doubled underscore is part of both the field name and its description, so a lookup
        /// of -10506 returns "Error_CIO__TimeBaseSourceInvalid" with two underscores.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO__TimeBaseSourceInvalid")]
        public static readonly int Error_CIO__TimeBaseSourceInvalid = (int)(ErrorCodeOffset_CIO - 6);
        [System.ComponentModel.Description("Error_CIO_SampleClockSourceInvalid")]
        public static readonly int Error_CIO_SampleClockSourceInvalid = (int)(ErrorCodeOffset_CIO - 7);
        [System.ComponentModel.Description("Error_CIO_SampleRateInvalid")]
        public static readonly int Error_CIO_SampleRateInvalid = (int)(ErrorCodeOffset_CIO - 8);
        [System.ComponentModel.Description("Error_CIO_UnSupportSampleMode")]
        public static readonly int Error_CIO_UnSupportSampleMode = (int)(ErrorCodeOffset_CIO - 9);
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireInvalid")]
        public static readonly int Error_CIO_SamplesToAcquireInvalid = (int)(ErrorCodeOffset_CIO - 10);
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireOverRange")]
        public static readonly int Error_CIO_SamplesToAcquireOverRange = (int)(ErrorCodeOffset_CIO - 11);
        [System.ComponentModel.Description("Error_CIO_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_CIO_SamplesToAcquireNotLessPreTriggerSamples = (int)(ErrorCodeOffset_CIO - 12);
        [System.ComponentModel.Description("Error_CIO_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_CIO_SampleModeAndTriggerModeNotMatch = (int)(ErrorCodeOffset_CIO - 13);
        [System.ComponentModel.Description("Error_CIO_PreTriggerSamplesInvalid")]
        public static readonly int Error_CIO_PreTriggerSamplesInvalid = (int)(ErrorCodeOffset_CIO - 14);
        [System.ComponentModel.Description("Error_CIO_ReTriggerCountInvalid")]
        public static readonly int Error_CIO_ReTriggerCountInvalid = (int)(ErrorCodeOffset_CIO - 15);
        [System.ComponentModel.Description("Error_CIO_TriggerDelayInvalid")]
        public static readonly int Error_CIO_TriggerDelayInvalid = (int)(ErrorCodeOffset_CIO - 16);
        [System.ComponentModel.Description("Error_CIO_TriggerTypeInvalid")]
        public static readonly int Error_CIO_TriggerTypeInvalid = (int)(ErrorCodeOffset_CIO - 17);
        [System.ComponentModel.Description("Error_CIO_TriggerModeInvalid")]
        public static readonly int Error_CIO_TriggerModeInvalid = (int)(ErrorCodeOffset_CIO - 18);
        [System.ComponentModel.Description("Error_CIO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_CIO_DigitalTriggerSourceInvalid = (int)(ErrorCodeOffset_CIO - 19);
        /// <summary>
        /// This entry at -10520 and ClockTypeDoesNotSupportFrequencyOrPeriodMeasure at -10523 both
        /// reject a frequency or period measurement, one keyed on the sample mode and one on the
        /// clock type.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure = (int)(ErrorCodeOffset_CIO - 20);
        [System.ComponentModel.Description("Error_CIO_ConfigInitDelayFailed")]
        public static readonly int Error_CIO_ConfigInitDelayFailed = (int)(ErrorCodeOffset_CIO - 21);
        [System.ComponentModel.Description("Error_CIO_ConfigIdleStateFailed")]
        public static readonly int Error_CIO_ConfigIdleStateFailed = (int)(ErrorCodeOffset_CIO - 22);
        [System.ComponentModel.Description("Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure = (int)(ErrorCodeOffset_CIO - 23);
        /// <summary>
        /// Although named Inter, this entry sits in the main sequence at -10524, not in the
        /// subtrahend-50 sub-range. A test for Inter codes by value range (-10550 and below) would
        /// not include it.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid")]
        public static readonly int Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid = (int)(ErrorCodeOffset_CIO - 24);
        [System.ComponentModel.Description("Error_CIO_ReadValueTimeOut")]
        public static readonly int Error_CIO_ReadValueTimeOut = (int)(ErrorCodeOffset_CIO - 25);
        /// <summary>
        /// This entry is -10526; together with its neighbours it keeps the CIO main block dense
        /// from -10501 to -10531 with no unassigned value.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_NoDataWrittenYet")]
        public static readonly int Error_CIO_NoDataWrittenYet = (int)(ErrorCodeOffset_CIO - 26);
        [System.ComponentModel.Description("Error_CIO_SetWorkModeFailed")]
        public static readonly int Error_CIO_SetWorkModeFailed = (int)(ErrorCodeOffset_CIO - 27);
        [System.ComponentModel.Description("Error_CIO_SampleModeDoesNotSupportEncoder")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportEncoder = (int)(ErrorCodeOffset_CIO - 28);
        [System.ComponentModel.Description("Error_CIO_DelayTooShort")]
        public static readonly int Error_CIO_DelayTooShort = (int)(ErrorCodeOffset_CIO - 29);
        [System.ComponentModel.Description("Error_CIO_TimebaseConfigFailed")]
        public static readonly int Error_CIO_TimebaseConfigFailed = (int)(ErrorCodeOffset_CIO - 30);
        /// <summary>
        /// Last main CIO code, at -10531.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_ConfigReverseFailed")]
        public static readonly int Error_CIO_ConfigReverseFailed = (int)(ErrorCodeOffset_CIO - 31);
        





        /// <summary>
        /// CIO Inter codes are -10500 - 50 = -10550 and -10500 - 51 = -10551. Besides AI and AO,
        /// CIO is the only block with more than one Inter code.
        /// </summary>
        [System.ComponentModel.Description("Error_CIO_Inter_RXInitFailed")]
        public static readonly int Error_CIO_Inter_RXInitFailed = (int)(ErrorCodeOffset_CIO - 50);
        [System.ComponentModel.Description("Error_CIO_Inter_TXInitFailed")]
        public static readonly int Error_CIO_Inter_TXInitFailed = (int)(ErrorCodeOffset_CIO - 51);





        /// <summary>
        /// A base at -10600 named for PFI, though its first entry is Error_DIO_LineIsReserved and
        /// it also holds the PXITrgger codes. Values run from -10601 to -10605 and are resolved by
        /// value alone, so the base's name plays no part in the lookup.
        /// </summary>
        [System.ComponentModel.Description("ErrorCodeOffset_PFI")]
        public static readonly int ErrorCodeOffset_PFI = -10600;
        [System.ComponentModel.Description("Error_DIO_LineIsReserved")]
        public static readonly int Error_DIO_LineIsReserved = (int)(ErrorCodeOffset_PFI - 1);
        [System.ComponentModel.Description("Error_PFI_LineInvalid")]
        public static readonly int Error_PFI_LineInvalid = (int)(ErrorCodeOffset_PFI - 2);
        [System.ComponentModel.Description("Error_PFI_LineIsReserved")]
        public static readonly int Error_PFI_LineIsReserved = (int)(ErrorCodeOffset_PFI - 3);
        [System.ComponentModel.Description("Error_PXITrgger_LineInvalid")]
        public static readonly int Error_PXITrgger_LineInvalid = (int)(ErrorCodeOffset_PFI - 4);
        [System.ComponentModel.Description("Error_PXITrgger_LineIsReserved")]
        public static readonly int Error_PXITrgger_LineIsReserved = (int)(ErrorCodeOffset_PFI - 5);



        /// <summary>
        /// From here the bases have small magnitudes (-100 to -1200, then -3001 and -100000) and
        /// sit apart from the -10000 series, so the two families never share a value. Entries are
        /// written as -n + base, which is the same arithmetic as base - n: -1 + -100 = -101.
        /// </summary>
        [System.ComponentModel.Description("ANALOG_TRIGGER_ERROR_CODE_OFFSET")]
        public static readonly int ANALOG_TRIGGER_ERROR_CODE_OFFSET = -100;
        [System.ComponentModel.Description("ANALOG_TRIGGER_POINT_IS_NULL")]
        public static readonly int ANALOG_TRIGGER_POINT_IS_NULL = -1 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE =-2+ ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE = -3 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("ANALOG_TRIGGER_REG_WRITE_FAILED")]
        public static readonly int ANALOG_TRIGGER_REG_WRITE_FAILED = -4 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("ANALOG_TRIGGER_DUMP_REG_READ_FAILED")]
        public static readonly int ANALOG_TRIGGER_DUMP_REG_READ_FAILED = -5 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED")]
        public static readonly int ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED = -6 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Analog-trigger codes end at -107. The block's values are -101 to -107, and none of them
        /// meets the counter block that starts at -200.
        /// </summary>
        [System.ComponentModel.Description("ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE")]
        public static readonly int ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE = -7 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;




        /// <summary>
        /// Counter block: base -200, codes -201 to -206.
        /// </summary>
        [System.ComponentModel.Description("COUNTER_ERROR_CODE_OFFSET")]
        public static readonly int COUNTER_ERROR_CODE_OFFSET = -200;
        [System.ComponentModel.Description("COUNTER_POINT_IS_NULL")]
        public static readonly int COUNTER_POINT_IS_NULL = -1 + COUNTER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("COUNTER_REG_WRITE_FAILED")]
        public static readonly int COUNTER_REG_WRITE_FAILED = -2 + COUNTER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("COUNTER_DUMP_REG_READ_FAILED")]
        public static readonly int COUNTER_DUMP_REG_READ_FAILED = -3 + COUNTER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("COUNTER_PARAM_OUT_RANGE")]
        public static readonly int COUNTER_PARAM_OUT_RANGE = -4 + COUNTER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("COUNTER_IP_PARAM_ERROR")]
        public static readonly int COUNTER_IP_PARAM_ERROR = -5 + COUNTER_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("COUNTER_VERSION_NOT_MATCH")]
        public static readonly int COUNTER_VERSION_NOT_MATCH = -6 + COUNTER_ERROR_CODE_OFFSET;


        /// <summary>
        /// Parallel DI block at -400, with codes -401 to -404.
        /// </summary>
        [System.ComponentModel.Description("PARALLELDI_ERROR_CODE_OFFSET")]
        public static readonly int PARALLELDI_ERROR_CODE_OFFSET = -400;
        [System.ComponentModel.Description("PARALLELDI_POINT_IS_NULL")]
        public static readonly int PARALLELDI_POINT_IS_NULL = -1 + PARALLELDI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDI_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDI_PARAM_OUT_RANGE = -2 + PARALLELDI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDI_REG_WRITE_FAILED")]
        public static readonly int PARALLELDI_REG_WRITE_FAILED = -3 + PARALLELDI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDI_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDI_DUMP_REG_READ_FAILED = -4 + PARALLELDI_ERROR_CODE_OFFSET;



        /// <summary>
        /// Parallel DO block at -500, with codes -501 to -504, in the same four-entry order as
        /// parallel DI.
        /// </summary>
        [System.ComponentModel.Description("PARALLELDO_ERROR_CODE_OFFSET")]
        public static readonly int PARALLELDO_ERROR_CODE_OFFSET = -500;
        [System.ComponentModel.Description("PARALLELDO_POINT_IS_NULL")]
        public static readonly int PARALLELDO_POINT_IS_NULL = -1 + PARALLELDO_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDO_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDO_PARAM_OUT_RANGE = -2 + PARALLELDO_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDO_REG_WRITE_FAILED")]
        public static readonly int PARALLELDO_REG_WRITE_FAILED = -3 + PARALLELDO_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PARALLELDO_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDO_DUMP_REG_READ_FAILED = -4 + PARALLELDO_ERROR_CODE_OFFSET;



        /// <summary>
        /// PFI block at -800, with codes -801 to -805. This is separate from ErrorCodeOffset_PFI at
        /// -10600, so PFI-related values exist in both families. A range check for PFI failures has
        /// to cover both -10601 to -10605 and -801 to -805.
        /// </summary>
        [System.ComponentModel.Description("PFI_ERROR_CODE_OFFSET")]
        public static readonly int PFI_ERROR_CODE_OFFSET = -800;
        [System.ComponentModel.Description("PFI_INIT_REG_WRITE_FAILED")]
        public static readonly int PFI_INIT_REG_WRITE_FAILED = -1 + PFI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PFI_DUMP_REG_READ_FAILED")]
        public static readonly int PFI_DUMP_REG_READ_FAILED = -2 + PFI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PFI_PARAM_OUT_OF_RANG")]
        public static readonly int PFI_PARAM_OUT_OF_RANG = -3 + PFI_ERROR_CODE_OFFSET;
        /// <summary>
        /// Here POINT_IS_NULL is fourth, at -804, while the counter, parallel and analog-trigger
        /// blocks put it first. A kind of failure does not keep a fixed subtrahend across blocks.
        /// </summary>
        [System.ComponentModel.Description("PFI_POINT_IS_NULL")]
        public static readonly int PFI_POINT_IS_NULL = -4 + PFI_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("PFI_IP_DISABLEFILTER")]
        public static readonly int PFI_IP_DISABLEFILTER = -5 + PFI_ERROR_CODE_OFFSET;



        /// <summary>
        /// Routing-matrix block at -1000, with codes -1001 to -1004.
        /// </summary>
        [System.ComponentModel.Description("RoutingMatrix_ERROR_CODE_OFFSET")]
        public static readonly int RoutingMatrix_ERROR_CODE_OFFSET = -1000;
        [System.ComponentModel.Description("RoutingMatrix_PARAM_OUT_OF_RANGE")]
        public static readonly int RoutingMatrix_PARAM_OUT_OF_RANGE = -1 + RoutingMatrix_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("RoutingMatrix_REG_WRITE_FAILED")]
        public static readonly int RoutingMatrix_REG_WRITE_FAILED = -2 + RoutingMatrix_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("RoutingMatrix_DUMP_REG_READ_FAILED")]
        public static readonly int RoutingMatrix_DUMP_REG_READ_FAILED = -3 + RoutingMatrix_ERROR_CODE_OFFSET;
        [System.ComponentModel.Description("RoutingMatrix_POINT_IS_NULL")]
        public static readonly int RoutingMatrix_POINT_IS_NULL = -4 + RoutingMatrix_ERROR_CODE_OFFSET;


        /// <summary>
        /// RX engine block at -1100. Unlike the other small-magnitude bases, its first entry below
        /// is the base itself rather than base - 1, and later subtrahends skip values: 11 and 20 to
        /// 27 are unassigned. Codes therefore run -1100 to -1110, -1112 to -1119 and -1128 to
        /// -1130.
        /// </summary>
        [System.ComponentModel.Description("RX_ENGINE_ERROR_CODE_BASE")]
        public static readonly int RX_ENGINE_ERROR_CODE_BASE = -1100;
        /// <summary>
        /// Holds the same value, -1100, as RX_ENGINE_ERROR_CODE_BASE. GetFieldInfoByErrorCode
        /// returns the first matching field in the order GetFields yields, and that order is not
        /// guaranteed to follow declaration order. A lookup of -1100 may therefore produce either
        /// name and either description.
        /// </summary>
        [System.ComponentModel.Description("RX_ENGINE_HW_TRIIGER_UNENABLED")]
        public static readonly int RX_ENGINE_HW_TRIIGER_UNENABLED = RX_ENGINE_ERROR_CODE_BASE;
        [System.ComponentModel.Description("RX_ENGINE_FPGA_MEMORY_OVERFLOW")]
        public static readonly int RX_ENGINE_FPGA_MEMORY_OVERFLOW = RX_ENGINE_ERROR_CODE_BASE - 1;
        [System.ComponentModel.Description("RX_ENGINE_CHANNEL_CONFIGURATION_ERROR")]
        public static readonly int RX_ENGINE_CHANNEL_CONFIGURATION_ERROR = RX_ENGINE_ERROR_CODE_BASE - 2;
        [System.ComponentModel.Description("RX_ENGINE_NO_REFERENCE_TRIGGER")]
        public static readonly int RX_ENGINE_NO_REFERENCE_TRIGGER = RX_ENGINE_ERROR_CODE_BASE - 3;
        [System.ComponentModel.Description("RX_ENGINE_DATAMOVER_ERROR")]
        public static readonly int RX_ENGINE_DATAMOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 4;
        [System.ComponentModel.Description("RX_FINITE_TRANSFER_IS_NOT_FINISHED")]
        public static readonly int RX_FINITE_TRANSFER_IS_NOT_FINISHED = RX_ENGINE_ERROR_CODE_BASE - 5;
        /// <summary>
        /// RX_ENGINE_TIME_EXPIRED is -1106 while TX_ENGINE_TIME_EXPIRED is -1201; the same kind of
        /// condition sits at different subtrahends in the two engine blocks.
        /// </summary>
        [System.ComponentModel.Description("RX_ENGINE_TIME_EXPIRED")]
        public static readonly int RX_ENGINE_TIME_EXPIRED = RX_ENGINE_ERROR_CODE_BASE - 6;
        [System.ComponentModel.Description("RX_ENGINE_PARAMETER_INVALID")]
        public static readonly int RX_ENGINE_PARAMETER_INVALID = RX_ENGINE_ERROR_CODE_BASE - 7;
        [System.ComponentModel.Description("RX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int RX_ENGINE_INPUT_INFORMATION_IS_NULL = RX_ENGINE_ERROR_CODE_BASE - 8;
        [System.ComponentModel.Description("RX_ENGINE_COMMAND_STATE_NOT_MATTH")]
        public static readonly int RX_ENGINE_COMMAND_STATE_NOT_MATTH = RX_ENGINE_ERROR_CODE_BASE - 9;
        [System.ComponentModel.Description("RX_DATA_FORMAT_IS_NOT_RIGHT")]
        public static readonly int RX_DATA_FORMAT_IS_NOT_RIGHT = RX_ENGINE_ERROR_CODE_BASE - 10;
        [System.ComponentModel.Description("RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO")]
        public static readonly int RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO = RX_ENGINE_ERROR_CODE_BASE - 12;
        [System.ComponentModel.Description("RX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int RX_ENGINE_SAMPLE_BYTES_IS_ZERO = RX_ENGINE_ERROR_CODE_BASE - 13;
        [System.ComponentModel.Description("RX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int RX_ENGINE_DATA_BUFFER_LENGTH_WRONG = RX_ENGINE_ERROR_CODE_BASE - 14;
        [System.ComponentModel.Description("RX_ENGINE_SAMPLE_RATE_IS_TOO_BIG")]
        public static readonly int RX_ENGINE_SAMPLE_RATE_IS_TOO_BIG = RX_ENGINE_ERROR_CODE_BASE - 15;
        [System.ComponentModel.Description("RX_ENGINE_FPGA_DATA_MOVER_ERROR")]
        public static readonly int RX_ENGINE_FPGA_DATA_MOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 16;
        [System.ComponentModel.Description("RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR")]
        public static readonly int RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR = RX_ENGINE_ERROR_CODE_BASE - 17;
        [System.ComponentModel.Description("RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR")]
        public static readonly int RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR = RX_ENGINE_ERROR_CODE_BASE - 18;
        [System.ComponentModel.Description("RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE")]
        public static readonly int RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE = RX_ENGINE_ERROR_CODE_BASE - 19;
        /// <summary>
        /// -1100 - 28 = -1128. Together with -1129 and -1130, this closes the RX block, which stays
        /// above the TX base at -1200.
        /// </summary>
        [System.ComponentModel.Description("RX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL")]
        public static readonly int RX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL = RX_ENGINE_ERROR_CODE_BASE - 28;
        [System.ComponentModel.Description("RX_ENGINE_IP_AND_API_UNCOMATIBLE")]
        public static readonly int RX_ENGINE_IP_AND_API_UNCOMATIBLE = RX_ENGINE_ERROR_CODE_BASE - 29;
        [System.ComponentModel.Description("RX_ENGINE_PRESAMPLE_VALUE_TOO_SMALL_CANT_ALINE_WITH_TRIGGER")]
        public static readonly int RX_ENGINE_PRESAMPLE_VALUE_TOO_SMALL_CANT_ALINE_WITH_TRIGGER = RX_ENGINE_ERROR_CODE_BASE - 30;




        /// <summary>
        /// TX engine block at -1200. Unlike RX, its first entry is base - 1, so codes run
        /// contiguously from -1201 to -1216 and the base value resolves only to
        /// TX_ENGINE_ERROR_CODE_BASE.
        /// </summary>
        [System.ComponentModel.Description("TX_ENGINE_ERROR_CODE_BASE")]
        public static readonly int TX_ENGINE_ERROR_CODE_BASE = -1200;
        [System.ComponentModel.Description("TX_ENGINE_TIME_EXPIRED")]
        public static readonly int TX_ENGINE_TIME_EXPIRED = TX_ENGINE_ERROR_CODE_BASE - 1;
        [System.ComponentModel.Description("TX_ENGINE_UNDERFLOW")]
        public static readonly int TX_ENGINE_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 2;
        [System.ComponentModel.Description("TX_ENGINE_STROBE_IS_ZERO")]
        public static readonly int TX_ENGINE_STROBE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 3;
        [System.ComponentModel.Description("TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES")]
        public static readonly int TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES = TX_ENGINE_ERROR_CODE_BASE - 4;
        [System.ComponentModel.Description("TX_ENGINE_DATA_MOVER_ERROR")]
        public static readonly int TX_ENGINE_DATA_MOVER_ERROR = TX_ENGINE_ERROR_CODE_BASE - 5;
        [System.ComponentModel.Description("TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW")]
        public static readonly int TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 6;
        [System.ComponentModel.Description("TX_ENGINE_DATA_MULTIRECORD_OVERFLOW")]
        public static readonly int TX_ENGINE_DATA_MULTIRECORD_OVERFLOW = TX_ENGINE_ERROR_CODE_BASE - 7;
        [System.ComponentModel.Description("TX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int TX_ENGINE_INPUT_INFORMATION_IS_NULL = TX_ENGINE_ERROR_CODE_BASE - 8;
        [System.ComponentModel.Description("TX_ENGINE_COMMAND_STATE_NOT_MATTH")]
        public static readonly int TX_ENGINE_COMMAND_STATE_NOT_MATTH = TX_ENGINE_ERROR_CODE_BASE - 9;
        [System.ComponentModel.Description("TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 10;
        [System.ComponentModel.Description("TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR")]
        public static readonly int TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR = TX_ENGINE_ERROR_CODE_BASE - 11;
        [System.ComponentModel.Description("TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX")]
        public static readonly int TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX = TX_ENGINE_ERROR_CODE_BASE - 12;
        [System.ComponentModel.Description("TX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_BYTES_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 13;
        [System.ComponentModel.Description("TX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int TX_ENGINE_DATA_BUFFER_LENGTH_WRONG = TX_ENGINE_ERROR_CODE_BASE - 14;
        [System.ComponentModel.Description("TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG")]
        public static readonly int TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG = TX_ENGINE_ERROR_CODE_BASE - 15;
        [System.ComponentModel.Description("TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR")]
        public static readonly int TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR = TX_ENGINE_ERROR_CODE_BASE - 16;



        /// <summary>
        /// A standalone code with no base field. -3001 is the only value in the table between -1216
        /// and -10000, so it shares a value with nothing else.
        /// </summary>
        [System.ComponentModel.Description("CLK_ENDPOINTS_NOT_SOPPOUTED")]
        public static readonly int CLK_ENDPOINTS_NOT_SOPPOUTED = -3001;




        /// <summary>
        /// Base of the PLL dynamic block, -100000, which in 32-bit two's complement is 0xFFFE7960.
        /// Its low five bits are zero, so the entries below combine with it by bitwise OR instead
        /// of subtraction.
        /// </summary>
        [System.ComponentModel.Description("PLL_DYNAMIC_BASE_ERROR_CODE")]
        public static readonly int PLL_DYNAMIC_BASE_ERROR_CODE = -100000;
        /// <summary>
        /// Worked example: 0xFFFE7960 | 0x01 = 0xFFFE7961 = -99999. Because the low bits of the
        /// base are clear, OR equals addition here, giving -99999 to -99995 for 0x01 to 0x05. These
        /// codes are greater than their base, whereas every other block counts downward from its
        /// base.
        /// </summary>
        [System.ComponentModel.Description("PLL_DYNAMIC_UNLOCKED")]
        public static readonly int PLL_DYNAMIC_UNLOCKED = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x01);
        [System.ComponentModel.Description("PLL_DYNAMIC_VCO_OUT_RANFE")]
        public static readonly int PLL_DYNAMIC_VCO_OUT_RANFE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x02);
        [System.ComponentModel.Description("PLL_DYNAMIC_INPUT_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_INPUT_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x03);
        [System.ComponentModel.Description("PLL_DYNAMIC_PFD_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_PFD_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x04);
        /// <summary>
        /// 0x05 gives -99995, the highest value in this block. An operand with bit 0x20 or 0x40 set
        /// would not add, because those bits are already set in the base: -100000 | 0x20 is still
        /// -100000.
        /// </summary>
        [System.ComponentModel.Description("PLL_DYNAMIC_OUT_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_OUT_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x05);

        /// <summary>
        /// Returns the identifier of the field whose value equals errorCode, for example
        /// "Error_AI_ReadDataTimeOut" for -10134. It returns an empty string when no public static
        /// int field of SolbeNor holds that value. The result is the field name as declared, not
        /// the Description text.
        /// </summary>
        public static string GetErrorCodeName(int errorCode)
        {

            // The scan is repeated on every call; nothing is cached, so each lookup walks all
            // fields of the class.
            System.Reflection.FieldInfo fieldInfo = GetFieldInfoByErrorCode(errorCode);
            // A null result means no field matched. A field name can never be empty, so an empty
            // return always means the code is not in the table.
            return fieldInfo == null ? string.Empty : fieldInfo.Name;
        }

        /// <summary>
        /// Looks up the matching field the same way as GetErrorCodeName, then reads its
        /// DescriptionAttribute. It returns an empty string when no field matches or when the
        /// matched field carries no such attribute.
        /// </summary>
        public static string GetErrorCodeMessage(int errorCode)
        {

            // Runs the same full scan as GetErrorCodeName; a caller wanting both the name and the
            // message pays for two scans.
            System.Reflection.FieldInfo fieldInfo = GetFieldInfoByErrorCode(errorCode);

            if (null != fieldInfo)
            {
                // Filtering by DescriptionAttribute means every element of the returned array is
                // of that type, which is what makes the cast below valid. Every field in the table
                // declares exactly one such attribute.
                object[] result = fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true);
                // Covers a field declared without a DescriptionAttribute; such a field falls
                // through to the empty-string return instead of throwing.
                if ((null != result) && (result.Length > 0))
                {
                    // Only the first attribute is read; with one attribute per field, it is the
                    // only one.
                    return ((System.ComponentModel.DescriptionAttribute)result[0]).Description;
                }
            }

            // Reached both for unknown codes and for matched fields without a description, so an
            // empty message alone does not tell the two apart; GetErrorCodeName does.
            return string.Empty;
        }

        /// <summary>
        /// Linear search over the public static fields of SolbeNor. It returns the first FieldInfo
        /// whose boxed value is an int equal to errorCode, or null. Because matching is by value,
        /// bases are found too (-10200 resolves to "ErrorCodeOffset_AO"), and where two fields
        /// share a value the result depends on reflection order.
        /// </summary>
        private static System.Reflection.FieldInfo GetFieldInfoByErrorCode(int errorCode)
        {
            // Public and Static select the table fields. Without DeclaredOnly or FlattenHierarchy,
            // static fields of base types are excluded, and SolbeNor derives only from object.
            System.Reflection.FieldInfo[] fieldInfos = typeof(SolbeNor).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            foreach (System.Reflection.FieldInfo field in fieldInfos)
            {
                // GetValue(null) reads a static field without an instance and boxes the int into
                // an object, which is why the next line checks the type before unboxing.
                object _errorCode = field.GetValue(null);
                // The is-int test keeps a non-int public static field, if one is ever added, from
                // throwing an InvalidCastException on unboxing; such a field is skipped.
                if (_errorCode is int && (int)_errorCode == errorCode)
                {
                    // Returns at the first match, so later fields with the same value are never
                    // reached.
                    return field;
                }
            }
            // No field held the value; both public methods turn this null into an empty string.
            return null;
        }
    }
}
