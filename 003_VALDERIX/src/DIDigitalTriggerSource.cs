/*
 * Lists the signals a digital input task can use as its digital trigger source, each with a fixed
 * integer code.
 */
namespace VALDERIX
{
    /// <summary>
    /// The digital trigger source
    /// </summary>
    public enum DIDigitalTriggerSource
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
        /// PXI trigger lines take codes 16 to 23, right after the sixteen PFI codes 0 to 15.
        /// </summary>
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23,
        AI_StartTrig = 24,
        AI_ReferenceTrig = 25,
        DI_StartTrig = 26,
        DI_ReferenceTrig = 27,
        AO_StartTrig = 28,
        DO_StartTrig = 29,
        CIO_0_StartTrig = 30,
        CIO_1_StartTrig = 31,
        /// <summary>
        /// No member has code 32 or 33, so the numbering jumps from 31 to 34.
        /// </summary>
        CO_0_Out = 34,
        CO_1_Out = 35
    }
}
