/*
 * Maps the integer error codes returned by a device driver layer to readable names and messages.
 * Each code is a public static readonly int field. Most fields carry a DescriptionAttribute and
 * are built as a private module offset minus a small index. The lookup methods scan the class's
 * public static fields by reflection at run time, so adding a field with a Description is enough
 * to make its code resolvable. GetErrorCodeMessage and GetErrorCodeName both go through the same
 * private scan, and the MethodBase overload wraps the plain message with the calling method's
 * class and name.
 */
using System;
using System.Runtime;
using System.ComponentModel;
using System.Reflection;

namespace ZENDEREX
{
    /// <summary>
    /// Holds no instance state: every member is static, and the code values are fixed by static
    /// field initializers the first time the class is touched. Because the codes are readonly
    /// fields rather than const, callers compare against them with == and cannot use them as switch
    /// case labels. The reflection lookup reads them as ordinary field values.
    /// </summary>
    public class SolbeNor
    {
        /// <summary>
        /// Finds the field whose value equals the given code, so the field's name and attributes
        /// can be read. It is a linear scan made again on every call, with no cache. Only public
        /// static fields are visited: the private offsets and the internal SUCCESS alias are never
        /// returned. For example, -10000 (the device offset itself) finds nothing, while -10001
        /// finds Error_OpenDeviceFailed.
        /// </summary>
        private static FieldInfo GetFieldInfoByErrorCode (int errorCode)
        {
            // BindingFlags.Static | BindingFlags.Public limits the scan to the public code fields.
            // Widening this to NonPublic would let the private offsets match their own values and
            // turn them into resolvable codes.
            FieldInfo[] fieldInfos = typeof(SolbeNor).GetFields (BindingFlags.Static | BindingFlags.Public);

            // Returns on the first match. If two public fields hold the same value, only the one
            // met first in this array is ever reported for that code.
            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                // The null target works because every scanned field is static. The int value comes
                // back boxed as object.
                var v = fieldInfo.GetValue (null);

                // The type test guards the unboxing cast. A public static field of another type
                // would be skipped here instead of throwing InvalidCastException.
                if (v is int && ((int)v) == errorCode)
                {
                    // The FieldInfo, not the value, is returned so that callers can read both Name
                    // and the custom attributes from one scan.
                    return fieldInfo;
                }
            }

            // Null is the only not-found signal. Each caller checks for it and turns it into its
            // own fallback text.
            return null;
        }

        /// <summary>
        /// Returns the C# field name for a code, such as "Error_Timeout" for -10104. A code that
        /// matches no public field gives string.Empty rather than null, so callers can concatenate
        /// the result without a null check.
        /// </summary>
        public static string GetErrorCodeName (int errorCode)
        {
            // This repeats the full reflection scan. GetErrorCodeMessage's fallback branch calls
            // this method after already having scanned once.
            FieldInfo fieldInfo = GetFieldInfoByErrorCode (errorCode);

            // Declared name as written, including its spelling. The Description text is not used
            // here.
            return fieldInfo != null ? fieldInfo.Name : string.Empty;

        }

        /// <summary>
        /// Builds a user-facing message in one of three shapes, chosen in this order. An unknown
        /// code gives "Unknown Error: &lt;code&gt;" with a trailing newline. A field with a
        /// Description gives the description followed by the code in parentheses on the next line.
        /// A field without one gives the code followed by the field name. All public fields shown
        /// carry a Description, so the third shape appears only for a code field added without the
        /// attribute.
        /// </summary>
        public static string GetErrorCodeMessage (int errorCode)
        {
            // Null here means no public static int field holds this value; that case is handled
            // first below.
            FieldInfo fieldInfo = GetFieldInfoByErrorCode (errorCode);

            // The null-conditional leaves objs null when no field was found. The attributes are
            // read before the null test, but the test below decides the branch, so the null objs
            // is never indexed. Passing true for inherit has no effect on the outcome for fields.
            object[] objs = fieldInfo?.GetCustomAttributes (typeof (DescriptionAttribute), true);

            // Tested before the description branch so that an unmatched code never reaches the
            // attribute cast. For example, -1111, which falls between RX_ENGINE codes -1110 and
            // -1112, returns "Unknown Error: -1111\n".
            if (fieldInfo == null)
            {
                // Unlike the other two shapes, this one puts the code on the first line and ends
                // with a newline instead of a parenthesized value.
                return string.Format ("Unknown Error: {0}\n", errorCode);
            }
            else if (objs != null && objs.Length > 0)
            {
                // Only the first DescriptionAttribute is used. Example: -10104 gives "Error:
                // Timeout.\n(-10104)". For the low-level codes whose description repeats the field
                // name, -101 gives "Error: ANALOG_TRIGGER_POINT_IS_NULL\n(-101)".
                return string.Format ("Error: {0}\n({1})", ((DescriptionAttribute)objs [0]).Description, errorCode);
            }

            // Reached only for a matched field with no Description. It calls GetErrorCodeName,
            // which scans the fields a second time to recover the same field's name.
            return string.Format ("Internal Error: {0}\n({1})", errorCode, GetErrorCodeName (errorCode));
        }

        /// <summary>
        /// Appends the location where the error was raised, taken from the given method's declaring
        /// type and name, in square brackets after the plain message. A null methodBase throws
        /// NullReferenceException when its DeclaringType is read.
        /// </summary>
        public static string GetErrorCodeMessage (int errorCode, MethodBase methodBase)
        {
            // Example: code -10104 reported from method Open of class Card gives "Error:
            // Timeout.\n(-10104)[Card.Open]". The bracket is added directly after the code's
            // closing parenthesis, with no separator. Only the short type name is used, without
            // its namespace.
            return string.Format ("{0}[{1}.{2}]", GetErrorCodeMessage (errorCode), methodBase.DeclaringType.Name, methodBase.Name);
        }

        /*
         *The value ranges of the error code for each module are assigned in increments of 100
         */

        #region ZENDEREX Error Code
        #region ZENDEREX Error Code: General
        //The success code is 0,
        [Description ("Success")]
        public static readonly int Success = 0;
        // Callers spell it SUCCESS; internal, so the code lookup above only finds Success.
        internal static readonly int SUCCESS = Success;
        #endregion

        #region Device
        //Use a unified offset to distinguish the device module
        private static readonly int ErrorCodeOffset_Device = -10000;

        //Failed to open the device
        [Description ("Open device failed. Please confirm that the slot number/device name is correct and the device is connected.")]
        public static readonly int Error_OpenDeviceFailed = ErrorCodeOffset_Device - 1;

        //Failed to close device
        [Description ("Close device failed.")]
        public static readonly int Error_CloseDeviceFailed = ErrorCodeOffset_Device - 2;

        //Failed to reset device
        [Description ("Reset device failed.")]
        public static readonly int Error_ResetDeviceFailed = ErrorCodeOffset_Device - 3;

        //Failed to initialize device
        [Description ("Initialize device failed.")]
        public static readonly int Error_InitDeviceFailed = ErrorCodeOffset_Device - 4;

        //Failed to activate device
        [Description ("Activate device failed.")]
        public static readonly int Error_ActivateDeviceFailed = ErrorCodeOffset_Device - 5;

        //Device slot number is invalid
        [Description ("Invalid device slot number.")]
        public static readonly int Error_DeviceSlotNumberInvalid = ErrorCodeOffset_Device - 6;

        //Device name is invalid
        [Description ("Invalid device name.")]
        public static readonly int Error_DeviceNameInvalid = ErrorCodeOffset_Device - 7;

        //Device handle is invalid
        [Description ("Invalid device handle.")]
        public static readonly int Error_DeviceHandleInvalid = ErrorCodeOffset_Device - 8;

        //Failed to init EEPROM
        [Description ("Initialize EEPROM failed.")]
        public static readonly int Error_InitEEPROMFailed = ErrorCodeOffset_Device - 9;

        //Failed to read data from EEPROM
        [Description ("Failed to read data from EEPROM.")]
        public static readonly int Error_ReadEEPROMFailed = ErrorCodeOffset_Device - 10;

        //Failed to write data to EEPROM
        [Description ("Failed to write data to EEPROM")]
        public static readonly int Error_WriteEEPROMFailed = ErrorCodeOffset_Device - 11;

        //Failed to get attribute of device
        [Description ("Failed to get attribute of device.")]
        public static readonly int Error_GetDeviceAttributeFailed = ErrorCodeOffset_Device - 12;

        //Failed to set attribute of device
        [Description ("Failed to set atrribute of device.")]
        public static readonly int Error_SetDeviceAttributeFailed = ErrorCodeOffset_Device - 13;

        //Failed to get device's calibration data
        [Description ("Failed to get device calibration data.")]
        public static readonly int Error_GetDeviceCalibrationDataFailed = ErrorCodeOffset_Device - 14;

        //Failed to release device resource
        [Description ("Failed to release device resource.")]
        public static readonly int Error_ReleaseDeviceResourceFailed = ErrorCodeOffset_Device - 15;

        //Device attribute invalid
        [Description ("Invalid device property.")]
        public static readonly int Error_DevicePropertyInvalid = ErrorCodeOffset_Device - 16;
        #endregion


        #region General
        /// <summary>
        /// The general module sits one step of 100 below the device offset, giving codes -10101 to
        /// -10109. Static field initializers run in the order they appear in the class. This offset
        /// must therefore stay above the fields that subtract from it. If it were moved below
        /// Error_ParamInvalid, that field would read the offset's default of 0 and become -1
        /// instead of -10101.
        /// </summary>
        private static readonly int ErrorCodeOffset_General = -10100;

        //Invalid parameter
        [Description ("Invalid paramter(s).")]
        public static readonly int Error_ParamInvalid = ErrorCodeOffset_General - 1;

        //Unsupported operation
        [Description ("Unsupported operation.")]
        public static readonly int Error_UnsupportedOperation = ErrorCodeOffset_General - 2;

        //Invalid buffer size
        [Description ("Invaild buffer size.")]
        public static readonly int Error_BufferSizeInvalid = ErrorCodeOffset_General - 3;

        //Timeout
        [Description ("Timeout.")]
        public static readonly int Error_Timeout = ErrorCodeOffset_General - 4;

        //Task has not been started yet
        [Description ("Task has not started yet.")]
        public static readonly int Error_TaskNotStartedYet = ErrorCodeOffset_General - 5;

        //Failed to malloc memory
        [Description ("Failed to malloc memory.")]
        public static readonly int Error_MallocMemoryFailed = ErrorCodeOffset_General - 6;

        //Pointer of buffer is null.
        [Description ("Pointer of buffer is null.")]
        public static readonly int Error_BufferPointerIsNull = ErrorCodeOffset_General - 7;

        //Data address is null
        [Description ("Data address is null.")]
        public static readonly int Error_DataAddressIsNull = ErrorCodeOffset_General - 8;

        //Synchronization is not supported
        [Description ("The platform to which the current device belongs cannot support the multi-card synchronization function.")]
        public static readonly int Error_SyncNotSupported = ErrorCodeOffset_General - 9;
        #endregion

        #region Rx
        //Use a unified offset to distinguish the Rx module
        private static readonly int ErrorCodeOffset_Rx = -10200;

        //Failed to init Rx link
        [Description ("Failed to initialize Rx link.")]
        public static readonly int Error_Rx_InitFailed = ErrorCodeOffset_Rx - 1;

        //Rx buffer is overflow
        [Description ("Buffer overflow.")]
        public static readonly int Error_Rx_BufferOverflow = ErrorCodeOffset_Rx - 2;

        //Failed to read data from Rx link
        [Description ("Read data timeout")]
        public static readonly int Error_Rx_ReadDataTimeout = ErrorCodeOffset_Rx - 3;

        //Unsupported sample mode
        [Description ("Unsupported sample mode.")]
        public static readonly int Error_Rx_UnsupportedSampleMode = ErrorCodeOffset_Rx - 4;

        //Invalid number of samples to acquire
        [Description ("Invalid number of samples to acquire.")]
        public static readonly int Error_Rx_SamplesToAcquireInvalid = ErrorCodeOffset_Rx - 5;

        //Number of samples to acquire cannot be less than the number of pre-trigger samples.
        [Description ("The number of samples to acquire cannot be less than the number of pre-trigger samples.")]
        public static readonly int Error_Rx_SamplesToAcquireNotLessPreTriggerSamples = ErrorCodeOffset_Rx - 6;

        //Invalid number of pre-trigger samples
        [Description ("Invalid number of pre-trigger samples.")]
        public static readonly int Error_Rx_PreTriggerSamplesInvalid = ErrorCodeOffset_Rx - 7;

        //Invalid sample rate
        [Description ("Invalid sample rate.")]
        public static readonly int Error_Rx_SampleRateInvalid = ErrorCodeOffset_Rx - 8;

        //Invalid convert rate
        [Description ("Invalid convert rate.")]
        public static readonly int Error_Rx_ConvertRateInvalid = ErrorCodeOffset_Rx - 9;
        #endregion

        #region Tx
        //Use a unified offset to distinguish the Tx module
        private static readonly int ErrorCodeOffset_Tx = -10300;

        //Failed to init Tx link
        [Description ("Failed to initialize Tx link.")]
        public static readonly int Error_Tx_InitFailed = ErrorCodeOffset_Tx - 1;

        //Tx buffer is underflow
        [Description ("Buffer underflow.")]
        public static readonly int Error_Tx_BufferUnderflow = ErrorCodeOffset_Tx - 2;

        //Failed to write data to Tx link
        [Description ("Write data timeout.")]
        public static readonly int Error_Tx_WriteDataTimeout = ErrorCodeOffset_Tx - 3;

        //Unsupported update mode
        [Description ("Unsupported update mode.")]
        public static readonly int Error_Tx_UnsupportedUpdateMode = ErrorCodeOffset_Tx - 4;

        //Invalid update rate
        [Description ("Invalid update rate.")]
        public static readonly int Error_Tx_UpdateRateInvalid = ErrorCodeOffset_Tx - 5;

        //Invalid number of samples to update
        [Description ("Invalid number of samples to update")]
        public static readonly int Error_Tx_SamplesToUpdateInvalid = ErrorCodeOffset_Tx - 6;

        //No data has been written before starting the Tx link
        [Description ("No data has been written before starting the Tx link.")]
        public static readonly int Error_Tx_NoDataWrittenYet = ErrorCodeOffset_Tx - 7;
        #endregion

        #region Trigger
        //Use a unified offset to distinguish the Trigger module
        private static readonly int ErrorCodeOffset_Trigger = -10400;

        //Invalid retrigger count
        [Description ("Invalid retrigger count.")]
        public static readonly int Error_Trg_RetriggerCountInvalid = ErrorCodeOffset_Trigger - 1;

        //Invalid trigger delay
        [Description ("Invalid trigger delay.")]
        public static readonly int Error_Trg_TriggerDelayInvalid = ErrorCodeOffset_Trigger - 2;

        //Invalid trigger type
        [Description ("Invalid trigger type.")]
        public static readonly int Error_Trg_TriggerTypeInvalid = ErrorCodeOffset_Trigger - 3;

        //Invalid trigger mode
        [Description ("Invalid trigger mode.")]
        public static readonly int Error_Trg_TriggerModeInvalid = ErrorCodeOffset_Trigger - 4;

        //Invalid digital trigger source
        [Description ("Invalid digital trigger source. The current device does not support the use of PXI-Trigeger or PXI-STAR.")]
        public static readonly int Error_Trg_DigitalTriggerSourceInvalid = ErrorCodeOffset_Trigger - 5;

        //Invalid analog trigger source
        [Description ("Invalid analog trigger source.")]
        public static readonly int Error_Trg_AnalogTriggerSourceInvalid = ErrorCodeOffset_Trigger - 6;

        //Invalid analog trigger threshold
        [Description ("Invalid analog trigger threshold.")]
        public static readonly int Error_Trg_AnalogTriggerThresholdInvalid = ErrorCodeOffset_Trigger - 7;

        //The current task is not waiting for the software trigger signal
        [Description ("The current task is not waiting for the software trigger signal.")]
        public static readonly int Error_Trg_NotWaitingForSoftwareTrigger = ErrorCodeOffset_Trigger - 8;

        //The sample mode does not match the trigger mode
        [Description ("The sample mode does not match the trigger mode.")]
        public static readonly int Error_Trg_SampleModeAndTriggerModeNotMatch = ErrorCodeOffset_Trigger - 9;
        #endregion
#endregion
        #region Clock
        //Use a unified offset to distinguish the Clock module
        private static readonly int ErrorCodeOffset_Clock = -10500;

        //Invalid reference clock source
        [Description ("Invalid reference clock source. The current device does not support the use of PXIe-Clk100 as a reference clock source.")]
        public static readonly int Error_Clk_RefClkSourceInvalid = ErrorCodeOffset_Clock - 1;

        //Invalid timebase source
        [Description ("Invalid timebase source.")]
        public static readonly int Error_Clk_TimebaseSourceInvalid = ErrorCodeOffset_Clock - 2;

        //Invalid sample clock source
        [Description ("Invalid sample clock source.")]
        public static readonly int Error_Clk_SampleClockSourceInvalid = ErrorCodeOffset_Clock - 3;

        //Clock mux failed to select the target clock
        [Description ("Clock mux failed to select the target clock source.")]
        public static readonly int Error_Clk_ClkMuxFaliedToSelectTheTargetClk = ErrorCodeOffset_Clock - 4;

        //PLL failed to lock the input clock
        [Description ("PLL failed to lock the input clock.")]
        public static readonly int Error_Clk_PLLLockFailed = ErrorCodeOffset_Clock - 5;

        //The required frequency of PLL's output is invalid
        [Description ("Invalid required frequency of PLL's output.")]
        public static readonly int Error_Clk_PLLOutputFreqInvalid = ErrorCodeOffset_Clock - 6;
        #endregion

        #region AIO
        //Use a unified offset to distinguish the AIO module
        private static readonly int ErrorCodeOffset_AIO = -10600;

        //Invalid AI/AO channel count
        [Description ("Invalid AI/AO channel count.")]
        public static readonly int Error_AIO_ChannelCountInvalid = ErrorCodeOffset_AIO - 1;

        //Invalid AI/AO channel index
        [Description ("Invalid AI/AO channel index.")]
        public static readonly int Error_AIO_ChannelIndexInvalid = ErrorCodeOffset_AIO - 2;

        //Invalid AIO range
        [Description ("Invalid analog input/output range.")]
        public static readonly int Error_AIO_InputOrOutputRangeInvalid = ErrorCodeOffset_AIO - 3;

        //Invalid terminal type
        [Description ("Invalid AI/AO terminal type.")]
        public static readonly int Error_AIO_TerminalInvalid = ErrorCodeOffset_AIO - 4;

        //Invalid coupling type
        [Description ("Invalid AI/AO coupling type.")]
        public static readonly int Error_AIO_CouplingInvalid = ErrorCodeOffset_AIO - 5;
        #endregion

        #region DIO
        //Use a unified offset to distinguish the DIO module
        private static readonly int ErrorCodeOffset_DIO = -10700;

        //Invalid DI/DO line count
        [Description ("Invalid DI/DO line count.")]
        public static readonly int Error_DIO_LineCountInvalid = ErrorCodeOffset_DIO - 1;

        //Invalid DI/DO line index.
        [Description ("Invalid DI/DO line index.")]
        public static readonly int Error_DIO_LineIndexInvalid = ErrorCodeOffset_DIO - 2;

        //Invalid DI/DO port count
        [Description ("Invalid DI/DO port count.")]
        public static readonly int Error_DIO_PortCountInvalid = ErrorCodeOffset_DIO - 3;

        //Invalid DI/DO port index
        [Description ("Invalid DI/DO port index.")]
        public static readonly int Error_DIO_PortIndexInvalid = ErrorCodeOffset_DIO - 4;
        #endregion

        #region CIO
        //Use a unified offset to distinguish the CIO module
        private static readonly int ErrorCodeOffset_CIO = -10800;

        //Invalid CI/CO channel
        [Description ("Invalid CI/CO channel")]
        public static readonly int Error_CIO_ChannelInvalid = ErrorCodeOffset_CIO - 1;

        //CI/CO channel is already reserved
        [Description ("Target CI/CO channels is already reserved.")]
        public static readonly int Error_CIO_ChannelIsReserved = ErrorCodeOffset_CIO - 2;

        //CO task's initial delay is too short
        [Description ("The initial delay of the counter output task shall not be less than 3 ticks.")]
        public static readonly int Error_CIO_InitDelayTooShort = ErrorCodeOffset_CIO - 3;

        //According to the sample clock type, frequency or period measurememnt (with average) cannot be supported.
        [Description ("Required sample clock type does not support frequency or period measurememnt (with average).")]
        public static readonly int Error_CIO_SampleClkTypeDoesNotSupportFreqOrPeriodMeasure = ErrorCodeOffset_CIO - 4;

        //Encoder measurement cannot be supported according to the required sample mode.
        [Description ("Required sample mode does not support encoder.")]
        public static readonly int Error_CIO_SampleModeDoesNotSupportEncoder = ErrorCodeOffset_CIO - 5;

        //Measurement not completed before the timeout
        [Description ("Measurement not completed before the timeout.")]
        public static readonly int Error_CIO_MeasurementTimeout = ErrorCodeOffset_CIO - 6;
        #endregion

        #region PFI&PXITrigger
        //Use a unified offset to distinguish the PFI module
        private static readonly int ErrorCodeOffset_PFI = -10900;  //This module involved both the PFI and PXI Trigeger ports

        //Invalid PFI index
        [Description ("Invalid PFI line.")]
        public static readonly int Error_PFI_LineInvalid = ErrorCodeOffset_PFI - 1;

        //PFI port is already reserved
        [Description ("Target PFI line is already reserved.")]
        public static readonly int Error_PFI_LineIsReserved = ErrorCodeOffset_PFI - 2;

        //Invalid PXI Trigger line index
        [Description ("Invalid PXI_Trigger line.")]
        public static readonly int Error_PXITrgger_LineInvalid = ErrorCodeOffset_PFI - 3;

        //PXI Trigger line is already reserved
        [Description ("Target PXI_Trigger line is already reserved.")]
        public static readonly int Error_PXITrgger_LineIsReserved = ErrorCodeOffset_PFI - 4;
        #endregion

        #region Error from the device API
        //Use a unified offset to distinguish the errors dirived from the device API
        private static readonly int ErrorCodeOffset_ZENDEREX = -11000;

        //The cailbration coefficient is invalid, may cause by data storaged into the EEPROM is invalid or the Calibration coefficient is read in the default parameter configuration to fill in the error
        [Description ("The calibration coefficient is invalid. This may be because there is no valid calibration coefficient in the EEPROM, please try to recalibrate to solve this problem, or disable calibration.")]
        public static readonly int Error_ZENDEREX_InvalidCalibrationCoefficients = ErrorCodeOffset_ZENDEREX - 3;// after recalibration this error will disappear under normal circumstances.

        //ID exception, detect chip connection exception
        [Description ("The presence of the chip cannot be detected properly. This is a hardware failure, please contact ZALBERIO.")]
        public static readonly int Error_ZENDEREX_InvalidID = ErrorCodeOffset_ZENDEREX - 1;
        //ADC synchronization exception, 
        [Description ("ADCs out of sync. Make sure that Commit() was called before calling Start(). If this exception still occurs, a hardware failure may have occurred")]
        public static readonly int Error_ZENDEREX_ADC_OUT_OF_SYNC = ErrorCodeOffset_ZENDEREX - 6;
        //ADC chip error, 
        [Description ("At least one ADC has made a fatal error, such as detecting a clock error at power-up. This is a hardware failure, please contact ZALBERIO.")]
        public static readonly int Error_ZENDEREX_ADC_CHIP_ERROR = ErrorCodeOffset_ZENDEREX - 7;
        //ADC clock error, 
        [Description ("MCLK is not applied correctly to the ADC at power-up. This is a hardware failure, please contact ZALBERIO.")]
        public static readonly int Error_ZENDEREX_ADC_NO_CLOCK_ERROR = ErrorCodeOffset_ZENDEREX - 8;
        //ADC filter did not stabilize, 
        [Description ("Wait for the filter to finish settling timeout.")]
        public static readonly int Error_ZENDEREX_FILTER_SETTLE_TIMEOUT = ErrorCodeOffset_ZENDEREX - 9;
        //PLL致命错误，与PLL的通讯异常, 
        [Description ("PLL fatal error, cannot verify the communication with the PLL is abnormal. PLL故障，与PLL的通讯异常。")]
        public static readonly int Error_ZENDEREX_PLL_CHIP_ERROR = ErrorCodeOffset_ZENDEREX - 10;
        //Before synchronization starts, the level of the sync termianl (SYNCINexpin/SYNCINexpfp) is high, 
        [Description ("The level of the sync termianl is high before synchronization begins, make sure that the level on the termianl is low. 在同步开始之前，同步端口上的电平已经为高，请确保同步端口的电平状态为低。")]
        public static readonly int Error_ZENDEREX_SYNC_UNEXPECTED_HIGH_INPUT = ErrorCodeOffset_ZENDEREX - 11;
        //PXIe/PCIe/USB-9516D Differential input instead of single channel input, not support IEPE excitation 
        [Description ("PXIe/PCIe/USB-9516D is differencial analog input and do not support IEPE. Please diable IEPE when adding channel. PXIe/PCIe/USB-9516D 为差分输入，不支持IEPE激励，请在添加通道时禁用IEPE。")]
        public static readonly int Error_ZENDEREX_IEPENotSupported = ErrorCodeOffset_ZENDEREX - 12;
        //PXIe/PCIe/USB-9516D has no DAC output function
        [Description ("PXIe/PCIe/USB-9516D is differencial analog input and do not support DAC output function. Please disable DAC. PXIe/PCIe/USB-9516D 为差分输入，不支持DAC输出，请禁用DAC。")]
        public static readonly int Error_ZENDEREX_DACNotSupported = ErrorCodeOffset_ZENDEREX - 13;

        /*PXIe-9528 IP core exception code*/
        //AXI-IIC Start timeout
        [Description ("EEPROM read/write error. AXI_IIC start timeout.")]
        public static readonly int AXI_IIC_START_TIMEOUT = -50001;
        //AXI-IIC Write timeout
        [Description ("EEPROM read/write error. AXI_IIC send timeout.")]
        public static readonly int AXI_IIC_SEND_TIMEOUT = -50002;
        //AXI-IIC Read timeout
        [Description ("EEPROM read/write error. AXI_IIC read timeout.")]
        public static readonly int AXI_IIC_READ_TIMEOUT = -50003;

        /*TCA6424A IP core Exception code*/
        [Description ("I/O Expander read/write error. There may be a hardware failure, please contact ZALBERIO.")]
        public static readonly int TCA6424A_WRITE_ERROR = -60001;
        [Description ("I/O Expander read/write error. There may be a hardware failure, please contact ZALBERIO,")]
        public static readonly int TCA6424A_READ_ERROR = -60001;
        #endregion

        #region Analog Trigger
        /// <summary>
        /// This low-level block uses a base of -100, far from the -10000 module block, so its codes
        /// are -101 to -107. A code such as -101 returned by a lower layer therefore resolves to
        /// this group by value alone. Like every offset here, it is private, so -100 itself
        /// resolves to "Unknown Error".
        /// </summary>
        private static readonly int ANALOG_TRIGGER_ERROR_CODE_OFFSET = -100;

        /* ANALOG_TRIGGER_POINT_IS_NULL*/
        [Description ("ANALOG_TRIGGER_POINT_IS_NULL")]
        public static readonly int ANALOG_TRIGGER_POINT_IS_NULL = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 1;

        /* ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE*/
        [Description ("ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_THRESHOLD_PARAM_OUT_RANGE = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 2;

        /* ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE*/
        [Description ("ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE")]
        public static readonly int ANALOG_TRIGGER_MODESEL_PARAM_OUT_RANGE = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 3;

        /* ANALOG_TRIGGER_REG_WRITE_FAILED*/
        [Description ("ANALOG_TRIGGER_REG_WRITE_FAILED")]
        public static readonly int ANALOG_TRIGGER_REG_WRITE_FAILED = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 4;

        /* ANALOG_TRIGGER_DUMP_REG_READ_FAILED*/
        [Description ("ANALOG_TRIGGER_DUMP_REG_READ_FAILED")]
        public static readonly int ANALOG_TRIGGER_DUMP_REG_READ_FAILED = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 5;

        /* ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED*/
        [Description ("ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED")]
        public static readonly int ANALOG_TRIGGER_PARALLEL_BYTES_UNSUPPORTED = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 6;

        /* ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE*/
        [Description ("ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE")]
        public static readonly int ANALOG_TRIGGER_INPUT_DATA_WIDTH_UNREASONABLE = ANALOG_TRIGGER_ERROR_CODE_OFFSET - 7;
        #endregion

        #region CLK MUX
        /// <summary>
        /// The clock-mux group has a base of -3000 and a single code, -3001. It is kept apart from
        /// the -10500 clock module range, so the two clock groups never share a value.
        /// </summary>
        private static readonly int CLK_MUX_ERROR_CODE_OFFSET = -3000;

        /* CLK_ENDPOINTS_NOT_SOPPOUTED*/
        [Description ("CLK_ENDPOINTS_NOT_SOPPOUTED")]
        public static readonly int CLK_ENDPOINTS_NOT_SOPPOUTED = CLK_MUX_ERROR_CODE_OFFSET - 1;
        #endregion

        #region COUNTER
        /// <summary>
        /// Counter codes run from -201 to -206. They are computed from this base in declaration
        /// order, so it must stay above its users, just like the other offsets.
        /// </summary>
        private static readonly int COUNTER_ERROR_CODE_OFFSET = -200;

        /* COUNTER_POINT_IS_NULL*/
        [Description ("COUNTER_POINT_IS_NULL")]
        public static readonly int COUNTER_POINT_IS_NULL = COUNTER_ERROR_CODE_OFFSET - 1;

        /* COUNTER_REG_WRITE_FAILED*/
        [Description ("COUNTER_REG_WRITE_FAILED")]
        public static readonly int COUNTER_REG_WRITE_FAILED = COUNTER_ERROR_CODE_OFFSET - 2;

        /* COUNTER_DUMP_REG_READ_FAILED*/
        [Description ("COUNTER_DUMP_REG_READ_FAILED")]
        public static readonly int COUNTER_DUMP_REG_READ_FAILED = COUNTER_ERROR_CODE_OFFSET - 3;

        /* COUNTER_PARAM_OUT_RANGE*/
        [Description ("COUNTER_PARAM_OUT_RANGE")]
        public static readonly int COUNTER_PARAM_OUT_RANGE = COUNTER_ERROR_CODE_OFFSET - 4;

        /* COUNTER_IP_PARAM_ERROR*/
        [Description ("COUNTER_IP_PARAM_ERROR")]
        public static readonly int COUNTER_IP_PARAM_ERROR = COUNTER_ERROR_CODE_OFFSET - 5;

        /* COUNTER_VERSION_NOT_MATCH*/
        [Description ("COUNTER_VERSION_NOT_MATCH")]
        public static readonly int COUNTER_VERSION_NOT_MATCH = COUNTER_ERROR_CODE_OFFSET - 6;
        #endregion

        #region PARALLELDI
        /// <summary>
        /// Parallel digital-input codes run from -401 to -404. The matching output group below
        /// mirrors the same four suffixes on a base of -500.
        /// </summary>
        private static readonly int PARALLELDI_ERROR_CODE_OFFSET = -400;

        /* PARALLELDI_POINT_IS_NULL*/
        [Description ("PARALLELDI_POINT_IS_NULL")]
        public static readonly int PARALLELDI_POINT_IS_NULL = PARALLELDI_ERROR_CODE_OFFSET - 1;

        /* PARALLELDI_PARAM_OUT_RANGE*/
        [Description ("PARALLELDI_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDI_PARAM_OUT_RANGE = PARALLELDI_ERROR_CODE_OFFSET - 2;

        /* PARALLELDI_REG_WRITE_FAILED*/
        [Description ("PARALLELDI_REG_WRITE_FAILED")]
        public static readonly int PARALLELDI_REG_WRITE_FAILED = PARALLELDI_ERROR_CODE_OFFSET - 3;

        /* PARALLELDI_DUMP_REG_READ_FAILED*/
        [Description ("PARALLELDI_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDI_DUMP_REG_READ_FAILED = PARALLELDI_ERROR_CODE_OFFSET - 4;
        #endregion

        #region PARALLELDO
        /// <summary>
        /// Parallel digital-output codes run from -501 to -504, one for one with the input group.
        /// For example, PARALLELDO_REG_WRITE_FAILED is -503, against -403 for the input side.
        /// </summary>
        private static readonly int PARALLELDO_ERROR_CODE_OFFSET = -500;

        /* PARALLELDO_POINT_IS_NULL*/
        [Description ("PARALLELDO_POINT_IS_NULL")]
        public static readonly int PARALLELDO_POINT_IS_NULL = PARALLELDO_ERROR_CODE_OFFSET - 1;

        /* PARALLELDO_PARAM_OUT_RANGE*/
        [Description ("PARALLELDO_PARAM_OUT_RANGE")]
        public static readonly int PARALLELDO_PARAM_OUT_RANGE = PARALLELDO_ERROR_CODE_OFFSET - 2;

        /* PARALLELDO_REG_WRITE_FAILED*/
        [Description ("PARALLELDO_REG_WRITE_FAILED")]
        public static readonly int PARALLELDO_REG_WRITE_FAILED = PARALLELDO_ERROR_CODE_OFFSET - 3;

        /* PARALLELDO_DUMP_REG_READ_FAILED*/
        [Description ("PARALLELDO_DUMP_REG_READ_FAILED")]
        public static readonly int PARALLELDO_DUMP_REG_READ_FAILED = PARALLELDO_ERROR_CODE_OFFSET - 4;
        #endregion

        #region Pattern Trigger
        /// <summary>
        /// Pattern-trigger codes run from -601 to -603.
        /// </summary>
        private static readonly int PatternTrigger_ERROR_CODE_OFFSET = -600;

        /* PatternTrigger_POINT_IS_NULL*/
        [Description ("PatternTrigger_POINT_IS_NULL")]
        public static readonly int PatternTrigger_POINT_IS_NULL = PatternTrigger_ERROR_CODE_OFFSET - 1;

        /* PatternTrigger_INIT_REG_WRITE_FAILED*/
        [Description ("PatternTrigger_INIT_REG_WRITE_FAILED")]
        public static readonly int PatternTrigger_INIT_REG_WRITE_FAILED = PatternTrigger_ERROR_CODE_OFFSET - 2;

        /* PatternTrigger_DUMP_REG_READ_FAILED*/
        [Description ("PatternTrigger_DUMP_REG_READ_FAILED")]
        public static readonly int PatternTrigger_DUMP_REG_READ_FAILED = PatternTrigger_ERROR_CODE_OFFSET - 3;
        #endregion

        #region PFI
        /// <summary>
        /// These PFI codes (-801 to -805) are separate from ErrorCodeOffset_PFI at -10900. A PFI
        /// failure can therefore surface as either a -80x or a -1090x code, depending on which
        /// group the raiser uses, and each resolves to its own description.
        /// </summary>
        private static readonly int PFI_ERROR_CODE_OFFSET = -800;

        /* PFI_INIT_REG_WRITE_FAILED*/
        [Description ("PFI_INIT_REG_WRITE_FAILED")]
        public static readonly int PFI_INIT_REG_WRITE_FAILED = PFI_ERROR_CODE_OFFSET - 1;

        /* PFI_DUMP_REG_READ_FAILED*/
        [Description ("PFI_DUMP_REG_READ_FAILED")]
        public static readonly int PFI_DUMP_REG_READ_FAILED = PFI_ERROR_CODE_OFFSET - 2;


        /* PFI_PARAM_OUT_OF_RANG*/
        [Description ("PFI_PARAM_OUT_OF_RANG")]
        public static readonly int PFI_PARAM_OUT_OF_RANG = PFI_ERROR_CODE_OFFSET - 3;

        /* PFI_POINT_IS_NULL*/
        [Description ("PFI_POINT_IS_NULL")]
        public static readonly int PFI_POINT_IS_NULL = PFI_ERROR_CODE_OFFSET - 4;
        /* PFI_IP_DISABLEFILTER*/
        [Description ("PFI_IP_DISABLEFILTER")]
        public static readonly int PFI_IP_DISABLEFILTER = PFI_ERROR_CODE_OFFSET - 5;
        #endregion

        #region ROUTING MATRIX
        /// <summary>
        /// Routing-matrix codes run from -1001 to -1004, directly above the RX_ENGINE base at
        /// -1100, so the two ranges do not overlap.
        /// </summary>
        private static readonly int RoutingMatrix_ERROR_CODE_OFFSET = -1000;

        /* RoutingMatrix_PARAM_OUT_OF_RANGE*/
        [Description ("RoutingMatrix_PARAM_OUT_OF_RANGE")]
        public static readonly int RoutingMatrix_PARAM_OUT_OF_RANGE = RoutingMatrix_ERROR_CODE_OFFSET - 1;

        /* RoutingMatrix_REG_WRITE_FAILED*/
        [Description ("RoutingMatrix_REG_WRITE_FAILED")]
        public static readonly int RoutingMatrix_REG_WRITE_FAILED = RoutingMatrix_ERROR_CODE_OFFSET - 2;

        /* RoutingMatrix_DUMP_REG_READ_FAILED*/
        [Description ("RoutingMatrix_DUMP_REG_READ_FAILED")]
        public static readonly int RoutingMatrix_DUMP_REG_READ_FAILED = RoutingMatrix_ERROR_CODE_OFFSET - 3;

        /* RoutingMatrix_POINT_IS_NULL*/
        [Description ("RoutingMatrix_POINT_IS_NULL")]
        public static readonly int RoutingMatrix_POINT_IS_NULL = RoutingMatrix_ERROR_CODE_OFFSET - 4;
        #endregion

        #region RX_ENGINE
        /// <summary>
        /// Unlike the other groups, the first code here equals the base itself (-1100). It still
        /// resolves because the base is private and only the public field is scanned. The suffixes
        /// are not contiguous: after -1110 the next code is -1112, and after -1119 the next is
        /// -1128. Codes in those gaps resolve to "Unknown Error".
        /// </summary>
        private static readonly int RX_ENGINE_ERROR_CODE_BASE = -1100;

        /* RX_ENGINE_HW_TRIIGER_UNENABLED*/
        [Description ("RX_ENGINE_HW_TRIIGER_UNENABLED")]
        public static readonly int RX_ENGINE_HW_TRIIGER_UNENABLED = RX_ENGINE_ERROR_CODE_BASE;

        /* RX_ENGINE_FPGA_MEMORY_OVERFLOW*/
        [Description ("RX_ENGINE_FPGA_MEMORY_OVERFLOW")]
        public static readonly int RX_ENGINE_FPGA_MEMORY_OVERFLOW = RX_ENGINE_ERROR_CODE_BASE - 1;

        /* RX_ENGINE_CHANNEL_CONFIGURATION_ERROR*/
        [Description ("RX_ENGINE_CHANNEL_CONFIGURATION_ERROR")]
        public static readonly int RX_ENGINE_CHANNEL_CONFIGURATION_ERROR = RX_ENGINE_ERROR_CODE_BASE - 2;

        /* RX_ENGINE_NO_REFERENCE_TRIGGER*/
        [Description ("RX_ENGINE_NO_REFERENCE_TRIGGER")]
        public static readonly int RX_ENGINE_NO_REFERENCE_TRIGGER = RX_ENGINE_ERROR_CODE_BASE - 3;

        /* RX_ENGINE_DATAMOVER_ERROR*/
        [Description ("RX_ENGINE_DATAMOVER_ERROR.")]
        public static readonly int RX_ENGINE_DATAMOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 4;

        /* FINITE_TRANSFER_IS_NOT_FINISHED*/
        [Description ("FINITE_TRANSFER_IS_NOT_FINISHED")]
        public static readonly int FINITE_TRANSFER_IS_NOT_FINISHED = RX_ENGINE_ERROR_CODE_BASE - 5;

        /* RX_ENGINE_TIME_EXPIRED*/
        [Description ("Read data timeout. Failed to get enough data in the specified time")]
        public static readonly int RX_ENGINE_TIME_EXPIRED = RX_ENGINE_ERROR_CODE_BASE - 6;

        /* RX_ENGINE_PARAMETER_INVALID*/
        [Description ("RX_ENGINE_PARAMETER_INVALID")]
        public static readonly int RX_ENGINE_PARAMETER_INVALID = RX_ENGINE_ERROR_CODE_BASE - 7;

        /* RX_ENGINE_INPUT_INFORMATION_IS_NULL*/
        [Description ("RX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int RX_ENGINE_INPUT_INFORMATION_IS_NULL = RX_ENGINE_ERROR_CODE_BASE - 8;

        /* RX_ENGINE_COMMAND_STATE_NOT_MATTH*/
        [Description ("RX_ENGINE_COMMAND_STATE_NOT_MATTH")]
        public static readonly int RX_ENGINE_COMMAND_STATE_NOT_MATTH = RX_ENGINE_ERROR_CODE_BASE - 9;

        /* RX_DATA_FORMAT_IS_NOT_RIGHT*/
        [Description ("RX_DATA_FORMAT_IS_NOT_RIGHT")]
        public static readonly int RX_DATA_FORMAT_IS_NOT_RIGHT = RX_ENGINE_ERROR_CODE_BASE - 10;
        /* RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO*/
        [Description ("RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO")]
        public static readonly int RX_ENGINE_BYTE_MASK_MUST_BE_UNZERO = RX_ENGINE_ERROR_CODE_BASE - 12;

        /* RX_ENGINE_SAMPLE_BYTES_IS_ZERO*/
        [Description ("RX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int RX_ENGINE_SAMPLE_BYTES_IS_ZERO = RX_ENGINE_ERROR_CODE_BASE - 13;

        /* RX_ENGINE_DATA_BUFFER_LENGTH_WRONG*/
        [Description ("RX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int RX_ENGINE_DATA_BUFFER_LENGTH_WRONG = RX_ENGINE_ERROR_CODE_BASE - 14;

        /* RX_ENGINE_SAMPLE_RATE_IS_ABNORMAL*/
        [Description ("RX_ENGINE_SAMPLE_RATE_IS_ABNORMAL")]
        public static readonly int RX_ENGINE_SAMPLE_RATE_IS_ABNORMAL = RX_ENGINE_ERROR_CODE_BASE - 15;

        /* RX_ENGINE_FPGA_DATA_MOVER_ERROR*/
        [Description ("RX_ENGINE_FPGA_DATA_MOVER_ERROR")]
        public static readonly int RX_ENGINE_FPGA_DATA_MOVER_ERROR = RX_ENGINE_ERROR_CODE_BASE - 16;

        /* RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR*/
        [Description ("RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR")]
        public static readonly int RX_ENGINE_SMPLESIZE_IN_BYTES_ERROR = RX_ENGINE_ERROR_CODE_BASE - 17;

        /* RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR*/
        [Description ("RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR")]
        public static readonly int RX_ENGINE_DATA_MOVER_RATE_SLOW_ERROR = RX_ENGINE_ERROR_CODE_BASE - 18;

        //RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE
        [Description ("RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE")]
        public static readonly int RX_ENGINE_USER_DEFINED_START_READ_POINTER_UNRESONABLE = RX_ENGINE_ERROR_CODE_BASE - 19;

        /* RX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL*/
        [Description ("RX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL")]
        public static readonly int RX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL = RX_ENGINE_ERROR_CODE_BASE - 28;

        /* RX_ENGINE_IP_AND_API_UNCOMATIBLE*/
        [Description ("RX_ENGINE_IP_AND_API_UNCOMATIBLE")]
        public static readonly int RX_ENGINE_IP_AND_API_UNCOMATIBLE = RX_ENGINE_ERROR_CODE_BASE - 29;
        #endregion

        #region TX_ENGINE
        /// <summary>
        /// TX_ENGINE codes run from -1201 to -1217 without gaps. RX and TX timeouts (-1106 and
        /// -1201) carry plain read or write timeout descriptions, not the field name, so their
        /// messages read like the Rx and Tx module timeouts in the -10200 and -10300 ranges.
        /// </summary>
        private static readonly int TX_ENGINE_ERROR_CODE_BASE = -1200;

        /* TX_ENGINE_TIME_EXPIRED*/
        [Description ("Write data timeout.")]
        public static readonly int TX_ENGINE_TIME_EXPIRED = TX_ENGINE_ERROR_CODE_BASE - 1;

        /* TX_ENGINE_UNDERFLOW*/
        [Description ("TX_ENGINE_UNDERFLOW")]
        public static readonly int TX_ENGINE_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 2;

        /* TX_ENGINE_STROBE_IS_ZERO*/
        [Description ("TX_ENGINE_STROBE_IS_ZERO")]
        public static readonly int TX_ENGINE_STROBE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 3;

        /* TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES*/
        [Description ("TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES")]
        public static readonly int TX_ENGINE_MEMORYSIZE_UNEQUAL_SENDBYTES = TX_ENGINE_ERROR_CODE_BASE - 4;

        /* TX_ENGINE_DATA_MOVER_ERROR*/
        [Description ("TX_ENGINE_DATA_MOVER_ERROR")]
        public static readonly int TX_ENGINE_DATA_MOVER_ERROR = TX_ENGINE_ERROR_CODE_BASE - 5;

        /* TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW*/
        [Description ("TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW")]
        public static readonly int TX_ENGINE_DATA_WRITE_POINTER_UNDERFLOW = TX_ENGINE_ERROR_CODE_BASE - 6;

        /* TX_ENGINE_DATA_MULTIRECORD_OVERFLOW*/
        [Description ("TX_ENGINE_DATA_MULTIRECORD_OVERFLOW")]
        public static readonly int TX_ENGINE_DATA_MULTIRECORD_OVERFLOW = TX_ENGINE_ERROR_CODE_BASE - 7;

        /* TX_ENGINE_INPUT_INFORMATION_IS_NULL*/
        [Description ("TX_ENGINE_INPUT_INFORMATION_IS_NULL")]
        public static readonly int TX_ENGINE_INPUT_INFORMATION_IS_NULL = TX_ENGINE_ERROR_CODE_BASE - 8;

        /* TX_ENGINE_COMMAND_STATE_NOT_MATCH*/
        [Description ("TX_ENGINE_COMMAND_STATE_NOT_MATCH")]
        public static readonly int TX_ENGINE_COMMAND_STATE_NOT_MATTH = TX_ENGINE_ERROR_CODE_BASE - 9;

        /* TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO*/
        [Description ("TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_ELEMENTSIZE_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 10;

        /* TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR*/
        [Description ("TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR")]
        public static readonly int TX_ENGINE_OUTPUT_DATA_WIDTH_READ_ERROR = TX_ENGINE_ERROR_CODE_BASE - 11;

        /* TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX*/
        [Description ("TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX")]
        public static readonly int TX_ENGINE_INPUT_SERIAL_PARALLEL_MUTEX = TX_ENGINE_ERROR_CODE_BASE - 12;

        /* TX_ENGINE_SAMPLE_BYTES_IS_ZERO*/
        [Description ("TX_ENGINE_SAMPLE_BYTES_IS_ZERO")]
        public static readonly int TX_ENGINE_SAMPLE_BYTES_IS_ZERO = TX_ENGINE_ERROR_CODE_BASE - 13;

        /* TX_ENGINE_DATA_BUFFER_LENGTH_WRONG*/
        [Description ("TX_ENGINE_DATA_BUFFER_LENGTH_WRONG")]
        public static readonly int TX_ENGINE_DATA_BUFFER_LENGTH_WRONG = TX_ENGINE_ERROR_CODE_BASE - 14;

        /* TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG*/
        [Description ("TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG")]
        public static readonly int TX_ENGINE_SAMPLE_RATE_IS_TOO_BIG = TX_ENGINE_ERROR_CODE_BASE - 15;

        /* TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR*/
        [Description ("TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR")]
        public static readonly int TX_ENGINE_UPDATE_RATE_NOT_ENOUGH_ERROR = TX_ENGINE_ERROR_CODE_BASE - 16;

        /* TX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL*/
        [Description ("TX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL")]
        public static readonly int TX_ENGINE_TRANSFER_SAMPLE_TOO_SAMLL = TX_ENGINE_ERROR_CODE_BASE - 17;
        #endregion

        #region SPI
        /// <summary>
        /// The SPI base is -100000, below every other group, so its two codes are -100001 and
        /// -100002. These stay well inside int range, and no module arithmetic here can overflow.
        /// </summary>
        private static readonly int SPI_ERROR_CODE_BASE_ADDRESS = -100000;

        /* SPI_TX_FIFO_DATA_UNEXPECTED*/
        [Description ("SPI_TX_FIFO_DATA_UNEXPECTED")]
        public static readonly int SPI_TX_FIFO_DATA_UNEXPECTED = SPI_ERROR_CODE_BASE_ADDRESS - 1;

        /* SPI_RX_FIFO_DATA_UNEXPECTED*/
        [Description ("SPI_RX_FIFO_DATA_UNEXPECTED")]
        public static readonly int SPI_RX_FIFO_DATA_UNEXPECTED = SPI_ERROR_CODE_BASE_ADDRESS - 2;

        #endregion
    }
}
