/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius by handing a
 * value and a static coefficient table to Polynomial.Solve. EMFToTemperature first runs
 * TemperatureToEMF on the cold-junction temperature and adds that EMF to the measured one, then
 * picks a reverse table by the sum. Both methods clamp inputs outside their spans to the nearest
 * edge instead of extrapolating. Parameter exposes fixed limits that neither method reads.
 */
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип A, ГОСТ Р 8.585—2001
    /// </summary>
    internal static class TC_TypeA
    {
        /// <summary>
        /// Hands out the one static _param instance; editing its limits does not change clamping,
        /// because the methods compare against literals.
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
            // Adding the reference junction's EMF refers V to a junction at 0 °C; a reference
            // above 2500 °C adds the 2500 °C EMF because TemperatureToEMF clamps it.
            double V = E + TemperatureToEMF(referenceTemperature);

            // Tests run in order. Negative V is evaluated at 0, [0, 1337) uses
            // _inverseCoefficients0, and [1337, 33485) uses _inverseCoefficients1. 33485 or more
            // falls to the final branch and is evaluated at 33485, and so does NaN, since every
            // comparison with it is false.
            if(V < 0)
                return Polynomial.Solve(0, _inverseCoefficients0);
            else if (V >= 0 && V < 1337)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= 1337 && V < 33485)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else
                return Polynomial.Solve(33485, _inverseCoefficients1);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Example: 3000 °C fails the first two tests and returns the EMF at 2500 °C, while -10
            // °C returns the EMF at 0 °C.
            if(temperature < 0)
                return Polynomial.Solve(0, _coefficients0);
            else if (temperature >= 0 && temperature <= 2500)
                return Polynomial.Solve(temperature, _coefficients0);
            else
                return Polynomial.Solve(2500, _coefficients0);
        }

        /// <summary>
        /// Reported limits for callers only; the clamping bounds live as separate literals in the
        /// two methods.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = 1337,
            /* Максимальное напряжение, мкВ */
            Vmax = 33485,
            /* Минимальная температура, °C */
            Tmin = 0,
            /* Максимальная температура, °C */
            Tmax = 2500
        };

        /// <summary>
        /// The only forward table, used for the whole 0..2500 °C span and, through
        /// TemperatureToEMF, for the cold-junction step.
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0, 11.951905, 0.016672625, -2.8287807E-05,
            2.8397839E-08, -1.8505007E-11, 7.3632123E-15, -1.6148878E-18,
            1.4901679E-22
        };

        /// <summary>
        /// Reverse table for V below 1337 µV, including negative V clamped to 0.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{
            1.02759945410616E-06, 0.0836685961962527, -9.76415548037288E-06, 
            3.65605147327249E-09, -1.55124340371361E-12, 6.76292275075069E-16, 
            -2.54668751072909E-19, 6.66160091181554E-23, -8.46777230385392E-27};

        /// <summary>
        /// Reverse table from 1337 µV upward, including V clamped to 33485.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{
            0.9643027, 0.079495086, -4.999031E-06, 
            6.341776E-10, -4.7440967E-14, 2.1811337E-18, 
            -5.8324228E-23, 8.2433725E-28, -4.592848E-33};
    }
}
