/*
 * Maps driver status codes to readable text by reflection. Each code is a public static int field
 * tagged with a DescriptionAttribute, and lookups scan those fields for a matching value.
 * JY5113Device compares driver statuses with NOError, and both it and PFIFilter pass failing codes
 * to GetErrorCodeMessage when building a JYDriverException. Codes are negative and grouped into
 * blocks: general, analog input, digital input, digital output, shared digital lines, PFI, and PXI
 * triggers.
 */
using System.ComponentModel;
using System.Reflection;

namespace JY5315
{
    /// <summary>
    /// 基础通讯层的错误代码定义
    /// </summary>
    internal class SolbeNor
    {
        /// <summary>
        /// Returns the field's identifier; for example, -10133 gives Error_AI_BufferOverrun, and an
        /// unknown code gives an empty string.
        /// </summary>
        public static string GetErrorCodeName(int errorCode)
        {
            // Both public methods share the same scan, so within one call the name or message
            // always comes from the field the scan found first.
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);
            return fieldInfo?.Name ?? string.Empty;
        }

        /// <summary>
        /// Returns the first DescriptionAttribute text of the matching field. When no field matches
        /// or it carries no description, the result is an empty string, so callers never receive
        /// null.
        /// </summary>
        public static string GetErrorCodeMessage(int errorCode)
        {
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);
            object[] attributes = null;
            // The null-conditional keeps attributes null for an unknown code, which the check
            // below turns into the empty result.
            attributes = fieldInfo?.GetCustomAttributes(typeof(DescriptionAttribute), true);

            if (attributes != null && attributes.Length > 0)
            {
                // Only the first attribute is read; every field in this class carries exactly one
                // Description.
                return ((DescriptionAttribute)attributes[0]).Description;
            }

            return string.Empty;
        }

        /// <summary>
        /// Linear scan over all public static fields on every call, reading and boxing each value;
        /// nothing is cached, so the cost grows with the number of codes.
        /// </summary>
        private static FieldInfo GetFieldInfoByErrorCode(int errorCode)
        {
            // A field added to this class must stay public and static to be found by value.
            FieldInfo[] fields = typeof(SolbeNor).GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (var field in fields)
            {
                // The type pattern skips any field whose value is not an int; static fields are
                // read with a null instance argument.
                if (field.GetValue(null) is int val && val == errorCode)
                {
                    // The first match wins. Some values are shared: NOError and Sucess are both 0,
                    // and Error_CardHandleFailed and Error_ReadEEPROMFailed are both -10003.
                    // Because reflection does not promise field order, the name reported for a
                    // shared value is not fixed by this code.
                    return field;
                }
            }
            // Null tells both public lookups that the code is unknown.
            return null;
        }

        #region 通用错误码
        /// <summary>
        /// JY5113Device wrappers compare driver statuses against this value, while its Release
        /// treats only negative statuses as failure.
        /// </summary>
        [Description("NOError")]
        public static readonly int NOError = 0x00000000;
        /// <summary>
        /// Same value and same description as NOError, so a lookup for 0 may report either name but
        /// always gives the message NOError.
        /// </summary>
        [Description("NOError")]
        public static readonly int Sucess = 0x00000000;
        /// <summary>
        /// General codes start at -10001 and count downward.
        /// </summary>
        [Description("Error_OpenCardFailed")]
        public static readonly int Error_OpenCardFailed = -10001;
        /// <summary>
        /// JY5113Device.Release raises its close failure with the raw status only, without looking
        /// up this text.
        /// </summary>
        [Description("Error_CloseCardFailed")]
        public static readonly int Error_CloseCardFailed = -10002;
        [Description("Error_CardHandleFailed")]
        public static readonly int Error_CardHandleFailed = -10003;
        /// <summary>
        /// Shares -10003 with Error_CardHandleFailed but has a different description, so
        /// GetErrorCodeMessage(-10003) returns whichever of the two the scan meets first.
        /// </summary>
        [Description("Error_ReadEEPROMFailed")]
        public static readonly int Error_ReadEEPROMFailed = -10003;
        #endregion \通用错误码

        #region 模拟量输入
        // ==================参数校验错误=================
        // --- 配置参数检查错误 ---
        [Description("Error_AI_SampleRateInvalid")]
        public static readonly int Error_AI_SampleRateInvalid = -10101;
        /// <summary>
        /// AI validation codes run from -10101 to -10111. Each entry's Description repeats the
        /// field name, and that text is what GetErrorCodeMessage returns.
        /// </summary>
        [Description("Error_AI_ChannelCountNotLessThanZero")]
        public static readonly int Error_AI_ChannelCountNotLessThanZero = -10102;
        [Description("Error_AI_ChannelCountOverRang")]
        public static readonly int Error_AI_ChannelCountOverRang = -10103;
        [Description("Error_AI_SampleModeInvalid")]
        public static readonly int Error_AI_SampleModeInvalid = -10104;
        [Description("Error_AI_SampleToAcquireInvalid")]
        public static readonly int Error_AI_SampleToAcquireInvalid = -10105;
        [Description("Error_AI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_AI_SamplesToAcquireNotLessPreTriggerSamples = -10106;
        [Description("Error_AI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_AI_SampleModeAndTriggerModeNotMatch = -10107;
        [Description("Error_AI_RangInvalid")]
        public static readonly int Error_AI_RangInvalid = -10108;
        [Description("Error_AI_SetBufferSizeInvalid")]
        public static readonly int Error_AI_SetBufferSizeInvalid = -10109;
        [Description("Error_AI_NotStart")]
        public static readonly int Error_AI_NotStart = -10110;
        [Description("Error_AI_ChannelInvalid")]
        public static readonly int Error_AI_ChannelInvalid = -10111;

        // ================底层错误码===================
        // ------- ADC 错误-------
        [Description("Error_AI_Inter_ADCInitFailed")]
        public static readonly int Error_AI_Inter_ADCInitFailed = -10112;

        /// <summary>
        /// The low-level AI codes continue the same range without a gap, from -10112 to -10131,
        /// before the non-Inter codes resume at -10132.
        /// </summary>
        [Description("Error_AI_Inter_ADCSetChannelFailed")]
        public static readonly int Error_AI_Inter_ADCSetChannelFailed = -10113;

        [Description("Error_AI_Inter_ADCSetSampleRateFailed")]
        public static readonly int Error_AI_Inter_ADCSetSampleRateFailed = -10114;

        [Description("Error_AI_Inter_ADCSetAdjustFailed")]
        public static readonly int Error_AI_Inter_ADCSetAdjustFailed = -10115;

        [Description("Error_AI_Inter_ADCStartFailed")]
        public static readonly int Error_AI_Inter_ADCStartFailed = -10116;

        // -------- RX 错误--------
        [Description("Error_AI_Inter_RXInitFailed")]
        public static readonly int Error_AI_Inter_RXInitFailed = -10117;

        /// <summary>
        /// RX codes -10117 to -10129 go from init through buffer, channel, acquisition and trigger
        /// setup to arm, stop, clear, read and buffer status check.
        /// </summary>
        [Description("Error_AI_Inter_RXConfigerBufferFailed")]
        public static readonly int Error_AI_Inter_RXConfigerBufferFailed = -10118;

        [Description("Error_AI_Inter_RXConfigChannelFailed")]
        public static readonly int Error_AI_Inter_RXConfigChannelFailed = -10119;

        [Description("Error_AI_Inter_RXConfigAquisitionFailed")]
        public static readonly int Error_AI_Inter_RXConfigAquisitionFailed = -10120;

        [Description("Error_AI_Inter_RXEnableHWTriggerFailed")]
        public static readonly int Error_AI_Inter_RXEnableHWTriggerFailed = -10121;

        [Description("Error_AI_Inter_RXConfigPreTriggerFailed")]
        public static readonly int Error_AI_Inter_RXConfigPreTriggerFailed = -10122;

        [Description("Error_AI_Inter_RXConfigRefTriggerFailed")]
        public static readonly int Error_AI_Inter_RXConfigRefTriggerFailed = -10123;

        [Description("Error_AI_Inter_RXConfigSingleTransferBytesFailed")]
        public static readonly int Error_AI_Inter_RXConfigSingleTransferBytesFailed = -10124;

        [Description("Error_AI_Inter_RXArmFailed")]
        public static readonly int Error_AI_Inter_RXArmFailed = -10125;

        [Description("Error_AI_Inter_RXStopFailed")]
        public static readonly int Error_AI_Inter_RXStopFailed = -10126;

        [Description("Error_AI_Inter_RXClearFailed")]
        public static readonly int Error_AI_Inter_RXClearFailed = -10127;

        [Description("Error_AI_Inter_RXReadDataFailed")]
        public static readonly int Error_AI_Inter_RXReadDataFailed = -10128;

        [Description("Error_AI_Inter_RXCheckBufferStatusFailed")]
        public static readonly int Error_AI_Inter_RXCheckBufferStatusFailed = -10129;

        // ---------- 配置PFI失败 ---------
        [Description("Error_AI_Inter_ConfigPFIFailed")]
        public static readonly int Error_AI_Inter_ConfigPFIFailed = -10130;

        // ---------- 配置路由矩阵 ---------
        [Description("Error_AI_Inter_ConfigRoutingMatrixFailed")]
        public static readonly int Error_AI_Inter_ConfigRoutingMatrixFailed = -10131;

        // --------- 读取超时 ---------
        [Description("Error_AI_ReadDateTimeOut")]
        public static readonly int Error_AI_ReadDateTimeOut = -10132;

        // --------- 数据不连续 ---------
        [Description("Error_AI_BufferOverrun")]
        public static readonly int Error_AI_BufferOverrun = -10133;

        /// <summary>
        /// Values -10134 to -10138 close the AI block; a new AI code needs an unused value, or
        /// lookup by value becomes ambiguous.
        /// </summary>
        [Description("Error_AI_AnalogTriggerSourceInvalid")]
        public static readonly int Error_AI_AnalogTriggerSourceInvalid = -10134;

        // -------- 触发电平配置错误 ---------
        [Description("Error_AI_AnalogTriggerThreshold")]
        public static readonly int Error_AI_AnalogTriggerThreshold = -10135;

        [Description("Error_AI_SamplesToAcquireOverRange")]
        public static readonly int Error_AI_SamplesToAcquireOverRange = -10136;

        [Description("Error_AI_SampleModeAndReTriggerNotMatch")]
        public static readonly int Error_AI_SampleModeAndReTriggerNotMatch = -10137;

        // ----- 软件反转：发送软触发失败(不是硬触发相关) --------
        [Description("Error_AI_Inter_RXSendSoftTriggerFailed")]
        public static readonly int Error_AI_Inter_RXSendSoftTriggerFailed = -10138;

        #endregion \模拟量输入

        #region 数字量输入
        // -------参数校验错误--------
        [Description("Error_DI_PortNumberInvalid")]
        public static readonly int Error_DI_PortNumberInvalid = -10301;
        /// <summary>
        /// DI codes occupy -10301 onward. Their numbers do not line up with AI; for example, RX
        /// init is -10117 for AI but -10307 for DI.
        /// </summary>
        [Description("Error_DI_PortCountInvalid")]
        public static readonly int Error_DI_PortCountInvalid = -10302;
        [Description("Error_DI_PortIsReserved")]
        public static readonly int Error_DI_PortIsReserved = -10303;
        [Description("Error_DI_ModeInvalid")]
        public static readonly int Error_DI_ModeInvalid = -10304;
        [Description("Error_DI_SampleRateInvalid")]
        public static readonly int Error_DI_SampleRateInvalid = -10305;
        [Description("Error_DI_SetChannelFailed")]
        public static readonly int Error_DI_SetChannelFailed = -10306;

        // 底层错误
        // -------- RX 错误--------
        [Description("Error_DI_Inter_RXInitFailed")]
        public static readonly int Error_DI_Inter_RXInitFailed = -10307;

        /// <summary>
        /// DI RX codes -10307 to -10319 follow the same order as the AI RX codes -10117 to -10129.
        /// </summary>
        [Description("Error_DI_Inter_RXConfigerBufferFailed")]
        public static readonly int Error_DI_Inter_RXConfigerBufferFailed = -10308;

        [Description("Error_DI_Inter_RXConfigChannelFailed")]
        public static readonly int Error_DI_Inter_RXConfigChannelFailed = -10309;

        [Description("Error_DI_Inter_RXConfigAquisitionFailed")]
        public static readonly int Error_DI_Inter_RXConfigAquisitionFailed = -10310;

        [Description("Error_DI_Inter_RXEnableHWTriggerFailed")]
        public static readonly int Error_DI_Inter_RXEnableHWTriggerFailed = -10311;

        [Description("Error_DI_Inter_RXConfigPreTriggerFailed")]
        public static readonly int Error_DI_Inter_RXConfigPreTriggerFailed = -10312;

        [Description("Error_DI_Inter_RXConfigRefTriggerFailed")]
        public static readonly int Error_DI_Inter_RXConfigRefTriggerFailed = -10313;

        [Description("Error_DI_Inter_RXConfigSingleTransferBytesFailed")]
        public static readonly int Error_DI_Inter_RXConfigSingleTransferBytesFailed = -10314;

        [Description("Error_DI_Inter_RXArmFailed")]
        public static readonly int Error_DI_Inter_RXArmFailed = -10315;

        [Description("Error_DI_Inter_RXStopFailed")]
        public static readonly int Error_DI_Inter_RXStopFailed = -10316;

        [Description("Error_DI_Inter_RXClearFailed")]
        public static readonly int Error_DI_Inter_RXClearFailed = -10317;

        [Description("Error_DI_Inter_RXReadDataFailed")]
        public static readonly int Error_DI_Inter_RXReadDataFailed = -10318;

        [Description("Error_DI_Inter_RXCheckBufferStatusFailed")]
        public static readonly int Error_DI_Inter_RXCheckBufferStatusFailed = -10319;

        // ---------- 配置路由矩阵 ---------
        [Description("Error_DI_Inter_ConfigRoutingMatrixFailed")]
        public static readonly int Error_DI_Inter_ConfigRoutingMatrixFailed = -10320;

        // ---------- 配置PFI失败 ---------
        [Description("Error_DI_Inter_ConfigPFIFailed")]
        public static readonly int Error_DI_Inter_ConfigPFIFailed = -10321;

        // ----------读多端口数据失败 ---------
        [Description("Error_DI_ReadDataFailed")]
        public static readonly int Error_DI_ReadDataFailed = -10322;

        // ----------单端口读取失败 ---------
        [Description("Error_DI_ReadSinglePortFailed")]
        public static readonly int Error_DI_ReadSinglePortFailed = -10323;

        // ---------- 读取设置RxBuffSize失败 ---------
        [Description("Error_DI_SetBufferSizeInvalid")]
        public static readonly int Error_DI_SetBufferSizeInvalid = -10324;

        // ---------- 读取数据的时候，当触发前采样点>采样总数 ---------
        [Description("Error_DI_PreTriggerSamplesGreaterThanSamplesToAcquire")]
        public static readonly int Error_DI_PreTriggerSamplesGreaterThanSamplesToAcquire = -10325;

        // --------- 数据不连续 ---------
        [Description("Error_DI_BufferOverrun")]
        public static readonly int Error_DI_BufferOverrun = -10326;

        [Description("Error_DI_SamplesToAcquireNotLessPreTriggerSamples")]
        public static readonly int Error_DI_SamplesToAcquireNotLessPreTriggerSamples = -10327;

        [Description("Error_DI_SampleModeAndTriggerModeNotMatch")]
        public static readonly int Error_DI_SampleModeAndTriggerModeNotMatch = -10328;

        /// <summary>
        /// -10329 and -10330 close the DI block.
        /// </summary>
        [Description("Error_DI_NotStart")]
        public static readonly int Error_DI_NotStart = -10329;

        // ----------发送软触发失败(不是硬触发相关) ---------
        [Description("Error_DI_Inter_RXSendSoftTriggerFailed")]
        public static readonly int Error_DI_Inter_RXSendSoftTriggerFailed = -10330;
        #endregion \数字量输入

        #region 数字量输出
        /// <summary>
        /// DO codes use -10401 onward, with TX in place of RX in the low-level names.
        /// </summary>
        [Description("Error_DO_PortNumberInvalid")]
        public static readonly int Error_DO_PortNumberInvalid = -10401;
        [Description("Error_DO_PortCountInvalid")]
        public static readonly int Error_DO_PortCountInvalid = -10402;
        [Description("Error_DO_PortIsReserved")]
        public static readonly int Error_DO_PortIsReserved = -10403;
        [Description("Error_DO_ModeInvalid")]
        public static readonly int Error_DO_ModeInvalid = -10404;
        [Description("Error_DO_UpdateRateInvalid")]
        public static readonly int Error_DO_UpdateRateInvalid = -10405;
        [Description("Error_DO_SetChannelFailed")]
        public static readonly int Error_DO_SetChannelFailed = -10406;

        // ------- TX 错误-------
        [Description("Error_DO_Inter_TXInitFailed")]
        public static readonly int Error_DO_Inter_TXInitFailed = -10407;

        /// <summary>
        /// DO TX codes -10407 to -10417 follow the RX ordering, but have a single trigger code
        /// (-10411) where RX has three separate trigger entries.
        /// </summary>
        [Description("Error_DO_Inter_TXConfigerBufferFailed")]
        public static readonly int Error_DO_Inter_TXConfigerBufferFailed = -10408;

        [Description("Error_DO_Inter_TXConfigChannelFailed")]
        public static readonly int Error_DO_Inter_TXConfigChannelFailed = -10409;

        [Description("Error_DO_Inter_TXConfigGenerationFailed")]
        public static readonly int Error_DO_Inter_TXConfigGenerationFailed = -10410;

        [Description("Error_DO_Inter_TXConfigTriggerFailed")]
        public static readonly int Error_DO_Inter_TXConfigTriggerFailed = -10411;

        [Description("Error_DO_Inter_TXConfigSingleTransferBytesFailed")]
        public static readonly int Error_DO_Inter_TXConfigSingleTransferBytesFailed = -10412;

        [Description("Error_DO_Inter_TXArmFailed")]
        public static readonly int Error_DO_Inter_TXArmFailed = -10413;

        [Description("Error_DO_Inter_TXStopFailed")]
        public static readonly int Error_DO_Inter_TXStopFailed = -10414;

        [Description("Error_DO_Inter_TXClearFailed")]
        public static readonly int Error_DO_Inter_TXClearFailed = -10415;

        [Description("Error_DO_Inter_TXWriteDataFailed")]
        public static readonly int Error_DO_Inter_TXWriteDataFailed = -10416;

        [Description("Error_DO_Inter_TXCheckBufferStatusFailed")]
        public static readonly int Error_DO_Inter_TXCheckBufferStatusFailed = -10417;

        // ---------- 配置路由矩阵 ---------
        [Description("Error_DO_Inter_ConfigRoutingMatrixFailed")]
        public static readonly int Error_DO_Inter_ConfigRoutingMatrixFailed = -10418;


        // ---------- 配置PFI失败 ---------
        [Description("Error_DO_Inter_ConfigPFIFailed")]
        public static readonly int Error_DO_Inter_ConfigPFIFailed = -10419;

        /// <summary>
        /// -10420 exists only in the DO block; no AI or DI code corresponds to it.
        /// </summary>
        [Description("Error_DO_Inter_PFISoftOutputFailed")]
        public static readonly int Error_DO_Inter_PFISoftOutputFailed = -10420;


        [Description("Error_DO_NotStart")]
        public static readonly int Error_DO_NotStart = -10421;

        [Description("Error_DO_BufferUnderflow")]
        public static readonly int Error_DO_BufferUnderflow = -10422;

        /// <summary>
        /// -10421 to -10424 close the DO block.
        /// </summary>
        [Description("Error_DO_NotWritedData")]
        public static readonly int Error_DO_NotWritedData = -10423;

        // ----------发送软触发失败(不是硬触发相关) ---------
        [Description("Error_DO_Inter_TXSendSoftTriggerFailed")]
        public static readonly int Error_DO_Inter_TXSendSoftTriggerFailed = -10424;
        #endregion \数字量输出

        #region 数字量输入输出共用
        /// <summary>
        /// The shared digital line code sits apart at -10701, well below the DO block.
        /// </summary>
        [Description("Error_DIO_LineIsReserved")]
        public static readonly int Error_DIO_LineIsReserved = -10701;
        #endregion 数字量输入输出共用

        #region PFI相关
        /// <summary>
        /// PFI codes run from -10711 to -10714 but are not declared in numeric order; -10714 comes
        /// before -10713. This has no effect, because lookup is by value.
        /// </summary>
        [Description("Error_PFI_LineInvalid")]
        public static readonly int Error_PFI_LineInvalid = -10711;

        [Description("Error_PFI_LineIsReserved")]
        public static readonly int Error_PFI_LineIsReserved = -10712;

        [Description("Error_PFI_ConfigFailed")]
        public static readonly int Error_PFI_ConfigFailed = -10714;

        [Description("Error_PFI_SampleModeIsNotMatch")]
        public static readonly int Error_PFI_SampleModeIsNotMatch = -10713;
        #endregion PFI相关

        #region PX相关
        /// <summary>
        /// PXI trigger codes use -10721 to -10723, and GetErrorCodeName returns their identifiers
        /// exactly as written.
        /// </summary>
        [Description("Error_PXITrgger_LineInvalid")]
        public static readonly int Error_PXITrgger_LineInvalid = -10721;

        [Description("Error_PXITrgger_LineIsReserved")]
        public static readonly int Error_PXITrgger_LineIsReserved = -10722;

        /// <summary>
        /// -10723 is the lowest value defined. An unknown code passed to either lookup yields an
        /// empty string rather than an exception.
        /// </summary>
        [Description("Error_PXITrigger_ConfigFailed")]
        public static readonly int Error_PXITrigger_ConfigFailed = -10723;
        #endregion PX相关

    }
}
