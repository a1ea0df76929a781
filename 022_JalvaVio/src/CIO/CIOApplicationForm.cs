/*
 * Plain settings record: a form type, a flag and counter numbers, each freely settable.
 */
using System;

namespace JalvaVio.CIO
{
    /// <summary>
    /// 计数器应用窗体的配置：窗体类型、是否计数输入、可用的计数器编号
    /// </summary>
    public class CIOApplicationForm
    {
        public Type FormType { get; set; }

        public bool IsCI { get; set; }

        public int[] SupportCounter { get; set; }
    }
}
