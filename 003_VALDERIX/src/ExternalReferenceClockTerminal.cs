namespace VALDERIX
{
    /// <summary>
    /// Specifies the external reference clock terminal.
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        /// <summary>
        /// Specifies using signals on PXIe_Clk100 as the external reference clock.
        /// </summary>
        PXIe_Clk100 = 1,
    }
}
