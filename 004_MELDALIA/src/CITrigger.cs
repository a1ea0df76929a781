/*
 * Chooses a counter channel's trigger type and holds its digital trigger settings, which the
 * constructor always creates, even when the type is Immediate.
 */
using System;
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示计数器功能通道的触发对象.
    /// </summary>
    [DebuggerDisplay("CITrigger")]
    public sealed class CITrigger
    {
        /// <summary>
        /// 获取或设置计数器功能通道的触发类型.
        /// </summary>
        public CITriggerType Type { get; set; }

        /// <summary>
        /// 获取数字触发配置对象.
        /// </summary>
        public CIDigitalTrigger Digital { get; set; }

        internal CITrigger(CITriggerType type = CITriggerType.Immediate)
        {
            this.Digital = new CIDigitalTrigger();
            // The type defaults to Immediate when none is passed.
            this.Type = type;
        }
    }
}
