/*
 * Describes one pulse shape as a type, two parameters and a repeat count, checks them on
 * construction, and converts them to high and low tick counts for a given timebase frequency in
 * Hz. The meaning of Param1 and Param2 depends on Type: tick counts, times scaled by the timebase,
 * or frequency and duty cycle.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责脉冲信号的配置读取
    /// </summary>
    public class COPulse
    {
        #region 构造函数
        /// <summary>
        /// 创建COPulse实例
        /// </summary>
        /// <param name="type">脉冲的类型</param>
        /// <param name="param1">脉冲参数1</param>
        /// <param name="param2">脉冲参数2</param>
        /// <param name="count">脉冲重复的次数 -1 无限脉冲 其他整数值 重复对应整数值的脉冲数</param>
        public COPulse(COPulseType type, double param1, double param2, int count)
        {
            // Count 0 or any value below -1 is rejected; -1 marks an unlimited pulse train.
            if (count != -1 && count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "The number of pulses must be equal to -1 or greater than 0 in Single mode.");
            }

            if (param1 < 0 || param2 < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Pulse parameter cannot be less than 0.");
            }

            if (type == COPulseType.DutyCycleFrequency)
            {
                // The duty cycle must lie strictly between 0 and 1, so 0.5 is accepted but both 0
                // and 1 throw.
                if (param2 >= 1 || param2 <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Duty cycle must be greater than 0 and less than 1.");
                }
            }

            Type = type;
            Param1 = param1;
            Param2 = param2;
            Count = count;
        }
        #endregion


        #region 内部属性
        /// <summary>
        /// 获取脉冲的类型
        /// </summary>
        internal COPulseType Type { get; private set; }

        /// <summary>
        /// 获取脉冲参数一
        /// </summary>
        internal double Param1 { get; private set; }

        /// <summary>
        /// 获取脉冲参数二
        /// </summary>
        internal double Param2 { get; private set; }

        /// <summary>
        /// 获取脉冲重复的数量
        /// </summary>
        internal int Count { get; private set; }

        /// <summary>
        /// 获取脉冲参数属性
        /// </summary>
        internal Boolean IsCountUnlimited => Count == -1;
        #endregion


        #region 内部方法
        internal void ToHighLowTick(double timebase, out UInt32 highTicks, out UInt32 lowTicks)
        {
            switch (Type)
            {
                case COPulseType.HighLowTick:
                    // The cast truncates, so a Param1 of 2.7 becomes 2 ticks.
                    highTicks = (UInt32)Param1;
                    lowTicks = (UInt32)Param2;
                    break;

                case COPulseType.HighLowTime:
                    // Example: a 100 MHz timebase with Param1 of 0.000001 gives Math.Round(100) =
                    // 100 high ticks.
                    highTicks = (UInt32)Math.Round(timebase * Param1);
                    lowTicks = (UInt32)Math.Round(timebase * Param2);
                    break;

                case COPulseType.DutyCycleFrequency:
                    // Example: with a 100 MHz timebase, Param1 = 1000 and Param2 = 0.25, the
                    // period is 100000 ticks, highTicks is 25000 and lowTicks is 100000 - 25000 =
                    // 75000.
                    highTicks = (UInt32)Math.Round(timebase / Param1 * Param2);
                    lowTicks = (UInt32)(Math.Round(timebase / Param1)) - highTicks;
                    break;

                default:
                    highTicks = 0;
                    lowTicks = 0;

                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
