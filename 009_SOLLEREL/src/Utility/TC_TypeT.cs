/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius with
 * range-specific coefficient tables passed to Polynomial.Solve. The forward conversion splits at 0
 * °C into two tables. The reverse conversion relies on the forward one to add the cold-junction
 * EMF, then picks one of three tables by the compensated voltage. Out-of-range inputs are clamped
 * to the nearest span edge in both directions, and Parameter reports fixed limits that the methods
 * ignore.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип T, ГОСТ Р 8.585—2001
    /// </summary>
    internal class TC_TypeT
    {
        /// <summary>
        /// Returns the one static range object on every call.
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
            // The reference temperature is clamped to -270..400 °C inside TemperatureToEMF, so a
            // 450 °C reference contributes the 400 °C EMF.
            double V = E + TemperatureToEMF(referenceTemperature);

            // First match wins. [-6258, -5603) uses _inverseCoefficients0, [-5603, 0) uses
            // _inverseCoefficients1, and [0, 20872] uses _inverseCoefficients2. Below -6258 the
            // value is evaluated at -6258, and above 20872, or NaN, at 20872. Example: V = -6000
            // µV fails the first test and matches the second.
            if (V < -6258)
                return Polynomial.Solve(-6258, _inverseCoefficients0);
            else if (V >= -6258 && V < -5603)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= -5603 && V < 0)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if(V >= 0 && V <= 20872)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else
                return Polynomial.Solve(20872, _inverseCoefficients2);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Negative temperatures from -270 use _coefficients0, and 0..400 °C uses
            // _coefficients1. Values below -270 are evaluated at -270, and values above 400 at
            // 400, so 500 °C returns the 400 °C EMF.
            if (temperature < (-270))
                return Polynomial.Solve(-270, _coefficients0);
            else if (temperature >= -270 && temperature < 0)
                return Polynomial.Solve(temperature, _coefficients0);
            else if (temperature >= 0 && temperature <= 400)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(400, _coefficients1);
        }

        /// <summary>
        /// Limits for callers; the methods clamp against their own literals, not these fields.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -5603,
            /* Максимальное напряжение, мкВ */
            Vmax = 20872,
            /* Минимальная температура, °C */
            Tmin = -270,
            /* Максимальная температура, °C */
            Tmax = 400
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0,
            3.8748106364E+01,
            4.4194434347E-02,
            1.1844323105E-04,
            2.0032973554E-05,
            9.0138019559E-07,
            2.2651156593E-08,
            3.6071154205E-10,
            3.8493939883E-12,
            2.8213521925E-14,
            1.4251594779E-16,
            4.8768662286E-19,
            1.0795539270E-21,
            1.3945027062E-24,
            7.9795153927E-28
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            0,
            3.8748106364E+01,
            3.3292227880E-02,
            2.0618243404E-04,
            -2.1882256846E-06,
            1.0996880928E-08,
            -3.0815758772E-11,
            4.5479135290E-14,
            -2.7512901673E-17
        };

        /// <summary>
        /// Reverse table for the narrow span [-6258, -5603) µV and for lower voltages clamped to
        /// -6258.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{-2.45620087391445E+11, -3.33302557019946E+08, 
            -197839.753718744, -67.092284410512, -0.0142178466367449, -1.92795695575473E-06, -1.63366586915655E-10, 
            -7.90885417455135E-15, -1.67480616730908E-19};

        /// <summary>
        /// Reverse table for [-5603, 0) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{0, 0.025949192, -2.1316967E-07, 7.9018692E-10, 4.2527777E-13, 
            1.330447E-16, 2.0241446E-20, 1.2668171E-24};

        /// <summary>
        /// Reverse table for 0..20872 µV, also used for the upper clamp.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{0, 0.025928, -7.602961E-07, 4.637791E-11, 
            -2.165394E-15, 6.048144E-20, -7.293422E-25};
    }
}
