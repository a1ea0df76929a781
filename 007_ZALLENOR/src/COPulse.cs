/*
 * Holds one validated pulse description and converts it into high and low tick counts for a given
 * timebase. The description is two parameters, read according to the pulse type, plus a repeat
 * count. A Count of -1 marks an unlimited count. JY5500COTask uses the conversion both for a
 * single pulse and for each entry of a buffered write.
 */
using System;

namespace ZALLENOR
{
    /// <summary>
    /// CO pulse configuration
    /// </summary>
    public class COPulse
    {
        public COPulse(COPulseType type, double param1, double param2, int count)
        {
            // Accepted counts are -1 or 1 and above; 0 and all other negatives throw.
            if (count != -1 && count < 1)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The number of pulses must be equal to -1 or greater than 0 in Single mode.");
            if (param1 < 0 || param2 < 0)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Pulse parameter cannot be less than 0.");
            if (type == COPulseType.DutyCycleFrequency)
            {
                // For DutyCycleFrequency, Param2 is the duty fraction and must lie strictly
                // between 0 and 1.
                if (param2 >= 1 || param2 <= 0)
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Duty cycle must be greater than 0 and less than 1.");
            }
            this.Type = type;
            this.Param1 = param1;
            this.Param2 = param2;
            this.Count = count;
        }
        internal COPulseType Type
        {
            get;
            private set;
        }

        internal double Param1
        {
            get;
            private set;
        }
        internal double Param2
        {
            get;
            private set;
        }

        internal int Count
        {
            get;
            private set;
        }

        internal bool IsCountUnlimited => Count == -1;
        /// <summary>
        /// Convert to high level and low level pulse.
        /// </summary>
        /// <param name="timebase"></param>
        /// <param name="highTicks"></param>
        /// <param name="lowTicks"></param>
        internal void ToHighLowTick(double timebase,out uint highTicks,out uint lowTicks)
        {
            switch (Type)
            {
                case COPulseType.HighLowTick:
                    // The values are cast directly, so any fractional part is dropped: 3.9 becomes
                    // 3.
                    highTicks = (uint)Param1;
                    lowTicks = (uint)Param2;
                    break;
                case COPulseType.HighLowTime:
                    // Times are multiplied by the timebase rate: with 200000000 and a Param1 of
                    // 0.000001, highTicks is 200.
                    highTicks =(uint) Math.Round(timebase * Param1);
                    lowTicks = (uint)Math.Round(timebase * Param2);
                    break;
                case COPulseType.DutyCycleFrequency:
                    // Param1 acts as frequency. With timebase 200000000, Param1 1000 and Param2
                    // 0.25, the period is 200000 ticks, so highTicks is 50000 and lowTicks is
                    // 150000, and the two add up to the rounded period.
                    highTicks = (uint)Math.Round(timebase / Param1 * Param2);
                    lowTicks = (uint)Math.Round(timebase / Param1)- highTicks;
                    break;
                default:
                    highTicks = 0;
                    lowTicks = 0;
                    throw new NotImplementedException();
            }
        }
    }
}
