/*
 * Configures a two-edge separation measurement. It sets a CI timebase to the internal 100 MHz
 * source, places the first and second signal inputs on the channel's default Gate and Aux
 * terminals, and puts the external clock input on its default Source terminal.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类成员决定了两个信号边沿相隔的时间
    /// </summary>
    public sealed class TwoEdgeSeparation
    {
        #region 构造函数
        internal TwoEdgeSeparation(UInt32 channelID)
        {
            Timebase = new CITimebase();
            // The source is set here explicitly, so the measurement starts on the internal 100 MHz
            // clock regardless of what CITimebase itself sets.
            Timebase.Source = CITimebaseSource.Internal100MHz;

            FirstInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);           
            SecondInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Aux, channelID);

            Timebase.External.Terminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
        }
        #endregion


        #region 公开的属性
        /// <summary>
        /// 获取或者设置时基配置
        /// </summary>
        public CITimebase Timebase { get; set; }

        /// <summary>
        /// 获取或设置第一个信号的输入端口
        /// </summary>
        public InputTerminal FirstInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置第二个信号的输入端口
        /// </summary>
        public InputTerminal SecondInputTerminal { get; set; }
        #endregion
    }
}
