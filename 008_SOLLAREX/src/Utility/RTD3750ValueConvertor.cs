/*
 * Converts between temperature and resistance on the 3750 curve with R0 of 1000 Ω. Forward
 * conversion evaluates the polynomial and holds the resistance at its -200 °C or 850 °C value
 * outside that range. Reverse conversion solves the quadratic at or above R0. Below R0 it
 * interpolates in a 201-entry table of resistances at each whole degree from -200 to 0 °C, which
 * the static constructor fills from the forward formula.
 */
using System;
using SOLLAREX;

namespace SOLLAREX.Utility
{
    static class RTD3750ValueConvertor
    {
        /// <summary>
        /// Resistance at 0°C
        /// </summary>
        public const double R0 = 1000.0;
        /// <summary>
        /// Resistance temperature Coefficient(without equation constant)
        /// </summary>
        public  const int TCR = 3750;
        public  const double A = 3.81e-3;
        public  const double B = -6.02e-7;
        public  const double C = -6e-12;
        public  const int MinTemperature = RTD.MinTemperature;
        public  const int MaxTemperature = RTD.MaxTemperature;
        private static double[] _TRTableBelow0Ceils;

        static RTD3750ValueConvertor()
        {
            _TRTableBelow0Ceils = new double[0 - MinTemperature + 1];
            for (int i = 0; i < _TRTableBelow0Ceils.Length; i++)
            {
                // Entries are resistance × 100, not × R0, to match k = 100 in the reverse lookup.
                _TRTableBelow0Ceils[i] = ConvertTemperatureToResistance(MinTemperature + i) * 100;
            }
        }

        internal static double[] TRTableBelow0Ceils
        {
            get { return RTD3750ValueConvertor._TRTableBelow0Ceils; }
        }

        public static double ConvertTemperatureToResistance(double temperature)
        {
            if (temperature < MinTemperature)
            {
                // Equals the in-range formula at -200 °C: 1000 × (0.238 - 0.02408 - 0.0144) =
                // 199.52 Ω.
                return R0 * (0.238 + B * Math.Pow(MinTemperature, 2) + 1.8e-9 * Math.Pow(MinTemperature, 3));
            }
            else if (temperature <= 0 && temperature >= MinTemperature)
            {
                return R0 * (1 + A * temperature + B * Math.Pow(temperature, 2) + C * (temperature - 100) * Math.Pow(temperature, 3));
            }
            else if (temperature > 0 && temperature <= MaxTemperature)
            {
                return R0 * (1 + A * temperature + B * Math.Pow(temperature, 2));
            }
            else if (temperature > MaxTemperature)
            {
                return R0 * (4.2385 + B * Math.Pow(MaxTemperature, 2));
            }
            else return 0;

        }
        /// <summary>
        /// 电阻值转换为温度
        /// </summary>
        /// <param name="resistance"></param>
        /// <returns></returns>
        public static double ConvertResistanceToTemperature(double resistance)
        {
            // Takes the root of R/R0 = 1 + A·T + B·T² that is 0 at R0. The result is not held at
            // 850 °C, and above about 7028 Ω Math.Sqrt gets a negative argument and returns NaN.
            if (resistance >= R0)
                return (Math.Sqrt(Math.Pow(A, 2) - 4 * B * (1 - resistance / R0)) - A) / (2 * B);
            else
            {
                double k = 100;
                double table_y = resistance * k;
                double Minx = -200;
                double xIncreament = 1;
                return Interpolation.LinearInterpolation1D(_TRTableBelow0Ceils, xIncreament, Minx, table_y);
            }
        }
    }
}
