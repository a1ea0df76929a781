namespace SeldaTec.JY.DataLogger.FileIO
{
    /// <summary>
    /// Read opens the group files for reading with their own headers; Write rebuilds their headers from the project and
    /// appends.
    /// </summary>
    public enum AccessMode
    {
        Read,
        Write
    }
}
