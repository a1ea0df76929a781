namespace VALDERIX
{
    /// <summary>
    /// Counter types for VALDERIX_CI_SetCounterType, valued as the VALDERIX_CI_* codes of JY5113Import.
    /// </summary>
    internal enum CounterType
    {
        Edge = 0,
        Frequency = 1,
        Pulse = 2,
        SemiPeriod = 3,
        TwoEdgeSeparation = 4,
        SingleEncoder = 5,
        TwoFoldEncoder = 6,
        FourFoldEncoder = 7,
        DualEncoder = 8
    }
}
