/*
 * Lists the terminals a signal can be exported to: PFI0 to PFI15 as codes 0 to 15, and PXI_Trig0
 * to PXI_Trig7 as 16 to 23.
 */
namespace VALDERIX
{
    public enum SignalExportDestination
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
        /// These codes equal those in IOTerminal, so a cast by number maps one enum onto the other.
        /// </summary>
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23
    }
}
