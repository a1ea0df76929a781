/*
 * Holds data-recording settings with defaults filled in on creation: a .bin file in the working
 * directory named after the local time, binary format, finite mode and length 1. FileFormat has no
 * setter, so it stays Bin.
 */
using System;
using JYLog;
namespace ZALLENOR
{
    /// <summary>
    /// 数据记录的参数
    /// </summary>
    public sealed class AIRecord
    {
        /// <summary>
        /// 创建的文件所在路径（包括文件名）
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 文件格式
        /// </summary>
        public FileFormat FileFormat { get; }

        /// <summary>
        /// 数据记录模式
        /// </summary>
        public RecordMode Mode { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public double Length { get; set; }

        internal AIRecord()
        {
            // The timestamp has one-second resolution, so two records created within the same
            // second get the same default path.
            FilePath = System.Environment.CurrentDirectory +"\\" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin";
            FileFormat = FileFormat.Bin;
            Mode = RecordMode.Finite;
            Length = 1;
        }
    }
}
