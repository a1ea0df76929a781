using System;

namespace ELDETO
{
    /// <summary>
    /// 表示单个模拟通道的参数类型.
    /// <para xml:space="preserve">The parameters of single analog channel.</para>
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// 所属的通道编号.
        /// <para xml:space="preserve">Represent the Id of this channel.</para>
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary>
        /// 对该通道进行量程约束，最小值.
        /// <para xml:space="preserve">Constrain the range of channel, the minimum.</para>
        /// </summary>
        public double RangeLow { get; set; }

        /// <summary>
        /// 对该通道进行量程约束，最大值.
        /// <para xml:space="preserve">Constrain the range of channel, the maximum.</para>
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// 表示该模拟通道的类型.
        /// <para xml:space="preserve">Represent the type of this channel.</para>
        /// </summary>
        public ChannelInType InType { get; set; }

        /// <summary>
        /// 表示该通道所对应的热电偶类型，当InType==ThermoCouple时有效.
        /// <para xml:space="preserve">Represent the type of the thermo-couple with this channel, only
        /// effective when InType==ThermoCouple.</para>
        /// </summary>
        public ThermoType ThermoType { get; set; }

        /// <summary>
        /// ad量程.
        /// <para xml:space="preserve">ad range</para>
        /// </summary>
        public ushort AdRange { get; set; }

        /// <summary>
        /// 滑动平均滤波，ELDETO.
        /// <para xml:space="preserve">Moving average filter of JYUSB62099.</para>
        /// </summary>
        public MovingAverageStage MovingAverageStage { get; set; }

        /// <summary>
        /// Initializes a new instance of the AIChannel struct.
        /// </summary>
        /// <param name="channelID">通道层.</param>
        /// <param name="channelType">量程，需要注意热电偶与热电阻传感器.</param>
        /// <param name="rangeLow">量程低端 单位V.</param>
        /// <param name="rangeHigh">量程高端 单位V.</param>
        /// <param name="mvagStage">移动平均滤波，JYUSB62099.</param>
        internal AIChannel(int channelID, ChannelType channelType, double rangeLow = 0,
            double rangeHigh = 0, MovingAverageStage mvagStage = MovingAverageStage.Disable)
        {
            // The channel type is decoded once here; the resulting InType and ThermoType are what
            // later configuration reads, not the original ChannelType.
            this.ChannelID = channelID;

            // A plain voltage channel whose both range ends lie within ±2.5 V maps to the
            // low-voltage input type; a voltage range with either end beyond 2.5 falls through to
            // the final branch and keeps its own type.
            if (channelType == ChannelType.AI_Volt
                && Math.Abs(rangeLow) <= 2.5 && Math.Abs(rangeHigh) <= 2.5)
            {
                this.InType = ChannelInType.VoltBelow2D5;
                this.ThermoType = ThermoType.Invalid;
            }
            else if ((channelType & ChannelType.AI_Thermo_BASE) != 0)
            {
                this.InType = ChannelInType.ThermoCouple;
                // The low eight bits of a thermocouple channel type select the thermocouple kind,
                // so the ThermoType values must match those bits.
                this.ThermoType = (ThermoType)(channelType & (ChannelType)0xff);
            }
            else if ((channelType & ChannelType.AI_RTD_PT100_BASE) != 0)
            {
                // For RTD types the low eight bits carry the input type, and the base flag alone
                // fixes the sensor as PT100.
                this.InType = (ChannelInType)(channelType & (ChannelType)0xff);
                this.ThermoType = ThermoType.RTD_PT100;
            }
            else if ((channelType & ChannelType.AI_RTD_PT1000_BASE) != 0)
            {
                // Same decoding as the PT100 branch, but the base flag selects PT1000.
                this.InType = (ChannelInType)(channelType & (ChannelType)0xff);
                this.ThermoType = ThermoType.RTD_PT1000;
            }
            else
            {
                // The raw channel type is cast directly, so its numeric value must also be a valid
                // ChannelInType.
                this.InType = (ChannelInType)channelType;
                this.ThermoType = ThermoType.Invalid;
            }

            this.RangeLow = rangeLow;
            this.RangeHigh = rangeHigh;

            // 通过枚举，获得比较能接受的参数。首先判断是否小于2.5，其次判断大于2.5的
            this.AdRange = AITask.TaskUtils.GetAdRange(channelType, rangeLow, rangeHigh);

            // Defaults to Disable when the caller gives no stage.
            this.MovingAverageStage = mvagStage;
        }
    }
}
