/*
 * Wraps a digital-input acquisition task on a board that JY5310Device looks up by slot number or
 * alias. Callers build the port list with AddChannel and RemoveChannel and set the rate, sample
 * count, trigger, clock and mode. Start then pushes these settings to the driver through
 * JY5310Import in a fixed order, arms signal export, starts the hardware and marks the task as
 * running. While the task is started, the single-point reads, the buffered ReadData overloads, the
 * buffer-status properties and the software trigger reach the hardware; the reads throw CannotCall
 * otherwise. Stop clears the running state and halts acquisition, and every nonzero driver status
 * becomes a JYDriverException with a message from SolbeNor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRITATIX
{
    /// <summary>
    /// _isStart is the one flag that gates hardware access after construction: Start sets it only
    /// after every configuration step and the driver start succeed, and Stop clears it first. The
    /// status fields below are refilled together by a single buffer-status call, and _orignalData
    /// is a scratch buffer shared by the byte-based ReadData overloads.
    /// </summary>
    public sealed class JY5310DITask
    {
        /// <summary>
        /// DI 设备句柄
        /// </summary>
        private JY5310Device _devHandle;

        /// <summary>
        /// 是否已经启动任务
        /// </summary>
        private bool _isStart;

        /// <summary>
        /// 实际采样率
        /// </summary>
        private double _actualSampleRate;

        /// <summary>
        /// SDK 调用结果
        /// </summary>
        private int _result;
     

        /// <summary>
        /// 可用样本数
        /// </summary>
        private ulong _availableSamples;

        /// <summary>
        /// 实际已经传输的样本数
        /// </summary>
        private ulong _transferedSamples;

        /// <summary>
        ///是否缓存溢出
        /// </summary>
        private bool _overrun;

        /// <summary>
        /// 原始数据
        /// </summary>
        private ushort[] _orignalData;

        /// <summary>
        /// 采样率
        /// </summary>
        private double _adjustedSampleRate;

        /// <summary>
        /// 读取单个端口的值
        /// </summary>
        private byte[] _singlePortValues = new byte[2];

        /// <summary>
        /// 读取全部端口的值
        /// </summary>
        private byte[] _allPortValues = new byte[16];

        /// <summary>
        /// DI采集任务
        /// </summary>
        /// <param name="slotNum">插槽号</param>
        public JY5310DITask(int slotNum)
        {
            // The int slot number is cast to ushort, which keeps only its low 16 bits in the
            // default unchecked context, so 65537 would look up slot 1.
            _devHandle = JY5310Device.GetInstance((ushort)slotNum);
            // A null lookup means no device is available for that slot, so construction fails
            // before any defaults are set.
            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            //通道
            Channels = new List<DIChannel>();
            // Defaults are a 10000 Hz requested rate, 1000 samples per port, an immediate start
            // trigger, a default sample clock and single mode; none of them reach the hardware
            // until Start.
            _adjustedSampleRate = 10000;
            //采样点数目
            SamplesToAcquire = 1000;
            //触发器
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0u, DITriggerMode.Start);
            //采样时钟
            SampleClock = new DISampleClock();
            //信号输出
            SignalExport = new DISignalExport(_devHandle);
            //模式
            Mode = DIMode.Single;
        }

        /// <summary>
        /// DI采集任务
        /// </summary>
        /// <param name="aliasName">板卡别名</param>
        public JY5310DITask(string aliasName)
        {
            // Same defaults and the same null check as the slot-number constructor; only the
            // lookup key differs.
            _devHandle = JY5310Device.GetInstance(aliasName);
            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }
            //通道
            Channels = new List<DIChannel>();
            _adjustedSampleRate = 10000;
            //采样点数目
            SamplesToAcquire = 1000;
            //触发器
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0u, DITriggerMode.Start);
            //采样时钟
            SampleClock = new DISampleClock();
            //信号输出
            SignalExport = new DISignalExport(_devHandle);
            //模式
            Mode = DIMode.Single;
        }

        /// <summary>
        /// 设备句柄
        /// </summary>
        public JY5310Device Device { get { return _devHandle; } }

        /// <summary>
        /// 通道
        /// </summary>
        public List<DIChannel> Channels { get; }

        /// <summary>
        /// 采样率
        /// </summary>
        public double SampleRate
        {
            get {
                // The getter returns the rate an integer clock divider can reach, not the
                // requested value. For example, a board clock of 100,000,000 and a request of
                // 30,000 give divFactor = floor(3333.33) = 3333 and a reported rate of about
                // 30,003.0.
                uint divFactor = (uint)Math.Floor(_devHandle.BoardClockRate / _adjustedSampleRate);
                return _devHandle.BoardClockRate / divFactor;
            }
            set
            {
                // Only the requested value is stored here; ConfigSampleRate sends it to the driver
                // during Start, so setting it on a running task has no effect until the next
                // Start.
                _adjustedSampleRate = value;
                if (_adjustedSampleRate <=0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter,
                        "SampleRate cannot less than or equal to 0");
                }
            }
        }

        /// <summary>
        /// 每个数字端口下的采样点数量
        /// </summary>
        public int SamplesToAcquire { get; set; }

        /// <summary>
        /// 触发器
        /// </summary>
        public DITrigger Trigger { get; set; }

        /// <summary>
        /// 采样时钟
        /// </summary>
        public DISampleClock SampleClock { get; set; }

        /// <summary>
        /// 用于采集数字输入数据的硬件缓冲区长度（单位：采样点）
        /// </summary>
        public int BufLenInSamples { get { return 16777216; } }

        /// <summary>
        /// 获取或设置采集模式
        /// </summary>
        public DIMode Mode { get; set; }

        /// <summary>
        /// 可用采样点数
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                // A task that has not been started reports 0 without calling the driver.
                if (!_isStart)
                {
                    return 0;
                }
                // One driver call refreshes the available count, the transferred count and the
                // overrun flag together.
                _result = JY5310Import.
                    PRITATIX_DI_CheckBufferStatus(_devHandle.Handle, out _availableSamples,
                   out _transferedSamples, out _overrun);
                if (_result != 0)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }

				// An overrun throws even when samples are available, so callers must treat the
				// buffer contents as lost rather than read what remains.
				if(_overrun){
					throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferDataOverflow");
                }

                return _availableSamples;
            }
        }
        

        /// <summary>
        /// 实际已经传输的数据量
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                if (_isStart)
                {
                     // Same status call as AvailableSamples; it refreshes all three status fields
                     // but returns only the transferred count.
                     _result = JY5310Import.
                         PRITATIX_DI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                     return _transferedSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// 信号输出
        /// </summary>
        public DISignalExport SignalExport { get; set; }

        /// <summary>
        /// 添加数字输入通道
        /// </summary>
        /// <param name="portNum">输入端口号,如果为-1,则添加全部通道</param>
        public void AddChannel(int portNum)
        {
            // Accepted values run from -1 to 8; -1 is the request for every port.
            if (portNum < -1 || portNum > 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            // -1 replaces the whole list with ports 0 to 7 in ascending order, discarding any
            // earlier order.
            if (portNum == -1)
            {
                Channels.Clear();
                for (int i = 0; i < 8; i++)
                {
                    Channels.Add(new DIChannel(i));
                }
            }
            else
            {
                // Adding a port that is already present is a silent no-op. List order matters
                // because it sets the order of values in every read.
                if (Channels.FindIndex(t => t.PortNum == portNum) >= 0)
                {
                    return;
                }

                Channels.Add(new DIChannel(portNum));
            }
        }

        /// <summary>
        /// 添加数字输入通道
        /// </summary>
        /// <param name="portsNum">输入端口号数组</param>
        public void AddChannel(int[] portsNum)
        {
            // Entries are checked and added one at a time, so for [1, 9] port 1 is added and then
            // the exception is thrown, leaving port 1 in the list.
            for (int i = 0; i < portsNum.Length; i++)
            {
                if (portsNum[i] < 0 || portsNum[i] > 8)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                // Duplicates, whether already in the list or repeated within the array, are
                // skipped.
                if (Channels.FindIndex(t => t.PortNum == portsNum[i]) < 0)
                {
                    Channels.Add(new DIChannel(portsNum[i]));
                }

            }
        }

        /// <summary>
        /// 移除数字输入通道
        /// </summary>
        /// <param name="portNum">输入端口号，如果为-1则移除全部通道</param>
        public void RemoveChannel(int portNum)
        {
            if (portNum < -1 || portNum > 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            // -1 empties the list; removing a port that is not present does nothing and does not
            // throw.
            if (portNum == -1)
            {
                Channels.Clear();
            }
            else
            {
                int index = Channels.FindIndex(t => t.PortNum == portNum);

                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// 软触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;   

            // On a task that has not been started this returns without calling the driver and
            // without throwing.
            if (_isStart)
            {
                // Trigger.Mode is passed so the driver knows whether the software trigger acts as
                // the start or the reference trigger.
                result =  JY5310Import.PRITATIX_DI_SendSoftTrigger(_devHandle.Handle,(int) Trigger.Mode);
				if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }


        /// <summary>
        /// 启动任务
        /// </summary>
        public void Start()
        {
            // Configuration runs as channels, mode, sample rate and clock, sample count, trigger,
            // then signal-export arm and driver start. The first failing step throws, and _isStart
            // stays false.
            int result = 0;

            //配置通道
            result = ConfigChannels();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //配置采集模式
            result = ConfigMode();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //配置采样率
            result = ConfigSampleRate();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //配置采样点数目
            result = ConfigSampleToAcquire();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //配置触发器
            result = ConfigTigger();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //信号输出
            SignalExport.Arm();

            // The hardware start comes only after signal export is armed, so exported signals are
            // ready when acquisition begins.
            result = JY5310Import.PRITATIX_DI_Start(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // The task is registered with the device under its hash code, the same key Stop uses
            // to unregister it.
            Device.AddRuningTask(this.GetHashCode());
            _isStart = true;
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        public void Stop()
        {
            int result = 0;
            // The started flag and the device registration are cleared before the hardware stop.
            // If PRITATIX_DI_Stop then throws, the task already counts as stopped and reads fail
            // with CannotCall.
            _isStart = false;

            Device.RemoveRuningTask(this.GetHashCode());

            // Signal export is reset before the hardware stop, which mirrors the arm-then-start
            // order in Start.
            SignalExport.Reset();
            result = JY5310Import.PRITATIX_DI_Stop(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Dropping the scratch buffer makes the next byte-based ReadData allocate a new one.
            _orignalData = null;
            GC.Collect();
        }

        /// <summary>
        /// 单端口单点数字输入读取
        /// </summary>
        /// <param name="readValues">读取的值，长度为2，0表示低电平，1表示高电平</param>
        /// <param name="port">端口号</param>
        public void ReadSinglePoint(ref bool[] readValues,int port)
        {

            int result = SolbeNorCode.NoError;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "task not start");
            }

            // At least two entries are required, and only the first two are written, one for each
            // byte of the port.
            if (readValues.Length < 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                 "InvalidUserDataBuffer!");
            }

            // The port must already be in Channels; a port the board has but the task has not
            // added is rejected.
            if (Channels.FindIndex(t => t.PortNum == port) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "InvalidPort!");
            }

            result = JY5310Import.PRITATIX_DI_ReadSinglePoint(_devHandle.Handle, _singlePortValues, port);
            // Only negative driver results count as errors here; zero and positive results are
            // accepted.
            if (result < 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // A byte equal to 1 becomes true, and any other byte value becomes false.
            for (int i = 0; i < _singlePortValues.Length; i++)
            {
                readValues[i] = _singlePortValues[i] == 1 ? true : false;
            }

        }


        /// <summary>
        /// 全端口单点数字输入读取
        /// </summary>
        /// <param name="readValues">读取的值</param>
        public void ReadSinglePoint(ref bool[] readValues)
        {
            int result = SolbeNorCode.NoError;
            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, 
                    "task not start");
            }

            // Two entries per enabled channel are required. Each channel takes its own port's two
            // bytes of the all-port buffer (port p at bytes 2p and 2p+1), in Channels order.
            if (readValues.Length < Channels.Count * 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, 
                    "Array size does not match the number of enabled channels");
            }           

            // Port -1 asks the driver for all ports at once, filling the 16-byte buffer with two
            // bytes per port.
            result =  JY5310Import.PRITATIX_DI_ReadSinglePoint(_devHandle.Handle, _allPortValues, -1);
            if (result < 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                for(int j=0;j<2;j++)
                {
                    // With Channels in the order [3, 0], readValues[0] and [1] come from bytes 6
                    // and 7, and readValues[2] and [3] come from bytes 0 and 1.
                    readValues[i*2+j] = (_allPortValues[Channels[i].PortNum*2+j] == 1 ? true : false);
                }               
            }
        }

        /// <summary>
        /// 数字采集并读取数据
        /// </summary>
        /// <param name="dataBuffer">读取数据</param>
        /// <param name="samplesToAcquire">待采集采样点数</param>
        /// <param name="timeOut">超时时间</param>
        public void ReadData(ref ushort[] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            int result = 0;
            UInt32 pointsRead = 0;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    "task not start");
            }
            // The length check runs before the zero check; since samplesToAcquire is unsigned, the
            // second test only catches zero.
            if (dataBuffer.Length <samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "UserBufferError!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel,
                    "ErrorSamplesperChannel");
            }

            // The driver writes raw 16-bit samples straight into the caller's array, with no
            // per-channel unpacking.
            result = JY5310Import.PRITATIX_DI_ReadData(_devHandle.Handle, dataBuffer,
                 samplesToAcquire, timeOut, out pointsRead);

            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }


        /// <summary>
        /// 数字采集并读取数据
        /// </summary>
        /// <param name="dataBuffer">读取数据</param>
        /// <param name="samplesToAcquire">待采集采样点数</param>
        /// <param name="timeOut">超时时间</param>
        public void ReadData(ref byte[] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            int result = 0;
            UInt32 pointsRead = 0;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    "task not start");
            }
            if (dataBuffer.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "UserBufferError!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel,
                    "ErrorSamplesperChannel");
            }

            // The scratch buffer is reused while the requested count stays the same and is
            // reallocated when it changes; both byte-based overloads share it.
            if (_orignalData == null || _orignalData.Length != samplesToAcquire)
            {
                _orignalData = new ushort[samplesToAcquire];
            }

            result = JY5310Import.PRITATIX_DI_ReadData(_devHandle.Handle, _orignalData,
                 samplesToAcquire, timeOut, out pointsRead);

            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            for (int j = 0; j < samplesToAcquire; j++)
            {
                // Each 16-bit sample holds two bits per port, with port p at bits 2p and 2p+1.
                // Only the first channel in Channels is extracted; for the sample 0x34 and port 1,
                // 0x34 >> 2 = 13 and 13 & 3 = 1.
                dataBuffer[j] = (byte)((_orignalData[j] >> (Channels[0].PortNum * 2)) & 0x03);
            }
        }

        /// <summary>
        /// 数字采集并读取数据
        /// </summary>
        /// <param name="dataBuffer">读取数据</param>
        /// <param name="samplesToAcquire">待采集采样点数</param>
        /// <param name="timeOut">超时时间</param>
        public void ReadData(ref byte[,] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            int result = 0;
            UInt32 pointsRead = 0;

            if (!_isStart)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, 
                    "task not start");
            }
            // Rows are samples and columns are channels; the array may be larger in either
            // dimension, and only the leading part is filled.
            if (dataBuffer.GetLength(0) < samplesToAcquire || dataBuffer.GetLength(1) < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "UserBufferError!");
            }
            if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel, 
                    "ErrorSamplesperChannel");
            }

            if (_orignalData == null || _orignalData.Length != samplesToAcquire)
            {
                _orignalData = new ushort[samplesToAcquire];
            }

            result = JY5310Import.PRITATIX_DI_ReadData(_devHandle.Handle, _orignalData,
                 samplesToAcquire, timeOut, out pointsRead);

            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            for (int j = 0; j < samplesToAcquire; j++)
            {
                for(int i = 0;i<Channels.Count; i++)
                {
                      // Column i follows the order of Channels. For the sample 0x34 and Channels
                      // [2, 1], the row receives 3 (0x34 >> 4 & 3) and then 1 (0x34 >> 2 & 3).
                      dataBuffer[j,i] = (byte)((_orignalData[j] >> (Channels[i].PortNum * 2)) & 0x03);
                }                
            }
        }

        /// <summary>
        /// 通道配置
        /// </summary>
        /// <returns>0:成功，其它失败</returns>
        private int ConfigChannels()
        {         
            int result = 0;
            // An empty channel list returns -1, so Start throws with that code before any other
            // configuration.
            if (Channels.Count <= 0)
            {
                return -1;
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                // The full array of port numbers and its count are passed together; driver results
                // are OR-combined, so the return value is nonzero whenever any call failed.
                result |= JY5310Import.PRITATIX_DI_AddLines(_devHandle.Handle,
                    Channels.Select(x => x.PortNum).ToArray(), (uint)Channels.Count);
            }
            return result;
        }

        /// <summary>
        /// 采集模式配置
        /// </summary>
        /// <returns>0:成功，其它失败</returns>
        private int ConfigMode()
        {     
            // The mode enum is sent to the driver as its integer value.
            return JY5310Import.PRITATIX_DI_SetMode(_devHandle.Handle, (int)Mode);
        }

        /// <summary>
        /// 采样率配置
        /// </summary>
        /// <returns>0:成功，其它失败</returns>
        private int ConfigSampleRate()
        {           

            // Clock source, terminal and expected external rate are set first, and a failure
            // returns at once so the sample rate is not applied.
            int result = JY5310Import.PRITATIX_DI_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            if (result != 0)
            {
                return result;
            }
            // The driver returns the rate it actually applied into _actualSampleRate; the
            // SampleRate getter computes its own figure instead of reading this field.
            return JY5310Import.PRITATIX_DI_SetSampleRate(_devHandle.Handle, _adjustedSampleRate,
                 out _actualSampleRate);
        }

        /// <summary>
        /// 采样点数目配置
        /// </summary>
        /// <returns>0:成功，其它失败</returns>
        private int ConfigSampleToAcquire()
        {            
            // The per-port sample count is passed unchanged, with no range check in this class.
            return JY5310Import.PRITATIX_DI_SetSamplesToAcquire(_devHandle.Handle, SamplesToAcquire);           
        }

        /// <summary>
        /// 触发器配置
        /// </summary>
        /// <returns>0:成功，其它失败</returns>
        private int ConfigTigger()
        {
            //首先配置触发方式
            int result = 0;
            // A Start-mode trigger sets only the start trigger type; any other mode sets the
            // reference trigger type together with the pre-trigger sample count.
            if (Trigger.Mode == DITriggerMode.Start)
            {
              
                result |=  JY5310Import.PRITATIX_DI_SetStartTriggerType(_devHandle.Handle,(int) (Trigger.Type));
            }
            else
            {
                
                result |= JY5310Import.PRITATIX_DI_SetReferenceTriggerType(_devHandle.Handle, (int)(Trigger.Type));
                result |= JY5310Import.PRITATIX_DI_SetPreTriggerSamples(_devHandle.Handle, Trigger.PreTriggerSamples);
            }

            //再根据不同触发类型进行配置
            if (Trigger.Type == DITriggerType.Immediate)
            {
                // An immediate trigger needs no source or edge, so configuration ends after the
                // type is set.
                return result;
            }
            else
            {
                if (Trigger.Mode == DITriggerMode.Start)
                {
                    // Non-immediate triggers take their source and edge from Trigger.Digital, sent
                    // to the start or the reference trigger according to the same mode test as
                    // above.
                    result |= JY5310Import.PRITATIX_DI_SetDigitalStartTrigger(_devHandle.Handle,
                         (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else
                {
                    result |= JY5310Import.PRITATIX_DI_SetDigitalReferenceTrigger(_devHandle.Handle,
                         (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
            }
            return result;
        }

        ~JY5310DITask() { }

    }
}
