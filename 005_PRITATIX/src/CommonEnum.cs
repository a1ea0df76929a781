/*
 * Shared options for file recording, the reference clock, clock terminals and multi-device
 * synchronization. Terminal members reuse the numbering of the trigger source enums: PFI0–PFI15
 * are 16–31 and PXI_Trig0–PXI_Trig7 are 64–71.
 */
namespace PRITATIX
{
    public enum FileFormat
    {
        Bin
    }
    public enum RecordMode
    {
        Finite,
        Infinite
    }
    public enum ReferenceClockSource
    {
        Internal = 0,
        External = 1
    }
    public enum ExternalReferenceClockTerminal
    {
        /// <summary>
        /// The only external reference clock terminal, with value 1.
        /// </summary>
        PXIe_Clk100 = 1
    }

    public enum ClockTerminal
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
        PXI_Trig0 = 64,
        PXI_Trig1 = 65,
        PXI_Trig2 = 66,
        PXI_Trig3 = 67,
        PXI_Trig4 = 68,
        PXI_Trig5 = 69,
        PXI_Trig6 = 70,
        PXI_Trig7 = 71,
        #endregion

        #region "模块内部时钟"
        /// <summary>
        /// Module-internal clocks: AI_SampleClock 59, DI_SampleClock 53 and DO_SampleClock 54 equal
        /// the SampleClock members of the matching signal export source enums.
        /// </summary>
        AI_SampleClock=59,
        DI_SampleClock = 53,
        DO_SampleClock = 54,
        #endregion
    }

    // 同步功能
    public enum SyncTopology
    {
        Independent,
        Master,
        Slave
    }

    public enum SyncTriggerRouting
    {
        /// <summary>
        /// NONE is -1, which lies outside every terminal code, so it marks that no routing is used.
        /// </summary>
        NONE = -1,
        #region "PXI_Star"
        PXI_Trig0 = 64,
        PXI_Trig1 = 65,
        PXI_Trig2 = 66,
        PXI_Trig3 = 67,
        PXI_Trig4 = 68,
        PXI_Trig5 = 69,
        PXI_Trig6 = 70,
        PXI_Trig7 = 71,
        #endregion
    }
    public enum SyncPulseRouting
    {
        NONE = -1,
        #region "PXI_Star"
        PXI_Trig0 = 64,
        PXI_Trig1 = 65,
        PXI_Trig2 = 66,
        PXI_Trig3 = 67,
        PXI_Trig4 = 68,
        PXI_Trig5 = 69,
        PXI_Trig6 = 70,
        PXI_Trig7 = 71,
        #endregion
    }
}
