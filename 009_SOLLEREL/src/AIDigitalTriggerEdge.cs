namespace SOLLEREL
{
    /// <summary>
    /// AI数字边沿触发方式的边沿类型。
    /// </summary>
    public enum AIDigitalTriggerEdge
    {
        /// <summary>
        /// Explicit values fix the edge codes; reordering members keeps them unchanged.
        /// </summary>
        Rising = 0, // 上升沿

        Falling = 1, // 下降沿
    }
}
