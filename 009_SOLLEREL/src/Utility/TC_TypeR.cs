/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius by evaluating
 * range-specific coefficient tables with Polynomial.Solve. TemperatureToEMF chooses among three
 * forward tables. EMFToTemperature adds the cold-junction EMF from TemperatureToEMF and then
 * chooses among four reverse tables by the compensated voltage. In both directions values past the
 * outer bounds are clamped to the bound instead of extrapolated, and Parameter merely reports
 * fixed limits.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип R, ГОСТ Р 8.585—2001
    /// </summary>
    internal class TC_TypeR
    {
        /// <summary>
        /// Returns the shared static range object; the conversions never read it.
        /// </summary>
        public static ThermocoupleMeasuringRange Parameter
        {
            get { return _param; }
        }

        /// <summary>
        /// Рассчитать температуру по измеренной ЭДС
        /// </summary>
        /// <param name="E">Измеренная ЭДС, мкВ</param>
        /// <param name="referenceTemperature">Температура холодного спая, °C</param>
        /// <returns>Температура, °C</returns>
        public static double EMFToTemperature(double E, double referenceTemperature)
        {
            // The reference junction's EMF is added so that V is referred to 0 °C. A reference
            // below -50 °C adds the -50 °C EMF because TemperatureToEMF clamps it.
            double V = E + TemperatureToEMF(referenceTemperature);

            // First match wins. [-226, 1923) uses _inverseCoefficients0, [1923, 11361) uses
            // _inverseCoefficients1, [11361, 19739) uses _inverseCoefficients2, and [19739, 21103]
            // uses _inverseCoefficients3. Example: V = 15000 µV matches the fourth test and uses
            // _inverseCoefficients2. Below -226 the value is evaluated at -226, and above 21103,
            // or NaN, at 21103.
            if (V < -226)
                return Polynomial.Solve(-226, _inverseCoefficients0);
            else if (V >= -226 && V < 1923)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= 1923 && V < 11361)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 11361 && V < 19739)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else if (V >= 19739 && V <= 21103)
                return Polynomial.Solve(V, _inverseCoefficients3);
            else
                return Polynomial.Solve(21103, _inverseCoefficients3);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // The tests are evaluated top to bottom and the first true one picks the table. Below
            // -50 the value is evaluated at -50, and -50..1064.18 (exclusive) uses _coefficients0.
            // Above 1768.1, or NaN, the value is evaluated at 1768.1 with _coefficients2.
            if (temperature < (-50))
                return Polynomial.Solve(-50, _coefficients0);
            else if ((temperature >= -50) && (temperature < 1064.18))
                return Polynomial.Solve(temperature, _coefficients0);
            else if ((temperature >= 1064.18) && (temperature < 1664.5))
                return Polynomial.Solve(temperature, _coefficients1);
            else if ((temperature >= 1644.5) && (temperature <= 1768.1))
                return Polynomial.Solve(temperature, _coefficients2);
            else
                return Polynomial.Solve(1768.1, _coefficients2);
        }

        /// <summary>
        /// Limits reported to callers; changing them leaves the literal bounds in the methods
        /// unchanged.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -226,
            /* Максимальное напряжение, мкВ */
            Vmax = 21103,
            /* Минимальная температура, °C */
            Tmin = -50,
            /* Максимальная температура, °C */
            Tmax = 1768.1
        };
        
        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{0, 5.28961729765, 0.0139166589782, -2.38855693017E-05, 3.56916001063E-08,
                    -4.62347666298E-11, 5.00777441034E-14, -3.73105886191E-17, 1.57716482367E-20,
                    -2.81038625251E-24};

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{2951.57925316, -2.52061251332, 0.0159564501865, -7.64085947576E-06,
                    2.05305291024E-09, -2.93359668173E-13};

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients2 = new double[]{152232.118209, -268.819888545, 0.171280280471, -3.45895706453E-05, -9.34633971046E-12};

        /// <summary>
        /// Reverse table for [-226, 1923) µV, including the clamped low case.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{0, 
            0.1889138, -9.383529E-05, 1.3068619E-07, 
            -2.270358E-10, 3.5145659E-13, -3.89539E-16, 
            2.8239471E-19, -1.2607281E-22, 3.1353611E-26,
            -3.3187769E-30};

        /// <summary>
        /// Reverse table for [1923, 11361) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{13.34584505, 0.1472644573, -1.844024844E-05, 
            4.031129726E-09, -6.24942836E-13, 6.468412046E-17,
            -4.458750426E-21, 1.994710149E-25, -5.31340179E-30, 
            6.481976217E-35};

        /// <summary>
        /// Reverse table for [11361, 19739) µV.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{-81.99599416, 0.1553962042, -8.342197663E-06, 
            4.279433549E-10, -1.19157791E-14, 1.492290091E-19};
        
        /// <summary>
        /// Reverse table for 19739..21103 µV and for voltages clamped to 21103.
        /// </summary>
        private static double[] _inverseCoefficients3 = new double[]{34061.77836, -7.023729171, 0.0005582903813, 
            -1.952394635E-08, 2.560740231E-13};
    }
}
