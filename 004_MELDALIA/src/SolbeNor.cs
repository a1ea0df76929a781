/*
 * Turns integer status codes from the native driver into names and readable messages by scanning
 * this class's own public static int fields, each tagged with a Description attribute. Codes are
 * grouped by category in bands of one hundred below -10000, with Success at 0 and one driver code
 * outside the bands. The device and PFI classes compare driver results with Success and hand
 * failures to GetErrorCodeMessage for exception text, optionally tagged with the calling type's
 * name. Each lookup walks the field list by reflection, so a new public static int field becomes
 * resolvable with no other change.
 */
using MELDALIA;
using System;

namespace MELDALIA
{
    /// <summary>
    /// Made only of static members; the fields serve both as constants that callers compare against
    /// and as the table the lookup scans.
    /// </summary>
    internal class SolbeNor
    {
        /// <summary>
        /// Public, so GetErrorCodeMessage(0) finds it and returns "Error: Success(0)" rather than
        /// an unknown-code message.
        /// </summary>
        [System.ComponentModel.Description("Success")]
        public static readonly int Success = 0;

        /// <summary>
        /// Offsets are private, so the Public | Static scan skips them and a bare -10000 reads as
        /// "Unknown Error(-10000)". Static initializers run in textual order, so each offset must
        /// stay above the fields that subtract from it; placed below them, it would still be 0 when
        /// they are computed.
        /// </summary>
        static readonly int ErrorCodeOffset_Device = -10000;
        /// <summary>
        /// Device codes run from -10001 down to -10016, one per field in declaration order; for
        /// example, Error_ResetDeviceFailed is -10000 - 3 = -10003.
        /// </summary>
        [System.ComponentModel.Description("Open device failed.")]
        public static readonly int Error_OpenDeviceFailed = ErrorCodeOffset_Device - 1;
        [System.ComponentModel.Description("Close device failed.")]
        public static readonly int Error_CloseDeviceFailed = ErrorCodeOffset_Device - 2;
        [System.ComponentModel.Description("Reset device failed.")]
        public static readonly int Error_ResetDeviceFailed = ErrorCodeOffset_Device - 3;
        [System.ComponentModel.Description("Initialize device failed.")]
        public static readonly int Error_InitDeviceFailed = ErrorCodeOffset_Device - 4;
        [System.ComponentModel.Description("Activate device failed.")]
        public static readonly int Error_ActivateDeviceFailed = ErrorCodeOffset_Device - 5;
        [System.ComponentModel.Description("Invalid device slot number.")]
        public static readonly int Error_DeviceSlotNumberInvalid = ErrorCodeOffset_Device - 6;
        [System.ComponentModel.Description("Invalid device name.")]
        public static readonly int Error_DeviceNameInvalid = ErrorCodeOffset_Device - 7;
        [System.ComponentModel.Description("Invalid device handle.")]
        public static readonly int Error_DeviceHandleInvalid = ErrorCodeOffset_Device - 8;
        [System.ComponentModel.Description("Initialize EEPROM failed.")]
        public static readonly int Error_InitEEPROMFailed = ErrorCodeOffset_Device - 9;
        [System.ComponentModel.Description("Failed to read data from EEPROM.")]
        public static readonly int Error_ReadEEPROMFailed = ErrorCodeOffset_Device - 10;
        [System.ComponentModel.Description("Failed to write data to EEPROM")]
        public static readonly int Error_WriteEEPROMFailed = ErrorCodeOffset_Device - 11;
        [System.ComponentModel.Description("Failed to get attribute of device.")]
        public static readonly int Error_GetDeviceAttributeFailed = ErrorCodeOffset_Device - 12;
        [System.ComponentModel.Description("Failed to set atrribute of device.")]
        public static readonly int Error_SetDeviceAttributeFailed = ErrorCodeOffset_Device - 13;
        [System.ComponentModel.Description("Failed to get device calibration data.")]
        public static readonly int Error_GetDeviceCalibrationDataFailed = ErrorCodeOffset_Device - 14;
        [System.ComponentModel.Description("Failed to release device resource.")]
        public static readonly int Error_ReleaseDeviceResourceFailed = ErrorCodeOffset_Device - 15;
        [System.ComponentModel.Description("Invalid device property.")]
        public static readonly int Error_DevicePropertyInvalid = ErrorCodeOffset_Device - 16;

        /// <summary>
        /// General codes subtract 1 to 6 from -10100, giving values from -10101 to -10106.
        /// </summary>
        static readonly int ErrorCodeOffset_General = -10100;
        [System.ComponentModel.Description("Invalid paramter(s).")]
        public static readonly int Error_ParamInvalid = ErrorCodeOffset_General - 1;
        [System.ComponentModel.Description("Unsupported operation.")]
        public static readonly int Error_UnsupportedOperation = ErrorCodeOffset_General - 2;
        [System.ComponentModel.Description("Invaild buffer size.")]
        public static readonly int Error_BufferSizeInvalid = ErrorCodeOffset_General - 3;
        [System.ComponentModel.Description("Timeout.")]
        public static readonly int Error_Timeout = ErrorCodeOffset_General - 4;
        [System.ComponentModel.Description("Task has not started yet.")]
        public static readonly int Error_TaskNotStartedYet = ErrorCodeOffset_General - 5;
        [System.ComponentModel.Description("Failed to malloc memory.")]
        public static readonly int Error_MallocMemoryFailed = ErrorCodeOffset_General - 6;
        [System.ComponentModel.Description("Pointer of buffer is null.")]
        public static readonly int Error_BufferPointerIsNull = ErrorCodeOffset_General - 3;
        [System.ComponentModel.Description("Data address is null.")]
        public static readonly int Error_DataAddressIsNull = ErrorCodeOffset_General - 4;

        /// <summary>
        /// Rx link codes run from -10201 to -10209; Error_Rx_SampleRateInvalid is -10200 - 8 =
        /// -10208.
        /// </summary>
        static readonly int ErrorCodeOffset_Rx = -10200;
        [System.ComponentModel.Description("Failed to initialize Rx link.")]
        public static readonly int Error_Rx_InitFailed = ErrorCodeOffset_Rx - 1;
        [System.ComponentModel.Description("Buffer overflow.")]
        public static readonly int Error_Rx_BufferOverflow = ErrorCodeOffset_Rx - 2;
        [System.ComponentModel.Description("Read data timeout")]
        public static readonly int Error_Rx_ReadDataTimeout = ErrorCodeOffset_Rx - 3;
        [System.ComponentModel.Description("Unsupported sample mode.")]
        public static readonly int Error_Rx_UnsupportedSampleMode = ErrorCodeOffset_Rx - 4;
        [System.ComponentModel.Description("Invalid number of samples to acquire.")]
        public static readonly int Error_Rx_SamplesToAcquireInvalid = ErrorCodeOffset_Rx - 5;
        [System.ComponentModel.Description("The number of samples to acquire cannot be less than the number of pre-trigger samples.")]
        public static readonly int Error_Rx_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_Rx - 6;
        [System.ComponentModel.Description("Invalid number of pre-trigger samples.")]
        public static readonly int Error_Rx_PreTriggerSamplesInvalid = ErrorCodeOffset_Rx - 7;
        [System.ComponentModel.Description("Invalid sample rate.")]
        public static readonly int Error_Rx_SampleRateInvalid = ErrorCodeOffset_Rx - 8;
        [System.ComponentModel.Description("Invalid convert rate.")]
        public static readonly int Error_Rx_ConvertRateInvalid = ErrorCodeOffset_Rx - 9;

        /// <summary>
        /// Tx link codes run from -10301 to -10307.
        /// </summary>
        static readonly int ErrorCodeOffset_Tx = -10300;
        [System.ComponentModel.Description("Failed to initialize Tx link.")]
        public static readonly int Error_Tx_InitFailed = ErrorCodeOffset_Tx - 1;
        [System.ComponentModel.Description("Buffer underflow.")]
        public static readonly int Error_Tx_BufferUnderflow = ErrorCodeOffset_Tx - 2;
        [System.ComponentModel.Description("Write data timeout.")]
        public static readonly int Error_Tx_WriteDataTimeout = ErrorCodeOffset_Tx - 3;
        [System.ComponentModel.Description("Unsupported update mode.")]
        public static readonly int Error_Tx_UnsupportedUpdateMode = ErrorCodeOffset_Tx - 4;
        [System.ComponentModel.Description("Invalid update rate.")]
        public static readonly int Error_Tx_UpdateRateInvalid = ErrorCodeOffset_Tx - 5;
        [System.ComponentModel.Description("Invalid number of samples to update")]
        public static readonly int Error_Tx_SamplesToUpdateInvalid = ErrorCodeOffset_Tx - 6;
        [System.ComponentModel.Description("No data has been written before starting the Tx link.")]
        public static readonly int Error_Tx_NoDataWrittenYet = ErrorCodeOffset_Tx - 7;

        /// <summary>
        /// Trigger codes run from -10401 to -10409.
        /// </summary>
        static readonly int ErrorCodeOffset_Trigger = -10400;
        [System.ComponentModel.Description("Invalid retrigger count.")]
        public static readonly int Error_Trg_RetriggerCountInvalid = ErrorCodeOffset_Trigger - 1;
        [System.ComponentModel.Description("Invalid trigger delay.")]
        public static readonly int Error_Trg_TriggerDelayInvalid = ErrorCodeOffset_Trigger - 2;
        [System.ComponentModel.Description("Invalid trigger type.")]
        public static readonly int Error_Trg_TriggerTypeInvalid = ErrorCodeOffset_Trigger - 3;
        [System.ComponentModel.Description("Invalid trigger mode.")]
        public static readonly int Error_Trg_TriggerModeInvalid = ErrorCodeOffset_Trigger - 4;
        [System.ComponentModel.Description("Invalid digital trigger source.")]
        public static readonly int Error_Trg_DigitalTriggerSourceInvalid = ErrorCodeOffset_Trigger - 5;
        [System.ComponentModel.Description("Invalid analog trigger source.")]
        public static readonly int Error_Trg_AnalogTriggerSourceInvalid = ErrorCodeOffset_Trigger - 6;
        [System.ComponentModel.Description("Invalid analog trigger threshold.")]
        public static readonly int Error_Trg_AnalogTriggerThresholdInvalid = ErrorCodeOffset_Trigger - 7;
        [System.ComponentModel.Description("The current task is not waiting for the software trigger signal.")]
        public static readonly int Error_Trg_NotWaitingForSoftwareTrigger = ErrorCodeOffset_Trigger - 8;
        [System.ComponentModel.Description("The sample mode does not match the trigger mode.")]
        public static readonly int Error_Trg_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_Trigger - 9;

        /// <summary>
        /// Clock codes run from -10501 to -10506; for example, Error_Clk_PLLLockFailed is -10500 -
        /// 5 = -10505.
        /// </summary>
        static readonly int ErrorCodeOffset_Clock = -10500;
        [System.ComponentModel.Description("Invalid reference clock source.")]
        public static readonly int Error_Clk_RefClkSourceInvalid = ErrorCodeOffset_Clock - 1;
        [System.ComponentModel.Description("Invalid timebase source.")]
        public static readonly int Error_Clk_TimebaseSourceInvalid = ErrorCodeOffset_Clock - 2;
        [System.ComponentModel.Description("Invalid sample clock source.")]
        public static readonly int Error_Clk_SampleClockSourceInvalid = ErrorCodeOffset_Clock - 3;
        [System.ComponentModel.Description("Clock mux failed to select the target clock source.")]
        public static readonly int Error_Clk_ClkMuxFaliedToSelectTheTargetClk = ErrorCodeOffset_Clock - 4;
        [System.ComponentModel.Description("PLL failed to lock the input clock.")]
        public static readonly int Error_Clk_PLLLockFailed = ErrorCodeOffset_Clock - 5;
        [System.ComponentModel.Description("Invalid required frequency of PLL's output.")]
        public static readonly int Error_Clk_PLLOutputFreqInvalid = ErrorCodeOffset_Clock - 6;

        /// <summary>
        /// AIO codes run from -10601 to -10605.
        /// </summary>
        static readonly int ErrorCodeOffset_AIO = -10600;
        [System.ComponentModel.Description("Invalid AI/AO channel count.")]
        public static readonly int Error_AIO_ChannelCountInvalid = ErrorCodeOffset_AIO - 1;
        [System.ComponentModel.Description("Invalid AI/AO channel index.")]
        public static readonly int Error_AIO_ChannelIndexInvalid = ErrorCodeOffset_AIO - 2;
        [System.ComponentModel.Description("Invalid analog input/output range.")]
        public static readonly int Error_AIO_InputOrOutputRangeInvalid = ErrorCodeOffset_AIO - 3;
        [System.ComponentModel.Description("Invalid AI/AO terminal type.")]
        public static readonly int Error_AIO_TerminalInvalid = ErrorCodeOffset_AIO - 4;
        [System.ComponentModel.Description("Invalid AI/AO coupling type.")]
        public static readonly int Error_AIO_CouplingInvalid = ErrorCodeOffset_AIO - 5;

        /// <summary>
        /// DIO codes run from -10701 to -10704.
        /// </summary>
        static readonly int ErrorCodeOffset_DIO = -10700;
        [System.ComponentModel.Description("Invalid DI/DO line count.")]
        public static readonly int Error_DIO_LineCountInvalid = ErrorCodeOffset_DIO - 1;
        [System.ComponentModel.Description("Invalid DI/DO line index.")]
        public static readonly int Error_DIO_LineIndexInvalid = ErrorCodeOffset_DIO - 2;
        [System.ComponentModel.Description("Invalid DI/DO port count.")]
        public static readonly int Error_DIO_PortCountInvalid = ErrorCodeOffset_DIO - 3;
        [System.ComponentModel.Description("Invalid DI/DO port index.")]
        public static readonly int Error_DIO_PortIndexInvalid = ErrorCodeOffset_DIO - 4;

        /// <summary>
        /// CIO codes run from -10801 to -10806.
        /// </summary>
        static readonly int ErrorCodeOffset_CIO = -10800;
        [System.ComponentModel.Description("Invalid CI/CO channel")]
        public static readonly int Error_CIO_ChannelInvalid = ErrorCodeOffset_CIO - 1;
        [System.ComponentModel.Description("Target CI/CO channels is already reserved.")]
        public static readonly int Error_CIO_ChannelIsReserved = ErrorCodeOffset_CIO - 2;
        [System.ComponentModel.Description("The initial delay of the counter output task shall not be less than 3 ticks.")]
        public static readonly int Error_CIO_InitDelayTooShort = ErrorCodeOffset_CIO - 3;
        [System.ComponentModel.Description("Required sample clock type does not support frequency or period measurememnt (with average).")]
        public static readonly int Error_CIO_SampleClkTypeDoesNotSupportFreqOrPeriodMeasure = ErrorCodeOffset_CIO - 4;
        [System.ComponentModel.Description("Required sample mode does not support encoder.")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportEncoder = ErrorCodeOffset_CIO - 5;
        [System.ComponentModel.Description("Measurement not completed before the timeout.")]
        public static readonly int Error_CIO_MeasurementTimeout = ErrorCodeOffset_CIO - 6;

        /// <summary>
        /// PFI and PXI trigger-line codes run from -10901 to -10905; for instance,
        /// Error_PFI_LineInvalid is -10901.
        /// </summary>
        static readonly int ErrorCodeOffset_PFI = -10900;
        [System.ComponentModel.Description("Invalid PFI line.")]
        public static readonly int Error_PFI_LineInvalid = ErrorCodeOffset_PFI - 1;
        [System.ComponentModel.Description("Target PFI line is already reserved.")]
        public static readonly int Error_PFI_LineIsReserved = ErrorCodeOffset_PFI - 2;
        [System.ComponentModel.Description("Invalid PXI_Trigger line.")]
        public static readonly int Error_PXITrgger_LineInvalid = ErrorCodeOffset_PFI - 3;
        [System.ComponentModel.Description("Target PXI_Trigger line is already reserved.")]
        public static readonly int Error_PXITrgger_LineIsReserved = ErrorCodeOffset_PFI - 4;
        [System.ComponentModel.Description("Minimum pulse width overflow.")]
        public static readonly int Error_PFI_FilterPulseWidthOverflow = ErrorCodeOffset_PFI - 5;

        /// <summary>
        /// A literal driver code outside the offset bands; being public and static, it is found by
        /// the same reflective lookup as the banded codes.
        /// </summary>
        [System.ComponentModel.Description("The transmission rate of the Rx link is insufficient, which may be due to the actual data rate being higher than the expected sample rate.")]
        public static readonly int RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR = -1118;

        /// <summary>
        /// Returns the field's identifier, so renaming a field changes this output.
        /// GetErrorCodeName(-10003) gives "Error_ResetDeviceFailed", and an unmatched code such as
        /// 5 gives an empty string.
        /// </summary>
        public static string GetErrorCodeName(int errorCode)
        {
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);

            return fieldInfo?.Name ?? string.Empty;
        }

        public static string GetErrorCodeMessage(int errorCode)
        {
            var fieldInfo = GetFieldInfoByErrorCode(errorCode);
            // The attributes are fetched through the null-conditional operator before the null
            // test, so for an unknown code both values are null and the first branch returns.
            var descriptionAttris = fieldInfo?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true);
            if (fieldInfo == null)
            {
                // For example, -12345 matches no field and yields "Unknown Error(-12345)".
                return string.Format("Unknown Error({0})", errorCode);
            }
            else if (descriptionAttris != null && descriptionAttris.Length > 0)
            {
                // Only the first Description is used; -10505 yields "Error: PLL failed to lock the
                // input clock.(-10505)".
                return string.Format("Error: {0}({1})", ((System.ComponentModel.DescriptionAttribute)descriptionAttris[0]).Description, errorCode);
            }
            else
            {
                // Reached for a matching public static int field that has no Description; the
                // message then shows the code followed by the field name.
                return string.Format("Internal Error: {0}({1})", errorCode, GetErrorCodeName(errorCode));
            }
        }

        public static string GetErrorCodeMessage(int errorCode, Type senderType)
        {
            // Appends the sender's short type name in brackets. For example, -10901 from PFIFilter
            // gives "Error: Invalid PFI line.(-10901)[PFIFilter]". A null senderType throws
            // NullReferenceException.
            return string.Format("{0}[{1}]", GetErrorCodeMessage(errorCode), senderType.Name);
        }

        private static System.Reflection.FieldInfo GetFieldInfoByErrorCode(int errorCode)
        {
            // Reflection runs on every call with no caching, so each lookup is a linear scan over
            // all public static fields.
            var fields = typeof(SolbeNor).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);

            foreach (var field in fields)
            {
                // Static fields are read with a null instance.
                var fieldValue = field.GetValue(null);

                // The int check skips any public static field of another type. When two fields
                // hold the same value, the first one GetFields yields is returned, and reflection
                // does not promise declaration order.
                if (fieldValue is int && (int)fieldValue == errorCode)
                {
                    return field;
                }
            }

            // Null here drives the unknown-code results in both callers.
            return null;
        }
    }
}
