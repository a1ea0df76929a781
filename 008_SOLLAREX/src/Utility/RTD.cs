/*
 * Routes temperature-to-resistance and resistance-to-temperature conversions to the per-curve
 * converter chosen by the Utility RTDType value. Only the 3851 curve takes the R0 choice, which
 * defaults to 100 Ω; the other converters use their own fixed R0 and ignore the argument. The
 * shared limits below set those converters' table start and clamp points.
 */
using SOLLAREX.Utility;

namespace SOLLAREX.Utility
{
    public class RTD
    {
        /// <summary>
        /// The converters copy these bounds: -200 is the first entry of their below-zero table, and
        /// together with 850 it marks the edge where forward conversion holds the resistance
        /// constant.
        /// </summary>
        public const int MinTemperature = -200;
        public const int MaxTemperature = 850;

        /// <summary>
        /// 把温度值转换为相应电阻值
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="rtdType"></param>
        /// <param name="r0"></param>
        /// <returns></returns>
        public static double ConvertTemperatureToResistance(double temperature,RTDType rtdType,R0 r0 = R0.R100ohm)
        {
            // r0 reaches only the 3851 converter, so passing R1000ohm with any other type has no
            // effect.
            switch (rtdType)
            {
                case RTDType.TCR3851:
                    return RTD3851ValueConvertor.ConvertTemperatureToResistance(temperature, r0);
                case RTDType.TCR3750:
                    return RTD3750ValueConvertor.ConvertTemperatureToResistance(temperature);
                case RTDType.TCR3911:
                    return RTD3911ValueConvertor.ConvertTemperatureToResistance(temperature);
                case RTDType.TCR3916:
                    return RTD3916ValueConvertor.ConvertTemperatureToResistance(temperature);
                case RTDType.TCR3920:
                    return RTD3920ValueConvertor.ConvertTemperatureToResistance(temperature);
                case RTDType.TCR3928:
                    return RTD3928ValueConvertor.ConvertTemperatureToResistance(temperature);
                // Integers cast to RTDType outside its six members fall back to the 3851 curve
                // with r0.
                default:
                    return RTD3851ValueConvertor.ConvertTemperatureToResistance(temperature, r0);
            }
            
        }

        /// <summary>
        /// 把电阻值转换为相应温度值
        /// </summary>
        /// <param name="resistance"></param>
        /// <param name="rtdType"></param>
        /// <param name="r0"></param>
        /// <returns></returns>
        public static double ConvertResistanceToTemperature(double resistance, RTDType rtdType, R0 r0 = R0.R100ohm)
        {
            // Uses the same mapping and fallback as the forward conversion, so a round trip stays
            // on one curve.
            switch (rtdType)
            {
                case RTDType.TCR3851:
                    return RTD3851ValueConvertor.ConvertResistanceToTemperature(resistance, r0);
                case RTDType.TCR3750:
                    return RTD3750ValueConvertor.ConvertResistanceToTemperature(resistance);
                case RTDType.TCR3911:
                    return RTD3911ValueConvertor.ConvertResistanceToTemperature(resistance);
                case RTDType.TCR3916:
                    return RTD3916ValueConvertor.ConvertResistanceToTemperature(resistance);
                case RTDType.TCR3920:
                    return RTD3920ValueConvertor.ConvertResistanceToTemperature(resistance);
                case RTDType.TCR3928:
                    return RTD3928ValueConvertor.ConvertResistanceToTemperature(resistance);
                default:
                    return RTD3851ValueConvertor.ConvertResistanceToTemperature(resistance, r0);
            }
        }
    }

}
