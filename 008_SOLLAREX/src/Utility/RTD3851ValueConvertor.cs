using System;
using SOLLAREX;

namespace SOLLAREX.Utility
{
    static class RTD3851ValueConvertor
    {
        /// <summary>
        /// Resistance temperature Coefficient(without equation constant)
        /// </summary>
        public  const int TCR = 3851;
        public  const double A = 3.9083e-3;
        public  const double B = -5.775e-7;
        public  const double C = -4.183e-12;
        public  const int MinTemperature = RTD.MinTemperature;
        public  const int MaxTemperature = RTD.MaxTemperature;
        private static double[] _TRTableBelow0Ceils;

        static RTD3851ValueConvertor()
        {
            // Holds 201 entries for -200 to 0 degrees in 1-degree steps, each resistance of the
            // 100 Ω sensor multiplied by 100. Resistance rises with temperature here, which keeps
            // the table ascending for the binary search.
            _TRTableBelow0Ceils = new double[0 - MinTemperature + 1];
            for (int i = 0; i < _TRTableBelow0Ceils.Length; i++)
            {
                _TRTableBelow0Ceils[i] = ConvertTemperatureToResistance(MinTemperature + i, R0.R100ohm) * 100;
            }
        }

        internal static double[] TRTableBelow0Ceils
        {
            get { return RTD3851ValueConvertor._TRTableBelow0Ceils; }
        }

        /// <summary>
        /// Resistance at 0°C
        /// </summary>
        private static double GetR0(R0 r0)
        {
            return r0 == R0.R1000ohm ? 1000.0 : 100.0;
        }

        public static double ConvertTemperatureToResistance(double temperature, R0 r0)
        {
            double R0 = GetR0(r0);
            // Below -200 and above 850 the result is a fixed value regardless of input. A NaN
            // temperature fails every test and returns 0.
            if (temperature < MinTemperature)
            {
                return R0 * (0.21834 + B * Math.Pow(MinTemperature, 2) + 1.2549e-9 * Math.Pow(MinTemperature, 3));
            }
            else if (temperature <= 0 && temperature >= MinTemperature)
            {
                return R0 * (1 + A * temperature + B * Math.Pow(temperature, 2) + C * (temperature - 100) * Math.Pow(temperature, 3));
            }
            else if (temperature > 0 && temperature <= MaxTemperature)
            {
                // At 100 degrees: 100 * (1 + 0.39083 - 0.005775) = 138.5055 Ω.
                return R0 * (1 + A * temperature + B * Math.Pow(temperature, 2));
            }
            else if (temperature > MaxTemperature)
            {
                return R0 * (4.322055 + B * Math.Pow(MaxTemperature, 2));
            }
            else return 0;

        }
        /// <summary>
        /// 电阻值转换为温度
        /// </summary>
        /// <param name="resistance"></param>
        /// <param name="r0"></param>
        /// <returns></returns>
        public static double ConvertResistanceToTemperature(double resistance, R0 r0)
        {
            double R0 = GetR0(r0);
            // Inverts R0(1 + A t + B t²) for t >= 0, so R0 gives 0. Math.Sqrt yields NaN once
            // R/R0 exceeds 1 + A²/(-4B), about 7.6 here.
            if (resistance >= R0)
                return (Math.Sqrt(Math.Pow(A, 2) - 4 * B * (1 - resistance / R0)) - A) / (2 * B);
            else
            {
                // The table is of the 100 Ω sensor times 100, so a 1000 Ω sensor's reading is
                // scaled down to it first. Below the first table entry the result extrapolates
                // past -200.
                double k = 100 * 100 / R0;
                double table_y = resistance * k;
                double Minx = -200;
                double xIncreament = 1;
                return Interpolation.LinearInterpolation1D(_TRTableBelow0Ceils, xIncreament, Minx, table_y);
            }
        }
    }
}
