/*
 * Holds the start-trigger settings that the task sends to the device at Start: the trigger type
 * and, for the digital type, the source terminal and edge. A new trigger starts immediately, with
 * a rising edge and PFI32 as the digital source.
 */
using System;

namespace MELDALIA
{
    public sealed class COTrigger
    {
        /// <summary>
        /// 触发源类型（无 数字）
        /// </summary>
        public COTriggerType Type { get; set; }
        /// <summary>
        /// 数字类型触发信号的源和边缘设置
        /// </summary>
        public CODigitalTrigger Digital { get; set; }

        internal COTrigger(COTriggerType type = COTriggerType.Immediate)
        {
            this.Digital = new CODigitalTrigger();
            this.Type = type;
        }
    }

    public sealed class CODigitalTrigger
    {
        /// <summary>
        /// 触发输入信号
        /// </summary>
        public TriggerTerminal Source { get; set; }
        /// <summary>
        /// 设置触发信号的边缘
        /// </summary>
        public CODigitalTriggerEdge Edge { get; set; }

        internal CODigitalTrigger(CODigitalTriggerEdge edge = CODigitalTriggerEdge.Rising)
        {
            Source = TriggerTerminal.PFI32;//PFI32代表软件触发（计数器0保留）
            Edge = edge;
        }
    }
}
