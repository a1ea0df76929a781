/*
 * Holds the settings of four timed measurements (frequency, period, pulse width and semi-period),
 * each with its own timebase and measured input terminal. Every constructor creates a separate
 * CITimebase at 100 MHz internal. It points the measured input at the channel's Gate terminal and
 * the external timebase at the channel's Source terminal. When the task starts, it sends the
 * measured terminal as the gate, the external timebase terminal as the source, and the timebase
 * frequency to the driver. Pulse and semi-period settings also carry the edge at which a
 * measurement begins; every other type sends Rising.
 */
using System;

namespace TELTEZO
{
    public sealed class FrequencyMeas
    {

        internal FrequencyMeas(UInt32 channelID)
        {
            this.Timebase = new CITimebase();
            /*设置时基的默认源*/
            this.Timebase.Source = CITimebaseSource.Internal100MHz;//设置默认值

            /*初始赋值端口为通道的默认值*/
            this.InputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            // The external timebase terminal is preset even though the source is internal.
            // Switching Timebase.Source to External later therefore needs only a frequency, unless
            // a different terminal is wanted.
            this.Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }

        /// <summary>
        /// 获取或设置频率测量的基准时钟.
        /// <para>可选内部时钟源或设定可用的外部时钟源.</para>
        /// </summary>
        public CITimebase Timebase { get; set; }


        /// <summary>
        /// 获取或设置带硬件数字滤波的频率测量输入端子.
        /// <para>"使用通道Aux2中的终端对待测频率输入信号进行滤波.滤波期间内输入端子中的信号必须保持恒定，否则将会被限制为与滤波时间最接近的相同信号。</para>
        /// <para>滤波时间=2TmrSrc，其中TmrSrc是与Timebase相同的时基信号</para>
        /// <para>输入信号支持周期触发信号，不支持电平触发信号。</para>
        /// <para>需要和Timebase一起设置</para>
        /// </summary>
        public InputTerminal InputTerminal { get; set; }
    }

    public sealed class PeriodMeas
    {

        internal PeriodMeas(UInt32 channelID)
        {
            // Period uses the same counter type as frequency at start. The two differ only in
            // which output of the driver's read is kept for the caller.
            this.Timebase = new CITimebase();
            /*设置时基的默认源*/
            this.Timebase.Source = CITimebaseSource.Internal100MHz;//设置默认值

            /*初始赋值端口为通道的默认值*/
            this.InputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            this.Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }

        /// <summary>
        /// 获取或设置周期测量的基准时钟.
        /// <para>可选内部时钟源或设定可用的外部时钟源.</para>
        /// </summary>
        public CITimebase Timebase { get; set; }


        /// <summary>
        /// 获取或设置带硬件数字滤波的周期测量输入端子.
        /// <para>"使用通道Aux2中的终端对待测周期输入信号进行滤波.滤波期间内输入端子中的信号必须保持恒定，否则将会被限制为与滤波时间最接近的相同信号。</para>
        /// <para>滤波时间=2TmrSrc，其中TmrSrc是与Timebase相同的时基信号</para>
        /// <para>输入信号支持单脉冲信号，不支持连续脉冲，电平触发信号。</para>
        /// <para>需要和Timebase一起设置</para>
        /// </summary>
        public InputTerminal InputTerminal { get; set; }
    }

    public sealed class PulseMeas
    {
        internal PulseMeas(UInt32 channelID)
        {
            this.Timebase = new CITimebase();
            /*设置时基的默认源*/
            this.Timebase.Source = CITimebaseSource.Internal100MHz;//设置默认值

            // Rising is the default starting edge. Start sends it as an integer through
            // TELTEZO_CI_SetStartingEdge.
            this.StartingEdge = EdgeType.Rising;
            /*初始赋值端口为通道的默认值*/
            this.InputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            this.Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }

        /// <summary>
        /// 获取或设置脉冲测量的基准时钟.
        /// <para>可选内部时钟源或设定可用的外部时钟源.</para>
        /// </summary>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// 获取或设置计数器脉冲测量的初始脉冲边沿.
        /// <para>关联属性：InputTerminal,</para>
        /// </summary>
        public EdgeType StartingEdge { get; set; }

        /// <summary>
        /// 获取或设置带硬件数字滤波的周期测量输入端子.
        /// <para>使用通道Aux2中的终端对脉宽测量输入信号进行滤波.滤波期间内输入端子中的信号必须保持恒定，否则将会被限制为与滤波时间最接近的相同信号。</para>
        /// <para>滤波时间=2TmrSrc，其中TmrSrc是与Timebase相同的时基信号</para>
        /// <para>输入信号支持单脉冲信号，不支持连续脉冲，电平触发信号。</para>
        /// <para>需要和Timebase一起设置</para>
        /// </summary>
        public InputTerminal InputTerminal { get; set; }
    }

    public sealed class SemiPeriodMeas
    {
        internal SemiPeriodMeas(UInt32 channelID)
        {
            this.Timebase = new CITimebase();
            /*设置时基的默认源*/
            this.Timebase.Source = CITimebaseSource.Internal100MHz;//设置默认值

            // Same layout as PulseMeas: the starting edge is the only field beyond the timebase
            // and input terminal. Start sends it only when Type is SemiPeriod.
            this.StartingEdge = EdgeType.Rising;
            /*初始赋值端口为通道的默认值*/
            this.InputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            this.Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }

        /// <summary>
        /// 获取或设置半周期测量的基准时钟.
        /// <para>可选内部时钟源或设定可用的外部时钟源.</para>
        /// </summary>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// 获取或设置计数器半周期测量的起始脉冲边沿.
        /// </summary>
        public EdgeType StartingEdge { get; set; }

        /// <summary>
        /// 获取或设置带硬件数字滤波的周期测量输入端子.
        /// <para>使用通道Aux2中的终端对脉宽测量输入信号进行滤波.滤波期间内输入端子中的信号必须保持恒定，否则将会被限制为与滤波时间最接近的相同信号。</para>
        /// <para>滤波时间=2TmrSrc，其中TmrSrc是与Timebase相同的时基信号</para>
        /// <para>输入信号支持单脉冲信号，不支持连续脉冲，电平触发信号。</para>
        /// <para>需要和Timebase一起设置</para>
        /// </summary>
        public InputTerminal InputTerminal { get; set; }
    }
}
