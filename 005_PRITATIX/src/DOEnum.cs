/*
 * Option sets for setting up digital output: generation mode, trigger type, digital trigger edge
 * and source, and sample clock source.
 */
namespace PRITATIX
{
    public enum DOMode
    {
        Finite = 0,
        ContinuousWrapping = 1,
        ContinuousNoWrapping = 2,
        Single = 3
    }

    public enum DOTriggerType
    {
        Immediate = 0,
        Digital = 1,
        Soft = 3
    }
    public enum DODigitalTriggerEdge
    {
        Rising = 0,
        Falling = 1
    }
    public enum DODigitalTriggerSource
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
        /// <summary>
        /// Besides the PFI and PXI lines, the list holds other subsystems' triggers. Values 11 and
        /// 12 equal AISignalExportSource StartTrig and ReferenceTrig, and 48 and 49 equal
        /// DISignalExportSource StartTrig and ReferenceTrig.
        /// </summary>
        AT_StartTrig = 11,
        AI_ReferencetTrig = 12,
        DT_StartTrig = 48,
        DI_ReferencetTrig = 49
        #endregion
    }


    public enum DOSampleClockSource
    {
        Internal = 0,
        External = 1
    }

}
