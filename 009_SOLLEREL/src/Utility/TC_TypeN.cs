/*
 * Converts thermocouple EMF in microvolts to temperature in degrees Celsius and back. A value and
 * a coefficient table chosen by range are passed to Polynomial.Solve. The forward direction splits
 * at 0 °C into two tables. The reverse direction first adds the cold-junction EMF obtained from
 * the forward direction, then chooses among four voltage spans. Inputs outside the outer spans are
 * clamped to the nearest edge, and Parameter reports fixed limits that the methods do not use. The
 * class is not declared static, but all its members are.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип N, ГОСТ Р 8.585—2001
    /// </summary>
    internal class TC_TypeN
    {
        /// <summary>
        /// Returns the one shared static _param instance.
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
            // The reference temperature is clamped to -270..1300 °C inside TemperatureToEMF before
            // its EMF is added, so V is referred to a junction at 0 °C.
            double V = E + TemperatureToEMF(referenceTemperature);

            // Ordered spans: [-4345, -3990) uses _inverseCoefficients0, [-3990, 0) uses
            // _inverseCoefficients1, [0, 20613) uses _inverseCoefficients2, and [20613, 47513]
            // uses _inverseCoefficients3. Below -4345 the value is evaluated at -4345, and above
            // 47513, or NaN, at 47513. Example: V = -4000 µV fails the first test and matches the
            // second.
            if (V < -4345)
                return Polynomial.Solve(-4345, _inverseCoefficients0);
            else if (V >= -4345 && V < -3990)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= -3990 && V < 0)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 0 && V < 20613)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else if (V >= 20613 && V <= 47513)
                return Polynomial.Solve(V, _inverseCoefficients3);
            else
                return Polynomial.Solve(47513, _inverseCoefficients3);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Negative temperatures from -270 use _coefficients0, and 0..1300 °C uses
            // _coefficients1. Values below -270 are evaluated at -270, and values above 1300 at
            // 1300, so 1500 °C yields the 1300 °C EMF.
            if (temperature < (-270))
                return Polynomial.Solve(-270, _coefficients0);
            else if (temperature >= -270 && temperature < 0)
                return Polynomial.Solve(temperature, _coefficients0);
            else if (temperature >= 0 && temperature <= 1300)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(1300, _coefficients1);
        }

        /// <summary>
        /// Descriptive limits; the bounds the code actually clamps to are the literals in the two
        /// methods.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -3990,
            /* Максимальное напряжение, мкВ */
            Vmax = 47513,
            /* Минимальная температура, °C */
            Tmin = -270,
            /* Максимальная температура, °C */
            Tmax = 1300
        };
                        
        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0,
            26.159105962, 
            0.010957484228, 
            -9.3841111554E-05, 
            -4.6412039759E-08, 
            -2.6303357716E-09, 
            -2.2653438003E-11, 
            -7.6089300791E-14,
            -9.3419667835E-17
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            0, 
            25.929394601,
            0.01571014188, 
            4.38256272370E-05, 
            -2.52611697940E-07, 
            6.43118193390E-10, 
            -1.00634715190E-12, 
            9.97453389920E-16, 
            -6.08632456070E-19, 
            2.08492293390E-22,
            -3.06821961510E-26
        };

        /// <summary>
        /// Reverse table for the narrow span [-4345, -3990) µV and for lower voltages clamped to
        /// -4345. At 21 entries it is the longest table here.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{-1.73930629015427E+13, -2.16186073171683E+10, 
            -1.05896606843437E+07, -3069.68134135136, -0.800696285993021, -0.000134294037826867, 1.58540916399402E-08, 
            6.16146383040162E-12, -5.95720134734168E-16, 7.91167372884652E-20, 6.85525572505879E-23, -1.48174021428737E-26, 
            -2.84973529133459E-30, -3.51106484079783E-34, -5.40885296075541E-37, -6.35263444881204E-41, 2.74542388044282E-44,
             4.68546613219033E-48, -5.19379380612925E-52, -1.53839134387219E-55, -8.79394303675291E-60};

        /// <summary>
        /// Reverse table for [-3990, 0) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{0, 0.038436847, 1.1010485E-06, 
            5.2229312E-09, 7.2060525E-12, 5.8488586E-15, 2.7754916E-18, 7.7075166E-22, 1.1582665E-25, 7.3138868E-30};

        /// <summary>
        /// Reverse table for [0, 20613) µV.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{0, 0.0386896, -1.08267E-06, 4.70205E-11, 
            -2.12169E-18, -1.17272E-19, 5.3928E-24, -7.98156E-29};

        /// <summary>
        /// Reverse table for 20613..47513 µV, also used for the upper clamp.
        /// </summary>
        private static double[] _inverseCoefficients3 = new double[]{19.72485, 0.03300943, -3.915159E-07, 
            9.855391E-12, -1.274371E-16, 7.767022E-22};
    }
}
