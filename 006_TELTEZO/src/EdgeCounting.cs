/*
 * Holds the settings of an edge-counting measurement: start value, direction, active edge, pause
 * trigger and count-threshold output. The constructor fills every terminal with the channel's
 * default for the matching counter interface. The task's Start reads these values back to program
 * the channel, and uses the pause and output settings only for this measurement type.
 */
using System;

namespace TELTEZO
{
    public sealed class EdgeCounting
    {
        internal EdgeCounting(UInt32 channelID)
        {
            // ActiveEdge is left at its enum default. Start sends 0 to the driver only when
            // ActiveEdge is 0, and sends 1 for any other value.
            this.InitialCount = 0;
            this.Direction = CountDirection.Up;
            this.Pause = new PauseTrigger();
            this.OutEvent = new EdgeCountingOutEvent();

            /*初始赋值端口为通道的默认值*/
            this.InputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
            // Each terminal maps to one counter interface: Source for the counted input, Gate for
            // pause, Aux for direction and Out for the event output.
            this.Pause.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            this.DirTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Aux, channelID);
            this.OutEvent.Terminal = (IOTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Out, channelID);
        }

        /// <summary>
        /// 获取或设置带硬件数字滤波的输入端子.\n
        /// <para>使用相邻通道Aux2通道中的终端对Ctrx-Source输入信号进行滤波。滤波期间内输入端子中的信号必须保持恒定，否则将会被限制为与滤波时间最接近的相同信号。</para>
        /// <para>滤波时间=2 / TmrSrc(us)，其中TmrSrc是与输入的计数时钟信号.</para>
        /// <para>计数器可计数0到频率为Clock/2的信号.</para>
        /// </summary>
        public InputTerminal InputTerminal { get; set; }

        /// <summary>
        /// 计数初始值，默认为0.\n
        /// </summary>
        public Int32 InitialCount { get; set; }

        /// <summary>
        /// 计数方向，默认为加计数.\n
        /// </summary>
        public CountDirection Direction { get; set; }

        /// <summary>
        /// 有效边沿.\n
        /// </summary>
        public EdgeType ActiveEdge { get; set; }

        /// <summary>
        /// 获取或设置计数任务的暂停触发状态.\n
        /// <para>关联属性：ActivePolarity.</para>
        /// </summary>
        public PauseTrigger Pause { get; set; }

        /// <summary>
        /// 获取或设置计数事件的输出状态与功能.\n
        /// <para>关联属性：Terminal，IdleState，Threshold.</para>
        /// </summary>
        public EdgeCountingOutEvent OutEvent { get; set; }

        /// <summary>
        /// 获取或设置计数计数方向控制端子输入信号.\n
        /// <para>计数方向控制,=1：向上计数，=0：向下计数.</para>
        /// </summary>
        public InputTerminal DirTerminal { get; set; }
    }

    public class EdgeCountingOutEvent
    {
        internal EdgeCountingOutEvent()
        {
            this.IdleState = EdgeCntOunEvtIdleState.LowLevel;   //设置默认值
            // With UInt32.MaxValue as the threshold, the count must reach the largest unsigned
            // value before the output pulses.
            this.Threshold = UInt32.MaxValue;
        }

        /// <summary>
        /// 获取或设置计数器事件输出的空闲状态。\n
        /// <para>关联属性：Terminal.</para>
        /// </summary>
        public EdgeCntOunEvtIdleState IdleState { get; set; }

        /// <summary>
        /// 获取或设置计数器事件输出触发的阈值。\n
        /// <para>计数值处于大于或等于阈值时，输出端口输出脉冲，待计数值小于阈值时输出脉冲停止，</para>
        /// <para>通过配置IdleState决定停止时间输出的电平。</para>
        /// </summary>
        public UInt32 Threshold { get; set; }

        /// <summary>
        /// 获取或设置计数器事件输出端子.\n
        /// </summary>
        public IOTerminal Terminal { get; set; }
    }

    public sealed class PauseTrigger
    {

        internal PauseTrigger()
        {
            // None disables the pause trigger: Start passes false as the enable flag in that case
            // and true for any other polarity.
            this.ActivePolarity = LevelPolarity.None; //设置默认值
        }

        /// <summary>
        /// 获取或设置计数任务暂停触发信号极性.\n
        /// </summary>
        public LevelPolarity ActivePolarity { get; set; }

        /// <summary>
        /// 获取或设置计数任务暂停触发的触发信号端子.\n
        /// </summary>
        public InputTerminal Terminal { get; set; }
    }
}
