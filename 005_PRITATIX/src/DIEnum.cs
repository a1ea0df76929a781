/*
 * Option sets for setting up digital input: trigger type, mode, source and edge, sample clock
 * source and acquisition mode.
 */
namespace PRITATIX
{
    public enum DITriggerType
    {
        Immediate= 0,
        Digital = 1,
        /// <summary>
        /// Soft keeps value 3 as in the analog input enum, so this enum has no member at 2.
        /// </summary>
        Soft = 3
    }

    public enum DITriggerMode
    {
        Start,
        Reference
    }

    public enum DIDigitalTriggerSource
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
        #region "内部输入信号"
        /// <summary>
        /// DO_StartTrig 51 equals DOSignalExportSource.StartTrig.
        /// </summary>
        DO_StartTrig = 51,
        AT_StartTrig = 11,
        AI_ReferencetTrig = 12
        #endregion
    }

    public enum DIDigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1
    }

    public enum DISampleClockSource
    {
        Internal= 0,
        External= 1
    }

    public enum DIMode
    {
        /// <summary>
        /// Single is declared first, but Finite is 0, so default(DIMode) is Finite.
        /// </summary>
        Single = 2,
        Finite=0,
        Continuous=1
    }
}
