/*
 * Converts between thermocouple EMF in microvolts and temperature in degrees Celsius with
 * piecewise coefficient tables passed to Polynomial.Solve. Above 0 °C the forward result also adds
 * an exponential correction built from _c0 and _c1 with Math.Exp and Math.Pow, which is why System
 * is imported. EMFToTemperature adds the cold-junction EMF from TemperatureToEMF and then picks
 * one of four reverse tables by voltage. Inputs outside each direction's span are clamped to the
 * nearest edge.
 */
using System;
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип K, ГОСТ Р 8.585—2001
    /// </summary>
    internal static class TC_TypeK
    {
        /// <summary>
        /// Returns the shared static range object; neither conversion reads it.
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
            // Because the reference temperature passes through TemperatureToEMF, it is clamped to
            // -270..1300 °C before its EMF is added.
            double V = E + TemperatureToEMF(referenceTemperature);

            // Ordered spans: [-6458, -5891) uses _inverseCoefficients0, [-5891, 0) uses
            // _inverseCoefficients1, [0, 20644) uses _inverseCoefficients2, and [20644, 52410]
            // uses _inverseCoefficients3. Below -6458 the value is evaluated at -6458, and above
            // 52410, or NaN, at 52410. Example: V = 30000 µV matches the fifth test.
            if (V < -6458) 
                return Polynomial.Solve(-6458, _inverseCoefficients0);
            else if (V >= -6458 && V < -5891)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else if (V >= -5891 && V < 0)
                return Polynomial.Solve(V, _inverseCoefficients1);
            else if (V >= 0 && V < 20644)
                return Polynomial.Solve(V, _inverseCoefficients2);
            else if (V >= 20644 && V <= 52410)
                return Polynomial.Solve(V, _inverseCoefficients3);
            else
                return Polynomial.Solve(52410, _inverseCoefficients3);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // 0 °C itself goes to _coefficients0 because that test is <= 0 and the next is > 0.
            // Above 0 the EMF is Solve(t, 9, _coefficients1) + _c0·exp(_c1·(t − 126.9686)²), and
            // above 1300 the same formula is evaluated at 1300. The count argument is 10 for the
            // 11-entry table and 9 for the 10-entry table, one less than the length in both cases.
            if (temperature < (-270))
                return Polynomial.Solve(-270, 10, _coefficients0);
            else if (temperature >= -270 && temperature <= 0)
                return Polynomial.Solve(temperature, 10, _coefficients0);
            else if (temperature > 0 && temperature <= 1300)
                return Polynomial.Solve(temperature, 9, _coefficients1) + _c0 * Math.Exp(_c1 * Math.Pow((temperature - 126.9686), 2));
            else
                return Polynomial.Solve(1300, 9, _coefficients1) + _c0 * Math.Exp(_c1 * Math.Pow((1300 - 126.9686), 2));
        }
        
        /// <summary>
        /// Limits for callers; the clamping literals in the methods are independent of these.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = -5891,
            /* Максимальное напряжение, мкВ */
            Vmax = 52410,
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
            39.450128025,
            0.023622373598,
            -3.2858906784E-04,
            -4.9904828777E-06,
            -6.7509059173E-08,
            -5.7410327428E-10,
            -3.1088872894E-12,
            -1.0451609365E-14,
            -1.9889266878E-17,
            -1.6322697486E-20
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            -17.600413686,
            38.921204975,
            0.018558770032,
            -9.9457592874E-05,
            3.1840945719E-07,
            -5.6072844889E-10,
            5.6075059059E-13,
            -3.2020720003E-16,
            9.7151147152E-20,
            -1.2104721275E-23
        };

        /// <summary>
        /// Amplitude of the added exponential term in µV: at t = 126.9686 the exponent is 0, so the
        /// term is exactly 118.5976.
        /// </summary>
        private static double _c0 = 118.5976;
        /// <summary>
        /// Negative, so the exponential term shrinks as t moves away from 126.9686 in either
        /// direction; at t = 1300 the exponent is about -162.8, so the term is effectively zero.
        /// </summary>
        private static double _c1 = -0.0001183432;

        /// <summary>
        /// Reverse table for [-6458, -5891) µV and for voltages clamped to -6458.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{
            2.50474584800354E+12, 3.260795838493E+09, 1.7466188157263E+06, 
            460.640695011043, 0.041143091820218, -1.05863037795922E-05, 
            -4.09996422358025E-09, -6.4180214138045E-13, -5.58359234938965E-17, 
            -2.64949719093895E-21, -5.38137793310454E-26};

        /// <summary>
        /// Reverse table for [-5891, 0) µV.
        /// </summary>
        private static double[] _inverseCoefficients1 = new double[]{
            0.0, 0.025173462, -1.1662878E-06, -1.0833638E-09, 
            -8.977354E-13, -3.7342377E-16, -8.6632643E-20, 
            -1.0450598E-23, -5.1920577E-28};

        /// <summary>
        /// Reverse table for [0, 20644) µV.
        /// </summary>
        private static double[] _inverseCoefficients2 = new double[]{
            0, 0.02508355, 7.860106E-08, -2.503131E-10, 
            8.31527E-14, -1.228034E-17, 9.804036E-22, 
            -4.41303E-26, 1.057734E-30, -1.052755E-35};

        /// <summary>
        /// Reverse table for 20644..52410 µV and the upper clamp.
        /// </summary>
        private static double[]  _inverseCoefficients3 = new double[]{
            -131.8058, 0.04830222, -1.646031E-06, 5.464731E-11, 
            -9.650715E-16, 8.802193E-21, -3.11081E-26};
    }
}
