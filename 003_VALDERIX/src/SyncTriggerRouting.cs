namespace VALDERIX
{
    /// <summary>
    /// Specifies the SyncTrigger expert signal routing.
    /// </summary>
    public enum SyncTriggerRouting
    {
        /// <summary>
        /// Same layout as SyncPulseRouting, with NONE at -1 and PXI lines at 16 to 23.
        /// </summary>
        NONE = -1,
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
