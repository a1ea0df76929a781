using System;

namespace ObroTix
{
    public static class JYDriverUtility
    {
        /// <summary>
        /// 计算m, n的最大公约数--递归法
        /// 注意参量不能为负数
        /// </summary>        
        /// <param name="m"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int GCD(int m, int n)
        {
            int temp = 0;
            // Swapping puts the larger value in m. For example, GCD(12, 18) becomes m=18, n=12;
            // then 18%12=6 and 12%6=0, which gives 6.
            if (m < n)
            {
                temp = m;
                m = n;
                n = temp;
            }
            while (n != 0)
            {
                temp = m % n;
                m = n;
                n = temp;
            }
            return Math.Abs(m);
        }
        /// <summary>
        /// 计算m, n的最小公倍数
        /// 注意参量不能为负数
        /// </summary>
        /// <param name="m"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int LCD(int m, int n)
        {
            //最小公倍数 = m * n/最大公约数
            return m / GCD(m, n) * n;
        }
    }
}
