/*
 * Runs analog-input acquisition on one board through the PXI62022Import native calls and hands the
 * samples to callers as raw 16-bit values or as volts. Properties and AddChannel only store
 * settings. Start applies them: AIConfig programs the channels, clock and trigger, ConfigContAcq
 * pins one or two managed buffers and registers them with the driver, and then a background thread
 * is started. That thread polls FetchBuffer, copies each ready block into the circular
 * _localBuffer and wakes waiting readers through ActivateWaitEvents. ReadRawData overloads wait
 * and dequeue, and ReadData overloads also scale by range code. A finite run ends on the thread,
 * which sets TaskDone and runs Stop on another thread; errors raised there are rethrown by the
 * next public call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using VALDERIX;

namespace JYPXI62022
{
    /// <summary>
    /// JYPXI62022 AI任务类
    /// 针对MS_PXI62022板卡的AI任务类
    /// 本类提供创建AI任务、配置相应属性、调用AI任务，连续采集、单点采集、停止AI任务相关API的接口类
    /// <example>
    /// 连续AI采集代码例程
    /// <code>
    /// void main()
    /// {
    ///    var _aiTask = new JYPXI62022AITask(0);
    ///    _aiTask.Mode = AIMode.Continuous;
    ///    _aiTask.SampleRate = 5000;
    ///    _aiTask.SamplesToAcquire = 10000;
    ///    _aiTask.Start();
    ///    var sample_buff = new double[AI_SAMPLE_POINTS];
    ///    for (int i = 0; i &lt; 8; i++)
    ///    {
    ///        try
    ///        {
    ///            _aiTask.ReadData(ref sample_buff);
    ///            Console.WriteLine("读取数据成功...");
    ///        }
    ///        catch (Exception e)
    ///        {
    ///            sample_buff = null;
    ///            Console.WriteLine(e.Message);
    ///            Console.ReadKey();
    ///            return;
    ///        }
    ///        Console.WriteLine(sample_buff[0]);
    ///    }
    ///    Console.WriteLine("读取数据成功!");
    ///    _aiTask.Stop();
    ///    Console.WriteLine("AI舱体停止采集!");
    ///    Console.ReadKey();
    /// }
    /// </code>
    /// 单点AI采集代码例程
    /// <code>
    /// void main()
    /// {
    ///    var _aiTask = new JYPXI62022AITask(0);
    ///	   _aiTask.AddChannel(12, 0, 10);
    ///    _aiTask.Mode = AIMode.SinglePoint;
    ///    _aiTask.SampleRate = 5000;
    ///    _aiTask.Start();
    ///    var sample_buff = new double[AI_SAMPLE_POINTS];
    ///    try
    ///    {
    ///  	   for (int i = 0; i &lt; 8; i++)
    ///     	{
    ///    	     _aiTask.ReadSinglePoint(ref sample_buff);
    ///         	 Console.WriteLine("读取数据成功...");
    ///       	 Console.WriteLine("Data[{0},{1},{2}]={3}", i, 0, 0, sample_buff[i]);
    ///     	}
    ///	}
    ///	catch (Exception e)
    ///    {
    ///         sample_buff = null;
    ///         Console.WriteLine(e.Message);
    ///         Console.ReadKey();
    ///         return;
    ///    }
    ///    Console.WriteLine("读取数据成功!");
    ///    Console.WriteLine("AI舱体停止采集!");
    ///    Console.ReadKey();
    /// }
    /// </code>
    /// </example>
    /// </summary>
    public sealed class JYPXI62022AITask
    {
        //设备句柄
        private JYPXI62022Device _devHandle;

        // 双缓冲每块缓冲区长度系数
        private const double _doubleBufferLength = (double)1 / 10;

        //内存对齐尺寸
        private const int _alignByte = 8;

        //任务是否启动
        private bool _aiStarted = false;

        //本地缓冲
        private CircularBufferEx<short> _localBuffer;

        // 线程
        private Thread _thdAcquireData;
        // The Stop the acquisition thread started when the run ended; the next Start waits for it.
        private IAsyncResult _pendingStop;

        //线程异常
        private JYDriverThreadExceptionManager _threadException;

        //任务是否结束
        private bool _taskDone = true;

        //板卡通道数组
        private ushort[][] _channelsArray;

        //量程数组
        private ushort[][] _rangesArray;

        // 读取一个点缓冲
        private ushort[][] _channelValuesArray;
        //AI 任务结束事件
        private WaitEvent _waitUntilDoneEvent;

        //获取数据的点数
        private int _samplesFetchedPerChannel = 0;
        // 是否是双缓冲模式
        private bool _enableAIDbfMode = false;
        // 硬件双缓冲大小
        private uint _AIDoubleBuffSize = 0;
        // 使能重触发
        private bool _enableRetrigger = false;
        // 使能预触发
        private bool _enablePretrigger = false;

        // 双缓冲内存
        private IntPtr _readbuffer0 = IntPtr.Zero;
        /// <summary>
        /// Address of _buffer0 moved up to the next multiple of _alignByte. This is the address
        /// registered with D2K_AI_ContBufferSetup and the one FetchBuffer hands to the acquisition
        /// thread, so the driver and the local copy both use it, never _readbuffer0.
        /// </summary>
        private IntPtr _readbufferAligned0 = IntPtr.Zero;
        /// <summary>
        /// Keeps _buffer0 pinned so its address stays valid while the driver writes into it; Stop
        /// frees this handle after the acquisition thread has exited.
        /// </summary>
        private GCHandle _buffer0GCHandle1;
        /// <summary>
        /// Allocated with _alignByte / sizeof(Int16) = 4 extra elements (8 bytes), which is the
        /// largest shift the alignment step in ConfigContAcq can add, so the aligned pointer still
        /// has a full block of room behind it.
        /// </summary>
        private Int16[] _buffer0 = null;
        /// <summary>
        /// Buffer id returned by the driver when _buffer0 is registered; Start passes it to
        /// D2K_AI_ContReadMultiChannels as the buffer the run begins with.
        /// </summary>
        private ushort _bufferId0;
        /// <summary>
        /// Second buffer set. ConfigContAcq allocates, pins and registers it only in double-buffer
        /// mode, and Stop frees _buffer1GCHandle1 only when _enableAIDbfMode is set, so the two
        /// must stay paired.
        /// </summary>
        private IntPtr _readbuffer1 = IntPtr.Zero;
        private IntPtr _readbufferAligned1 = IntPtr.Zero;
        private GCHandle _buffer1GCHandle1;
        private Int16[] _buffer1 = null;
        private ushort _bufferId1;
        // 环形的方式使用硬件双缓冲
        private ushort _bufIdx = 0;
        // 重触发模式下最后一块缓冲区索引
        private uint _lastRdyIdx = 0;

        // 消息队列
        private Queue<WaitEvent> _eventQueue;

        //溢出标志
        private bool _isOverflow = false;
        /// <summary>
        /// 任务通道配置列表
        /// </summary>
        private readonly List<AIChannel> _channels;

        /// <summary>
        /// 模式
        /// </summary>
        private AIMode _acqMode;

        /// <summary>
        /// 实际采样速率
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// 计划采样点数
        /// </summary>
        private int _samplesToAcquire;
        /// <summary>
        /// 缓冲区中的无损点数量
        /// </summary>
        private int _bufLenInSamples;
        /// <summary>
        /// 可读取的无损点数量
        /// </summary>
        private int _availableSamples;
        /// <summary>
        /// 时钟源
        /// </summary>
        private AIClockSource _clkSrc;
        // 等待锁
        private object _waitLock = new object();

        //触发对象  
        private AITrigger _triggerParam = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0, 0);
        //时钟边沿
        private AIClockEdge _clkEdge;

        /// <summary>
        /// 创建AI任务方法
        /// <param name="boardNum">板卡id</param>
        /// <seealso cref="JYPXI62022AITask(int boardNum)"/>
        /// </summary>
        public JYPXI62022AITask(int boardNum)
        {
            // GetInstance gives the device object for this board number; a null result means the
            // board cannot be used, so construction stops with an exception before any other field
            // depends on _devHandle.
            _devHandle = JYPXI62022Device.GetInstance((ushort)boardNum);
            if (_devHandle == null)
                throw new Exception("初始化失败，请检查板卡号或硬件连接！");
            
            // Goes through the SampleRate setter, which quantizes the rate against BoardClkRate,
            // so _devHandle has to be assigned before this line.
            SampleRate = 1000;
            // Defaults give a finite run of 1000 samples per channel on the internal clock with an
            // immediate start; no channels exist yet, so AddChannel must be called before Start or
            // any read.
            _samplesToAcquire = 1000;
            _acqMode = AIMode.Finite;
            _channels = new List<AIChannel>();
            _clkSrc = AIClockSource.Internal;
            _clkEdge = AIClockEdge.Rising;
            Trigger.Type = AITriggerType.Immediate;

            // Zero tells Start to choose a local buffer length from the sample rate.
            _bufLenInSamples = 0;

            // Small starting capacity; Start replaces the buffer whenever its capacity differs
            // from _bufLenInSamples times the channel count.
            _localBuffer = new CircularBufferEx<Int16>(10);
            _samplesFetchedPerChannel = 0;
            // One array per possible channel count, where index n-1 holds n entries.
            // GetChannelArray, GetRangeArray and ReadSinglePoint pick the one matching the current
            // count, so the driver receives an array of exactly that length without a new
            // allocation on each call.
            _channelsArray = new ushort[_devHandle.DiffChannelCount][];
            for (int channelCount = 1; channelCount <= _devHandle.DiffChannelCount; channelCount++)
            {
                _channelsArray[channelCount - 1] = new ushort[channelCount];
            }

            // Same per-count layout, used by GetRangeArray for the range codes.
            _rangesArray = new ushort[_devHandle.DiffChannelCount][];
            for (int channelCount = 1; channelCount <= _devHandle.DiffChannelCount; channelCount++)
            {
                _rangesArray[channelCount - 1] = new ushort[channelCount];
            }

            // Same per-count layout, receiving the raw single-point values from
            // D2K_AI_SimuReadChannel.
            _channelValuesArray = new ushort[_devHandle.DiffChannelCount][];
            for (int channelCount = 1; channelCount <= _devHandle.DiffChannelCount; channelCount++)
            {
                _channelValuesArray[channelCount - 1] = new ushort[channelCount];
            }

            // WaitUntilDone waits on this event; its condition reads _taskDone, and the TaskDone
            // setter signals it when the run ends.
            _waitUntilDoneEvent = new WaitEvent(() => _taskDone);

            // Pending reader waits. Readers add their WaitEvent here and the acquisition thread
            // re-checks every entry after each poll.
            _eventQueue = new Queue<WaitEvent>(8);

            // Collects exceptions raised on the acquisition thread or in the asynchronous Stop so
            // that public methods can rethrow them with ReportThreadExceptions.
            _threadException = new JYDriverThreadExceptionManager();

            Sync = new AISync();
        }

        /// <summary>
        /// Wrapper over _taskDone used by the acquisition thread and the readers. Stop writes the
        /// field directly, so only writes through this property signal _waitUntilDoneEvent.
        /// </summary>
        private bool TaskDone
        {
            get { return _taskDone; }
            set
            {
                // Setting true releases WaitUntilDone. Setting false marks the task as started for
                // buffered modes; in single-point mode Start and Stop set _aiStarted themselves.
                _taskDone = value;
                if (_taskDone)
                    _waitUntilDoneEvent.Set();
                else
                {
                    if (Mode != AIMode.SinglePoint)
                    {
                        _aiStarted = true;
                    }
                }
            }
        }
        // 消息队列
        private Queue<WaitEvent> EventQueue
        {
            get { return _eventQueue; }
        }
        /// <summary>
        /// task通道对象只读列表
        /// </summary>
        public List<AIChannel> Channels
        {
            // Returns the list the task itself uses, not a copy. Its order is the scan order sent
            // to the driver by GetChannelArray and the column order of every read result.
            get
            {
                return (_channels);
            }
        }
        /// <summary>
        /// 获取或设置采集模式
        /// </summary>
        /// 设置模式
        /// <value>
        ///   <c>连续&lt;有限&gt;&段</c></value>
        public AIMode Mode
        {
            // Read by Start, AIConfig and ConfigContAcq and checked again by each read call, so it
            // should be set before Start.
            get { return (_acqMode); }
            set { _acqMode = value; }
        }
        /// <summary>
        /// 采样频率
        /// </summary>
        public double SampleRate
        {
            get { return (_adjustedSampleRate); }
            set
            {
                // The requested rate becomes an integer divider of BoardClkRate and the stored
                // rate is BoardClkRate divided by that divider. For example, with a clock of
                // 40,000,000 and a request of 3000, the divider is 13333 and the stored rate is
                // about 3000.08; the value read back can therefore differ from the value set.
                int temp = (int)(_devHandle.BoardClkRate / value);
                _adjustedSampleRate = _devHandle.BoardClkRate / temp;
            }
        }
        /// <summary>
        /// 采样数
        /// </summary>
        public int SamplesToAcquire
        {
            // For finite runs this is the per-channel count the run ends at; with retrigger it is
            // the length of each record.
            get { return (_samplesToAcquire); }
            set { _samplesToAcquire = value; }
        }

        /// <summary>
        /// 获取或设置缓冲区大小
        /// <para> 如果任务需要使用DMA传输模式，请使用单任务模式</para>
        /// </summary>
        public int BufLenInSamples
        {
            // Zero means Start chooses SampleRate times 5; a nonzero value below half the sample
            // rate makes Start throw. Stop resets the field to zero, so the value has to be set
            // again before every run.
            get { return _bufLenInSamples; }
            set
            {
                Interlocked.Exchange(ref _bufLenInSamples, value);
            }
        }
        /// <summary>
        /// 本地缓冲区可用数据量
        /// 可读取的无损点数量
        /// </summary>
        /// <value>
        /// 可用样点数
        /// </value>
        public int AvailableSamples
        {
            // Counts whole scans, dividing the stored values by the channel count; 3000 stored
            // values on 3 channels give 1000. It needs at least one channel configured.
            get { return _localBuffer.NumOfElement / _channels.Count; }
        }

        /// <summary>
        /// 设置或获取时钟源
        /// 采样时钟可能会从板卡外部引入
        /// </summary>
        public AIClockSource ClockSource
        {
            // Read by AIConfig at Start to pick the clock-source bits; changes after Start have no
            // effect on the running task.
            get { return _clkSrc; }
            set { _clkSrc = value; }
        }

        /// <summary>
        /// AI主从同步参数
        /// </summary>
        public AISync Sync { get; }
        /// <summary>
        /// 得到/设置trigger的边沿
        /// </summary>
        /// <value>
        /// 触发边沿
        /// </value>
        public AIClockEdge ClockEdge
        {
            // Stored only; AIConfig builds its edge bits from Trigger.Digital.Edge instead.
            get { return _clkEdge; }
            set { _clkEdge = value; }
        }

        /// <summary>
        /// 开始触发的参数
        /// 不同类型板卡，不同任务时，支持的开始触发模式不同。
        /// </summary>
        /// <value>
        /// 参考<see cref="AITrigger"/>.
        /// </value>
        public AITrigger Trigger
        {
            // The object can be replaced; AIConfig also writes Type and Digital.Source into it
            // when the task is a sync slave.
            get { return _triggerParam; }
            set { _triggerParam = value; }
        }

        /// <summary>
        /// 增加AI通道
        /// </summary>
        /// <param name="channelID">物理通道号</param>
        /// <param name="rangeLow">量程低端</param>
        /// <param name="rangeHigh">量程高端</param>
        public void AddChannel(int channelID, double rangeLow, double rangeHigh)
        {
            // Channels are fixed once a run has started, because the local buffer, the scan arrays
            // and the driver's channel list were all sized from the channel count at Start.
            if (_aiStarted)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder, "AITask已经开始，不能添加通道。");
            }
            // The range is checked before the channel number, so a bad range fails even for -1;
            // GetVendorRange returns a negative code for a range outside ±10 V or with low ≥ high.
            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print("Range Check Error.");
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "量程检查错误。");
            }
            // -1 replaces the whole list with channels 0 up to DiffChannelCount-1, all sharing the
            // given range.
            if (channelID == -1)
            {
                _channels.Clear();
                int maxChannelCount = (int)_devHandle.DiffChannelCount;
                for (int count = 0; count < maxChannelCount; count++)
                {
                    var chan = new AIChannel(count, rangeLow, rangeHigh);
                    _channels.Add(chan);
                }
            }
            else if(channelID < 0 || channelID >= _devHandle.DiffChannelCount)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"通道物理序号，差分0-15。");
            }
            else if (_channels.FindIndex((t) => t.ChannelID == channelID) >= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "同步卡不允许通道重复。");
            }
            else
            {
                var newChannel = new AIChannel(channelID, rangeLow, rangeHigh);
                _channels.Add(newChannel);
            }
        }
        /// <summary>
        /// 增加AI通道
        /// </summary>
        /// <param name="channelsID">物理通道号数组</param>
        /// <param name="rangeLow">量程低端</param>
        /// <param name="rangeHigh">量程高端</param>
        public void AddChannel(int[] channelsID, double rangeLow, double rangeHigh)
        {
            // Same start and range checks as the single-channel overload.
            if (_aiStarted)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder, "AITask已经开始，不能添加通道。");
            }
            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print("Range Check Error.");
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "量程检查错误。");
            }
            // Null, or any element outside 0 to DiffChannelCount-1, is rejected; Max and Min are
            // only evaluated for a non-empty array.
            if (channelsID == null ||
                (channelsID.Length > 0 && (channelsID.Max() >= _devHandle.DiffChannelCount || channelsID.Min() < 0)))
            {
                JYLog.Print("Add Channels Error.");
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "通道物理序号，差分0-15。");
            }

            // An empty array acts like -1 in the single-channel overload and replaces the list
            // with every channel.
            if (channelsID.Length == 0)
            {
                _channels.Clear();
                int maxChannelCount = (int)_devHandle.DiffChannelCount;
                for (int count = 0; count < maxChannelCount; count++)
                {
                    var chan = new AIChannel(count, rangeLow, rangeHigh);
                    _channels.Add(chan);
                }
            }
            else
            {
                // New channels are collected apart from _channels, so a duplicate anywhere throws
                // before any channel is added. For example, {3, 5, 3} fails at the second 3 and
                // leaves _channels unchanged; {2} fails if channel 2 was already added.
                List<AIChannel> newChannelsList = new List<AIChannel>();
                foreach (int channelID in channelsID)
                {
                  
                    if (_channels.FindIndex((t) => t.ChannelID == channelID) >= 0 ||
                        newChannelsList.FindIndex((t) => t.ChannelID == channelID) >= 0)
                    {
                        throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "同步卡不允许通道重复。");
                    }
                    var newChannel = new AIChannel(channelID, rangeLow, rangeHigh);
                    newChannelsList.Add(newChannel);
                }
                // Appended in array order, which becomes their scan order.
                _channels.AddRange(newChannelsList);
            }
        }
        /// <summary>
        /// 移除AI通道
        /// </summary>
        /// <param name="channelID">通道</param>
        public void RemoveChannel(int channelID)
        {
            // -1 clears every channel.
            if (channelID == -1)
            {
                JYLog.Print("Clear All AI Channels!");
                _channels.Clear();
                return;
            }

            // AddChannel keeps IDs unique, so at most one entry can match.
            int chanIdx = _channels.FindIndex((t) => t.ChannelID == channelID);
            if (chanIdx >= 0)
            {
                _channels.RemoveAt(chanIdx);
                return;
            }
            // An ID not in the list is reported as a parameter error.
            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"通道物理序号，差分0-15。");
        }

        /// <summary>
        /// 读取数据 IntPtr非安全类型  可能会抛出异常、
        /// </summary>
        /// 读取到的数据，以伏为单位
        /// <param name="buf">缓冲区</param>
        /// <param name="samplesPerChannel">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="timeout">超时 单位为毫秒 -1无限等待（更新为：单位为秒）</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // Errors stored by the acquisition thread surface here before any new work starts.
            _threadException.ReportThreadExceptions();
            if (Channels.Count <= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "通道数要大于0。");
            }

            var errCode = SolbeNorCode.NoError;

            // Room for samplesPerChannel scans of interleaved shorts; 100 samples on 4 channels
            // need 100 × 4 × 2 = 800 bytes.
            int rawBufBytes = samplesPerChannel * Channels.Count * sizeof(Int16);
            IntPtr rawDataPtr = Marshal.AllocHGlobal(rawBufBytes);

            try
            {
                // Fills the temporary buffer with interleaved scans, waiting up to timeout;
                // timeouts and call-order errors propagate from here.
                ReadRawData(rawDataPtr, samplesPerChannel, timeout);

                ushort[] scaleRange = GetRangeArray();
                // Converts to volts in place order: buf must hold samplesPerChannel times the
                // channel count doubles, laid out scan by scan.
                errCode = ScaleRawData(rawDataPtr, buf, samplesPerChannel, scaleRange);
                if (errCode < 0)
                {
                    JYLog.Print("ScaleRawData Failed,Error Code = {0}", errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "ReadData:ScaleRawData Failed");
                }
            }
            finally
            {
                // Freed in finally, so the unmanaged block is released even when the read or
                // scaling throws.
                Marshal.FreeHGlobal(rawDataPtr);
            }
        }
        /// <summary>
        /// 读取数据 会抛出异常
        /// </summary>
        /// 读取到的数据，以伏为单位。
        /// 数据按照矩阵进行存储，通道为列，数据点序号为行，在内存上为连续存储、
        /// <param name="buf">缓冲区</param>
        /// <param name="samplesPerChannel">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="timeout">超时 单位为栖秒 -1无限等待。</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Rows must cover samplesPerChannel and the column count must equal the channel count
            // exactly, matching the raw matrix built below.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) != _channels.Count)
            {
                JYLog.Print("User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}",buf.GetLength(0),buf.GetLength(1));
                throw new JYDriverException((int)JYDriverExceptionPublic.UserBufferError,"用户缓冲区错误!缓冲区的行={0}, 缓冲区的列={1}",buf.GetLength(0),buf.GetLength(1));
            }

            // Sized exactly to the request so that the buffer check in ReadRawData passes.
            short[,] rawData = new short[samplesPerChannel, _channels.Count];

            ReadRawData(ref rawData, samplesPerChannel, timeout);

            // Range codes are rebuilt from the current channel list, so they line up with the
            // columns of rawData.
            ushort[] scaleRange = GetRangeArray();
            ScaleRawData(rawData, buf, samplesPerChannel, scaleRange);
        }
        /// <summary>
        /// 读取指定采样点数的数据 会抛出异常
        /// </summary>
        /// 数据按照矩阵进行存储，通道为列，数据点序号为行，在内存上为连续存储。可通过Buffer.BlockCopy方法拷贝至数据类型为double的一维数组、
        /// <param name="buf">缓冲区</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获。</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException((int)JYDriverExceptionPublic.UserBufferError,"用户缓冲区为空。");
            }
            // The row count of buf is used as the number of samples per channel.
            ReadData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// 保持传统使用方法一致性 会抛出异常
        /// </summary>
        /// 数据按照矩阵进行存储，通道为列，数据点序号为行，在内存上为连续存储、
        /// <param name="buf">缓冲区</param>
        /// <param name="samplesPerChannel">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获。</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // The flat buffer must hold samplesPerChannel scans; elements beyond that are left
            // untouched.
            if (buf.Length < samplesPerChannel * _channels.Count)
            {
                JYLog.Print("User Buffer Error!");
                throw new JYDriverException(SolbeNorCode.UserBufferError, "用户缓冲区不足。");
            }

            short[,] rawData = new short[samplesPerChannel, _channels.Count];

            ReadRawData(ref rawData, samplesPerChannel, timeout);

            ushort[] scaleRange = GetRangeArray();
            // Values are written at index j × channels + i, scan by scan, the same layout as the
            // raw stream.
            ScaleRawData(rawData, buf, samplesPerChannel, scaleRange);
        }

        /// <summary>
        /// 传统使用方法 为了保持一致性 会抛出异常
        /// </summary>
        /// 数据按照矩阵进行存储，通道为列，数据点序号为行，在内存上为连续存储。
        /// <param name="buf">缓冲区</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获。</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException((int)JYDriverExceptionPublic.UserBufferError,"用户缓冲区为空。");
            }
            // Integer division drops any remainder: a length of 1001 with 4 channels reads 250
            // scans and leaves the last element unchanged.
            ReadData(ref buf, buf.Length / _channels.Count, timeout);
        }
        //_______________________________________________________________________
        /// <summary>
        /// IntPtr 非安全方法 尽量少使用
        /// </summary>
        /// 适用于对缓冲区进行DMA传输操作
        /// <param name="buf">将采集的原始数据存储到ptr指向的地址中</param>
        /// <param name="samplesPerChannel">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获。</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // Reports errors left by the acquisition thread before waiting on new data.
            _threadException.ReportThreadExceptions();
            // A finite task that has not been started is started here when the buffer cannot
            // already satisfy the request, so a read can serve as the start call.
            if (Mode == AIMode.Finite)
            {
                if (!_aiStarted && samplesPerChannel > AvailableSamples)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                    Start();
                }
            }
            // Single-point mode fills no local buffer, so buffered reads are refused.
            if (Mode == AIMode.SinglePoint)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.CannotCall);
            }

            // With the task finished no more data will arrive, so asking for more than what is
            // buffered is a call-order error instead of a wait that cannot end.
            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder);
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam);
            }

            // Starts as the full request; lowered below when the run ended with fewer samples.
            int retSamples = samplesPerChannel;
            bool timeOut = false;
            // Serializes readers so that one reader's wait and dequeue are not interleaved with
            // another's.
            lock (_waitLock)
            {
                // The condition is met when the run is over or enough scans are buffered; the
                // acquisition thread evaluates it in ActivateWaitEvents after each poll.
                WaitEvent adDataEvent = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                // False here means the wait ran out before the condition was met.
                if (!adDataEvent.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }
                // A run that a failed poll ended reports its error here instead of returning short.
                _threadException.ReportThreadExceptions();
                // When the run ended short, whatever remains is returned; 300 scans left against a
                // request of 1000 dequeues 300 scans.
                if (!timeOut && AvailableSamples < samplesPerChannel)
                {
                    retSamples = AvailableSamples;
                }
                else if(timeOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时，需要返回确定性结果！");
                    throw new JYDriverException((int)JYDriverExceptionPublic.TimeOut);
                }
                // Removes retSamples full scans, interleaved, into buf starting at offset 0.
                _localBuffer.Dequeue(buf, 0, retSamples * Channels.Count);
            }
            // The overflow flag is reported after the data has been handed over, and it is cleared
            // first so one overflow throws once.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException((int)JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// 安全方法 会抛出异常
        /// </summary>
        /// <param name="buf">将采集的原始数据存储到ptr指向的地址中</param>
        /// <param name="samplesPerChannel">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout)
        {
            // Same entry checks as the IntPtr overload, plus a check of the matrix shape below.
            _threadException.ReportThreadExceptions();
            int retSamples = 0;
            if (Mode == AIMode.Finite)
            {
                if (!_aiStarted && samplesPerChannel > AvailableSamples)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                    Start();
                }
            }
            if (Mode == AIMode.SinglePoint)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.CannotCall,"单点模式不能调用ReadRawData（）方法。");
            }
            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder,"任务结束不需要判断用户缓冲区能容纳的每通道样点数是否大于缓冲区内可以读取的点数。");
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"用户缓冲区能容纳的每通道样点数要大于0。");
            }

            // The matrix needs at least one column per channel and at least samplesPerChannel
            // rows.
            if (buf.GetLength(1) < _channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.UserBufferError,"用户缓冲区不足。");
            }

            bool timeOut = false;
           
            lock (_waitLock)
            {
                WaitEvent adDataEvent = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                if (!adDataEvent.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }
                // A run that a failed poll ended reports its error here instead of returning short.
                _threadException.ReportThreadExceptions();
                {
                    // Read once so the comparison and the dequeue length come from the same count.
                    int availableSamples = AvailableSamples;
                    // Only a full request sets retSamples; when the run ended with fewer scans,
                    // retSamples stays 0 and the dequeue below takes nothing, unlike the IntPtr
                    // overload.
                    if (!timeOut && availableSamples >= samplesPerChannel)
                    {
                        retSamples = samplesPerChannel;
                    }
                    else if(timeOut)
                    {
                        JYLog.Print("读取超时，需要返回确定性结果！");
                        throw new JYDriverException((int)JYDriverExceptionPublic.TimeOut,"读取超时，需要返回确定性结果！");
                    }

                    // Copies retSamples scans into the matrix, one row per scan and one column per
                    // channel.
                    _localBuffer.Dequeue(ref buf, retSamples * _channels.Count);
                }
            }

            // Overflow is reported once and then cleared, after the data was delivered.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new Exception("缓冲区溢出，请提高读取速度");
            }
        }
        /// <summary>
        /// 安全方法 会抛出异常
        /// </summary>
        /// &lt;param name="buf"&gt;原始数据按，通道为列，采样点序号为行存储、
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadRawData(ref short[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // Uses the row count as the number of samples per channel.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// 安全方法 会抛出异常
        /// </summary>
        /// &lt;param name="buf"&gt;原始数据按，通道为列，采样点序号为行存储、
        /// <param name="SamplesPerChannel">样点数</param>
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadRawData(ref short[] buf, int SamplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Reads into a matrix of exactly the requested size, then copies its bytes into the
            // flat array, which must hold at least SamplesPerChannel times the channel count
            // shorts.
            short[,] temp = new short[SamplesPerChannel, _channels.Count];
            ReadRawData(ref temp, SamplesPerChannel, timeout);
            Buffer.BlockCopy(temp, 0, buf, 0, SamplesPerChannel * _channels.Count * sizeof(Int16));
            temp = null;
        }
        /// <summary>
        ///安全方法 会抛出异常
        /// </summary>
        /// &lt;param name="buf"&gt;原始数据按，通道为列，采样点序号为行存储、
        /// <param name="timeout">超时 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadRawData(ref short[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // Integer division sets the scan count: a length of 10 with 3 channels reads 3 scans
            // and copies 9 values, leaving the last element unchanged.
            short[,] temp = new short[buf.Length / _channels.Count, _channels.Count];
            ReadRawData(ref temp, buf.Length / _channels.Count, timeout);
            Buffer.BlockCopy(temp, 0, buf, 0, temp.Length * sizeof(Int16));
            temp = null;
        }
        
        /// <summary>
        /// AD读取一个采样点 此时采集模式为单点模式 此方法可能会抛出异常
        /// </summary>
        /// <param name="buf">读取数据的缓冲区</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadSinglePoint(ref double[] buf)
        {
            // Locks on the task object, which Stop also locks on, so a single-point read and a
            // stop cannot interleave.
            lock (this)
            {
                int errCode = SolbeNorCode.NoError;

                if (Mode == AIMode.SinglePoint)
                {
                    // In single-point mode Start only runs AIConfig and reserves the analog input;
                    // it throws if the input is already reserved.
                    Start();

                    int ret = 0;
                    // Reads one raw value per channel, in list order, into the preallocated array
                    // for the current channel count; at least one channel must be configured.
                    if ((ret = PXI62022Import.D2K_AI_SimuReadChannel(_devHandle.CardID, (ushort)_channels.Count, GetChannelArray(), _channelValuesArray[_channels.Count - 1])) < 0)
                    {
                        JYLog.Print("D2K_AI_SimuReadChannel Error:{0}",ret);
                        errCode = ret;
                    }
                    else
                    {
                        ushort[] rangeList = GetRangeArray();
                        for (int i = 0; i < _channels.Count; i++)
                        {
                            // Each raw value is reinterpreted as signed and scaled by the driver
                            // for that channel's range code; the loop stops at the first failure,
                            // and buf must hold one slot per channel.
                            if ((ret = PXI62022Import.D2K_AI_VoltScale(_devHandle.CardID, rangeList[i],
                                        (short)_channelValuesArray[_channels.Count-1][i], out buf[i])) < 0)
                            {
                                errCode = ret;
                                JYLog.Print("Voltage Scale Error: {0}",ret);
                                break;
                            }
                        }
                    }

                }
                else
                {
                    // Any other mode is refused, but Stop below still runs before the error is
                    // thrown.
                    errCode = SolbeNorCode.CannotCall;
                }

                // Runs on every path, so the reservation taken by Start is released before any
                // error is thrown and the next call can Start again.
                Stop();

                if (errCode < 0)
                {
                    throw new JYDriverException(errCode);
                }
            }
        }
        /// <summary>
        ///  AD读取一个采样点 此时采集模式为单点模式 此方法可能会抛出异常
        /// </summary>
        /// <param name="readValue">采样的值</param>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void ReadSinglePoint(ref double readValue)
        {
            // The monitor is re-entrant, so the nested ReadSinglePoint can take the same lock
            // again.
            lock (this)
            {
                // The single-value form needs single-point mode and exactly one channel.
                if (Mode == AIMode.SinglePoint && _channels.Count == 1)
                {
                    double[] buf = new double[1];
                    ReadSinglePoint(ref buf);
                    readValue = buf[0];
                }
                else
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.CannotCall,
                        " 只有单点模式能调用ReadSinglePoint（）方法。");
                }
            }
        }
        /// <summary>
        /// 等待AD结束
        /// 此方法可能会抛出异常
        /// </summary>
        /// <param name="timeout">超时时间 单位为秒 -1无限等待。会抛出异常，使用try-catch结构进行捕获</param>
        /// <returns>AD是否结束</returns>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public bool WaitUntilDone(int timeout = -1)
        {
            // Errors from the acquisition thread are reported before waiting.
            _threadException.ReportThreadExceptions();
            // A task that is already done returns true without waiting.
            if (!_taskDone)
            {
                var result = _waitUntilDoneEvent.Wait(timeout);
                // Checked again after the wait, so a run that ended because a poll failed reports
                // that error instead of simply returning.
                _threadException.ReportThreadExceptions();
                return result;
            }
            return true;
        }

        // AD启动函数
        public void Start()
        {
            // Start prepares everything in a fixed order: configure the device, size and register
            // the buffers, size the local buffer, then start the driver and the acquisition
            // thread.
            int errCode = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();

            // Another task on the same device holds the analog input, so this one cannot start.
            if (_devHandle.AIReserved)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException((int)JYDriverExceptionPublic.CannotCall,"AI已被占用！");
            }

            // Per-run state is reset so counts and indexes from a previous run do not carry over.
            _isOverflow = false;
            _lastRdyIdx = 0;
            _samplesFetchedPerChannel = 0;

            // Stale thread errors are cleared so an old failure is not reported against the new
            // run.
            _threadException.ClearThreadExceptions();
            // AIConfig sets _enableRetrigger and _enablePretrigger, which the buffer sizing below
            // and ConfigContAcq read, so it must come first.
            AIConfig();
            // Single-point mode needs no buffers or thread; it only reserves the input and marks
            // the task as started.
            if (_acqMode == AIMode.SinglePoint)
            {
                _aiStarted = true;
                _devHandle.AIReserved = true;
                return;
            }
            // The default is five seconds of samples, so 1000 Hz gives 5000.
            if (_bufLenInSamples == 0)
            {
                _bufLenInSamples = (int)SampleRate * 5;
            }
            else if (BufLenInSamples < (int)(SampleRate / 2))
            {
                JYLog.Print("缓冲区设置太小！");
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"缓冲区设置太小！");
            }
            // With retrigger the buffer holds many records, capped at 1,000,000: an endless count
            // (-1) allows 100 records, so 2000 samples per record give 200,000, while a count of 5
            // gives 10,000.
            if (_acqMode == AIMode.Finite && _enableRetrigger)
            {
                if (_triggerParam.ReTriggerCount == -1)
                {
                    BufLenInSamples = (int)Math.Min(1000000, _samplesToAcquire * 100);
                }
                else if (_triggerParam.ReTriggerCount > 0)
                {
                    BufLenInSamples = (int)Math.Min(1000000, _samplesToAcquire * _triggerParam.ReTriggerCount);
                }
            }
            else if (_acqMode == AIMode.Finite)
            {
                // A plain finite run holds exactly the requested samples.
                BufLenInSamples = _samplesToAcquire;
            }

            // 内存配置
            ConfigContAcq();

            // The local buffer is emptied and replaced only when its capacity differs from
            // _bufLenInSamples times the channel count; a continuous run at 1000 Hz on 2 channels
            // gets 20,000 × 2 = 40,000 values.
            if (_localBuffer != null)
            {
                _localBuffer.Clear();
                if (_localBuffer.CurrentCapacity != _bufLenInSamples * _channels.Count)
                    _localBuffer = new CircularBufferEx<Int16>(_bufLenInSamples * _channels.Count);
            }

            // 创建采集数据线程
            _thdAcquireData = new Thread(ThdAcquireData);

            // Reserved before the driver call and released again if that call fails.
            _devHandle.AIReserved = true;
            // Intervals are in board clock ticks: with a clock of 40,000,000 and a rate of 10,000,
            // one scan takes 4000 ticks, and with 4 channels each sample inside it takes 1000.
            uint sampleInterval = (uint)(_devHandle.BoardClkRate / SampleRate);
            uint scanInterval = (uint)(sampleInterval / _channels.Count);
            // FetchBuffer alternates from this index, so the first ready half is read from buffer
            // 0.
            _bufIdx = 0;
            // Starts the driver's continuous read over the channel list, beginning at _bufferId0
            // with a length of _AIDoubleBuffSize scans.
            errCode = PXI62022Import.D2K_AI_ContReadMultiChannels(_devHandle.CardID, (ushort)_channels.Count,
                    GetChannelArray(), _bufferId0, _AIDoubleBuffSize, sampleInterval, scanInterval, 2);
 
            // TaskDone must be false before the thread starts, because its loop exits at once when
            // TaskDone is true; the setter also sets _aiStarted for buffered modes.
            if (errCode == SolbeNorCode.NoError)
            {
                JYLog.Print("AI Started OK!");
                TaskDone = false;
                _aiStarted = true;
                _thdAcquireData.Start();
            }
            else
            {
                // The reservation is released so a later Start is not refused after a failed one.
                _devHandle.AIReserved = false;
                JYLog.Print("AI Started Failed, Error Code={0}", errCode);
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
            }
        }
        /// <summary>
        /// 发送软件触发
        /// 在AIMode为Finite or Continue，TriggerType为SoftWare时，调用此方法，极大减小触发延时
        /// </summary>
        public void SendSoftwareTrigger()
        {
            // Errors from the acquisition thread are reported first.
            _threadException.ReportThreadExceptions();
            // Without a software trigger and retrigger enabled this only logs and returns, so the
            // caller gets no error.
            if (_triggerParam.Type != AITriggerType.SoftWare || !_enableRetrigger)
            {
                JYLog.Print("TriggerType is {0}, EnableRetrigger is {1}, cannot call SoftTrigGen",_triggerParam.Type,_enableRetrigger);
                return;
            }
            short errCode = SolbeNorCode.NoError;
            // Any negative driver code is reported as an internal error.
            if ((errCode = PXI62022Import.D2K_SoftTrigGen(_devHandle.CardID, 0)) < 0)
            {
                JYLog.Print("D2K_SoftTrigGen Error! Error Code={0}",errCode);
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
            }
        }
        /// <summary>
        /// AD停止函数 主动停止需要显式调用
        /// </summary>
        /// <exception cref="JYDriverException">抛出异常，使用try-catch结构进行捕获。</exception>
        public void Stop()
        {
            // Stop can be called by the user, by the finalizer, by ReadSinglePoint and, through
            // stopLater, by the acquisition thread at the end of a finite run.
            int errCode = SolbeNorCode.NoError;
            // Reset before the lock and even when no run is active, so the next Start picks its
            // default length unless BufLenInSamples is set again.
            _bufLenInSamples = 0;
            lock (this)
            {
                // Returns at once when nothing is running or CardID equals 65535, so repeated
                // calls are harmless.
                if (!_aiStarted || _devHandle.CardID == 65535)
                {
                    JYLog.Print("Stopped! Return...");
                    return;
                }

                // Cleared before the thread is joined: _taskDone set true makes the acquisition
                // loop leave at its next check. The field is written directly, so
                // _waitUntilDoneEvent is not signalled here.
                _aiStarted = false;
                JYLog.Print("Stopping...{0}",_devHandle.CardID);
                _devHandle.AIReserved = false;
                _taskDone = true;

                // Single-point mode has no thread or buffers to release.
                if (Mode == AIMode.SinglePoint)
                {
                    return;
                }
                try
                {
                    // 强行关闭线程，使用了abort线程的方法，可能会导致线程异常退出
                    if (_thdAcquireData.IsAlive)
                    {
                        // The thread normally ends within one poll after _taskDone is set; if it
                        // is still running after 200 ms it is aborted, and its catch block ignores
                        // that abort.
                        if (!_thdAcquireData.Join(200))
                        {
                            _thdAcquireData.Abort();
                            JYLog.Print("Acquire Thread Exit Abnormally...");
                        }
                    }
                    JYLog.Print("Acquire Thread Exit OK...");

                    if (_devHandle != null)
                    {
                        uint dwRdyBufIdx;
                        uint dwPauseTrigger;
                        {
                            // 异步停止采集
                            errCode = PXI62022Import.D2K_AI_AsyncClear(_devHandle.CardID, out dwRdyBufIdx, out dwPauseTrigger);
                            if (errCode < 0)
                            {
                                JYLog.Print("D2K_AI_AsyncClear Failed! Error Code:{0}",errCode);
                                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                            }
                            JYLog.Print("D2K_AI_AsyncClear OK...");
                        }
                        {
                            // 异步采集模式复位 整个采集过程都需要调用 D2K_AI_ContBufferReset 方法复位传输缓冲区、
                            errCode = PXI62022Import.D2K_AI_ContBufferReset(_devHandle.CardID);
                            if (errCode < 0)
                            {
                                JYLog.Print("D2K_AI_ContBufferReset Failed! Error Code:{0}",errCode);
                                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                            }
                        }


                        // Sync routes set up by AIConfig are disconnected; only the result of the
                        // source clear decides whether an error is raised.
                        if (Sync.Topology != SyncTopology.Independent)
                        {
                            errCode = PXI62022Import.D2K_Signal_DisConn(_devHandle.CardID, 8, 0,
                                (ushort)Sync.TriggerRouting);
                            errCode = PXI62022Import.D2K_SSI_SourceClear(_devHandle.CardID);
                            if (errCode < 0)
                            {
                                JYLog.Print(JYLogLevel.DEBUG, "D2K_Signal_DisConn Failed! Error Code:{0}",errCode);
                                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                            }
                            JYLog.Print(JYLogLevel.DEBUG, "D2K_Signal_DisConn OK...");
                        }

                        // Handles are freed in the same pairing ConfigContAcq allocated them: the
                        // second one exists only in double-buffer mode.
                        if (_enableAIDbfMode)
                        {
                            _buffer1GCHandle1.Free();
                        }
                        _buffer0GCHandle1.Free();
                           
                        JYLog.Print("GCHandle Free OK...");
                    }
                }
                catch (Exception e)
                {
                    JYLog.Print("Stop Exception, Msg={0}",e.Message);
                }
                // Stored thread errors are raised from Stop after the teardown, inside the lock.
                _threadException.ReportThreadExceptions();
            }
        }

        // AD析构函数 用于释放AD资源
        ~JYPXI62022AITask()
        {
            // Finalization stops any active run so the driver transfer ends and the reservation is
            // released.
            JYLog.Print("deconstructror calling...");
            Stop();
            _devHandle = null;
        }

        /// <summary>
        /// 采样线程函数
        /// 从硬件上抓取数据 负责发送消息
        /// </summary>
        private void ThdAcquireData()
        {
            JYLog.Print("AI Task Started...");
            // Pointer to the block FetchBuffer reports as ready; valid only until the driver
            // writes into that block again.
            IntPtr rdyBuf = IntPtr.Zero;
            // Holds FetchBuffer's return value: a value count across all channels in most modes,
            // but a per-channel sample count in single-buffer retrigger mode.
            int bytesGot = 0;
            bool stopped = false;
            int retriggerReadBufferFirstSamp = 0;
            // Stop joins this thread, so it runs elsewhere through BeginInvoke. The thread then
            // only needs to set TaskDone and leave its loop for that join to succeed. Errors from
            // Stop are stored for the next public call instead of being lost on the pool thread.
            Action stopLater = () =>
            {
                try
                {
                    Stop();
                }
                catch (JYDriverException e)
                {
                    _threadException.AppendThreadException(e);
                }
                catch (Exception e)
                {
                    _threadException.AppendThreadException(
                        new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                }
            };
            try
            {
                // Runs until TaskDone is set, by this thread when a finite run completes, by Stop,
                // or by the catch block below.
                while (!TaskDone)
                {
                    // A finite retriggered run may report its stop on a poll that brings no new
                    // record, so the stop is handled below even without data.
                    if ((bytesGot = FetchBuffer(out rdyBuf, ref stopped, out retriggerReadBufferFirstSamp)) > 0 || stopped)
                    {
                        // 重触发模式下
                        if (_enableRetrigger)
                        {
                            // In retrigger mode each ready record adds exactly SamplesToAcquire
                            // per channel. A double buffer holds one record. In the single buffer
                            // FetchBuffer returns SamplesToAcquire per new record, and the records
                            // are read from the offset it computed on, one rounded record length
                            // of interleaved scans apart.
                            for (int rec = 0; rec < (_enableAIDbfMode ? 1 : bytesGot / _samplesToAcquire); rec++)
                            {
                                // Counted per record, one SamplesToAcquire per record, which is
                                // what the non-retrigger completion test below compares against.
                                _samplesFetchedPerChannel += _samplesToAcquire;
                                try
                                {
                                    // Record rec starts at the first new record's offset plus rec
                                    // rounded record lengths of scans; with a rounded length of
                                    // 1024 on 2 channels, record 1 starts 2048 values further on.
                                    _localBuffer.Enqueue(rdyBuf, retriggerReadBufferFirstSamp + rec *
                                        (int)GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize) * _channels.Count,
                                        _samplesToAcquire * _channels.Count);
                                }
                                catch (Exception e)
                                {
                                    _threadException.AppendThreadException(
                                        new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                                }
                                JYLog.Print("Retrigger: Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                    _samplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        else if (_enablePretrigger)
                        {
                            // Pre-trigger runs use one buffer holding the whole record, so one
                            // record of SamplesToAcquire scans is copied from its start.
                            _samplesFetchedPerChannel += _samplesToAcquire;
                            try
                            {
                                _localBuffer.Enqueue(rdyBuf, 0, _samplesToAcquire * _channels.Count);
                            }
                            catch (Exception e)
                            {
                                _threadException.AppendThreadException(
                                    new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                            }
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", _samplesToAcquire,
                                _samplesFetchedPerChannel);
                        }
                        else
                        {
                            // The last block of a finite run is trimmed: with 10,000 to acquire,
                            // 9000 already fetched and a block of 2048, only 1000 scans are
                            // copied.
                            if (_acqMode == AIMode.Finite &&
                                (_samplesToAcquire - _samplesFetchedPerChannel) < _AIDoubleBuffSize)
                            {
                                try
                                {
                                    _localBuffer.Enqueue(rdyBuf, 0,
                                        (_samplesToAcquire - _samplesFetchedPerChannel) * _channels.Count);
                                }
                                catch (Exception e)
                                {
                                    _threadException.AppendThreadException(
                                        new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Otherwise one full hardware block of scans is copied.
                                    _localBuffer.Enqueue(rdyBuf, 0, (int)_AIDoubleBuffSize * _channels.Count);
                                }
                                catch (Exception e)
                                {
                                    _threadException.AppendThreadException(
                                        new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                                }
                            }
                            // The count is the number of values across channels, so dividing by
                            // the channel count gives scans.
                            _samplesFetchedPerChannel += (bytesGot / _channels.Count);
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                (bytesGot / _channels.Count), _samplesFetchedPerChannel);
                        }

                        // Completion check for finite runs, made only after data or a stop was
                        // seen.
                        if (_acqMode == AIMode.Finite)
                        {
                            if (_enableRetrigger)
                            {
                                // Retriggered runs end when the driver reports the stop, not on a
                                // sample count.
                                if (stopped)
                                {
                                    JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}",_enableRetrigger,stopped);
                                    // _pendingStop is stored before TaskDone is set, so a caller
                                    // released by TaskDone that calls Start finds it and waits for
                                    // this Stop.
                                    _pendingStop = stopLater.BeginInvoke(null, null);
                                    TaskDone = true;
                                }
                            }
                            else if (_samplesFetchedPerChannel >= _samplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stopLater.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                    }

                    // Runs after every poll, including polls with no data, so readers are released
                    // as soon as their condition holds or the run ends.
                    ActivateWaitEvents();

                    // Sleeps about a millisecond between polls so the loop does not spin.
                    Thread.Sleep(0x1);
                }
            }
            catch (Exception e)
            {
                // A failed poll ends the run: the error is kept for the next public call, and
                // TaskDone releases WaitUntilDone and the waiting readers. Stop's abort is no error.
                if (!(e is ThreadAbortException))
                {
                    // Non-driver exceptions are wrapped as unknown driver errors so every stored
                    // error has a code.
                    _threadException.AppendThreadException(e as JYDriverException ??
                        new JYDriverException((int)JYDriverExceptionPublic.UnKnown, e.Message));
                    // Setting TaskDone releases WaitUntilDone, and the pass below releases waiting
                    // readers, so nobody waits on a run that will produce no more data.
                    TaskDone = true;
                    ActivateWaitEvents();
                }
            }

            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// 缓存插入元素
        /// </summary>
        /// <param name="buffer">从缓冲区中读取出来的数据插入到内部缓冲区</param>
        private void EnQueueElems(Int16[] buffer)
        {
            // A chunk that would push the stored values past _bufLenInSamples times the channel
            // count is dropped whole and flagged as overflow instead of being partly stored.
            if (_localBuffer.NumOfElement + buffer.Length > (_bufLenInSamples * this._channels.Count))
            {
                _isOverflow = true;
                return;
            }
            _localBuffer.Enqueue(buffer);
        }

        /// <summary>
        /// 激活等待事件信号
        /// </summary>
        private void ActivateWaitEvents()
        {
            // Readers enqueue under the queue's own lock (WaitEvent.EnqueueWait), so this pass holds it too.
            lock (EventQueue)
            {
                // The count is taken once, so events put back during this pass are not examined
                // again in it; each queued event is checked exactly once.
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    WaitEvent evt = EventQueue.Dequeue();
                    // Disabled events are removed without being put back.
                    if (evt.IsEnabled)
                    {
                        // When the run is over every waiting reader is released, whether or not
                        // its own condition holds.
                        if (TaskDone || evt.ConditionHandler())
                        {
                            evt.Set();
                        }
                        else
                        {
                            EventQueue.Enqueue(evt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过量程范围，获取硬件参数
        /// </summary>
        /// <param name="rangeLow">最低量程</param>
        /// <param name="rangeHigh">最高量程</param>
        /// <returns></returns>
        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            //判断量程合法性
            if (rangeLow >= rangeHigh || rangeLow < -10 || rangeHigh > 10)
            {
                // Inverted ranges and ranges beyond ±10 V return a negative code, which callers
                // treat as invalid.
                return (SolbeNorCode.ErrorParam);
            }

            // ±2.5V
            if (rangeLow >= -2.5 && rangeHigh <= 2.5)
            {
                // Ranges inside ±2.5 V map to code 3, all others to code 1; for example (-1, 1)
                // and (0, 2.5) give 3, while (0, 10) and (-3, 3) give 1.
                return (3);
            }
            if (rangeHigh > 10 || rangeLow < -10)
            {
                return (SolbeNorCode.ErrorParam);
            }
            // ±10V
            return (1);
        }
        /// <summary>
        /// 转换原始数据为扫描数据
        /// </summary>
        /// <param name="rawData">原始数据格式</param>
        /// <param name="scaledData">转换后的数据格式</param>
        /// <param name="samples">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="scaleRange">板卡参数格式的量程表</param>
        private void ScaleRawData(Int16[,] rawData, double[] scaledData, int samples,ushort[] scaleRange)
        {
            // One range code per column is required.
            if( scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                throw new JYDriverException(SolbeNorCode.UserBufferError, "scale长度错误。");
            }
            int chanNum = _channels.Count;
            // Scans converted are the smaller of what the matrix holds and what the caller asked
            // for.
            int loopTimes = Math.Min(rawData.Length / _channels.Count, samples);
            for (int i = 0; i < chanNum; i++)
            {
                ushort range = scaleRange[i];
                switch (range)
                {
                    case 1:
                        for (int j = 0; j < loopTimes; j++)
                        {
                            // Raw counts are divided by 0x8000 and multiplied by the full scale:
                            // 16384 gives 5.0 V on code 1, and -32768 gives -10 V.
                            scaledData[j * chanNum + i] = (double)rawData[j,i] / 0x8000 * 10;
                        }
                        break;
                    // Code 3 uses a 2.5 V full scale, so 16384 gives 1.25 V.
                    case 3:
                        for (int j = 0; j < loopTimes; j++)
                        {
                            scaledData[j * chanNum + i] = (double)rawData[j,i] / 0x8000 * 2.5;
                        }
                        break;
                    // Any code other than 1 or 3, including the cast of a negative range result,
                    // is rejected.
                    default:
                        throw new JYDriverException(SolbeNorCode.ErrorParam,"幅值范围只能选择10V和2.5V。");
                }
            }
        }
        /// <summary>
        /// 转换原始数据为扫描数据
        /// </summary>
        /// <param name="rawData">原始数据格式</param>
        /// <param name="scaledData">转换后的数据格式</param>
        /// <param name="samples">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="scaleRange">板卡参数格式的量程表</param>
        /// <returns>错误代码</returns>
        unsafe private int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, ushort[] scaleRange)
        {
            // Returns an error code instead of throwing; the IntPtr ReadData turns a negative code
            // into an exception.
            if (scaleRange.Length != Channels.Count)
            {
                JYLog.Print("scale range error!");
                                return SolbeNorCode.ErrorParam;
            }
            int chanNum = Channels.Count;
            int loopTimes = Math.Min(samples / Channels.Count * scaleRange.Length, samples);
            for (int i = 0; i < chanNum; i++)
            {
                ushort range = scaleRange[i];
                switch (range)
                {
                    case 1:
                        // Both pointers are walked with the interleaved layout, element i + j ×
                        // channels being channel i of scan j, so rawData and scaledData must each
                        // hold that many elements.
                        for (int j = 0; j < loopTimes; j++)
                        {
                            *((double*)scaledData + i + j * Channels.Count) = 
                                *((Int16*)rawData + i + j * Channels.Count) / (double)0x8000 * 10;
                        }
                        break;
                    case 3:
                        for (int j = 0; j < loopTimes; j++)
                        {
                            *((double*)scaledData + i + j * Channels.Count) = 
                                *((Int16*)rawData + i + j * Channels.Count) / (double)0x8000 * 2.5;
                        }
                        break;
                    default:
                        // An unknown range code stops the conversion part way and returns an
                        // error.
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 转换原始数据类型
        /// </summary>
        /// <param name="rawData">原始数据格式</param>
        /// <param name="scaledData">转换后的数据格式</param>
        /// <param name="samples">用户缓冲区能容纳的每通道样点数</param>
        /// <param name="scaleRange">板卡参数格式的量程表</param>
        unsafe private void ScaleRawData(Int16[,] rawData, double[,] scaledData, int samples, ushort[] scaleRange)
        {
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"scale长度错误。");
            }

            // Channel count comes from the matrix columns, which the check above tied to the range
            // table.
            int chanNum = rawData.GetLength(1);
            int loopTimes = Math.Min(rawData.GetLength(0), samples);
            for (int i = 0; i < chanNum; i++)
            {
                ushort range = scaleRange[i];
                switch (range)
                {
                    case 1:
                        for (int j = 0; j < loopTimes; j++)
                        {
                            // Same scaling as the flat form: raw / 0x8000 times 10 V for code 1 or
                            // 2.5 V for code 3.
                            scaledData[j,i] = rawData[j,i] / (double)0x8000 * 10;
                        }
                        break;
                    case 3:
                        for (int j = 0; j < loopTimes; j++)
                        {
                            scaledData[j,i] = rawData[j,i] / (double)0x8000 * 2.5;
                        }
                        break;
                    default:
                        throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"幅值只能选择10V和2.5V。");
                }
            }
        }

        // 从AI采样中获取板卡量程量程范围表
        private ushort[] GetRangeArray()
        {
            // Rebuilt on each call so range changes made through the channel list are picked up.
            // The same array object is returned each time for a given channel count, so its
            // contents change on the next call.
            for (int i = 0; i < _channels.Count; i++)
            {
                _rangesArray[_channels.Count - 1][i] = (ushort)GetVendorRange(_channels[i].RangeLow, _channels[i].RangeHigh);
            }
            return _rangesArray[_channels.Count - 1];
        }

        // 从AI采样中获取板卡通道表
        private ushort[] GetChannelArray()
        {
            // Fills the scan-order channel list handed to the driver; the order follows _channels.
            for (int i = 0; i < _channels.Count; i++)
            {
                _channelsArray[_channels.Count - 1][i] = (ushort)_channels[i].ChannelID;
            }
            return _channelsArray[_channels.Count - 1];
        }

        // 初始化AI配置
        private void AIConfig()
        {
            // clkSrc, trigDir, delayClks, afterTriggerCount and retriggerCount are built up below
            // and passed together to D2K_AI_ConfigEx.
            short errCode = SolbeNorCode.NoError;

            ushort clkSrc = 0;
            uint trigDir = 0;
            uint debounceTime = 0;

            uint afterTriggerCount = 0;
            uint delayClks = 0;
            uint retriggerCount = 0;

            // Both flags are recomputed on every Start, so settings from an earlier run do not
            // carry over.
            _enableRetrigger = false;

            _enablePretrigger = false;

            // Single-point mode skips clock, trigger and sync setup and only configures the
            // channels.
            if (_acqMode != AIMode.SinglePoint)
            {
                // With IsAISync the full single-channel rate is allowed; otherwise it is shared
                // among channels, so a maximum of 500,000 on 4 channels allows 125,000.
                double chanMaxSampFreq = _devHandle.IsAISync ? _devHandle.MaxSampleRateSingleChannel 
                    : _devHandle.MaxSampleRateSingleChannel / _channels.Count;
                if (_adjustedSampleRate > chanMaxSampFreq)
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "采样速率大于最大采样率。");
                }

                // For synchronized tasks the time-base and trigger routes may not name the same
                // line, compared through an enum cast, unless the route is PXITrig5 or NONE.
                if (Sync.Topology != SyncTopology.Independent)
                {
                    if (Sync.TimeBaseRouting == (SyncTimeBaseRouting)Sync.TriggerRouting && Sync.TriggerRouting != SyncTriggerRouting.PXITrig5 &&
                        Sync.TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        JYLog.Print("Sync.TimeBaseRouting can not equal with Sync.TriggerRouting");
                        throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "时钟路由不等于触发路由。");
                    }
                }


                //采样时钟来源
                switch (ClockSource)
                {
                    case AIClockSource.Internal:
                        {
                            // A sync slave with a time-base route takes its clock from that route
                            // instead of the internal clock.
                            if (Sync.Topology == SyncTopology.Slave && Sync.TimeBaseRouting != SyncTimeBaseRouting.NONE)
                            {
                                switch (Sync.TimeBaseRouting)
                                {
                                    case SyncTimeBaseRouting.AFI0:
                                        clkSrc |= 0x4;
                                        break;
                                    case SyncTimeBaseRouting.AFI1:
                                        clkSrc |= 0xC;
                                        break;
                                    case SyncTimeBaseRouting.AFI2:
                                        clkSrc |= 0x100;
                                        break;
                                    case SyncTimeBaseRouting.AFI3:
                                        clkSrc |= 0x200;
                                        break;
                                    case SyncTimeBaseRouting.AFI4:
                                        clkSrc |= 0x300;
                                        break;
                                    case SyncTimeBaseRouting.AFI5:
                                        clkSrc |= 0x400;
                                        break;
                                    case SyncTimeBaseRouting.AFI6:
                                        clkSrc |= 0x500;
                                        break;
                                    case SyncTimeBaseRouting.AFI7:
                                        clkSrc |= 0x600;
                                        break;
                                    case SyncTimeBaseRouting.PXITrig1:
                                        clkSrc |= 0x8;
                                        break;
                                }
                            }
                            else
                            {
                                // 内部时钟
                                clkSrc |= 0x0;
                            }

                            break;
                        }
                    case AIClockSource.SSISampling:
                        // SSI sampling uses a different clock value for master and non-master
                        // tasks.
                        if (Sync.Topology == SyncTopology.Master)
                        {
                            clkSrc |= 0x0;
                        }
                        else
                        {
                            clkSrc |= 0x8;
                        }
                        break;
                    case AIClockSource.AFI0Sampling:
                        clkSrc |= 0x4;
                        break;
                    case AIClockSource.AFI1Sampling:
                        clkSrc |= 0xC;
                        break;
                    case AIClockSource.AFI2Sampling:
                        clkSrc |= 0x100;
                        break;
                    case AIClockSource.AFI3Sampling:
                        clkSrc |= 0x200;
                        break;
                    case AIClockSource.AFI4Sampling:
                        clkSrc |= 0x300;
                        break;
                    case AIClockSource.AFI5Sampling:
                        clkSrc |= 0x400;
                        break;
                    case AIClockSource.AFI6Sampling:
                        clkSrc |= 0x500;
                        break;
                    case AIClockSource.AFI7Sampling:
                        clkSrc |= 0x600;
                        break;
                    default:
                        // An unknown clock source is rejected before anything is sent to the
                        // driver.
                        JYLog.Print("AD Clock Source Param Error. param = {0}",ClockSource);
                        throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"AD时钟源参数错误。");
                }
                //开始触发模式
                if (_triggerParam.Type != AITriggerType.Immediate)
                {
                    if (_triggerParam.Mode == AITriggerMode.Start)
                    {
                        // Zero delay and positive delay set different trigDir bits; a negative
                        // delay is rejected below.
                        if (0 == _triggerParam.Delay)
                        {
                            trigDir |= 0x0;

                            // A finite run with a nonzero retrigger count adds the retrigger bit;
                            // -1 is passed to the driver as a count of 0.
                            if (_acqMode == AIMode.Finite && _triggerParam.ReTriggerCount != 0)
                            {
                                trigDir |= 0x80;
                                retriggerCount = _triggerParam.ReTriggerCount == -1
                                    ? 0
                                    : (uint)_triggerParam.ReTriggerCount;
                            }
                        }
                        else if (0 < _triggerParam.Delay)
                        {
                            trigDir |= 0x8;
                            // Delay is scaled by BoardClkRate / 1,000,000 to get clock counts; a
                            // clock of 40,000,000 and a Delay of 5 give 200.
                            delayClks = (uint)(_devHandle.BoardClkRate * _triggerParam.Delay / 1000000);

                            if (_acqMode == AIMode.Finite && _triggerParam.ReTriggerCount != 0)
                            {
                                trigDir |= 0x80;
                                retriggerCount = _triggerParam.ReTriggerCount == -1
                                    ? 0
                                    : (uint)_triggerParam.ReTriggerCount;
                            }
                        }
                        else
                        {
                            JYLog.Print("Start Trigger, TriggerDelay={0} Config Error!",_triggerParam.Delay);
                            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"触发延时应该大于等于0。");
                        }
                    }
                    else if (_triggerParam.Mode == AITriggerMode.Reference)
                    {
                        // Reference triggering needs a finite run.
                        if (_acqMode == AIMode.Continuous)
                        {
                            JYLog.Print("Countinuous Mode Not Support ReferenceTrigger!");
                            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"连续模式不支持参考触发。");
                        }

                        // Pre-trigger samples must be positive.
                        if (_triggerParam.PreTriggerSamples <= 0)
                        {
                            JYLog.Print("Reference Trigger, PreTriggerSamples={0} Config Error!",_triggerParam.PreTriggerSamples);
                            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"预触发点数应该大于等于0。");
                        }

                        //采集量调整为块大小的整数倍
                        uint sampleToPad =
                            GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AINDBFBlockSize) -
                            (uint)SamplesToAcquire;
                        // With fewer pre-trigger samples than the total, afterTriggerCount carries
                        // the pre-trigger count and delayClks the rest plus padding: 1000 total,
                        // 200 before the trigger and a pad of 24 give 824.
                        if (_triggerParam.PreTriggerSamples < SamplesToAcquire)
                        {
                            trigDir |= 0x18;
                            trigDir |= 0x400;

                            // 预触发点数 = afterTriggerCount
                            afterTriggerCount = _triggerParam.PreTriggerSamples;
                            // 采样点数 = delayClks
                            delayClks = (uint)(SamplesToAcquire - _triggerParam.PreTriggerSamples + sampleToPad);
                            _enablePretrigger = true;
                        }
                        else if (_triggerParam.PreTriggerSamples == SamplesToAcquire)
                        {
                            afterTriggerCount = _triggerParam.PreTriggerSamples;
                            delayClks = sampleToPad;
                            if (sampleToPad > 0)
                                trigDir |= 0x18;
                            else
                                trigDir |= 0x10;
                            _enablePretrigger = true;
                        }
                        else
                        {
                            // More pre-trigger samples than the run length is rejected.
                            JYLog.Print("参数错误，预触发的点数必须小于等于SamplesToAcquire，当前配置的值为{0}",_triggerParam.PreTriggerSamples);
                            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"参数错误，预触发的点数必须小于等于SamplesToAcquire。");
                        }
                    }
                }

                // Edge bits come from Trigger.Digital.Edge, for any trigger type.
                if (_triggerParam.Digital.Edge == AIDigitalTriggerEdge.Rising)
                {
                    trigDir |= 0x0;
                }
                else
                {
                    trigDir |= 0x1000;
                }

                //重触发参数
                if (_triggerParam.ReTriggerCount > 0 && _acqMode == AIMode.Finite)
                {
                    retriggerCount = (uint)_triggerParam.ReTriggerCount;
                    trigDir |= 0x80;
                    _enableRetrigger = true;
                }
                else if (_triggerParam.ReTriggerCount < 0 && _acqMode == AIMode.Finite)
                {
                    retriggerCount = 0;
                    _enableRetrigger = true;
                    trigDir |= 0x80;
                }
                else if (_acqMode == AIMode.Finite)
                {
                    retriggerCount = 0;
                    _enableRetrigger = false;
                }
                else if (_acqMode == AIMode.Continuous && _triggerParam.ReTriggerCount != 0)
                {
                    JYLog.Print("Continuous ");
                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"连续模式不支持重触发。");
                }


                if (_enableRetrigger)
                {
                    if (_acqMode == AIMode.Continuous)
                    {
                        JYLog.Print("连续采集模式不支持重触发采集!");
                        throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"连续模式不支持重触发。");
                    }
                }

                //主从配置
                if (Sync.Topology == SyncTopology.Slave)
                {
                    if (Sync.TriggerRouting == SyncTriggerRouting.TRG_IO)
                    {
                        Trigger.Type = AITriggerType.Digital;
                        Trigger.Digital.Source = AIDigitalTriggerSource.Trig_IO;
                        trigDir |= 0xB0000;
                    }
                    else if (Sync.TriggerRouting == SyncTriggerRouting.PXITrig5)
                    {
                        Trigger.Type = AITriggerType.Digital;
                        Trigger.Digital.Source = AIDigitalTriggerSource.PXITrig5;
                        trigDir |= 0x3;
                    }
                    else if (Sync.TriggerRouting != SyncTriggerRouting.NONE)
                    {
                        Trigger.Type = AITriggerType.Digital;
                        // The route name is parsed as a trigger-source name, so every route used
                        // here needs a source member with the same name, or Enum.Parse throws.
                        Trigger.Digital.Source = (AIDigitalTriggerSource)Enum.Parse(typeof(AIDigitalTriggerSource),
                            Sync.TriggerRouting.ToString());
                        trigDir |= (uint)Trigger.Digital.Source;
                    }

                    // The edge bit is ORed in again from the slave trigger edge.
                    trigDir |= (Trigger.Digital.Edge == AIDigitalTriggerEdge.Rising)
                        ? 0u
                        : 0x1000u;
                }

                //主从配置
                if (Sync.Topology == SyncTopology.Slave && Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    /// 主从模式数字触发时，忽略上面正常卡配置的数字触发参数
                }
                else
                {
                    // Outside the slave-route case the trigger source bits come from the user's
                    // Trigger settings.
                    switch (_triggerParam.Type)
                    {
                        case AITriggerType.Immediate:
                            break;
                        case AITriggerType.SoftWare:
                            trigDir |= 0x0;
                            break;
                        case AITriggerType.Digital:
                            switch (_triggerParam.Digital.Source)
                            {
                                case AIDigitalTriggerSource.Trig_IO:
                                    trigDir |= 0xB0000;
                                    break;
                                case AIDigitalTriggerSource.AFI0:
                                    trigDir |= 0x10000;
                                    break;
                                case AIDigitalTriggerSource.AFI1:
                                    trigDir |= 0x20000;
                                    break;
                                case AIDigitalTriggerSource.AFI2:
                                    trigDir |= 0x30000;
                                    break;
                                case AIDigitalTriggerSource.AFI3:
                                    trigDir |= 0x40000;
                                    break;
                                case AIDigitalTriggerSource.AFI4:
                                    trigDir |= 0x50000;
                                    break;
                                case AIDigitalTriggerSource.AFI5:
                                    trigDir |= 0x60000;
                                    break;
                                case AIDigitalTriggerSource.AFI6:
                                    trigDir |= 0x70000;
                                    break;
                                case AIDigitalTriggerSource.AFI7:
                                    trigDir |= 0x80000;
                                    break;
                                case AIDigitalTriggerSource.PXIStar:
                                    trigDir |= 0xA0000;
                                    break;
                                case AIDigitalTriggerSource.PXITrig5:
                                    trigDir |= 0x3;
                                    break;
                                default:
                                    // An unknown digital source is rejected before D2K_AI_ConfigEx
                                    // is called.
                                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"数字触发源只能是Trig_IO，AFI0，AFI1，AFI2，AFI3，AFI4，AFI5，AFI6，AFI7，PXIStar。");
                            }
                            break;
                    }
                }
            }

            // Each channel's range code is sent to the driver; this runs in every mode,
            // single-point included.
            foreach (AIChannel t in _channels)
            {
                if (0 > (errCode = PXI62022Import.D2K_AI_CH_Config(_devHandle.CardID, (short)t.ChannelID,
                                        (ushort)GetVendorRange(t.RangeLow, t.RangeHigh))))
                {
                    
                    JYLog.Print("D2K_AI_CH_Config Error, Ret Code={0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }
            }
            // Sends all the clock, trigger, delay and retrigger values in one call; a negative
            // code aborts Start.
            if (0 > (errCode = PXI62022Import.D2K_AI_ConfigEx(_devHandle.CardID, clkSrc, trigDir,
                                    delayClks, afterTriggerCount, retriggerCount, true)))
            {
                JYLog.Print("D2K_AI_ConfigEx Error, Ret Code={0}",errCode);
                throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
            }


            // Master and slave tasks set up signal routes after the main configuration;
            // independent tasks skip this.
            switch (Sync.Topology)
            {
                case SyncTopology.Master:
                case SyncTopology.Slave:
                    if ((Sync.TriggerRouting != SyncTriggerRouting.NONE && Sync.Topology == SyncTopology.Master) || (Sync.TriggerRouting != SyncTriggerRouting.TRG_IO && Sync.TriggerRouting != SyncTriggerRouting.NONE && Sync.Topology == SyncTopology.Slave))
                    {
                        // The last argument is 1 for a master and 0 for a slave, and PXITrig5 is
                        // passed as the value 5 instead of its enum value.
                        if ((errCode = PXI62022Import.D2K_Route_Signal(_devHandle.CardID, 32, 0,
                                (Sync.TriggerRouting != SyncTriggerRouting.PXITrig5)
                                    ? (ushort)Sync.TriggerRouting
                                    : (ushort)5, (ushort)(Sync.Topology == SyncTopology.Master ? 1 : 0))) < 0)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "D2K_Route_Signal Error, error code={0}",errCode);
                            throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                        }
                    }
                    if ((Sync.TimeBaseRouting != SyncTimeBaseRouting.NONE && Sync.Topology == SyncTopology.Master) ||
                        (Sync.TimeBaseRouting != SyncTimeBaseRouting.NONE && Sync.Topology == SyncTopology.Slave))
                    {
                        // The time-base route is handled the same way, with PXITrig1 passed as the
                        // value 1.
                        if ((errCode = PXI62022Import.D2K_Route_Signal(_devHandle.CardID, 2, 0,
                                (Sync.TimeBaseRouting != SyncTimeBaseRouting.PXITrig1)
                                    ? (ushort)Sync.TimeBaseRouting
                                    : (ushort)1, (ushort)(Sync.Topology == SyncTopology.Master ? 1 : 0))) < 0)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "D2K_Route_Signal Error, error code={0}",errCode);
                            throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                        }
                    }
                    break;
            }
            return;
        }

        // 配置采样内存
        private void ConfigContAcq()
        {
            // Reset first, so only the branch chosen below can turn double-buffer mode on.
            _enableAIDbfMode = false;

            if (_acqMode == AIMode.SinglePoint)
            {
                // Single-point tasks have no buffered transfer to set up.
                throw new JYDriverException((int)JYDriverExceptionPublic.CannotCall," 单点模式不能调用 ConfigContAcq()。");
            }
            short errCode;
            uint halfBufLenInSamples;
            if (_acqMode == AIMode.Finite)
            {
                // Finite run without retrigger.
                if (_triggerParam.ReTriggerCount == 0)
                {
                    // Replaces the value Start chose; Start sizes the local buffer from it
                    // afterwards.
                    BufLenInSamples = _samplesToAcquire * _channels.Count;
                    // 缓冲区尺寸至少任时间相关
                    uint minBlockSize = (uint)(_adjustedSampleRate * _doubleBufferLength);
                    // A rate below 10 Hz would give 0, so the minimum is one scan.
                    minBlockSize = minBlockSize == 0 ? 1 : minBlockSize;
                    //根据设备性能获得硬件缓冲区的大小
                    uint blockSize = GetNearestOfMBlocksize(minBlockSize, _devHandle.AIDBFBlockSize);
                    // Runs shorter than eight blocks, and pre-trigger runs, use one buffer holding
                    // the whole run. With a 512-scan block, 3000 samples use one 3072-scan buffer,
                    // while 10,000 samples use double buffering with 512-scan halves.
                    if (_samplesToAcquire < blockSize * 8 || _enablePretrigger)
                    {
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                    }
                    else
                    {
                        _AIDoubleBuffSize = blockSize;
                        _enableAIDbfMode = true;
                    }
                }
                else if (_triggerParam.Type != AITriggerType.Immediate)
                {
                    // Each retriggered record is rounded up to the block size.
                    _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                    // Endless retrigger uses two buffers of one record each and twenty seconds of
                    // local buffering.
                    if (_triggerParam.ReTriggerCount == -1)
                    {
                        if (BufLenInSamples > 0 && BufLenInSamples < (int)(SampleRate / 2))
                        {
                            JYLog.Print("缓冲区设置太小！");
                            throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"缓冲区设置太小！");
                        }
                        BufLenInSamples = (int)(SampleRate * 20);
                        _enableAIDbfMode = true;
                    }
                    else
                    {
                        // A counted retrigger run uses one buffer holding every record: 5 records
                        // of 1024 scans give 5120, while the local length is capped at 1,000,000.
                        if ((_triggerParam.ReTriggerCount * _samplesToAcquire) > 1000000)
                            BufLenInSamples = 1000000;
                        else
                            BufLenInSamples = (int)(_triggerParam.ReTriggerCount * _samplesToAcquire);
                        _enableAIDbfMode = false;
                        _AIDoubleBuffSize = _AIDoubleBuffSize * (uint)_triggerParam.ReTriggerCount;
                    }
                }
            }
            else
            {
                // Continuous runs check a user length first, then use twenty seconds of local
                // buffering and a tenth-of-a-second double buffer.
                if (BufLenInSamples > 0 && BufLenInSamples < (int)(SampleRate / 2))
                {
                    JYLog.Print("缓冲区设置太小！");
                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam,"缓冲区设置太小！");
                }
                BufLenInSamples = (int)(SampleRate * 20);
                uint minBlockSize = (uint)(_adjustedSampleRate * _doubleBufferLength);
                minBlockSize = minBlockSize == 0 ? 1 : minBlockSize;
                _AIDoubleBuffSize = GetNearestOfMBlocksize(minBlockSize, _devHandle.AIDBFBlockSize);
                _enableAIDbfMode = true;
            }

            // Hardware buffer length in values across all channels: 512 scans on 4 channels give
            // 2048.
            halfBufLenInSamples = (uint)(_AIDoubleBuffSize * _channels.Count);
            if (_enableAIDbfMode)
            {
                // Both halves get the same length plus the alignment slack.
                _buffer0 = new Int16[halfBufLenInSamples + _alignByte / sizeof(Int16)];
                _buffer1 = new Int16[halfBufLenInSamples + _alignByte / sizeof(Int16)];
                _buffer0GCHandle1 = GCHandle.Alloc(_buffer0, GCHandleType.Pinned);
                _buffer1GCHandle1 = GCHandle.Alloc(_buffer1, GCHandleType.Pinned);
                _readbuffer0 = _buffer0GCHandle1.AddrOfPinnedObject();
                _readbuffer1 = _buffer1GCHandle1.AddrOfPinnedObject();
                // The pointer moves to the next multiple of 8: an address ending in 4 moves 4
                // bytes, and an already aligned address moves a full 8, which the extra elements
                // cover.
                _readbufferAligned0 = _readbuffer0 + _alignByte - (int)((long)_readbuffer0 % _alignByte);
                _readbufferAligned1 = _readbuffer1 + _alignByte - (int)((long)_readbuffer1 % _alignByte);
                // The driver's double-buffer flag is !_enableRetrigger, so endless retrigger
                // registers two buffers with that flag off.
                PXI62022Import.D2K_AI_AsyncDblBufferMode(_devHandle.CardID, !_enableRetrigger);

                // The second registration follows the first; both ids are kept for the run.
                errCode = PXI62022Import.D2K_AI_ContBufferSetup(_devHandle.CardID, _readbufferAligned0,
                        halfBufLenInSamples, out _bufferId0);
                if (errCode < 0)
                {
                    JYLog.Print("1:D2K_AI_ContBufferSetup Failed, error code{0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }

                errCode = PXI62022Import.D2K_AI_ContBufferSetup(_devHandle.CardID, _readbufferAligned1,
                    halfBufLenInSamples, out _bufferId1);
                if (errCode < 0)
                {
                    JYLog.Print("2:D2K_AI_ContBufferSetup Failed, error code{0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }
            }
            else
            {
                // Single-buffer runs turn the driver's double-buffer mode off and register only
                // buffer 0.
                PXI62022Import.D2K_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                _buffer0 = new Int16[halfBufLenInSamples + _alignByte / sizeof(Int16)];
                _buffer0GCHandle1 = GCHandle.Alloc(_buffer0, GCHandleType.Pinned);
                _readbuffer0 = _buffer0GCHandle1.AddrOfPinnedObject();
                _readbufferAligned0 = _readbuffer0 + _alignByte - (int)((long)_readbuffer0 % _alignByte);

                errCode = PXI62022Import.D2K_AI_ContBufferSetup(_devHandle.CardID, _readbufferAligned0,
                    halfBufLenInSamples, out _bufferId0);
                if (errCode < 0)
                {
                    JYLog.Print("D2K_AI_ContBufferSetup Failed, error code{0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }
            }
        }

        // 通过板卡的块大小，获取合适的采样点数
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            // A zero block size leaves the request unchanged.
            if (blockSize <= 0)
                return requestSize;
            uint putOffPoints = requestSize;
            // Steps up one at a time to the next multiple: 1000 with a block of 256 gives 1024; an
            // exact multiple or 0 comes back unchanged.
            while ((putOffPoints % blockSize) != 0)
            {
                putOffPoints++;
            }
            return putOffPoints;
        }

        // 获取缓冲区中的数据 异步读取缓冲区中的数据
        private int FetchBuffer(out IntPtr retbuffer, ref bool stopped, out int retriggerIdx)
        {
            // Returns the ready block in retbuffer and a count, where 0 means nothing new;
            // retriggerIdx is set only by the single-buffer retrigger path.
            retriggerIdx = 0;
            // The thread can still poll briefly after Stop clears _aiStarted; such a poll reports
            // nothing.
            if (!_aiStarted)
            {
                retbuffer = IntPtr.Zero;
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return 0;
            }

            short errCode = 0;
            byte stop = 0;
            byte valid = 0;
            byte half_ready = 0;
            stopped = false;
            uint rdyBufIdx;

            // Four paths: double buffer with or without retrigger, single buffer with or without
            // retrigger.
            if (_enableAIDbfMode)
            {
                if (_enableRetrigger)
                {
                    uint rdyBufId;
                    if ((errCode = PXI62022Import.D2K_AI_AsyncReTrigNextReadyEx(_devHandle.CardID, out valid, out stop, out rdyBufId)) < 0)
                    {
                        retbuffer = IntPtr.Zero;
                        JYLog.Print("D2K_AI_AsyncReTrigNextReadyEx Error, Code = {0}",errCode);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                    }

                    if (1 == valid)
                    {
                        // Endless retrigger returns the buffer the driver names, 0 or the other,
                        // with one record of values.
                        if (_triggerParam.ReTriggerCount == -1)
                        {
                            if (rdyBufId == 0)
                            {
                                retbuffer = _readbufferAligned0;
                            }
                            else
                            {
                                retbuffer = _readbufferAligned1;
                            }
                            JYLog.Print("取出双缓冲{0}中的数据",rdyBufId);
                            return ((int)_AIDoubleBuffSize * _channels.Count);
                        }
                        // A ready id at or past the retrigger count marks the run as stopped and
                        // falls through to the final return of zero.
                        if (rdyBufId >= _triggerParam.ReTriggerCount)
                        {
                            stopped = true;
                        }
                        else
                        {
                            retbuffer = IntPtr.Zero;
                            return 0;
                        }
                    }
                    else
                    {
                        retbuffer = IntPtr.Zero;
                        return (0);
                    }
                }
                else
                {
                    try
                    {
                        // Polls whether one half of the double buffer is full; a negative code
                        // ends the run through the thread's catch block.
                        if ((errCode = PXI62022Import.D2K_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out half_ready, out stop)) < 0)
                        {
                            retbuffer = IntPtr.Zero;
                            JYLog.Print("D2K_AI_AsyncDblBufferHalfReady failed! Error code={0}",errCode);
                            throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                        }

                    }
                    catch (Exception e)
                    {
                        JYLog.Print(e.Message);
                        throw;
                    }

                    if (1 == half_ready)
                    {
                        // Halves are handed out alternately, starting from buffer 0 after Start
                        // reset _bufIdx.
                        if (_bufIdx == 0)
                        {
                            retbuffer = _readbufferAligned0;
                            _bufIdx = 1;
                        }
                        else
                        {
                            retbuffer = _readbufferAligned1;
                            _bufIdx = 0;
                        }
                        JYLog.Print("取出双缓冲{0}中的数据",_bufIdx);
                        return ((int)_AIDoubleBuffSize * _channels.Count);
                    }
                    else
                    {
                        retbuffer = IntPtr.Zero;
                        return (0);
                    }
                }
            }
            else
            {
                if (_enableRetrigger)
                {
                    errCode = PXI62022Import.D2K_AI_AsyncReTrigNextReadyEx(_devHandle.CardID, out valid, out stop,
                        out rdyBufIdx);
                    // The stop flag is reported even when no new record came, so the thread can
                    // end a retriggered run on an empty poll.
                    stopped = (stop == 1);
                    uint newACQData = 0;
                    if (errCode == SolbeNorCode.NoError)
                    {
                        retbuffer = IntPtr.Zero;
                        if (valid == 0x1)
                        {
                            // rdyBufIdx counts records finished so far. The difference from the
                            // previous call gives the new records, and retriggerIdx points to the
                            // first of them inside the single buffer, where records lie one rounded
                            // record length of interleaved scans apart. For example, going from 2 to
                            // 5 with 1000 samples per record on 2 channels gives 3 records starting
                            // at value 4000.
                            newACQData = rdyBufIdx - _lastRdyIdx;
                            JYLog.Print("NewACQData={0},dwRdyBufIdx={1}",newACQData,rdyBufIdx);
                            if (newACQData > 0)
                            {
                                // Offset of the first new record, in values: the previous record
                                // count times the rounded record length times the channel count.
                                retriggerIdx = (int)(_lastRdyIdx * GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize)) * _channels.Count;
                                retbuffer = _readbufferAligned0;
                                // Remembered so the next poll reports only records added after
                                // this one.
                                _lastRdyIdx = rdyBufIdx;
                            }
                        }


                        if (valid != 0x1 || newACQData <= 0)
                        {
                            return 0;
                        }
                        // This path returns new records times SamplesToAcquire, a per-channel
                        // count rather than a count across channels, and the thread divides it by
                        // SamplesToAcquire to get the record count.
                        return ((int)newACQData * _samplesToAcquire);
                    }
                    retbuffer = IntPtr.Zero;
                    JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }

                
                // Plain single-buffer runs are checked for the driver's stop.
                if ((errCode = PXI62022Import.D2K_AI_AsyncCheck(_devHandle.CardID, out stop, out rdyBufIdx)) < 0)
                {
                    retbuffer = IntPtr.Zero;
                    JYLog.Print("D2K_AI_AsyncCheck failed! Error code={0}",errCode);
                    throw new JYDriverException((int)JYDriverExceptionPublic.InterError," API调用异常（内部错误）");
                }
                // Data is handed over only when the driver reports the run stopped, and then the
                // whole buffer at once.
                if (1 == stop)
                {
                    stopped = true;
                    retbuffer = _readbufferAligned0;
                    return ((int)_AIDoubleBuffSize * _channels.Count);
                }
            }

            // No ready data on this poll.
            retbuffer = IntPtr.Zero;
            return (0);
        }
    }
}
