namespace VALDERIX
{
    /// <summary>
    /// Holds the one line a digital output task drives; built only inside the library.
    /// </summary>
    public sealed class DOChannel
    {
        /// <summary>
        /// Line to which Digital Output operation is to be  bind
        /// </summary>
        public int LineNum { get; set; }
            
        internal DOChannel(int lineNum)
        {
            LineNum = lineNum;
        }
    }
}
