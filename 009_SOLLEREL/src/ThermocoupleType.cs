namespace SOLLEREL
{
    /// <summary>
    /// 热电偶类型。
    /// </summary>
    public enum ThermocoupleType
    {
        /// <summary>
        /// R型热电偶。
        /// </summary>
        TypeR,

        /// <summary>
        /// S型热电偶。
        /// </summary>
        TypeS,

        /// <summary>
        /// B型热电偶。
        /// </summary>
        TypeB,

        /// <summary>
        /// J型热电偶。
        /// </summary>
        TypeJ,

        /// <summary>
        /// T型热电偶。
        /// </summary>
        TypeT,

        /// <summary>
        /// E型热电偶。
        /// </summary>
        TypeE,

        /// <summary>
        /// K型热电偶。
        /// </summary>
        TypeK,

        /// <summary>
        /// N型热电偶。
        /// </summary>
        TypeN,

        /// <summary>
        /// C型热电偶。
        /// </summary>
        TypeC,

        /// <summary>
        /// A型热电偶。
        /// </summary>
        TypeA
    }
}
