namespace SOLLEREL
{
    /// <summary>
    /// 板载资源项类型。
    /// </summary>
    enum OnboardItemType
    {
        /// <summary>
        /// 池式输入输出端子。
        /// </summary>
        IOTerminal
    }

    /// <summary>
    /// 板载资源项状态。
    /// </summary>
    enum OnboardItemState
    {
        /// <summary>
        /// 空闲。
        /// </summary>
        Ilde = 0,

        /// <summary>
        /// 使用中。
        /// </summary>
        InUse = 1
    }
}
