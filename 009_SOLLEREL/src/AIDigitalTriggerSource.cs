/*
 * Lists the PFI and PXI trigger lines that can fire a digital-edge AI trigger, each fixed to an
 * explicit integer code.
 */
namespace SOLLEREL
{
    /// <summary>
    /// AI数字边沿触发触发源
    /// </summary>
    public enum AIDigitalTriggerSource
    {       
        PFI0          =     8,
        PFI1          =     9,
        PFI2          =    10,
        PFI3          =    11,
        PXI_Trig0     =    16,
        PXI_Trig1     =    17,
        PXI_Trig2     =    18,
        PXI_Trig3     =    19,
        PXI_Trig4     =    20,
        PXI_Trig5     =    21,
        PXI_Trig6     =    22,
        PXI_Trig7     =    23,
        /// <summary>
        /// Codes are explicit, so reordering entries keeps them; PXI_Star comes last but has the
        /// lowest code.
        /// </summary>
        PXI_Star      =     7
}
}
