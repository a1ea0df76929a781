/*
 * Runs analog-input acquisition on one card: callers set channels, rate, mode, trigger and sync
 * options, then Start validates them, pads the channel list, programs clock, channels and trigger
 * through driver calls, allocates aligned DMA memory and starts a fetch thread. That thread polls
 * the driver, copies finished buffers into a circular local buffer in user channel order, and
 * wakes blocked callers by testing the WaitEvents held on a shared queue. The read methods wait on
 * such events under _waitLock, dequeue interleaved raw samples and scale them one value at a time
 * through the driver. In Record mode a writer thread moves blocks from the local buffer into a
 * file and into a mutex-guarded preview buffer. With a sync topology the hardware setup and start
 * run on a separate thread that reports through _syncError and _autoEvent, and Stop waits on that
 * event before clearing the driver, joining the threads and freeing the DMA memory.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Diagnostics;
using VALDERIX;

namespace ObroTix
{
    /// <summary>
    /// 用于管理和控制AI Task的类
    /// </summary>
    public sealed class ObroTixAITask
    {
        #region 成员变量

        /// <summary>
        /// Device object for the slot, fetched once in the constructor. Every driver call passes
        /// its CardID, channel checks use its DiffChannelCount, the rate check uses its
        /// MaxSampleRateSingleChannel, buffer rounding uses its AIDBFBlockSize, and Start,
        /// SyncConfig and Stop set or clear its AIReserved flag around a run.
        /// </summary>
        private ObroTixDevice _devHandle;
        /// <summary>
        /// Target span in seconds when ConfigContAcq packs several retrigger records into one DMA
        /// buffer. Example: 1000-sample records at 10000 S/s last 0.1 s, so 0.2 / 0.1 = 2 records
        /// fit; with a retrigger frequency of 50 Hz the count is 0.2 / 0.02 = 10.
        /// </summary>
        private const double _doubleBufferLengthInSecond = 0.2;

        /// <summary>
        /// Set by ConfigContAcq when a DMA buffer is sized to hold more than one retrigger record,
        /// and reset to false near the top of Start so each run begins without it.
        /// </summary>
        private bool _enableMultiRecInOneBuffer = false;

        /// <summary>
        /// 读取计数
        /// </summary>
        private int _fetchCnt;

        /// <summary>
        /// 用户配置的通道列表
        /// </summary>
        private readonly List<AIChannel> _channels;

        /// <summary>
        /// AI工作模式
        /// </summary>
        private AIMode _acqMode;

        /// <summary>
        /// 每通道采样率
        /// </summary>
        private double _adjustedSampleRate;

        /// <summary>
        /// 有限采样时每通道的采样个数
        /// </summary>
        private int _samplesToAcquire;

        /// <summary>
        /// 本地缓冲区大小（每通道样点数）
        /// </summary>
        private int _bufLenInSamples;

        /// <summary>
        /// 可用样点数
        /// </summary>
        private int _availableSamples;

        /// <summary>
        /// 时钟源
        /// </summary>
        private TimeBaseSource _timeBaseSource;

        /// <summary>
        /// 时钟边沿
        /// </summary>
        private AIClockEdge _clockEdge;

        /// <summary>
        /// 触发参数
        /// </summary>
        private AITrigger _trigger = new AITrigger();

        /// <summary>
        /// 同步参数
        /// </summary>
        private AISync _sync = new AISync();

        #region 成员变量

        /// <summary>
        /// 标记AI是否已经启动
        /// </summary>
        private bool _aiStarted = false;                                // 标记AI是否已经启动
        
        /// <summary>
        /// Static, so all instances of the class share one event. Start creates a fresh unsignaled
        /// event for each sync run, SyncConfig sets it on each of its return paths, and Stop waits
        /// on it and then sets it again so another Stop does not block.
        /// </summary>
        private static AutoResetEvent _autoEvent;

        #region 数据回调使用的成员
        /// <summary>
        /// 本地数据缓冲区
        /// </summary>
        private CircularBufferEx<int> _localBuffer;                     // 本地数据缓冲区

        /// <summary>
        /// 用于录制的本地缓冲区
        /// </summary>
        private CircularBufferEx<int> _localPreviewBuffer;              // 用于录制的本地缓冲区

        /// <summary>
        /// 用于保护预览缓冲区的互斥锁对象
        /// </summary>
        private Mutex _previewBufferLock = null;                        // 用于保护预览缓冲区的互斥锁对象;
        #endregion

        #region 数据转换成员
        /// <summary>
        /// 用于临时存储缩放数据的缓冲区
        /// </summary>
        private int[,] _previewDataConvertBuffer;                       // 用于临时存储缩放数据的缓冲区

        /// <summary>
        /// Collects exceptions raised on the record-writer thread. The pointer overloads of
        /// ReadData and ReadRawData, GetRecordPreviewData and GetRecordStatus call
        /// ReportThreadExceptions to raise them on the caller's thread, and Start clears them
        /// before a new run.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;        // 线程异常
        #endregion
        #region 线程成员

        /// <summary>
        /// 录制数据的块大小
        /// </summary>
        private int _recordBlockSize;                                   // 录制数据的块大小

        /// <summary>
        /// 数据获取线程
        /// </summary>
        private Thread _thdAcquireData;

        /// <summary>
        /// 用于写数据文件的线程
        /// </summary>
        private Thread _thdWriteDataFile;

        /// <summary>
        /// 数据同步使用的线程
        /// </summary>
        private Thread _syncConfigThread;
        #endregion

        /// <summary>
        /// 通道列表
        /// </summary>
        private ushort[] _channelArray;

        /// <summary>
        /// 通道量程列表
        /// </summary>
        private ushort[] _rangeArray;                           // 通道量程列表

        /// <summary>
        /// 实际工作的通道列表
        /// </summary>
        private ushort[] _realChannelArray;                              // 通道列表

        /// <summary>
        /// 实际通道量程列表
        /// </summary>
        private ushort[] _realChannelRangeArray;                    // 实际的通道量程列表

        /// <summary>
        /// 使用的实际通道列表
        /// </summary>
        private readonly List<AIChannel> _realEnabledChannels;                                 // 实际通道列表

        /// <summary>
        /// 通道映射成员
        /// </summary>
        private Dictionary<int, int> _dataIndex;

        /// <summary>
        /// AI缓冲区大小
        /// </summary>
        private uint _AIDoubleBuffSize;                                 // AI缓冲区大小

        /// <summary>
        /// AI缓冲地址1
        /// </summary>
        private IntPtr _AIReadbuffer1;                                  // AI缓冲地址1

        /// <summary>
        /// AI缓冲地址2
        /// </summary>
        private IntPtr _AIReadbuffer2;                                  // AI缓冲地址2

        /// <summary>
        /// AI缓冲地址1调整后的地址
        /// </summary>
        private IntPtr _AIReadbuffer_alignment1;                        // AI缓冲地址1

        /// <summary>
        /// AI缓冲地址2调整后的地址
        /// </summary>
        private IntPtr _AIReadbuffer_alignment2;                        // AI缓冲地址2

        /// <summary>
        /// AI缓冲区ID
        /// </summary>
        private ushort[] _aiBufferID = new ushort[2];
        /// <summary>
        /// Index, 0 or 1, of the DMA half that FetchBuffer copies next in plain double-buffer mode.
        /// It is set to 0 just before each StartContAI and toggled after every copied half, so it
        /// has to stay in step with the order in which the two halves become ready.
        /// </summary>
        ushort bufferID = 0;

        /// <summary>
        /// 指示是否需要启用双缓冲区模式
        /// </summary>
        private bool _enableAIDbfMode;                                   // 使能AI双缓冲区模式

        /// <summary>
        /// 指示是否需要启用重触发模式
        /// </summary>
        private bool _enableReTrigger;                                   // 使能AI重触发

        /// <summary>
        /// 已经准备好的buffer数目
        /// </summary>
        private uint _readyCount;                                        // 已经准备好的buffer数目

        /// <summary>
        /// 缓冲区大小是否溢出
        /// </summary>
        private bool _isOverflow = false;                               // 缓冲区数据发生溢出时，会设置为true

        #region 内部事件成员

        /// <summary>
        /// 任务是否已完成的事件 true - 完成，false - 未完成
        /// </summary>
        private bool _taskDone;

        /// <summary>
        /// 等待任务完成的事件
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;

        /// <summary>
        /// 锁
        /// </summary>
        private object _waitLock = new object();

        /// <summary>
        /// 已获取的每通道样点数
        /// </summary>
        private int _samplesFetchedPerChannel;

        /// <summary>
        /// 等待事件列表
        /// </summary>
        private Queue<WaitEvent> _eventQueue;

        #endregion

        #region 录制使用的成员

        /// <summary>
        /// 记录结束的标志
        /// </summary>
        private bool _recordDone;
        /// <summary>
        /// 录制数据的文件流对象
        /// </summary>
        private FileStream _fs = null;
        /// <summary>
        /// 录制数据的二进制写入器对象
        /// </summary>
        private BinaryWriter _wt = null;
        /// <summary>
        /// 记录已经录制的数据量
        /// </summary>
        private double _recordedLength;                                 // 记录已经录制数据的时间
        /// <summary>
        /// Set by SyncConfig when any configuration or start step fails. The two-dimensional
        /// ReadRawData overload, which every managed-array read goes through, checks it, aborts the
        /// sync thread, clears it and throws; Start and Stop also clear it.
        /// </summary>
        private bool _syncError = false;
        /// <summary>
        /// Set only after SyncConfig has started acquisition successfully. SendSoftwareTrigger
        /// polls it in sync mode so a software trigger is not sent before the card is running;
        /// Start and Stop reset it.
        /// </summary>
        private bool _syncOK = false;
        #endregion
        #endregion
        #endregion

        #region 构造函数
        /// <summary>
        /// Binds to the device in the given slot and fills in defaults: 10000 S/s per channel, 1000
        /// samples, Finite mode, rising clock edge and immediate trigger. No hardware is configured
        /// here; that happens in Start or on the sync thread it launches.
        /// </summary>
        public ObroTixAITask(int slotNum)
        {
            _devHandle = ObroTixDevice.GetInstance((ushort)slotNum);
            // A null device means the slot could not be opened, so construction fails at once
            // instead of leaving a task whose later calls would use a null handle.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }

            _adjustedSampleRate = 10000;
            _samplesToAcquire = 1000;
            _acqMode = AIMode.Finite;
            this._channels = new List<AIChannel>();
            _realEnabledChannels = new List<AIChannel>();
            _clockEdge = AIClockEdge.Rising;
            Trigger.Type = AITriggerType.Immediate;
            // Twenty seconds of samples per channel, e.g. 10000 S/s × 20 = 200000. The SampleRate
            // setter and Start recompute it, and EnQueueElems multiplies it by the channel count
            // to get the local buffer's element limit.
            _bufLenInSamples = (int)(_adjustedSampleRate * 20);     // 根据采样率默认给出20秒的缓冲区
            // Empty buffer so AvailableSamples has something to count before the first Start;
            // Start and SyncConfig replace it with one sized _bufLenInSamples × channel count.
            this._localBuffer = new CircularBufferEx<int>();
            this._samplesFetchedPerChannel = 0;

            // wait event
            this._waitUntilDoneEvent = new WaitEvent(() => this._taskDone);
            // Eight is only the initial capacity; Queue<T> grows if more readers and waiters
            // enqueue events at the same time.
            this._eventQueue = new Queue<WaitEvent>(8); // 缓冲区大小为8即可

            //错误管理对象
            _threadException = new JYDriverThreadExceptionManager();
        }
        #endregion

        #region Public Properties

        #region 内部使用属性
        private bool TaskDone
        {
            get { return this._taskDone; }
            set
            {
                this._taskDone = value;
                // Setting true also signals the until-done event so callers blocked in
                // WaitUntilDone are released. Every write of the flag goes through this property
                // except the one in Stop, which assigns _taskDone directly.
                if (this._taskDone) this._waitUntilDoneEvent.Set();
            }
        }

        private Queue<WaitEvent> EventQueue
        {
            get { return this._eventQueue; }
        }
        #endregion

        /// <summary>
        /// 获取所有通道的列表
        /// </summary>
        public List<AIChannel> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// 获取或设置AI的工作模式
        /// </summary>
        public AIMode Mode
        {
            get { return _acqMode; }
            set { _acqMode = value; }
        }

        /// <summary>
        /// 获取或设置AI的采样频率，每个通道的采样频率
        /// </summary>
        public double SampleRate
        {
            get { return _adjustedSampleRate; }
            set
            {
                _adjustedSampleRate = value;
                // Changing the rate also resizes the buffer length to 20 s worth of samples; Start
                // recomputes the same value, so the rate in effect at Start is the one that
                // counts.
                _bufLenInSamples = (int)(_adjustedSampleRate * 20); // 根据采样率默认给出20秒的缓冲区
            }
        }

        /// <summary>
        /// 获取或设置有限采样数据时每通道的采样个数
        /// </summary>
        public int SamplesToAcquire
        {
            get { return _samplesToAcquire; }
            set { _samplesToAcquire = value; }
        }

        /// <summary>
        /// 获取采样缓冲区的大小
        /// </summary>
        public int BufLenInSamples
        {
            get { return _bufLenInSamples; }
        }

        /// <summary>
        /// 获取当前缓冲区可以获取的每通道样点数
        /// </summary>
        public int AvailableSamples
        {
            // Elements in the local buffer divided by the user channel count, i.e. complete
            // samples per channel. Example: 4 channels and 1002 buffered elements give 250. With
            // no channels configured the integer division throws DivideByZeroException.
            get { return this._localBuffer.NumOfElement / this._channels.Count; }
        }

        /// <summary>
        /// 获取或设置时钟源
        /// </summary>
        public TimeBaseSource TimeBaseSource
        {
            get { return _timeBaseSource; }
            set { _timeBaseSource = value; }
        }

        /// <summary>
        /// 获取或设置时钟边沿
        /// </summary>
        public AIClockEdge ClockEdge
        {
            get { return _clockEdge; }
            set { _clockEdge = value; }
        }

        /// <summary>
        /// 获取或设置触发参数
        /// </summary>
        public AITrigger Trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }

        /// <summary>
        /// 获取或设置记录模式参数
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();

        /// <summary>
        /// 获取或设置同步参数
        /// </summary>
        public AISync Sync
        {
            get { return _sync; }
            set { _sync = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 增加通道设置
        /// </summary>
        /// <param name="channelID">输入参数，通道编号</param>
        /// <param name="coupling">输入参数，通道耦合模式</param>
        /// <param name="terminalCfg">输入参数，通道端口模式</param>
        /// <exception cref="JYDriverException">
        /// Range参数错误，或者增加通道时的错误
        /// </exception>
        public void AddChannel(int channelID, double rangeLow = -10.0, double rangeHigh = 10.0, Coupling coupling = Coupling.DC, AITerminal terminalCfg = AITerminal.Differential, bool enableIEPE = false)
        {
            // All validation happens before any change, so a rejected call leaves the channel list
            // as it was.
            if (rangeHigh <= rangeLow)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }
            // Accepted IDs run from -1 to DiffChannelCount − 1; -1 is a wildcard handled below.
            if (channelID < -1 || //增加对通道数的全局变量
                  channelID >= _devHandle.DiffChannelCount)
            {
                JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }
            // The wildcard replaces the whole list with channels 0 through DiffChannelCount − 1,
            // all sharing the given range, coupling, terminal and IEPE settings; earlier entries
            // are discarded, not merged.
            if (channelID == -1)
            {
                Int32 specialChannelCount = (int)_devHandle.DiffChannelCount;      // 增加对设备和线路上通道总数目的考虑

                this._channels.Clear();

                for (int i = 0; i < specialChannelCount; i++)
                {
                    _channels.Add(new AIChannel(i, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
                }
                return;
            }
            else
            {
                // An ID may appear only once; adding it again throws rather than updating the
                // stored settings, so changing a channel takes RemoveChannel followed by
                // AddChannel.
                Int32 index = _channels.FindIndex(t => t.ChannelID == channelID);

                if (index >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID is existed!");
                }
                else
                {
                    _channels.Add(new AIChannel(channelID, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
                }
            }

        }

        /// <summary>
        /// 增加通道设置
        /// </summary>
        /// <param name="channelID">输入参数，通道编号数组</param>
        /// <param name="coupling">输入参数，通道耦合模式</param>
        /// <param name="terminalCfg">输入参数，通道端口模式</param>
        /// <exception cref="JYDriverException">
        /// Range参数错误，或者增加通道时的错误
        /// </exception>
        public void AddChannel(int[] channelID, double rangeLow = -10.0, double rangeHigh = 10.0, Coupling coupling = Coupling.DC, AITerminal terminalCfg = AITerminal.Differential, bool enableIEPE = false)
        {
            if (rangeHigh <= rangeLow)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }
            Int32 index = -1;

            // The first pass checks every ID and the second adds them, so one out-of-range or
            // already-present ID rejects the whole array with no partial additions. Unlike the
            // single-ID overload, -1 is rejected here.
            foreach (var item in channelID)
            {
                if (item < 0 || //增加对通道数的全局变量
                  item >= _devHandle.DiffChannelCount)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
                }

                index = _channels.FindIndex(t => t.ChannelID == item);
                if (index >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID is existed!");
                }
            }
            foreach (Int32 item in channelID)
            {
                _channels.Add(new AIChannel(item, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
            }
        }

        /// <summary>
        /// 移除通道设置
        /// </summary>
        /// <param name="channelID">输入参数，通道编号</param>
        /// <exception cref="JYDriverException">
        /// Range参数错误，或者增加通道时的错误
        /// </exception>
        public void RemoveChannel(int channelID)
        {
            // -1 clears the whole list; any other ID has to be present or the call throws.
            if (channelID == -1)
            {
                _channels.Clear();
            }
            else
            {
                Int32 index = _channels.FindIndex(t => t.ChannelID == channelID);
                if (index >= 0)
                {
                    _channels.RemoveAt(index);
                }
                else
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
                }
            }
        }

        /// <summary>
        /// 读取原始数据并被转换成对应电压值
        /// </summary>
        /// <param name="buf">用于接收转换后的数据的缓冲区的指针</param>
        /// <param name="samplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        /// <remarks>
        /// 该方法主要用于保持跨语言的能力，避免在非托管语言中将数组封送到托管语言的数组
        /// </remarks>
        /// <exception cref="JYDriverException"></exception>
        public unsafe void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // Raises any exception stored by the writer thread before anything is read.
            _threadException.ReportThreadExceptions();

            if (!(Channels.Count > 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "通道数要大于0。");
            }

            // Unmanaged scratch area for the raw ints, samples × channels × 4 bytes; e.g. 1000
            // samples on 4 channels needs 16000 bytes. The finally block frees it even when
            // reading or scaling throws.
            IntPtr ptr = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * sizeof(int));

            try
            {
                // The raw read fills the scratch area sample-major and interleaved; scaling then
                // writes doubles into buf in the same layout, so buf must hold samplesPerChannel ×
                // channel count doubles.
                this.ReadRawData(ptr, samplesPerChannel, timeout);

                this.ScaleRawData(ptr, buf, samplesPerChannel);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }


        /// <summary>
        /// 读取原始数据并被转换成对应电压值
        /// </summary>
        /// <param name="Buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="timeout">超时时间，如果主体未启动，则返回读取到的数据，不管是否已满足缓冲区大小</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref double[,] Buf, int timeout)
        {
            if (!(_channels.Count > 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Count Check Error.");
            }
            // The array needs at least one column per configured channel; its row count sets how
            // many samples per channel are read.
            if (Buf.GetLength(1) < _channels.Count ||
                  Buf.GetLength(0) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            int SamplesPerChannel = Buf.GetLength(0);

            // Temporary raw array of Buf's row count × channel count, filled by the raw read and
            // then scaled into Buf.
            int[,] RawDataBuffer = new int[SamplesPerChannel, _channels.Count];

            this.ReadRawData(ref RawDataBuffer, SamplesPerChannel, timeout); //timeout

            this.ScaleRawData(RawDataBuffer, Buf);

            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据并被转换成对应电压值
        /// </summary>
        /// <param name="Buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="SamplesPerChannel">每个通道待读取的数量值</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref double[,] Buf, int SamplesPerChannel, int timeout)
        {
            if (!(_channels.Count > 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Count Check Error.");
            }

            int[,] RawDataBuffer = new int[SamplesPerChannel, _channels.Count];

            this.ReadRawData(ref RawDataBuffer, SamplesPerChannel, timeout);

            this.ScaleRawData(RawDataBuffer, Buf);

            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据并被转换成对应的电压值
        /// </summary>
        /// <param name="Buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref double[] Buf, int timeout)
        {
            if (!(_channels.Count > 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Count Check Error.");
            }
            // Samples per channel is the integer quotient, so trailing elements that do not make
            // up a full sample are left untouched. Example: length 1003 with 4 channels reads 250
            // samples into the first 1000 elements.
            int SamplesPerChannel = Buf.GetLength(0) / _channels.Count;

            int[] RawDataBuffer = new int[SamplesPerChannel * _channels.Count];

            this.ReadRawData(ref RawDataBuffer, SamplesPerChannel, timeout);

            this.ScaleRawData(RawDataBuffer, Buf);

            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据并被转换成对应的电压值
        /// </summary>
        /// <param name="Buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="SamplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadData(ref double[] Buf, int SamplesPerChannel, int timeout)
        {
            // The raw array is sized from the arguments, not from Buf, so Buf must already hold
            // SamplesPerChannel × channel count elements for the scaling step to fit.
            int[] RawDataBuffer = new int[SamplesPerChannel * _channels.Count];

            this.ReadRawData(ref RawDataBuffer, SamplesPerChannel, timeout);

            this.ScaleRawData(RawDataBuffer, Buf);

            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="buf">用于接收原始数据的缓冲区 VI格式,内存已分配</param>
        /// <param name="samplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        public unsafe void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // Record runs deliver data through GetRecordPreviewData; this path serves only Finite
            // and Continuous runs.
            if (Mode != AIMode.Continuous && Mode != AIMode.Finite)
            {
                JYLog.Print(JYLogLevel.ERROR, "Mode不是Finite或Continuous，不允许调用ReadData或ReadRawData");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Mode不是Finite或Continuous，不允许调用ReadData或ReadRawData。");
            }

            // Finite mode starts itself: the first read that asks for more than is buffered calls
            // Start, so a caller may skip Start and just read. Continuous mode does not, as the
            // next check enforces.
            if (Mode == AIMode.Finite && _aiStarted == false && samplesPerChannel > AvailableSamples)
            {
                this.Start();
            }


            // In sync mode acquisition is started by the SyncConfig thread, so a read right after
            // Start can find _aiStarted still false; it polls every 1 ms for up to 5000 ms before
            // failing.
            if (Mode == AIMode.Continuous && _aiStarted == false)
            {
                if (Sync.Topology != SyncTopology.NoSync)
                {
                    Stopwatch watch = new Stopwatch();
                    watch.Start();

                    while (watch.ElapsedMilliseconds < 5000 && !_aiStarted)
                    {
                        Thread.Sleep(1);
                    }
                }
                if (_aiStarted == false)
                {
                    JYLog.Print(JYLogLevel.ERROR, "连续模式不允许未调用Start而读取数据");
                    throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "连续模式不允许未调用Start而读取数据。");
                }
            }

            // Once the run has finished no more data will arrive, so asking for more than is
            // buffered fails immediately instead of waiting out the timeout.
            if (_taskDone == true && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "判断任务是否结束时已经不需要判断各通道待读取的样点数是否大于当前缓冲区内每通道可以读取的点数。");
            }
            if (!(samplesPerChannel > 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "各通道待读取的样点数要大于当前缓冲区内每通道可以读取的点数。");
            }

            // cnt starts at the requested count and is lowered only when the run ended with fewer
            // samples buffered.
            bool timeoutError = false;
            int cnt = samplesPerChannel;

            // 临界保护，防止超时恢复后与ActivateWaitEvent中的内存操作发生冲突
            lock (_waitLock)
            {
                // 创建等待事件，等待成功则返回读取到的数据，否则抛出超时异常
                WaitEvent evt = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);

                // The lock serializes readers on this task. The fetch thread's ActivateWaitEvents
                // locks EventQueue, not _waitLock, so it can still wake this reader while the lock
                // is held; the event's condition becomes true when the run ends or enough samples
                // per channel are buffered.
                this._threadException.ReportThreadExceptions();
                // 进入等待
                if (!evt.EnqueueWait(EventQueue, timeout))
                {
                    timeoutError = true;
                }

                // 线程恢复后的其他检查
                Int32 availableSamples = AvailableSamples;
                if (!timeoutError)
                {
                    if (availableSamples < samplesPerChannel)
                    {
                        // The wait also ends when the run finishes short, and then only what
                        // remains is returned. Example: 300 requested with 120 per channel left →
                        // 120 × channel count elements are dequeued and the rest of buf is not
                        // written.
                        cnt = AvailableSamples;
                    }
                }
                else
                {
                    // A timeout throws while still inside the lock, so nothing is dequeued and the
                    // buffered data stays for the next read.
                    JYLog.Print(JYLogLevel.ERROR, "读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "读取超时，需要返回确定性结果。");
                }

                // 读取数据
                this._localBuffer.Dequeue(buf, 0, cnt * Channels.Count); // 考虑到了通道数目，将读取数据时的数量发生了改变
            }

            // 判断超时标志和溢出标志，提前结束以节约资源
            if (timeoutError)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "读取超时，需要返回确定性结果！");
            }
            // The fetch thread sets this when a block did not fit in the local buffer and was
            // dropped. It is checked after the data has already been copied into buf, and cleared
            // first so the next read succeeds unless another block is dropped meanwhile.
            if (_isOverflow)
            {
                JYLog.Print(JYLogLevel.ERROR, "缓冲区溢出，请提高读取速度");
                _isOverflow = false;
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "缓冲区溢出，请提高读取速度。");
            }
        }

        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="Buf">用于接收原始数据的缓冲区 VI格式</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref int[,] Buf, int timeout)
        {
            // Buf's row count sets the per-channel count; the column check matches the one in the
            // overload it forwards to.
            int SamplesPerChannel = Buf.GetLength(0);

            if (Buf.GetLength(1) < _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            this.ReadRawData(ref Buf, SamplesPerChannel, timeout);
        }

        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="Buf">用于接收原始数据的缓冲区 VI格式</param>
        /// <param name="SamplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref int[,] Buf, int SamplesPerChannel, int timeout)
        {
            // 若采样线程已完成且缓冲区中已无可用样点
            if (this._taskDone && SamplesPerChannel > AvailableSamples)
            {
                // Same rule as the pointer overload: after the run ends, asking for more than is
                // buffered fails at once.
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
            }

            // 若调用者需求的点数<=0
            if (SamplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesPerChannelErrorParam");
            }

            // 检查目标buf数组的大小，防止读取数据时出现越界异常
            if (Buf.GetLength(1) < _channels.Count ||
                Buf.GetLength(0) < SamplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            // A failed sync configuration is reported only here: the sync thread is aborted, the
            // flag cleared and the read fails, so a read after a later Start is not affected by
            // the old failure.
            if (_syncError == true)
            {
                _syncConfigThread.Abort();
                _syncError = false;

                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SyncParamError");
            }

            bool timeoutError = false;
            // Unlike the pointer overload, cnt stays 0 unless the full request is buffered, so a
            // run that ends with fewer samples than asked returns with zero elements requested
            // from the buffer.
            int cnt = 0;
            // 临界保护，防止超时恢复后与ActivateWaitEvent中的内存操作发生冲突
            lock (_waitLock)
            {
                // 创建等待事件，等待成功则返回读取到的数据，否则抛出超时异常
                WaitEvent evt = new WaitEvent(() => TaskDone || AvailableSamples >= SamplesPerChannel);

                // 进入等待
                if (!evt.EnqueueWait(EventQueue, timeout))
                {
                    timeoutError = true;
                }

                // 线程恢复后的其他检查
                Int32 availableSamples = AvailableSamples;
                if (!timeoutError)
                {
                    if (availableSamples >= SamplesPerChannel)
                    {
                        cnt = SamplesPerChannel;
                    }
                }
                else
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                }

                // 读取数据
                this._localBuffer.Dequeue(ref Buf, cnt * this._channels.Count);
            }
            // Overflow is checked after the copy, so Buf holds the data read while the caller
            // still gets the exception; the flag is cleared before throwing.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
            }

            // 判断超时标志和溢出标志，提前结束以节约资源
            if (timeoutError)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
            }
        }


        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="Buf">用于接收原始数据的缓冲区，一维数组格式</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref int[] Buf, int timeout)
        {
            // A rectangular int array is stored row-major, so copying the [samples, channels] temp
            // array byte for byte gives the interleaved one-dimensional layout. Example with 3
            // channels: sample 2 of channel 1 lands at index 2 × 3 + 1 = 7.
            int SamplesPerChannel = Buf.Length / _channels.Count;
            int[,] bufTemp = new int[SamplesPerChannel, _channels.Count];
            this.ReadRawData(ref bufTemp, SamplesPerChannel, timeout);//timeout
            Buffer.BlockCopy(bufTemp, 0, Buf, 0, SamplesPerChannel * _channels.Count * sizeof(int));
            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="Buf">用于接收原始数据的缓冲区，一维数组格式</param>
        /// <param name="SamplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref int[] Buf, int SamplesPerChannel, int timeout)
        {
            // Same conversion with an explicit count; Buf must hold at least SamplesPerChannel ×
            // channel count ints or BlockCopy throws.
            int[,] bufTemp = new int[SamplesPerChannel, _channels.Count];

            this.ReadRawData(ref bufTemp, SamplesPerChannel, timeout);

            Buffer.BlockCopy(bufTemp, 0, Buf, 0, SamplesPerChannel * _channels.Count * sizeof(int));
        }

        /// <summary>
        /// 由于数据写入文件导致录制不连续指示时获取预览数据的方法
        /// </summary>
        /// <param name="buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            // For a two-dimensional array Length is rows × columns, so with one column per channel
            // this yields the row count. Example: a [500, 4] array with 4 channels gives 2000 / 4
            // = 500.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 由于数据写入文件导致录制不连续指示时获取预览数据的方法
        /// </summary>
        /// <param name="buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            // Samples per channel is the integer quotient of the array length by the channel
            // count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 由于数据写入文件导致录制不连续指示时获取预览数据的方法
        /// </summary>
        /// <param name="buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="samplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:参数buf长度不足");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            double[,] tempBuf = new double[samplesPerChannel, Channels.Count];
            // The caller's values are copied in first because the inner call can return without
            // writing, for example on a timeout with nothing buffered; the copy back then returns
            // the original contents.
            Buffer.BlockCopy(buf, 0, tempBuf, 0, tempBuf.Length * sizeof(double));
            GetRecordPreviewData(ref tempBuf, samplesPerChannel, timeout);
            Buffer.BlockCopy(tempBuf, 0, buf, 0, tempBuf.Length * sizeof(double));
        }

        /// <summary>
        /// 由于数据写入文件导致录制不连续指示时获取预览数据的方法
        /// </summary>
        /// <param name="buf">用于接收转换后的数据的缓冲区</param>
        /// <param name="samplesPerChannel">每个通道待读取的数量</param>
        /// <param name="timeout">超时时间</param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // The column count has to equal the channel count exactly, stricter than the later
            // check that only needs at least as many columns.
            if (buf.GetLength(0) < samplesPerChannel ||
                  buf.GetLength(1) != Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:参数buf的大小不合理");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            // Shares _waitLock with the read methods, so a preview read and a normal read on this
            // task never wait at the same time.
            lock (_waitLock)
            {
                Int32 returnValue = SolbeNorCode.NoError;

                if (Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Not Record Mode cannot call this Method...");
                }
                // Preview data is served only while a recording runs; after the writer thread
                // finishes or the task ends the call fails.
                if (_recordDone || TaskDone)
                {
                    JYLog.Print("Record is Done...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Record is Done...");
                }

                if (!(samplesPerChannel > 0))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                if (buf.GetLength(0) < samplesPerChannel ||
                   buf.GetLength(1) < Channels.Count)
                {
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }

                // The condition counts complete samples per channel in the preview buffer, which
                // the writer thread fills block by block after each file write.
                WaitEvent evt = new WaitEvent(() => TaskDone || _localPreviewBuffer.NumOfElement / Channels.Count >= samplesPerChannel);

                // 读取超时则直接返回，值由用户缓冲区决定
                if (!evt.EnqueueWait(EventQueue, timeout))
                {
                    // A timeout is not an error here: execution falls through and returns whatever
                    // the preview buffer holds, or nothing.
                    JYLog.Print(JYLogLevel.DEBUG, "Timeout...");
                }

                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);

                // An empty preview means there is nothing to convert, and buf keeps its previous
                // contents.
                if (_localPreviewBuffer.NumOfElement <= 0) // 检查是否超时
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }

                // Takes the smaller of the request and what is buffered. Example: 500 requested
                // with 1200 elements on 4 channels → 300 samples per channel.
                Int32 cnt = Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count);

                // 从预览缓冲区中获取数据并转换
                if (this._previewBufferLock.WaitOne(-1))
                {
                    // This mutex is the one the writer thread takes with a 1 ms timeout before
                    // adding a block, so while this dequeue holds it the writer skips that preview
                    // update instead of stalling the file writing.
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, cnt * Channels.Count);

                    _previewBufferLock.ReleaseMutex();
                    // Scaling runs after the mutex is released, so the writer can refill the
                    // preview buffer meanwhile. The 2D ScaleRawData converts as many rows as both
                    // arrays share, each column with its range code from _rangeArray.
                    if ((returnValue = this.ScaleRawData(_previewDataConvertBuffer, buf)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", returnValue);
                        throw new JYDriverException(returnValue);
                    }

                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", cnt);
                }
            }
        }

        /// <summary>
        /// 获取录制的状态和录制的时长
        /// </summary>
        /// <param name="recordedLength">已经录制的时长，单位秒</param>
        /// <param name="recordDone">是否完成录制的标志</param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Only Record runs have a status. The values come from fields the writer thread
            // updates without locking; _recordedLength is elements written / channel count /
            // sample rate, in seconds.
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            recordedLength = this._recordedLength;
            recordDone = this._recordDone;

            this._threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 发送软件触发
        /// </summary>
        /// <exception cref="JYDriverException"></exception>
        public void SendSoftwareTrigger()
        {
            int retValue = 0;
            int nRetryCounter = 0;
            // In sync mode the trigger waits until SyncConfig has started acquisition, polling
            // every 10 ms for up to 5000 attempts, about 50 s, before timing out.
            if (Sync.Topology != SyncTopology.NoSync)
            {
                while (!_syncOK)
                {
                    nRetryCounter = nRetryCounter + 1;
                    if (nRetryCounter >= 5000)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                    }
                    Thread.Sleep(10);
                }
            }
            // Does nothing when the run has ended or the trigger type is not SoftWare; only a
            // driver failure throws.
            if (!TaskDone && _trigger.Type == AITriggerType.SoftWare)
            {
                retValue = PXIE69529Import.DSA_TRG_SoftTriggerGen(this._devHandle.CardID);
                if (retValue != SolbeNorCode.NoError)
                {
                    ThrowException(retValue);
                }
            }
        }

        /// <summary>
        /// 等待AI任务完成
        /// </summary>
        /// <param name="timeout">超时时间</param>
        public bool WaitUntilDone(Int32 timeout)
        {
            // 检查任务是否已完成
            if (this._taskDone)
            {
                // A finished run returns true without touching the event queue; otherwise the call
                // waits on the shared queue that the fetch thread scans.
                return true;
            }

            // 任务尚未完成，则需等待
            return this._waitUntilDoneEvent.EnqueueWait(this._eventQueue, timeout);
        }

        /// <summary>
        /// 开始一个AI任务
        /// </summary>
        public void Start()
        {
            Int32 retCode = SolbeNorCode.NoError;

            // Per-run state is cleared so a Start after an earlier run begins with zero fetched
            // samples, no pending overflow, no sync result and no retrigger or packing flags;
            // AIConfigTrigger and ConfigContAcq set the latter again where needed.
            _samplesFetchedPerChannel = 0;
            _isOverflow = false;
            _syncError = false;
            _syncOK = false;
            // Recomputed here, 20 s at the current rate, so the local buffer created later matches
            // the rate used for this run.
            _bufLenInSamples = (int)(SampleRate * 20);
            this._readyCount = 0;
            _recordDone = false;
            _enableMultiRecInOneBuffer = false;
            _enableReTrigger = false;
            //fetchCnt
            _fetchCnt = 0;
            _threadException.ClearThreadExceptions();

            //检查通道参数的合法性
            if ((retCode = AICheckParam()) != SolbeNorCode.NoError)
            {
                // AICheckParam throws on bad settings itself and otherwise returns NoError; it
                // also rebuilds _realEnabledChannels, which the arrays below are sized from.
                ThrowException(retCode);
            }

            // 记录通道数目
            _channelArray = new ushort[_channels.Count];
            // The user-order arrays feed ScaleRawData; the real-order arrays include any padding
            // channels and feed the driver setup in AIConfigChannel.
            _rangeArray = new ushort[_channels.Count];
            this._realChannelArray = new ushort[_realEnabledChannels.Count];
            this._realChannelRangeArray = new ushort[_realEnabledChannels.Count];

            // 记录通道列表和真实通道列表元素映射
            _dataIndex = new Dictionary<int, int>();
            // _dataIndex maps each user channel position to that channel's position in the real
            // list sorted by ID, which CopySampleData uses to pick columns out of each hardware
            // frame. Example: user [5, 2, 7] is padded with 0 and sorted to [0, 2, 5, 7], giving
            // 0→2, 1→1, 2→3.
            List<AIChannel> tempList = new List<AIChannel>();
            tempList.AddRange(_realEnabledChannels);
            Comparison<AIChannel> comparsion = new Comparison<AIChannel>((a, b) =>
            {
                if (a.ChannelID > b.ChannelID) return 1;
                else if (a.ChannelID < b.ChannelID) return -1;
                else return 0;
            });

            tempList.Sort(comparsion);

            for (int i = 0; i < _channels.Count; i++)
            {
                // FindIndex finds every user channel, because the real list starts as a copy of
                // the user list before padding is appended.
                _dataIndex.Add(i, tempList.FindIndex(t => t.ChannelID == _channels[i].ChannelID));
            }
            // With a sync topology Start only prepares recording and launches SyncConfig; clock,
            // channel, trigger and buffer setup and the start itself all happen on that thread, so
            // Start returns before acquisition runs and failures surface later through _syncError.
            if (Sync.Topology != SyncTopology.NoSync)
            {
                // 初始化预览缓冲区
                if (Mode == AIMode.Record) // 只有录制模式才新建缓冲区
                {
                    PrepareRecord();
                }
                // Created unsignaled; Stop blocks on it until SyncConfig has either started
                // acquisition or failed.
                _autoEvent = new AutoResetEvent(false);
                _syncConfigThread = new Thread(SyncConfig);
                _syncConfigThread.Start();
            }
            else
            {
                //配置时钟
                if ((retCode = this.AIConfigClock()) != SolbeNorCode.NoError)
                {
                    ThrowException(retCode);
                }

                //配置通道
                if ((retCode = this.AIConfigChannel()) < 0)
                {
                    ThrowException(retCode);
                }

                //配置触发
                if ((retCode = this.AIConfigTrigger()) != SolbeNorCode.NoError)
                {
                    // AIConfigTrigger has to run before ConfigContAcq: it sets _enableReTrigger,
                    // which decides whether the driver's double-buffer mode is switched off and
                    // how FetchBuffer reads.
                    ThrowException(retCode);
                }

                // 连续AI设置
                if ((retCode = this.ConfigContAcq()) == SolbeNorCode.NoError)
                {
                    // 初始化本地缓冲区大小
                    _localBuffer = new CircularBufferEx<Int32>(_bufLenInSamples * _channels.Count);

                    // 初始化预览缓冲区
                    if (Mode == AIMode.Record) // 只有录制模式才新建缓冲区
                    {
                        // Record preparation opens the file and creates the writer thread before
                        // acquisition starts, so the file exists when the first block arrives.
                        PrepareRecord();
                    }

                    // 启动线程
                    this._thdAcquireData = new Thread(ThdAcquireData);
                    // The device is marked reserved before the start attempt and unmarked if the
                    // attempt fails.
                    this._devHandle.AIReserved = true;
                    // 启动AI
                    bufferID = 0;
                    // StartContAI sets _aiStarted only on success; bufferID was reset just before
                    // so FetchBuffer begins with the first DMA half.
                    retCode = this.StartContAI();

                    // 如果启动失败 报错并返回。
                    if (retCode == 0)
                    {
                        // TaskDone has to be false before the threads start, otherwise their loops
                        // would exit at once. In this path the acquisition thread starts before
                        // the writer, the reverse of SyncConfig.
                        this.TaskDone = false;
                        this._thdAcquireData.Start();
                        if (Mode == AIMode.Record)
                        {
                            this._thdWriteDataFile.Start();
                        }
                    }
                    else
                    {
                        _devHandle.AIReserved = false;
                        ThrowException(retCode);
                    }
                }
                else
                {
                    ThrowException(retCode);
                }
            }
        }

        /// <summary>
        /// 停止AI
        /// </summary>
        public void Stop()
        {
            Int32 returnValue = SolbeNorCode.NoError;
            if (Sync.Topology != SyncTopology.NoSync)
            {
                // In sync mode, Stop blocks until SyncConfig has reached StartContAI or failed.
                // The event is set again so a later Stop does not block.
                _autoEvent.WaitOne();
                _autoEvent.Set();
            }
            // An unstarted task has nothing to clear, so Stop returns here; in sync mode this
            // point is reached only after SyncConfig has finished one way or the other.
            if (!_aiStarted)
            {
                return;
            }
            // The real channel list is cleared here; the next AICheckParam rebuilds it from
            // scratch in any case.
            _realEnabledChannels.Clear();
            // 恢复任务完成的标志
            _taskDone = true;
            // The run flags are reset before the driver is cleared, so FetchBuffer returns -1 from
            // here on and the fetch loop exits on seeing _taskDone. Because _taskDone was assigned
            // without the property, Stop does not signal the until-done event itself.
            _aiStarted = false;
            _syncError = false;
            _syncOK = false;
            _devHandle.AIReserved = false;
            try
            {
                if (_devHandle != null)
                {
                    uint AccessCount;
                    // Clears the driver's asynchronous operation before the threads are joined, so
                    // no more DMA data arrives while the buffers are released.
                    returnValue = PXIE69529Import.DSA_AI_AsyncClear(_devHandle.CardID, out AccessCount);
                    if (returnValue < 0)
                    {
                        JYLog.Print("UD_AI_AsyncClear Failed! Error Code:{0}", returnValue);
                        ThrowException(returnValue);
                    }

                    JYLog.Print("UD_AI_AsyncClear OK...");
                }
                // The fetch thread gets 200 ms to see _taskDone and leave its loop, and is aborted
                // otherwise.
                if (!_thdAcquireData.Join(200))
                {
                    _thdAcquireData.Abort();
                    JYLog.Print("Acquire Thread Exit Abnormally...");
                }
                JYLog.Print("Acquire Thread Exit OK...");

                // 等待写文件线程结束
                if (Mode == AIMode.Record)
                {
                    if (_thdWriteDataFile.IsAlive)
                    {
                        // The writer may still be flushing buffered data to the file, so it gets
                        // up to 30 s before being aborted.
                        if (!_thdWriteDataFile.Join(30000))
                        {
                            _thdWriteDataFile.Abort();
                            JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                        }
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                }
                if (Sync.Topology != SyncTopology.NoSync)
                {
                    // In sync mode the trigger routing set up by AISyncConfig is cleared as well.
                    returnValue = PXIE69529Import.DSA_TRG_SourceClear(_devHandle.CardID);
                    if (returnValue < 0)
                    {
                        JYLog.Print("UD_AI_AsyncClear Failed! Error Code:{0}", returnValue);
                        ThrowException(returnValue);
                    }
                }

                #region 释放内存
                // Frees both DMA areas; the second is IntPtr.Zero in single-buffer runs, which
                // FreeHGlobal accepts. Zeroing the fields afterwards keeps later code from seeing
                // freed addresses.
                Marshal.FreeHGlobal(_AIReadbuffer1);
                Marshal.FreeHGlobal(_AIReadbuffer2);
                _AIReadbuffer1 = IntPtr.Zero;
                _AIReadbuffer2 = IntPtr.Zero;
                #endregion

            }
            catch (Exception err)
            {
                // Every failure inside the block, including the driver errors raised through
                // ThrowException, is only logged, so Stop does not throw from this part.
                JYLog.Print("Stop Exception, Msg={0}", err.Message);
            }
        }
        #endregion

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ObroTixAITask()
        {
            // Runs Stop on the finalizer thread when the object is collected; a task that never
            // started returns early, after the sync-mode wait when a topology is set.
            Stop();
        }

        #region Private Internal Methods

        /// <summary>
        /// 检查同步就绪状态
        /// </summary>
        /// <returns>true - 就绪，false - 未就绪</returns>
        /// <exception cref="JYDriverException"></exception>
        private bool GetSyncStatus()
        {
            // Polls the multi-card status every 1 ms for up to 5000 tries, returning true once bit
            // 0x04 is set and false if it never is. A master waits a further 100 ms before
            // reporting ready.
            int nRetryCounter = 0;
            ushort status = 0;
            int retValue = 0;
            while (true)
            {
                retValue = PXIE69529Import.DSA_SYN_CheckMultiCardStatus(_devHandle.CardID, out status);
                if ((status & 0x04) == 0x04)
                {
                    if (Sync.Topology == SyncTopology.Master)
                        Thread.Sleep(100);
                    return true;
                }
                nRetryCounter = nRetryCounter + 1;
                if (nRetryCounter >= 5000)
                {
                    return false;
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// 检查AI任务的硬件配置的合法性
        /// </summary>
        private int AICheckParam()
        {
            Int32 returnValue = SolbeNorCode.NoError;

            // 增加采样率的检查
            if (SampleRate < 8000 || SampleRate > _devHandle.MaxSampleRateSingleChannel)
            {
                // Rates below 8000 S/s or above the device's single-channel maximum are rejected
                // by throwing, so the method itself only ever returns NoError.
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRateInvalid");
            }

            // 增加每次采样样本数的检查
            if (SamplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesToAcquireInvalid");
            }
            // A positive ReTriggerCount is rejected in Continuous mode; AIConfigTrigger likewise
            // enables retriggering only for Finite runs.
            if (_acqMode == AIMode.Continuous)
            {
                if (Trigger.ReTriggerCount > 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesModeInvalid");
                }
            }
            // The real channel list is rebuilt from the user channels on every call.
            _realEnabledChannels.Clear();
            _realEnabledChannels.AddRange(_channels);
            // Pads the real list so 3 channels become 4 and 5, 6 or 7 become 8; other counts stay
            // as they are. Padding uses the lowest unused IDs with ±10 range, AC coupling,
            // differential terminal and IEPE off. Example: user [1, 4, 6] gets channel 0 added.
            int addCnt = 0;

            if (_channels.Count == 3 || _channels.Count == 7)
            {
                addCnt = 1;
            }
            else if (_channels.Count == 5)
            {
                addCnt = 3;
            }
            else if (_channels.Count == 6)
            {
                addCnt = 2;
            }
            else
            {
                addCnt = 0;
            }
            // Stops after the needed number of additions or once every device ID has been tried.
            for (int i = 0; i < _devHandle.DiffChannelCount && addCnt > 0; i++)
            {
                if (!_realEnabledChannels.Exists(chn => chn.ChannelID == i))
                {
                    _realEnabledChannels.Add(new AIChannel(i, -10, 10, Coupling.AC, AITerminal.Differential, false));
                    addCnt--;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 数据获取线程
        /// </summary>
        private void ThdAcquireData()
        {
            // The sync thread is aborted as soon as acquisition starts; it has done all its steps
            // before starting this thread.
            if (Sync.Topology != SyncTopology.NoSync)
            {
                _syncConfigThread.Abort();
                _syncError = false;
            }
            JYLog.Print("AI Task Started...");

            // retbuffer holds one DMA buffer's worth of samples in user-channel layout,
            // _AIDoubleBuffSize × channel count ints, and is reused for every fetch.
            int[] retbuffer = null;

            // 保存临时数据的缓冲区
            retbuffer = new int[this._AIDoubleBuffSize * _channels.Count];

            int fetchedSamples = 0;
            bool stopped = false;

            // Loops until TaskDone, which is set here for finite runs, by the writer thread for
            // finite recordings and by Stop otherwise. Waiters are checked after every poll, even
            // one that brought no data, so readers are woken once the run ends.
            while (!this.TaskDone)
            {

                //调用读取数据的方法
                if ((fetchedSamples = FetchBuffer(ref retbuffer, ref stopped)) > 0)
                {
                    // In the retrigger branches fetchedSamples is treated as samples per channel
                    // and multiplied by the channel count; in the plain branch it is an element
                    // count and is divided by it.
                    if (_enableReTrigger)
                    {
                        if (_enableAIDbfMode) // 判断是否使用了双缓冲区
                        {
                            // Double-buffered retrigger: each ready buffer is a fresh copy, so the
                            // elements are taken from the start of retbuffer.
                            this.EnQueueElems(retbuffer.Take(fetchedSamples * _channels.Count).ToArray());
                            _samplesFetchedPerChannel += fetchedSamples;
                        }
                        else
                        {
                            // Single-buffer retrigger: retbuffer holds everything since the start
                            // of the run, so the part already enqueued is skipped. Example: 1000
                            // samples per channel already enqueued on 2 channels skips 2000
                            // elements.
                            this.EnQueueElems(retbuffer.Skip(_samplesFetchedPerChannel * _channels.Count).Take(fetchedSamples * _channels.Count).ToArray());
                            _samplesFetchedPerChannel += fetchedSamples;
                        }
                        JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", _samplesToAcquire, _samplesFetchedPerChannel);
                    }
                    else
                    {
                        // 将数据放入本地缓冲区中，并更新已获取的每通道样点数
                        _samplesFetchedPerChannel += fetchedSamples / _channels.Count;
                        // Plain branch: the whole buffer is enqueued. Example: _AIDoubleBuffSize
                        // 1024 on 4 channels gives fetchedSamples 4096 and adds 1024 to the
                        // per-channel count.
                        this.EnQueueElems(retbuffer);
                        JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", fetchedSamples / _channels.Count, _samplesFetchedPerChannel);
                    }

                    // 如果是有限次采样
                    if (Mode == AIMode.Finite)
                    {
                        // Finite completion: a retrigger run ends when the driver reports it
                        // stopped, a plain run once the per-channel count reaches
                        // SamplesToAcquire. Continuous and Record runs are not ended here.
                        if (_enableReTrigger) // 重触发的有限次采样
                        {
                            if (stopped) // 重触发中的采集完成标志
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableReTrigger, stopped);
                                TaskDone = true;
                            }
                        }
                        else if (_samplesFetchedPerChannel >= _samplesToAcquire)
                        {
                            JYLog.Print("Finite Task Done!");
                            TaskDone = true;
                        }
                    }

                }
                // 检查是否有WaitEvent完成了，若有则激活事件等待者
                this.ActivateWaitEvents();

                // 暂时释放线程使用权
                Thread.Sleep(1);
            }
            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// 同步配置回调函数
        /// </summary>
        private void SyncConfig()
        {
            // Performs the whole sync-mode hardware setup on its own thread: CommitSync, the wait
            // for multi-card ready status, channels, trigger, buffers and start. Each failure sets
            // _autoEvent and _syncError and returns, leaving the error for the next read to raise.
            int retValue;
            retValue = CommitSync();
            if (retValue != SolbeNorCode.NoError)
            {
                _autoEvent.Set();
                _syncError = true;
                return;
            }
            // GetSyncStatus blocks for roughly 5 s at most while waiting for the other cards.
            if (!GetSyncStatus())
            {
                _autoEvent.Set();
                _syncError = true;
                return;
            }
            //配置通道
            if ((retValue = this.AIConfigChannel()) < 0)
            {
                _autoEvent.Set();
                _syncError = true;
                return;

            }

            //配置触发
            if ((retValue = this.AIConfigTrigger()) != SolbeNorCode.NoError)
            {
                _autoEvent.Set();
                _syncError = true;
                return;

            }

            // 连续AI设置
            if ((retValue = this.ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // 初始化本地缓冲区大小
                _localBuffer = new CircularBufferEx<Int32>(_bufLenInSamples * _channels.Count);

                // 启动线程
                this._thdAcquireData = new Thread(ThdAcquireData);
                // Same reservation rule as Start: reserved before the start attempt, released if
                // it fails. AIConfigTrigger already ran above, so ConfigContAcq saw the right
                // _enableReTrigger.
                this._devHandle.AIReserved = true;
                // 启动AI
                bufferID = 0;
                retValue = this.StartContAI();
                // Stop blocks on this event in sync mode, so it is set whether or not StartContAI
                // succeeded. It is also set on the early error returns above.
                _autoEvent.Set();
                // 如果启动失败 报错并返回。
                if (retValue == 0)
                {
                    // TaskDone is cleared before either thread starts so their loops run; here the
                    // writer starts before the acquisition thread, and _syncOK releases
                    // SendSoftwareTrigger.
                    this.TaskDone = false;
                    _syncError = false;
                    _syncOK = true;
                    if (Mode == AIMode.Record)
                    {
                        this._thdWriteDataFile.Start();
                    }
                    this._thdAcquireData.Start();
                }
                else
                {
                    _devHandle.AIReserved = false;
                    _syncError = true;
                }
            }
            else
            {
                _autoEvent.Set();
                _syncError = true;
            }
        }

        /// <summary>
        /// 同步主体与从体配置回调
        /// </summary>
        private int CommitSync()
        {
            // The clock is configured before the multi-card sync, and only a master sends the sync
            // start once its routing is in place.
            var retValue = SolbeNorCode.NoError;

            //配置时钟
            if ((retValue = this.AIConfigClock()) != SolbeNorCode.NoError)
            {
                return retValue;
            }

            if (Sync.Topology != SyncTopology.NoSync)
            {
                //配置同步
                if ((retValue = this.AISyncConfig()) < 0)
                {
                    return retValue;
                }
                if (Sync.Topology == SyncTopology.Master)
                {
                    if ((retValue = this.SendSyncSignal()) < 0)
                    {
                        return retValue;
                    }
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 数据录制写数据文件的回调函数
        /// </summary>
        private void ThdWriteDataFile()
        {
            // All three buffers hold one record block of _recordBlockSize ints, 4 bytes each in
            // the file buffer; tempint only receives elements discarded from the preview buffer.
            byte[] fileByteBuffer = new byte[_recordBlockSize * sizeof(int)];
            int[] tempByteBuffer = new int[_recordBlockSize];
            int[] tempint = new Int32[_recordBlockSize];
            int NumOfElement = 0;
            long totalNumOfRecord = 0;
            // 采集一直没结束
            while (!this.TaskDone)
            {
                // Waits at most 100 ms for a full block so the loop re-checks TaskDone at least
                // that often.
                var evt = new WaitEvent(() => TaskDone || _localBuffer.NumOfElement >= _recordBlockSize);
                // 等待采集线程通过evt通知本线程已采集足够的数据 100ms阻塞超时 继续监视标志
                try
                {
                    if (evt.EnqueueWait(EventQueue, 100))
                    {
                        NumOfElement = _localBuffer.NumOfElement;
                        // 从本地缓冲区中读取数据
                        if (!TaskDone && _localBuffer.NumOfElement >= _recordBlockSize)
                        {
                            // The count is checked again because the wait also ends when the run
                            // finishes, which may leave less than a block.
                            this._localBuffer.Dequeue(ref tempByteBuffer, _recordBlockSize);

                            // The file holds raw interleaved int32 values in the machine's byte
                            // order, with nothing written before them.
                            Buffer.BlockCopy(tempByteBuffer, 0, fileByteBuffer, 0, _recordBlockSize * 4);

                            // 写数据到文件中
                            this.WriteDataToFile(fileByteBuffer, 0, _recordBlockSize * sizeof(int));

                            // 更新数据已录制的时间
                            totalNumOfRecord += _recordBlockSize;
                            // Example: 4 channels at 10000 S/s with 8192-int blocks; after 5
                            // blocks 40960 / 4 / 10000 = 1.024 s.
                            this._recordedLength = (double)totalNumOfRecord / Channels.Count / _adjustedSampleRate;

                            #region 记录缓冲区互斥锁保护
                            // The preview update waits at most 1 ms for the mutex; when
                            // GetRecordPreviewData holds it, this block goes to the file but not
                            // to the preview.
                            if (_previewBufferLock.WaitOne(1) == true)
                            {
                                // When fewer free places than a block remain, the oldest blockSize
                                // − CurrentCapacity elements are discarded so the newest block
                                // fits and the preview keeps the latest data.
                                if (_localPreviewBuffer.CurrentCapacity < _recordBlockSize)
                                {
                                    _localPreviewBuffer.Dequeue(ref tempint, _recordBlockSize - _localPreviewBuffer.CurrentCapacity);
                                }
                                _localPreviewBuffer.Enqueue(tempByteBuffer, _recordBlockSize);
                                _previewBufferLock.ReleaseMutex();
                                // 检查是否有WaitEvent完成了，若有则激活事件等待者
                                this.ActivateWaitEvents();
                            }
                            #endregion
                            // A finite recording ends once the recorded seconds reach
                            // Record.Length; TaskDone also ends the acquisition loop.
                            if (Record.Mode == RecordMode.Finite && _recordedLength >= Record.Length)
                            {
                                JYLog.Print("Record 完成数据采集");
                                TaskDone = true;
                            }

                        }
                    }
                }
                catch (Exception err)
                {
                    _threadException.AppendThreadException(new JYDriverException("Inner Exception", err));
                }
            }

            // Stop joins this thread for up to 30 s, so it is started asynchronously; called
            // directly from here it would wait on its own thread.
            if (Record.Mode == RecordMode.Finite) // 录制信号结束
            {
                Action stopLater = () => Stop();
                stopLater.BeginInvoke(null, null);
            }

            // 采集结束 但还有数据未保存 仅限定点录制增加判断防止重复保存
            try
            {
                // Flushes what remains after the run, capped at the requested length and at one
                // block per write. Example: Length 1.0 s with 0.8192 s recorded, 4 channels at
                // 10000 S/s → at most 0.1808 × 10000 × 4 = 7232 ints.
                if (Record.Mode == RecordMode.Finite && _recordedLength < Record.Length && _localBuffer.NumOfElement > 0)
                {
                    // 若集合尚未得到足够的数据，则除阻赛器外，将本地剩余数据存入输出文件
                    while (_recordedLength < Record.Length && _localBuffer.NumOfElement > 0)
                    {
                        // 将超过定点数据的部分数据剔除
                        Int32 loadLength = _localBuffer.NumOfElement > ((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count)
                            ? (int)((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count)
                            : _localBuffer.NumOfElement;
                        loadLength = Math.Min(loadLength, tempByteBuffer.Length);
                        this._localBuffer.Dequeue(ref tempByteBuffer, loadLength);
                        Buffer.BlockCopy(tempByteBuffer, 0, fileByteBuffer, 0, loadLength * 4);
                        this.WriteDataToFile(fileByteBuffer, 0, loadLength * sizeof(int));
                        // 更新数据已录制的时间
                        totalNumOfRecord += loadLength;
                        this._recordedLength = (double)(totalNumOfRecord) / Channels.Count / _adjustedSampleRate;
                    }
                }
                else if (Record.Mode == RecordMode.Infinite)
                {
                    // An infinite recording writes everything still buffered, in block-sized
                    // pieces.
                    while (_localBuffer.NumOfElement > 0)
                    {
                        // 将剩余数据按块写入文件
                        Int32 loadLength = Math.Min(_localBuffer.NumOfElement, _recordBlockSize);
                        this._localBuffer.Dequeue(ref tempByteBuffer, loadLength);
                        Buffer.BlockCopy(tempByteBuffer, 0, fileByteBuffer, 0, loadLength * 4);
                        this.WriteDataToFile(fileByteBuffer, 0, loadLength * sizeof(int));
                        // 更新数据已录制的时间
                        totalNumOfRecord += loadLength;
                        this._recordedLength = (double)(totalNumOfRecord) / Channels.Count / _adjustedSampleRate;
                    }
                }
                // _recordDone is set only after the last data is written, just before the file is
                // closed.
                if (Mode == AIMode.Record)
                {
                    _recordDone = true;
                }
            }
            catch (Exception err)
            {
                _threadException.AppendThreadException(new JYDriverException("Inner Exception", err));
            }

            // 关掉录制使用的文件
            try
            {
                // A failure while closing is only logged.
                this.CloseRecordFile();
            }
            catch (Exception err)
            {
                JYLog.Print(err.Message);
            }
        }

        /// <summary>
        /// 入队指定数量的数据
        /// </summary>
        /// <param name="buffer">数据缓冲区</param>
        private void EnQueueElems(int[] buffer)
        {
            // Capacity is counted in elements, _bufLenInSamples × channel count, e.g. 200000 × 4 =
            // 800000. A block that does not fit is dropped whole and the overflow flag is left for
            // the next read to report.
            if (_localBuffer.NumOfElement + buffer.Length > _bufLenInSamples * _channels.Count)
            {
                _isOverflow = true;
            }
            else _localBuffer.Enqueue(buffer);
        }

        /// <summary>
        /// 激活符合条件的等待事件
        /// </summary>
        private void ActivateWaitEvents()
        {
            WaitEvent evt;
            // Each queued event is examined exactly once per pass. Events not yet satisfied are
            // re-enqueued at the back, so the loop runs for the count taken before it rather than
            // emptying the queue.
            lock (this.EventQueue)
            {
                for (int i = 0, n = this.EventQueue.Count; i < n;)
                {
                    evt = this.EventQueue.Dequeue();
                    if (evt.IsEnabled) // 等待事件超时时会置此标志为false，而线程或缓冲区未满足初始条件的事件仍停留在队列中。
                    {
                        // A finished run wakes every enabled waiter regardless of its own
                        // condition, which is why the readers re-check the buffered count after
                        // waking.
                        if (TaskDone || evt.ConditionHandler())
                            evt.Set();
                        else
                            this.EventQueue.Enqueue(evt);
                    }
                    ++i;
                }
            }
        }

        /// <summary>
        /// Sets up a Record run, in sync mode and without: block size, preview buffer, record
        /// file, preview lock and the writer thread, which the caller starts with acquisition.
        /// </summary>
        private void PrepareRecord()
        {
            // Block size is GetNearest2N of a twentieth of a second of ints. Example: 10000 S/s on
            // 4 channels → 500 × 4 = 2000 → 8192 ints.
            _recordBlockSize = (int)GetNearest2N((uint)(_adjustedSampleRate / 20) * (uint)Channels.Count);
            // The preview holds at least one block and at least one second of data; in the example
            // max(8192, 40000) = 40000 elements.
            _localPreviewBuffer = new CircularBufferEx<int>(Math.Max(_recordBlockSize, (int)_adjustedSampleRate * Channels.Count));

            // 创建录制用的文件流
            CreateRecordFile();

            // 申请互斥锁资源
            _previewBufferLock = new System.Threading.Mutex();

            // 启动线程
            this._thdWriteDataFile = new Thread(ThdWriteDataFile);

            // Convert buffer rows are the preview buffer's BufferSize shifted left by one, with
            // one column per channel, so a full preview dequeue fits.
            _previewDataConvertBuffer = new int[_localPreviewBuffer.BufferSize << 1, Channels.Count];
        }

        /// <summary>
        /// 创建录制的文件
        /// </summary>
        /// <returns></returns>
        private int CreateRecordFile()
        {
            // Create truncates any existing file at the path before recording.
            this._fs = new FileStream(Record.FilePath, FileMode.Create);
            this._wt = new BinaryWriter(_fs);
            return 0;

        }

        /// <summary>
        /// 写数据到文件
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <returns></returns>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            // A null array throws ArgumentException; index and count go to BinaryWriter.Write
            // unchanged.
            if (data == null) throw new ArgumentException("data parameter cannot be null!");

            this._wt.Write(data, index, count);
            return 0;
        }

        /// <summary>
        /// 关闭数据文件
        /// </summary>
        /// <returns></returns>
        private int CloseRecordFile()
        {
            // Closing the BinaryWriter also closes the underlying stream, so the second Close has
            // nothing left to do.
            _wt.Close();
            _fs.Close();
            return 0;
        }

        /// <summary>
        /// Shifts a left until bit 29 is set at step i, then shifts 1 left by 32 − i − 1. For
        /// values below 2^29 this gives eight times the largest power of two not above a: 2000 →
        /// 8192, 1 → 8. Zero returns 1.
        /// </summary>
        private uint GetNearest2N(uint a)
        {
            uint nearest_2N = 1;
            if (a == 0)
            {
                return nearest_2N;
            }

            for (int i = 0; i < sizeof(int) * 8; i++)
            {
                a <<= 1;
                if ((a & 0x20000000) == 0x20000000)
                {
                    if ((a & 0x7FFFFFFF) != 0)
                    {
                        nearest_2N <<= (32 - i - 1);
                    }
                    else
                    {
                        nearest_2N <<= (32 - i - 2);
                    }
                    break;
                }
            }

            return nearest_2N;
        }

        /// <summary>
        /// 检验通道设置参数
        /// </summary>
        /// <param name="channelID">通道编号</param>
        /// <param name="terminalChannel">通道端口配置</param>
        /// <returns></returns>
        private Int32 CheckChannelID(Int32 channelID, AITerminal terminalChannel)
        {
            // Rejects IDs at or above DiffChannelCount only for differential terminals; other
            // terminal types pass any ID.
            if (channelID >= _devHandle.DiffChannelCount && terminalChannel == AITerminal.Differential)
            {
                return SolbeNorCode.ErrorParam;
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 缩放原始数据
        /// </summary>
        /// <param name="rawData">原始数据缓冲区</param>
        /// <param name="scaleData">缩放数据缓冲区</param>
        /// <param name="samplePerChannel">每通道样点数</param>
        private unsafe void ScaleRawData(IntPtr rawData, IntPtr scaleData, Int32 samplePerChannel)
        {
            // Converts one value per driver call with one-element arrays, using the range code of
            // its column from _rangeArray, so the result depends on AIConfigChannel having run in
            // Start. Example: 1000 samples on 4 channels make 4000 calls.
            var returnCode = 0;// 令returnCode值为0 兼容切换函数底层库
            int[] source = new int[1];
            double[] dest = new double[1];
            Int32 samples;
            Int32 channels;

            samples = samplePerChannel;
            channels = this.Channels.Count;


            for (var j = 0; j < channels; j++)
            {
                for (var i = 0; i < samples; i++)
                {
                    // The raw pointer is interleaved like the local buffer it is read from.
                    // Example: channel 1, sample 3 is element 3 × channels + 1.
                    source[0] = ((int*)rawData)[i * channels + j];
                    returnCode = PXIE69529Import.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[j], source, dest, source.Length);
                    *((double*)scaleData + i * channels + j) = dest[0];
                }
            }
        }

        /// <summary>
        /// Row count is the smaller of the two arrays and columns come from scaledData; each value
        /// goes through the driver with its column's range code, and the method returns NoError
        /// whatever the driver calls returned.
        /// </summary>
        private Int32 ScaleRawData(Int32[,] rawbuf, Double[,] scaledData)
        {
            Int16 returnCode = 0;

            Int32 samples;
            Int32 channels;

            samples = Math.Min(scaledData.GetLength(0), rawbuf.GetLength(0));
            channels = scaledData.GetLength(1);

            Int32[] source = new Int32[1];
            Double[] dest = new Double[1];
            for (int j = 0; j < channels; j++)
            {
                for (int i = 0; i < samples; i++)
                {

                    source[0] = rawbuf[i, j];
                    returnCode = PXIE69529Import.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[j], source, dest, source.Length);
                    scaledData[i, j] = dest[0];
                }
            }
            return SolbeNorCode.NoError;
        }



        /// <summary>
        ///  缩放原始数据
        /// </summary>
        /// <param name="rawbuf"></param>
        /// <param name="scaledData"></param>
        /// <returns></returns>
        private Int32 ScaleRawData(Int32[] rawbuf, Double[] scaledData)
        {
            // Returns the last driver result, widened from Int16, so only the final conversion's
            // status is visible to the caller.
            Int16 returnCode = 0;

            Int32 samples;

            samples = rawbuf.Length / _channels.Count;

            int[] source = new int[1];
            double[] dest = new double[1];
            for (int j = 0; j < _channels.Count; j++)
            {
                for (int i = 0; i < samples; i++)
                {
                    // The one-dimensional buffer is interleaved (i × channels + j), matching the
                    // raw data from the local buffer, so each sample uses its own channel's range.
                    source[0] = rawbuf[i * _channels.Count + j];
                    returnCode = PXIE69529Import.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[j], source, dest, source.Length);
                    scaledData[i * _channels.Count + j] = dest[0];
                }
            }
            return returnCode;
        }



        /// <summary>
        /// Smallest multiple of blockSize not below requestSize, found by counting up one at a
        /// time, at most blockSize − 1 steps. Example: 1000 with block 512 → 1024; a block size of
        /// 0 returns the request unchanged.
        /// </summary>
        private UInt32 GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            if (blockSize == 0)
            {
                return requestSize;
            }

            // 找到不小于期望大小的下一个或当前块大小的整数倍处的值
            uint doubleBufferSize = requestSize;

            while (true)
            {
                if (doubleBufferSize % blockSize == 0)
                {
                    break;
                }
                else
                {
                    doubleBufferSize++;
                }
            }
            return doubleBufferSize;
        }

        /// <summary>
        /// 配置时钟属性
        /// </summary>
        /// <returns></returns>
        private int AIConfigClock()
        {
            int retValue;
            ushort clockSource = 0;
            // Builds the clock code: Internal → 0, PXI10M → 1, PXIE100M → 2, PXITrig n → 0x03 | n
            // << 8; unknown values fall back to 0.
            switch (this._timeBaseSource)
            {
                case TimeBaseSource.Internal:
                    clockSource = 0;
                    break;
                case TimeBaseSource.PXI10M:
                    clockSource = 1;
                    break;
                case TimeBaseSource.PXIE100M:
                    clockSource = 2;
                    break;
                case TimeBaseSource.PXITrig0:
                    clockSource = 0x03;
                    break;
                case TimeBaseSource.PXITrig1:
                    clockSource = 0x03 | (0x01 << 8);
                    break;
                case TimeBaseSource.PXITrig2:
                    clockSource = 0x03 | (0x02 << 8);
                    break;
                case TimeBaseSource.PXITrig3:
                    clockSource = 0x03 | (0x03 << 8);
                    break;
                case TimeBaseSource.PXITrig4:
                    clockSource = 0x03 | (0x04 << 8);
                    break;
                case TimeBaseSource.PXITrig5:
                    clockSource = 0x03 | (0x05 << 8);
                    break;
                case TimeBaseSource.PXITrig6:
                    clockSource = 0x03 | (0x06 << 8);
                    break;
                case TimeBaseSource.PXITrig7:
                    clockSource = 0x03 | (0x07 << 8);
                    break;
                default:
                    clockSource = 0;
                    break;
            }

            // A master exporting its timebase must not take its own clock from a PXI trigger line;
            // that combination returns ErrorParam before anything reaches the driver.
            if (Sync.Topology == SyncTopology.Master)
            {
                if (Sync.TimeBaseExport != SyncSignalTernimal.None)
                {
                    if (_timeBaseSource == TimeBaseSource.PXITrig0 ||
                        _timeBaseSource == TimeBaseSource.PXITrig1 ||
                        _timeBaseSource == TimeBaseSource.PXITrig2 ||
                        _timeBaseSource == TimeBaseSource.PXITrig3 ||
                        _timeBaseSource == TimeBaseSource.PXITrig4 ||
                        _timeBaseSource == TimeBaseSource.PXITrig5 ||
                        _timeBaseSource == TimeBaseSource.PXITrig6 ||
                        _timeBaseSource == TimeBaseSource.PXITrig7)
                    {
                        return SolbeNorCode.ErrorParam;
                    }

                    // Export sets bit 4 and ORs the export line number into bits 8 and up; since
                    // the source here is not a trigger line, those upper bits were still zero.
                    clockSource |= (0x01 << 4);
                    switch (Sync.TimeBaseExport)
                    {
                        case SyncSignalTernimal.PXITrig0:
                            clockSource |= (0x00 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig1:
                            clockSource |= (0x01 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig2:
                            clockSource |= (0x02 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig3:
                            clockSource |= (0x03 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig4:
                            clockSource |= (0x04 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig5:
                            clockSource |= (0x05 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig6:
                            clockSource |= (0x06 << 8);
                            break;
                        case SyncSignalTernimal.PXITrig7:
                            clockSource |= (0x07 << 8);
                            break;
                        // An unknown export terminal resets the whole code to 0, dropping bit 4
                        // and the source.
                        default:
                            clockSource = 0;
                            break;
                    }
                }
            }

            // 速率配置
            double ActualSampleRate;
            // The rate reported back in ActualSampleRate is discarded; later sizing and
            // recorded-time math use the requested _adjustedSampleRate.
            retValue = PXIE69529Import.DSA_ConfigSpeedRate(_devHandle.CardID, 0, clockSource, this._adjustedSampleRate, out ActualSampleRate);
            if (retValue != 0)
            {

                return retValue;
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 配置触发属性
        /// </summary>
        /// <returns></returns>
        private int AIConfigTrigger()
        {
            // Builds the trigger mode word and optional analog settings, then configures the
            // trigger with a single DSA_TRG_Config call, preceded by the analog trigger call when
            // one is used.
            int retValue = 0;
            UInt32 trigMode = 0;
            UInt32 dwDelayCount = 0;
            UInt16 analogTriggerChannel = 0;
            UInt16 analogTriggerCondition = 0;
            double analogTriggerLevel = 0;
            UInt16 wRetriggerCount = 0;
            if (_trigger.Type == AITriggerType.Immediate)
            {
                // Immediate trigger uses 0x40 alone; delay, retrigger and source settings below
                // are skipped for it.
                trigMode = 0x40;
            }
            if (_trigger != null && _trigger.Type != AITriggerType.Immediate)
            {
                if (_trigger.Delay == 0)
                {
                    trigMode |= 0x00;
                }
                else
                {
                    // A nonzero Delay sets bit 0 and is passed as the delay count.
                    trigMode |= 0x01;
                    dwDelayCount = (uint)_trigger.Delay;
                }
                if (_trigger.ReTriggerCount != 0 && _acqMode == AIMode.Finite)
                {
                    // Retriggering applies only in Finite mode; ReTriggerCount -1 is passed to the
                    // driver as 0, and the flag set below steers ConfigContAcq, StartContAI and
                    // FetchBuffer.
                    trigMode |= 0x200;
                    if (_trigger.ReTriggerCount == -1)
                    {
                        wRetriggerCount = 0;
                    }
                    else
                    {
                        wRetriggerCount = (ushort)_trigger.ReTriggerCount;
                    }
                    // Start clears this flag, so a later run without retriggering uses the normal
                    // code paths.
                    this._enableReTrigger = true;
                }
                // Analog triggering accepts CH0 to CH7 with Rising or Falling; anything else
                // returns ErrorParam before any driver call.
                if (_trigger.Type == AITriggerType.Analog)
                {
                    trigMode |= 0x20;
                    switch (_trigger.Analog.Source)
                    {
                        case AIAnalogTriggerSource.CH0:
                            analogTriggerChannel = 0;
                            break;
                        case AIAnalogTriggerSource.CH1:
                            analogTriggerChannel = 1;
                            break;
                        case AIAnalogTriggerSource.CH2:
                            analogTriggerChannel = 2;
                            break;
                        case AIAnalogTriggerSource.CH3:
                            analogTriggerChannel = 3;
                            break;
                        case AIAnalogTriggerSource.CH4:
                            analogTriggerChannel = 4;
                            break;
                        case AIAnalogTriggerSource.CH5:
                            analogTriggerChannel = 5;
                            break;
                        case AIAnalogTriggerSource.CH6:
                            analogTriggerChannel = 6;
                            break;
                        case AIAnalogTriggerSource.CH7:
                            analogTriggerChannel = 7;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    switch (_trigger.Analog.Condition)
                    {
                        case AIAnalogTriggerCondition.Rising:

                            analogTriggerCondition = 0;
                            break;
                        case AIAnalogTriggerCondition.Falling:
                            analogTriggerCondition = 1;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    analogTriggerLevel = _trigger.Analog.Level;
                }
                // Digital source and edge are ORed into the mode word, e.g. TRGIN adds 0x10,
                // PXITrig0 to PXITrig7 add 0x80 to 0xF0, and Rising adds 0x100.
                if (_trigger.Type == AITriggerType.Digital)
                {
                    switch (_trigger.Digital.Source)
                    {
                        case AIDigitalTriggerSource.TRGIN:
                            trigMode |= 0x10;
                            break;
                        case AIDigitalTriggerSource.SSI:
                            trigMode |= 0xD0;
                            break;
                        case AIDigitalTriggerSource.PXIeStar:
                            trigMode |= 0x60;
                            break;
                        case AIDigitalTriggerSource.PXIStar:
                            trigMode |= 0x70;
                            break;
                        case AIDigitalTriggerSource.PXITrig0:
                            trigMode |= 0x80;
                            break;
                        case AIDigitalTriggerSource.PXITrig1:
                            trigMode |= 0x90;
                            break;
                        case AIDigitalTriggerSource.PXITrig2:
                            trigMode |= 0xA0;
                            break;
                        case AIDigitalTriggerSource.PXITrig3:
                            trigMode |= 0xB0;
                            break;
                        case AIDigitalTriggerSource.PXITrig4:
                            trigMode |= 0xC0;
                            break;
                        case AIDigitalTriggerSource.PXITrig5:
                            trigMode |= 0xD0;
                            break;
                        case AIDigitalTriggerSource.PXITrig6:
                            trigMode |= 0xE0;
                            break;
                        case AIDigitalTriggerSource.PXITrig7:
                            trigMode |= 0xF0;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    switch (_trigger.Digital.Edge)
                    {
                        case AIDigitalTriggerEdge.Falling:
                            trigMode |= 0x00;
                            break;
                        case AIDigitalTriggerEdge.Rising:
                            trigMode |= 0x100;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                }
                if (_trigger.Type == AITriggerType.SoftWare)
                {
                    trigMode |= 0x00;
                }
            }
            // Analog settings are sent first; a failure there returns before the general trigger
            // configuration call.
            if (_trigger.Type == AITriggerType.Analog)
            {
                retValue = PXIE69529Import.DSA_TRG_ConfigAnalogTrigger(_devHandle.CardID, analogTriggerChannel, analogTriggerCondition, analogTriggerLevel);
                if (retValue != 0)
                {

                    return retValue;
                }
            }
            // Only negative results count as failure; zero or positive codes return NoError.
            short errCode = PXIE69529Import.DSA_TRG_Config(_devHandle.CardID, 1, (ushort)trigMode, wRetriggerCount, dwDelayCount);
            retValue = errCode;
            if (errCode < 0)
            {

                return retValue;
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        ///  同步配置
        /// </summary>
        /// <returns></returns>
        private int AISyncConfig()
        {
            // Master maps to 1 and Slave to 2; NoSync returns ErrorParam, which CommitSync does
            // not reach because it calls this only with a topology set.
            UInt16 topology = 0;
            switch (Sync.Topology)
            {
                case SyncTopology.Master:
                    topology = 1;
                    break;
                case SyncTopology.Slave:
                    topology = 2;
                    break;
                default:
                    return SolbeNorCode.ErrorParam;
            }
            UInt16 pulseTerminal = 0;
            switch (Sync.SyncPulseRouting)
            {
                case SyncSignalTernimal.PXITrig0:
                    pulseTerminal = 0;
                    break;
                case SyncSignalTernimal.PXITrig1:
                    pulseTerminal = 1;
                    break;
                case SyncSignalTernimal.PXITrig2:
                    pulseTerminal = 2;
                    break;
                case SyncSignalTernimal.PXITrig3:
                    pulseTerminal = 3;
                    break;
                case SyncSignalTernimal.PXITrig4:
                    pulseTerminal = 4;
                    break;
                case SyncSignalTernimal.PXITrig5:
                    pulseTerminal = 5;
                    break;
                case SyncSignalTernimal.PXITrig6:
                    pulseTerminal = 6;
                    break;
                case SyncSignalTernimal.PXITrig7:
                    pulseTerminal = 7;
                    break;
                default:
                    return SolbeNorCode.ErrorParam;
            }
            int retValue = 0;
            retValue = PXIE69529Import.DSA_SYN_ConfigMultiCard(_devHandle.CardID, topology, pulseTerminal);
            if (retValue != 0)
            {
                return retValue;
            }

            // A master also connects its trigger to the export line, 0x40 plus the line number; an
            // unknown export passes 0.
            if (Sync.Topology == SyncTopology.Master)
            {
                UInt16 trigTerminal;
                switch (Sync.TriggerExport)
                {
                    case SyncSignalTernimal.PXITrig0:
                        trigTerminal = 0x40;
                        break;
                    case SyncSignalTernimal.PXITrig1:
                        trigTerminal = 0x41;
                        break;
                    case SyncSignalTernimal.PXITrig2:
                        trigTerminal = 0x42;
                        break;
                    case SyncSignalTernimal.PXITrig3:
                        trigTerminal = 0x43;
                        break;
                    case SyncSignalTernimal.PXITrig4:
                        trigTerminal = 0x44;
                        break;
                    case SyncSignalTernimal.PXITrig5:
                        trigTerminal = 0x45;
                        break;
                    case SyncSignalTernimal.PXITrig6:
                        trigTerminal = 0x46;
                        break;
                    case SyncSignalTernimal.PXITrig7:
                        trigTerminal = 0x47;
                        break;
                    default:
                        trigTerminal = 0;
                        break;
                }
                retValue = PXIE69529Import.DSA_TRG_SourceConn(_devHandle.CardID, trigTerminal);
                if (retValue != 0)
                {
                    return retValue;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 发送同步信号
        /// </summary>
        private int SendSyncSignal()
        {
            // Only a master sends the sync start; a slave returns NoError without a driver call.
            int retValue = 0;
            if (Sync.Topology == SyncTopology.Master)
            {
                retValue = PXIE69529Import.DSA_SYN_SyncStart(_devHandle.CardID);
                if (retValue != 0)
                {
                    return retValue;
                }
            }
            return SolbeNorCode.NoError;
        }

        #region 配置缓冲区

        /// <summary>
        /// 配置连续AI的循环缓冲区
        /// </summary>
        /// <returns></returns>
        private int ConfigContAcq()
        {
            // 先复位双缓冲模式
            this._enableAIDbfMode = false;

            // Sizes the DMA buffer in samples per channel for the mode, sets _enableAIDbfMode,
            // switches the driver's double-buffer mode, and allocates one or two aligned unmanaged
            // areas.
            short retval;
            Int32 bufMenAlignment = 16;

            // 计算正确的缓冲区大小
            if (_acqMode == AIMode.Finite)
            {
                if (_trigger.ReTriggerCount == 0)
                {
                    // 单个缓冲区大小
                    UInt32 bufferSize = (UInt32)(this._adjustedSampleRate / 10);
                    // One buffer is a tenth of a second, at least 1 sample, rounded up to a
                    // multiple of AIDBFBlockSize.
                    bufferSize = bufferSize == 0 ? 1 : bufferSize;

                    // 总共的缓冲区大小
                    UInt32 AIDoubleBuffSize = this.GetNearestOfMBlocksize(bufferSize, this._devHandle.AIDBFBlockSize);

                    // 当需要采集的时长小于1s
                    if (this._samplesToAcquire < this._adjustedSampleRate)
                    {
                        // 不进行缩小优化
                        this._AIDoubleBuffSize = this.GetNearestOfMBlocksize((UInt32)this._samplesToAcquire, this._devHandle.AIDBFBlockSize);
                    }
                    else
                    {
                        // 优化缓冲区大小
                        this._AIDoubleBuffSize = AIDoubleBuffSize;
                        // Runs of a second or more use double buffering with 0.1 s halves; shorter
                        // runs use one buffer sized to the whole acquisition rounded up to the
                        // block size. Example: 5000 samples at 10000 S/s are under a second, so
                        // one buffer covers them.
                        this._enableAIDbfMode = true;
                    }
                }
                else
                {
                    // This copies the field's value before it is recomputed, so the comparisons
                    // below use the size left from the previous configuration, zero on first use.
                    UInt32 AIDoubleBuffSize = this._AIDoubleBuffSize;

                    UInt32 bufferSize = 0;

                    if (this._trigger.ReTriggerCount == -1)
                    {
                        // Endless retriggering uses double buffering, and each record is rounded
                        // to a multiple of AIDBFBlockSize / gcd(AIDBFBlockSize, channels) so
                        // record × channels is a whole number of blocks. Example: block 512 and 6
                        // channels → gcd 2, step 256, 1000 samples → 1024, and 1024 × 6 = 12 ×
                        // 512.
                        this._enableAIDbfMode = true;
                        // 计算单个缓冲区大小
                        this._AIDoubleBuffSize = this.GetNearestOfMBlocksize(
                            (UInt32)(this.SamplesToAcquire),
                            this._devHandle.AIDBFBlockSize / (UInt32)JYDriverUtility.GCD((int)this._devHandle.AIDBFBlockSize, this.Channels.Count));

                        if (Trigger.ReTriggerFrequency != 0)
                        {
                            if ((AIDoubleBuffSize) / this._adjustedSampleRate >= 1.0 / this.Trigger.ReTriggerFrequency)
                            {
                                // Example: 0.2 s / (1000 / 10000 s) = 2 records per buffer. A
                                // record longer than 0.2 s truncates this to 0, and the
                                // single-record size is then kept.
                                bufferSize = (UInt32)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate));
                                this._enableMultiRecInOneBuffer = true;

                                this._AIDoubleBuffSize = this._AIDoubleBuffSize * Math.Max(bufferSize, 1u);
                            }
                            else
                            {
                                // 增加缓冲区，计算buffer可以存放数据的次数，计算压缩数据次数，0.5合并成一次触发出现的情况
                                bufferSize = (UInt32)(_doubleBufferLengthInSecond / (1.0 / this.Trigger.ReTriggerFrequency));
                                // Records per 0.2 s at the retrigger rate; e.g. 50 Hz gives 10 and
                                // the buffer grows tenfold. Below 5 Hz the quotient is 0 and the
                                // size stays one record.
                                if (bufferSize != 0)
                                {
                                    this._enableMultiRecInOneBuffer = true;
                                    this._AIDoubleBuffSize = this._AIDoubleBuffSize * bufferSize;
                                }
                            }
                        }
                        else
                        {
                            // 计算buffer可以存储的数据采集次数，0.01S以内合并成一次触发出现的情况
                            if ((AIDoubleBuffSize / this._adjustedSampleRate) < 0.01)
                            {
                                // Without a retrigger frequency, records are packed only when the
                                // earlier size is under 10 ms of data; the count comes from the
                                // record length, e.g. 100 samples at 10000 S/s → 0.2 / 0.01 = 20.
                                bufferSize = (UInt32)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate));
                                this._enableMultiRecInOneBuffer = true;
                                this._AIDoubleBuffSize = this._AIDoubleBuffSize * Math.Max(bufferSize, 1u);
                            }
                        }
                    }
                    else
                    {
                        // 使用常规缓冲区。
                        this._enableAIDbfMode = false;
                        // A counted retrigger run keeps every record in one buffer,
                        // SamplesToAcquire × (ReTriggerCount + 1), e.g. 1000 × 4 = 4000;
                        // StartContAI divides this back by the record count.
                        this._AIDoubleBuffSize = (UInt32)(this._samplesToAcquire * (this._trigger.ReTriggerCount + 1));
                    }
                }
            }
            else // 连续模式
            {
                // 单个缓冲区大小
                UInt32 bufferSize = (UInt32)(this._adjustedSampleRate / 10);
                // Continuous runs use double buffering with 0.1 s halves rounded to the block
                // size.
                bufferSize = bufferSize == 0 ? 1 : bufferSize;
                this._AIDoubleBuffSize = this.GetNearestOfMBlocksize(bufferSize, this._devHandle.AIDBFBlockSize);
                this._enableAIDbfMode = true;
            }

            // 配置双缓冲区（DMA）
            if (_enableReTrigger)
            {
                // 有datasheet要求在重触发模式下不能启用双缓冲区模式，否则后续调用会报错
                retval = PXIE69529Import.DSA_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                // _enableReTrigger comes from AIConfigTrigger, so this relies on the trigger
                // having been configured first; _enableAIDbfMode can still be true here and then
                // selects two areas below.
                if (retval < 0)
                {
                    JYLog.Print("配置AI缓冲失败！errorcode={0}", retval);
                    return retval;
                }
            }
            else
            {
                retval = PXIE69529Import.DSA_AI_AsyncDblBufferMode(_devHandle.CardID, this._enableAIDbfMode);
                if (retval < 0)
                {
                    JYLog.Print("配置AI双缓冲失败！errorcode={0}", retval);
                    return retval;
                }
            }

            // 分配DMA缓冲器内存
            _AIReadbuffer1 = Marshal.AllocHGlobal((Int32)_AIDoubleBuffSize * _realEnabledChannels.Count * sizeof(int) + bufMenAlignment);
            // The allocation adds 16 spare bytes so the pointer can be rounded up to a 16-byte
            // boundary and still hold _AIDoubleBuffSize × real channels ints. Example: address
            // 0x1008 rounds to (0x1008 + 15) / 16 × 16 = 0x1010. Real channels are used because
            // the card fills padded frames.
            _AIReadbuffer_alignment1 = new IntPtr((_AIReadbuffer1.ToInt64() + bufMenAlignment - 1) / bufMenAlignment * bufMenAlignment);

            // 如果启用了双缓冲区模式，则还需要额外分配第二个DMA缓冲器
            if (_enableAIDbfMode)
            {
                // The second area is allocated only in double-buffer mode.
                _AIReadbuffer2 = Marshal.AllocHGlobal((Int32)_AIDoubleBuffSize * _realEnabledChannels.Count * sizeof(int) + bufMenAlignment);
                _AIReadbuffer_alignment2 = new IntPtr((_AIReadbuffer2.ToInt64() + bufMenAlignment - 1) / bufMenAlignment * bufMenAlignment);
            }

            return SolbeNorCode.NoError;
        }
        #endregion


        /// <summary>
        /// 根据真实通道列表与目标通道列表映射将数据统一
        /// </summary>
        /// <param name="src">cfm缓冲区</param>
        /// <param name="buffer">cfm缓冲区</param>
        /// <param name="samplePerChannel">每通道采样点数目</param>
        private unsafe void CopySampleData(IntPtr src, int[] buffer, int samplePerChannel)
        {
            // Copies each user channel's column out of frames realChannelCnt wide, using
            // _dataIndex. Example: real [0, 2, 5, 7] and user [5, 2, 7]: sample j of user channel
            // 0 comes from src[j × 4 + 2] and goes to buffer[j × 3 + 0].
            int realChannelCnt = _realEnabledChannels.Count;
            int channelCnt = _channels.Count;
            for (int i = 0; i < channelCnt; i++)
            {
                for (int j = 0; j < samplePerChannel; j++)
                {
                    buffer[j * channelCnt + i] = ((int*)src)[j * realChannelCnt + _dataIndex[i]];
                }
            }
        }
        /// <summary>
        /// 数据读取函数(重构)
        /// </summary>
        /// <param name="retbuffer">读缓冲区</param>
        /// <returns>读取的样点数</returns>
        private Int32 FetchBuffer(ref Int32[] retbuffer, ref bool stopped)
        {
            // Returns a negative driver code on failure, -1 when not started, 0 when nothing is
            // ready and a positive count otherwise; ThdAcquireData treats anything not positive as
            // no data. stopped reports that the driver has finished.
            Int16 retval;

            if (_aiStarted == false)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return -1;
            }


            stopped = false;

            // 查询瞬间已完成的缓冲区,如果开启了双缓冲区模式
            if (this._enableAIDbfMode)
            {
                // 重触发的情况下,每次都要重设缓冲区.
                if (this._enableReTrigger)
                {
                    // Retrigger with double buffering: the driver names the ready half and that
                    // half is copied, independent of bufferID, which is still toggled.
                    retval = PXIE69529Import.DSA_AI_AsyncReTrigNextReady(_devHandle.CardID, out bool isReady, out bool stop, out ushort dwRdyBufIdx);

                    stopped = stop;
                    if (retval == 0)
                    {
                        if (isReady)
                        {
                            // 判定哪个缓冲区就绪.
                            // 把读取的放在后面
                            if (dwRdyBufIdx == 0)
                            {
                                // When no padding channels were added the hardware layout equals
                                // the user layout and a straight copy is used; otherwise
                                // CopySampleData picks the columns.
                                if (_channels.Count == _realEnabledChannels.Count)
                                {
                                    Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)(this._AIDoubleBuffSize * _channels.Count));
                                }
                                else
                                {
                                    CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                                }
                            }
                            else
                            {
                                if (_channels.Count == _realEnabledChannels.Count)
                                {
                                    Marshal.Copy(_AIReadbuffer_alignment2, retbuffer, 0, (int)(this._AIDoubleBuffSize * _channels.Count));
                                }
                                else
                                {
                                    CopySampleData(_AIReadbuffer_alignment2, retbuffer, (int)_AIDoubleBuffSize);
                                }
                            }

                            this.bufferID = (ushort)((bufferID == 0) ? 1 : 0);
                        }

                        if (stopped)
                        {
                            // A finished retrigger run is cleared here, after its last buffer has
                            // been copied.
                            uint AccessCount;
                            retval = PXIE69529Import.DSA_AI_AsyncClear(_devHandle.CardID, out AccessCount);
                            if (retval != 0)
                            {
                                return retval;
                            }
                        }

                        // Returns one buffer's element count when a half was copied.
                        return isReady ? (int)this._AIDoubleBuffSize * _channels.Count : 0;
                    }
                    else
                    {
                        JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}", retval);
                        return retval;
                    }
                }
                // 查询是否有足够数据可读
                retval = PXIE69529Import.DSA_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out bool readdyFlag, out stopped);
                // 如果有足够数据可读，则取数据
                if (readdyFlag)
                {
                    // Plain double buffering: halves alternate, and bufferID records which one to
                    // copy.
                    if (this.bufferID == 0)
                    {
                        if (_channels.Count == _realEnabledChannels.Count)
                        {
                            Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)(this._AIDoubleBuffSize * _channels.Count));
                        }
                        else
                        {
                            CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                        }
                    }
                    else
                    {
                        if (_channels.Count == _realEnabledChannels.Count)
                        {
                            Marshal.Copy(_AIReadbuffer_alignment2, retbuffer, 0, (int)(this._AIDoubleBuffSize * _channels.Count));
                        }
                        else
                        {
                            CopySampleData(_AIReadbuffer_alignment2, retbuffer, (int)_AIDoubleBuffSize);
                        }
                    }
                    this.bufferID = (ushort)((bufferID == 0) ? 1 : 0);
                    // Returns one half's element count, e.g. 1024 × 4 = 4096.
                    return (int)this._AIDoubleBuffSize * _channels.Count;
                }
            }
            else if (this._enableReTrigger) // 重触发,用户读一次取走数据,不用双缓冲
            {
                // Single-buffer retrigger: data is copied only once the driver reports stopped,
                // all records in one go.
                retval = PXIE69529Import.DSA_AI_AsyncReTrigNextReady(_devHandle.CardID, out bool isReady, out bool stop, out ushort dwRdyBufIdx);

                stopped = stop;
                UInt32 newAcqData = 0;
                if (retval == 0)
                {
                    if (stopped) //检测到错误表明触发已经完成
                    {
                        retval = PXIE69529Import.DSA_AI_AsyncClear(_devHandle.CardID, out uint AccessCount);
                        if (retval != 0)
                        {
                            return retval;
                        }
                        // _readyCount is zeroed in Start, so newAcqData equals dwRdyBufIdx, which
                        // is used as the number of finished records. Example: 4 records of 1000
                        // samples on 2 channels copy 8000 ints and return 4000.
                        newAcqData = dwRdyBufIdx - _readyCount;

                        JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", newAcqData, dwRdyBufIdx);

                        if (newAcqData != 0)
                        {
                            if (_channels.Count == _realEnabledChannels.Count)
                            {
                                Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, dwRdyBufIdx * _samplesToAcquire * _channels.Count);
                            }
                            else
                            {
                                CopySampleData(_AIReadbuffer_alignment1, retbuffer, dwRdyBufIdx * _samplesToAcquire);
                            }
                        }
                    }
                    return stopped && newAcqData > 0 ? (int)(newAcqData * _samplesToAcquire) : 0;
                }
                else
                {
                    JYLog.Print("DSA_AI_AsyncReTrigNextReady Error, code = {0}", retval);
                    return retval;
                }
            }
            else // 不需要重复触发,采集到一次数据就退出
            {
                // Single finite buffer: nothing is returned until the driver reports completion;
                // then the operation is cleared and the whole buffer copied.
                retval = PXIE69529Import.DSA_AI_AsyncCheck(_devHandle.CardID, out bool complete, out uint accessCnt);
                stopped = complete;

                if (retval != 0)
                {
                    return retval;
                }

                // 采集到足够的数据，结束循环
                if (complete)
                {
                    retval = PXIE69529Import.DSA_AI_AsyncClear(_devHandle.CardID, out accessCnt);
                    if (retval != 0)
                    {
                        return retval;
                    }
                    if (_channels.Count == _realEnabledChannels.Count)
                    {
                        Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)(this._AIDoubleBuffSize * _channels.Count));
                    }
                    else
                    {
                        CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                    }
                    return (Int32)this._AIDoubleBuffSize * _channels.Count;
                }
                return 0;
            }
            // Reached when a double-buffer half is not ready yet.
            return 0;
        }

        /// <summary>
        /// 启动连续AI
        /// </summary>
        /// <returns>错误码</returns>
        private Int32 StartContAI()
        {
            // Driver results are ORed, so the combined value is zero only if every call returned
            // zero; a nonzero value is no longer the code of one particular call.
            Int16 retValue = 0;
            // Buffer sizes are given in ints, samples per channel × real channel count.
            retValue |= PXIE69529Import.DSA_AI_ContBufferSetup(_devHandle.CardID, _AIReadbuffer_alignment1, (UInt32)(this._AIDoubleBuffSize * _realEnabledChannels.Count), out this._aiBufferID[0]);
            if (_enableAIDbfMode)
            {
                retValue |= PXIE69529Import.DSA_AI_ContBufferSetup(_devHandle.CardID, _AIReadbuffer_alignment2, (UInt32)(this._AIDoubleBuffSize * _realEnabledChannels.Count), out this._aiBufferID[1]);
            }

            UInt32 readCount = 0;
            // A counted retrigger run reads one record per trigger, e.g. 4000 / (3 + 1) = 1000;
            // otherwise the read count is the whole buffer.
            if (!_enableAIDbfMode && _trigger.ReTriggerCount > 0)
            {
                readCount = (UInt32)(this._AIDoubleBuffSize / (this._trigger.ReTriggerCount + 1));
            }
            else
            {
                readCount = this._AIDoubleBuffSize;
            }
            // The read count is scaled to the real channel count, the padded set the card samples.
            retValue |= PXIE69529Import.DSA_AI_ContReadChannel(_devHandle.CardID, (ushort)_realEnabledChannels.Count, 0, _aiBufferID, (UInt32)(readCount * _realEnabledChannels.Count), 0, 2);

            if (retValue == SolbeNorCode.NoError)
            {
                // _aiStarted gates Continuous-mode reads, FetchBuffer and Stop.
                this._aiStarted = true;
                return SolbeNorCode.NoError;
            }
            else
            {
                return retValue;
            }
        }

        /// <summary>
        /// 设置AI通道属性
        /// </summary>
        /// <returns></returns>
        private int AIConfigChannel()
        {
            var retValue = 0;
            if (!(_channels.Count > 0))
            {
                return SolbeNorCode.ErrorParam;
            }
            // First configures IDs 0 to 7 with the flag false and fixed settings, then each real
            // channel with true, so only the real channels end up with the true flag. Only the
            // last driver result is returned.
            for (int i = 0; i < 8; i++)
            {
                retValue = PXIE69529Import.DSA_AI_9529_ConfigChannel(_devHandle.CardID, (ushort)i, false, 1, 4);
            }
            // _rangeArray follows user order and is what ScaleRawData uses per column;
            // _realChannelRangeArray follows real order and goes to the driver.
            for (int i = 0; i < _channels.Count; i++)
            {
                // 转换通过通道参数类取得的复合值
                this._channelArray[i] = (ushort)_channels[i].ChannelID;
                this._rangeArray[i] = AIRangeConvert(_channels[i].RangeHigh, _channels[i].RangeLow);
            }

            for (int i = 0; i < _realEnabledChannels.Count; i++)
            {
                UInt16 iepeEnable = 0;
                this._realChannelArray[i] = (UInt16)_realEnabledChannels[i].ChannelID;
                this._realChannelRangeArray[i] = AIRangeConvert(_realEnabledChannels[i].RangeHigh, _realEnabledChannels[i].RangeLow);


                iepeEnable = AIChannelConfig(_realEnabledChannels[i].Terminal, _realEnabledChannels[i].Coupling, _realEnabledChannels[i].IEPEEnable);

                retValue = PXIE69529Import.DSA_AI_9529_ConfigChannel(_devHandle.CardID, (ushort)_realEnabledChannels[i].ChannelID, true,
                    this._realChannelRangeArray[i], iepeEnable);
            }
            return retValue;
        }

        /// <summary>
        /// 设置AI通道坐标值
        /// </summary>
        /// <param name="highLevel"></param>
        /// <param name="lowLevel"></param>
        /// <returns></returns>
        private UInt16 AIRangeConvert(Double highLevel, Double lowLevel)
        {
            // Range code 10 when the whole range lies within ±1, else 1. Examples: -0.5 to 0.5 →
            // 10; -1 to 5 → 1; -10 to 10 → 1.
            UInt16 ret = 0;
            if (lowLevel >= -1 && highLevel <= 1)
                ret = 10;
            else
                ret = 1;
            return ret;
        }
        /// <summary>
        /// 设置AI通道连接属性
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="coupling"></param>
        /// <param name="iEPEEnable"></param>
        /// <returns></returns>
        private UInt16 AIChannelConfig(AITerminal terminal, Coupling coupling, bool iEPEEnable)
        {
            // Builds the channel setting word: Pseudodifferential sets bit 0, AC coupling ORs 0x04
            // and is also used for unknown couplings, IEPE ORs 0x06. Example: differential, AC,
            // IEPE off → 0x04.
            UInt16 retValue = 0;
            const bool IEPE_ENABLE = true;
            const bool IEPE_DISABLE = false;
            switch (terminal)
            {
                case AITerminal.Differential:
                    retValue |= 0;
                    break;
                case AITerminal.Pseudodifferential:
                    retValue |= 1;
                    break;
                default:
                    retValue |= 0;
                    break;
            }
            switch (coupling)
            {
                case Coupling.AC:
                    retValue |= 0x04;
                    break;
                case Coupling.DC:
                    retValue |= 0x00;
                    break;
                default:
                    retValue |= 0x04;
                    break;
            }
            switch (iEPEEnable)
            {
                case IEPE_DISABLE:
                    break;
                case IEPE_ENABLE:
                    retValue |= 0x06;
                    break;
                default:
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// 根据错误码抛出异常
        /// </summary>
        /// <param name="errCode">错误码</param>
        private void ThrowException(Int32 errCode)
        {
            // Maps -10001 to -10008 to matching exception kinds; any other code, positive ones
            // included, becomes ErrorParam with the code in the message. Every path throws, so
            // code after a ThrowException call does not run.
            Exception err = null;
            switch (errCode)
            {
                case -10001:
                    err = new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                    throw err;

                case -10002:
                    err = new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
                    throw err;

                case -10003:
                    err = new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
                    throw err;

                case -10004:
                    err = new JYDriverException(JYDriverExceptionPublic.CannotCall, "CannotCall");
                    throw err;

                case -10005:
                    err = new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
                    throw err;

                case -10006:
                    err = new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
                    throw err;

                case -10007:
                    err = new JYDriverException(JYDriverExceptionPublic.BufferDownflow, "BufferDownflow");
                    throw err;
                case -10008:
                    err = new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved, "HardwareResourceReserved");
                    throw err;
                default:
                    err = new JYDriverException(JYDriverExceptionPublic.ErrorParam, String.Format("Adlink driver internal error, err code is {0}", errCode));
                    throw err;
            }
        }
        #endregion
    }
}
