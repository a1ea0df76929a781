/*
 * Converts thermocouple EMF in microvolts to temperature in degrees Celsius and back, with
 * piecewise coefficient tables evaluated by Polynomial.Solve. TemperatureToEMF chooses one of two
 * forward tables by temperature. EMFToTemperature reuses it to add the cold-junction EMF, then
 * chooses one of three reverse tables by the compensated voltage. Values past either end of a span
 * are clamped to that end. Parameter returns fixed limits the conversions never consult.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип B, ГОСТ Р 8.585—2001
    /// </summary>
    internal static class TC_TypeB
    {
        /// <summary>
        /// Returns the same static object on each call.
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
            // Compensation step: the reference junction's EMF, clamped to the 0..1820 °C forward
            // span, is added so that V is the EMF referred to 0 °C.
            double V = E + TemperatureToEMF(referenceTemperature);

            // V at or below -3 is evaluated at -3. Then -3 < V < 291 uses _inverseCoefficients1,
            // [291, 2431) uses _inverseCoefficients2, and [2431, 13820] uses
            // _inverseCoefficients3. Larger V, or NaN, is evaluated at 13820. Example: V = 1000 µV
            // first matches the third test and uses _inverseCoefficients2.
            if (V <= -3)
                return Polynomial.Solve(-3, _inverseCoefficients1);
            else if (V > -3 && V < 291)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 291 && V < 2431)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else if (V >= 2431 && V <= 13820)
                return Polynomial.Solve(V, _inverseCoefficients3);
            else
                return Polynomial.Solve(13820, _inverseCoefficients3);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // The split is at 630.615 °C; exactly 630.615 goes to _coefficients1 because the
            // second test is strict. Below 0 is evaluated at 0, and above 1820 at 1820, so 2000 °C
            // returns the 1820 °C EMF.
            if(temperature < 0)
                return Polynomial.Solve(0, _coefficients0);
            else if(temperature >= 0 && temperature < 630.615)
                return Polynomial.Solve(temperature, _coefficients0);
            else if(temperature  >= 630.615 && temperature <= 1820)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(1820, _coefficients1);
        }

        /// <summary>
        /// Descriptive limits only; changing them does not move the literal bounds used in the
        /// branch tests.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = 291,
            /* Максимальное напряжение, мкВ */
            Vmax = 13820,
            /* Минимальная температура, °C */
            Tmin = 0,
            /* Максимальная температура, °C */
            Tmax = 1820
        };

        /// <summary>
        /// Forward table for 0 &lt;= t &lt; 630.615 °C and for negative temperatures clamped to 0.
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0, -0.24650818346, 0.0059040421171, -1.3257931636E-06,
            1.5668291901E-09, -1.694452924E-12, 6.2990347094E-16
        };

        /// <summary>
        /// Forward table for 630.615..1820 °C and for higher temperatures clamped to 1820.
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            -3893.8168621, 28.57174747, -0.084885104785, 0.00015785280164,
            -1.6835344864E-07, 1.1109794013E-10, -4.4515431033E-14, 9.8975640821E-18,
            -9.3791330289E-22
        };

        private static double[] _inverseCoefficients0 = new double[]{
            0.0845358918399216, -0.94719051901271, 24.4319823036339, 75.1620973644131, 
            118.712098711198, 103.056712939794, 49.9684358955807, 12.6796548005118, 
            1.31281654835926
        };

        /// <summary>
        /// Reverse table for -3 &lt; V &lt; 291 µV and for the clamped low case at -3.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{
            39.6167479881962, 4.27528208573506, -0.181547091720575, 0.00563226871110495, 
            -0.000103836255749875, 1.17732615690925E-06, -8.43672104108035E-09, 
            3.82982426562665E-11, -1.067117948049E-13, 1.66439869615915E-16, -1.11225714188095E-19
        };

        /// <summary>
        /// Reverse table for 291 &lt;= V &lt; 2431 µV.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{
            98.423321, 0.699715, -0.00084765304, 1.0052644E-06, 
            -8.3345952E-10, 4.5508542E-13, -1.5523037E-16, 2.988675E-20, -2.474286E-24};

        /// <summary>
        /// Reverse table for 2431..13820 µV and for the clamp at 13820.
        /// </summary>
        private static double[] _inverseCoefficients3 = new double[]{
            213.15071, 0.28510504, -5.2742887E-05, 9.9160804E-09, 
            -1.2965303E-12, 1.119587E-16, -6.0625199E-21, 1.8661696E-25, -2.4878585E-30
        };
    }
}
