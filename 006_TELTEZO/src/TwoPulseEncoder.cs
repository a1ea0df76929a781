/*
 * Holds two-pulse encoder settings for one counter channel: an initial count of 0 and A and B
 * inputs on the channel's default Source and Aux terminals, which callers may replace through the
 * public properties.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类成员确定双脉冲编码器的配置信息
    /// </summary>
    public sealed class TwoPulseEncoder
    {
        #region 构造函数
        internal TwoPulseEncoder(UInt32 channelID)
        {
            InitialCount = 0;
            AInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
            BInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Aux, channelID);
        }

        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置复位或重装载的计数值
        /// </summary>
        public Int32 InitialCount{ get; set; }

        /// <summary>
        /// 获取或设置编码器A信号的输入端口
        /// </summary>
        public InputTerminal AInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置编码器B信号的输入端口
        /// </summary>
        public InputTerminal BInputTerminal { get; set; }
        #endregion
    }
}
