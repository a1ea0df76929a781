/*
 * Holds the terminal and edge for a counter channel's digital trigger; CITrigger creates one, and
 * only code in this assembly can construct it.
 */
using System.Diagnostics;

namespace MELDALIA
{
    /// <summary>
    /// 表示计数器功能通道的数字触发源的配置对象.
    /// </summary>
    [DebuggerDisplay("CIDigitalTrigger")]
    public sealed class CIDigitalTrigger
    {
        /// <summary>
        /// 获取开始触发，停止触发,暂停触发的触发端口.
        /// </summary>
        public TriggerTerminal Source { get; set; }

        /// <summary>
        /// 获取开始触发，停止触发,暂停触发的触发边沿.
        /// </summary>
        public CIDigitalTriggerEdge Edge { get; set; }

        internal CIDigitalTrigger()
        {
            // Source starts at PFI32; Edge keeps its enum default.
            this.Source = TriggerTerminal.PFI32;
        }
    }
}
