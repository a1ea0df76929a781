namespace ZENDEREX
{
    /// <summary>
    /// Status of a channel's latest conversion: the raw header word the driver returns for it
    /// (card ID, user ID, sample counter, data type and status register, see ZENDEREX_AI_ReadSingleHeader).
    /// </summary>
    public sealed class ConversionStatus
    {
        public int Header { get; }

        internal ConversionStatus(int header)
        {
            Header = header;
        }
    }
}
