namespace VALDERIX
{
    /// <summary>
    /// Specifies the SyncPulse expert signal routing.
    /// </summary>
    public enum SyncPulseRouting
    {
        /// <summary>
        /// NONE is -1, which keeps it apart from every real line; the PXI lines keep their 16 to
        /// 23.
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
