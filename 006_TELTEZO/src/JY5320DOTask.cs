/*
 * Wraps a digital-output task on one JY5320 board: a DOChannel list names the ports, and a 16-byte
 * image holds two output bytes per listed channel, laid out by the channel's position in that
 * list. Writes always update that image; while the task is running they are also sent to the
 * driver at once, otherwise they wait until Start, which configures the ports, pushes the whole
 * image with port -1 and then starts output. RemoveChannel shifts the image so later channels keep
 * their values at their new positions. Start and Stop register and unregister the task's hash code
 * with the shared device object.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TELTEZO
{
    public sealed   class JY5320DOTask
    {
        /// <summary>
        /// Board object from the device registry; its Handle goes to every driver call.
        /// </summary>
        private JY5320Device _devHandle;
        /// <summary>
        /// True only after a successful Start; it decides whether writes reach the hardware now or
        /// are only cached.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// Two bytes for one port, sent on a single-port write while running.
        /// </summary>
        private Byte[] _writeSinglePoint = new Byte[2]; 
        /// <summary>
        /// Output image, two bytes per listed channel by list position, kept across Stop and sent
        /// whole by Start; 16 bytes give room for eight channels.
        /// </summary>
        private Byte[] _writeAllPoint = new Byte[16]; 

        public JY5320DOTask(int slotNum)
        {
            // Negative slot numbers wrap when cast to ushort, e.g. -1 becomes 65535, before the
            // lookup.
            _devHandle = JY5320Device.GetInstance((ushort)slotNum);

            if (_devHandle== null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            Channels = new List<DOChannel>();
        }

        public JY5320DOTask(string aliasName)
        {
            _devHandle = JY5320Device.GetInstance(aliasName);

            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            Channels = new List<DOChannel>();
        }

        /// <summary>
        /// 获取设备信息，对象
        /// </summary>
        public JY5320Device Device
        {
            get { return _devHandle; }
        }
        /// <summary>
        /// 数字输出通道列表
        /// </summary>
        public List<DOChannel> Channels { get; private set; }
        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="portNum">通道号</param>
        public void AddChannel(int portNum)
        {
            int err = SolbeNorCode.NoError;
            // -1 selects every port; other values must lie in 0..DIOPortCount-1, else ErrorParam
            // is thrown with no message.
            if (portNum < -1 || portNum >= _devHandle.DIOPortCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            if (portNum == -1)
            {
                // -1 replaces the list with ports 0 up to DIOPortCount-1 in order; the output
                // image is not reset.
                Channels.Clear();
                for (int i = 0; i < _devHandle.DIOPortCount; i++)
                {
                    Channels.Add(new DOChannel(i));
                }
            }
            else
            {
                // Duplicates are ignored so each port keeps one position and one pair of bytes in
                // the image.
                if (Channels.FindIndex(t => t.PortNum == portNum) >= 0)
                {
                    //通道已添加
                    return;
                }
                Channels.Add(new DOChannel(portNum));
            }
        }
        /// <summary>
        /// 添加多个通道
        /// </summary>
        /// <param name="portsNum">通道号数据</param>
        public void AddChannel(int[] portsNum)
        {
            int err = SolbeNorCode.NoError;

            for (int i = 0; i < portsNum.Length; i++)
            {
                // Entries are checked in order, so ports before an invalid one remain added when
                // it throws.
                if (portsNum[i] < 0 || portsNum[i] >= _devHandle.DIOPortCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                if (Channels.FindIndex(t => t.PortNum == portsNum[i]) < 0)
                {
                    Channels.Add(new DOChannel(portsNum[i]));

                }
            }
        }
        /// <summary>
        /// 移除通道
        /// </summary>
        /// <param name="portNum"></param>
        public void RemoveChannel(int portNum)
        {
            int err = SolbeNorCode.NoError;
            // -1 clears the list; a port that is not listed is ignored.
            if (portNum < -1 || portNum > _devHandle.DIOPortCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            if (portNum == -1)
            {
                Channels.Clear();
            }
            else
            {
                int i = Channels.FindIndex(t => t.PortNum == portNum);
                if (i >= 0)
                {
                    Channels.RemoveAt(i);
                    // Moves every later pair of bytes down two places so the image still lines up
                    // with list positions, zeroing the last two bytes. Example: with channels [0,
                    // 3, 5], removing 3 (index 1) copies bytes 4-5 to 2-3 and so on, and bytes
                    // 14-15 become 0.
                    for (int k = i * 2; k < _writeAllPoint.Length; k++)
                    {
                        _writeAllPoint[k] = k + 2 < _writeAllPoint.Length ? _writeAllPoint[k + 2] : (byte)0;
                    }
                }
            }
        }
        /// <summary>
        /// 启动采集任务
        /// </summary>
        public void Start()
        {
            int err = 0;
            //配置采集通道
            err = ConfigChannels();
            if (err != SolbeNorCode.NoError)
            {
                //配置采集通道失败
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err)); ;
            }
            // The cached image is written with port -1 before the driver start, so values set
            // while stopped are applied when output begins.
            err = JY5320Import.TELTEZO_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
            if (err != SolbeNorCode.NoError)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }

            err = JY5320Import.TELTEZO_DO_Start(_devHandle.Handle);
            if (err != SolbeNorCode.NoError)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }
            // Registration follows a successful driver start only.
            Device.AddRuningTask(GetHashCode());
            _isStart = true;
        }
        /// <summary>
        /// 停止采集任务
        /// </summary>
        public void Stop()
        {
            int err = 0;
            // Stop does not check the started flag; it clears it and unregisters before the driver
            // stop, so both stay cleared if that call throws.
            _isStart = false;
            Device.RemoveRuningTask(GetHashCode());
            err = JY5320Import.TELTEZO_DO_Stop(_devHandle.Handle);
            if (err != SolbeNorCode.NoError)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }
        }
        /// <summary>
        /// 输出单点数据
        /// </summary>
        /// <param name="writeValues">输出数据缓冲区，缓冲区元素个数大于等于2</param>
        /// <param name="port">端口号，取值范围[0~1]</param>
        public void WriteSinglePoint(bool[] writeValues,int port)
        {
            // Needs at least two values for a port already listed; only writeValues[0] and [1] are
            // used, true becoming 1 and false 0.
            int err = SolbeNorCode.NoError;
            if (writeValues.Length <2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            //判断数据采集点是否存在
            int index = Channels.FindIndex(t => t.PortNum == port);
            if (index< 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PortIsNotAdd");
            }
            //将数据保存到通道全扫描数组中，
            //防止空间分配时挖空，数据排列顺序错乱
            for (int i = 0; i < 2;  i++)
            {
                // The image slot comes from the channel's list position, not the port number: port
                // 5 listed second uses bytes 2 and 3.
                _writeAllPoint[index * 2 + i] = writeValues[i] ? (byte)1 : (byte)0;
                _writeSinglePoint [i]= writeValues[i] ? (byte)1 : (byte)0;
            }
            // While stopped the values are only kept in the image for Start to send.
            if (_isStart)
            {
                err = JY5320Import.TELTEZO_DO_WriteSinglePoint(_devHandle.Handle, _writeSinglePoint, port);
                if (err != 0)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                }
            }
        }

        public void WriteSinglePoint(bool[] writeValues)
        {
            int err = SolbeNorCode.NoError;
            // Needs two values per listed channel, in list order; entries beyond Channels.Count*2
            // are ignored.
            if (writeValues.Length < (Channels.Count * 2))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Array size does not match the number of enabled channels");
            }

            //将数据保存到通道全扫描数组中，
            //防止空间分配时挖空，数据排列顺序错乱
            for (int i = 0; i < Channels.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    _writeAllPoint[i * 2 + j] = writeValues[i * 2 + j] ? (byte)1 : (byte)0;
                }
            }
            // While running the whole 16-byte image is sent with port -1, including bytes beyond
            // the listed channels.
            if (_isStart)
            {
                err = JY5320Import.TELTEZO_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
                if (err != 0)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
                }
            }
        }


        /// <summary>
        /// Passes all listed port numbers to the driver in one call; returns -1 with no call when
        /// the list is empty, which Start turns into an exception.
        /// </summary>
        private int ConfigChannels()
        {
            int err = 0;
             
            if (Channels.Count <= 0)
            {
                return -1;
            }
            else
            {
                err |= JY5320Import.TELTEZO_DO_AddLines(_devHandle.Handle, Channels.Select(x => x.PortNum).ToArray<int>(), (uint)Channels.Count);
            } 

            
            return err;
             
        }
         
    }

    /// <summary>
    /// 数字输出通道属性
    /// </summary>
    public sealed class DOChannel
    {
        /// <summary>
        /// 通道号
        /// </summary>
        public int PortNum { get;  set; }


        /// <summary>
        /// Channels are made only by this task's AddChannel methods, after their range checks.
        /// </summary>
        internal DOChannel(int portNum)
        {
            PortNum = portNum;
        }

    }

}
