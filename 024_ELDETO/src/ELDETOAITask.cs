using System;
using System.Collections.Generic;
using System.Linq;
using VALDERIX;

namespace ELDETO
{
    using ELDETO.AITask;
    using ELDETO.Source.Task.AITask;

    /// <summary>
    /// 模拟输入任务控制类.
    /// <para xml:space="preserve">Analog input task controller.</para>
    /// </summary>
    public sealed class ELDETOAITask
    {
        private ELDETODevice _devHandle;

        /// <summary>
        /// Do the internationalization cutting.
        /// </summary>
        private I18nEntity i18n;

        /// <summary>
        /// flag for whether the task started.
        /// </summary>
        private bool _aiStarted;

        /// <summary>
        /// Memory buffer for storing data of AI Task.
        /// </summary>
        private CircularBufferEx<uint> _localBuffer;

        /// <summary>
        /// Repesent the state of the task, whether done.
        /// </summary>
        private bool _taskDone;

        /// <summary>
        /// 采集需要的参数.
        /// </summary>
        private TaskConfiguration taskConfig;

        /// <summary>
        /// 直接进行参数操作，与dll交互的类
        /// </summary>
        private TaskModule taskModule;

        private WaitEvent _waitUntilDoneEvent;
        private int _samplesFetchedPerChannel;

        private object _waitLock = new object();

        /// <summary>
        /// Queue for collecting wait events.
        /// </summary>
        private Queue<WaitEvent> _eventQueue;

        /// <summary>
        /// Size of underlying buffer of the device in samples(per channel).
        /// Default to be 20 secs data to be hold.
        /// </summary>
        private int _bufLenInSamples;

        /// <summary>
        /// 检查类，对不符合要求的参数进行抛出.
        /// </summary>
        private TaskParamChecker taskCheck;
        private const double INIT_AI_BUF_TIME = 20;

        /// <summary>
        /// Initializes a new instance of the AITask class with specific device index
        /// </summary>
        /// <param name="boardNum">板载号</param>
        public ELDETOAITask(int boardNum)
        {
            // The instance is bound to one board through a shared device handle, so several tasks
            // on the same board number share that handle.
            this.i18n = I18nEntity.GetInstance(this);
            this._devHandle = ELDETODevice.GetInstance((ushort)boardNum);
            this.taskConfig = new TaskConfiguration(_devHandle);
            this.taskCheck = new TaskParamChecker(_devHandle, this.taskConfig, i18n);

            // 初始化速率设置由默认的模式确定，相当于一开始设置
            // _bufLenInSamples 根据当前采样率来确定的
            this._bufLenInSamples = (int)(taskConfig._adjustedSampleRate * INIT_AI_BUF_TIME);
            // This buffer is replaced in Start for finite and continuous modes, so its size here
            // only serves reads before any start.
            this._localBuffer = new CircularBufferEx<uint>();
            // Read on every wait check; the event completes once the task is marked done.
            this._waitUntilDoneEvent = new WaitEvent(() => { return _taskDone; });
            this._eventQueue = new Queue<WaitEvent>(8);
        }

        /// <summary>
        /// Gets the state of task(whether done).
        /// Indicates whether the task stops.
        /// </summary>
        private bool TaskDone
        {
            // Reads the raw flag; the setter also wakes waiters.
            get
            {
                return this._taskDone;
            }

            set
            {
                this._taskDone = value;

                // Setting done releases anyone blocked in WaitUntilDone.
                if (this._taskDone)
                {
                    this._waitUntilDoneEvent.Set();
                }
                else
                {
                    // Task开始时设置为真
                    if (this.Mode != AIMode.Single)
                    {
                        // Single mode never marks the task started here, so ReadSinglePoint will
                        // call Start again on each read until something else sets the flag.
                        this._aiStarted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the queue for collecting wait events.
        /// </summary>
        private Queue<WaitEvent> EventQueue
        {
            get
            {
                return this._eventQueue;
            }
        }

        /// <summary>
        /// Gets the channel parameter list of AI Task.
        /// </summary>
        public List<AIChannel> Channels => taskConfig.Channels;

        /// <summary>
        /// Gets or sets the acquisition mode(single point or continuous).
        /// </summary>
        public AIMode Mode
        {
            get => taskConfig._acquireMode;
            set => taskConfig._acquireMode = value;
        }

        /// <summary>
        /// 采样率，驱动会自动计算接受的值并返还.
        /// </summary>
        public double SampleRate
        {
            get => taskConfig._adjustedSampleRate;
            set => taskConfig._adjustedSampleRate = value;
        }

        /// <summary>
        /// Gets or sets the number of samples to acquire(should be set in finite mode).
        /// </summary>
        public int SamplesToAcquire
        {
            get => taskConfig._samplesToAcquire;
            set => taskConfig._samplesToAcquire = value;
        }

        /// <summary>
        /// Gets or sets size of buffer in samples.
        /// </summary>
        public int BufLenInSamples
        {
            get => _bufLenInSamples;
            // The write is atomic, but the new size only takes effect at the next Start, when the
            // buffer is rebuilt.
            set => System.Threading.Interlocked.Exchange(ref _bufLenInSamples, value);
        }

        /// <summary>
        /// Gets the number of available samples in data buffer.
        /// </summary>
        public int AvailableSamples => _localBuffer.NumOfElement / taskConfig.ChannelCount;

        /// <summary>
        /// Gets or sets the edge to generate clocks.
        /// </summary>
        public AIClockEdge ClockEdge
        {
            get => taskConfig._clockEdge;
            set => taskConfig._clockEdge = value;
        }

        /// <summary>
        /// Add Analog Input channel to ELDETOAITask
        /// </summary>
        /// <param name="channelID">The channel which will be added</param>
        /// <param name="type">The source mode(differential or Single-Ended)</param>
        /// <param name="rangeLow">The range minimum of the channel</param>
        /// <param name="rangeHigh">The range maximum of the channel</param>
        /// <param name="mvagStage">Moving average filter stages number</param>
        /// <exception cref="ArgumentException">
        /// Thrown when at least one of SolbeNorCode.ChannelConflict or SolbeNorCode.InvalidSysPara or SolbeNorCode.InvalidPara occurred.<para />
        /// ChannelConflict: the differential channel pair conflicts with single-ended channel<para />
        /// InvalidSysPara: the minimum input range exceeds maximum<para />
        /// InvalidPara: there is not a valid channel exists.
        /// </exception>
        public void AddChannel(
            int channelID,
            ChannelType type,
            double rangeLow = -2.5,
            double rangeHigh = 2.5,
            MovingAverageStage mvagStage = MovingAverageStage.Disable)
        {
            this.taskCheck.AddChannelCheck(channelID, rangeHigh, rangeLow);
            this.taskConfig.AddChannel(channelID, type, rangeLow, rangeHigh, mvagStage);
        }

        /// <summary>
        /// Add Analog Input channel to ELDETOAITask
        /// </summary>
        /// <param name="channelsID">The channel array which will be added</param>
        /// <param name="type">The source mode(differential or Single-Ended)</param>
        /// <param name="rangeLow">The range minimum of the channel</param>
        /// <param name="rangeHigh">The range maximum of the channel</param>
        /// <param name="mvagStage">Moving average filter stages number</param>
        /// <exception cref="ArgumentException">
        /// Thrown when at least one of SolbeNorCode.ChannelConflict or SolbeNorCode.InvalidSysPara or SolbeNorCode.InvalidPara occurred.<para />
        /// ChannelConflict: the differential channel pair conflicts with single-ended channel<para />
        /// InvalidSysPara: the minimum input range exceeds maximum<para />
        /// InvalidPara: there is not a valid channel exists.
        /// </exception>
        public void AddChannel(
            int[] channelsID,
            ChannelType type,
            double rangeLow = -2.5, double rangeHigh = 2.5,
            MovingAverageStage mvagStage = MovingAverageStage.Disable)
        {
            this.taskCheck.AddChannelCheck(channelsID, rangeHigh, rangeLow);
            foreach (int id in channelsID)
            {
                this.taskConfig.AddChannel(id, type, rangeLow, rangeHigh, mvagStage);
            }
        }

        /// <summary>
        /// Remove Analog Input channel from ELDETOAITask.
        /// <para xml:space="preserve">Note: when all channels are cleared, AI Task will not run.
        /// Must add channel again.</para>
        /// </summary>
        /// <param name="channelID">
        /// The channel which will be removed
        /// If channelID is -1, all input channels will be removed.
        /// </param>
        public void RemoveChannel(int channelID)
        {
            // 兼容转换卡的代码，对-1设置，清空所有通道的设置
            if (channelID == -1)
            {
                JYLog.Print("Clear All AI Channels!");
                this.taskConfig.ClearChannels();
            }
            else
            {
                this.taskConfig.RemoveChannel(channelID);
            }
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadData(ref double[,] buf, int timeout)
        {
            // Rows of the array are samples per channel; columns are channels.
            int samplesToAcq = buf.GetLength(0);    // 指定读多少个通道样本
            this.ReadData(ref buf, samplesToAcq, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // 对传入的buffer的维度进行检查
            this.taskCheck.CheckBufLength(buf.GetLength(0), buf.GetLength(1), samplesPerChannel);

            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 读取的操作是从内存中读取数据并返回，线程安全处理，在线程安全中做任务的可用性判断
            this.ReadDataThreadSafe(ref buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadData(ref double[] buf, int timeout)
        {
            this.taskCheck.CheckIfChannelConfigured();
            // Integer division drops a partial frame: a 10-element buffer with 3 channels reads 3
            // samples per channel and leaves the last element untouched.
            int samplesToAcq = buf.GetLength(0) / this.Channels.Count; // 指定读多少个通道样本
            this.ReadData(ref buf, samplesToAcq, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            this.taskCheck.CheckBufLength(buf.Length, samplesPerChannel);

            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 统一转成写入多维数组的转换函数
            double[,] dBuffer = new double[samplesPerChannel, this.Channels.Count];
            this.ReadDataThreadSafe(ref dBuffer, samplesPerChannel, timeout);
            // BlockCopy counts bytes: 100 samples on 4 channels copies 100 * 4 * 8 = 3200 bytes.
            System.Buffer.BlockCopy(dBuffer, 0, buf, 0, samplesPerChannel * this.Channels.Count * sizeof(double));
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 读取的操作是从内存中读取数据并返回，线程安全处理，在线程安全中做任务的可用性判断
            this.ReadDataThreadSafe(buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// All read paths share one lock, so only one reader waits and consumes buffer data at a
        /// time; Start also takes this lock.
        /// </summary>
        private void ReadDataThreadSafe(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // 这是最小单位，再上去的任务操作先互斥，传参，内存转换，后读取
            lock (this._waitLock)
            {
                // 等待函数
                WaitEvent readDataWaitEvent = new WaitEvent(() =>
                {
                    // The wait ends when enough samples exist or the task has finished, so a
                    // finished task can release a read with fewer samples than asked.
                    return this.TaskDone || !(this.AvailableSamples < samplesPerChannel);
                });
                // On timeout nothing is consumed from the buffer and a TimeOut exception is
                // thrown.
                if (!readDataWaitEvent.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, i18n.GetStr("AITask.ReadTimeOut"));
                }

                // 根据前面的结果，可用样本是充足的或者不相关的
                this.taskCheck.CheckIfBufDataEnoughWhenTaskOver(samplesPerChannel, AvailableSamples);
                this.taskModule.ReadData(buf, samplesPerChannel);
            }
        }

        private void ReadDataThreadSafe(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // 这是最小单位，再上去的任务操作先互斥，传参，内存转换，后读取
            lock (this._waitLock)
            {
                // 等待函数
                WaitEvent readDataWaitEvent = new WaitEvent(() =>
                {
                    return this.TaskDone || !(this.AvailableSamples < samplesPerChannel);
                });
                if (!readDataWaitEvent.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, i18n.GetStr("AITask.ReadTimeOut"));
                }

                // 根据前面的结果，可用样本是充足的或者不相关的
                this.taskCheck.CheckIfBufDataEnoughWhenTaskOver(samplesPerChannel, AvailableSamples);
                this.taskModule.ReadData(ref buf, samplesPerChannel);
            }
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadRawData(ref uint[,] buf, int timeout)
        {
            int samplesToAcq = buf.GetLength(0);    // 指定读多少个通道样本
            this.ReadRawData(ref buf, samplesToAcq, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadRawData(ref uint[,] buf, int samplesPerChannel, int timeout)
        {
            // 对传入的buffer的维度进行检查
            this.taskCheck.CheckBufLength(buf.GetLength(0), buf.GetLength(1), samplesPerChannel);

            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 读取的操作是从内存中读取数据并返回，线程安全处理，在线程安全中做任务的可用性判断
            this.ReadRawDataThreadSafe(ref buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadRawData(ref uint[] buf, int timeout)
        {
            this.taskCheck.CheckIfChannelConfigured();
            // Same frame rule as the double overload: leftover elements beyond whole frames are
            // not read.
            int samplesToAcq = buf.Length / this.Channels.Count; // 指定读多少个通道样本
            this.ReadRawData(ref buf, samplesToAcq, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadRawData(ref uint[] buf, int samplesPerChannel, int timeout)
        {
            this.taskCheck.CheckBufLength(buf.Length, samplesPerChannel);

            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 读取的操作是从内存中读取数据并返回，线程安全处理，在线程安全中做任务的可用性判断
            this.ReadRawDataThreadSafe(ref buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// Read raw uint32 data.
        /// </summary>
        /// <param name="buf">The return buffer contains raw uint32 data.</param>
        /// <param name="samplesPerChannel">An Int64 that represents the number of samples to read on each channel.</param>
        /// <param name="timeout">An Int32 that represents the timeout.</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // 读取功能的检查
            this.taskCheck.ReadDataCheck(samplesPerChannel, this._localBuffer.BufferSize, this.AvailableSamples);

            // 读取的操作是从内存中读取数据并返回，线程安全处理，在线程安全中做任务的可用性判断
            this.ReadRawDataThreadSafe(buf, samplesPerChannel, timeout);
        }

        private void ReadRawDataThreadSafe(ref uint[,] buf, int samplesPerChannel, int timeout)
        {
            // 这是最小单位，再上去的任务操作先互斥，传参，内存转换，后读取
            lock (this._waitLock)
            {
                // 等待函数
                WaitEvent readDataWaitEvent = new WaitEvent(() =>
                {
                    return this.TaskDone || !(this.AvailableSamples < samplesPerChannel);
                });
                if (!readDataWaitEvent.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, i18n.GetStr("AITask.ReadTimeOut"));
                }

                // 根据前面的结果，可用样本是充足的或者不相关的
                this.taskCheck.CheckIfBufDataEnoughWhenTaskOver(samplesPerChannel, AvailableSamples);
                this.taskModule.ReadRawData(ref buf, samplesPerChannel);
            }
        }

        private void ReadRawDataThreadSafe(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // 这是最小单位，再上去的任务操作先互斥，传参，内存转换，后读取
            lock (this._waitLock)
            {
                // 等待函数
                WaitEvent readDataWaitEvent = new WaitEvent(() =>
                {
                    return this.TaskDone || !(this.AvailableSamples < samplesPerChannel);
                });
                if (!readDataWaitEvent.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, i18n.GetStr("AITask.ReadTimeOut"));
                }

                // 根据前面的结果，可用样本是充足的或者不相关的
                this.taskCheck.CheckIfBufDataEnoughWhenTaskOver(samplesPerChannel, AvailableSamples);
                this.taskModule.ReadRawData(buf, samplesPerChannel);
            }
        }

        private void ReadRawDataThreadSafe(ref uint[] buf, int samplesPerChannel, int timeout)
        {
            // 这是最小单位，再上去的任务操作先互斥，传参，内存转换，后读取
            lock (this._waitLock)
            {
                // 等待函数
                WaitEvent readDataWaitEvent = new WaitEvent(() =>
                {
                    return this.TaskDone || !(this.AvailableSamples < samplesPerChannel);
                });
                if (!readDataWaitEvent.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, i18n.GetStr("AITask.ReadTimeOut"));
                }

                // 根据前面的结果，可用样本是充足的或者不相关的
                this.taskCheck.CheckIfBufDataEnoughWhenTaskOver(samplesPerChannel, AvailableSamples);
                this.taskModule.ReadRawData(ref buf, samplesPerChannel);
            }
        }

        /// <summary>
        /// 单点读取功能，已配置模式确定，默认为连读模式.
        /// </summary>
        /// <param name="buffer">单次读到的数据.</param>
        public void ReadSinglePoint(ref double[] buffer)
        {
            // 如果没有启动AI，默认全部开启，全部时更加耗费资源，但是使用方法简单，不易出错
            if (!this._aiStarted)
            {
                // Reading a single point before Start starts the task implicitly.
                this.Start();
            }

            this.taskCheck.ReadSingleDataCheck(buffer.Length);
            // Locks the task object, not the read lock, so single-point reads are serialized only
            // against each other.
            lock (this)
            {
                // The caller's array is handed over as the target, so results land directly in it.
                this.taskConfig.singlePointBuffer = buffer;
                this.taskModule.ReadSingleData();
            }
        }

        /// <summary>
        /// 数值形式返回，单点读取功能，已配置模式确定，默认为连读模式.
        /// </summary>
        /// <param name="readValue">读取的数据值.</param>
        public void ReadSinglePoint(ref double readValue)
        {
            // 如果没有启动AI，默认全部开启，全部时更加耗费资源，但是使用方法简单，不易出错
            if (!this._aiStarted)
            {
                this.Start();
            }

            this.taskCheck.ReadSingleDataCheck(1); // 数值读取只接受一个参数
            lock (this)
            {
                // A one-element array is used; the single check above accepts only one value.
                this.taskConfig.singlePointBuffer = new double[1];
                this.taskModule.ReadSingleData();
                readValue = this.taskConfig.singlePointBuffer[0];   // 返回只有一个数据的内容
            }
        }

        /// <summary>
        /// Blocks for the specified time until the task is finished.<para />
        /// Useful when performing finite acquisition.
        /// </summary>
        /// <param name="timeout">
        /// An Int32 that specifies the amount of time to wait in milliseconds for the task to complete.
        /// </param>
        public bool WaitUntilDone(int timeout)
        {
            // Returns at once when already done, without queuing a wait.
            if (this._taskDone)
            {
                return true;
            }

            // Returns false on timeout rather than throwing, unlike the read methods.
            if (!this._waitUntilDoneEvent.EnqueueWait(EventQueue, timeout))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start the AI Task.
        /// </summary>
        public void Start()
        {
            // 锁局部采集参数，防止被修改
            lock (this._waitLock)
            {
                // 解除样本读取获取帧
                this._samplesFetchedPerChannel = 0;

                // 开始任务的检查
                this.taskCheck.StartTaskCheck(this._bufLenInSamples);

                // 将相关参数传入采样参数处理类中，独立处理，并返回可用状态
                this.taskModule = new TaskModule(this._devHandle, this.taskConfig, this.taskCheck);

                // 清空并且开拓新的local缓冲区, 阻塞，驱动暂时存在缺陷，阻塞可能导致后面任务的阻塞
                InitLocalBuffer();
                this.taskModule.StartTask(this._localBuffer, this);
                this._aiStarted = true;

                this._devHandle.AIReserved = true;
                // Cleared last so the started flag and reservation are already set when waiters
                // are re-armed.
                this.TaskDone = false;
            }
        }

        /// <summary>
        /// 初始化缓冲区.
        /// </summary>
        private void InitLocalBuffer()
        {
            // A non-positive length falls back to 20 seconds of data at the current rate: 1000 S/s
            // gives 20000 samples per channel.
            if (this._bufLenInSamples <= 0)
            {
                this._bufLenInSamples = (int)(INIT_AI_BUF_TIME * SampleRate);
            }

            // 如果采集模式为连续或者有限，需要重新开辟内存，并且采用循环使用的方式
            if (Mode == AIMode.Finite || Mode == AIMode.Continuous)
            {
                // Total size is per-channel length times channel count, since samples are stored
                // one frame of all channels at a time.
                this._localBuffer = new CircularBufferEx<uint>(this._bufLenInSamples * (Channels.Count));  // 通道是传一组数据，最好搞成组为单位
            }
        }

        /// <summary>
        /// 停止AI Task.
        /// </summary>
        public void Stop()
        {
            // Stop catches driver and runtime exceptions and only logs them, so it never throws to
            // the caller.
            try
            {
                // 过滤停止的操作，防止锁卡，不防止会报错
                lock (this.taskModule)
                {
                    // A second Stop, or one before Start, returns without touching the hardware.
                    if (!this._aiStarted)
                    {
                        return;
                    }

                    // The field is set directly, bypassing the TaskDone setter, so this path does
                    // not signal the done event.
                    this._taskDone = true;
                    this._aiStarted = false;

                    this._devHandle.AIReserved = false;
                    this.taskModule.StopTask();
                }
            }
            catch (JYDriverException e)
            {
                JYLog.Print("Stop task raise JYDriverException, Msg={0}", e.Message);
            }
            catch (System.Exception e)
            {
                JYLog.Print("Stop task raise Runtime Exception, Msg={0}", e.Message);
            }
        }

        /// <summary>
        /// Convert status of WaitEven to Set, Since The task might be closed by others.
        /// </summary>
        internal void ActivateWaitEvents()
        {
            // The count is taken up front so events re-queued below are not examined again in the
            // same pass.
            int c = this.EventQueue.Count;
            for (int i = 0; i < c; i++)
            {
                WaitEvent waitEvent = this.EventQueue.Dequeue();
                if (waitEvent.IsEnabled)
                {
                    // Once the task is done every enabled waiter is released; disabled events are
                    // dropped from the queue.
                    if (this.TaskDone || waitEvent.ConditionHandler())
                    {
                        waitEvent.Set();
                    }
                    else
                    {
                        this.EventQueue.Enqueue(waitEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Finalizes an instance of the AITask class.
        /// </summary>
        ~ELDETOAITask()
        {
            // A started task is stopped on finalization so the device reservation is released.
            if (this._aiStarted)
            {
                this.Stop();
            }
        }
    }
}
