/*
 * Declares the option sets for analog input and output, counter input and output, clock terminals
 * and counter interfaces. Members that pick a signal or terminal carry explicit integer codes.
 * Names such as PXI_Trig3 (43) or CO_1_Output (51) keep the same code in every trigger source and
 * clock terminal enum that lists them. Enums without explicit values are numbered from zero in
 * declaration order.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// Edge, Hysteresis and Window take 0, 1 and 2 from their order, so inserting or reordering
    /// members changes the integers they stand for.
    /// </summary>
    public enum AIAnalogTriggerComparator
    {
        Edge,
        Hysteresis,
        Window
    }

    public enum AIAnalogTriggerEdge
    {
        Rising,
        Falling
    }

    /// <summary>
    /// Each Channel_n has the value n, so channel 5 is Channel_5 = 5 and an int from 0 to 31 casts
    /// straight to its member.
    /// </summary>
    public enum AIAnalogTriggerSource
    {
        Channel_0 = 0,
        Channel_1 = 1,
        Channel_2 = 2,
        Channel_3 = 3,
        Channel_4 = 4,
        Channel_5 = 5,
        Channel_6 = 6,
        Channel_7 = 7,
        Channel_8 = 8,
        Channel_9 = 9,
        Channel_10 = 10,
        Channel_11 = 11,
        Channel_12 = 12,
        Channel_13 = 13,
        Channel_14 = 14,
        Channel_15 = 15,
        Channel_16 = 16,
        Channel_17 = 17,
        Channel_18 = 18,
        Channel_19 = 19,
        Channel_20 = 20,
        Channel_21 = 21,
        Channel_22 = 22,
        Channel_23 = 23,
        Channel_24 = 24,
        Channel_25 = 25,
        Channel_26 = 26,
        Channel_27 = 27,
        Channel_28 = 28,
        Channel_29 = 29,
        Channel_30 = 30,
        Channel_31 = 31
    }

    public enum AIAnalogWindowCondition
    {
        Entering,
        Leaving
    }

    public enum AIDigitalTriggerEdge
    {
        Rising,
        Falling
    }

    /// <summary>
    /// Values have gaps and do not follow declaration order; this list has no AI_StartTrig or
    /// AI_ReferenceTrig member, but it does include DO_StartTrig.
    /// </summary>
    public enum AIDigitalTriggerSource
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
        /// <summary>
        /// PXI_TrigN is 40 plus N, e.g. PXI_Trig6 is 46.
        /// </summary>
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        AO_StartTrig = 26,
        DI_StartTrig = 22,
        DI_ReferenceTrig = 23,
        DO_StartTrig = 29,
        /// <summary>
        /// The per-counter start trigger codes 68, 73, 76 and 79 are not evenly spaced, so a
        /// counter number cannot be turned into its code by arithmetic.
        /// </summary>
        CI_0_StartTrig = 68,
        CI_1_StartTrig = 73,
        CI_2_StartTrig = 76,
        CI_3_StartTrig = 79,
        CO_0_StartTrig = 69,
        CO_1_StartTrig = 74,
        CO_2_StartTrig = 77,
        CO_3_StartTrig = 80,
        /// <summary>
        /// CO_n_Output uses the same codes, 37, 51, 60 and 66, as the matching members of
        /// ClockTerminal.
        /// </summary>
        CO_0_Output = 37,
        CO_1_Output = 51,
        CO_2_Output = 60,
        CO_3_Output = 66
    }

    /// <summary>
    /// Finite is 0, so a default AIMode is Finite, not Single, even though Single is declared
    /// first.
    /// </summary>
    public enum AIMode
    {
        Single = 2,
        Finite = 0,
        Continuous = 1,
        Record = 3,
    }

    public enum AISampleClockSource
    {
        Internal,
        External
    }

    /// <summary>
    /// StartTrig, ReferenceTrig and SampleClock reuse 16, 17 and 20, the codes that AI_StartTrig,
    /// AI_ReferenceTrig and AI_SampleClock carry in the trigger source and ClockTerminal enums.
    /// </summary>
    public enum AISignalExportSource
    {
        StartTrig = 16,
        ReferenceTrig = 17,
        SampleClock = 20,
    }

    public enum AITerminal
    {
        RSE,
        NRSE,
        Differential
    }

    public enum AITriggerMode
    {
        Start = 0,
        Reference = 1,
    }

    /// <summary>
    /// Immediate through Soft take 0 to 3 by order; the AO, CI and CO trigger type enums pin Soft
    /// to 3 as well.
    /// </summary>
    public enum AITriggerType
    {
        Immediate,
        Digital,
        Analog,
        Soft,
    }

    public enum AODigitalTriggerEdge
    {
        Rising,
        Falling
    }

    /// <summary>
    /// Has no AO_StartTrig member; the other sources keep the codes used in AIDigitalTriggerSource,
    /// with AI_StartTrig (16) and AI_ReferenceTrig (17) added.
    /// </summary>
    public enum AODigitalTriggerSource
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
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        AI_StartTrig = 16,
        AI_ReferenceTrig = 17,
        DI_StartTrig = 22,
        DI_ReferenceTrig = 23,
        DO_StartTrig = 29,
        CI_0_StartTrig = 68,
        CI_1_StartTrig = 73,
        CI_2_StartTrig = 76,
        CI_3_StartTrig = 79,
        CO_0_StartTrig = 69,
        CO_1_StartTrig = 74,
        CO_2_StartTrig = 77,
        CO_3_StartTrig = 80,
        CO_0_Output = 37,
        CO_1_Output = 51,
        CO_2_Output = 60,
        CO_3_Output = 66
    }

    /// <summary>
    /// Finite is 0 and so the default; values do not follow declaration order, so compare members
    /// by name rather than by position.
    /// </summary>
    public enum AOMode
    {
        Single = 3,
        Finite = 0,
        ContinuousNoWrapping = 2,
        ContinuousWrapping = 1,
    }

    public enum AOSampleClockSource
    {
        Internal,
        External
    }

    public enum AOSignalExportSource
    {
        StartTrig = 26,
        SampleClock = 28
    }

    public enum AOTriggerType
    {
        Immediate,
        Digital,
        /// <summary>
        /// Soft is set to 3, leaving 2 unused, so it keeps the same code as Soft in AITriggerType,
        /// where 2 is Analog.
        /// </summary>
        Soft = 3,
    }

    public enum CIDigitalTriggerEdge
    {
        Rising,
        Falling
    }

    public enum CIDigitalTriggerSource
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
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        AI_StartTrig = 16,
        AI_ReferenceTrig = 17,
        AO_StartTrig = 26,
        DI_StartTrig = 22,
        DI_ReferenceTrig = 23,
        DO_StartTrig = 29,
        CI_0_StartTrig = 68,
        CI_1_StartTrig = 73,
        CI_2_StartTrig = 76,
        CI_3_StartTrig = 79,
        CO_0_StartTrig = 69,
        CO_1_StartTrig = 74,
        CO_2_StartTrig = 77,
        CO_3_StartTrig = 80,
        CO_0_Output = 37,
        CO_1_Output = 51,
        CO_2_Output = 60,
        CO_3_Output = 66
    }

    public enum CIMode
    {
        Single = 2,
        Finite = 0,
        Continuous = 1,
    }

    /// <summary>
    /// Implicit is 0, so a default CISampleClockSource is Implicit rather than Internal.
    /// </summary>
    public enum CISampleClockSource
    {
        Implicit,
        Internal,
        External,
    }

    public enum CISignalExportSource
    {
        StartTrig,
        SampleClock
    }

    public enum CITimebaseSource
    {
        Internal200MHz,
    }

    public enum CITriggerType
    {
        Immediate,
        Digital,
        Soft = 3,
    }

    public enum CIType
    {
        EdgeCounting,
        Period,
        Frequency,
        Pulse,
        TwoEdgeSeparation,
        QuadEncoder,
        TwoPulseEncoder
    }

    public enum CODigitalTriggerEdge
    {
        Rising,
        Falling
    }

    /// <summary>
    /// Unlike the AI, AO and CI trigger source lists, this one has no CO_n_Output members.
    /// </summary>
    public enum CODigitalTriggerSource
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
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
        AI_StartTrig = 16,
        AI_ReferenceTrig = 17,
        AO_StartTrig = 26,
        DI_StartTrig = 22,
        DI_ReferenceTrig = 23,
        DO_StartTrig = 29,
        CI_0_StartTrig = 68,
        CI_1_StartTrig = 73,
        CI_2_StartTrig = 76,
        CI_3_StartTrig = 79,
        CO_0_StartTrig = 69,
        CO_1_StartTrig = 74,
        CO_2_StartTrig = 77,
        CO_3_StartTrig = 80
    }

    /// <summary>
    /// LowLevel is 0, so a default COIdleState is LowLevel even though HighLevel is declared first.
    /// </summary>
    public enum COIdleState
    {
        HighLevel = 1,
        LowLevel = 0
    }

    public enum COMode
    {
        Single = 3,
        Finite = 0,
        ContinuousNoWrapping = 2,
        ContinuousWrapping = 1,
    }

    public enum COPulseType
    {
        DutyCycleFrequency,
        HighLowTime,
        HighLowTick,
    }

    public enum COSignalExportSource
    {
        StartTrig,
        Output
    }

    public enum COTimebaseSource
    {
        Internal200MHz,
    }

    public enum COTriggerType
    {
        Immediate,
        Digital,
        Soft = 3,
    }

    /// <summary>
    /// Mixes sample clocks, counter outputs and PXI trigger lines; shared members use the same
    /// codes as the trigger source enums, e.g. CO_2_Output is 60.
    /// </summary>
    public enum ClockTerminal
    {
        /// <summary>
        /// ECLK has no explicit value and takes 0; DOExternalSampleClock sets it as its starting
        /// terminal.
        /// </summary>
        ECLK,
        AI_SampleClock = 20,
        AO_SampleClock = 28,
        DI_SampleClock = 53,
        DO_SampleClock = 54,
        CI0_SampleClock = 36,
        CI1_SampleClock = 50,
        CI2_SampleClock = 59,
        CI3_SampleClock = 65,
        CO_0_Output = 37,
        CO_1_Output = 51,
        CO_2_Output = 60,
        CO_3_Output = 66,
        PXI_Trig0 = 40,
        PXI_Trig1 = 41,
        PXI_Trig2 = 42,
        PXI_Trig3 = 43,
        PXI_Trig4 = 44,
        PXI_Trig5 = 45,
        PXI_Trig6 = 46,
        PXI_Trig7 = 47,
    }

    public enum CountDirection
    {
        Up,
        Down,
        External
    }

    /// <summary>
    /// Visible only inside this assembly; Source through Out are fixed at 0 to 4.
    /// </summary>
    internal enum CounterInterface
    {
        Source = 0,
        Gate = 1,
        Aux = 2,
        SampleClock = 3,
        Out = 4
    }

    /// <summary>
    /// Rising is 0 and Falling is 1, as in the other Rising/Falling edge enums here.
    /// </summary>
    public enum DIDigitalTriggerEdge
    {
        Rising,
        Falling
    }
}
