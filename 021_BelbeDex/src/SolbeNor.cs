/*
 * Maps integer status codes to their field names and description texts. The class holds public
 * static readonly int fields, each tagged with a DescriptionAttribute and grouped into numeric
 * blocks, where each code is a block offset minus a small index. GetErrorCodeName and
 * GetErrorCodeMessage both go through GetFieldInfoByErrorCode. That helper reflects over the
 * public static fields, reads each value and returns the first field whose int value equals the
 * code. So adding a code only takes a new tagged field, and a code that matches no field comes
 * back as an empty string from both public methods.
 */
using System.ComponentModel;
using System.Reflection;

namespace BelbeDex
{
    /// <summary>
    /// Every member is static, so no instance is needed. The lookup reads each field with
    /// GetValue(null), which works only for static fields. An instance field added here would be
    /// skipped by the BindingFlags.Static filter and could never be found by code.
    /// </summary>
    public class SolbeNor
    {
        /// <summary>
        /// Sucess is 0 and is the only non-negative value in the class. Every other field,
        /// including the offset fields, holds a negative number, so GetErrorCodeName(0) returns
        /// "Sucess".
        /// </summary>
        [Description("Sucess")]
        public static readonly int Sucess = 0;
        //-10000~-10099  (-100) 为 Common分配
        [Description("ErrorCodeOffset")]
        public static readonly int ErrorCodeOffset = -10000;
        /// <summary>
        /// Static readonly initializers run in textual order, so ErrorCodeOffset is already -10000
        /// when this line runs and the value is -10001. If the offset field were moved below the
        /// fields that use it, they would read its default 0 and become -1, -2 and so on, which
        /// collides with nothing here but breaks the block's range. The offset is itself a public
        /// static int, so GetErrorCodeName(-10000) returns "ErrorCodeOffset".
        /// </summary>
        [Description("Error_OpenDeviceFailed")]
        public static readonly int Error_OpenDeviceFailed = ErrorCodeOffset - 1;
        /// <summary>
        /// Each entry subtracts a larger index from the same offset, so this block counts down from
        /// -10001. Here -10000 - 2 gives -10002. Uniqueness within a block depends only on no two
        /// fields sharing an index.
        /// </summary>
        [Description("Error_CloseDeviceFailed")]
        public static readonly int Error_CloseDeviceFailed = ErrorCodeOffset - 2;
        /// <summary>
        /// Worked value: -10000 - 3 = -10003. Nothing checks that codes are unique. If a new field
        /// reused an index, GetFieldInfoByErrorCode would return whichever of the two fields the
        /// GetFields array lists first.
        /// </summary>
        [Description("Error_ResetDeviceFailed")]
        public static readonly int Error_ResetDeviceFailed = ErrorCodeOffset - 3;
        /// <summary>
        /// Value -10004. The Description text matches the field name exactly, so
        /// GetErrorCodeMessage(-10004) and GetErrorCodeName(-10004) return the same string
        /// "Error_InitalDeviceFailed".
        /// </summary>
        [Description("Error_InitalDeviceFailed")]
        public static readonly int Error_InitalDeviceFailed = ErrorCodeOffset - 4;
        [Description("Error_ActiveDeviceFailed")]
        public static readonly int Error_ActiveDeviceFailed = ErrorCodeOffset - 5;
        /// <summary>
        /// Value -10006. Because every derived field reads ErrorCodeOffset, changing that one
        /// offset shifts the whole common block together, while the indices after the minus sign
        /// stay fixed.
        /// </summary>
        [Description("Error_DeviceSlotNumberInvalid")]
        public static readonly int Error_DeviceSlotNumberInvalid = ErrorCodeOffset - 6;
        [Description("Error_DeviceNumberInvalid")]
        public static readonly int Error_DeviceNumberInvalid = ErrorCodeOffset - 7;
        [Description("Error_DeviceNameInvalid")]
        public static readonly int Error_DeviceNameInvalid = ErrorCodeOffset - 8;
        /// <summary>
        /// Value -10009. A caller holding this number gets "Error_DeviceHandleInvalid" from both
        /// public lookups, since the attribute text and the name are equal.
        /// </summary>
        [Description("Error_DeviceHandleInvalid")]
        public static readonly int Error_DeviceHandleInvalid = ErrorCodeOffset - 9;
        [Description("Error_InitalEEPROMFailed")]
        public static readonly int Error_InitalEEPROMFailed = ErrorCodeOffset - 10;
        [Description("Error_ReadEEPROMFailed")]
        public static readonly int Error_ReadEEPROMFailed = ErrorCodeOffset - 11;
        /// <summary>
        /// Value -10012. Codes are plain ints, not an enum, so the compiler does not stop two
        /// fields from getting the same number; only distinct indices keep them apart.
        /// </summary>
        [Description("Error_WriteEEPROMFailed")]
        public static readonly int Error_WriteEEPROMFailed = ErrorCodeOffset - 12;
        [Description("Error_TimeBaseSourceInvalid")]
        public static readonly int Error_TimeBaseSourceInvalid = ErrorCodeOffset - 13;
        [Description("Error_CLKMuxSelectFailed")]
        public static readonly int Error_CLKMuxSelectFailed = ErrorCodeOffset - 14;
        [Description("Error_PLLSetFailed")]
        public static readonly int Error_PLLSetFailed = ErrorCodeOffset - 15;
        /// <summary>
        /// Value -10016. The spelling in a field name is part of what GetErrorCodeName returns, so
        /// renaming a field changes the text callers receive for the same number.
        /// </summary>
        [Description("Error_PLLLockFailed")]
        public static readonly int Error_PLLLockFailed = ErrorCodeOffset - 16;
        [Description("Error_PLLCrashed")]
        public static readonly int Error_PLLCrashed = ErrorCodeOffset - 17;
        [Description("Error_PLLOutputFreqOutOfRange")]
        public static readonly int Error_PLLOutputFreqOutOfRange = ErrorCodeOffset - 18;
        [Description("Error_GetDeviceAttributeFailed")]
        public static readonly int Error_GetDeviceAttributeFailed = ErrorCodeOffset - 19;
        [Description("Error_SetDeviceAttributeFailed")]
        public static readonly int Error_SetDeviceAttributeFailed = ErrorCodeOffset - 20;
        [Description("Error_GetDeviceCalibrationDataFailed")]
        public static readonly int Error_GetDeviceCalibrationDataFailed = ErrorCodeOffset - 21;
        /// <summary>
        /// Value -10022, computed as -10000 - 22.
        /// </summary>
        [Description("Error_MallocMemoryFailed")]
        public static readonly int Error_MallocMemoryFailed = ErrorCodeOffset - 22;
        [Description("Error_UnSupportOperation")]
        public static readonly int Error_UnSupportOperation = ErrorCodeOffset - 23;
        [Description("Error_ReleaseDeviceResourceFailed")]
        public static readonly int Error_ReleaseDeviceResourceFailed = ErrorCodeOffset - 24;
        /// <summary>
        /// Value -10025. Error_ParamInvalid lives in the common block, separate from the similarly
        /// named ErrorInvalidParam in the block at -11000, and the two have different numbers.
        /// </summary>
        [Description("Error_ParamInvalid")]
        public static readonly int Error_ParamInvalid = ErrorCodeOffset - 25;
        /// <summary>
        /// Value -10026, the last code of the common block. The block's stated range leaves -10027
        /// through -10099 with no field, so looking them up returns an empty string.
        /// </summary>
        [Description("Error_DevicePropertyInvalid")]
        public static readonly int Error_DevicePropertyInvalid = ErrorCodeOffset - 26;

        //-10100~-10199  (-101) 为 AI 分配
        //common area
        [Description("ErrorCodeOffset_AI")]
        public static readonly int ErrorCodeOffset_AI = -10100;
        /// <summary>
        /// ErrorCodeOffset_AI is declared just above, so it already holds -10100 and this value is
        /// -10101. Each block has its own offset field, so renumbering a block means editing only
        /// that offset.
        /// </summary>
        [Description("Error_AI_ChannelNumberInvalid")]
        public static readonly int Error_AI_ChannelNumberInvalid = ErrorCodeOffset_AI - 1;
        /// <summary>
        /// Value -10102. The index after the minus sign increases by one per entry in declaration
        /// order in this part of the block.
        /// </summary>
        [Description("Error_AI_ChannelCountInvalid")]
        public static readonly int Error_AI_ChannelCountInvalid = ErrorCodeOffset_AI - 2;
        [Description("Error_AI_ChannelCountOverRang")]
        public static readonly int Error_AI_ChannelCountOverRang = ErrorCodeOffset_AI - 3;
        [Description("Error_AI_ChannelIndexOverRange")]
        public static readonly int Error_AI_ChannelIndexOverRange = ErrorCodeOffset_AI - 4;
        /// <summary>
        /// Value -10105.
        /// </summary>
        [Description("Error_AI_VoltageRangInvalid")]
        public static readonly int Error_AI_VoltageRangInvalid = ErrorCodeOffset_AI - 5;
        [Description("Error_AI_CurrentRangeInvalid")]
        public static readonly int Error_AI_CurrentRangeInvalid = ErrorCodeOffset_AI - 6;
        [Description("Error_AI_ResistanceRangeInvalid")]
        public static readonly int Error_AI_ResistanceRangeInvalid = ErrorCodeOffset_AI - 7;
        [Description("Error_AI_RTDTopologyTypeInvalid")]
        public static readonly int Error_AI_RTDTopologyTypeInvalid = ErrorCodeOffset_AI - 8;
        [Description("Error_AI_TerminalInvalid")]
        public static readonly int Error_AI_TerminalInvalid = ErrorCodeOffset_AI - 9;
        /// <summary>
        /// Value -10110. Field names keep their spellings as declared, and these are exactly what
        /// GetErrorCodeName returns.
        /// </summary>
        [Description("Error_AI_CoupingInvalid")]
        public static readonly int Error_AI_CoupingInvalid = ErrorCodeOffset_AI - 10;
        [Description("Error_AI_TimeBaseSourceInvalid")]
        public static readonly int Error_AI_TimeBaseSourceInvalid = ErrorCodeOffset_AI - 11;
        [Description("Error_AI_SampleClockSourceInvalid")]
        public static readonly int Error_AI_SampleClockSourceInvalid = ErrorCodeOffset_AI - 12;
        /// <summary>
        /// Value -10113, from -10100 - 13.
        /// </summary>
        [Description("Error_AI_SampleRateInvalid")]
        public static readonly int Error_AI_SampleRateInvalid = ErrorCodeOffset_AI - 13;
        [Description("Error_AI_ConvertClockSourceInvalid")]
        public static readonly int Error_AI_ConvertClockSourceInvalid = ErrorCodeOffset_AI - 14;
        [Description("Error_AI_ConvertRateInvalid")]
        public static readonly int Error_AI_ConvertRateInvalid = ErrorCodeOffset_AI - 15;
        [Description("Error_AI_UnSupportSampleMode")]
        public static readonly int Error_AI_UnSupportSampleMode = ErrorCodeOffset_AI - 16;
        /// <summary>
        /// Value -10117.
        /// </summary>
        [Description("Error_AI_SamplesToAcquireInvalid")]
        public static readonly int Error_AI_SamplesToAcquireInvalid = ErrorCodeOffset_AI - 17;
        [Description("Error_AI_SamplesToAcquireOverRange")]
        public static readonly int Error_AI_SamplesToAcquireOverRange = ErrorCodeOffset_AI - 18;
        /// <summary>
        /// Value -10119.
        /// </summary>
        [Description("Error_AI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_AI_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_AI - 19;
        [Description("Error_AI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_AI_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_AI - 20;
        [Description("Error_AI_PreTriggerSamplesInvalid")]
        public static readonly int Error_AI_PreTriggerSamplesInvalid = ErrorCodeOffset_AI - 21;
        [Description("Error_AI_ReTriggerCountInvalid")]
        public static readonly int Error_AI_ReTriggerCountInvalid = ErrorCodeOffset_AI - 22;
        [Description("Error_AI_TriggerDelayInvalid")]
        public static readonly int Error_AI_TriggerDelayInvalid = ErrorCodeOffset_AI - 23;
        /// <summary>
        /// Value -10124.
        /// </summary>
        [Description("Error_AI_TriggerTypeInvalid")]
        public static readonly int Error_AI_TriggerTypeInvalid = ErrorCodeOffset_AI - 24;
        [Description("Error_AI_TriggerModeInvalid")]
        public static readonly int Error_AI_TriggerModeInvalid = ErrorCodeOffset_AI - 25;
        [Description("Error_AI_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AI_DigitalTriggerSourceInvalid = ErrorCodeOffset_AI - 26;
        [Description("Error_AI_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AI_AnalogTriggerSourceInvalid = ErrorCodeOffset_AI - 27;
        [Description("Error_AI_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AI_AnalogTriggerThresholdInvalid = ErrorCodeOffset_AI - 28;
        /// <summary>
        /// Value -10129.
        /// </summary>
        [Description("Error_AI_BufferSizeInvalid")]
        public static readonly int Error_AI_BufferSizeInvalid = ErrorCodeOffset_AI - 29;
        [Description("Error_AI_DiagnoseFailed")]
        public static readonly int Error_AI_DiagnoseFailed = ErrorCodeOffset_AI - 30;
        [Description("Error_AI_TLastNotAligned")]
        public static readonly int Error_AI_TLastNotAligned = ErrorCodeOffset_AI - 31;
        [Description("Error_AI_TriggerStateNotMatch")]
        public static readonly int Error_AI_TriggerStateNotMatch = ErrorCodeOffset_AI - 32;
        [Description("Error_AI_NotStart")]
        public static readonly int Error_AI_NotStart = ErrorCodeOffset_AI - 33;
        /// <summary>
        /// Value -10134.
        /// </summary>
        [Description("Error_AI_ReadDataTimeOut")]
        public static readonly int Error_AI_ReadDataTimeOut = ErrorCodeOffset_AI - 34;
        [Description("Error_AI_BufferPointerIsNull")]
        public static readonly int Error_AI_BufferPointerIsNull = ErrorCodeOffset_AI - 35;
        [Description("Error_AI_DataAddressIsNull")]
        public static readonly int Error_AI_DataAddressIsNull = ErrorCodeOffset_AI - 36;
        [Description("Error_AI_BufferOverflow")]
        public static readonly int Error_AI_BufferOverflow = ErrorCodeOffset_AI - 37;
        [Description("Error_AI_TimeOut")]
        public static readonly int Error_AI_TimeOut = ErrorCodeOffset_AI - 38;
        /// <summary>
        /// Value -10139, the last code of the block's common area. No field uses -10140 through
        /// -10149.
        /// </summary>
        [Description("Error_AI_AnalogTriggerThresholdOverRange")]
        public static readonly int Error_AI_AnalogTriggerThresholdOverRange = ErrorCodeOffset_AI - 39;

        //inter error area
        [Description("Error_AI_Inter_ADCInitFailed")]
        public static readonly int Error_AI_Inter_ADCInitFailed = ErrorCodeOffset_AI - 50;
        /// <summary>
        /// The inner area starts its indices at 50, so the entry above it is -10150 and this one is
        /// -10151. Keeping the inner codes at index 50 and up leaves room for the common area to
        /// grow by ten more entries without colliding.
        /// </summary>
        [Description("Error_AI_Inter_ADCSetChannelFailed")]
        public static readonly int Error_AI_Inter_ADCSetChannelFailed = ErrorCodeOffset_AI - 51;
        [Description("Error_AI_Inter_ADCSetSampleRateFailed")]
        public static readonly int Error_AI_Inter_ADCSetSampleRateFailed = ErrorCodeOffset_AI - 52;
        /// <summary>
        /// Value -10153.
        /// </summary>
        [Description("Error_AI_Inter_ADCEnableAdjustFailed")]
        public static readonly int Error_AI_Inter_ADCEnableAdjustFailed = ErrorCodeOffset_AI - 53;
        [Description("Error_AI_Inter_ADCSetAdjustDataFailed")]
        public static readonly int Error_AI_Inter_ADCSetAdjustDataFailed = ErrorCodeOffset_AI - 54;
        /// <summary>
        /// Value -10155.
        /// </summary>
        [Description("Error_AI_Inter_ADCStartFailed")]
        public static readonly int Error_AI_Inter_ADCStartFailed = ErrorCodeOffset_AI - 55;
        [Description("Error_AI_Inter_ADCStoptFailed")]
        public static readonly int Error_AI_Inter_ADCStoptFailed = ErrorCodeOffset_AI - 56;
        /// <summary>
        /// Value -10157, the last AI inner code. Nothing from -10158 to -10199 is assigned.
        /// </summary>
        [Description("Error_AI_Inter_RXInitFailed")]
        public static readonly int Error_AI_Inter_RXInitFailed = ErrorCodeOffset_AI - 57;

        //-10200~-10299  (-102) 为 AO 分配
        //common area
        [Description("ErrorCodeOffset_AO")]
        public static readonly int ErrorCodeOffset_AO = -10200;
        /// <summary>
        /// The AO block uses the same scheme under its own offset: -10200 - 1 gives -10201. Its
        /// indices do not line up with the AI block's, so entries with similar names in the two
        /// blocks differ by more than the 100 between the offsets.
        /// </summary>
        [Description("Error_AO_ChannelNumberInvalid")]
        public static readonly int Error_AO_ChannelNumberInvalid = ErrorCodeOffset_AO - 1;
        [Description("Error_AO_ChannelCountInvalid")]
        public static readonly int Error_AO_ChannelCountInvalid = ErrorCodeOffset_AO - 2;
        [Description("Error_AO_ChannelCountOverRang")]
        public static readonly int Error_AO_ChannelCountOverRang = ErrorCodeOffset_AO - 3;
        [Description("Error_AO_ChannelIndexOverRange")]
        public static readonly int Error_AO_ChannelIndexOverRange = ErrorCodeOffset_AO - 4;
        /// <summary>
        /// Value -10205.
        /// </summary>
        [Description("Error_AO_VoltageRangInvalid")]
        public static readonly int Error_AO_VoltageRangInvalid = ErrorCodeOffset_AO - 5;
        [Description("Error_AO_CurrentRangeInvalid")]
        public static readonly int Error_AO_CurrentRangeInvalid = ErrorCodeOffset_AO - 6;
        [Description("Error_AO_TerminalInvalid")]
        public static readonly int Error_AO_TerminalInvalid = ErrorCodeOffset_AO - 7;
        [Description("Error_AO_CoupingInvalid")]
        public static readonly int Error_AO_CoupingInvalid = ErrorCodeOffset_AO - 8;
        [Description("Error_AO_TimeBaseSourceInvalid")]
        public static readonly int Error_AO_TimeBaseSourceInvalid = ErrorCodeOffset_AO - 9;
        [Description("Error_AO_SampleClockSourceInvalid")]
        public static readonly int Error_AO_SampleClockSourceInvalid = ErrorCodeOffset_AO - 10;
        /// <summary>
        /// Value -10211.
        /// </summary>
        [Description("Error_AO_UpdateRateInvalid")]
        public static readonly int Error_AO_UpdateRateInvalid = ErrorCodeOffset_AO - 11;
        [Description("Error_AO_UnSupportSampleMode")]
        public static readonly int Error_AO_UnSupportSampleMode = ErrorCodeOffset_AO - 12;
        [Description("Error_AO_SamplesToUpdateInvalid")]
        public static readonly int Error_AO_SamplesToUpdateInvalid = ErrorCodeOffset_AO - 13;
        [Description("Error_AO_SamplesToUpdateOverRange")]
        public static readonly int Error_AO_SamplesToUpdateOverRange = ErrorCodeOffset_AO - 14;
        [Description("Error_AO_ReTriggerCountInvalid")]
        public static readonly int Error_AO_ReTriggerCountInvalid = ErrorCodeOffset_AO - 15;
        [Description("Error_AO_TriggerDelayInvalid")]
        public static readonly int Error_AO_TriggerDelayInvalid = ErrorCodeOffset_AO - 16;
        [Description("Error_AO_TriggerTypeInvalid")]
        public static readonly int Error_AO_TriggerTypeInvalid = ErrorCodeOffset_AO - 17;
        /// <summary>
        /// Value -10218.
        /// </summary>
        [Description("Error_AO_TriggerModeInvalid")]
        public static readonly int Error_AO_TriggerModeInvalid = ErrorCodeOffset_AO - 18;
        [Description("Error_AO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_AO_DigitalTriggerSourceInvalid = ErrorCodeOffset_AO - 19;
        [Description("Error_AO_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AO_AnalogTriggerSourceInvalid = ErrorCodeOffset_AO - 20;
        [Description("Error_AO_AnalogTriggerThresholdInvalid")]
        public static readonly int Error_AO_AnalogTriggerThresholdInvalid = ErrorCodeOffset_AO - 21;
        [Description("Error_AO_BufferSizeInvalid")]
        public static readonly int Error_AO_BufferSizeInvalid = ErrorCodeOffset_AO - 22;
        [Description("Error_AO_DiagnoseFailed")]
        public static readonly int Error_AO_DiagnoseFailed = ErrorCodeOffset_AO - 23;
        [Description("Error_AO_TLastNotAligned")]
        public static readonly int Error_AO_TLastNotAligned = ErrorCodeOffset_AO - 24;
        [Description("Error_AO_TriggerStateNotMatch")]
        public static readonly int Error_AO_TriggerStateNotMatch = ErrorCodeOffset_AO - 25;
        [Description("Error_AO_NotStart")]
        public static readonly int Error_AO_NotStart = ErrorCodeOffset_AO - 26;
        /// <summary>
        /// Value -10227. The Description text matches the field name, spelling included, so that
        /// exact text is what GetErrorCodeMessage returns for this code.
        /// </summary>
        [Description("Error_AO_WtiteDataTimeOut")]
        public static readonly int Error_AO_WtiteDataTimeOut = ErrorCodeOffset_AO - 27;
        [Description("Error_AO_BufferPointerIsNull")]
        public static readonly int Error_AO_BufferPointerIsNull = ErrorCodeOffset_AO - 28;
        [Description("Error_AO_DataAddressIsNull")]
        public static readonly int Error_AO_DataAddressIsNull = ErrorCodeOffset_AO - 29;
        [Description("Error_AO_BufferUnderflow")]
        public static readonly int Error_AO_BufferUnderflow = ErrorCodeOffset_AO - 30;
        [Description("Error_AO_TimeOut")]
        public static readonly int Error_AO_TimeOut = ErrorCodeOffset_AO - 31;
        [Description("Error_AO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_AO_PleaseWritedDataBeforeStart = ErrorCodeOffset_AO - 32;
        /// <summary>
        /// Value -10233, the last AO common code.
        /// </summary>
        [Description("Error_AO_WriteSinglePointFailed")]
        public static readonly int Error_AO_WriteSinglePointFailed = ErrorCodeOffset_AO - 33;

        //inter error area
        [Description("Error_AO_Inter_DACInitFailed")]
        public static readonly int Error_AO_Inter_DACInitFailed = ErrorCodeOffset_AO - 50;
        /// <summary>
        /// Inner AO codes start at index 50 as in the AI block. This one is -10200 - 51 = -10251.
        /// </summary>
        [Description("Error_AO_Inter_DACSetChannelFailed")]
        public static readonly int Error_AO_Inter_DACSetChannelFailed = ErrorCodeOffset_AO - 51;
        [Description("Error_AO_Inter_DACSetSampleRateFailed")]
        public static readonly int Error_AO_Inter_DACSetSampleRateFailed = ErrorCodeOffset_AO - 52;
        [Description("Error_AO_Inter_DACEnableAdjustFailed")]
        public static readonly int Error_AO_Inter_DACEnableAdjustFailed = ErrorCodeOffset_AO - 53;
        [Description("Error_AO_Inter_DACSetAdjustDataFailed")]
        public static readonly int Error_AO_Inter_DACSetAdjustDataFailed = ErrorCodeOffset_AO - 54;
        [Description("Error_AO_Inter_DACStartFailed")]
        public static readonly int Error_AO_Inter_DACStartFailed = ErrorCodeOffset_AO - 55;
        [Description("Error_AO_Inter_DACStoptFailed")]
        public static readonly int Error_AO_Inter_DACStoptFailed = ErrorCodeOffset_AO - 56;
        /// <summary>
        /// Value -10257, the last AO inner code.
        /// </summary>
        [Description("Error_AO_Inter_TXInitFailed")]
        public static readonly int Error_AO_Inter_TXInitFailed = ErrorCodeOffset_AO - 57;

        //-10300~-10399  (-103) 为 DI 分配
        //common area
        [Description("ErrorCodeOffset_DI")]
        public static readonly int ErrorCodeOffset_DI = -10300;
        /// <summary>
        /// The DI block counts down from -10300, so this value is -10301.
        /// </summary>
        [Description("Error_DI_LineNumberInvalid")]
        public static readonly int Error_DI_LineNumberInvalid = ErrorCodeOffset_DI - 1;
        [Description("Error_DI_LineCountInvalid")]
        public static readonly int Error_DI_LineCountInvalid = ErrorCodeOffset_DI - 2;
        [Description("Error_DI_LineCountOverRang")]
        public static readonly int Error_DI_LineCountOverRang = ErrorCodeOffset_DI - 3;
        [Description("Error_DI_LineIndexOverRange")]
        public static readonly int Error_DI_LineIndexOverRange = ErrorCodeOffset_DI - 4;
        /// <summary>
        /// Value -10305.
        /// </summary>
        [Description("Error_DI_PortNumberInvalid")]
        public static readonly int Error_DI_PortNumberInvalid = ErrorCodeOffset_DI - 5;
        [Description("Error_DI_PortCountInvalid")]
        public static readonly int Error_DI_PortCountInvalid = ErrorCodeOffset_DI - 6;
        [Description("Error_DI_PortCountOverRang")]
        public static readonly int Error_DI_PortCountOverRang = ErrorCodeOffset_DI - 7;
        [Description("Error_DI_PortIndexOverRange")]
        public static readonly int Error_DI_PortIndexOverRange = ErrorCodeOffset_DI - 8;
        [Description("Error_DI_TimeBaseSourceInvalid")]
        public static readonly int Error_DI_TimeBaseSourceInvalid = ErrorCodeOffset_DI - 9;
        [Description("Error_DI_SampleClockSourceInvalid")]
        public static readonly int Error_DI_SampleClockSourceInvalid = ErrorCodeOffset_DI - 10;
        /// <summary>
        /// Value -10311.
        /// </summary>
        [Description("Error_DI_SampleRateInvalid")]
        public static readonly int Error_DI_SampleRateInvalid = ErrorCodeOffset_DI - 11;
        [Description("Error_DI_UnSupportSampleMode")]
        public static readonly int Error_DI_UnSupportSampleMode = ErrorCodeOffset_DI - 12;
        [Description("Error_DI_SamplesToAcquireInvalid")]
        public static readonly int Error_DI_SamplesToAcquireInvalid = ErrorCodeOffset_DI - 13;
        [Description("Error_DI_SamplesToAcquireOverRange")]
        public static readonly int Error_DI_SamplesToAcquireOverRange = ErrorCodeOffset_DI - 14;
        [Description("Error_DI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_DI_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_DI - 15;
        [Description("Error_DI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_DI_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_DI - 16;
        /// <summary>
        /// Value -10317.
        /// </summary>
        [Description("Error_DI_PreTriggerSamplesInvalid")]
        public static readonly int Error_DI_PreTriggerSamplesInvalid = ErrorCodeOffset_DI - 17;
        [Description("Error_DI_ReTriggerCountInvalid")]
        public static readonly int Error_DI_ReTriggerCountInvalid = ErrorCodeOffset_DI - 18;
        [Description("Error_DI_TriggerDelayInvalid")]
        public static readonly int Error_DI_TriggerDelayInvalid = ErrorCodeOffset_DI - 19;
        [Description("Error_DI_TriggerTypeInvalid")]
        public static readonly int Error_DI_TriggerTypeInvalid = ErrorCodeOffset_DI - 20;
        [Description("Error_DI_TriggerModeInvalid")]
        public static readonly int Error_DI_TriggerModeInvalid = ErrorCodeOffset_DI - 21;
        [Description("Error_DI_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DI_DigitalTriggerSourceInvalid = ErrorCodeOffset_DI - 22;
        /// <summary>
        /// Value -10323.
        /// </summary>
        [Description("Error_DI_BufferSizeInvalid")]
        public static readonly int Error_DI_BufferSizeInvalid = ErrorCodeOffset_DI - 23;
        [Description("Error_DI_DiagnoseFailed")]
        public static readonly int Error_DI_DiagnoseFailed = ErrorCodeOffset_DI - 24;
        [Description("Error_DI_TLastNotAligned")]
        public static readonly int Error_DI_TLastNotAligned = ErrorCodeOffset_DI - 25;
        [Description("Error_DI_TriggerStateNotMatch")]
        public static readonly int Error_DI_TriggerStateNotMatch = ErrorCodeOffset_DI - 26;
        [Description("Error_DI_NotStart")]
        public static readonly int Error_DI_NotStart = ErrorCodeOffset_DI - 27;
        /// <summary>
        /// Value -10328.
        /// </summary>
        [Description("Error_DI_ReadDataTimeOut")]
        public static readonly int Error_DI_ReadDataTimeOut = ErrorCodeOffset_DI - 28;
        [Description("Error_DI_BufferPointerIsNull")]
        public static readonly int Error_DI_BufferPointerIsNull = ErrorCodeOffset_DI - 29;
        [Description("Error_DI_DataAddressIsNull")]
        public static readonly int Error_DI_DataAddressIsNull = ErrorCodeOffset_DI - 30;
        [Description("Error_DI_BufferOverflow")]
        public static readonly int Error_DI_BufferOverflow = ErrorCodeOffset_DI - 31;
        /// <summary>
        /// Value -10332, the last DI common code. The next DI field, in the inner area, is -10300 -
        /// 50 = -10350, and it is the only DI inner entry.
        /// </summary>
        [Description("Error_DI_TimeOut")]
        public static readonly int Error_DI_TimeOut = ErrorCodeOffset_DI - 32;

        //inter error area
        [Description("Error_DI_Inter_RXInitFailed")]
        public static readonly int Error_DI_Inter_RXInitFailed = ErrorCodeOffset_DI - 50;
        //-10400~-10499  (-104) 为 DO 分配
        //common area
        [Description("ErrorCodeOffset_DO")]
        public static readonly int ErrorCodeOffset_DO = -10400;
        /// <summary>
        /// ErrorCodeOffset_DO is set to -10400 just above, so this value is -10401.
        /// </summary>
        [Description("Error_DO_LineNumberInvalid")]
        public static readonly int Error_DO_LineNumberInvalid = ErrorCodeOffset_DO - 1;
        [Description("Error_DO_LineCountInvalid")]
        public static readonly int Error_DO_LineCountInvalid = ErrorCodeOffset_DO - 2;
        [Description("Error_DO_LineCountOverRang")]
        public static readonly int Error_DO_LineCountOverRang = ErrorCodeOffset_DO - 3;
        [Description("Error_DO_LineIndexOverRange")]
        public static readonly int Error_DO_LineIndexOverRange = ErrorCodeOffset_DO - 4;
        /// <summary>
        /// Value -10405.
        /// </summary>
        [Description("Error_DO_PortNumberInvalid")]
        public static readonly int Error_DO_PortNumberInvalid = ErrorCodeOffset_DO - 5;
        [Description("Error_DO_PortCountInvalid")]
        public static readonly int Error_DO_PortCountInvalid = ErrorCodeOffset_DO - 6;
        [Description("Error_DO_PortCountOverRang")]
        public static readonly int Error_DO_PortCountOverRang = ErrorCodeOffset_DO - 7;
        [Description("Error_DO_PortIndexOverRange")]
        public static readonly int Error_DO_PortIndexOverRange = ErrorCodeOffset_DO - 8;
        [Description("Error_DO_TimeBaseSourceInvalid")]
        public static readonly int Error_DO_TimeBaseSourceInvalid = ErrorCodeOffset_DO - 9;
        [Description("Error_DO_SampleClockSourceInvalid")]
        public static readonly int Error_DO_SampleClockSourceInvalid = ErrorCodeOffset_DO - 10;
        /// <summary>
        /// Value -10411.
        /// </summary>
        [Description("Error_DO_UpdateRateInvalid")]
        public static readonly int Error_DO_UpdateRateInvalid = ErrorCodeOffset_DO - 11;
        [Description("Error_DO_UnSupportSampleMode")]
        public static readonly int Error_DO_UnSupportSampleMode = ErrorCodeOffset_DO - 12;
        [Description("Error_DO_SamplesToUpdateInvalid")]
        public static readonly int Error_DO_SamplesToUpdateInvalid = ErrorCodeOffset_DO - 13;
        [Description("Error_DO_SamplesToUpdateOverRange")]
        public static readonly int Error_DO_SamplesToUpdateOverRange = ErrorCodeOffset_DO - 14;
        [Description("Error_DO_ReTriggerCountInvalid")]
        public static readonly int Error_DO_ReTriggerCountInvalid = ErrorCodeOffset_DO - 15;
        [Description("Error_DO_TriggerDelayInvalid")]
        public static readonly int Error_DO_TriggerDelayInvalid = ErrorCodeOffset_DO - 16;
        /// <summary>
        /// Value -10417.
        /// </summary>
        [Description("Error_DO_TriggerTypeInvalid")]
        public static readonly int Error_DO_TriggerTypeInvalid = ErrorCodeOffset_DO - 17;
        [Description("Error_DO_TriggerModeInvalid")]
        public static readonly int Error_DO_TriggerModeInvalid = ErrorCodeOffset_DO - 18;
        [Description("Error_DO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_DO_DigitalTriggerSourceInvalid = ErrorCodeOffset_DO - 19;
        [Description("Error_DO_BufferSizeInvalid")]
        public static readonly int Error_DO_BufferSizeInvalid = ErrorCodeOffset_DO - 20;
        [Description("Error_DO_DiagnoseFailed")]
        public static readonly int Error_DO_DiagnoseFailed = ErrorCodeOffset_DO - 21;
        [Description("Error_DO_TLastNotAligned")]
        public static readonly int Error_DO_TLastNotAligned = ErrorCodeOffset_DO - 22;
        [Description("Error_DO_TriggerStateNotMatch")]
        public static readonly int Error_DO_TriggerStateNotMatch = ErrorCodeOffset_DO - 23;
        [Description("Error_DO_NotStart")]
        public static readonly int Error_DO_NotStart = ErrorCodeOffset_DO - 24;
        /// <summary>
        /// Value -10425.
        /// </summary>
        [Description("Error_DO_WtiteDataTimeOut")]
        public static readonly int Error_DO_WtiteDataTimeOut = ErrorCodeOffset_DO - 25;
        [Description("Error_DO_BufferPointerIsNull")]
        public static readonly int Error_DO_BufferPointerIsNull = ErrorCodeOffset_DO - 26;
        [Description("Error_DO_DataAddressIsNull")]
        public static readonly int Error_DO_DataAddressIsNull = ErrorCodeOffset_DO - 27;
        [Description("Error_DO_BufferUnderflow")]
        public static readonly int Error_DO_BufferUnderflow = ErrorCodeOffset_DO - 28;
        [Description("Error_DO_TimeOut")]
        public static readonly int Error_DO_TimeOut = ErrorCodeOffset_DO - 29;
        /// <summary>
        /// Value -10430, the last DO common code. The DO inner field below it uses index 50, giving
        /// -10450.
        /// </summary>
        [Description("Error_DO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_DO_PleaseWritedDataBeforeStart = ErrorCodeOffset_DO - 30;

        //inter error area
        [Description("Error_DO_Inter_TXInitFailed")]
        public static readonly int Error_DO_Inter_TXInitFailed = ErrorCodeOffset_DO - 50;
        //-10500~-10599  (-105) 为 CIO 分配
        //common area
        [Description("ErrorCodeOffset_CIO")]
        public static readonly int ErrorCodeOffset_CIO = -10500;
        /// <summary>
        /// The CIO block starts at -10500, so this value is -10501.
        /// </summary>
        [Description("Error_CIO_ChannelInvalid")]
        public static readonly int Error_CIO_ChannelInvalid = ErrorCodeOffset_CIO - 1;
        [Description("Error_CIO_ChannelIsReserved")]
        public static readonly int Error_CIO_ChannelIsReserved = ErrorCodeOffset_CIO - 2;
        [Description("Error_CIO_ConfigInitCountFailed")]
        public static readonly int Error_CIO_ConfigInitCountFailed = ErrorCodeOffset_CIO - 3;
        [Description("Error_CIO_ConfigDirectionFailed")]
        public static readonly int Error_CIO_ConfigDirectionFailed = ErrorCodeOffset_CIO - 4;
        [Description("Error_CIO_ConfigCounterTypeFailed")]
        public static readonly int Error_CIO_ConfigCounterTypeFailed = ErrorCodeOffset_CIO - 5;
        /// <summary>
        /// Value -10506. The double underscore is part of the field name, so GetErrorCodeName
        /// returns it unchanged.
        /// </summary>
        [Description("Error_CIO__TimeBaseSourceInvalid")]
        public static readonly int Error_CIO__TimeBaseSourceInvalid = ErrorCodeOffset_CIO - 6;
        [Description("Error_CIO_SampleClockSourceInvalid")]
        public static readonly int Error_CIO_SampleClockSourceInvalid = ErrorCodeOffset_CIO - 7;
        [Description("Error_CIO_SampleRateInvalid")]
        public static readonly int Error_CIO_SampleRateInvalid = ErrorCodeOffset_CIO - 8;
        [Description("Error_CIO_UnSupportSampleMode")]
        public static readonly int Error_CIO_UnSupportSampleMode = ErrorCodeOffset_CIO - 9;
        [Description("Error_CIO_SamplesToAcquireInvalid")]
        public static readonly int Error_CIO_SamplesToAcquireInvalid = ErrorCodeOffset_CIO - 10;
        [Description("Error_CIO_SamplesToAcquireOverRange")]
        public static readonly int Error_CIO_SamplesToAcquireOverRange = ErrorCodeOffset_CIO - 11;
        [Description("Error_CIO_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_CIO_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_CIO - 12;
        /// <summary>
        /// Value -10513.
        /// </summary>
        [Description("Error_CIO_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_CIO_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_CIO - 13;
        [Description("Error_CIO_PreTriggerSamplesInvalid")]
        public static readonly int Error_CIO_PreTriggerSamplesInvalid = ErrorCodeOffset_CIO - 14;
        [Description("Error_CIO_ReTriggerCountInvalid")]
        public static readonly int Error_CIO_ReTriggerCountInvalid = ErrorCodeOffset_CIO - 15;
        [Description("Error_CIO_TriggerDelayInvalid")]
        public static readonly int Error_CIO_TriggerDelayInvalid = ErrorCodeOffset_CIO - 16;
        [Description("Error_CIO_TriggerTypeInvalid")]
        public static readonly int Error_CIO_TriggerTypeInvalid = ErrorCodeOffset_CIO - 17;
        [Description("Error_CIO_TriggerModeInvalid")]
        public static readonly int Error_CIO_TriggerModeInvalid = ErrorCodeOffset_CIO - 18;
        [Description("Error_CIO_DigitalTriggerSourceInvalid")]
        public static readonly int Error_CIO_DigitalTriggerSourceInvalid = ErrorCodeOffset_CIO - 19;
        /// <summary>
        /// Value -10520.
        /// </summary>
        [Description("Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportFrequencyOrPeriodMeasure = ErrorCodeOffset_CIO - 20;
        [Description("Error_CIO_ConfigInitDelayFailed")]
        public static readonly int Error_CIO_ConfigInitDelayFailed = ErrorCodeOffset_CIO - 21;
        [Description("Error_CIO_ConfigIdleStateFailed")]
        public static readonly int Error_CIO_ConfigIdleStateFailed = ErrorCodeOffset_CIO - 22;
        [Description("Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure")]
        public static readonly int Error_CIO_ClockTypeDoesNotSupportFrequencyOrPeriodMeasure = ErrorCodeOffset_CIO - 23;
        /// <summary>
        /// Value -10524. The number comes only from the index, so this field falls in the common
        /// area of the block even though "Inter" appears in its name.
        /// </summary>
        [Description("Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid")]
        public static readonly int Error_CIO_Inter_ReadFrequencyOrPeriodMeasureDataInvalid = ErrorCodeOffset_CIO - 24;
        [Description("Error_CIO_ReadValueTimeOut")]
        public static readonly int Error_CIO_ReadValueTimeOut = ErrorCodeOffset_CIO - 25;
        [Description("Error_CIO_NoDataWrittenYet")]
        public static readonly int Error_CIO_NoDataWrittenYet = ErrorCodeOffset_CIO - 26;
        [Description("Error_CIO_SetWorkModeFailed")]
        public static readonly int Error_CIO_SetWorkModeFailed = ErrorCodeOffset_CIO - 27;
        [Description("Error_CIO_SampleModeDoesNotSupportEncoder")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportEncoder = ErrorCodeOffset_CIO - 28;
        /// <summary>
        /// Value -10529.
        /// </summary>
        [Description("Error_CIO_DelayTooShort")]
        public static readonly int Error_CIO_DelayTooShort = ErrorCodeOffset_CIO - 29;
        [Description("Error_CIO_TimebaseConfigFailed")]
        public static readonly int Error_CIO_TimebaseConfigFailed = ErrorCodeOffset_CIO - 30;
        [Description("Error_CIO_ConfigReverseFailed")]
        public static readonly int Error_CIO_ConfigReverseFailed = ErrorCodeOffset_CIO - 31;
        [Description("Error_CIO_ReadValueFailed")]
        public static readonly int Error_CIO_ReadValueFailed = ErrorCodeOffset_CIO - 32;
        [Description("Error_CIO_BufferOverflow")]
        public static readonly int Error_CIO_BufferOverflow = ErrorCodeOffset_CIO - 33;
        /// <summary>
        /// Value -10534, the last CIO common code.
        /// </summary>
        [Description("Error_CIO_PleaseWritedDataBeforeStart")]
        public static readonly int Error_CIO_PleaseWritedDataBeforeStart = ErrorCodeOffset_CIO - 34;

        //inter error area
        [Description("Error_CIO_Inter_RXInitFailed")]
        public static readonly int Error_CIO_Inter_RXInitFailed = ErrorCodeOffset_CIO - 50;
        /// <summary>
        /// Value -10551. It follows Error_CIO_Inter_RXInitFailed at -10550.
        /// </summary>
        [Description("Error_CIO_Inter_TXInitFailed")]
        public static readonly int Error_CIO_Inter_TXInitFailed = ErrorCodeOffset_CIO - 51;
        //-10600~-10699  (-106) 为 PFISignalRoute 分配
        //common area
        [Description("ErrorCodeOffset_PFI")]
        public static readonly int ErrorCodeOffset_PFI = -10600;
        /// <summary>
        /// This block counts down from -10600, giving -10601. GetErrorCodeName(-10601) returns this
        /// field even though its name begins with DIO, because the lookup matches by value.
        /// </summary>
        [Description("Error_DIO_LineIsReserved")]
        public static readonly int Error_DIO_LineIsReserved = ErrorCodeOffset_PFI - 1;
        [Description("Error_PFI_LineInvalid")]
        public static readonly int Error_PFI_LineInvalid = ErrorCodeOffset_PFI - 2;
        /// <summary>
        /// Value -10603.
        /// </summary>
        [Description("Error_PFI_LineIsReserved")]
        public static readonly int Error_PFI_LineIsReserved = ErrorCodeOffset_PFI - 3;
        [Description("Error_PXITrgger_LineInvalid")]
        public static readonly int Error_PXITrgger_LineInvalid = ErrorCodeOffset_PFI - 4;
        /// <summary>
        /// Value -10605, the last code in this block.
        /// </summary>
        [Description("Error_PXITrgger_LineIsReserved")]
        public static readonly int Error_PXITrgger_LineIsReserved = ErrorCodeOffset_PFI - 5;

        //-11000~-11099
        //common area
        [Description("ErrorCodeOffset_AWG")]
        public static readonly int ErrorCodeOffset_AWG = -11000;
        /// <summary>
        /// The AWG block starts at -11000, and this value is -11001. The offset is a field too, so
        /// -11000 itself resolves to "ErrorCodeOffset_AWG".
        /// </summary>
        [Description("ErrorInvalidParam")]
        public static readonly int ErrorInvalidParam = ErrorCodeOffset_AWG - 1;
        [Description("ErrorOpenDeviceFailed")]
        public static readonly int ErrorOpenDeviceFailed = ErrorCodeOffset_AWG - 2;
        [Description("ErrorCardNumberNotExistInDeviceManager")]
        public static readonly int ErrorCardNumberNotExistInDeviceManager = ErrorCodeOffset_AWG - 3;
        /// <summary>
        /// Value -11004.
        /// </summary>
        [Description("ErrorLMK04832InitFailed")]
        public static readonly int ErrorLMK04832InitFailed = ErrorCodeOffset_AWG - 4;
        [Description("ErrorLMK04832GetLockStatusFailed")]
        public static readonly int ErrorLMK04832GetLockStatusFailed = ErrorCodeOffset_AWG - 5;
        [Description("ErrorLMK04832NotLocked")]
        public static readonly int ErrorLMK04832NotLocked = ErrorCodeOffset_AWG - 6;
        [Description("ErrorTxInitFailed")]
        public static readonly int ErrorTxInitFailed = ErrorCodeOffset_AWG - 7;
        [Description("ErrorPointerNotNull")]
        public static readonly int ErrorPointerNotNull = ErrorCodeOffset_AWG - 8;
        [Description("ErrorCardNotOpened")]
        public static readonly int ErrorCardNotOpened = ErrorCodeOffset_AWG - 9;
        /// <summary>
        /// Value -11010.
        /// </summary>
        [Description("ErrorChannelParam")]
        public static readonly int ErrorChannelParam = ErrorCodeOffset_AWG - 10;
        [Description("ErrorGenerationModeParam")]
        public static readonly int ErrorGenerationModeParam = ErrorCodeOffset_AWG - 11;
        [Description("ErrorSamplesParam")]
        public static readonly int ErrorSamplesParam = ErrorCodeOffset_AWG - 12;
        [Description("ErrorClockSource")]
        public static readonly int ErrorClockSource = ErrorCodeOffset_AWG - 13;
        /// <summary>
        /// Value -11014. This field's name has no Error prefix, and both lookups return it as
        /// declared.
        /// </summary>
        [Description("ExternalClockFrequencyParam")]
        public static readonly int ExternalClockFrequencyParam = ErrorCodeOffset_AWG - 14;
        [Description("ErrorExportSignalDestinationNotSupport")]
        public static readonly int ErrorExportSignalDestinationNotSupport = ErrorCodeOffset_AWG - 15;
        [Description("ErrorExportSignalDestinationReserved")]
        public static readonly int ErrorExportSignalDestinationReserved = ErrorCodeOffset_AWG - 16;
        [Description("ErrorExportSignalCannotRepeatConfig")]
        public static readonly int ErrorExportSignalCannotRepeatConfig = ErrorCodeOffset_AWG - 17;
        [Description("ErrorExportSignalConfig")]
        public static readonly int ErrorExportSignalConfig = ErrorCodeOffset_AWG - 18;
        /// <summary>
        /// Value -11019.
        /// </summary>
        [Description("ErrorPFIConfigFailed")]
        public static readonly int ErrorPFIConfigFailed = ErrorCodeOffset_AWG - 19;
        /// <summary>
        /// The index jumps from 19 to 21, so this value is -11021. No field holds -11020, and both
        /// public methods return an empty string for it.
        /// </summary>
        [Description("ErrorAWGStartFailed")]
        public static readonly int ErrorAWGStartFailed = ErrorCodeOffset_AWG - 21;
        [Description("ErrorDataSourceSlectFailed")]
        public static readonly int ErrorDataSourceSlectFailed = ErrorCodeOffset_AWG - 22;
        [Description("ErrorDDSSignalFreConfigFailed")]
        public static readonly int ErrorDDSSignalFreConfigFailed = ErrorCodeOffset_AWG - 23;
        [Description("ErrorControlLEDSetHighLowTicksFailed")]
        public static readonly int ErrorControlLEDSetHighLowTicksFailed = ErrorCodeOffset_AWG - 24;
        /// <summary>
        /// Value -11025.
        /// </summary>
        [Description("ErrorAWGStopFailed")]
        public static readonly int ErrorAWGStopFailed = ErrorCodeOffset_AWG - 25;
        [Description("ErrorGetGenerationStatusFailed")]
        public static readonly int ErrorGetGenerationStatusFailed = ErrorCodeOffset_AWG - 26;
        [Description("ErrorTxUnderflow")]
        public static readonly int ErrorTxUnderflow = ErrorCodeOffset_AWG - 27;
        [Description("ErrorCalcUpDownConverterParaFailed")]
        public static readonly int ErrorCalcUpDownConverterParaFailed = ErrorCodeOffset_AWG - 28;
        /// <summary>
        /// Value -11029. This is the only field whose Description differs from its name.
        /// GetErrorCodeName(-11029) returns "ErrorLMK04832CalcPllParamFailed", while
        /// GetErrorCodeMessage(-11029) returns the full sentence text.
        /// </summary>
        [Description("The following frequency range does not work. Please choose another suitable frequency，(241.25MHz~230.5556MHz),(208.5714MHz~207.5MHz),(193MHz~192.5MHz),(175.1545MHz~172.916MHz7),(160.8333MHz~159.6154MHz),(148.4615MHz~148.2143MHz),(60.8333MHz~60.3922MHz)")]
        public static readonly int ErrorLMK04832CalcPllParamFailed = ErrorCodeOffset_AWG - 29;
        [Description("ErrorLMK04832ConfigPLLFailed")]
        public static readonly int ErrorLMK04832ConfigPLLFailed = ErrorCodeOffset_AWG - 30;
        [Description("ErrorAWGChannelDelayParam")]
        public static readonly int ErrorAWGChannelDelayParam = ErrorCodeOffset_AWG - 31;
        [Description("ErrorCalcMixerParamFailed")]
        public static readonly int ErrorCalcMixerParamFailed = ErrorCodeOffset_AWG - 32;
        [Description("ErrorTxClearFailed")]
        public static readonly int ErrorTxClearFailed = ErrorCodeOffset_AWG - 33;
        /// <summary>
        /// Value -11034.
        /// </summary>
        [Description("ErrorTxConfigBufferFailed")]
        public static readonly int ErrorTxConfigBufferFailed = ErrorCodeOffset_AWG - 34;
        [Description("ErrorTxConfigOutputStrobelFailed")]
        public static readonly int ErrorTxConfigOutputStrobelFailed = ErrorCodeOffset_AWG - 35;
        [Description("ErrorTxConfigGenerationFailed")]
        public static readonly int ErrorTxConfigGenerationFailed = ErrorCodeOffset_AWG - 36;
        [Description("ErrorTxConfigSingleTransferBytesFailed")]
        public static readonly int ErrorTxConfigSingleTransferBytesFailed = ErrorCodeOffset_AWG - 37;
        [Description("ErrorTxConfigTriggerFailed")]
        public static readonly int ErrorTxConfigTriggerFailed = ErrorCodeOffset_AWG - 38;
        [Description("ErrorRoutingMatrixConfigFailed")]
        public static readonly int ErrorRoutingMatrixConfigFailed = ErrorCodeOffset_AWG - 39;
        /// <summary>
        /// Value -11040.
        /// </summary>
        [Description("ErrorDigitialGainParam")]
        public static readonly int ErrorDigitialGainParam = ErrorCodeOffset_AWG - 40;
        [Description("ErrorTriggerTypeParam")]
        public static readonly int ErrorTriggerTypeParam = ErrorCodeOffset_AWG - 41;
        [Description("ErrorDigitalTriggerParam")]
        public static readonly int ErrorDigitalTriggerParam = ErrorCodeOffset_AWG - 42;
        [Description("ErrorSendSoftwareTriggerFailed")]
        public static readonly int ErrorSendSoftwareTriggerFailed = ErrorCodeOffset_AWG - 43;
        [Description("ErrorBufferLengthParam")]
        public static readonly int ErrorBufferLengthParam = ErrorCodeOffset_AWG - 44;
        [Description("ErrorAWGDataSourceParam")]
        public static readonly int ErrorAWGDataSourceParam = ErrorCodeOffset_AWG - 45;
        [Description("ErrorBITFrequencyParam")]
        public static readonly int ErrorBITFrequencyParam = ErrorCodeOffset_AWG - 46;
        /// <summary>
        /// Value -11047.
        /// </summary>
        [Description("ErrorSampleRateParam")]
        public static readonly int ErrorSampleRateParam = ErrorCodeOffset_AWG - 47;
        [Description("ErrorStandardWaveformChannelID")]
        public static readonly int ErrorStandardWaveformChannelID = ErrorCodeOffset_AWG - 48;
        [Description("ErrorStandardWaveformConfigFailed")]
        public static readonly int ErrorStandardWaveformConfigFailed = ErrorCodeOffset_AWG - 49;
        [Description("ErrorResetAXISInterfaceFailed")]
        public static readonly int ErrorResetAXISInterfaceFailed = ErrorCodeOffset_AWG - 50;
        [Description("ErrorDDSPhaseOffset")]
        public static readonly int ErrorDDSPhaseOffset = ErrorCodeOffset_AWG - 51;
        /// <summary>
        /// Value -11052.
        /// </summary>
        [Description("ErrorInvalidCalibration")]
        public static readonly int ErrorInvalidCalibration = ErrorCodeOffset_AWG - 52;
        [Description("ErrorNotSupportAWG")]
        public static readonly int ErrorNotSupportAWG = ErrorCodeOffset_AWG - 53;
        [Description("ErrorEEPROMCalCRCFailed")]
        public static readonly int ErrorEEPROMCalCRCFailed = ErrorCodeOffset_AWG - 54;
        /// <summary>
        /// Value -11055, the last entry of the first AWG group.
        /// </summary>
        [Description("ErrorPLLNotLocked")]
        public static readonly int ErrorPLLNotLocked = ErrorCodeOffset_AWG - 55;

        //-11100~-11199
        [Description("ErrorDILineCountInvalid")]
        public static readonly int ErrorDILineCountInvalid = ErrorCodeOffset_AWG - 100;
        /// <summary>
        /// These fields still use ErrorCodeOffset_AWG, starting at index 100 instead of having a
        /// separate offset field. The field above is -11100 and this one is -11101. Because no
        /// offset field holds -11100, GetErrorCodeName(-11100) returns "ErrorDILineCountInvalid".
        /// </summary>
        [Description("ErrorDILineInvalid")]
        public static readonly int ErrorDILineInvalid = ErrorCodeOffset_AWG - 101;
        [Description("ErrorDOLineCountInvalid")]
        public static readonly int ErrorDOLineCountInvalid = ErrorCodeOffset_AWG - 102;
        /// <summary>
        /// Value -11103.
        /// </summary>
        [Description("ErrorDOLineInvalid")]
        public static readonly int ErrorDOLineInvalid = ErrorCodeOffset_AWG - 103;
        [Description("ErrorDIOStarted")]
        public static readonly int ErrorDIOStarted = ErrorCodeOffset_AWG - 104;
        /// <summary>
        /// Value -11105, the last code based on ErrorCodeOffset_AWG.
        /// </summary>
        [Description("ErrorDIONotStart")]
        public static readonly int ErrorDIONotStart = ErrorCodeOffset_AWG - 105;

        /// <summary>
        /// From here on, bases are small numbers from -100 to -1200, plus -3001 and -100000, all
        /// outside the -10000 range. The form "-n + offset" gives the same value as "offset - n".
        /// </summary>
        [Description("ANALOG_TRIGGER_ERROR_CODE_OFFSET")]
        public static readonly int ANALOG_TRIGGER_ERROR_CODE_OFFSET = -100;
        /// <summary>
        /// -1 + -100 gives -101.
        /// </summary>
        [Description("ANALOG_TRIGGER_POINT_IS_NULL")]
        public static readonly int ANALOG_TRIGGER_POINT_IS_NULL = -1 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [Description("ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE = -2 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -103.
        /// </summary>
        [Description("ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE = -3 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [Description("ANALOG_TRIGGER_REG_WRITE_FAILED")]
        public static readonly int ANALOG_TRIGGER_REG_WRITE_FAILED = -4 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -105.
        /// </summary>
        [Description("ANALOG_TRIGGER_DUMP_REG_READ_FAILED")]
        public static readonly int ANALOG_TRIGGER_DUMP_REG_READ_FAILED = -5 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        [Description("ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED")]
        public static readonly int ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED = -6 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -107, the last code on the -100 base.
        /// </summary>
        [Description("ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE")]
        public static readonly int ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE = -7 + ANALOG_TRIGGER_ERROR_CODE_OFFSET;

        /// <summary>
        /// The next base is -200, so the codes below it run from -201 to -206.
        /// </summary>
        [Description("COUNTER_ERROR_CODE_OFFSET")]
        public static readonly int COUNTER_ERROR_CODE_OFFSET = -200;
        [Description("COUNTER_POINT_IS_NULL")]
        public static readonly int COUNTER_POINT_IS_NULL = -1 + COUNTER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -202.
        /// </summary>
        [Description("COUNTER_REG_WRITE_FAILED")]
        public static readonly int COUNTER_REG_WRITE_FAILED = -2 + COUNTER_ERROR_CODE_OFFSET;
        [Description("COUNTER_DUMP_REG_READ_FAILED")]
        public static readonly int COUNTER_DUMP_REG_READ_FAILED = -3 + COUNTER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -204.
        /// </summary>
        [Description("COUNTER_PARAM_OUT_RANGE")]
        public static readonly int COUNTER_PARAM_OUT_RANGE = -4 + COUNTER_ERROR_CODE_OFFSET;
        [Description("COUNTER_IP_PARAM_ERROR")]
        public static readonly int COUNTER_IP_PARAM_ERROR = -5 + COUNTER_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -206.
        /// </summary>
        [Description("COUNTER_VERSION_NOT_MATCH")]
        public static readonly int COUNTER_VERSION_NOT_MATCH = -6 + COUNTER_ERROR_CODE_OFFSET;

        /// <summary>
        /// The base is -400, and the codes below it run from -401 to -404.
        /// </summary>
        [Description("PARALLELDI_ERROR_CODE_OFFSET")]
        public static readonly int PARALLELDI_ERROR_CODE_OFFSET = -400;
        [Description("PARALLELDI_POINT_IS_NULL")]
        public static readonly int PARALLELDI_POINT_IS_NULL = -1 + PARALLELDI_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -402.
        /// </summary>
        [Description("PARALLELDI_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDI_PARAM_OUT_RANGE = -2 + PARALLELDI_ERROR_CODE_OFFSET;
        [Description("PARALLELDI_REG_WRITE_FAILED")]
        public static readonly int PARALLELDI_REG_WRITE_FAILED = -3 + PARALLELDI_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -404.
        /// </summary>
        [Description("PARALLELDI_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDI_DUMP_REG_READ_FAILED = -4 + PARALLELDI_ERROR_CODE_OFFSET;

        /// <summary>
        /// The base is -500, and the codes below it run from -501 to -504.
        /// </summary>
        [Description("PARALLELDO_ERROR_CODE_OFFSET")]
        public static readonly int PARALLELDO_ERROR_CODE_OFFSET = -500;
        [Description("PARALLELDO_POINT_IS_NULL")]
        public static readonly int PARALLELDO_POINT_IS_NULL = -1 + PARALLELDO_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -502.
        /// </summary>
        [Description("PARALLELDO_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDO_PARAM_OUT_RANGE = -2 + PARALLELDO_ERROR_CODE_OFFSET;
        [Description("PARALLELDO_REG_WRITE_FAILED")]
        public static readonly int PARALLELDO_REG_WRITE_FAILED = -3 + PARALLELDO_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -504.
        /// </summary>
        [Description("PARALLELDO_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDO_DUMP_REG_READ_FAILED = -4 + PARALLELDO_ERROR_CODE_OFFSET;

        /// <summary>
        /// The base is -800, and the codes below it run from -801 to -805.
        /// </summary>
        [Description("PFI_ERROR_CODE_OFFSET")]
        public static readonly int PFI_ERROR_CODE_OFFSET = -800;
        [Description("PFI_INIT_REG_WRITE_FAILED")]
        public static readonly int PFI_INIT_REG_WRITE_FAILED = -1 + PFI_ERROR_CODE_OFFSET;
        [Description("PFI_DUMP_REG_READ_FAILED")]
        public static readonly int PFI_DUMP_REG_READ_FAILED = -2 + PFI_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -803.
        /// </summary>
        [Description("PFI_PARAM_OUT_OF_RANG")]
        public static readonly int PFI_PARAM_OUT_OF_RANG = -3 + PFI_ERROR_CODE_OFFSET;
        [Description("PFI_POINT_IS_NULL")]
        public static readonly int PFI_POINT_IS_NULL = -4 + PFI_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -805.
        /// </summary>
        [Description("PFI_IP_DISABLEFILTER")]
        public static readonly int PFI_IP_DISABLEFILTER = -5 + PFI_ERROR_CODE_OFFSET;

        /// <summary>
        /// The base is -1000, and the codes below it run from -1001 to -1004.
        /// </summary>
        [Description("RoutingMatrix_ERROR_CODE_OFFSET")]
        public static readonly int RoutingMatrix_ERROR_CODE_OFFSET = -1000;
        [Description("RoutingMatrix_PARAM_OUT_OF_RANGE")]
        public static readonly int RoutingMatrix_PARAM_OUT_OF_RANGE = -1 + RoutingMatrix_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -1002.
        /// </summary>
        [Description("RoutingMatrix_REG_WRITE_FAILED")]
        public static readonly int RoutingMatrix_REG_WRITE_FAILED = -2 + RoutingMatrix_ERROR_CODE_OFFSET;
        [Description("RoutingMatrix_DUMP_REG_READ_FAILED")]
        public static readonly int RoutingMatrix_DUMP_REG_READ_FAILED = -3 + RoutingMatrix_ERROR_CODE_OFFSET;
        /// <summary>
        /// Value -1004.
        /// </summary>
        [Description("RoutingMatrix_POINT_IS_NULL")]
        public static readonly int RoutingMatrix_POINT_IS_NULL = -4 + RoutingMatrix_ERROR_CODE_OFFSET;

        /// <summary>
        /// This base is -1100. Unlike the other bases, its first entry reuses the base value itself
        /// instead of subtracting one.
        /// </summary>
        [Description("RX_ENGINE_ERROR_CODE_BASE")]
        public static readonly int RX_ENGINE_ERROR_CODE_BASE = -1100;
        /// <summary>
        /// Both this field and RX_ENGINE_ERROR_CODE_BASE hold -1100, so that value has two names.
        /// GetFieldInfoByErrorCode returns whichever one the GetFields array lists first, and
        /// reflection does not promise declaration order. So GetErrorCodeName(-1100) may return
        /// either name.
        /// </summary>
        [Description("RX_ENGINE_HW_TRIIGER_UNENABLED")]
        public static readonly int RX_ENGINE_HW_TRIIGER_UNENABLED = RX_ENGINE_ERROR_CODE_BASE;
        /// <summary>
        /// Value -1101.
        /// </summary>
        [Description("RX_ENGINE_FPGA_MEMORY_OVERFLOW")]
        public static readonly int RX_ENGINE_FPGA_MEMORY_OVERFLOW = RX_ENGINE_ERROR_CODE_BASE - 1;
        [Description("RX_ENGINE_CHANNEL_CONFIGURATION_ERROR")]
        public static readonly int RX_ENGINE_CHANNEL_CONFIGURATION_ERROR = RX_ENGINE_ERROR_CODE_BASE - 2;
        [Description("RX_ENGINE_NO_REFERENCE_TRIGGER")]
        public static readonly int RX_ENGINE_NO_REFERENCE_TRIGGER = RX_ENGINE_ERROR_CODE_BASE - 3;
        /// <summary>
        /// Value -1104.
        /// </summary>
        [Description("RX_ENGINE_DATAMOVER_ERROR")]
        public static readonly int RX_ENGINE_DATAMOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 4;
        [Description("RX_FINITE_TRANSFER_IS_NOT_FINISHED")]
        public static readonly int RX_FINITE_TRANSFER_IS_NOT_FINISHED = RX_ENGINE_ERROR_CODE_BASE - 5;
        [Description("RX_ENGINE_TIME_EXPIRED")]
        public static readonly int RX_ENGINE_TIME_EXPIRED = RX_ENGINE_ERROR_CODE_BASE - 6;
        /// <summary>
        /// Value -1107.
        /// </summary>
        [Description("RX_ENGINE_PARAMETER_INVALID")]
        public static readonly int RX_ENGINE_PARAMETER_INVALID = RX_ENGINE_ERROR_CODE_BASE - 7;
        [Description("RX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int RX_ENGINE_INPUT_INFORMATION_IS_NULL = RX_ENGINE_ERROR_CODE_BASE - 8;
        [Description("RX_ENGINE_COMMAND_STATE_NOT_MATTH")]
        public static readonly int RX_ENGINE_COMMAND_STATE_NOT_MATTH = RX_ENGINE_ERROR_CODE_BASE - 9;
        /// <summary>
        /// Value -1110.
        /// </summary>
        [Description("RX_DATA_FORMAT_IS_NOT_RIGHT")]
        public static readonly int RX_DATA_FORMAT_IS_NOT_RIGHT = RX_ENGINE_ERROR_CODE_BASE - 10;
        /// <summary>
        /// The index skips 11, so this value is -1112, and -1111 resolves to an empty string.
        /// </summary>
        [Description("RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO")]
        public static readonly int RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO = RX_ENGINE_ERROR_CODE_BASE - 12;
        [Description("RX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int RX_ENGINE_SAMPLE_BYTES_IS_ZERO = RX_ENGINE_ERROR_CODE_BASE - 13;
        [Description("RX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int RX_ENGINE_DATA_BUFFER_LENGTH_WRONG = RX_ENGINE_ERROR_CODE_BASE - 14;
        /// <summary>
        /// Value -1115.
        /// </summary>
        [Description("RX_ENGINE_SAMPLE_RATE_IS_TOO_BIG")]
        public static readonly int RX_ENGINE_SAMPLE_RATE_IS_TOO_BIG = RX_ENGINE_ERROR_CODE_BASE - 15;
        [Description("RX_ENGINE_FPGA_DATA_MOVER_ERROR")]
        public static readonly int RX_ENGINE_FPGA_DATA_MOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 16;
        [Description("RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR")]
        public static readonly int RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR = RX_ENGINE_ERROR_CODE_BASE - 17;
        [Description("RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR")]
        public static readonly int RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR = RX_ENGINE_ERROR_CODE_BASE - 18;
        /// <summary>
        /// Value -1119, the last code on the -1100 base.
        /// </summary>
        [Description("RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE")]
        public static readonly int RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE = RX_ENGINE_ERROR_CODE_BASE - 19;

        /// <summary>
        /// The base is -1200, and the codes below it run from -1201 to -1216 with no gaps.
        /// </summary>
        [Description("TX_ENGINE_ERROR_CODE_BASE")]
        public static readonly int TX_ENGINE_ERROR_CODE_BASE = -1200;
        [Description("TX_ENGINE_TIME_EXPIRED")]
        public static readonly int TX_ENGINE_TIME_EXPIRED = TX_ENGINE_ERROR_CODE_BASE - 1;
        /// <summary>
        /// Value -1202.
        /// </summary>
        [Description("TX_ENGINE_UNDERFLOW")]
        public static readonly int TX_ENGINE_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 2;
        [Description("TX_ENGINE_STROBE_IS_ZERO")]
        public static readonly int TX_ENGINE_STROBE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 3;
        [Description("TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES")]
        public static readonly int TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES = TX_ENGINE_ERROR_CODE_BASE - 4;
        [Description("TX_ENGINE_DATA_MOVER_ERROR")]
        public static readonly int TX_ENGINE_DATA_MOVER_ERROR = TX_ENGINE_ERROR_CODE_BASE - 5;
        /// <summary>
        /// Value -1206.
        /// </summary>
        [Description("TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW")]
        public static readonly int TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 6;
        [Description("TX_ENGINE_DATA_MULTIRECORD_OVERFLOW")]
        public static readonly int TX_ENGINE_DATA_MULTIRECORD_OVERFLOW = TX_ENGINE_ERROR_CODE_BASE - 7;
        [Description("TX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int TX_ENGINE_INPUT_INFORMATION_IS_NULL = TX_ENGINE_ERROR_CODE_BASE - 8;
        [Description("TX_ENGINE_COMMAND_STATE_NOT_MATTH")]
        public static readonly int TX_ENGINE_COMMAND_STATE_NOT_MATTH = TX_ENGINE_ERROR_CODE_BASE - 9;
        /// <summary>
        /// Value -1210.
        /// </summary>
        [Description("TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 10;
        [Description("TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR")]
        public static readonly int TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR = TX_ENGINE_ERROR_CODE_BASE - 11;
        [Description("TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX")]
        public static readonly int TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX = TX_ENGINE_ERROR_CODE_BASE - 12;
        [Description("TX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_BYTES_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 13;
        /// <summary>
        /// Value -1214.
        /// </summary>
        [Description("TX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int TX_ENGINE_DATA_BUFFER_LENGTH_WRONG = TX_ENGINE_ERROR_CODE_BASE - 14;
        [Description("TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG")]
        public static readonly int TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG = TX_ENGINE_ERROR_CODE_BASE - 15;
        /// <summary>
        /// Value -1216.
        /// </summary>
        [Description("TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR")]
        public static readonly int TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR = TX_ENGINE_ERROR_CODE_BASE - 16;

        /// <summary>
        /// A bare literal, -3001, that is not built from any offset, so changing it shifts no other
        /// field.
        /// </summary>
        [Description("CLK_ENDPOINTS_NOT_SOPPOUTED")]
        public static readonly int CLK_ENDPOINTS_NOT_SOPPOUTED = -3001;

        //-100000~-100999  (-1000) 为 PLL DYNAMIC 分配

        [Description("PLL_DYNAMIC_BASE_ERROR_CODE")]
        public static readonly int PLL_DYNAMIC_BASE_ERROR_CODE = -100000;
        /// <summary>
        /// These codes use bitwise OR rather than subtraction. In two's complement, -100000 is
        /// 0xFFFE7960, whose low five bits are zero, so ORing in 0x01 adds 1 and gives -99999.
        /// </summary>
        [Description("PLL_DYNAMIC_UNLOCKED")]
        public static readonly int PLL_DYNAMIC_UNLOCKED = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x01);
        /// <summary>
        /// 0xFFFE7960 | 0x02 = 0xFFFE7962, which is -99998.
        /// </summary>
        [Description("PLL_DYNAMIC_VCO_OUT_RANFE")]
        public static readonly int PLL_DYNAMIC_VCO_OUT_RANFE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x02);
        /// <summary>
        /// Value -99997, from 0xFFFE7963.
        /// </summary>
        [Description("PLL_DYNAMIC_INPUT_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_INPUT_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x03);
        /// <summary>
        /// Value -99996, from 0xFFFE7964.
        /// </summary>
        [Description("PLL_DYNAMIC_PFD_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_PFD_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x04);
        /// <summary>
        /// Value -99995. OR equals addition here only because the base's low bits are clear. With a
        /// base of -100001 (0xFFFE795F), ORing in 0x01 would give the base itself and collide with
        /// it.
        /// </summary>
        [Description("PLL_DYNAMIC_OUT_OUTRANGE")]
        public static readonly int PLL_DYNAMIC_OUT_OUTRANGE = (PLL_DYNAMIC_BASE_ERROR_CODE | 0x05);
        #region 
        /// <summary>
        ///  根据errorCode获取对应的错误码名字
        /// </summary>
        public static string GetErrorCodeName(int errorCode)
        {
            // The helper returns null when no field holds errorCode.
            FieldInfo fieldInfo = GetFieldInfoByErrorCode(errorCode);
            // The null-conditional turns a missing field into null, and ?? replaces that with
            // string.Empty, so this method never returns null. For example, -11020 yields "".
            return fieldInfo?.Name ?? string.Empty;
        }
        /// <summary>
        /// 根据errorCode信息
        /// </summary>
        public static string GetErrorCodeMessage(int errorCode)
        {
            // Uses the same scan as GetErrorCodeName, so duplicate values such as -1100 resolve to
            // the same field in both methods.
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);
            // When no field matched, ?. makes the whole expression null instead of throwing, and
            // the null check below handles it.
            object[] descriptionAttributes = fieldInfo?.GetCustomAttributes(typeof(DescriptionAttribute), true);

            // The null check covers unknown codes, and the length check covers a matched field
            // without a DescriptionAttribute. Either way the method falls through to string.Empty.
            // Each field in this class carries exactly one DescriptionAttribute.
            if (descriptionAttributes != null && descriptionAttributes.Length > 0)
            {
                // 获取 Description 描述
                DescriptionAttribute descriptionAttribute = (DescriptionAttribute)descriptionAttributes[0];
                // DescriptionAttribute cannot be applied twice to one member, so index 0 is the
                // only entry. For all fields but the one at -11029, this text equals the field
                // name.
                return descriptionAttribute.Description;
            }
            // Unknown codes, such as 1 or -1111, end here with an empty string.
            return string.Empty;
        }
        /// <summary>
        /// 根据错误码获取 FieldInfo
        /// </summary>
        private static FieldInfo GetFieldInfoByErrorCode(int errorCode)
        {
            // 获取 SolbeNor 类的所有字段信息
            FieldInfo[] fields = typeof(SolbeNor).GetFields(BindingFlags.Static | BindingFlags.Public);

            // Each call builds a fresh field array and reads values through reflection until one
            // matches, so a lookup costs a pass over the fields and nothing is cached between
            // calls. Offset fields are included, since they are public static ints too.
            foreach (var field in fields)
            {
                // 获取错误码对应的值
                object fieldValue = field.GetValue(null);

                // 判断字段类型是否为 int 并且错误码匹配
                if (fieldValue is int && (int)fieldValue == errorCode)
                {
                    // The first match wins, so for a value shared by two fields the result depends
                    // on the array order GetFields returns.
                    return field;
                }
            }
            // Both public callers turn this null into string.Empty, so null never leaves the
            // class.
            return null;  // 如果没有找到对应的错误码，返回 null
        }
        #endregion
    }

}
