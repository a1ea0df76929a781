/*
 * Maps thermocouple EMF in microvolts to temperature in degrees Celsius and back with piecewise
 * coefficient tables evaluated by Polynomial.Solve. EMFToTemperature depends on TemperatureToEMF
 * for cold-junction compensation, and after that it selects one of three reverse tables. The class
 * is not declared static, but every member and all its state are static. Out-of-span inputs in
 * either direction are clamped to the nearest edge.
 */
namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип J, ГОСТ Р 8.585—2001
    /// </summary>
    internal class TC_TypeJ
    {
        /// <summary>
        /// Gives callers the fixed range object; the conversions do not consult it.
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
            // The reference junction's EMF, clamped to the -210..1200 °C span, is added so that V
            // is referred to 0 °C.
            double V = E + TemperatureToEMF(referenceTemperature);

            // Tests are checked in order, so V = 42919 exactly is taken by the third test and uses
            // _inverseCoefficients1, and the fourth test only receives values above it. Below
            // -8095 the value is clamped to -8095, and above 69553, or NaN, it is clamped to
            // 69553.
            if (V < -8095)
                return Polynomial.Solve(-8095, _inverseCoefficients0);
            else if (V >= -8095 && V < 0)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= 0 && V <= 42919)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 42919 && V <= 69553)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else
                return Polynomial.Solve(69553, _inverseCoefficients2);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // The split is at 760 °C: 800 °C fails the second test and uses _coefficients1. Below
            // -210 the value is evaluated at -210, and above 1200 at 1200.
            if(temperature < (-210))
                return Polynomial.Solve(-210, _coefficients0);
            else if(temperature >= -210 && temperature < 760)
                return Polynomial.Solve(temperature, _coefficients0);
            else if(temperature >= 760 && temperature <= 1200)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(1200, _coefficients1);
        }

        /// <summary>
        /// Reported limits only; the branch literals carry the real clamping bounds.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -8095,
            /* Максимальное напряжение, мкВ */
            Vmax = 69553,
            /* Минимальная температура, °C */
            Tmin = -210,
            /* Максимальная температура, °C */
            Tmax = 1200
        };

        /// <summary>
        /// Forward table for -210 &lt;= t &lt; 760 °C, including clamped lows.
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0,
            5.0381187815E+01,
            3.047583693E-02,
            -8.568106572E-05,
            1.3228195295E-07,
            -1.7052958337E-10,
            2.0948090697E-13,
            -1.2538395336E-16,
            1.5631725697E-20
        };

        /// <summary>
        /// Forward table for 760..1200 °C, including clamped highs.
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            296456.25681,
            -1.4976127786E+03,
            3.1787103924,
            -3.1847686701E-03,
            1.5720819004E-06,
            -3.0691369056E-10
        };

        /// <summary>
        /// Reverse table for [-8095, 0) µV and the low clamp.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{0, 
            0.019528268, -1.2286185E-06, -1.0752178E-09, 
            -5.9086933E-13, -1.7256713E-16, -2.8131513E-20, 
            -2.396337E-24, -8.3823321E-29};

        /// <summary>
        /// Reverse table for 0..42919 µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{0, 
            0.01978425, -2.001204E-07, 1.036969E-11, 
            -2.549687E-16, 3.585153E-21, -5.344285E-26, 5.09989E-31};

        /// <summary>
        /// Reverse table above 42919 µV up to 69553, also used for the upper clamp.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{-3113.58187, 
            0.300543684, -9.9477323E-06, 1.7027663E-10, 
            -1.43033468E-15, 4.73886084E-21};
    }
}
