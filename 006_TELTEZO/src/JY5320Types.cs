namespace TELTEZO
{
    /// <summary>
    /// Signals the AI task routes for multi-card sync. The trigger outputs are the AI export
    /// sources; the PLL reference numbers are named nowhere else in the code.
    /// </summary>
    internal enum AISignalRouting
    {
        AI_START_TRIGGER_OUT = AISignalExportSource.StartTrig,
        AI_REFERENCE_TRIGGER_OUT = AISignalExportSource.ReferenceTrig,
        AI_PLL_RERERENCE_OUT = 0x0002,
        AI_PLL_SWITCHOVER_IN = 0x0003,
    }

    /// <summary>
    /// Counter type codes of TELTEZO_CI_SetCounterType.
    /// </summary>
    internal enum CounterType
    {
        EdgeCount = JY5320Import.TELTEZO_CI_EdgeCount,
        PulseFrequency = JY5320Import.TELTEZO_CI_Measure_FrequencyOrPeriod,
        PulsePulseWidth = JY5320Import.TELTEZO_CI_Measure_PulseWidth,
        PulseSemiPeriod = JY5320Import.TELTEZO_CI_Measure_SemiPeriod,
        TwoEdgeSeparation = JY5320Import.TELTEZO_CI_Measure_EdgeSeparation,
        QuadEncoderX1 = JY5320Import.TELTEZO_CI_EncoderX1,
        QuadEncoderX2 = JY5320Import.TELTEZO_CI_EncoderX2,
        QuadEncoderX4 = JY5320Import.TELTEZO_CI_EncoderX4,
        TwoPulseEncoder = JY5320Import.TELTEZO_CI_EncoderTwoPulse,
    }

    /// <summary>
    /// Device IDs of the card family: PXIe 0x532n, PCI 0xA32n, PCIe 0xB32n, and the X64 sub-cards
    /// 0x5B21/0x5B22, whose PCI and PCIe twins (0xAB21, 0xBB21, 0xAB22, 0xBB22) the device code
    /// lists by number.
    /// </summary>
    internal enum DeviceIDType
    {
        PXIe5320A0M = 0x5321,
        PXIe5320A0K = 0x5322,
        PXIe5320D0M = 0x5323,
        PXIe5320D0K = 0x5324,
        PCI5320A0M = 0xA321,
        PCI5320A0K = 0xA322,
        PCI5320D0M = 0xA323,
        PCI5320D0K = 0xA324,
        PCIe5320A0M = 0xB321,
        PCIe5320A0K = 0xB322,
        PCIe5320D0M = 0xB323,
        PCIe5320D0K = 0xB324,
        X64Sub5320A0M = 0x5B21,
        X64Sub5320D0M = 0x5B22,
    }

    /// <summary>
    /// ADC of the sub-card: type 0 reads 32-bit raw samples, the others 16-bit; types 0 and 1 have
    /// the six input spans.
    /// </summary>
    internal enum SubCardType
    {
        NIMDAQ24AI1M = 0,
        NIMDAQ24AI200K = 1,
        NIMDAQ16AI1M = 2,
    }

    /// <summary>
    /// Channel modes, the TELTEZO_32CH/TELTEZO_16CH codes.
    /// </summary>
    internal enum ADCMode
    {
        Mode32DiffChan = JY5320Import.TELTEZO_32CH,
        Mode16DiffChan = JY5320Import.TELTEZO_16CH,
    }
}
