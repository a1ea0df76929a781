/*
 * Describes one thermocouple input channel and works out its input voltage range and amplifier
 * gain, either from the thermocouple type or from a user temperature range. The first constructor
 * leaves the range to a per-type table in MaxVoltageRange. The second converts the two temperature
 * limits to EMF through Thermocouple, keeps the larger magnitude and caps it at 0.078125 V. GAIN
 * then maps whichever range applies to 32, 64 or 128, and throws if the range is not above zero.
 */
using SOLLEREL.Utility;
using System;

namespace SOLLEREL
{
    /// <summary>
    /// 表示AI输入的物理通道
    /// </summary>
    public sealed class AIChannel
    {
        public AIChannel(int channelId, ThermocoupleType thermocoupleType, double customizedCJTemperature)
        {
            this.ChannelID = channelId;
            this.ThermocoupleType = thermocoupleType;
            // Assigned through the internal setter, so a value outside -256 to 255.9921 makes the
            // constructor throw.
            this.CustomizedCJTemperature = customizedCJTemperature;
            this._isVoltageRangeSpecifiedByUser = false;
        }

        public AIChannel(int channelId, ThermocoupleType thermocoupleType, double rangeLow, double rangeHigh, double customizedCJTemperature)
        {
            this.ChannelID = channelId;
            this.ThermocoupleType = thermocoupleType;
            this.CustomizedCJTemperature = customizedCJTemperature;

            this._isVoltageRangeSpecifiedByUser = true;

            // Both limits are reduced to magnitudes, so a negative EMF still counts by its size.
            double rangeLowEmf = Math.Abs(Thermocouple.ConvertTemperatureToEMF(thermocoupleType, rangeLow));
            double rangeHighEmf = Math.Abs(Thermocouple.ConvertTemperatureToEMF(thermocoupleType, rangeHigh));

            //选择原则：
            //  使得这个通道可以测量的温度表示尽量满足用户的要求

            double userSpecifiedVoltageRange = Math.Max(rangeLowEmf, rangeHighEmf);
            // Caps the range at the widest band the gain table supports: a larger magnitude of 0.1
            // V is stored as 0.078125, which GAIN maps to 32.
            if (userSpecifiedVoltageRange > 0.078125)
            {
                userSpecifiedVoltageRange = 0.078125;
            }

            this._userSpecifiedVoltageRange = userSpecifiedVoltageRange;
        }


        /// <summary>
        /// 获取或设置通道物理编号
        /// </summary>
        public int ChannelID { get; private set; }
        /// <summary>
        /// 获取或设置热电偶的类型
        /// </summary>
        public ThermocoupleType ThermocoupleType { get; private set; }

        private double _customizedCJTemperature;
        /// <summary>
        /// 获取或设置自定义参考端温度
        /// </summary>
        public double CustomizedCJTemperature
        {
            get
            {
                return _customizedCJTemperature;
            }
            internal set
            {
                if (value < -256.0 || value > 255.9921)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The legal range of custom cold junction temperature is -256℃ to 255.9921℃");
                }

                _customizedCJTemperature = value;
            }
        }

        public double MaxVoltageRange
        {
            get
            {
                // A user range takes precedence over the per-type table below.
                if (_isVoltageRangeSpecifiedByUser == true)
                {
                    return _userSpecifiedVoltageRange;
                }
                else
                {
                    // Types B and S get the narrowest range (gain 128), R and T the middle one
                    // (gain 64), and E, J, K, N and any other value the widest (gain 32).
                    switch (ThermocoupleType)
                    {
                        case ThermocoupleType.TypeB:
                            return 0.019531;
                        case ThermocoupleType.TypeE:
                            return 0.078125;
                        case ThermocoupleType.TypeJ:
                            return 0.078125;
                        case ThermocoupleType.TypeK:
                            return 0.078125;
                        case ThermocoupleType.TypeN:
                            return 0.078125;
                        case ThermocoupleType.TypeR:
                            return 0.039062;
                        case ThermocoupleType.TypeS:
                            return 0.019531;
                        case ThermocoupleType.TypeT:
                            return 0.039062;
                        default:
                            return 0.078125;
                    }
                }
            }
        }

        internal int GAIN
        {
            get
            {
                // The bands are half-open: 0.05 V falls in (0.039062, 0.078125] and gives 32, 0.03
                // V gives 64 and 0.01 V gives 128. Zero or anything above 0.078125 throws, though
                // the cap in the constructor keeps user values at or below the top.
                if (MaxVoltageRange > 0.039062 && MaxVoltageRange <= 0.078125)
                {
                    return 32;
                }
                else if (MaxVoltageRange > 0.019531 && MaxVoltageRange <= 0.039062)
                {
                    return 64;
                }
                else if (MaxVoltageRange > 0.0 && MaxVoltageRange <= 0.019531)
                {
                    return 128;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Voltage range setting is incorrect");
                }
            }
        }

        //是否是用户指定了通道的输入电压范围？
        private bool _isVoltageRangeSpecifiedByUser;

        //默认的通道输入电压范围为±0.078125V
        private double _userSpecifiedVoltageRange = 0.078125;
    }
}
