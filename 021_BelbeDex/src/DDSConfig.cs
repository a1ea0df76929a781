/*
 * Describes one channel's DDS waveform, which InternalWriteDDS sends after scaling its amplitude
 * by the channel range. The setters for frequency, amplitude, offset and duty cycle throw on
 * values outside their ranges.
 */
namespace BelbeDex
{
    public sealed class DDSConfig
    {
        private double _frequency;
        private double _amplitude;
        private double _offset;
        private double _dutyCycle;

        public WaveformType WaveformType { get; set; }

        public double Frequency
        {
            get { return _frequency; }
            set
            {
                CheckValueRange("Frequency", value, 0, 110e6);
                _frequency = value;
            }
        }

        public double Amplitude
        {
            get { return _amplitude; }
            set
            {
                // Up to 10 is accepted here, but InternalWriteDDS also rejects any amplitude above
                // the channel's RangeHigh, e.g. anything above 5 on a ±5 channel.
                CheckValueRange("Amplitude", value, 0.0, 10.0);
                _amplitude = value;
            }
        }

        public double Offset
        {
            get { return _offset; }
            set
            {
                CheckValueRange("Offset", value, -5.0, 5.0);
                _offset = value;
            }
        }

        public double DutyCycle
        {
            get { return _dutyCycle; }
            set
            {
                CheckValueRange("DutyCycle", value, 0.0, 1.0);
                _dutyCycle = value;
            }
        }

        public double PhaseOffset { get; set; }
        public double PhaseCompare { get; set; }

        /// <summary>
        /// Bounds are inclusive, so 0 and 110e6 are both valid frequencies; a rejected value leaves
        /// the previous one in place because the field is assigned only after the check.
        /// </summary>
        private static void CheckValueRange(string name, double value, double rangeLow, double rangeHigh)
        {
            if (value < rangeLow || value > rangeHigh)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, string.Format("The property of {0} should be in range [{1}, {2}].", name, rangeLow, rangeHigh));
            }
        }

        /// <summary>
        /// The defaults go through the checked setters, and PhaseCompare keeps its default of 0.
        /// </summary>
        public DDSConfig()
        {
            WaveformType = WaveformType.Sine;
            Frequency = 100000;
            Amplitude = 1.0;
            Offset = 0.0;
            DutyCycle = 0.5;
            PhaseOffset = 0;
        }
    }
}
