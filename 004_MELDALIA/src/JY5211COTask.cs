/*
 * Drives one counter output channel of a device. The constructors bind the channel to a device and
 * build its timebase, trigger, sync and signal-export settings, and WriteSinglePoint or WriteData
 * stage what to output. Start checks the settings, programs the channel through a fixed series of
 * native calls, registers the onboard items it uses under this object's hash code, arms the signal
 * exports and starts the counter. While the task runs, continuous non-wrapping mode accepts more
 * buffered data and an unlimited Single pulse can be retuned. Stop and the finalizer undo the
 * registration, and WaitUntilDone polls the counter for completion.
 */
using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;

namespace MELDALIA
{
    public sealed class JY5211COTask
    {
        /// <summary>
        /// Tick rate used when converting buffered pulse groups. ChenckParam allows only the
        /// internal 200 MHz timebase outside Single mode, so this constant matches the clock
        /// actually in use there.
        /// </summary>
        private const Double timebase_freq = 200000000d;

        private bool _isRuning = false;//是否正在运行
        private COMode _mode;//计数模式（单脉冲还是多脉冲 连续不带缓冲..）
        private COIdleState _idleState;//输入信号的空闲（无效）状态（高还是低）
        private double _initialDelay;//指定计数器启动延时，通过设置该属性可以实现输出信号抖动的抑制
        private int _samplesToUpdate;//在从计数器模式下设置当从计数器传输完指定采样数或者小于该值时，任务触发完成信号
        private readonly JY5211Device _devHandle;//对应设备的handle
        private uint _channelID;//计数器通道号
        private uint _bufferAvailable;//可用缓存中采样数（即计算机写进去的采样）
        private ulong _samplesTransfered;//从计数器输出的采样数（即输出的总脉冲个数）
        private uint _pulsesTransfered;//从计数器输出的脉冲总个数（有符号的）
        private bool _bufferUnderflow;//是否发生欠载错误
        private bool _counterUnderflow;//是否发生欠载错误
        private bool _alreadyWriteDataBeforeStart;//是否写数据了

        private COPulse _pulse = null;//single模式如果是非 -1 count需要设置
        /// <summary>
        /// Native write buffer holding three UInt32 values per sample. It is reused while the
        /// sample count stays the same and reallocated otherwise.
        /// </summary>
        private uint[] _dataBuffer = null;
        /// <summary>
        /// The group handed to WriteData before Start. It is kept by reference and converted to
        /// ticks only inside Start, so edits to that array made before Start are what gets written.
        /// </summary>
        private COPulse[] _pulsesGroup = null;
        /// <summary>
        /// Stays -1 until WriteData stages a group before Start.
        /// </summary>
        private int _samplesToWrite = -1;
        private int _countOfLastPulsesToSend;
        /// <summary>
        /// True only after a Single-mode Start with an unlimited pulse. It lets WriteSinglePoint
        /// retune the running output and makes WaitUntilDone return false at once.
        /// </summary>
        private bool _outputtingPulseOfUlimitedCount;

        //默认构造函数通用部分
        private JY5211COTask(int channel)
        {
            // Shared setup for both public constructors; they fill in the device handle and
            // SignalExport after this runs.
            _isRuning = false;
            _outputtingPulseOfUlimitedCount = false;
            _alreadyWriteDataBeforeStart = false;
            _channelID = (uint)channel;//counters are numbered from 0 to 7
            _mode = COMode.Single;//默认单次计数模式
            _idleState = COIdleState.LowLevel;//默认输出低
            _initialDelay = 0.0d;//启动延时0秒开始

            this.Timebase = new COTimebase();
            this.Trigger = new COTrigger();
            this.Sync = new Sync();

            // The default source and output terminals come from the device's table for this
            // channel, replacing COExternalTimebase's PFI0 default.
            this.Timebase.External.Terminal = (ClockTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, (UInt32)channel);
            OutputTerminal = (IOTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Out, (UInt32)channel);
        }

        //通过板卡槽位号、槽位上的通道号构造对象
        public JY5211COTask(int slotNum, int channel)
            : this(channel)
        {
            // A null instance from the device lookup ends construction with OpenDeviceFailed.
            _devHandle = JY5211Device.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed.");
            }

            // SignalExport needs the device handle, so it is created only after the lookup
            // succeeds.
            this.SignalExport = new COSignalExport(_devHandle, channel);

        }

        //通过板卡名称、槽位上的通道号构造对象
        public JY5211COTask(string boardName, int channel)
            : this(channel)
        {
            _devHandle = JY5211Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed.");
            }

            this.SignalExport = new COSignalExport(_devHandle, channel);
        }

        //正在运行状态
        public bool IsRuning
        {
            get { return _isRuning; }
        }

        /// <summary>
        /// 输出信号端子, 可设置
        /// </summary>
        public IOTerminal OutputTerminal { get; set; }

        /// <summary>
        /// 指定数字脉冲生成的模式(此属性只能在任务没有运行时设置)
        /// </summary>
        public COMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// 时钟源配置类(可配置)
        /// </summary>
        public COTimebase Timebase { get; set; }

        /// <summary>
        /// 任务开始触发属性类(可配置)
        /// </summary>
        public COTrigger Trigger { get; set; }

        /// <summary>
        /// 多卡同步相关（可配置）
        /// </summary>
        public Sync Sync { get; set; }

        /// <summary>
        /// 指定计数器开始输出脉冲三角波前输出的信号状态(任务没有运行时可设置)
        /// </summary>
        public COIdleState IdleState
        {
            get { return _idleState; }
            set { _idleState = value; }
        }

        /// <summary>
        /// 指定计数器开始输出脉冲三角波前的延时(任务没有运行时可设置)
        /// </summary>
        public double InitialDelay
        {
            get { return _initialDelay; }
            set { _initialDelay = value; }
        }

        /// <summary>
        /// 用户缓存区在发出缓存欠载信号前的采样数
        /// </summary>
        int SamplesToUpdate
        {
            get { return _samplesToUpdate; }
            set { _samplesToUpdate = value; }
        }

        /// <summary>
        /// 可写采样数（硬件当前可以接受的采样数）
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // Returns 0 without touching hardware when the task is not running. Otherwise each
                // read queries the buffer status, refreshes the cached transfer fields and throws
                // if the onboard buffer has underflowed.
                if (IsRuning == false) return 0;
                int err = JY5211Import.MELDALIA_CO_CheckBufferStatus(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered, out _bufferUnderflow);

                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err, GetType()));
                }
                if (_bufferUnderflow == true)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataUnderflow, "An underflow error occurred in the onboard data buffer.");
                }
                return _bufferAvailable;
            }
        }

        /// <summary>
        /// 从计数器输出的采样数（即输出的总脉冲个数）
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Makes the same status query as AvaliableLenInSamples, so reading this property
                // also throws on buffer underflow.
                if (IsRuning == false) return 0;
                int err = JY5211Import.MELDALIA_CO_CheckBufferStatus(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered, out _bufferUnderflow);

                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err, GetType()));
                }
                if (_bufferUnderflow == true)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataUnderflow, "An underflow error occurred in the onboard data buffer.");
                }
                return _samplesTransfered;
            }
        }

        /// <summary>
        /// 从计数器输出的脉冲总个数，可以为负
        /// </summary>
        public uint TransferedPulses
        {
            get
            {
                if (IsRuning == false) return 0;
                // Reads the counter status rather than the buffer status, so unlike the two
                // properties above it does not throw on underflow.
                int err = JY5211Import.MELDALIA_CO_CheckCounterStatus(_devHandle.Handle, _channelID, out _pulsesTransfered, out _counterUnderflow);

                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(err, SolbeNor.GetErrorCodeMessage(err, GetType()));
                }
                return _pulsesTransfered;
            }
        }

        /// <summary>
        /// 对应的板卡对象
        /// </summary>
        public JY5211Device Device
        {
            get { return _devHandle; }
        }

        /// <summary>
        /// 板卡信号到端子的导出控制
        /// </summary>
        public COSignalExport SignalExport { get; set; }

        /// <summary>
        /// 通道ID
        /// </summary>
        public UInt32 ChannelID
        {
            get { return _channelID; }
        }

        private Int32 SizeOfSample
        {
            get
            {
                // Bytes per native sample: three 4-byte UInt32 values, namely two tick counts and
                // a pulse count.
                return 12;
            }
        }

        //SetSinglePoint,在输出时刻动态修改频率
        public void WriteSinglePoint(COPulse pulse)
        {
            Int32 err = SolbeNor.Success;
            if (pulse == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "Parameter cannot be null.");
            }

            //任务未不启动时（还没有开始输出脉冲）
            if (IsRuning == false)
            {
                // Before Start the pulse is only stored. Start uses it for the pulse count in
                // Single mode and, whenever it is set, for the output frequency.
                _pulse = pulse;
                return;
            }

            //任务已启动，则查看是否是输出无限脉冲的状态
            if (_outputtingPulseOfUlimitedCount == true && pulse.IsCountUnlimited == true)
            {
                UInt32 k;
                UInt32 j;
                // Uses the configured timebase rate rather than the 200 MHz constant, because
                // Single mode may run on any timebase source.
                pulse.ToHighLowTick(this.Timebase.ActualFreq, out j, out k);
                err = JY5211Import.MELDALIA_CO_SetFrequencyOnFly(this._devHandle.Handle, this._channelID, j, k);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed, string.Format("Failed to update pulse parameters. Error code = {0}", err));
                }
                return;
            }

            throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "This method is not allowed to be called when the task is runing and the length of the pulse being output is not infinite.");
        }

        public void WriteData(COPulse[] pulsesGroup, Int32 samplesToWrite, Int32 timeout = 10000)
        {
            // Checks run in this order: the array must hold samplesToWrite entries, the count must
            // be 2 to 16,000,000, and no entry in the whole array may have an unlimited count,
            // including entries past samplesToWrite.
            if (pulsesGroup.Length < samplesToWrite)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The length of the user buffer must equal or greater than samplesToWriite.");
            }

            if (samplesToWrite < 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of samples to be written at a time cannot be less than 2.");
            }

            if (samplesToWrite > 16000000)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of samples to be written at a time cannot be greater than 16M.");
            }

            foreach (COPulse curPulse in pulsesGroup)
            {
                if (curPulse.IsCountUnlimited)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The number of pulses (COPulse.Count) in each group cannot be -1 (unlimited) in non-Single mode.");
                }
            }

            //已经启动任务（在运行状态），操作的合理性检查
            if (IsRuning) {
                // While running, only continuous non-wrapping mode accepts more data; every other
                // mode throws before anything is written.
                switch (this.Mode)
                {
                    case COMode.ContinuousNoWrapping: //无限制(写数据能不能成功由硬件当前接受能力来决定)
                        break;
                    case COMode.Single:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is single, this method is not allowed to be called.");
                    case COMode.Finite:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.");
                    case COMode.ContinuousWrapping:
                        throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "When the mode is finite or continuous wrapping, this method is not allowed to be called after starting the task.");
                    default:
                        throw new NotImplementedException();
                }
            }

            if (IsRuning)
            {
                Int32 err = SolbeNor.Success;
                UInt32 bufferCanWrite = 0;//可写采样数（当前硬件可以接受的采样数）
                if (_dataBuffer == null)
                {
                    _dataBuffer = new UInt32[samplesToWrite * 3];//3个UInt32            
                }
                else if (_dataBuffer.Length != samplesToWrite * 3)
                {
                    _dataBuffer = new UInt32[samplesToWrite * 3];//3个UInt32            
                }

                //计算数据缓存（3个UInt32）
                {
                    UInt32 i, j;
                    // Layout for sample k: [k*3] and [k*3+1] hold the two tick counts from
                    // ToHighLowTick at 200 MHz, and [k*3+2] holds the pulse count. For example, 4
                    // samples fill 12 UInt32 values.
                    for (Int32 k = 0; k < samplesToWrite; k++)
                    {
                        pulsesGroup[k].ToHighLowTick(JY5211COTask.timebase_freq, out i, out j);
                        _dataBuffer[k * 3] = i;
                        _dataBuffer[k * 3 + 1] = j;
                        _dataBuffer[k * 3 + 2] = (UInt32)pulsesGroup[k].Count;
                    }
                }

                //把数据写入到缓存
                err = JY5211Import.MELDALIA_CO_WriteData(this._devHandle.Handle, this._channelID, _dataBuffer, (UInt32)samplesToWrite, timeout, out bufferCanWrite);

                if (SolbeNor.Success != err)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed, string.Format("Write data failed. Error code = {0}", err));
                }

                //判断缓存中是否发生欠载错误
                err = JY5211Import.MELDALIA_CO_CheckBufferStatus(_devHandle.Handle, _channelID, out _bufferAvailable, out _samplesTransfered, out _bufferUnderflow);
                // An underflow reported by the status read after the write is raised as an
                // exception from this call.
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed, string.Format("Check buffer status failed. Error code = {0}", err));
                }
                if (_bufferUnderflow == true)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataUnderflow, "An overflow error occurred in the onboard data buffer.");
                }
            }
            else
            {
                // Before Start nothing reaches the hardware. The group and count are only staged,
                // and the flag satisfies ChenckParam's check for non-Single modes.
                _pulsesGroup = pulsesGroup;
                _samplesToWrite = samplesToWrite;
                _alreadyWriteDataBeforeStart = true;
            }

            _countOfLastPulsesToSend = pulsesGroup[samplesToWrite - 1].Count;

        }

        public void SendSoftwareTrigger()
        {
            Int32 err = SolbeNor.Success;
            err = JY5211Import.MELDALIA_CO_SendSoftTrigger(this._devHandle.Handle, this._channelID);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SendSoftTirggerFailed, string.Format("Send software trigger failed. Error code = {0}", err));
            }
        }

        //任务开始输出
        public void Start()
        {
            Int32 err = SolbeNor.Success;
            // Clears any registrations and running-task entry this object still holds from an
            // earlier run, then stops the channel. The result of that stop is overwritten, so a
            // failure there does not block the start.
            this.ReleaseOnboardItems();
            this.Device.RemoveRuningTask(this.GetHashCode());//如果其运行了 则先停止
            err = JY5211Import.MELDALIA_CO_Stop(this._devHandle.Handle, this._channelID);//保险起见先 stop

            // The 64 MiB check in ChenckParam measures the written group, the value SamplesToUpdate
            // is set to below.
            this.ChenckParam();
            // Finite and continuous wrapping modes use the whole staged group as the update count.
            // In continuous non-wrapping mode the field keeps its previous value, which starts at
            // 0.
            if (this.Mode == COMode.Finite || this.Mode == COMode.ContinuousWrapping)
            {
                this._samplesToUpdate = this._samplesToWrite;
            }

            //确定信号导出通路
            err = JY5211Import.MELDALIA_CO_SetOutTermianl(this._devHandle.Handle, this._channelID, (Int32)OutputTerminal);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Config Counter Parameters Failed.");
            }

            //使能计数器通道
            err = JY5211Import.MELDALIA_CO_EnableChannel(this._devHandle.Handle, this._channelID);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "Channel ID Parameter Invalid");
            }

            //设置计数器输出
            Int32 pulseCount = this._mode == COMode.Single ? this._pulse.Count : -1;
            //void* handle,UInt32 counterIdVal, Int32 numOfPulseVal, Int32 turnNewOrIdleVal, double initialDelay
            err = JY5211Import.MELDALIA_CO_SetCounterParament(this._devHandle.Handle, this._channelID, pulseCount, (Int32)this._idleState, (double)this._initialDelay);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Counter Parameters Invalid");
            }

            //计数器源导出通路
            err = JY5211Import.MELDALIA_CO_SetSourceTermianl(this._devHandle.Handle, this._channelID, (Int32)this.Timebase.External.Terminal);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Source Terminal Parameter Invalid");
            }

            //计数器时钟源设置
            double timebaseActualFreq;
            // External.Frequency is passed for every source; the rate the driver reports back goes
            // into timebaseActualFreq.
            err = JY5211Import.MELDALIA_CO_SetTimebase(this._devHandle.Handle, this._channelID, (Int32)this.Timebase.Source, this.Timebase.External.Frequency, out timebaseActualFreq);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "Timebase Parameters Invalid");
            }

            //填充数据缓存并把数据导出到缓存
            if (this.Mode != COMode.Single)
            {
                // Buffered modes fill the same three-values-per-sample layout as WriteData from
                // the staged group. The data is written with a fixed timeout value of 10000 before
                // the sample mode is set.
                if (_dataBuffer == null)
                {
                    _dataBuffer = new UInt32[this._samplesToWrite * 3];//3个UInt32            
                }
                else if (_dataBuffer.Length != this._samplesToWrite * 3)
                {
                    _dataBuffer = new UInt32[this._samplesToWrite * 3];//3个UInt32            
                }

                //求tick
                {
                    UInt32 i, j;
                    for (Int32 k = 0; k < this._samplesToWrite; k++)
                    {
                        this._pulsesGroup[k].ToHighLowTick(JY5211COTask.timebase_freq, out i, out j);
                        _dataBuffer[k * 3] = i;
                        _dataBuffer[k * 3 + 1] = j;
                        _dataBuffer[k * 3 + 2] = (UInt32)this._pulsesGroup[k].Count;//写脉冲个数
                    }
                }

                UInt32 realWriteSpace;
                err = JY5211Import.MELDALIA_CO_WriteData(this._devHandle.Handle, this._channelID, _dataBuffer, (UInt32)this._samplesToWrite, 10000, out realWriteSpace);

                if (SolbeNor.Success != err)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed, string.Format("Write data failed. Error code = {0}", err));
                }



                err = JY5211Import.MELDALIA_CO_SetSamplesToUpdate(this._devHandle.Handle, this._channelID, (UInt32)this._samplesToUpdate);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.PointInvalidInFiniteMode, "PointInvalidInFiniteMode!");
                }
            }

            //设置模式 single模式采样率由 MELDALIA_CO_SetFrequency设置
            err = JY5211Import.MELDALIA_CO_SetSampleMode(_devHandle.Handle, _channelID, (Int32)_mode);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            //设置开始触发模式
            err = JY5211Import.MELDALIA_CO_SetStartTriggerType(_devHandle.Handle, _channelID, (Int32)Trigger.Type);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TriggerParameterInvalid, "TriggerParameterInvalid!");
            }

            //数字触发模式
            if (this.Trigger.Type == COTriggerType.Digital)
            {
                // Source and edge are sent only for the digital trigger type.
                err = JY5211Import.MELDALIA_CO_SetDigitalStartTrigger(this._devHandle.Handle, this._channelID, (Int32)(TriggerTerminal)this.Trigger.Digital.Source, (Int32)this.Trigger.Digital.Edge);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TriggerParameterInvalid, "TriggerParameterInvalid!");
                }
            }

            UInt32 highCount = 0;
            UInt32 lowCount = 0;
            // The stored pulse is used whenever it is set, even outside Single mode. When it was
            // never set, both counts stay 0 and are still sent.
            if (_pulse != null)//Single Mode 的模板（值）在这里用
            {
                //设置『输出频率』
                _pulse.ToHighLowTick(this.Timebase.ActualFreq, out lowCount, out highCount);
            }

            //无论是全路导出的hold模式还是single模式 都调用这里
            err = JY5211Import.MELDALIA_CO_SetFrequency(this._devHandle.Handle, this._channelID, lowCount, highCount);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "CounterParametersInvalid");
            }

            //配置多卡同步拓扑及触发导出通路
            err = JY5211Import.MELDALIA_CO_ConfigSync(this._devHandle.Handle, this._channelID, (Int32)this.Sync.Topology, (Int32)this.Sync.TriggerRouting);
            if (err != SolbeNor.Success)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SyncParameterInvalid, "Sync Parameter Invalid.");
            }

            // Registration happens only after every configuration call has succeeded, so an error
            // above leaves nothing registered for this task.
            ApplyOnboardItems();

            //把信号导出准备就绪
            this.SignalExport.Arm();
            err = JY5211Import.MELDALIA_CO_Start(this._devHandle.Handle, this._channelID);
            if (err != SolbeNor.Success)
            {
                // On a failed start, the registrations made by ApplyOnboardItems are released
                // before the exception leaves.
                this.ReleaseOnboardItems();
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, string.Format("Start task failed. Error code = {0}", err));
            }

            Device.AddRuningTask(this.GetHashCode());

            // IsRuning turns true only after the native start succeeds. The unlimited flag is
            // taken from the Single pulse, so WriteSinglePoint knows whether it may retune the
            // output.
            _isRuning = true;
            if (this.Mode == COMode.Single)
            {
                _outputtingPulseOfUlimitedCount = _pulse.IsCountUnlimited;
            }
            else
            {
                _outputtingPulseOfUlimitedCount = false;
            }
        }

        //任务停止输出
        public void Stop()
        {
            // The flags are cleared first, so the task counts as stopped even if the native stop
            // below throws. A buffered Start then needs a fresh WriteData.
            _isRuning = false;
            _outputtingPulseOfUlimitedCount = false;
            _alreadyWriteDataBeforeStart = false;

            this.SignalExport.Reset();
            this.ReleaseOnboardItems();
            this.Device.RemoveRuningTask(this.GetHashCode());

            // With no open device handle, only the bookkeeping is undone and no native stop is
            // issued.
            if (this.Device.Handle != IntPtr.Zero)
            {
                Int32 err = SolbeNor.Success;
                err = JY5211Import.MELDALIA_CO_Stop(this._devHandle.Handle, this._channelID);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.StopTaskFailed, string.Format("Stop task failed. Error code = {0}", err));
                }
            }
        }

        /// <summary>
        /// 调用程序等待直到导出任务执行完毕
        /// </summary>
        /// <returns></returns>
        /// <param Name="timeout">超时时间，毫秒为单位</param>
        public Boolean WaitUntilDone(Int32 timeout = -1)
        {
            // A task that is not running counts as done, including one that was never started.
            if (IsRuning == false)
            {
                return true;
            }

            //如果不是当前single pulse count的状态,则检查是否已经检查完毕写进采样数
            if (this.Mode == COMode.ContinuousNoWrapping ||
                this.Mode == COMode.ContinuousWrapping ||
                this.Mode == COMode.Single && _outputtingPulseOfUlimitedCount == true)
            {
                // Continuous modes and an unlimited Single output never finish by themselves, so
                // false is returned at once without waiting for the timeout.
                return false;
            }

            //single pulse count的状态 查看脉冲发送的数量  or Hold or hold tail

            Int32 err = SolbeNor.Success;
            UInt32 bufferAvailable = 0;
            UInt64 samplesTransfered = 0;
            Boolean bufferUnderflow = false;

            UInt32 pulsesTransfered = 0;
            Boolean counterUnderflow = false;

            Stopwatch watch = new Stopwatch();
            watch.Start();
            // Polls every 20 ms. A timeout of -1 waits without limit, and a timeout of 0 still
            // makes one check because 0 <= 0. Any other negative value skips the loop and returns
            // false.
            while (watch.ElapsedMilliseconds <= timeout || timeout == -1)
            {
                err = JY5211Import.MELDALIA_CO_CheckBufferStatus(this._devHandle.Handle, this._channelID, out bufferAvailable,
                                                                                                            out samplesTransfered,
                                                                                                            out bufferUnderflow);
                if (err != SolbeNor.Success)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CheckBufferFailed, string.Format("Check buffer status failed, error code = {0}", err));
                }

                err = JY5211Import.MELDALIA_CO_CheckCounterStatus(this._devHandle.Handle, this._channelID, out pulsesTransfered, out counterUnderflow);
                if (SolbeNor.Success != err)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CheckBufferFailed, string.Format("Check counter status failed, error code = {0}", err));
                }

                // A finite Single train is done once all its pulses are sent; the buffered modes
                // need all samples up to SamplesToUpdate transferred and the counter status
                // showing underflow.
                if (Mode == COMode.Single ? pulsesTransfered >= (UInt32)_pulse.Count : (UInt64)this.SamplesToUpdate <= samplesTransfered && counterUnderflow == true)
                {
                    // Example: Single with Count 50 returns once 50 or more pulses are reported,
                    // while Finite with 100 staged samples needs at least 100 transferred samples
                    // and the counter underflow flag set. IsRuning stays true here; only Stop
                    // clears it.
                    return true;
                }

                Thread.Sleep(20);
            }
            return false;
        }

        ~JY5211COTask()
        {
            // Undoes only the bookkeeping, that is the onboard registrations and the running-task
            // entry, and issues no native stop. It is skipped once the device handle is zero.
            if (this.Device != null && this.Device.Handle != IntPtr.Zero)
            {
                ReleaseOnboardItems();
                this.Device.RemoveRuningTask(this.GetHashCode());
            }
        }
        #region 内部成员
        /// <summary>
        /// Checks run in this order. Single mode needs a stored pulse; other modes need staged data
        /// and the internal 200 MHz timebase. Finite and wrapping groups must fit in 64 MiB, and
        /// buffered groups need at least 2 samples. The reference PLL must be locked, and any
        /// synchronized topology needs PXIe_Clk100 as its reference.
        /// </summary>
        void ChenckParam()
        {
            if (this.Mode == COMode.Single && _pulse == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "Pulses to be send can not been null in single mode.");
            }
            if (this.Mode != COMode.Single && _alreadyWriteDataBeforeStart == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoValidDataHasWritten, "Valid data need to be written before starting the task when it's not in single mode.");
            }

            if (Mode != COMode.Single && Timebase.Source != COTimebaseSource.Internal200MHz)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid, "For non-Single mode, only internal 200MHz timebase can be used.");
            }

            // At 12 bytes per sample the limit is 67108864 / 12 = 5592405 samples: 5592405 * 12 =
            // 67108860 passes and 5592406 * 12 = 67108872 throws. WriteData caps the count at
            // 16,000,000, so the product stays within Int32.
            if (this.Mode == COMode.Finite || this.Mode == COMode.ContinuousWrapping)
            {
                //最大采样数Limit:64 * 1024 * 1024 / this.SizeOfSample
                if (this._samplesToWrite * this.SizeOfSample >= 64 * 1024 * 1024)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.PointInvalidInFiniteMode, string.Format("Requeste buffer length (samples to update) exceeds the limit of {0} samples.", 64 * 1024 * 1024 / this.SizeOfSample));
                }
            }

            if (Mode == COMode.ContinuousNoWrapping)
            {
                if (_samplesToWrite < 2)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "At least 2 samples must be written before starting the task when the mode is continuous non-wrapping.");
                }

            }
            else if (Mode == COMode.ContinuousWrapping || Mode == COMode.Finite)
            {
                if (_samplesToWrite < 2)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "At least 2 samples must be written before starting the task when the mode is finite or continuous wrapping.");
                }
            }

            if (!this.Device.ReferenceClock.Locked)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "The PLL is unlocked. Please check the reference clock configuration");
            }
            if (this.Sync.Topology != SyncTopology.Independent)
            {
                if (this.Device.ReferenceClock.ActualSource != ReferenceClockSource.PXIe_Clk100)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.SyncParameterInvalid, "To enable multi-card synchronization, PXIe_Clk100 must be used as the reference clock source");
                }
            }
        }

        /// <summary>
        /// Claims each onboard item this start uses, under this object's hash code. These are the
        /// output terminal and the counter, the digital trigger input unless the task is a sync
        /// slave, the external clock terminal, and the sync trigger route as master or slave. The
        /// last argument is true for the output terminal, the counter and the master route.
        /// </summary>
        void ApplyOnboardItems()
        {
            this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)this.OutputTerminal, this.GetHashCode(), true);
            this.Device.ResourceManager.Register(OnboardItemType.Counter, (Int32)this.ChannelID, this.GetHashCode(), true);

            if (this.Trigger.Type == COTriggerType.Digital && this.Sync.Topology != SyncTopology.Slave)
            {
                this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)this.Trigger.Digital.Source, this.GetHashCode(), false);
            }
            if (this.Timebase.Source == COTimebaseSource.External)
            {
                this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)this.Timebase.External.Terminal, this.GetHashCode(), false);
            }
            if (Sync.Topology == SyncTopology.Master)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)this.Sync.TriggerRouting, this.GetHashCode(), true);
            }
            else if (Sync.Topology == SyncTopology.Slave)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)this.Sync.TriggerRouting, this.GetHashCode(), false);
            }
        }

        /// <summary>
        /// 致空上述函数写入的项目
        /// </summary>
        void ReleaseOnboardItems()
        {
            // Mirrors ApplyOnboardItems condition for condition, reading the current properties.
            // Changing Trigger, Timebase or Sync between Start and Stop therefore changes which
            // items are logged out, and both methods must be kept in step when an item is added.
            if (Device == null) return;

            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)this.OutputTerminal, this.GetHashCode());
            Device.ResourceManager.Logout(OnboardItemType.Counter, (Int32)this.ChannelID, this.GetHashCode());

            if (this.Trigger.Type == COTriggerType.Digital && this.Sync.Topology != SyncTopology.Slave)
            {
                this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)this.Trigger.Digital.Source, this.GetHashCode());
            }
            if (this.Timebase.Source == COTimebaseSource.External)
            {
                this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)this.Timebase.External.Terminal, this.GetHashCode());
            }
            if (Sync.Topology == SyncTopology.Master)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)this.Sync.TriggerRouting, this.GetHashCode());
            }
            else if (Sync.Topology == SyncTopology.Slave)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)this.Sync.TriggerRouting, this.GetHashCode());
            }
        }

        #endregion

    }
}
