namespace SOLLAREX.Utility
{
    /// <summary>
    /// 转换方法
    /// </summary>
    internal enum ConvertMethod
    {
        /// <summary>
        /// 查表
        /// </summary>
        LookUpTable,
        /// <summary>
        /// 公式计算
        /// </summary>
        Equation
    }

    /// <summary>
    /// 0°C时的电阻值
    /// </summary>
    public enum R0
    {
        /// <summary>
        /// 100Ω
        /// </summary>
        R100ohm,
        /// <summary>
        /// 1000Ω
        /// </summary>
        R1000ohm
    }

    /// <summary>
    /// RTD类型
    /// </summary>
    public enum RTDType
    {
        /// <summary>
        /// Same order as SOLLAREX.RTDType. TCR3750 is last so the shared members keep the values 0
        /// to 4.
        /// </summary>
        TCR3851,
        TCR3916,
        TCR3920,
        TCR3911,
        TCR3928,
        TCR3750
    }
}
