/*
 * Option sets for setting up analog input: trigger type and mode, digital and analog trigger
 * sources and edges, analog comparator and window condition, sample clock source and acquisition
 * mode. Members with explicit values carry numeric codes. In the digital trigger source list, PFI0
 * to PFI15 map to 16 to 31 and PXI_Trig0 to PXI_Trig7 map to 64 to 71.
 */
namespace PRITATIX
{
    public enum AITriggerType
    {
        Immediate = 0,
        Digital = 1,
        Analog = 2,
        Soft = 3
    }
    public enum AITriggerMode
    {
        Start,
        Reference
    }

    public enum AIDigitalTriggerSource
    {
        #region "PXI_Star"
        PFI0=16,
        PFI1=17,
        PFI2=18,
        PFI3=19,
        PFI4=20,
        PFI5=21,
        PFI6=22,
        PFI7=23,
        PFI8=24,
        PFI9=25,
        PFI10=26,
        PFI11=27,
        PFI12=28,
        PFI13=29,
        PFI14=30,
        PFI15=31,
        PXI_Trig0 = 64,
        PXI_Trig1 = 65,
        PXI_Trig2 = 66,
        PXI_Trig3 = 67,
        PXI_Trig4 = 68,
        PXI_Trig5 = 69,
        PXI_Trig6 = 70,
        PXI_Trig7 = 71,
        #endregion
        #region "内部输入信号"
        /// <summary>
        /// These internal signal members lie outside the 16–31 and 64–71 ranges used above, at 51,
        /// 48 and 49.
        /// </summary>
        DO_StartTrig = 51,
        DT_StartTrig = 48,
        DI_ReferencetTrig = 49
        #endregion
    }
    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1
    }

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
        Channel_15 = 15
    }
    public enum AIAnalogTriggerEdge
    {
        Rising = 0,
        Falling = 1
    }

    public enum AIAnalogTriggerComparator
    {
        Edge,
        Hysteresis,
        Window
    }

    public enum AIAnalogWindowCondition
    {
        Entering,
        Leaving
    }

    public enum AISampleClockSource
    {
        Internal = 0,
        External = 1
    }

    public enum AIMode
    {
        Finite,
        Continuous,
        /// <summary>
        /// Record skips 2, so Finite is 0, Continuous is 1 and Record is 3.
        /// </summary>
        Record = 3
    }
}
