/*
 * Holds quadrature encoder settings for one counter channel. Defaults are X1 encoding, Z reload
 * off and an initial count of 0, with the A, B and Z inputs taken from the channel's default
 * Source, Aux and Gate terminals.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类成员确定一个正交编码器的配置信息
    /// </summary>
    public sealed class QuadEncoder
    {
        #region 构造函数
        internal QuadEncoder(UInt32 channelID)
        {
            this.ZReloadEnabled = false;
            this.EncodingType = QuadEncodingType.X1;
            this.InitialCount = 0;

            // The three default terminals depend only on channelID, and setting a property later
            // replaces the default for that one signal.
            AInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Source, channelID);
            ZInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Gate, channelID);
            BInputTerminal = (InputTerminal)JY5320Device.GetDefautTerminal(CounterInterface.Aux, channelID);

        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置正交编码器的类型 1 2 或4倍频
        /// </summary>
        public QuadEncodingType EncodingType { get; set; }

        /// <summary>
        /// 获取或设置如启用Z重装载即在Z信号有效时用初始计数重装载计数器
        /// </summary>
        public bool ZReloadEnabled { get; set; }

        /// <summary>
        /// 获取或设置复位或重装载的计数值
        /// </summary>
        public Int32 InitialCount { get; set; }

        /// <summary>
        /// 获取或设置编码器A信号的输入端口
        /// </summary>
        public InputTerminal AInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置编码器B信号的输入端口
        /// </summary>
        public InputTerminal BInputTerminal { get; set; }

        /// <summary>
        /// 获取或设置编码器Z信号的输入端口
        /// </summary>
        public InputTerminal ZInputTerminal { get; set; }
        #endregion
    }
}
