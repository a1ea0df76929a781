namespace SOLLEREL
{
    /// <summary>
    /// 数据文件格式。
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// 二进制格式。
        /// </summary>
        Bin = 0
    }
}
