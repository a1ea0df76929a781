namespace VALDERIX
{
    /// <summary>
    /// The input signal to the specified digital input pin..
    /// </summary>
    public enum InputTerminal
    {
        /// <summary>
        /// Values 0 to 23 line up with IOTerminal; the internal clock and counter sources start at
        /// 24.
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
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23,
        /// <summary>
        /// Specifies the signal on the analog input sample clock as the input terminal. 
        /// </summary>
        AI_SampleClock = 24,
        /// <summary>
        /// Specifies the signal on the analog output sample clock as the input terminal.    
        /// </summary>
        AO_SampleClock = 25,
        /// <summary>
        /// Specifies the signal on the digital input sample clock as the input terminal.
        /// </summary>
        DI_SampleClock = 26,
        /// <summary>
        /// Specifies the signal on the digital output sample clock as the input terminal.   
        /// </summary>
        DO_SampleClock = 27,
        /// <summary>
        /// Unlike the trigger-source enums, here 24 to 34 stand for sample clocks, counter outputs
        /// and timebases.
        /// </summary>
        CO_0_OutPut = 28,
        CO_1_OutPut = 29,
        CO_2_OutPut = 30,
        CO_3_OutPut = 31,
        /// <summary>
        /// The last three are onboard timebases, given from the fastest to the slowest.
        /// </summary>
        Timebase_100MHz = 32,
        Timebase_5MHz = 33,
        Timebase_100kHz = 34
    }
}
