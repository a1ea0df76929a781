namespace SOLLEREL
{
    // 支持的AI工作模式
    public enum AIMode
    {
        /// <summary>
        /// Explicit values keep each mode's numeric code fixed if members are reordered.
        /// </summary>
        Finite = 0, // 有限采集

        Continuous = 1, // 连续采集

        Single = 2, // 单点采集

        Record = 3, // 回放采集
    }
}
