/*
 * Runs a digital-input acquisition on a JY5500 device. The task keeps its settings in properties:
 * the port list, mode, rate, sample count, clock, trigger and signal export. These settings reach
 * the driver only when Start runs. Start configures channels, mode, clock and rate, sample count,
 * and trigger, in that order, then arms the signal export, starts the driver and registers the
 * task on the device; Stop reverses the registration and the export. While the task is started,
 * the buffer-status properties poll the driver and the ReadData overloads fetch samples, each a
 * 32-bit word with one byte per port. ReadSinglePoint reads the current line states of ports held
 * in Channels.
 */
namespace ZALLENOR
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 数据采集任务
    /// <for lang="zh-cn">数据采集任务</for>
    /// </summary>
    public sealed class JY5500DITask
    {
        #region Private Members
        /// <summary>
        /// Device instance returned by JY5500Device.GetInstance; every driver call takes its
        /// Handle, and SampleRate uses its BoardClockRate.
        /// </summary>
        private JY5500Device _devHandle;
        /// <summary>
        /// Becomes true only as the last step of a successful Start and false at the top of Stop;
        /// while false, the buffer-status properties return 0 without calling the driver and
        /// SendSoftwareTrigger does nothing.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// Written by the driver in ConfigSampleRate; nothing else in this class reads it.
        /// </summary>
        private double _actualSampleRate;
        private int _result;
        /// <summary>
        /// These three fields are refreshed together by each ZALLENOR_DI_CheckBufferStatusEx call
        /// and hold the result of the most recent poll.
        /// </summary>
        private ulong _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
        /// <summary>
        /// Requested rate, from the SampleRate setter or the constructor default of 10000;
        /// ConfigSampleRate passes it to the driver and the SampleRate getter uses it.
        /// </summary>
        private double _adjustedSampleRate;

        /// <summary>
        /// Reused buffer holding one byte per line of one port.
        /// </summary>
        private byte[] _singlePortValues = new byte[8];  //保存单点数字量读取的值
        /// <summary>
        /// Reused buffer holding 8 bytes for each of 6 ports, with port p at offset p*8.
        /// </summary>
        private byte[] _allPortValues = new byte[8 * 6]; //保存单点数字量读取的值
        #endregion

        #region Public properties

        /// <summary>
        /// 获取DI通道
        /// <for lang="zh-cn">获取Di通道</for>
        /// </summary>
        public List<DIChannel> Channels { get; }

        /// <summary>
        /// 获取DI模式
        /// <for lang="zh-cn">获取Di模式</for>
        /// </summary>
        public DIMode Mode { get; set; }

        /// <summary>
        /// 获取或设置采样频率
        /// <for lang="zh-cn">获取或设置采样频率，计算方法是基频除以分频值</for>
        /// </summary>
        public double SampleRate
        {
            // Returns the rate an integer divider of the board clock can produce, not the
            // requested value: divider = floor(clock / requested), result = clock / divider. For
            // example, with a clock of 100000000 and a request of 30000, the divider is
            // floor(3333.33) = 3333 and the getter returns about 30003.0.
            get
            {
                uint divider = (uint)Math.Floor(_devHandle.BoardClockRate / _adjustedSampleRate);
                return (this._devHandle.BoardClockRate / divider);
            }

            set
            {
                this._adjustedSampleRate = value;

                // A value of 0 or less raises JYDriverException; a positive value is only stored
                // here and goes to the driver at Start.
                if (_adjustedSampleRate <= 0)
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate cannot less than or equal to 0");
            }
        }

        /// <summary>
        /// 获取或设置采样点数
        /// <for lang="zh-cn">获取或设置采样点数，不包含预触发点</for>
        /// </summary>
        public int SamplesToAcquire { get; set; }

        /// <summary>
        /// 获取或设置DI时钟，包含内部时钟和外部时钟，外部时钟需要指定输入端子（包含相关PFI端子）
        /// <for lang="zh-cn">获取或设置DI时钟，包含内部时钟和外部时钟，外部时钟需要指定输入端子（包含相关PFI端子）</for>
        /// </summary>
        public DISampleClock SampleClock { get; set; }

        /// <summary>
        /// 获取缓冲区长度
        /// <for lang="zh-cn">获取缓冲区长度</for>
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                // Fixed at 16*1024*1024 = 16777216 for any device or channel count; this class
                // does not pass the value to the driver.
                return 16 * 1024 * 1024;
            }
        }

        /// <summary>
        /// 获取缓冲区可用的点数。
        /// <for lang="zh-cn">获取缓冲区中可用的点数。</for>
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                // Polls the driver only while started, so the value is 0 before Start and after
                // Stop.
                if (_isStart)
                {
                    _result = JY5500Import.ZALLENOR_DI_CheckBufferStatusEx(this._devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);

                    // A failed status call throws with the driver's own code and message.
                    if (_result != 0)
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));

                    // An overrun throws even if the status call itself succeeded, so the caller
                    // gets no count on that poll.
                    if (_overrun)
                        throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "BufferDataOverflow");
                }
                else
                    return 0;

                return _availableSamples;
            }
        }

        /// <summary>
        /// 获取采集完成的点数
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Uses the same status poll as AvailableSamples and returns the transferred count;
                // the cached available count and overrun flag are refreshed as a side effect.
                if (_isStart)
                {
                    _result = JY5500Import.ZALLENOR_DI_CheckBufferStatusEx(this._devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }

                return 0;
            }
        }

        /// <summary>
        /// 获取或设置Di触发
        /// <for lang="zh-cn">获取或设置Di触发</for>
        /// </summary>
        public DITrigger Trigger { get; set; }

        /// <summary>
        /// 获取或设置Di触发信号导出
        /// <for lang="zh-cn">获取或设置Di触发信号导出</for>
        /// </summary>
        public DISignalExport SignalExport { get; set; }

        /// <summary>
        /// 获取Di关联的设备
        /// <for lang="zh-cn">获取Di关联的设备</for>
        /// </summary>
        public JY5500Device Device
        {
            get { return _devHandle; }
        }

        #endregion

        #region construction
        /// <summary>
        /// 初始化Di实例
        /// <for lang="zh-cn">初始化Di实例</for>
        /// </summary>
        public JY5500DITask(int slotNum)
        {
            // The slot number is cast to ushort without a check, so a value such as 65536 wraps to
            // 0 before the lookup.
            _devHandle = JY5500Device.GetInstance((ushort)slotNum);
            if (_devHandle == null)
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");

            // Channels starts empty, so Start throws NoChannelAdded until at least one port is
            // added.
            Channels = new List<DIChannel>();
            _adjustedSampleRate = 10000; //默认值10000
            SamplesToAcquire = 1000;     //默认采集1000个点
            // With an Immediate trigger, ConfigTigger sets only the pre-trigger samples and
            // returns.
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0, DITriggerMode.Start); //立即采样模式
            SampleClock = new DISampleClock();
            SignalExport = new DISignalExport(this._devHandle);
            Mode = DIMode.Single;  //默认单次模式
        }

        /// <summary>
        /// 初始化Di实例
        /// <for lang="zh-cn">初始化Di实例</for>
        /// </summary>
        /// 
        public JY5500DITask(string boardName)
        {
            // Sets the same defaults as the slot constructor; only the device lookup differs.
            _devHandle = JY5500Device.GetInstance(boardName);
            if (_devHandle == null)
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");

            Channels = new List<DIChannel>();
            _adjustedSampleRate = 10000; //默认值10000
            SamplesToAcquire = 1000;     //默认采集1000个点
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0, DITriggerMode.Start); //立即采样模式
            SampleClock = new DISampleClock();
            SignalExport = new DISignalExport(this._devHandle);
            Mode = DIMode.Single;  //默认单次模式
        }

        ~JY5500DITask()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="portNum">端口号，-1表示全部端口</param>
        public void AddChannel(int portNum)
        {
            // Accepts -1, which stands for all ports, or a port from 0 to 5.
            if (portNum != -1 && portNum != 0 && portNum != 1 && portNum != 2 && portNum != 3 && portNum != 4 && portNum != 5)
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");

            if (portNum == -1) //全部端口
            {
                // The list is cleared first, so "all ports" replaces any earlier selection.
                this.Channels.Clear();
                
                int portCount = 0;
                // The port count depends on the device ID: the first six listed IDs give 6 ports,
                // and the second group or any other ID gives 3, meaning ports 0 to 2.
                switch (_devHandle.DeviceID)
                {
                    case 14090:
                    case 14091:
                    case 21776:
                    case 21777:
                    case 46352:
                    case 46353:
                        {
                            portCount = 6;
                            break;
                        }

                    case 14095:
                    case 14096:
                    case 21781:
                    case 21782:
                    case 46357:
                    case 46358:
                        {
                            portCount = 3;
                            break;
                        }

                    default:
                        {
                            portCount = 3;
                            break;
                        }
                }

                // Ports are added in ascending order, which sets the channel order used by the
                // read methods.
                for (int i = 0; i < portCount; i++)
                    Channels.Add(new DIChannel(i));

                return;
            }
            
            //一端口
            int index = Channels.FindIndex(t => t.PortNum == portNum);

            if (index >= 0)
                return;   //如果通道已经添加，则不再添加

            // A single port goes to the end of the list, and the device's port count is not
            // checked here, so port 5 is accepted on a 3-port device. The list order decides the
            // order of bytes in ReadSinglePoint and of columns in ReadData.
            Channels.Add(new DIChannel(portNum));
        }

        /// <summary>
        /// Unlike the single-port overload, -1 is rejected here. Duplicates within the array or
        /// already in the list are skipped. An invalid entry throws only after the entries before
        /// it have already been added.
        /// </summary>
        public void AddChannel(int[] portsNum)
        {
            for (int i = 0; i < portsNum.Length; i++)
            {
                if (portsNum[i] != 0 && portsNum[i] != 1 && portsNum[i] != 2 && portsNum[i] != 3 && portsNum[i] != 4 && portsNum[i] != 5)
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");

                int index = Channels.FindIndex(t => t.PortNum == portsNum[i]);

                if (index >= 0)  //如果通道已经添加，则不再添加
                    continue;

                Channels.Add(new DIChannel(portsNum[i]));
            }
        }

        /// <summary>
        /// 从列表里面移除通道
        /// <for lang="zh-cn">从列表里面移除通道</for>
        /// </summary>
        public void RemoveChannel(int portNum)
        {
            if (portNum != -1 && portNum != 0 && portNum != 1 && portNum != 2 && portNum != 3 && portNum != 4 && portNum != 5)
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");

            // -1 removes every channel.
            if (portNum == -1)
            {
                Channels.Clear();
                return;
            }

            //一端口
            int index = Channels.FindIndex(t => t.PortNum == portNum);

            // Removing a port that is not in the list does nothing.
            if (index >= 0)
                Channels.RemoveAt(index);
        }

        /// <summary>
        /// 触发一次
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;

            // Before Start, or after Stop, the call returns without an error. Trigger.Mode tells
            // the driver whether the trigger is a start trigger or a reference trigger.
            if (_isStart)
            {
                result = JY5500Import.ZALLENOR_DI_SendSoftTrigger(this._devHandle.Handle, (int)Trigger.Mode);
                if (result != (int)JYDriverExceptionPublic.Success)
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 开始DI任务
        /// </summary>
        public void Start()
        {
            // Each configuration step is checked before the next one runs; the first failure
            // throws and leaves _isStart false. ConfigChannels throws by itself when no channel
            // was added.
            int result = 0;
            result = ConfigChannels();
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            result = ConfigMode();
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            result = ConfigSampleRate();
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            result = ConfigSampleToAcquire();
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            result = ConfigTigger();
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            // The signal export is armed before the driver starts the acquisition.
            SignalExport.Arm();

            result = JY5500Import.ZALLENOR_DI_Start(this._devHandle.Handle);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            // The task registers on the device under its hash code, and Stop removes it under the
            // same key. _isStart is set only after every earlier step has succeeded.
            Device.AddRuningTask(this.GetHashCode());
            _isStart = true;
        }

        /// <summary>
        /// 停止DI任务
        /// </summary>
        public void Stop()
        {
            int result = 0;

            // The task is marked stopped and unregistered before the driver stop. A failing
            // ZALLENOR_DI_Stop therefore still leaves this object in the stopped state. Stop also
            // calls the driver when the task was never started.
            _isStart = false;
            // Reset reverses the Arm done in Start.
            SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());

            result = JY5500Import.ZALLENOR_DI_Stop(this._devHandle.Handle);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
        }

        //单点数字输入，按位输入，从指定端口读取
        public void ReadSinglePoint(ref bool[] readValues, int port)
        {
            int result = 0;
            // The buffer needs at least 8 entries; only the first 8 are written.
            if (readValues.Length < 8)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");

            //一端口
            int index = Channels.FindIndex(t => t.PortNum == port);

            if (index >= 0)  //如果通道已经添加，则读取
            {
                // The driver fills the 8 bytes for this one port.
                result = JY5500Import.ZALLENOR_DI_ReadSinglePoint(this._devHandle.Handle, _singlePortValues, port);
                if (result != (int)JYDriverExceptionPublic.Success)
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

                // A byte equal to 1 becomes true and any other byte becomes false.
                for (int i = 0; i < 8; i++)
                    readValues[i] = _singlePortValues[i] == 1 ? true : false;
                return;
            }

            // A port that is not in Channels is rejected even though the driver could read it.
            throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed, "PortIsNotAdd");
        }

        //单点数字输入，按位输入，从所有端口读取
        public void ReadSinglePoint(ref bool[] readValues)
        {
            int result = 0;
            // The buffer must hold 8 entries for each added channel. The read passes -1, so the
            // driver reads every port into the 48-byte array, port p at bytes p*8 to p*8+7; each
            // channel takes its own port's 8 bytes, in Channels order.
            if (readValues.Length < Channels.Count * 8)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");

            result = JY5500Import.ZALLENOR_DI_ReadSinglePoint(this._devHandle.Handle, _allPortValues, -1);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            // With Channels [2, 0], readValues[0..7] come from bytes 16 to 23 and
            // readValues[8..15] from bytes 0 to 7.
            for (int i = 0; i < Channels.Count * 8; i++)
                readValues[i] = _allPortValues[Channels[i / 8].PortNum * 8 + i % 8] == 1 ? true : false;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="dataBuffer">保存采集的数据</param>
        /// <param name="samplesToAcquire">采集的样本的数量</param>
        /// <param name="timeOut">超时时间</param>
        public void ReadData(ref UInt32[] dataBuffer, UInt32 samplesToAcquire, Int32 timeOut = 10000)
        {
            Int32 result = 0;
            UInt32 samplesPerChanRead = 0;

            // The length check runs before the count check; samplesToAcquire is unsigned, so the
            // second check rejects only 0.
            if (dataBuffer.Length < samplesToAcquire)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");

            if (samplesToAcquire <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid");

            // The driver writes straight into the caller's array, one packed word per sample, and
            // the returned samplesPerChanRead is discarded. The timeout is passed through
            // unchanged.
            result = JY5500Import.ZALLENOR_DI_ReadData(this._devHandle.Handle, dataBuffer, samplesToAcquire, timeOut, out samplesPerChanRead);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
        }

        public void ReadData(ref Byte[] dataBuffer, UInt32 samplesToAcquire, Int32 timeOut = 10000)
        {
            Int32 result = 0;
            UInt32 samplesPerChanRead = 0;

            if (dataBuffer.Length < samplesToAcquire)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");

            if (samplesToAcquire <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid");

            // A temporary word buffer is allocated on each call and then narrowed to bytes.
            UInt32[] buffer = new UInt32[samplesToAcquire];
            result = JY5500Import.ZALLENOR_DI_ReadData(this._devHandle.Handle, buffer, samplesToAcquire, timeOut, out samplesPerChanRead);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            // Only the first channel's byte is taken, by shifting by PortNum*8. For port 1, the
            // word 0x0000A53C gives (0xA53C >> 8) & 0xff = 0xA5. With Channels empty, the list
            // indexer throws ArgumentOutOfRangeException.
            for (Int32 i = 0; i < samplesToAcquire; i++)
                dataBuffer[i] = (Byte)((buffer[i] >> (Channels[0].PortNum * 8)) & 0xff);  //仅支持单端口

            buffer = null;
        }

        public void ReadData(ref Byte[,] dataBuffer, UInt32 samplesToAcquire, Int32 timeOut = 10000)
        {
            Int32 result = 0;
            UInt32 samplesPerChanRead = 0;

            // The first dimension holds samples and the second holds channels, in Channels order.
            if (dataBuffer.GetLength(0) < samplesToAcquire || dataBuffer.GetLength(1) < Channels.Count)
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");

            if (samplesToAcquire <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid");

            UInt32[] buffer = new UInt32[samplesToAcquire];
            result = JY5500Import.ZALLENOR_DI_ReadData(this._devHandle.Handle, buffer, samplesToAcquire, timeOut, out samplesPerChanRead);
            if (result != (int)JYDriverExceptionPublic.Success)
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));

            // With Channels [0, 2], the word 0x00330011 gives [i,0] = 0x11 and [i,1] = 0x33.
            for (Int32 i = 0; i < samplesToAcquire; i++)
                for (int j = 0; j < Channels.Count; j++)
                    dataBuffer[i, j] = (Byte)((buffer[i] >> (Channels[j].PortNum * 8)) & 0xff);  //允许多端口读取

            buffer = null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// 配置通道设置
        /// </summary>
        private int ConfigChannels()
        {
            int errorCode = 0;

            // An empty list raises an exception instead of returning a code, so Start reports
            // NoChannelAdded directly.
            if (Channels.Count <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");

            // The call passes the full port array once per channel, and the results are combined
            // with bitwise OR, so Start sees any nonzero result as a failure.
            for (int i = 0; i < Channels.Count; i++)
                errorCode |= JY5500Import.ZALLENOR_DI_AddLines(this._devHandle.Handle,
                                                            Channels.Select(x => x.PortNum).ToArray(),
                                                            (uint)Channels.Count);

            return errorCode;
        }

        /// <summary>
        /// 配置采样模式设置
        /// </summary>
        private int ConfigMode()
        {
            // Sends the DIMode value to the driver as its integer value.
            return JY5500Import.ZALLENOR_DI_SetMode(this._devHandle.Handle, (int)Mode);  //设置模式
        }

        /// <summary>
        /// 配置采样频率设置
        /// </summary>
        private int ConfigSampleRate()
        {
            // The clock source and terminal are set before the rate. The driver's actual rate goes
            // to _actualSampleRate, while the SampleRate getter computes its own value from the
            // divider. A failure setting the clock is returned before the rate is set.
            int result = JY5500Import.ZALLENOR_DI_SetSampleClock(this._devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            if (result != (int)JYDriverExceptionPublic.Success)
                return result;
            return JY5500Import.ZALLENOR_DI_SetSampleRate(this._devHandle.Handle, _adjustedSampleRate, out _actualSampleRate);    //设置采样频率
        }

        /// <summary>
        /// 配置采样点数设置
        /// </summary>
        private int ConfigSampleToAcquire()
        {
            // The count excludes pre-trigger samples, which ConfigTigger sets separately.
            return JY5500Import.ZALLENOR_DI_SetSamplesToAcquire(this._devHandle.Handle, this.SamplesToAcquire);  //设置采样点数
        }

        /// <summary>
        /// 配置触发设置
        /// </summary>
        private int ConfigTigger()
        {
            int errorCode = 0;

            // Pre-trigger samples are sent for every trigger type, including Immediate.
            errorCode = JY5500Import.ZALLENOR_DI_SetPreTriggerSamples(this._devHandle.Handle, Trigger.PreTriggerSamples); //预设采样点数，仅对参考触发有效

            //如果是立即触发，则直接返回
            if (Trigger.Type == DITriggerType.Immediate) return errorCode;

            // Trigger.Mode chooses between the start trigger and the reference trigger; in each
            // case the source and edge are set before the trigger type.
            if (Trigger.Mode == DITriggerMode.Start)
            {
                errorCode |= JY5500Import.ZALLENOR_DI_SetDigitalStartTrigger(this._devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge); //设置触发源和触发极性
                errorCode |= JY5500Import.ZALLENOR_DI_SetStartTriggerType(this._devHandle.Handle, (int)Trigger.Type);  //设置触发模式
            }
            else
            {
                errorCode |= JY5500Import.ZALLENOR_DI_SetDigitalReferenceTrigger(this._devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge); //设置触发源和触发极性
                errorCode |= JY5500Import.ZALLENOR_DI_SetReferenceTriggerType(this._devHandle.Handle, (int)Trigger.Type);  //设置触发模式
            }

            // The result is the OR of all the codes, and Start looks up the message for that
            // combined value.
            return errorCode;
        }
        #endregion
    }
}
