/*
 * Holds the digital start-trigger settings for a CI channel: the input port, which the internal
 * constructor always sets to PFI0, and the edge, which is rising unless the caller passes another.
 */
namespace TELTEZO
{
    /// <summary>
    /// 此类成员设置数字触发信号的配置信息
    /// </summary>
    public sealed class CIDigitalTrigger
    {
        #region 构造函数
        internal CIDigitalTrigger(CIDigitalTriggerEdge edge = CIDigitalTriggerEdge.Rising)
        {
            this.Source = CIDigitalTriggerSource.PFI0;
            this.Edge = edge;
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置CI通道数字触发信号的输入源端口
        /// </summary>
        public CIDigitalTriggerSource Source { get; set; }


        /// <summary>
        /// 获取或设置CI通道数字触发信号的边沿属性
        /// </summary>
        public CIDigitalTriggerEdge Edge { get; set; }
        #endregion
    }
}
