/*
 * Describes one analog-input channel: its ID, fixed when constructed, and a 400 Ω maximum
 * resistance range whose temperature equivalent is computed on each read by the 3851 converter
 * with R0 of 100 Ω.
 */
using SOLLAREX.Utility;

namespace SOLLAREX
{
    public sealed class AIChannel
    {
        private
        double _maxResistanceRange = 400;
        /// <summary>
        /// 获得通道ID
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public int ChannelID
        {
            get;
            private set;
        }
        /// <summary>
        /// 获取最大电阻量程
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double MaxResistanceRange
        {
            get { return _maxResistanceRange; }
        }
        /// <summary>
        ///  获取最大温度量程
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public double MaxTemperatureRange
        {
            get { return RTD3851ValueConvertor.ConvertResistanceToTemperature(400, R0.R100ohm); }
        }

        public AIChannel(int channelId)
        {
            // ChannelID has a private setter and is assigned only here.
            ChannelID = channelId;
        }

    }
}
