/*
 * Lists PFI and PXI trigger terminals with explicit codes that equal those in
 * AIDigitalTriggerSource, IOTerminal and SignalExportDestination.
 */
namespace SOLLEREL
{
    /// <summary>
    /// PFI端子和PXI的TRIG端子。
    /// </summary>
    public enum ClockTerminal
    {
        PFI0 = 8,
        PFI1 = 9,
        PFI2 = 10,
        PFI3 = 11,
        PXI_Trig0 = 16,
        PXI_Trig1 = 17,
        PXI_Trig2 = 18,
        PXI_Trig3 = 19,
        PXI_Trig4 = 20,
        PXI_Trig5 = 21,
        PXI_Trig6 = 22,
        PXI_Trig7 = 23,
        PXI_Star = 7
    }
}
