/*
 * Holds the digital start-trigger settings for a CO channel. The internal constructor sets the
 * port to PFI0 and the edge to the given value, rising by default, and JY5320COTask.Start passes
 * both to the driver.
 */
namespace TELTEZO
{
    /// <summary>
    /// 此类负责数字触发信号配置读取
    /// </summary>
    public sealed class CODigitalTrigger
    {
        #region 构造函数
        internal CODigitalTrigger(CODigitalTriggerEdge edge = CODigitalTriggerEdge.Rising)
        {
            this.Source = CODigitalTriggerSource.PFI0;

            this.Edge = edge;
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置CO通道数字触发信号的输入源端口
        /// </summary>
        public CODigitalTriggerSource Source { get; set; }


        /// <summary>
        /// 获取或设置CO通道数字触发信号的边沿属性
        /// </summary>
        public CODigitalTriggerEdge Edge
        { get; set; }
        #endregion
    }
}
