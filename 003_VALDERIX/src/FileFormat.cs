namespace VALDERIX
{
    /// <summary>
    /// The saving file format.
    /// </summary>
    public enum FileFormat
    {
        //
        // 摘要:
        //     Raw binary data.
        Bin = 0,
    }
}
