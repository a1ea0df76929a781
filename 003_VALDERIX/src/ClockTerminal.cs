/*
 * Terminals and internal signals a sample clock can be routed from, each fixed to an int.
 */
namespace VALDERIX
{
    public enum ClockTerminal : int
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
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23,
        /// <summary>
        /// From 24 on, these numbers differ from the trigger source enums, where 24 is
        /// AI_StartTrig, so the same int names different signals in the two.
        /// </summary>
        AI_SampleClock = 24,
        AO_SampleClock = 25,
        DI_SampleClock = 26,
        DO_SampleClock = 27,
        CI0_SampleClock = 28,
        CI1_SampleClock = 29,
        CI2_SampleClock = 30,
        CI3_SampleClock = 31,
        CO0_Output = 32,
        CO1_Output = 33,
        CO2_Output = 34,
        CO3_Output = 35,
    }
}
