namespace AlsaDex.Internal
{
    /// <summary>
    /// Sample modes as the driver takes them (AlsaDex_AI_Finite, _Continuous, _Single).
    /// </summary>
    internal enum ProductMode
    {
        Finite = AlsaDexImport.AlsaDex_AI_Finite,
        Continuous = AlsaDexImport.AlsaDex_AI_Continuous,
        Single = AlsaDexImport.AlsaDex_AI_Single,
    }
}

namespace AlsaDex
{
    /// <summary>
    /// Return code of the driver calls; every other code is an error.
    /// </summary>
    internal enum SolbeNorCode
    {
        None = 0,
    }

    #region AI
    public enum AIMode
    {
        Finite = 0,
        Continuous = 1,
        Single = 2,
        /// <summary>
        /// Continuous acquisition written to Record.FilePath by the task.
        /// </summary>
        Record = 3,
    }

    /// <summary>
    /// Values are the AlsaDex_AI_RSE/NRSE/Diff constants.
    /// </summary>
    public enum AITerminal
    {
        RSE = AlsaDexImport.AlsaDex_AI_RSE,
        NRSE = AlsaDexImport.AlsaDex_AI_NRSE,
        Differential = AlsaDexImport.AlsaDex_AI_Diff,
        /// <summary>
        /// The program's name for Differential.
        /// </summary>
        Diff = Differential,
    }

    public enum AISampleClockSource
    {
        Internal = AlsaDexImport.AlsaDex_AI_InternalClock,
        External = AlsaDexImport.AlsaDex_AI_ExternalClock,
    }

    public enum AITriggerType
    {
        Immediate = AlsaDexImport.AlsaDex_TriggerType_Immediately,
        Digital = AlsaDexImport.AlsaDex_TriggerType_Digital,
        Analog = AlsaDexImport.AlsaDex_TriggerType_Analog,
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference = 1,
    }

    public enum AIDigitalTriggerEdge
    {
        Rising = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Rising,
        Falling = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Falling,
    }

    /// <summary>
    /// The source is sent as the analog input channel number.
    /// </summary>
    public enum AIAnalogTriggerSource
    {
        Channel_0, Channel_1, Channel_2, Channel_3, Channel_4, Channel_5, Channel_6, Channel_7,
        Channel_8, Channel_9, Channel_10, Channel_11, Channel_12, Channel_13, Channel_14, Channel_15,
        Channel_16, Channel_17, Channel_18, Channel_19, Channel_20, Channel_21, Channel_22, Channel_23,
        Channel_24, Channel_25, Channel_26, Channel_27, Channel_28, Channel_29, Channel_30, Channel_31,
    }

    public enum AIAnalogTriggerComparator
    {
        Edge = 0,
        Hysteresis = 1,
        Window = 2,
    }

    /// <summary>
    /// Slope of the edge and hysteresis comparators (AlsaDex_AnalogTriggerCondition_RisingHysteresis,
    /// _FallingHysteresis).
    /// </summary>
    public enum AIAnalogTriggerEdge
    {
        Rising = AlsaDexImport.AlsaDex_AnalogTriggerCondition_RisingHysteresis,
        Falling = AlsaDexImport.AlsaDex_AnaloglTriggerCondition_FallingHysteresis,
    }

    public enum AIAnalogWindowCondition
    {
        Entering = AlsaDexImport.AlsaDex_AnalogTriggerCondition_EnteringWindow,
        Leaving = AlsaDexImport.AlsaDex_AnaloglTriggerCondition_LeavingWindow,
    }

    public enum AIRecordMode
    {
        /// <summary>
        /// Records Record.Length seconds, then stops writing.
        /// </summary>
        CircularBuffer = 0,
        /// <summary>
        /// Records until Stop.
        /// </summary>
        Infinite = 1,
    }
    #endregion

    #region AO
    public enum AOMode
    {
        Finite = AlsaDexImport.AlsaDex_AO_Finite,
        ContinuousWrapping = AlsaDexImport.AlsaDex_AO_ContinuousWrapping,
        ContinuousNoWrapping = AlsaDexImport.AlsaDex_AO_ContinuousNoWrapping,
        Single = AlsaDexImport.AlsaDex_AO_Single,
    }

    public enum AOTriggerType
    {
        NoneTrigger = AlsaDexImport.AlsaDex_TriggerType_Immediately,
        DigitalTrigger = AlsaDexImport.AlsaDex_TriggerType_Digital,
        SoftwareTrigger = AlsaDexImport.AlsaDex_TriggerType_Soft,
        /// <summary>
        /// The program's name for SoftwareTrigger.
        /// </summary>
        SwTrig = SoftwareTrigger,
    }

    public enum AODigitalTriggerEdge
    {
        Rising = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Rising,
        Falling = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Falling,
    }
    #endregion

    #region DIO
    public enum DIMode
    {
        Finite = AlsaDexImport.AlsaDex_DI_Finite,
        Continuous = AlsaDexImport.AlsaDex_DI_Continuous,
        Single = AlsaDexImport.AlsaDex_DI_Single,
        /// <summary>
        /// The program's name for Single, the on-demand reads.
        /// </summary>
        Edge = Single,
    }

    public enum DOMode
    {
        Finite = AlsaDexImport.AlsaDex_DO_Finite,
        ContinuousWrapping = AlsaDexImport.AlsaDex_DO_ContinuousWrapping,
        ContinuousNoWrapping = AlsaDexImport.AlsaDex_DO_ContinuousNoWrapping,
        Single = AlsaDexImport.AlsaDex_DO_Single,
        /// <summary>
        /// The program's name for Single, the on-demand writes.
        /// </summary>
        OnDemand = Single,
    }
    #endregion

    #region Terminals
    /// <summary>
    /// PFI lines; the trigger sources and clock terminals are numbered like them
    /// (AlsaDex_DigitalTriggerSource_PFI_n, AlsaDex_Counter_PFI_n).
    /// </summary>
    public enum PFITerminal
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    public enum ClockTerminal
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    public enum AIDigitalTriggerSource
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    public enum AODigitalTriggerSource
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    public enum CIDigitalTriggerSource
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    /// <summary>
    /// Counter input terminals. Default (0) makes Start take the counter's own terminal.
    /// </summary>
    public enum InputTerminal
    {
        Default = 0,
        PFI0 = 0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    /// <summary>
    /// Counter output terminals. Default (0) makes Start take the counter's own terminal.
    /// </summary>
    public enum IOTerminal
    {
        Default = 0,
        PFI0 = 0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
    }

    /// <summary>
    /// Destinations of exported signals: the PFI lines (AlsaDex_PFIn_OUT) and the PXI trigger lines
    /// (AlsaDex_PXITrign_OUT).
    /// </summary>
    public enum SignalExportDestination
    {
        PFI0, PFI1, PFI2, PFI3, PFI4, PFI5, PFI6, PFI7, PFI8, PFI9, PFI10, PFI11, PFI12, PFI13, PFI14, PFI15,
        PXI_Trig0 = AlsaDexImport.AlsaDex_PXITrig0_OUT, PXI_Trig1, PXI_Trig2, PXI_Trig3, PXI_Trig4, PXI_Trig5, PXI_Trig6, PXI_Trig7,
    }

    public enum AOSignalExportSource
    {
        StartTrig = AlsaDexImport.AlsaDex_AO_StartTrig,
        SampleClock = AlsaDexImport.AlsaDex_AO_SampleClock,
    }
    #endregion

    #region CI
    public enum CIType
    {
        EdgeCounting,
        Frequency,
        Period,
        Pulse,
        TwoEdgeSeparation,
        TwoPulseEncoder,
        QuadEncoder,
    }

    public enum CIMode
    {
        Finite = 0,
        Continuous = 1,
        Single = 2,
    }

    public enum CITriggerType
    {
        Immediate = AlsaDexImport.AlsaDex_TriggerType_Immediately,
        Digital = AlsaDexImport.AlsaDex_TriggerType_Digital,
    }

    public enum CIDigitalTriggerEdge
    {
        Rising = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Rising,
        Falling = AlsaDexImport.AlsaDex_DigitalTriggerEdge_Falling,
    }

    public enum CISampleClockSource
    {
        Implicit = AlsaDexImport.AlsaDex_CI_ImplicitClk,
        Internal = AlsaDexImport.AlsaDex_CI_Internal,
        External = AlsaDexImport.AlsaDex_CI_External,
    }

    public enum CITimebaseSource
    {
        Internal200MHz = AlsaDexImport.AlsaDex_TimeBase_200M,
        Internal5MHz = AlsaDexImport.AlsaDex_TimeBase_5M,
        Internal100kHz = AlsaDexImport.AlsaDex_TimeBase_100K,
    }

    public enum CountDirection
    {
        Up = AlsaDexImport.AlsaDex_CI_Count_Up,
        Down = AlsaDexImport.AlsaDex_CI_Count_Down,
        External = AlsaDexImport.AlsaDex_CI_Count_External,
    }

    public enum EdgeType
    {
        Rising = 0,
        Falling = 1,
    }

    /// <summary>
    /// Active level of the pause trigger, idle level of the count event. None switches the pause
    /// trigger off.
    /// </summary>
    public enum LevelPolarity
    {
        LowLevel = AlsaDexImport.AlsaDex_CO_LowLevel,
        HighLevel = AlsaDexImport.AlsaDex_CO_HighLevel,
        None = 2,
    }

    public enum QuadEncodingType
    {
        X1,
        X2,
        X4,
    }

    internal enum CounterInterface
    {
        Source,
        Gate,
        Aux,
        Out,
    }
    #endregion
}
