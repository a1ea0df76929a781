/*
 * Wraps a digital-input task on one JY5320 board: the task keeps a list of DIChannel port numbers,
 * hands them to the driver at Start, and then reads port levels as booleans. Calls must follow the
 * order add channels, Start, read, Stop; reads and Stop throw CannotCall while the private started
 * flag is false. Each port is read as two bytes that become two booleans, either for one chosen
 * port or for every listed channel at once. Start and Stop also register and unregister the task's
 * hash code with the shared device object, and driver failures are raised as a JYDriverException
 * carrying the driver's error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TELTEZO
{
    /// <summary>
    /// 数字输入任务
    /// </summary>
    public sealed   class JY5320DITask
    { 
        /// <summary>
        /// Board object obtained from the device registry; every driver call passes its Handle.
        /// </summary>
        private JY5320Device _devHandle;
        /// <summary>
        /// Set only after both configuration and the driver start succeed; Stop clears it before
        /// calling the driver.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// Receives the two bytes of one port from a single-port read.
        /// </summary>
        private Byte[] _singlePortValues = new Byte[2]; 
        /// <summary>
        /// Receives an every-port read, two bytes a port indexed by port number, so it has room for
        /// eight ports.
        /// </summary>
        private Byte[] _allPortValues = new Byte[16]; 

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="slotNum">模块插槽号</param>
        public JY5320DITask(int slotNum)
        {
            // The cast to ushort wraps negative slot numbers, so -1 is looked up as 65535 rather
            // than rejected here.
            _devHandle = JY5320Device.GetInstance((ushort)slotNum);

            // A null lookup means no board answers to this slot or alias, and the task cannot be
            // built without one.
            if (_devHandle== null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            // The list starts empty, so Start fails until at least one port is added.
            Channels = new List<DIChannel>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aliasName">模块别名</param>
        public JY5320DITask(string aliasName)
        {
            _devHandle = JY5320Device.GetInstance(aliasName);

            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            Channels = new List<DIChannel>();
        }

        /// <summary>
        /// 获取设备信息，对象
        /// </summary>
        public JY5320Device Device
        {
            get { return _devHandle; }
        }
        /// <summary>
        /// 数字输入通道列表
        /// </summary>
        public List<DIChannel> Channels { get;private set; }
        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="portNum">通道号</param>
        public void AddChannel(int portNum)
        {
            int err = SolbeNorCode.NoError;
            // -1 is accepted as "all ports"; any other value must lie in 0..DIOPortCount-1.
            if (portNum < -1 || portNum >= _devHandle.DIOPortCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "portNum Invalid");
            }

            if (portNum == -1)
            {
                // Clearing first means -1 replaces any earlier selection with every port in
                // ascending order, e.g. 0, 1, 2 on a three-port board.
                Channels.Clear();
                for (int i = 0; i < _devHandle.DIOPortCount; i++)
                {
                    Channels.Add(new DIChannel(i));
                }
            }
            else
            {
                // A port already listed is skipped, so each port appears once and keeps its first
                // position.
                if (Channels.FindIndex(t => t.PortNum == portNum) >= 0)
                {
                    //通道已添加
                    return;
                }
                Channels.Add(new DIChannel(portNum));
            }
        }
        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="portsNum">通道号</param>
        public void AddChannel(int[] portsNum)
        {
            int err = SolbeNorCode.NoError;

            // Ports are validated one at a time, so if a later entry is out of range the earlier
            // valid ones stay added when the exception is thrown; -1 is not accepted in this form.
            for (int i = 0; i < portsNum.Length; i++)
            {
                if (portsNum[i] < 0 || portsNum[i] >= _devHandle.DIOPortCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "portNum Invalid");
                }

                if (Channels.FindIndex(t => t.PortNum == portsNum[i]) < 0)
                {
                    Channels.Add(new DIChannel(portsNum[i]));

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
            // -1 empties the list; a valid port that is not in the list is left alone without an
            // error.
            if (portNum < -1 || portNum > _devHandle.DIOPortCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "portNum Invalid");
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
            err = JY5320Import.TELTEZO_DI_Start(_devHandle.Handle);
            if (err != SolbeNorCode.NoError)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }

            // Registration happens only after the hardware start succeeded, so a failed Start
            // leaves the device's running set unchanged.
            Device.AddRuningTask(GetHashCode());
            _isStart = true;
        }
        /// <summary>
        /// 停止采集任务
        /// </summary>
        public void Stop()
        {
            int err = 0;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "task not start");
            }
            // The flag and registration are cleared before the driver stop, so they stay cleared
            // even if that call then throws.
            _isStart = false;
            Device.RemoveRuningTask(GetHashCode());

            err = JY5320Import.TELTEZO_DI_Stop(_devHandle.Handle);
            if (err != SolbeNorCode.NoError)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err));
            }
        }        /// <summary>
        /// 采集单点数据
        /// </summary>
        /// <param name="readValues">采样数据缓冲区，缓冲区元素个数大于等于2</param>
        /// <param name="port">端口号，取值范围[0~1]</param>
        /// <returns>数据为true时为高电平，为false时为低电平</returns>
        public void ReadSinglePoint(ref bool[] readValues,int port)
        {
            // Reads one listed port after Start: the buffer needs at least two slots, only
            // readValues[0] and [1] are written, and a byte of exactly 1 becomes true while any
            // other value becomes false.
            int err = SolbeNorCode.NoError;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "task not start");
            }

            if (readValues.Length < 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            //判断数据采集点是否存在
            if (Channels.FindIndex(t=>t.PortNum==port)<0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "InvalidPort!");
            }

            err = JY5320Import.TELTEZO_DI_ReadSinglePoint(_devHandle.Handle, _singlePortValues, port);
            // Only a negative status counts as failure here, whereas Start rejects anything other
            // than NoError.
            if (err < 0)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err)); ;
            }
            for (int i = 0; i < _singlePortValues.Length; i++)
            {
                readValues[i] = (_singlePortValues[i] == 1) ? true : false;
            }
        }

        /// <summary>
        /// Reads every port in one driver call and returns two booleans per listed channel; the
        /// buffer must hold at least Channels.Count*2 entries, and an empty channel list passes the
        /// check and writes nothing.
        /// </summary>
        public void ReadSinglePoint(ref bool[] readValues)
        {
            int err = SolbeNorCode.NoError;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "task not start");
            }

            if (readValues.Length < (Channels.Count*2))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Array size does not match the number of enabled channels");
            }

            // -1 asks the driver for every port in one call, two bytes a port by port number.
            err = JY5320Import.TELTEZO_DI_ReadSinglePoint(_devHandle.Handle, _allPortValues,-1 );
            if (err < 0)
            {
                throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err)); ;
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // Entries are laid out by position in Channels, not by port number. The i-th
                    // channel fills readValues[2i] and readValues[2i+1], so channel 1 fills
                    // indexes 2 and 3, from its own port's two bytes.
                    readValues[i *2+ j] = (_allPortValues[Channels[i].PortNum * 2 + j] == 1) ? true : false;
                }
            }
        }

        /// <summary>
        /// Sends the port numbers of all listed channels to the driver as one array with its count,
        /// OR-ing the returned statuses together; with no channels it returns -1 without calling
        /// the driver.
        /// </summary>
        private int ConfigChannels()
        {
            int err = 0;
             
            if (Channels.Count <= 0)
            {
                return -1;
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                err |= JY5320Import.TELTEZO_DI_AddLines(_devHandle.Handle, Channels.Select(x => x.PortNum).ToArray<int>(), (uint)Channels.Count);
            }           
            return err;
             
        }
         
    }

    /// <summary>
    /// 数字输入通道属性
    /// </summary>
    public sealed class DIChannel
    {
        /// <summary>
        /// 通道号
        /// </summary>
        public int PortNum { get;  set; }


        /// <summary>
        /// Channels are created by the task's AddChannel methods after their range checks.
        /// </summary>
        internal DIChannel(int portNum)
        {
            PortNum = portNum;
        }



    }

}
