using System;

namespace ZENDEREX
{
    /// <summary>
    /// Represents a AI channel.
    /// </summary>
    public class AIChannel
    {
        #region constants
        /// <summary>
        /// 2^31, the full-scale count of a signed 32-bit sample. It is used to turn one raw count
        /// into volts.
        /// </summary>
        private const double Pow2_31 = 2147483648.0d;
        /// <summary>
        /// The margin of the reference voltage step.
        /// </summary>
        private const double RefVolMargin = 1.024;
        #endregion

        #region public property
        /// <summary>
        /// The ID of the acquisition channel.
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// The high limit of voltage input range
        /// </summary>
        public double RangeHigh { get; private set; }
        /// <summary>
        /// The low limit of voltage input range
        /// </summary>
        public double RangeLow { get; private set; }
        /// <summary>
        /// The coupling mode in current channel.
        /// </summary>
        public Coupling Coupling { get; private set; }
        /// <summary>
        /// Indicates whether current channel is enabled IEPE function.
        /// </summary>
        public bool IEPEEnabled { get; private set; }
        /// <summary>
        /// The voltage input range in current channel, if current input range is not in the grade of
        /// the description of <see cref="AIRange"/>, will be set to a higher grade automatically.
        /// </summary>
        /// <remarks>If current channel is initialized by a self defined range, i.e. range high and low are not
        /// assigned by the members of <see cref="AIRange"/>, then the property Range would be automatically 
        /// set to an <see cref="AIRange"/> which its absolute range is the same or higher grade.
        ///</remarks>
        public AIRange Range { get; private set; }
        /// <summary>
        /// The reference voltage to raw data coefficient of current channel, use this coefficient to convert 
        /// digital format data to ADC measured voltage.
        /// </summary>
        /// <remarks>Raw data = Voltage(V) / RawDataScaleFactor.</remarks>
        public double RawDataScaleFactor
        {
            get
            {
                // Example for _10V: 10 * 1.024 / 2147483648 ≈ 4.77e-9 V per count. GetRange
                // ignores its second argument, so the factor depends only on Range.
                return (1.0d / Pow2_31) * GetRange(Range, false) * RefVolMargin;
            }
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Initializes a new instance of the <see cref="AIChannel"/> class by high and low limit of input voltage.
        /// </summary>
        internal AIChannel(int ID, double rangeLow, double rangeHigh, Coupling coupling, bool IEPEEnabled)
        {
            // With 16 channels, the valid IDs are 0 to 15.
            if (ID < 0 || ID > (JY9516Device.TotalNumberOfChannels - 1))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID." +
                    " The valid channel ID is {0} to {1}.", 0, (JY9516Device.TotalNumberOfChannels - 1)));
            }

            // Equal limits are accepted. Only an inverted pair is rejected.
            if (rangeLow > rangeHigh)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "The lower limit of the range shall not be greater than the upper limit of the range");
            }

            // Each limit is checked by magnitude only, so an asymmetric range such as -2 V to +8 V
            // is accepted.
            if (Math.Abs(rangeHigh) > JY9516Device.MaxInputVoltage || Math.Abs(rangeLow) > JY9516Device.MaxInputVoltage)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    string.Format("The input range shall not exceed ±{0}V", JY9516Device.MaxInputVoltage));
            }

            this.ID = ID;
            this.Coupling = coupling;
            this.IEPEEnabled = IEPEEnabled;

            // The grade comes from the larger magnitude. For example, -3 V to +1 V gives 3, which
            // maps to _5V.
            double maxAbs = Math.Abs(rangeHigh) >= Math.Abs(rangeLow) ? Math.Abs(rangeHigh) : Math.Abs(rangeLow);

            RangeHigh = rangeHigh;
            RangeLow = rangeLow;
            // RangeHigh and RangeLow keep the caller's values. Range is the smallest grade that
            // covers them, and it alone drives RawDataScaleFactor.
            Range = this.GetRangeGrade(maxAbs);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AIChannel"/> class by <see cref="AIRange"/>.
        /// </summary>
        internal AIChannel(int ID, AIRange range, Coupling coupling, bool IEPEEnabled)
        {
            if (ID < 0 || ID > (JY9516Device.TotalNumberOfChannels - 1))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID." +
                    " The valid channel ID is {0} to {1}.", 0, (JY9516Device.TotalNumberOfChannels - 1)));
            }

            this.ID = ID;
            this.Range = range;
            this.Coupling = coupling;
            this.IEPEEnabled = IEPEEnabled;

            // Limits are symmetric around the grade. For example, _2p5V gives -2.5 V to +2.5 V.
            double fullScaleRange = GetRange(range, true);
            RangeHigh = fullScaleRange;
            RangeLow = -fullScaleRange;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Returns the smallest grade whose value is at least the magnitude. This relies on
        /// AIRagneGrade being ascending and its index order matching the AIRange values. Exactly
        /// 0.625 gives _0p625V, while 0.63 gives _1p25V.
        /// </summary>
        private AIRange GetRangeGrade(double rangeAbs)
        {
            if (rangeAbs <= JY9516Device.AIRagneGrade[0])
            {
                return AIRange._0p3125V;
            }

            for (int i = 1; i < JY9516Device.AIRagneGrade.Length; i++)
            {
                if (rangeAbs > JY9516Device.AIRagneGrade[i - 1] && rangeAbs <= JY9516Device.AIRagneGrade[i])
                {
                    return (AIRange)i;
                }
            }

            // Reached only for magnitudes above 10 V, which the range constructor already rejects.
            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Illegal range parameter.");
        }

        /// <summary>
        /// Gets the full scale voltage of the range grade.
        /// </summary>
        private double GetRange(AIRange rangeGrade, bool actualRange = true)
        {
            // These values must stay equal to AIRagneGrade and to AIRange.FullRange.
            switch (rangeGrade)
            {
                case AIRange._0p3125V:
                    return 0.3125;
                case AIRange._0p625V:
                    return 0.625;
                case AIRange._1p25V:
                    return 1.25;
                case AIRange._2p5V:
                    return 2.5;
                case AIRange._5V:
                    return 5;
                case AIRange._10V:
                    return 10;
                default:
                    throw new NotImplementedException("Illgeal range parameter");
            }
        }
        #endregion
    }
}
