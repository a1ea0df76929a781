using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ZENDEREX
{
#region "UDADSK_SDK Wrapper"

    /// <summary>
    /// Holds the P/Invoke entry points and integer codes for the native driver. Every import uses
    /// the Cdecl calling convention, and the integer codes must match the values the driver
    /// expects, so none can be renumbered on the managed side alone.
    /// </summary>
    internal class JY9516Import
    {

        /// <summary>
        /// Reference clock codes passed to ZENDEREX_AI_SetRefClkSrc.
        /// ReferenceClock.SelectedReferenceClock yields 0 for the internal source, and otherwise
        /// casts the external terminal enum straight to int, so that enum's values must match these
        /// codes.
        /// </summary>
        public const int ZENDEREX_Onboard_10M      = 0;  //CLOCK_SOURCE_SELECT
        public const int ZENDEREX_PXIe_Clk_100M    = 1;

        /// <summary>
        /// Range codes rise with the span, from 0 for the narrowest up to 6 for the widest. The
        /// same codes are passed as the range argument to channel enabling and to the calibration
        /// coefficient calls, and calibration is kept separately for each code.
        /// </summary>
        public const int ZENDEREX_Range_15V        = 6;  //RANGE_SELECT
        public const int ZENDEREX_Range_10V        = 5;
        public const int ZENDEREX_Range_5V         = 4;
        public const int ZENDEREX_Range_2p5V       = 3;
        public const int ZENDEREX_Range_1p25V      = 2;
        public const int ZENDEREX_Range_0p625V     = 1;
        public const int ZENDEREX_Range_0p3125V    = 0;

        public const int ZENDEREX_Coupling_AC      = 0;  //COUPLING_MODE
        public const int ZENDEREX_Coupling_DC      = 1;

        /// <summary>
        /// Filter codes with no prefix. The shown code does not tie them to a particular call, so
        /// check how the driver reads them before passing them anywhere.
        /// </summary>
        public const int WidebandLowRippleFilter = 0;
        public const int Sinc5Filter             = 1;

        /// <summary>
        /// Sample mode codes for ZENDEREX_AI_SetSampleMode. ZENDEREX_AI_SetSamplesToAcquire is
        /// described as applying to finite mode.
        /// </summary>
        public const int ZENDEREX_AI_Finite        = 0;  //Enum for Sampling in various mode
        public const int ZENDEREX_AI_Continuous    = 1;
        public const int ZENDEREX_AI_Single        = 2;

        /// <summary>
        /// Trigger selector codes. ZENDEREX_AI_SendSoftwareTrigger takes one of these to say which
        /// trigger the software event stands for.
        /// </summary>
        public const int ZENDEREX_TriggerSel_Start     = 0; //Trigger Source
        public const int ZENDEREX_TriggerSel_Reference = 1;
        public const int ZENDEREX_TriggerSel_Advance   = 2;

        /// <summary>
        /// Trigger type codes for ZENDEREX_AI_SetReferenceTriggerType. Digital uses
        /// ZENDEREX_AI_SetDigitalReferenceTrigger and analog uses ZENDEREX_AI_SetAnalogTrigger for
        /// their details.
        /// </summary>
        public const int ZENDEREX_TriggerType_Immediately = 0;
        public const int ZENDEREX_TriggerType_Digital     = 1;
        public const int ZENDEREX_TriggerType_Software    = 2;
        public const int ZENDEREX_TriggerType_Analog      = 3;

        public const int ZENDEREX_DigitalTriggerEdge_Rising  = 0;
        public const int ZENDEREX_DigitalTriggerEdge_Falling = 1;

        /// <summary>
        /// Digital trigger source codes. External is 0, the eight bus lines follow as 1 to 8 (one
        /// more than the bus index, so BUS_0 is 1 and BUS_7 is 8), and STAR is 9.
        /// </summary>
        public const int ZENDEREX_DigitalTriggerSource_External = 0;
        public const int ZENDEREX_DigitalTriggerSource_BUS_0    = 1;
        public const int ZENDEREX_DigitalTriggerSource_BUS_1    = 2;
        public const int ZENDEREX_DigitalTriggerSource_BUS_2    = 3;
        public const int ZENDEREX_DigitalTriggerSource_BUS_3    = 4;
        public const int ZENDEREX_DigitalTriggerSource_BUS_4    = 5;
        public const int ZENDEREX_DigitalTriggerSource_BUS_5    = 6;
        public const int ZENDEREX_DigitalTriggerSource_BUS_6    = 7;
        public const int ZENDEREX_DigitalTriggerSource_BUS_7    = 8;
        public const int ZENDEREX_DigitalTriggerSource_STAR     = 9;


        /// <summary>
        /// Analog trigger condition codes. The hysteresis conditions and the window conditions both
        /// take the high and low thresholds of ZENDEREX_AI_SetAnalogTrigger.
        /// </summary>
        public const int ZENDEREX_AnlogTriggerCondition_RisingHysteresis  = 0;
        public const int ZENDEREX_AnlogTriggerCondition_FallingHysteresis = 1;
        public const int ZENDEREX_AnlogTriggerCondition_EnteringWindow    = 2;
        public const int ZENDEREX_AnlogTriggerCondition_LeavingWindow     = 3;

        /// <summary>
        /// Sync mode codes for ZENDEREX_AI_ConfigSync. They agree with the 0x00, 0x01 and 0x02 values
        /// listed above that import.
        /// </summary>
        public const int ZENDEREX_SyncMode_Sole          = 0;
        public const int ZENDEREX_SyncMode_Master        = 1;
        public const int ZENDEREX_SyncMode_Slave         = 2;

        /// <summary>
        /// Signal codes for the source argument of ZENDEREX_RouteSignalToExport.
        /// </summary>
        public const int ZENDEREX_EXPORT_SAMPLE_CLOCK              = 0;
        public const int ZENDEREX_EXPORT_SYNC_ENABLE               = 1;
        public const int ZENDEREX_EXPORT_RX_READY_FOR_START_TRIG   = 2;
        public const int ZENDEREX_EXPORT_RX_START_TRIG             = 3;
        public const int ZENDEREX_EXPORT_RX_READY_FOR_REF_TRIG     = 4;
        public const int ZENDEREX_EXPORT_RX_REF_TRIG               = 5;
        public const int ZENDEREX_EXPORT_RX_READY_FOR_ADV_TRIG     = 6;
        public const int ZENDEREX_EXPORT_RX_ADV_TRIG               = 7;
        public const int ZENDEREX_EXPORT_RX_END_OF_RECORD          = 8;
        public const int ZENDEREX_EXPORT_RX_ENGINE_END             = 9;
        public const int ZENDEREX_EXPORT_MCLK                      = 10;
        public const int ZENDEREX_EXPORT_DCLK                      = 11;
        public const int ZENDEREX_EXPORT_PLL_SYNC                  = 12;
        public const int ZENDEREX_EXPORT_ADC_SYNC                  = 13;

        /// <summary>
        /// Says where calibration coefficients are stored or read from, as calCoeDest or calCalSrc.
        /// EEPROM is 0 and the handle is 1.
        /// </summary>
        public const int ZENDEREX_CalCoePosition_EEPROM            = 0;
        public const int ZENDEREX_CalCoePosition_Handle            = 1;

        /// <summary>
        /// ADC chopping divider codes, presumably for ZENDEREX_SetAD7768FChop. The second constant
        /// carries a different model prefix, but it is used by name as it stands.
        /// </summary>
        public const int ZENDEREX_ADCChopping_fMod32               = 0;
        public const int JY9517_ADCChopping_fMod8                = 1;


        /// <summary>
        /// Every import in this class binds to this file name, so the native DLL must be loadable
        /// under exactly this name.
        /// </summary>
        public const string UDDASK_DLL_FILE_NAME = "JY9516Core.dll";      

        #region "Multi-board ZENDEREX functions"
        //int32 ZENDEREX_Open (int32 slotNumber, RTHND *hDevice)
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_Open(
        Int32 slotNumber,
        out IntPtr hDevice);

        /// <summary>
        /// The card name is marshalled with the default CharSet, which is ANSI for DllImport.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_OpenByName(
        string cardName,
        out IntPtr hDevice);

        //int32 ZENDEREX_Init (RTHND hDevice)
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_Init(
        IntPtr hDevice);

        //int32 ZENDEREX_GetDeviceInfo (RTHND hDevice, char **info) 
        [DllImport(UDDASK_DLL_FILE_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_GetDeviceInfo(
        IntPtr hDevice,
        Byte[] info);
        //切记[]不能直接写上，要在后面赋值定数组大小,不要用 StringBuilder

        //int32 ZENDEREX_GetDeviceID (RTHND hDevice, uint32 *deviceID);
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_GetDeviceID(
        IntPtr hDevice,
        out Int32 deviceID);

        //int32 ZENDEREX_Close (RTHND hDevice);
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_Close(
        IntPtr hDevice);


        //enable the AI channel
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_EnableChannel(
        IntPtr hDevice,
        UInt32 channelsCount,
        Int32[] IDs,
        Int32[] range,
        Int32[] coupling,
        Int32[] IEPE,
        Int32[] calEnabled);
        #endregion


        #region "AI Function Set"
        //AI reference clock and reference cdlock configuation
        //set reference clock source for AI operation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetRefClkSrc(IntPtr hDevice, Int32 refClkSrc);

        //set the sampling rate of AI operation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetSampleRate(IntPtr hDevice, double sampleRate);

        //set AI sameple mode  finite or continuous or Single-point
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetSampleMode(IntPtr hDevice, Int32 mode);

        //set the samlpes to acquire when AI sample mode is ZENDEREX_AI_FINITE
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetSamplesToAcquire(IntPtr hDevice, Int32 samplesToAcquire);

        //submits all parameters to device
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_Commit(IntPtr hDevice);

        //start AI operating
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_Start(IntPtr hDevice);

        //stop AI operating
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_Stop(IntPtr hDevice);

        //read single group data(Header, acquisition informations)
        //cardID + userID + sampleCounter + dataType + statusRegister
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadSingleHeader(
        IntPtr hDevice,
        Int32[] headerBuffer);

        //read single point value
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadSinglePoint(
        IntPtr hDevice,
        double[] dataBuffer);

        //read raw data when data is acquiring
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadRawData(
        IntPtr hDevice,
        Int32[]  dataBuffer,
        UInt32 dataLength,
        Int32 timeout,
        out UInt32 actualReadLength);

        //read data(converted) when data is acquiring
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadData(
        IntPtr hDevice,
        double[] dataBuffer,
        UInt32 dataLength,
        Int32 timeout,
        out UInt32 actualReadLength);

        //read single point value
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadSinglePoint(
        IntPtr hDevice,
        IntPtr dataBuffer);

        //read raw data when data is acquiring
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadRawData(
        IntPtr hDevice,
        IntPtr dataBuffer,
        UInt32 dataLength,
        Int32 timeout,
        out UInt32 actualReadLength);

        //read data(converted) when data is acquiring
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ReadData(
        IntPtr hDevice,
        IntPtr dataBuffer,
        UInt32 dataLength,
        Int32 timeout,
        out UInt32 actualReadLength);

        /// <summary>
        /// rxState is returned as a raw integer. No codes for it are defined in this class.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_CheckRxStatus(
        IntPtr hDevice,
        out Int32 rxState);

        //Get buffer status for AI device
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_CheckBufferStatus(
        IntPtr hDevice,
        out UInt64 availableSamplesCount,
        out UInt64 transferedSamplesCount,
        [MarshalAs(UnmanagedType.U1)]
        out bool overflow);

        //Reference for analog function set

        //set reference trigger type
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetReferenceTriggerType(
        IntPtr hDevice,
        Int32 triggerType);

        //set digital trigger source and edge type
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetDigitalReferenceTrigger(
        IntPtr hDevice,
        Int32 triggerSource,
        Int32 triggerEdge);

        //set analog control paramaters
        //triggerSource equal to channelID
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetAnalogTrigger(
        IntPtr hDevice,
        UInt32 triggerSource,
        Int32 triggerCondition,
        double highThreshold,
        double lowThreshold);

        //set pre-trigger sample count
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetPreTriggerSamples(
        IntPtr hDevice,
        UInt32 preTriggerSamples);

        /// <summary>
        /// The retrigger count is signed, unlike the pre-trigger sample count, which is unsigned.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetReTriggerCount(
        IntPtr hDevice,
        Int32 reTriggerCount);

        //send software trigger event to device
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SendSoftwareTrigger(
        IntPtr hDevice,
        Int32 triggerSel);

        //Sync Fucntion Set
        //configure AI device to sync mode
        //0x00 : sole mode
        //0x01 : master mode
        //0x02 : slave mode
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ConfigSync(
        IntPtr hDevice,
        Int32 syncMode,
        Int32 syncRequestRouting);

        //Go to AI for sync operation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_Sync(IntPtr hDevice);

        //Check sync status
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_CheckSyncStatus(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        out bool pllSynchronized,
        [MarshalAs(UnmanagedType.U1)]
        out bool adcSynchronized);

        /// <summary>
        /// Sets a tap count for the PLL sync delay. The valid range is decided by the driver.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetPLLSyncDelay(
        IntPtr hDevice,
        Int32 tapCnt);


        //other function
        //Route signals to export terminal
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_RouteSignalToExport(
        IntPtr hDevice,
        Int32 destination,
        Int32 source);

        //Disconect export signals
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DisconnectSignalToExport(
        IntPtr hDevice,
        Int32 destination);

        //Get board temperature
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_GetBoardTemperature(
        IntPtr hDevice,
        out double temperature);

        //AI calibration operation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_EnableCalibration(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        bool enabled);

        /// <summary>
        /// Overload without the isGolden flag. It is kept apart from the isGolden overload further
        /// down only by the parameter list, so adding or removing parameters can change which
        /// native form a call binds to.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 chID,
        Int32 range,
        Int32 calCoeDest,
        float gain,
        float offset);

        /// <summary>
        /// Overload without isGolden. Its gain and offset come back as 32-bit floats from the
        /// source chosen by calCalSrc.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 chID,
        Int32 range,
        Int32 calCalSrc,
        out float gain,
        out float offset);

        /// <summary>
        /// Reports the clock frequencies the device is using now. ZENDEREX_AI_ParseSampleRate works
        /// out the same three values without a device.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetCurrentClkFreq(
        IntPtr hDevice,
        out double mclkFreq,
        out double fMod,
        out double dclkFreq);

        /// <summary>
        /// Takes no device handle, so it can preview how a requested rate would be split into
        /// clocks, decimations, filter and group delay before anything is committed.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ParseSampleRate(
        double sampleRate,
        Int32 modulationMode,
        out double mclkFreq,
        out double fMod,
        out double dclkFreq,
        out Int32 adcDec,
        out Int32 fpgaDec,
        out Int32 filterType,
        [MarshalAs(UnmanagedType.U1)]
        out bool fpgaSinc5Enabled,
        out double groupDelay);

        //ZENDEREX_AI_ClearCalibrationCoefficientsValidFlag
         [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ClearCalibrationCoefficientsValidFlag(
        IntPtr hDevice);

        //AD7768 register operation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_WriteAD7768Reg(
        IntPtr hDevice,
        Int32 chipID,
        Int32 regAddr,
        Int32 value);

        /// <summary>
        /// Reads one register of the ADC chip chosen by chipID. The value is returned as a 32-bit
        /// integer.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_ReadAD7768Reg(
        IntPtr hDevice,
        Int32 chipID,
        Int32 regAddr,
        out Int32 value);

        //reset AD7768
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_ResetAD7768(
        IntPtr hDevice);

        /// <summary>
        /// Sets the chopping divider, which is likely one of the ADCChopping codes.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_SetAD7768FChop(
        IntPtr hDevice,
        Int32 fchopDiv);

        //detect IEPE connection status
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_DetectIEPEConnection(
        IntPtr hDevice,
        Int32[] connectionStatus); //1: Connected , 0: NotConnected


        //AI CIC filter steep roll off bandwidth compensation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetBesselComp(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        bool enable);

        //AI HPF configuation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_ConfigHPF(
        IntPtr hDevice,
        UInt32 channelEnableMask,
        double cutoffFreq,
        Int32 order);

        //AI LPF configuation
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetLPFMode(
        IntPtr hDevice,
        Int32 filterMode);

        //Get filter settled state
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetFilterState(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        out bool filterSettled);

        /// <summary>
        /// The done output reports whether acquisition finished within the timeout. Check it as
        /// well as the return code.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_WaitUntilDone(
        IntPtr hDevice,
        Int32 timeout,
        [MarshalAs(UnmanagedType.U1)]
        out bool done);

        /// <summary>
        /// The filterSettled output reports whether settling happened within the timeout. Check it
        /// as well as the return code.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_WaitUntilFilterSettled(
        IntPtr hDevice,
        Int32 timeout,
        [MarshalAs(UnmanagedType.U1)]
        out bool filterSettled);

        #endregion

        #region "AO Function Set"
        //Control DAC power down mode
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_SetPowerDown(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        bool powerDown);

        /// <summary>
        /// Sets a single output voltage. The DAC has no channel argument.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_SetOutputVoltage(
        IntPtr hDevice,
        double voltage);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_ClearCalibrationCoefficientsValidFlag(
        IntPtr hDevice);

        /// <summary>
        /// done reports whether recalibration finished within the timeout.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_IssueTemperatureRecalibration(
        IntPtr hDevice,
        Int32 timeout,
        [MarshalAs(UnmanagedType.U1)]
        out bool done);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_GetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 calCalSrc,
        out float gain,
        out float offset);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_SetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 calCoeDest,
        float gain,
        float offset);

        /// <summary>
        /// The information record holds a 16-bit timestamp, a temperature, the size of the
        /// coefficients in bytes and their CRC16. The CRC can be computed with ZENDEREX_CalCRC16.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_SetCalibrationInfo(
        IntPtr hDevice,
        Int16 timestamp,
        double temperature,
        Int16 coefficientsSizeInBytes,
        UInt16 coefficientsCRC16);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_DAC_GetCalibrationInfo(
        IntPtr hDevice,
        out Int16 timestamp,
        out double temperature,
        out Int16 coefficientsSizeInBytes,
        out UInt16 coefficientsCRC16);

        #endregion

        /// <summary>
        /// Overload that adds isGolden, which picks the golden coefficient set or the normal one.
        /// It shares its entry point name with the earlier overload.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 chID,
        Int32 range,
        Int32 calCoeDest,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        float gain,
        float offset);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetCalibrationCoefficients(
        IntPtr hDevice,
        Int32 chID,
        Int32 range,
        Int32 calCalSrc,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        out float gain,
        out float offset);

        /// <summary>
        /// The AI information record adds a sample rate to the DAC fields, and it is kept
        /// separately for the golden and normal sets.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetCalibrationInfo(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        Int16 timestamp,
        double temperature,
        Int16 coefficientsSizeInBytes,
        UInt16 coefficientsCRC16,
        float sampleRate);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetCalibrationInfo(
        IntPtr hDevice,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        out Int16 timestamp,
        out double temperature,
        out Int16 coefficientsSizeInBytes,
        out UInt16 coefficientsCRC16,
        out float sampleRate);

        /// <summary>
        /// The CRC16 helper takes no device handle. The char[] is marshalled with the default ANSI
        /// CharSet, so each char goes over as one byte. dataLen must not exceed the array length.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_CalCRC16(
        char[] data,
        UInt32 dataLen,
        out UInt16 CRC16);

        /// <summary>
        /// Fills the caller's byte array with the calibration data for one range. The array has to
        /// be allocated beforehand at whatever size the driver writes.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_GetCalibrationData(   
        IntPtr hDevice,
        Int32 range,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        Byte[] data);

        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZENDEREX_AI_SetCalibrationData(
        IntPtr hDevice,
        Int32 range,
        [MarshalAs(UnmanagedType.U1)]
        bool isGolden,
        Byte[] data);

    }

    /// <summary>
    /// Separate import of a device scanner from a second native library.
    /// </summary>
    internal class FirmDriveCoreImport
    {
        public const string UDDASK_DLL_FILE_NAME = "FirmDriveCore.dll";

        /// <summary>
        /// deviceInfo must point to unmanaged memory big enough for numOfDevices records. The
        /// caller allocates and frees it.
        /// </summary>
        [DllImport(UDDASK_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int FirmDrive_ScanDevices(
        uint vendorID,
        uint productID,
        IntPtr deviceInfo,       //FirmDrive_DeviceInfo *deviceInfo
        int numOfDevices);
    }
#endregion
    /* Reference Clock & Export Terminal */
    #region "Reference Control Type define"

    public sealed class ExternalReferenceClock
    {
        /// <summary>
        /// Only used when the source is External. Its enum value is passed to the driver as the
        /// clock code.
        /// </summary>
        public ExternalReferenceClockTerminal Terminal { get; set; }
        /// <summary>
        /// Stored here, but SelectedReferenceClock does not read it.
        /// </summary>
        public int Frequency { get; set; }
    }
    /// <summary>
    /// Holds the reference clock choice for one device. It stores the handle and a PXIe flag but
    /// does not apply anything itself, and the owner reads SelectedReferenceClock when configuring.
    /// </summary>
    public sealed class ReferenceClock
    {
        /// <summary>
        /// Copy of the device handle. It does not own the handle and must not outlive it.
        /// </summary>
        IntPtr _deviceHandle;
        /// <summary>
        /// Stored at construction but not read by any shown member.
        /// </summary>
        bool _isPXIeDevice;

        /// <summary>
        /// Initializes a new instance of the ReferenceClock class.
        /// </summary> 
        internal ReferenceClock(IntPtr deviceHandle, bool isPXIeDevice)
        {
            _deviceHandle = deviceHandle;
            _isPXIeDevice = isPXIeDevice;

            // Defaults are the internal source, with the external side set to the PXIe 100 MHz
            // terminal at 100000000 Hz. Switching only Source to External therefore selects that
            // terminal.
            Source = ReferenceClockSource.Internal;
            External = new ExternalReferenceClock();
            External.Terminal = ExternalReferenceClockTerminal.PXIe_Clk100;
            External.Frequency = 100000000;
        }

        /// <summary>
        /// Gets or sets reference clock source.
        /// </summary>
        public ReferenceClockSource Source { get; set; }

        /// <summary>
        /// Gets external clock configurations.
        /// </summary>
        public ExternalReferenceClock External { get; }

        /// <summary>
        /// Maps the configured source to the integer code for ZENDEREX_AI_SetRefClkSrc. For example,
        /// Internal gives ZENDEREX_Onboard_10M, which is 0, while External gives
        /// (int)External.Terminal.
        /// </summary>
        internal int SelectedReferenceClock
        {
            get
            {
                return (Source == ReferenceClockSource.Internal) ?
                               JY9516Import.ZENDEREX_Onboard_10M :
                               (int)External.Terminal;
            }
        }
    }
    #endregion

}  // namespace ZENDEREX
