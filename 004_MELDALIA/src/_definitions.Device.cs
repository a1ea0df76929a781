namespace MELDALIA
{
    #region public enum
    /// <summary>Enumerates the type of error. </summary>
    public enum JYDriverExceptionPublic
    {
        ///<summary> Specifies error unknown. </summary>
        Unknown = -10000,
        ///<summary> Specifies fails to open device. </summary>
        OpenDeviceFailed = -10001,

        ///<summary> Specifies fails to close device. </summary>
        CloseDeviceFailed = -10002,

        ///<summary> Specifies fails to reset device. </summary>
        ResetDeviceFailed = -10003,

        ///<summary> Specifies fails to get device property. </summary>
        GetDevicePropertyFailed = -10004,

        ///<summary> Specifies fails to set device property. </summary>
        SetDevicePropertyFailed = -10005,

        ///<summary> Specifies this item is in use. </summary>
        HardwareResourceIsReserved = -10006,

        ///<summary> Specifies illegal call. </summary>
        MethodNotPermitedToCallWhenCurrentStatus = -10007,

        ///<summary> Specifies illegal data buffer. </summary>
        InvalidUserDataBuffer = -10008,

        ///<summary> Specifies no channel is added. </summary>
        NoChannelAdded = -10009,

        ///<summary> Specifies not a supported feature. </summary>
        NotSupportOperationForCurrentDevice = -10010,

        ///<summary> Specifies fails to create task object. </summary>
        CreatTaskFailed = -10100,

        ///<summary> Specifies fails to start task. </summary>
        StartTaskFailed = -10101,

        ///<summary> Specifies fails to stop task. </summary>
        StopTaskFailed = -10102,

        ///<summary> Specifies task not started. </summary>
        TaskHasNotStarted = -10103,

        ///<summary> Specifies task has started which could not perform this setting. </summary>
        TaskHasStartedCannotPerformTheSetOperation = -10104,

        ///<summary> Specifies invalid physical channel number. </summary>
        ChannelNumberParameterInvalid = -10105,

        ///<summary> Specifies invalid input range. </summary>
        ChannelInputRangeParameterInvalid = -10106,

        /// <summary> Specifies invalid terminal config type. </summary>
        ChannelTerminalParameterInvalid = -10107,

        /// <summary> Specifies invalid coupling type. </summary>
        ChannelCouplingParameterInvalid = -10108,

        /// <summary> Specifies invalid sampling mode. </summary>
        SampeleModeParameterInvalid = -10109,

        /// <summary> Specifies invalid clock source. </summary>
        SampleClockParameterInvalid = -10110,

        /// <summary> Specifies invalid work frequency. </summary>
        SampleRateParameterInvalid = -10111,
        /// <summary>
        /// Invalid update rate; no summary is given, unlike its neighbours.
        /// </summary>
        UpdateRateParameterInvalid = -10112,
        /// <summary> Specifies invalid trigger type. </summary>
        TriggerParameterInvalid = -10113,

        /// <summary> Specifies invalid reference trigger. </summary>
        ReferenceTriggerDoesNotMatchWithSampleMode = -10114,

        /// <summary> Specifies invalid number of points. </summary>
        PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint = -10115,

        /// <summary> Specifies fails to read data. </summary>
        ReadDataFailed = -10016,

        /// <summary> Specifies acquiring data timeout. </summary>
        ReadDataTimeout = -10017,

        ///<summary> Specifies fails to write data. </summary>
        WriteDataFailed = -10018,

        /// <summary> Specifies writing data timeout. </summary>
        WriteDataTimeout = -10019,

        /// <summary> Specifies the data to be written is not enough. </summary>
        WriteDataLengthCannotBeLessThanN = -10020,

        /// <summary> Specifies the data to be written is overflow. </summary>
        BufferDataOverflow = -10021,

        /// <summary> Specifies the receive buffer is overflow. </summary>
        BufferDataUnderflow = -10022,

        /// <summary> Specifies invalid buffer. </summary>
        CheckBufferFailed = -10023,

        /// <summary> Specifies invalid value for finite mode. </summary>
        PointInvalidInFiniteMode = -10024,

        ///<summary> Specifies number of points invalid. </summary>
        ReadPointInvalid = -10025,
        /// <summary>
        /// Values from here to the end of the enum carry no summary, so their meaning is given only
        /// by their names.
        /// </summary>
        OnlySupportRecordMode = -10026,
        SendSoftTirggerFailed = -10027,
        TaskTimeout = -10028,
        CounterParametersInvalid = -10029,
        WritePointInvalid = -10030,
        NoValidDataHasWritten = -10031,
        ReferenceClockCommitDenied = -10032,
        ReferenceClockCommitFailed = -10033,
        /// <summary>
        /// Thrown by DI and DO Start when the device's reference clock reports that it is not
        /// locked.
        /// </summary>
        PLLUnlocked = -10034,
        SyncParameterInvalid = -10035,
        FilterParameterInvalid = -10036,
    };

    /// <summary>
    /// Specifies level of logs
    /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// Specifies debug
        /// </summary>
        DEBUG = 0,
        /// <summary>
        /// Specifies info
        /// </summary>
        INFO = 1,
        /// <summary>
        /// Specifies warning
        /// </summary>
        WARN = 2,
        /// <summary>
        /// Specifies error
        /// </summary>
        ERROR = 3,
        /// <summary>
        /// Specifies fatal
        /// </summary>
        FATAL = 4
    }

    ///<summary>Enumerates the onboard items could be set.</summary>
    public enum OnboardItemType
    { 
        ///<summary>IOTerminal</summary>
        IOTerminal=0,
        ///<summary>Counter</summary>
        Counter=1,
        ///<summary>Clock</summary>
        Clock=2
    };

    /// <summary>
    /// Onboard item's state
    /// </summary>
    public enum OnboardItemState
    {
        /// <summary>
        /// Specifies Item is ilde
        /// </summary>
        Ilde = 0,
        /// <summary>
        /// Specifies Item is in use
        /// </summary>
        InUse = 1,
    }

    ///<summary>Enumerates hardware system clock dource type.</summary>
    public enum ReferenceClockSource
    {
        ///<summary>Uses the internal timebase of the device as the reference clock source for the PXI Express chassis, which is a 10 MHz signal.</summary>
        Internal = 0,
        ///<summary>Receives a 10 MHz Sinewave on the PXIe_DStarA line and outputs a 100 MHz Referenece Clock signal outputs to the PXIe_CLK100 line after the processing of an onboard PLL. The Referenece Clock signal is measured between the two pins and must have a peak-to-peak amplitude between 250 mV and 2.4 Vpp.</summary>
        External = 1,
        ///<summary>Driver code of the current reference clock when it comes from the backplane 100 MHz line.</summary>
        PXIe_Clk100 = 2
    };

    /// <summary>Enumerates the backplane terminals with which the source clock to be outputted by the device.</summary>
    public enum ExternalReferenceClockTerminal
    {
        ///<summary>Specifies the line where the device outputs its clock on.</summary>
        PXIe_Clk100 = 0,

        ///<summary>Specifies the line where the device receives the clock source from.</summary>
        PXIe_DStarA = 1,

        ///<summary>Specifies the PXI star trigger line as the clock source.</summary>
        StarTrig = 2
    };

    ///<summary>Enumerates the I/O terminals of the device.</summary>
    public enum IOTerminal
    {
        /// <summary>
        /// Values 0 to 48 are shared by IOTerminal, InputTerminal, TriggerTerminal and the terminal
        /// part of ClockTerminal, so a terminal keeps the same number across these enums.
        /// </summary>
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        PFI16 = 16,
        PFI17 = 17,
        PFI18 = 18,
        PFI19 = 19,
        PFI20 = 20,
        PFI21 = 21,
        PFI22 = 22,
        PFI23 = 23,
        PFI24 = 24,
        PFI25 = 25,
        PFI26 = 26,
        PFI27 = 27,
        PFI28 = 28,
        PFI29 = 29,
        PFI30 = 30,
        PFI31 = 31,
        PFI32 = 32,
        PFI33 = 33,
        PFI34 = 34,
        PFI35 = 35,
        PFI36 = 36,
        PFI37 = 37,
        PFI38 = 38,
        PFI39 = 39,
        /// <summary>PXI backplane trigger line 0.</summary>
        PXI_Trig0 = 40,
        /// <summary>PXI backplane trigger line 1.</summary>
        PXI_Trig1 = 41,
        /// <summary>PXI backplane trigger line 2.</summary>
        PXI_Trig2 = 42,
        /// <summary>PXI backplane trigger line 3.</summary>
        PXI_Trig3 = 43,
        /// <summary>PXI backplane trigger line 4.</summary>
        PXI_Trig4 = 44,
        /// <summary>PXI backplane trigger line 5.</summary>
        PXI_Trig5 = 45,
        /// <summary>PXI backplane trigger line 6.</summary>
        PXI_Trig6 = 46,
        /// <summary>PXI backplane trigger line 7.</summary>
        PXI_Trig7 = 47,
        /// <summary>PXI star trigger line.</summary>
        PXI_Star = 48,
    };

    ///<summary>Enumerates the input terminals of the device, including the internal sources.</summary>
    public enum InputTerminal
    {
        /// <summary>
        /// Numbers from 49 onward differ between enums: here 49 is Internal_50M, while in
        /// TriggerTerminal and ClockTerminal 49 is CO_0_Out, so casting one enum to another above
        /// 48 gives a different signal.
        /// </summary>
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        PFI16 = 16,
        PFI17 = 17,
        PFI18 = 18,
        PFI19 = 19,
        PFI20 = 20,
        PFI21 = 21,
        PFI22 = 22,
        PFI23 = 23,
        PFI24 = 24,
        PFI25 = 25,
        PFI26 = 26,
        PFI27 = 27,
        PFI28 = 28,
        PFI29 = 29,
        PFI30 = 30,
        PFI31 = 31,
        PFI32 = 32,
        PFI33 = 33,
        PFI34 = 34,
        PFI35 = 35,
        PFI36 = 36,
        PFI37 = 37,
        PFI38 = 38,
        PFI39 = 39,
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        PXI_Star = 48,
        /// <summary>Internal 50 MHz source.</summary>
        Internal_50M = 49,
        /// <summary>Internal 5 MHz source.</summary>
        Internal_5M = 50,
        /// <summary>Internal 100 kHz source.</summary>
        Internal_100K = 51,
        /// <summary>
        /// Counter outputs begin at 52 here but at 49 in TriggerTerminal, since three internal
        /// clock sources come first.
        /// </summary>
        Internal_CO_0_Out = 52,
        Internal_CO_1_Out = 53,
        Internal_CO_2_Out = 54,
        Internal_CO_3_Out = 55,
        Internal_CO_4_Out = 56,
        Internal_CO_5_Out = 57,
        Internal_CO_6_Out = 58,
        Internal_CO_7_Out = 59,
    };

    ///<summary>Enumerates the terminals that can be used as a trigger source.</summary>
    public enum TriggerTerminal
    {
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        PFI16 = 16,
        PFI17 = 17,
        PFI18 = 18,
        PFI19 = 19,
        PFI20 = 20,
        PFI21 = 21,
        PFI22 = 22,
        PFI23 = 23,
        PFI24 = 24,
        PFI25 = 25,
        PFI26 = 26,
        PFI27 = 27,
        PFI28 = 28,
        PFI29 = 29,
        PFI30 = 30,
        PFI31 = 31,
        PFI32 = 32,
        PFI33 = 33,
        PFI34 = 34,
        PFI35 = 35,
        PFI36 = 36,
        PFI37 = 37,
        PFI38 = 38,
        PFI39 = 39,
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        PXI_Star = 48,
        CO_0_Out = 49,
        CO_1_Out = 50,
        CO_2_Out = 51,
        CO_3_Out = 52,
        CO_4_Out = 53,
        CO_5_Out = 54,
        CO_6_Out = 55,
        CO_7_Out = 56,
        /// <summary>
        /// Counter start triggers follow the counter outputs: CI counters 0 to 7 take 57 to 64, and
        /// CO counters take 65 to 72.
        /// </summary>
        CI_0_StartTrig = 57,
        CI_1_StartTrig = 58,
        CI_2_StartTrig = 59,
        CI_3_StartTrig = 60,
        CI_4_StartTrig = 61,
        CI_5_StartTrig = 62,
        CI_6_StartTrig = 63,
        CI_7_StartTrig = 64,
        CO_0_StartTrig = 65,
        CO_1_StartTrig = 66,
        CO_2_StartTrig = 67,
        CO_3_StartTrig = 68,
        CO_4_StartTrig = 69,
        CO_5_StartTrig = 70,
        CO_6_StartTrig = 71,
        CO_7_StartTrig = 72,
    };

    ///<summary>Enumerates the terminals to which a signal can be exported.</summary>
    public enum SignalExportDestination
    {
        /// <summary>
        /// Export destinations stop at PXI_Trig7 (47); PXI_Star is not a valid target.
        /// </summary>
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        PFI16 = 16,
        PFI17 = 17,
        PFI18 = 18,
        PFI19 = 19,
        PFI20 = 20,
        PFI21 = 21,
        PFI22 = 22,
        PFI23 = 23,
        PFI24 = 24,
        PFI25 = 25,
        PFI26 = 26,
        PFI27 = 27,
        PFI28 = 28,
        PFI29 = 29,
        PFI30 = 30,
        PFI31 = 31,
        PFI32 = 32,
        PFI33 = 33,
        PFI34 = 34,
        PFI35 = 35,
        PFI36 = 36,
        PFI37 = 37,
        PFI38 = 38,
        PFI39 = 39,
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        /// <summary>
        /// Source signals of counters 0 to 7 (COSignalExportSource.CO_Source), numbered after the
        /// destinations so they never share a name with one.
        /// </summary>
        CO_Src0 = 48,
        CO_Src1 = 49,
        CO_Src2 = 50,
        CO_Src3 = 51,
        CO_Src4 = 52,
        CO_Src5 = 53,
        CO_Src6 = 54,
        CO_Src7 = 55,
    };

    ///<summary>Enumerates the role of the device in a synchronized system.</summary>
    public enum SyncTopology
    {
        ///<summary>The device works on its own.</summary>
        Independent = 0,
        ///<summary>The device drives the other devices.</summary>
        Master = 1,
        ///<summary>The device follows a master device.</summary>
        Slave = 2,
    };

    ///<summary>Enumerates the terminals on which the synchronization trigger is routed.</summary>
    public enum SyncTriggerRouting
    {
        /// <summary>
        /// Synchronization triggers use the same numbering as IOTerminal, from PFI0 to PXI_Trig7,
        /// without PXI_Star.
        /// </summary>
        PFI0 = 0,
        PFI1 = 1,
        PFI2 = 2,
        PFI3 = 3,
        PFI4 = 4,
        PFI5 = 5,
        PFI6 = 6,
        PFI7 = 7,
        PFI8 = 8,
        PFI9 = 9,
        PFI10 = 10,
        PFI11 = 11,
        PFI12 = 12,
        PFI13 = 13,
        PFI14 = 14,
        PFI15 = 15,
        PFI16 = 16,
        PFI17 = 17,
        PFI18 = 18,
        PFI19 = 19,
        PFI20 = 20,
        PFI21 = 21,
        PFI22 = 22,
        PFI23 = 23,
        PFI24 = 24,
        PFI25 = 25,
        PFI26 = 26,
        PFI27 = 27,
        PFI28 = 28,
        PFI29 = 29,
        PFI30 = 30,
        PFI31 = 31,
        PFI32 = 32,
        PFI33 = 33,
        PFI34 = 34,
        PFI35 = 35,
        PFI36 = 36,
        PFI37 = 37,
        PFI38 = 38,
        PFI39 = 39,
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
    };

    ///<summary>Enumerates the logic voltage levels of the I/O terminals.</summary>
    public enum PowerLevel
    {
        ///<summary>1.8 V</summary>
        Level_1p8 = 0,
        ///<summary>2.5 V</summary>
        Level_2p5 = 1,
        ///<summary>3.3 V</summary>
        Level_3p3 = 2,
        ///<summary>5.0 V</summary>
        Level_5p0 = 3,
    };
    #endregion
}
