using System;
using System.ComponentModel;
using System.Reflection;

namespace ZENDEREX
{
    /// <summary>
    /// Represents the input voltage range of Acquisition channel
    /// </summary>
    public enum AIRange
    {
        /// <summary>
        /// To indicate the input voltage range is ±(0.3125V + 5%)
        /// </summary>
        [Description("310.55mV")]
        _0p3125V = 0,
        /// <summary>
        /// To indicate the input voltage range is ±(0.625V + 5%)
        /// </summary>
        [Description("621.09mV")]
        _0p625V,
        /// <summary>
        /// To indicate the input voltage range is ±(1.25V + 5%)
        /// </summary>
        [Description("1.24V")]
        _1p25V,
        /// <summary>
        /// To indicate the input voltage range is ±(2.5V + 5%)
        /// </summary>
        [Description("2.48V")]
        _2p5V,
        /// <summary>
        /// To indicate the input voltage range is ±(5V + 5%)
        /// </summary>
        [Description("4.96V")]
        _5V,
        /// <summary>
        /// To indicate the input voltage range is ±(10V + 5%)
        /// </summary>
        [Description("9.94V")]
        _10V,
    }

    /// <summary>
    /// Helpers that map an AIRange to its display text and its full-scale volts.
    /// </summary>
    public static class EnumExtension
    {
        public static string Description(this AIRange range)
        {
            Type type = range.GetType();
            // Round-trips the value through its integer to find the field name. A value not
            // declared in AIRange makes GetName return null, and GetField then fails.
            var modeKey = int.Parse(Enum.Format(type, Enum.Parse(type, range.ToString()), "d"));
            // Takes the first DescriptionAttribute. Every declared member has one; a member
            // without one would fail on the index before reaching the ToString fallback.
            var output = (DescriptionAttribute)type.GetField(Enum.GetName(type, modeKey))
                .GetCustomAttributes(typeof(DescriptionAttribute), false)[0];
            if (output is DescriptionAttribute)
            {
                return output.Description;
            }

            return range.ToString();
        }

        /// <summary>
        /// Same table as AIChannel.GetRange. The two must be kept in step.
        /// </summary>
        public static double FullRange(this AIRange range)
        {
            switch (range)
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
                    throw new NotImplementedException();
            }
        }
    }
}
