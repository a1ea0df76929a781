/*
 * Terminals that a signal can be exported to, with the codes sent to the device.
 */
namespace PRITATIX
{
    public enum SignalExportDestination
    {
        #region "PXI_Star"
        PFI0 = 16,
        PFI1 = 17,
        PFI2 = 18,
        PFI3 = 19,
        PFI4 = 20,
        PFI5 = 21,
        PFI6 = 22,
        PFI7 = 23,
        PFI8 = 24,
        PFI9 = 25,
        PFI10 = 26,
        PFI11 = 27,
        PFI12 = 28,
        PFI13 = 29,
        PFI14 = 30,
        PFI15 = 31,

        /// <summary>
        /// Here PXI_Trig0–PXI_Trig7 are 0–7, not the 64–71 used in the source enums, and
        /// DOSignalExport sends these values unchanged.
        /// </summary>
        PXI_Trig0 = 0,
        PXI_Trig1 = 1,
        PXI_Trig2 = 2,
        PXI_Trig3 = 3,
        PXI_Trig4 = 4,
        PXI_Trig5 = 5,
        PXI_Trig6 = 6,
        PXI_Trig7 = 7
        #endregion
    }
}
