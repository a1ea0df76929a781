/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius with
 * piecewise coefficient tables fed to Polynomial.Solve. The forward path splits at 0 °C into two
 * tables. The reverse path adds the cold-junction EMF from the forward path and then splits the
 * compensated voltage into three spans, each with its own table. Inputs beyond the outer spans are
 * clamped to the nearest edge, and Parameter only reports limits.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип E, ГОСТ Р 8.585—2001
    /// </summary>
    internal static class TC_TypeE
    {
        /// <summary>
        /// Returns the shared static _param; the conversions never read it.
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
            // The reference temperature goes through the same clamping as any other input, so a
            // reference of 1100 °C adds the EMF for 1000 °C.
            double V = E + TemperatureToEMF(referenceTemperature);

            // First match wins. Below -9835 the value is clamped to -9835, [-9835, -8825) uses
            // _inverseCoefficients0, [-8825, 0) uses _inverseCoefficients1, and [0, 76373) uses
            // _inverseCoefficients2. 76373 and above, or NaN, is evaluated at 76373 with the same
            // table. Example: V = -9000 µV matches the second test and uses _inverseCoefficients0.
            if (V < -9835)
                return Polynomial.Solve(-9835, _inverseCoefficients0);
            else if (V >= -9835 && V < -8825)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= -8825 && V < 0)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 0 && V < 76373)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else
                return Polynomial.Solve(76373, _inverseCoefficients2);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Negative temperatures down to -270 use _coefficients0, and 0..1000 °C uses
            // _coefficients1. Anything below -270 is evaluated at -270, and above 1000 at 1000, so
            // 1200 °C returns the 1000 °C EMF.
            if (temperature < (-270))
                return Polynomial.Solve(-270, _coefficients0);
            else if(temperature >= -270 && temperature < 0)
                return Polynomial.Solve(temperature, _coefficients0);
            else if(temperature >= 0 && temperature <= 1000)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(1000, _coefficients1);
        }
        
        /// <summary>
        /// Limits reported to callers; the methods' clamping literals are separate and must be
        /// changed on their own.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -8825,
            /* Максимальное напряжение, мкВ */
            Vmax = 76373,
            /* Минимальная температура, °C */
            Tmin = -270,
            /* Максимальная температура, °C */
            Tmax = 1000
        };
                
        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0,
            5.8665508708E+01,
            4.5410977124E-02,
            -7.7998048686E-04,
            -2.5800160843E-05,
            -5.9452583057E-07,
            -9.3214058667E-09,
            -1.0287605534E-10,
            -8.0370123621E-13,
            -4.3979497391E-15,
            -1.6414776355E-17,
            -3.9673619516E-20,
            -5.5827328721E-23,
            -3.4657842013E-26,
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            0,
            5.866550871E+01,
            4.5032275582E-02,
            2.8908407212E-05,
            -3.3056896652E-07,
            6.502440327E-10,
            -1.9197495504E-13,
            -1.2536600497E-15,
            2.1489217569E-18,
            -1.4388041782E-21,
            3.5960899481E-25
        };

        /// <summary>
        /// Reverse table for the narrow span [-9835, -8825) µV and for lower voltages clamped to
        /// -9835.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{-1.99625271454291E+11, -1.72705061949799E+08, -65356.9064588286, -14.1305371764983, -0.00190908249431862, -1.65040122087741E-07, -8.91565539244244E-12, -2.75167977551358E-16, -3.71483527731879E-21};

        /// <summary>
        /// Reverse table for [-8825, 0) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{0, 0.016977288, -4.351497E-07, -1.5859697E-10, -9.2502871E-14, 
            -2.6084314E-17, -4.1360199E-21, -3.403403E-25, -1.156489E-29};

        /// <summary>
        /// Reverse table for [0, 76373) µV, also used for the clamp at 76373.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{0, 0.017057035, -2.3301759E-07, 6.5435585E-12, -7.3562749E-17, 
            -1.7896001E-21, 8.4036165E-26, -1.3735879E-30, 1.0629823E-35, -3.2447087E-41};
    }
}
