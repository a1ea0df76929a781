/*
 * Holds the start-trigger setup for a CO channel: an immediate trigger type by default, plus a
 * digital trigger object with a rising edge and port PFI0 that Start sends only when Type is
 * Digital.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责触发配置读取
    /// </summary>
    public sealed class COTrigger
    {
        #region 构造函数
        internal COTrigger(COTriggerType type = COTriggerType.Immediate)
        {
            Digital = new CODigitalTrigger(CODigitalTriggerEdge.Rising);

            Type = type;
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置CO计数通道的开始触发类型
        /// </summary>
        public COTriggerType Type { get; set; }

        /// <summary>
        /// 获取或设置CO计数通道的开始数字触发的配置信息,使用开始数字触发时生效
        /// </summary>
        public CODigitalTrigger Digital { get; set; }
        #endregion
    }
}
