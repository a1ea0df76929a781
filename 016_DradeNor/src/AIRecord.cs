namespace DradeNor
{
    public sealed class AIRecord
    {
        public string FilePath { get; set; }
        public RecordMode Mode { get; set; }
        /// <summary>
        /// Recorded length in seconds, used when Mode is Finite.
        /// </summary>
        public double Length { get; set; }
        public bool WriteToDiskEnabled { get; set; }

        internal AIRecord()
        {
            Mode = RecordMode.Finite;
            Length = 1;
            WriteToDiskEnabled = true;
        }
    }
}
