using System;
using System.Collections.Generic;
using System.Linq;

namespace BelbeDex
{
    /// <summary>
    ///  实现BelbeDex数字输出相关操作
    /// </summary>
    public sealed class BelbeDexDOTask
    {
        private BelbeDexDevice _devHandle;
        /// <summary>
        /// Set only after all three steps of Start succeed and cleared at the beginning of Stop; it
        /// decides whether writes reach the hardware.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// One byte per channel, indexed by the channel's position in Channels rather than its line
        /// number; eight slots match the most channels the list can hold.
        /// </summary>
        private byte[] _writeSingleValues = new byte[8];
        /// <summary>
        /// One-byte buffer used for single-line writes that go to the driver.
        /// </summary>
        private byte[] _writeSingleValue = new byte[1];

        /// <summary>
        /// 构建一个Task，通过Task可实现模拟输出、数字输出等功能
        /// </summary>
        /// <param name="slotNum">板卡槽位号，如3、4等</param>
        public BelbeDexDOTask(int slotNum)
        {
            // Negative slots wrap through the ushort cast; an unknown device is reported here as
            // InvalidParameter, not OpenDeviceFailed as in the input task.
            _devHandle = BelbeDexDevice.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Board number Invalid");
            }
            Channels = new List<DOChannel>();
        }

        /// <summary>
        /// 构建一个Task，通过Task可实现模拟输出、数字输出等功能
        /// </summary>
        /// <param name="aliasName">板卡别名</param>
        public BelbeDexDOTask(string aliasName)
        {

            _devHandle = BelbeDexDevice.GetInstance(aliasName);
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Board number Invalid");
            }
            Channels = new List<DOChannel>();
        }

        /// <summary>
        /// DO设备
        /// </summary>
        public BelbeDexDevice Device
        {
            get { return _devHandle; }
        }

        /// <summary>
        /// 数字输出功能通道集合
        /// </summary>
        public List<DOChannel> Channels { get; }

        /// <summary>
        /// 添加数字输出功能通道
        /// </summary>
        /// <param name="lineNum">数字线端口号,取0/1.../7，-1（添加所有）</param>
        /// <exception cref="Exception"></exception>
        public void AddChannel(int lineNum)
        {
            if (lineNum < -1 | lineNum > 7)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
            }

            if (lineNum == -1)
            {
                Channels.Clear();
                for (int i = 0; i <= 7; i++)
                {
                    Channels.Add(new DOChannel(i));
                }
                return;
            }
            if (Channels.FindIndex(t => t.LineNum == lineNum) >= 0)
            {
                return;
            }
            Channels.Add(new DOChannel(lineNum));
        }

        /// <summary>
        /// 添加数字输出功能通道
        /// </summary>
        /// <param name="linesNum">数字线端口数组，  端口0 -7</param>
        /// <exception cref="Exception"></exception>
        public void AddChannel(int[] linesNum)
        {
            for (int i = 0; i < linesNum.Length; i++)
            {
                if (linesNum[i] < 0 | linesNum[i] > 7)
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
                }

                if (Channels.FindIndex(t => t.LineNum == linesNum[i]) < 0)
                {
                    Channels.Add(new DOChannel(linesNum[i]));
                }
            }

            return;
        }

        /// <summary>
        /// 移除数字输出功能通道
        /// </summary>
        /// <param name="lineNum">索引号： 取0/1/.../7/-1（移除所有）</param>
        /// <exception cref="Exception"></exception>
        public void RemoveChannel(int lineNum)
        {
            if (lineNum < -1 | lineNum > 7)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
            }
            if (lineNum == -1)
            {
                Channels.Clear();
                return;
            }
            // Positions after the removed one shift down by one, so the staged levels are shifted
            // the same way to stay aligned with Channels.
            int index = Channels.FindIndex(t => t.LineNum == lineNum);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
                Array.Copy(_writeSingleValues, index + 1, _writeSingleValues, index, _writeSingleValues.Length - index - 1);
                _writeSingleValues[_writeSingleValues.Length - 1] = 0;
            }
        }

        /// <summary>
        /// 启动数字输出
        /// </summary>
        public void Start()
        {
            int error = 0;

            // 配置数字线
            error = ConfigChannels();
            // An empty channel list fails here, before anything is written.
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            //同步下发潜在数据
            error = BelbeDexImport.JY9702_DO_WriteSinglePoint(_devHandle.CardID, _writeSingleValues,-1);
            // If this write fails, output is never started and _isStart stays false.
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }


            // 启动
            error = BelbeDexImport.JY9702_DO_Start(_devHandle.CardID);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            _isStart = true; // 启动标志
        }


        /// <summary>
        /// 中止数字输出
        /// </summary>
        public void Stop()
        {
            int error = 0;
            // The flag is cleared before the driver call, so even if Stop throws, later writes are
            // only staged.
            _isStart = false;
            error = BelbeDexImport.JY9702_DO_Stop(_devHandle.CardID);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }
        }

        /// <summary>
        /// 写任务当前电平值
        /// </summary>
        /// <param name="writeValue">电平值</param>
        /// <param name="lineNum">线路索引号： 取0/1../7</param>
        /// <exception cref="Exception"></exception>
        /// <exception cref="System.Exception"></exception>
        public void WriteSinglePoint( bool writeValue, int lineNum)
        {
            int error = 0;

            // The line has to be in Channels already, and its position there picks the staging
            // slot.
            int index = Channels.FindIndex(t => t.LineNum == lineNum);
            if (index >= 0)
            {
                _writeSingleValues[index] = writeValue ? (byte)1 : (byte)0; // 暂存数组寄存器值
                _writeSingleValue[0] = writeValue ? (byte)1 : (byte)0;      // 暂存数组寄存器值
                // 如果已启动则写到硬件
                if (_isStart)
                {
                    error = BelbeDexImport.JY9702_DO_WriteSinglePoint(_devHandle.CardID, _writeSingleValue, lineNum);
                    if (error != 0)
                    {
                        throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                    }
                }
               
            }
            else
            {
                // Any line that was not added, whether in range or not, is rejected as
                // InvalidParameter and nothing is staged.
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
            }
        }

        /// <summary>
        /// 写任务当前各线路电平值
        /// </summary>
        /// <param name="writeValues">电平值</param>
        /// <exception cref="Exception"></exception>
        /// <exception cref="System.Exception"></exception>
        public void WriteSinglePoint(bool[] writeValues)
        {
            int error = 0;

            // Elements beyond Channels.Count are ignored; a null array throws
            // NullReferenceException here.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidUserDataBuffer, "Array size does not match the number of enabled channels");

            }

            for (int i = 0; i < Channels.Count; i++)
            {
                _writeSingleValues[i] = writeValues[i] ? (byte)1 : (byte)0; // 暂存数组寄存器值
            }
            // 如果已启动则写到硬件
            if (_isStart)
            {
                // -1 writes the whole staging buffer, the same call that Start makes.
                error = BelbeDexImport.JY9702_DO_WriteSinglePoint(_devHandle.CardID, _writeSingleValues, -1);
                if (error != 0)
                {
                    throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
                }
            }

        }


        private int ConfigChannels()
        {
            int status = 0;
            var totalNumberOfChannelsForAllTasksOnTheCard = Channels.Count;
            // Returned rather than thrown, so Start raises it together with the driver's message
            // for the code.
            if (totalNumberOfChannelsForAllTasksOnTheCard <= 0)
            {
                return SolbeNor.Error_AO_ChannelCountInvalid;
            }
            // Line numbers go to the driver as bytes in Channels order, the same order that the
            // staging slots follow.
            status |= BelbeDexImport.JY9702_DO_AddLines(_devHandle.CardID, Channels.Select(x => (byte)x.LineNum).ToArray(), Channels.Count);
            return status;
        }
    }

    /// <summary>
    /// 数字输出功能通道
    /// </summary>
    public sealed class DOChannel
    {

        /// <summary>
        /// 数字线端口号， 0-7
        /// </summary>
        public int LineNum { set; get; }

        internal DOChannel(int lineNum)
        {
            LineNum = lineNum;
        }
    }
}
