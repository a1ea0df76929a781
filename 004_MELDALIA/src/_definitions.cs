using System;
using System.Linq;
using System.Text;
using System.Security.Permissions;

namespace MELDALIA
{
    #region enum
    ///<summary>Enumerates the input lines that can be used as a counter clock source.</summary>
    public enum ClockTerminal
    {
        /// <summary>PFI0</summary>
        PFI0 = IOTerminal.PFI0,
        /// <summary>PFI1</summary>
        PFI1 = IOTerminal.PFI1,
        /// <summary>PFI2</summary>
        PFI2 = IOTerminal.PFI2,
        /// <summary>PFI3</summary>
        PFI3 = IOTerminal.PFI3,
        /// <summary>PFI4</summary>
        PFI4 = IOTerminal.PFI4,
        /// <summary>PFI5</summary>
        PFI5 = IOTerminal.PFI5,
        /// <summary>PFI6</summary>
        PFI6 = IOTerminal.PFI6,
        /// <summary>PFI7</summary>
        PFI7 = IOTerminal.PFI7,
        /// <summary>PFI8</summary>
        PFI8 = IOTerminal.PFI8,
        /// <summary>PFI9</summary>
        PFI9 = IOTerminal.PFI9,
        /// <summary>PFI10</summary>
        PFI10 = IOTerminal.PFI10,
        /// <summary>PFI11</summary>
        PFI11 = IOTerminal.PFI11,
        /// <summary>PFI12</summary>
        PFI12 = IOTerminal.PFI12,
        /// <summary>PFI13</summary>
        PFI13 = IOTerminal.PFI13,
        /// <summary>PFI14</summary>
        PFI14 = IOTerminal.PFI14,
        /// <summary>PFI15</summary>
        PFI15 = IOTerminal.PFI15,
        /// <summary>PFI16</summary>
        PFI16 = IOTerminal.PFI16,
        /// <summary>PFI17</summary>
        PFI17 = IOTerminal.PFI17,
        /// <summary>PFI18</summary>
        PFI18 = IOTerminal.PFI18,
        /// <summary>PFI19</summary>
        PFI19 = IOTerminal.PFI19,
        /// <summary>PFI20</summary>
        PFI20 = IOTerminal.PFI20,
        /// <summary>PFI21</summary>
        PFI21 = IOTerminal.PFI21,
        /// <summary>PFI22</summary>
        PFI22 = IOTerminal.PFI22,
        /// <summary>PFI23</summary>
        PFI23 = IOTerminal.PFI23,
        /// <summary>PFI24</summary>
        PFI24 = IOTerminal.PFI24,
        /// <summary>PFI25</summary>
        PFI25 = IOTerminal.PFI25,
        /// <summary>PFI26</summary>
        PFI26 = IOTerminal.PFI26,
        /// <summary>PFI27</summary>
        PFI27 = IOTerminal.PFI27,
        /// <summary>PFI28</summary>
        PFI28 = IOTerminal.PFI28,
        /// <summary>PFI29</summary>
        PFI29 = IOTerminal.PFI29,
        /// <summary>PFI30</summary>
        PFI30 = IOTerminal.PFI30,
        /// <summary>PFI31</summary>
        PFI31 = IOTerminal.PFI31,
        /// <summary>PFI32</summary>
        PFI32 = IOTerminal.PFI32,
        /// <summary>PFI33</summary>
        PFI33 = IOTerminal.PFI33,
        /// <summary>PFI34</summary>
        PFI34 = IOTerminal.PFI34,
        /// <summary>PFI35</summary>
        PFI35 = IOTerminal.PFI35,
        /// <summary>PFI36</summary>
        PFI36 = IOTerminal.PFI36,
        /// <summary>PFI37</summary>
        PFI37 = IOTerminal.PFI37,
        /// <summary>PFI38</summary>
        PFI38 = IOTerminal.PFI38,
        /// <summary>PFI39</summary>
        PFI39 = IOTerminal.PFI39,
        /// <summary>PXI backplane trigger line 0.</summary>
        PXI_Trig0 = IOTerminal.PXI_Trig0,
        /// <summary>PXI backplane trigger line 1.</summary>
        PXI_Trig1 = IOTerminal.PXI_Trig1,
        /// <summary>PXI backplane trigger line 2.</summary>
        PXI_Trig2 = IOTerminal.PXI_Trig2,
        /// <summary>PXI backplane trigger line 3.</summary>
        PXI_Trig3 = IOTerminal.PXI_Trig3,
        /// <summary>PXI backplane trigger line 4.</summary>
        PXI_Trig4 = IOTerminal.PXI_Trig4,
        /// <summary>PXI backplane trigger line 5.</summary>
        PXI_Trig5 = IOTerminal.PXI_Trig5,
        /// <summary>PXI backplane trigger line 6.</summary>
        PXI_Trig6 = IOTerminal.PXI_Trig6,
        /// <summary>PXI backplane trigger line 7.</summary>
        PXI_Trig7 = IOTerminal.PXI_Trig7,

        ///<summary>Internal output of counter 0.</summary>
        CO_0_Out = 49,
        ///<summary>Internal output of counter 1.</summary>
        CO_1_Out = 50,
        ///<summary>Internal output of counter 2.</summary>
        CO_2_Out = 51,
        ///<summary>Internal output of counter 3.</summary>
        CO_3_Out = 52,
        ///<summary>Internal output of counter 4.</summary>
        CO_4_Out = 53,
        ///<summary>Internal output of counter 5.</summary>
        CO_5_Out = 54,
        ///<summary>Internal output of counter 6.</summary>
        CO_6_Out = 55,
        ///<summary>Internal output of counter 7.</summary>
        CO_7_Out = 56,

        ///<summary>Describes the Sampel Clock terminal for the counter 0.</summary>
        CI_0_SampelClock = 57,
        ///<summary>Describes the Sampel Clock terminal for the counter 1.</summary>
        CI_1_SampelClock = 58,
        ///<summary>Describes the Sampel Clock terminal for the counter 2.</summary>
        CI_2_SampelClock = 59,
        ///<summary>Describes the Sampel Clock terminal for the counter 3.</summary>
        CI_3_SampelClock = 60,
        ///<summary>Describes the Sampel Clock terminal for the counter 4.</summary>
        CI_4_SampelClock = 61,
        ///<summary>Describes the Sampel Clock terminal for the counter 5.</summary>
        CI_5_SampelClock = 62,
        ///<summary>Describes the Sampel Clock terminal for the counter 6.</summary>
        CI_6_SampelClock = 63,
        ///<summary>Describes the Sampel Clock terminal for the counter 7.</summary>
        CI_7_SampelClock = 64,
    };

    /// <summary> Enumerates the counter's frequency-detect type. </summary>
    public enum CIType
    {
        ///<summary>Specifies edge-counting operation type.</summary>
        EdgeCounting,
        ///<summary>Specifies a frequency-detect operation type.</summary>
        Frequency,
        ///<summary>Specifies a period-detect operation type.</summary>
        Period,
        ///<summary>Specifies a pulse-detect operation type.</summary>
        Pulse,
        ///<summary>Specifies two-edge separate-detect operation type.</summary>
        TwoEdgeSeparation,
        ///<summary>Specifies the quadrature encoder operation type.</summary>
        QuadEncoder,
        ///<summary>Specifies the two pulse encoder operation type.</summary>
        TwoPulseEncoder,
    };

    /// <summary>Enumerates the types for the CICount measurement.</summary>
    public enum CIMode
    {
        ///<summary>CICount begins the measurement after the trigger and continues to measure until the user stops it.</summary>
        Continuous = 2,

        ///<summary>CICount begins the measurement after the trigger and when it detects N signal edges and places them in buffer, the measurement is stopped and the buffer could be read.</summary>
        Finite = 1,

        ///<summary>CICount begins the measurement after the trigger and when it detects a signal edges, the count will place into the buffer and the measurement is stopped.</summary>
        Single = 0
    };

    ///<summary>Enumerates the types of trigger to wait for before starting the task.</summary>
    public enum CITriggerType
    {
        ///<summary>Specifies no trigger and begins task immediately.</summary>
        Immediate = 0,
        ///<summary>Specifies a digital trigger and waits for the trigger condition to occur before beginning the task.</summary>
        Digital = 1,
        ///<summary>Specifies a software trigger and begins the task through an application call.</summary>
        Software = 3,  
    };

    /// <summary>Enumerates the types of reference clock sources.</summary>
    public enum CISampleClockSource
    {
        ///<summary>Specifies the sample clock is generated by the driver.</summary>
        Implicit = 1,
        ///<summary>Specifies the sample clock is generated on board.</summary>
        Internal = 2,
        ///<summary>Specifies the sample clock is input from the external terminal.</summary>
        External = 3      
    };

    ///<summary>Enumerates the signals could be exported by a counter.</summary>
    public enum CISignalExportSource
    {
        ///<summary>Specifies the start trigger signal of the counter.</summary>
        StartTrig = 0,
        ///<summary>Specifies the sample clock signal of the counter.</summary>
        SampleClock = 1
    };

    ///<summary>Enumerates the time benchmark of counting operation.</summary>
    public enum CITimebaseSource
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

    ///<summary>Enumerates the valid parameters for digital edge synchronization of the CICount task starts.</summary>
    public enum CIDigitalTriggerEdge
    { 
        ///<summary>Triggered on the rising edge of the source.</summary>
        Rising = 0
    };

    /// <summary>Enumerates the types of counting up or counting down.</summary>
    public enum CountDirection
    {
        ///<summary>Counts up.</summary>
        CountUp = 0,
        ///<summary>Counts down.</summary>
        CountDown = 1,
        ///<summary>Counts up or counts down by sensing from another terminal on the board.</summary>
        External = 2,
    };

    /// <summary> Specifies the level of a line in the idle state for frequency/period/pulse tasks. </summary>
    public enum LevelPolarity
    {
        /// <summary> Specifies the trigger condition as low level. </summary>
        LowLevel = 0,
        /// <summary> Specifies the trigger condition as high level. </summary>
        HighLevel = 1,
        /// <summary> Specifies no trrigger signal.</summary>
        None = 2,
    };

    ///<summary>Enumerates the level of a line in the idle state for two-edge separate-detect tasks.</summary>
    public enum EdgeCntOunEvtIdleState
    {
        ///<summary>Specifies the trigger condition as low level.</summary>
        LowLevel = 0,
        ///<summary>Specifies the trigger condition as high level.</summary>
        HighLevel = 1
    };

    ///<summary>Enumerates the encoding type for the Quad Encoder counting.</summary>
    public enum QuadEncodingType
    { 
        ///<summary>Counting the chooosen edges of the FromA signal.</summary>
        X1 = 0,
        ///<summary>Counting the chooosen edges of the FromA and FromB signals.</summary>
        X2 = 1,
        ///<summary>Counting the chooosen edges of the FromA and FromB signals.</summary>
        X4 = 2
    };

    ///<summary> Enumerate edge type of the signal.</summary>
    public enum EdgeType
    {
        ///<summary> Specifies the trigger condition as rising edge.</summary>
        Rising = 0,
        ///<summary> Specifies the trigger condition as falling edge.</summary>
        Falling = 1
    };

    #endregion
}
