/*
 * Holds the start-trigger setup for a CI channel: the trigger type, immediate by default, and a
 * digital trigger object created with a rising edge and port PFI0, which applies only when digital
 * triggering is chosen.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类成员决定触发信号的配置信息
    /// </summary>
    public sealed class CITrigger
    {
        #region 构造函数
        internal CITrigger(CITriggerType type = CITriggerType.Immediate)
        {
            Digital = new CIDigitalTrigger(CIDigitalTriggerEdge.Rising);

            Type = type;
        }
        #endregion


        #region 公开属性

        /// <summary>
        /// 获取或设置CI计数通道的开始触发类型
        /// </summary>
        public CITriggerType Type { get; set; }

        /// <summary>
        /// 获取或设置CI计数通道的开始数字触发的配置信息,使用开始数字触发时生效
        /// </summary>
        public CIDigitalTrigger Digital { get; set; }
        #endregion
    }
}
