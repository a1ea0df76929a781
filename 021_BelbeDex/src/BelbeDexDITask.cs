using System;
using System.Collections.Generic;
using System.Linq;

namespace BelbeDex
{
    /// <summary>
    ///  实现BelbeDex数字输入相关操作
    /// </summary>
    public sealed class BelbeDexDITask
    {
        private BelbeDexDevice _devHandle;
        /// <summary>
        /// Shared scratch buffer for every read; eight bytes cover the largest channel set, since
        /// lines are limited to 0 to 7 and repeats are never added.
        /// </summary>
        private byte[] regValue = new byte[8];   // 寄存器值

        /// <summary>
        /// 构建一个Task，通过Task可实现模拟输入、数字输入等功能
        /// </summary>
        /// <param name="slotNum">板卡槽位号，如3、4等</param>
        public BelbeDexDITask(int slotNum)
        {

            // The slot is cast to ushort, so a negative number wraps, for example -1 becomes
            // 65535; a null device from the lookup is reported as OpenDeviceFailed.
            _devHandle = BelbeDexDevice.GetInstance((ushort)slotNum);         
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.OpenDeviceFailed, "Board number Invalid");
            }
            Channels = new List<DIChannel>();
        }

        /// <summary>
        /// 构建一个Task，通过Task可实现模拟输入、数字输入等功能
        /// </summary>
        /// <param name="aliasName">板卡别名</param>
        public BelbeDexDITask(string aliasName)
        {

            _devHandle = BelbeDexDevice.GetInstance(aliasName);
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.OpenDeviceFailed, "Board number Invalid");
            }
            Channels = new List<DIChannel>();
        }

        /// <summary>
        /// DI设备
        /// </summary>
        public BelbeDexDevice Device
        {
            get { return _devHandle; }
        }

        /// <summary>
        /// 数字输入功能通道集合
        /// </summary>
        public List<DIChannel> Channels { get; }

        /// <summary>
        /// 添加数字输入功能通道
        /// </summary>
        /// <param name="lineNum">数字线端口号：取0/1.../7，-1（添加所有）</param>
        /// <exception cref="Exception"></exception>
        public void AddChannel(int lineNum)
        {
            if (lineNum < -1 | lineNum > 7)
            {
                throw new  JYDriverException((int)JYDriverExceptionPublic.InvalidParameter,  "Line Number Invalid");
            }
            if (lineNum == -1)
            {
                Channels.Clear();
                for(int i=0; i<8; i++)
                    Channels.Add(new DIChannel(i));
                return;
            }
            // Adding a line that is already present is silently ignored.
            if (Channels.FindIndex(t => t.LineNum == lineNum) >= 0)
            {
                return;
            }
            Channels.Add(new DIChannel(lineNum));
        }

        /// <summary>
        /// 添加数字输入功能通道
        /// </summary>
        /// <param name="linesNum">数字线端口数组，  端口0 -7</param>
        /// <exception cref="Exception"></exception>
        public void AddChannel (int[] linesNum)
        {
            // Each element is checked as it is reached, so an out-of-range value throws after
            // earlier valid lines were already added; repeated lines are skipped.
            for (int i = 0; i < linesNum.Length; i++)
            {
                if (linesNum[i] < 0 | linesNum[i] > 7 )
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
                }
                if (Channels.FindIndex(t => t.LineNum == linesNum[i]) < 0)
                {
                    Channels.Add(new DIChannel(linesNum[i]));
                }
            }
         
            return;
        }

        /// <summary>
        /// 移除数字输入功能通道
        /// </summary>
        /// <param name="lineNum">通道索引号： 取0/1../7，-1（移除所有）</param>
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
            // Removing a line that is not present does nothing.
            int index = Channels.FindIndex(t => t.LineNum == lineNum);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
            }
        }


        /// <summary>
        /// 启动数字输入
        /// </summary>
        public void Start()
        {
            int error = 0;
          


            // Line configuration has to succeed before the start call; an empty channel list stops
            // here with the code from ConfigChannels.
            error = ConfigChannels();
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            error = BelbeDexImport.JY9702_DI_Start(_devHandle.CardID);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }


        }


        /// <summary>
        /// 中止数字输入
        /// </summary>
        public void Stop()
        {
            int error = 0;

            error = BelbeDexImport.JY9702_DI_Stop(_devHandle.CardID);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }
        }

        /// <summary>
        /// 读取任务当前电平值
        /// </summary>
        /// <param name="lineNum">数字线端口号：取0/1.../7</param>
        /// <exception cref="Exception"></exception>
        /// <exception cref="System.Exception"></exception>
        public void ReadSinglePoint(ref bool readValue, int lineNum)
        {
            int error = 0;
            if (lineNum < 0 | lineNum > 7)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter, "Line Number Invalid");
            }

            // The line number goes straight to the driver without checking Channels, and only the
            // first byte of regValue is read back.
            error=BelbeDexImport.JY9702_DI_ReadSinglePoint(_devHandle.CardID, regValue, lineNum);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            // Only a byte equal to 1 reads as true; any other value gives false.
            readValue = (regValue[0] == 1) ? true : false;

        }

        /// <summary>
        /// 读取任务当前电平数组值
        /// <param name="buf">电平值数组</param>
        /// </summary>
        public void ReadSinglePoint(ref bool[] buf)
        {
            int error = 0;

            // A longer buffer is allowed, and slots past Channels.Count are left untouched; a null
            // buf throws NullReferenceException here.
            if (buf.Length < Channels.Count)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidUserDataBuffer, "Array size does not match the number of enabled channels");
            }


            // -1 asks the driver for all lines in one call.
            error = BelbeDexImport.JY9702_DI_ReadSinglePoint(_devHandle.CardID, regValue, -1);
            if (error != 0)
            {
                throw new JYDriverException(error, SolbeNor.GetErrorCodeMessage(error));
            }

            // Slot i of buf is copied from regValue[i] for i below Channels.Count only.
            for (int i = 0; i < Channels.Count; i++)
            { 
                buf[i] = (regValue[i] == 1)? true:false;
            }

        }

        private int ConfigChannels()
        {
            int status = 0;

            var totalNumberOfChannelsForAllTasksOnTheCard = Channels.Count;

            // With no channels, nothing is sent and SolbeNor.Error_AO_ChannelCountInvalid is
            // returned for Start to throw.
            if (totalNumberOfChannelsForAllTasksOnTheCard <= 0)
            {
                return SolbeNor.Error_AO_ChannelCountInvalid;
            }

         
                for (int i = 0; i < Channels.Count; i++)
                {
                    // Each pass sends the full line list, built as bytes in Channels order with
                    // its length, and ORs the returned code into status; three channels give three
                    // identical AddLines calls.
                    status |= BelbeDexImport.JY9702_DI_AddLines(_devHandle.CardID, Channels.Select(x => (byte)x.LineNum).ToArray(), Channels.Count);
                }

            return status;
        }
    }

    /// <summary>
    /// 数字输入功能通道
    /// </summary>
    public sealed class DIChannel
    {



        /// <summary>
        /// 数字线端口号， 取0/1.../7
        /// </summary>
        public int LineNum { set; get; }


        internal DIChannel(int  lineNum)
        {
            LineNum = lineNum;
        }
    }
}
