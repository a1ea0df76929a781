using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MELDALIA
{
    #region enum
    /// <summary> Enumerates the counter-related interfaces. </summary>
    internal enum CounterInterface
    {
        /// <summary> Specifies the source path. </summary>
        Source = 0,
        ///<summary> Specifies the gate path </summary>
        Gate = 1,
        /// <summary> Specifies the aux pin. </summary>
        Aux = 2,
        /// <summary> Specifies the output pin. </summary>
        Out = 3
    };

    /// <summary>Output port pulse types.Output port pulse types. </summary>
    public enum COPulseType
    {
        ///<summary>Duty cycle and frequency specify pulse output.</summary>
        DutyCycleFrequency = 0,
        ///<summary>High and low time specify pulse output.</summary>
        HighLowTime = 1,
        ///<summary>High and low ticks count specify pulse output.</summary>
        HighLowTick = 2
    };

    ///<summary> Specifies the level of a line in the idle state for frequency/period/pulse tasks.</summary>
    public enum COIdleState
    {
        ///<summary> Specifies the trigger condition as low level.</summary>
        LowLevel = 0,
        ///<summary> Specifies the trigger condition as high level.</summary>
        HighLevel = 1
    };

    ///<summary>
    ///Enumerates the time benchmark of counter up or counting down.
    ///</summary>
    public enum COTimebaseSource
    {
        ///<summary>A 200M source generated on the board.</summary>
        Internal200MHz = 0,
        ///<summary>A 5M source generated on the board.</summary>
        Internal5MHz = 1,
        ///<summary>A 100k source generated on the board.</summary>
        Internal100kHz = 2,
        ///<summary>Input from external source.</summary>
        External = 3
    };

    ///<summary>Enumerates the edge type of the digital edge as which the hardware starts the CO task</summary>
    public enum CODigitalTriggerEdge
    {
        ///<summary>Starts the CO task on the rising edge of the source</summary>
        Rising = 0
    };

    /// <summary>Enumerates the trigger type</summary>
    public enum COTriggerType
    {
        ///<summary>Specifies no trigger and generates waveform immediately.</summary>
        Immediate = 0,
        ///<summary>Specifies a digital trigger and waits for the trigger condition to appear before generating the waveform.</summary>
        Digital = 1,
        ///<summary>Specifies a software trigger and generates the waveform through an application call.</summary>
        Software = 3
    };

    ///<summary> Specifies the source signals on the board that a counter can export. </summary>
    public enum COSignalExportSource
    {
        ///<summary>Start Trigger Signals.</summary>
        StartTrig = 0,
        ///<summary>Source signal of the counter.</summary>
        CO_Source = 1
    };

    ///<summary>Specifies the mode of counter output task.</summary>
    public enum COMode
    {
        ///<summary> CO generates pulses one time.</summary>
        Single = 0,
        ///<summary> CO generates pulses N times.</summary>
        Finite = 1,
        ///<summary> CO generates pulses continuously.</summary>
        ContinuousWrapping = 2,
        ///<summary> CO generates pulses continuously and no wrapping.</summary>
        ContinuousNoWrapping = 3
    };

    ///<summary>Enumerates the pulse levels to be measured.</summary>
    internal enum PulseLevelType
    {
        ///<summary>High level of the pulse.</summary>
        HighLevel = 0,
        ///<summary>Low level of the pulse.</summary>
        LowLevel = 1,
        ///<summary>Both levels of the pulse.</summary>
        Both = 2
    };

    ///<summary>Enumerates the directions of a two-edge separation measurement.</summary>
    internal enum SeparationType
    {
        ///<summary>From the first edge to the second edge.</summary>
        FirstToSecond = 0,
        ///<summary>From the second edge to the first edge.</summary>
        SecondToFirst = 1,
        ///<summary>Both directions.</summary>
        Both = 2
    };

    ///<summary>Counter type codes of MELDALIA_CI_SetCounterType.</summary>
    internal enum CounterFunctionType
    {
        ///<summary>Two-edge separation measurement.</summary>
        TwoEdgeSep = JY5211Import.MELDALIA_CI_Measure_EdgeSeparation,
        ///<summary>Two-pulse encoder.</summary>
        TwoPulseEncoder = JY5211Import.MELDALIA_CI_EncoderTwoPulse
    };

    #endregion

}
