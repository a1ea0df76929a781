/*
 * Describes a counter output pulse train in one of three forms and converts it into high and low
 * tick counts for a given timebase. The constructor validates the count and the parameters, and
 * the values cannot be changed from outside after that. ToHighLowTick is where the chosen form is
 * interpreted.
 */
using System;

namespace MELDALIA
{
    /// <summary>
    /// 表示脉冲.
    /// </summary>
    public class COPulse
    {
        /// <summary>
        /// 使用脉冲参数集合实例化一个新的对象.
        /// </summary>
        /// <param name="wayToSpecify">脉冲的规范，可为频率+占空比， 高电平脉宽时间和 低电平脉宽时间， 高电平脉宽时钟数和 低电平脉宽时钟数 中的其中一种.</param>
        /// <param name="param1">脉冲的参数1.</param>
        /// <param name="param2">脉冲的参数2.</param>
        /// <param name="count">脉冲输出的数量.</param>
        public COPulse(COPulseType wayToSpecify, double param1, double param2, int count)
        {
            // -1 means an unlimited count; 0 and other negatives, such as -2, throw.
            if (count != -1 && count < 1)
            {
                //指定非 无限 脉冲个数量, 但是脉冲个数量小于1.
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "The number of pulses must be equal to -1 or greater than 0 in Single mode.");
            }

            // Both parameters must be non-negative, whatever the form.
            if (param1 < 0 || param2 < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Pulse parameter cannot be less than 0.");
            }

            if (wayToSpecify == COPulseType.DutyCycleFrequency)
            {
                // In this form Param2 is the duty cycle, so both 0 and 1 are rejected.
                if (param2 >= 1 || param2 <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Duty cycle must be greater than 0 and less than 1.");
                }
            }

            this.WayToSpecify = wayToSpecify;
            this.Param1 = param1;
            this.Param2 = param2;
            this.Count = count;
        }

        /// <summary>
        /// 获取脉冲的规范，可为频率+占空比， 高电平脉宽时间和 低电平脉宽时间， 高电平脉宽时钟数和 低电平脉宽时钟数 中的其中一种.
        /// </summary>
        internal COPulseType WayToSpecify { get; private set; }

        /// <summary>
        /// 获取脉冲的参数1.
        /// </summary>
        internal double Param1 { get; private set; }

        /// <summary>
        /// 获取脉冲的参数2.
        /// </summary>
        internal double Param2 { get; private set; }

        /// <summary>
        /// 获取脉冲的数量.
        /// </summary>
        internal int Count { get; private set; }

        /// <summary>
        /// 获取是否脉冲的数量是无穷的.
        /// </summary>
        internal bool IsCountUnlimited
        {
            get
            {
                // Only the exact value -1 counts as unlimited; the constructor rejects every other
                // value below 1.
                return this.Count == -1;
            }
        }

        /// <summary>
        /// 通过具体的参数, 根据时钟通道，将COPulseType相关的类型参数转换为高电平计数值和低电平计数值.
        /// </summary>
        /// <param name="timebase">指定的时钟通道.</param>
        /// <param name="highTicks">返回的高电平计数值.</param>
        /// <param name="lowTicks">返回的低电平计数值.</param>
        internal void ToHighLowTick(double timebase, out UInt32 highTicks, out UInt32 lowTicks)
        {
            switch (this.WayToSpecify)
            {
                case COPulseType.HighLowTick:
                    // Tick counts are used directly; the cast drops any fraction, so 2.7 becomes
                    // 2.
                    highTicks = (uint)this.Param1;
                    lowTicks = (uint)this.Param2;
                    break;
                case COPulseType.HighLowTime:
                    // Each time is multiplied by the timebase and rounded: a timebase of
                    // 200,000,000 and 1e-6 give 200 ticks.
                    highTicks = (uint)Math.Round(timebase * this.Param1);
                    lowTicks = (uint)Math.Round(timebase * this.Param2);
                    break;
                case COPulseType.DutyCycleFrequency:
                    // The period is timebase / Param1 ticks, split by the duty cycle: a timebase
                    // of 200,000,000, 1000 for Param1 and 0.25 give a 200,000-tick period with
                    // 50,000 high ticks.
                    highTicks = (uint)Math.Round(timebase / this.Param1 * this.Param2);
                    // Low ticks are the rounded period minus the high ticks, so the two add up to
                    // the rounded period: 150,000 in the example above.
                    lowTicks = (uint)Math.Round(timebase / this.Param1) - highTicks;
                    break;
                default:
                    // The out parameters must be assigned before the throw for the method to
                    // compile.
                    highTicks = 0;
                    lowTicks = 0;
                    throw new NotSupportedException();
            }
        }
    }
}
