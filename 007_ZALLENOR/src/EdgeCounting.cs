/*
 * Holds the edge-counting settings that the CI task's Start turns into driver calls: initial count
 * and direction, active edge, pause trigger, count-event output, and the count and direction
 * terminals. A new instance counts up from 0 with every terminal at Default. Start replaces any
 * terminal index of 0 with the device's default pin.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// 边沿计数测量通道类
    /// </summary>
    public sealed class EdgeCounting
    {
        internal EdgeCounting(uint channelID)
        {
            // ActiveEdge is not set here and keeps its type's default value. Start sends 0 for
            // Rising and 1 for any other edge.
            InitialCount = 0;
            Direction = CountDirection.Up;
            Pause = new PauseTrigger();
            OutEvent = new EdgeCountingOutEvent();
            InputTerminal = ZALLENOR.InputTerminal.Default;
            Pause.Terminal = ZALLENOR.InputTerminal.Default;
            DirTerminal = ZALLENOR.InputTerminal.Default;
            OutEvent.Terminal = IOTerminal.Default;
        }

        /// <summary>
        /// 计数器启动后立即成为计数器计数值的初始计数值
        /// </summary>
        public Int32 InitialCount { get; set; }

        /// <summary>
        /// 计数方向
        /// </summary>
        /// <value>CountDirection</value>
        public CountDirection Direction { get; set; }

        /// <summary>
        /// 计数信号的有效边沿
        /// </summary>
        /// <value>EdgeType</value>
        public EdgeType ActiveEdge { get; set; }

        /// <summary>
        /// 暂停触发信号的配置
        /// </summary>
        /// <value>PauseTrigger</value>
        public PauseTrigger Pause { get; set; }

        /// <summary>
        /// 计数事件信号的配置
        /// </summary>
        /// <value>EdgeCountingOutEvent</value>
        public EdgeCountingOutEvent OutEvent { get; set; }

        /// <summary>
        /// 接收计数信号的输入端子
        /// </summary>
        /// <value>InputTerminal</value>
        public InputTerminal InputTerminal { get; set; }

        /// <summary>
        /// 接收计数器计数方向控制信号的输入端子
        /// </summary>
        /// <value>InputTerminal</value>
        public InputTerminal DirTerminal { get; set; }
    }
}
