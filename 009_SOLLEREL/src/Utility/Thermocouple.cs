/*
 * Routes thermocouple work by ThermocoupleType to the per-type classes TC_TypeB through TC_TypeA.
 * The static methods on Thermocouple pick the matching class with a switch. They then either run
 * its conversion between EMF and hot-end temperature or read the voltage and temperature limits
 * from its Parameter. Every switch covers all ten enum members and falls back to type K in its
 * default branch. Polynomial sums power series from coefficient arrays. FindIntervalIndex finds
 * which segment of a sorted boundary array holds a value. ThermocoupleMeasuringRange holds the
 * four limits as one record.
 */
using System;
using SOLLEREL.Utility;

namespace SOLLEREL.Utility
{
    /// <summary>
    /// 热电偶类。
    /// </summary>
    public class Thermocouple
    {
        #region (static) Convert to temperature and EMF

        /// <summary>
        /// 根据热电偶的热电动势及已知的参考端温度，计算热电偶的热端温度。
        /// </summary>
        /// <param name="type">热电偶类型</param>
        /// <param name="E">热电动势</param>
        /// <param name="referenceTemperture">已知的参考端温度</param>
        /// <returns>热电偶的热端温度</returns>
        public static double ConvertEMFToTemperature(ThermocoupleType type, double E, double referenceTemperture = 25.0) 
        {
            // Any value outside the ten named members, such as (ThermocoupleType)42, reaches
            // default and is converted as type K rather than rejected.
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    // referenceTemperture is passed through unchanged and is 25.0 when the caller
                    // omits it, so a reading taken with the cold end at another temperature needs
                    // that value supplied explicitly.
                    return TC_TypeB.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeE:
                    return TC_TypeE.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeK:
                    return TC_TypeK.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeN:
                    return TC_TypeN.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeR:
                    return TC_TypeR.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeS:
                    return TC_TypeS.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeT:
                    return TC_TypeT.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeC:
                    return TC_TypeC.EMFToTemperature(E, referenceTemperture);
                case ThermocoupleType.TypeA:
                    return TC_TypeA.EMFToTemperature(E, referenceTemperture);
                default:
                    return TC_TypeK.EMFToTemperature(E, referenceTemperture);
            }
        }

        /// <summary>
        /// 根据热端温度计算对应的热电动势。
        /// </summary>
        /// <param name="type">热电偶类型</param>
        /// <param name="temperature">热电偶的热端温度</param>
        /// <returns>热电势</returns>
        public static double ConvertTemperatureToEMF(ThermocoupleType type, double temperature) 
        {
            // Same dispatch and type K fallback as ConvertEMFToTemperature, but no reference
            // temperature is taken, so the result is whatever the chosen class's TemperatureToEMF
            // returns for the temperature alone.
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    return TC_TypeB.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeE:
                    return TC_TypeE.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeK:
                    return TC_TypeK.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeN:
                    return TC_TypeN.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeR:
                    return TC_TypeR.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeS:
                    return TC_TypeS.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeT:
                    return TC_TypeT.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeC:
                    return TC_TypeC.TemperatureToEMF(temperature);
                case ThermocoupleType.TypeA:
                    return TC_TypeA.TemperatureToEMF(temperature);
                default:
                    return TC_TypeK.TemperatureToEMF(temperature);
            }
        }

        /// <summary>
        /// Reads the lower voltage limit from the matching type's Parameter; an unlisted type value
        /// gets type K's limit, as the conversion methods do.
        /// </summary>
        public static double GetVmin(ThermocoupleType type) 
        {
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    return TC_TypeB.Parameter.Vmin;
                case ThermocoupleType.TypeE:
                    return TC_TypeE.Parameter.Vmin;
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.Parameter.Vmin;
                case ThermocoupleType.TypeK:
                    return TC_TypeK.Parameter.Vmin;
                case ThermocoupleType.TypeN:
                    return TC_TypeN.Parameter.Vmin;
                case ThermocoupleType.TypeR:
                    return TC_TypeR.Parameter.Vmin;
                case ThermocoupleType.TypeS:
                    return TC_TypeS.Parameter.Vmin;
                case ThermocoupleType.TypeT:
                    return TC_TypeT.Parameter.Vmin;
                case ThermocoupleType.TypeC:
                    return TC_TypeC.Parameter.Vmin;
                case ThermocoupleType.TypeA:
                    return TC_TypeA.Parameter.Vmin;
                default:
                    return TC_TypeK.Parameter.Vmin;
            }
        }

        /// <summary>
        /// Upper voltage limit, chosen the same way as GetVmin, with type K as the fallback.
        /// </summary>
        public static double GetVmax(ThermocoupleType type)
        {
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    return TC_TypeB.Parameter.Vmax;
                case ThermocoupleType.TypeE:
                    return TC_TypeE.Parameter.Vmax;
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.Parameter.Vmax;
                case ThermocoupleType.TypeK:
                    return TC_TypeK.Parameter.Vmax;
                case ThermocoupleType.TypeN:
                    return TC_TypeN.Parameter.Vmax;
                case ThermocoupleType.TypeR:
                    return TC_TypeR.Parameter.Vmax;
                case ThermocoupleType.TypeS:
                    return TC_TypeS.Parameter.Vmax;
                case ThermocoupleType.TypeT:
                    return TC_TypeT.Parameter.Vmax;
                case ThermocoupleType.TypeC:
                    return TC_TypeC.Parameter.Vmax;
                case ThermocoupleType.TypeA:
                    return TC_TypeA.Parameter.Vmax;
                default:
                    return TC_TypeK.Parameter.Vmax;
            }
        }

        /// <summary>
        /// Lower temperature limit from the matching type's Parameter, with type K for unlisted
        /// values.
        /// </summary>
        public static double GetTmin(ThermocoupleType type)
        {
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    return TC_TypeB.Parameter.Tmin;
                case ThermocoupleType.TypeE:
                    return TC_TypeE.Parameter.Tmin;
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.Parameter.Tmin;
                case ThermocoupleType.TypeK:
                    return TC_TypeK.Parameter.Tmin;
                case ThermocoupleType.TypeN:
                    return TC_TypeN.Parameter.Tmin;
                case ThermocoupleType.TypeR:
                    return TC_TypeR.Parameter.Tmin;
                case ThermocoupleType.TypeS:
                    return TC_TypeS.Parameter.Tmin;
                case ThermocoupleType.TypeT:
                    return TC_TypeT.Parameter.Tmin;
                case ThermocoupleType.TypeC:
                    return TC_TypeC.Parameter.Tmin;
                case ThermocoupleType.TypeA:
                    return TC_TypeA.Parameter.Tmin;
                default:
                    return TC_TypeK.Parameter.Tmin;
            }
        }

        /// <summary>
        /// Upper temperature limit, dispatched like the other three range getters.
        /// </summary>
        public static double GetTmax(ThermocoupleType type)
        {
            switch (type)
            {
                case ThermocoupleType.TypeB:
                    return TC_TypeB.Parameter.Tmax;
                case ThermocoupleType.TypeE:
                    return TC_TypeE.Parameter.Tmax;
                case ThermocoupleType.TypeJ:
                    return TC_TypeJ.Parameter.Tmax;
                case ThermocoupleType.TypeK:
                    return TC_TypeK.Parameter.Tmax;
                case ThermocoupleType.TypeN:
                    return TC_TypeN.Parameter.Tmax;
                case ThermocoupleType.TypeR:
                    return TC_TypeR.Parameter.Tmax;
                case ThermocoupleType.TypeS:
                    return TC_TypeS.Parameter.Tmax;
                case ThermocoupleType.TypeT:
                    return TC_TypeT.Parameter.Tmax;
                case ThermocoupleType.TypeC:
                    return TC_TypeC.Parameter.Tmax;
                case ThermocoupleType.TypeA:
                    return TC_TypeA.Parameter.Tmax;
                default:
                    return TC_TypeK.Parameter.Tmax;
            }
        }

        // 根据给出的区间的上下限，查找其所属区间
        private static UInt32 FindIntervalIndex(double value, ref double[] intervals) 
        {
            // Declared outside the loop so the matching index is still in scope for the return.
            UInt32 i = 0;
            // There is no upper bound on i: the loop ends only when a segment contains value. A
            // value below intervals[0], above the last entry, or NaN drives i past the array end
            // and throws IndexOutOfRangeException. The ref modifier does not change this, since
            // the array is only read.
            for (; ; i++) 
            {
                // Both ends are inclusive, so a value on a shared boundary goes to the lower
                // segment. With intervals {0, 100, 200}, value 100 gives 0 and value 150 gives 1.
                if ((value >= intervals[i]) && (value <= intervals[i + 1])) 
                {
                    break;
                }
            }
            // With n boundaries the result lies in 0..n-2, naming the segment that starts at
            // intervals[i].
            return i;
        }

        #endregion
    }

    /// <summary>
    /// 热电偶温度测量范围。
    /// </summary>
    struct ThermocoupleMeasuringRange
    {
        /// <summary>
        /// 电压的最大值。
        /// </summary>
        public double Vmax { get; set; }

        /// <summary>
        /// 电压的最小值。
        /// </summary>
        public double Vmin { get; set; }

        /// <summary>
        /// 温度的最大值。
        /// </summary>
        public double Tmax { get; set; }

        /// <summary>
        /// 温度的最小值。
        /// </summary>
        public double Tmin { get; set; }
    }

    /// <summary>
    /// Evaluates power series c0 + c1·x + c2·x² + …, with coefficients stored from the constant
    /// term upward.
    /// </summary>
    static class Polynomial
    {
        /// <summary>
        /// 求解多项式
        /// </summary>
        /// <param name="x">自变量</param>
        /// <param name="order">阶数</param>
        /// <param name="coefficients">阶数对应系数</param>
        /// <returns></returns>
        public static double Solve(double x, UInt32 order, double[] coefficients)
        {
            double sum = 0.0;
            // Runs order+1 times, so coefficients needs at least order+1 entries. For order 2, {1,
            // 2, 3} and x = 2, the sum is 1 + 2·2 + 3·4 = 17.
            for (UInt32 i = 0; i <= order; i++)
            {
                // Math.Pow(x, 0) is 1 even for x = 0, so the constant term is always added as
                // stored.
                sum += coefficients[i] * Math.Pow(x, i);
            }

            return sum;
        }

        /// <summary>
        /// 求解多项式
        /// </summary>
        /// <param name="x">自变量</param>
        /// <param name="coefficients">系数</param>
        /// <returns></returns>
        public static double Solve(double x, double[] coefficients)
        {
            double sum = 0.0;
            // The array length sets the number of terms, so a 4-element array gives a cubic and an
            // empty array returns 0.
            for (UInt32 i = 0; i < coefficients.Length; i++)
            {
                // Each power is computed afresh by Math.Pow, so terms do not depend on one
                // another.
                sum += coefficients[i] * Math.Pow(x, i);
            }

            return sum;
        }

        /// <summary>
        /// 求解多项式。
        /// </summary>
        /// <param name="x">自变量</param>
        /// <param name="order">阶数</param>
        /// <param name="coefficients">二维系数数组</param>
        /// <param name="coefficientsIndex">要取到系数数组的第一维角标</param>
        /// <returns></returns>
        public static double Solve(double x, UInt32 order, double[,] coefficients, UInt32 coefficientsIndex)
        {
            // coefficientsIndex selects one row of the table, so a single 2D array can hold
            // several polynomials. A UInt32 index such as FindIntervalIndex returns fits this
            // parameter directly.
            double sum = 0.0;
            for (UInt32 i = 0; i <= order; i++)
            {
                // That row must have at least order+1 columns, or the read throws
                // IndexOutOfRangeException.
                sum += coefficients[coefficientsIndex, i] * Math.Pow(x, i);
            }

            return sum;
        }
    }
}
