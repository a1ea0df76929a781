/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius with
 * piecewise coefficient tables evaluated through Polynomial.Solve. The forward direction uses
 * three temperature spans split at 1064.18 and 1664.5 °C. The reverse direction adds the
 * cold-junction EMF from the forward direction and then uses four voltage spans. In both
 * directions, inputs beyond the outermost spans are clamped to the nearest bound. Parameter
 * returns fixed limits that the conversions do not read.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип S, ГОСТ Р 8.585—2001
    /// </summary>
    internal class TC_TypeS
    {
        /// <summary>
        /// Hands out the shared static _param instance.
        /// </summary>
        public static ThermocoupleMeasuringRange Parameter
        {
            get { return _param; }
        }

        private static uint FindIntervalIndex(double value, ref double[] intervals)
        {
            uint result = 0;

            while(!(value >= intervals[result]) || !(value <= intervals[result + 1]))
                ++result;

            return result;
        }

        /// <summary>
        /// Рассчитать температуру по измеренной ЭДС
        /// </summary>
        /// <param name="E">Измеренная ЭДС, мкВ</param>
        /// <param name="referenceTemperature">Температура холодного спая, °C</param>
        /// <returns>Температура, °C</returns>
        public static double EMFToTemperature(double E, double referenceTemperature)
        {
            // The reference temperature is clamped to -50..1768.1 °C by TemperatureToEMF before
            // its EMF is added, so V is the EMF referred to 0 °C.
            double V = E + TemperatureToEMF(referenceTemperature);

            // Ordered spans: [-235, 1874) uses _inverseCoefficients0, [1874, 10332) uses
            // _inverseCoefficients1, [10332, 17536) uses _inverseCoefficients2, and [17536, 18694]
            // uses _inverseCoefficients3. Below -235 the value is evaluated at -235, and above
            // 18694, or NaN, at 18694. Example: V = 12000 µV matches the fourth test.
            if (V < -235)
                return Polynomial.Solve(-235, 8, _inverseCoefficients0);
            else if (V >= -235 && V < 1874)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= 1874 && V < 10332)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 10332 && V < 17536)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else if(V >= 17536 && V <= 18694)
                return Polynomial.Solve(V, _inverseCoefficients3);
            else
                return Polynomial.Solve(18694, _inverseCoefficients3);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Example: 1700 °C fails the first three tests and uses _coefficients2, while exactly
            // 1664.5 °C also goes to _coefficients2 because the third test is strict on its upper
            // side. Values below -50 are evaluated at -50, and values above 1768.1 at 1768.1.
            if (temperature < (-50))
                return Polynomial.Solve(-50, _coefficients0);
            else if((temperature >= -50) && (temperature < 1064.18))
                return Polynomial.Solve(temperature, _coefficients0);
            else if((temperature >= 1064.18) && (temperature < 1664.5))
                return Polynomial.Solve(temperature, _coefficients1);
            else if((temperature >= 1664.5)&& (temperature <= 1768.1))
                return Polynomial.Solve(temperature, _coefficients2);
            else
                return Polynomial.Solve(1768.1, _coefficients2);
        }

        /// <summary>
        /// Reported limits only; the bounds used for clamping are literals inside the two methods.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -235,
            /* Максимальное напряжение, мкВ */
            Vmax = 18694,
            /* Минимальная температура, °C */
            Tmin = -50,
            /* Максимальная температура, °C */
            Tmax = 1768.1
        };
        
        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{0, 5.40313308631, 0.012593428974, -2.32477968689E-05,
                    3.22028823036E-08, -3.31465196389E-11, 2.55744251786E-14, -1.25068871393E-17,
                    2.71443176145E-21};

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{1329.00444085, 3.34509311344, 0.00654805192818, -1.64856259209E-06,
                    1.29989605174E-11};

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients2 = new double[]{146628.232636, -258.430516752, 0.163693574641, -3.30439046987E-05, -9.43223690612E-12};

        /// <summary>
        /// Reverse table for [-235, 1874) µV and the low clamp.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{0, 
            0.18494946, -8.00504062E-05, 1.0223743E-07, 
            -1.52248592E-10, 1.88821343E-13, -1.59085941E-16, 
            8.2302788E-20, -2.34181944E-23, 2.7978626E-27};

        /// <summary>
        /// Reverse table for [1874, 10332) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{12.91507177, 0.1466298863, -1.534713402E-05, 
            3.145945973E-09, -4.163257839E-13, 3.187963771E-17,
            -1.2916375E-21, 2.183475087E-26, -1.447379511E-31, 8.211272125E-36};

        /// <summary>
        /// Reverse table for [10332, 17536) µV.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{-80.87801117, 0.1621573104, -8.536869453E-06, 
            4.719686976E-10, -1.441693666E-14, 2.08161889E-19};
        
        /// <summary>
        /// Reverse table for 17536..18694 µV, also used for voltages clamped to 18694.
        /// </summary>
        private static double[] _inverseCoefficients3 = new double[]{53338.75126, -12.35892298, 0.001092657613, 
            -4.265693686E-08, 6.24720542E-13};
    }
}
