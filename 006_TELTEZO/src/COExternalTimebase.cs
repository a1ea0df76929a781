/*
 * Holds the input port and frequency of an external CO clock. Frequency starts at 100000000, and
 * COTimebase.ActualFreq returns it when the external source is chosen.
 */
using System;

namespace TELTEZO
{
    /// <summary>
    /// 此类负责外部时基的参数读取
    /// </summary>
    public sealed class COExternalTimebase
    {
        #region 构造函数
        internal COExternalTimebase()
        {
            Frequency = 100000000;
        }
        #endregion


        #region 公开属性
        /// <summary>
        /// 获取或设置 外部时钟使用的切端口
        /// </summary>
        public InputTerminal Terminal { get; set; }

        /// <summary>
        /// 获取或设置使用外部时钟时的时钟频率
        /// </summary>
        public Double Frequency { get; set; }
        #endregion
    }
}
