/*
 * Maps a value back to x along a table sampled at evenly spaced x. A binary search finds the
 * segment holding the value, then straight-line interpolation within that segment gives xOffset +
 * index × xIncreament plus the fraction. The int and double overloads share the same logic. Tables
 * must be increasing, and an empty table throws IndexOutOfRangeException at table[0].
 */
namespace SOLLAREX.Utility
{
    static class Interpolation
    {
        /// <summary>
        ///使用二分法在递增序列中查找区间序号
        /// </summary>
        /// <param name="table"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int FindIntervalLocation(int[] table, int y)
        {
            int low = 0;
            int high = table.Length - 1;
            int mid = (low + high) / 2;
            int interval_position = -1;
            // Values at or below the first entry give 0, and values above the last entry give the
            // last index.
            if (y <= table[low])
                interval_position = 0;
            else if (y <= table[high])
            {
                // The loop keeps table[low] < y <= table[high]. With {0,10,20,30} and y = 15 it
                // narrows to low 1, high 2 and returns 1, while y = 20 hits mid 2 exactly and
                // returns 2.
                while (high - low != 1)
                {
                    mid = (low + high) / 2;
                    if (y > table[mid])
                        low = mid;
                    else if (y < table[mid])
                        high = mid;
                    else
                    {
                        low = mid;
                        break;
                    }
                }
                interval_position = low;
            }
            else
                interval_position = high;
            return interval_position;
        }

        /// <summary>
        /// Same search for double tables, with identical results and edge cases.
        /// </summary>
        public static int FindIntervalLocation(double[] table, double y)
        {
            int low = 0;
            int high = table.Length - 1;
            int mid = (low + high) / 2;
            int interval_position = -1;
            if (y <= table[low])
                interval_position = 0;
            else if (y <= table[high])
            {
                while (high - low != 1)
                {
                    mid = (low + high) / 2;
                    if (y > table[mid])
                        low = mid;
                    else if (y < table[mid])
                        high = mid;
                    else
                    {
                        low = mid;
                        break;
                    }
                }
                interval_position = low;
            }
            else
                interval_position = high;
            return interval_position;
        }
        /// <summary>
        ///  一维线性插值
        /// </summary>
        /// <param name="table"></param>
        /// <param name="xIncreament"></param>
        /// <param name="xOffset"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double LinearInterpolation1D(int[] table, double xIncreament, double xOffset, int y)
        {
            int interval_position = FindIntervalLocation(table, y);        //y对应区间序号
            double x1 = xIncreament * interval_position;
            double x2 = 0;
            // The last index only arises for y above the last entry or for a one-entry table; x2
            // stays 0, so such y return the last x.
            if (interval_position == (table.Length - 1))
                x2 = 0;
            else
                x2 = xIncreament / (table[interval_position + 1] - table[interval_position]) * (y - table[interval_position]);
            return x1 + x2 + xOffset;
        }

        /// <summary>
        /// 一维线性插值
        /// </summary>
        /// <param name="table"></param>
        /// <param name="xIncreament"></param>
        /// <param name="xOffset"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double LinearInterpolation1D(double[] table, double xIncreament, double xOffset, double y)
        {
            int interval_position = FindIntervalLocation(table, y);        //y对应区间序号
            double x1 = xIncreament * interval_position;
            double x2 = 0;
            if (interval_position == (table.Length - 1))
                x2 = 0;
            else
                x2 = xIncreament / (table[interval_position + 1] - table[interval_position]) * (y - table[interval_position]);
            return x1 + x2 + xOffset;
        }
    }
}
