namespace SOLLEREL.Utility
{
    /// <summary>
    /// Тип C
    /// </summary>
    internal static class TC_TypeC
    {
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
            // Reference EMF is added before inversion; V is then clamped to [0, 37070] µV.
            double V = E + TemperatureToEMF(referenceTemperature);

            // One inverse polynomial covers the whole range, so only the clamping differs between
            // branches.
            if (V <= 0)
                return Polynomial.Solve(0, _inverseCoefficients0);
            else if (V > 0 && V < 37070)
                return Polynomial.Solve(V, _inverseCoefficients0);
            else
                return Polynomial.Solve(37070, _inverseCoefficients0);
        }

        /// <summary>
        /// Рассчитать ЭДС по температуре
        /// </summary>
        /// <param name="temperature">Температура, °C</param>
        /// <returns>ЭДС, мкВ</returns>
        public static double TemperatureToEMF(double temperature)
        {
            // Direct conversion splits at 630.615 °C and clamps to [0, 2315] °C.
            if(temperature < 0)
                return Polynomial.Solve(0, _coefficients0);
            else if (temperature >= 0 && temperature < 630.615)
                return Polynomial.Solve(temperature, _coefficients0);
            else if (temperature >= 630.615 && temperature <= 2315)
                return Polynomial.Solve(temperature, _coefficients1);
            else
                return Polynomial.Solve(2315, _coefficients1);
        }

        /// <summary>
        /// Voltage limits match the inverse clamps of 0 and 37070 µV.
        /// </summary>
        private static ThermocoupleMeasuringRange _param = new ThermocoupleMeasuringRange()
        {
            /* Минимальное напряжение, мкВ */
            Vmin = 0,
            /* Максимальное напряжение, мкВ */
            Vmax = 37070,
            /* Минимальная температура, °C */
            Tmin = 0,
            /* Максимальная температура, °C */
            Tmax = 2315
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients0 = new double[]{
            0,
            1.3406032E+01,
            1.1924992E-02,
            -7.9806354E-06,
            -5.0787515E-09,
            1.3164197E-11,
            -7.9197332E-15
        };

        /// <summary>
        /// Коэффициенты для полинома V = k0 + k1x + k2x2 + ... + k_n(V)
        /// </summary>
        private static double[] _coefficients1 = new double[]{
            405.28823,
            1.1509355E+01,
            1.5696453E-02,
            -1.3704412E-05,
            5.2290873E-09,
            -9.2082758E-13,
            4.5244112E-17
        };

        /// <summary>
        /// The constant term is zero, so 0 µV maps to 0 °C.
        /// </summary>
        private static double[] _inverseCoefficients0 = new double[]{0, 0.0741247326, -4.28082813E-06, 5.2113892E-10, 
            -4.57487201E-14, 2.80578284E-18, -1.13145137E-22, 2.85489684E-27, -4.07643828E-32, 2.51358071E-37};
    }
}
