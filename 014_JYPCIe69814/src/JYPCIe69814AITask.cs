/*
 * Runs analog input acquisition on one board through its native driver calls, in finite,
 * continuous and record modes. The caller sets channels, clock, trigger and sync. Start then
 * checks the settings, programs the board, sizes the host buffers and launches a fetch thread that
 * copies ready driver buffers into a shared circular buffer of interleaved 16-bit samples. Read
 * methods queue WaitEvent conditions, which the fetch thread re-checks on each pass, and then
 * dequeue the data and optionally scale it to volts. In record mode a second thread writes fixed
 * blocks to disk and refreshes a preview buffer. Stop tears down the threads, the driver state and
 * the buffers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using VALDERIX;

namespace JYPCIe69814
{
    /// <summary>
    /// One instance holds one board's AI resource between Start and Stop, and marks it through
    /// AIReserved on the device object. Its state is shared by the caller's thread, the fetch
    /// thread and, in record mode, the file thread. _localBuffer holds interleaved elements, one
    /// per channel per sample, so per-channel counts divide by Channels.Count. _taskDone gates
    /// every loop and wait. _eventQueue holds pending waits. Channel, range and trigger settings
    /// must be made before Start, because the channel methods refuse changes while a run is active.
    /// </summary>
    public sealed class JYPCIe69814AITask
    {
        /// <summary>
        /// 采集卡对象句柄
        /// </summary>
        private readonly JYPCIe69814Device _devHandle;

        /// <summary>
        /// 当采集启动的时候标志位为true
        /// </summary>
        private bool _aiStarted;

        /// <summary>
        /// 本地数据缓冲
        /// </summary>
        private CircularBufferEx<short> _localBuffer;

        /// <summary>
        /// 预览数据缓冲区
        /// </summary>
        private CircularBufferEx<short> _localPreviewBuffer;

        /// <summary>
        /// 预览数据缓冲区锁
        /// </summary>
        private Mutex _previewBufferLock;

        /// <summary>
        /// 预览数据转换缓冲区
        /// </summary>
        private short[,] _previewDataConvertBuffer;

        /// <summary>
        /// 数据记录大小
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// 获取数据线程
        /// </summary>
        private Thread _thdAcquireData;

        /// <summary>
        /// 数据写文件线程
        /// </summary>
        private Thread _thdWriteDataFile;

        /// <summary>
        /// The Stop a run's own thread started when the run ended; the next Start waits for it.
        /// </summary>
        private IAsyncResult _pendingStop;

        /// <summary>
        /// 后台线程异常
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;

        /// <summary>
        /// 采样时钟频率
        /// </summary>
        private double _timeBaseClockRate;

        /// <summary>
        /// 任务完成
        /// </summary>
        private bool _taskDone;

        /// <summary>
        /// 等待任务结束事件
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;

        /// <summary>
        /// 获取到的数据个数每通道
        /// </summary>
        private long _samplesFetchedPerChannel;

        /// <summary>
        /// 等待任务队列
        /// </summary>
        private Queue<WaitEvent> _eventQueue;

        /// <summary>
        /// 数据溢出
        /// </summary>
        private bool _isOverflow;

        /// <summary>
        /// 是否使能AI双缓冲模式
        /// </summary>
        private bool _enableAIDbfMode;

        /// <summary>
        /// 是否配置为AI双缓冲
        /// </summary>
        private bool _confgiAI2Buffer;

        /// <summary>
        /// 双缓冲大小
        /// </summary>
        private uint _AIDoubleBuffSize;

        /// <summary>
        /// 是否使能重触发
        /// </summary>
        private bool _enableRetrigger;

        /// <summary>
        /// 记录长度
        /// </summary>
        private double _recordedLength;

        /// <summary>
        /// 记录完成
        /// </summary>
        private bool _recordDone;

        /// <summary>
        /// 读取缓冲区0
        /// </summary>
        private IntPtr _readbuffer0;

        /// <summary>
        /// 缓冲器0 ID
        /// </summary>
        private ushort _bufferId0;

        /// <summary>
        /// 读取缓冲区1
        /// </summary>
        private IntPtr _readbuffer1;

        /// <summary>
        /// 缓冲器1 ID
        /// </summary>
        private ushort _bufferId1;

        /// <summary>
        /// 缓冲区序号
        /// </summary>
        private ushort _bufIdx;

        /// <summary>
        /// 上一次重触发缓冲区序号
        /// </summary>
        private uint _lastRdyIdx;

        /// <summary>
        /// 读取转换完成
        /// </summary>
        private bool _aiConvertOk;

        /// <summary>
        /// 是否使能SDRAM
        /// </summary>
        private bool _enableSDRAM;

        /// <summary>
        /// 多个记录在一个缓冲区中
        /// </summary>
        private bool _enableMultiRecInOneBuffer;

        #region 重要属性

        /// <summary>
        /// 调整后采样率
        /// </summary>
        private double _adjustedSampleRate;

        /// <summary>
        /// 设置采样率
        /// </summary>
        private double _sampleRateSet;

        #endregion

        #region 单次或连续有效

        /// <summary>
        /// 软件缓冲区大小设置
        /// </summary>
        private int _bufLenInSamples;

        /// <summary>
        /// 缓冲区设置标志
        /// </summary>
        private bool _bufferLenSet;

        /// <summary>
        /// 单次采集通道样本数
        /// </summary>
        private int _samplesToAcquire;

        #endregion

        #region 外部外钟才有效

        /// <summary>
        /// 外部采样时钟源
        /// </summary>
        private double _externalSampleClockRate;

        #endregion

        #region 录制数据相关

        /// <summary>
        /// 记录文件流
        /// </summary>
        private FileStream _fs;

        /// <summary>
        /// 文件句柄.
        /// </summary>
        private SafeFileHandle _recordFileHandle;

        #endregion

        /// <param name="boardNum">板卡编号</param>
        public JYPCIe69814AITask(int boardNum)
        {
            //全局初始化
            _devHandle = JYPCIe69814Device.GetInstance((ushort) boardNum);

            // GetInstance is asked for the board by its number. A null result means there is no
            // usable device, so construction fails at once rather than leaving a task with no
            // handle.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    "Initialization failed, please check board number or connection.");
            }

            // The defaults are the board's maximum rate as the reported rate, finite mode with
            // 10000 samples per channel, a rising internal clock and an empty channel list. The
            // requested rate, _sampleRateSet, stays zero, so ClockCheck in Start rejects the task
            // until SampleRate has been assigned.
            _adjustedSampleRate = _devHandle.MaxSampleRate;
            _samplesToAcquire = 10000;
            Mode = AIMode.Finite;
            Channels = new List<AIChannel>();
            ClockEdge = AIClockEdge.Rising;
            ClockSource = AIClockSource.Internal;
            Trigger = new AITrigger();
            Record = new AIRecord();
            _threadException = new JYDriverThreadExceptionManager();
            // These are placeholder buffers of 10 elements. Start replaces _localBuffer with one
            // sized for the run, and record mode also replaces the preview buffer, so reads before
            // the first Start see these empty buffers.
            _localBuffer = new CircularBufferEx<short>(10);
            _localPreviewBuffer = new CircularBufferEx<short>(10);
            _previewDataConvertBuffer = null;
            _samplesFetchedPerChannel = 0;
            // The task starts in the done state, so WaitUntilDone returns true at once if Start
            // has not been called.
            _taskDone = true;
            Sync = new AISync(this);
            // The condition reads _taskDone directly, so the TaskDone setter can signal this event
            // whenever the flag becomes true.
            _waitUntilDoneEvent = new WaitEvent(() => _taskDone); //闭包指示任务完成后置位
            _eventQueue = new Queue<WaitEvent>();
        }

        /// <summary>
        /// 任务是否完成(设置并释放完成事件)
        /// </summary>
        private bool TaskDone
        {
            set
            {
                // The fetch and file threads write through this setter, so waiters on
                // WaitUntilDone are released as soon as either thread marks the run finished.
                _taskDone = value;

                // The condition is just _taskDone, so a true value always takes this branch. Only
                // a false value reaches the else branch, which also marks the task as started, as
                // Start does right after.
                if (_taskDone && _waitUntilDoneEvent.ConditionHandler())
                {
                    _waitUntilDoneEvent.Set();
                }
                else
                {
                    //只有完成任务后启动无效
                    _aiStarted = true;
                }
            }
            get { return _taskDone; }
        }

        /// <summary>
        /// Read methods and the file thread add their WaitEvent to this queue. ActivateWaitEvents
        /// locks the same queue object while it scans it.
        /// </summary>
        private Queue<WaitEvent> EventQueue
        {
            get { return _eventQueue; }
        }

        /// <summary>
        /// 通道集合
        /// </summary>
        public List<AIChannel> Channels { private set; get; }

        /// <summary>
        /// 任务模式
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// 采样率
        /// </summary>
        public double SampleRate
        {
            get { return _adjustedSampleRate; }
            set
            {
                // Only the upper bound is checked here. Zero or negative requests are rejected
                // later, by ClockCheck when Start runs.
                if (value > 1e8)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                        "Sample rate must be below 100MHz");
                }

                double timeBase = _devHandle.BoardClkRate;

                // The rate is snapped to an integer divisor of the board clock. With a time base
                // of 100e6 and a request of 3e6, the quotient 33.33 rounds to 33, so the reported
                // rate is about 3.0303e6. ClockCheck repeats this calculation at Start and also
                // checks the divisor range.
                _adjustedSampleRate = timeBase / (int) Math.Round(timeBase / value);
                // The raw request is kept because ClockCheck derives the divisor from it again,
                // not from the snapped value.
                _sampleRateSet = value;
            }
        }

        /// <summary>
        /// 软件缓冲区大小, 根据采样点数来定.
        /// </summary>
        public int BufLenInSamples
        {
            set
            {
                // A zero or negative length clears _bufferLenSet. Start then uses its own computed
                // buffer size, and the fetch thread skips its overflow check.
                Interlocked.Exchange(ref _bufLenInSamples, value);
                _bufferLenSet = value > 0;
            }
            get { return _bufLenInSamples; }
        }

        /// <summary>
        /// 单次采集通道样本数
        /// </summary>
        public int SamplesToAcquire
        {
            set { _samplesToAcquire = value; }
            get { return _samplesToAcquire; }
        }

        /// <summary>
        /// 缓存中有效的样本数
        /// </summary>
        public long AvailableSamples
        {
            // The total number of interleaved elements is divided by the channel count. For
            // example, 8000 elements on 4 channels report 2000 samples per channel.
            get { return _localBuffer.NumOfElement / Channels.Count; }
        }

        /// <summary>
        /// 采样时钟源
        /// </summary>
        public AIClockSource ClockSource { get; set; }

        /// <summary>
        /// 同步活动
        /// </summary>
        public AISync Sync { get; private set; }

        /// <summary>
        /// 外部采样时钟源
        /// </summary>
        public double ExternalSampleClockRate
        {
            get { return _externalSampleClockRate; }
            set
            {
                // The external clock must lie in 1e6..1e8 inclusive. A value outside that range
                // throws and leaves the previous rate unchanged.
                if (value < 1e6 || value > 1e8)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                        "External Sampling clock rate must between 1MHz and 100MHz");
                }
                _externalSampleClockRate = value;
            }
        }

        /// <summary>
        /// 采样时钟极性
        /// </summary>
        public AIClockEdge ClockEdge { get; set; }

        /// <summary>
        /// 触发相关
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// 记录相关
        /// </summary>
        public AIRecord Record { get; private set; }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="channelID">通道号(-1 为所有通道)</param>
        /// <param name="rangeLow">低量程</param>
        /// <param name="rangeHigh">高量程</param>
        /// <param name="impedance">输入阻抗</param>
        /// <param name="filter">滤波器参数</param>
        public void AddChannel(int channelID,
            double rangeLow,
            double rangeHigh,
            AIImpedance impedance = AIImpedance.ImpedanceHigh,
            AIFilter filter = AIFilter.None)
        {
            // Channel changes are refused while a run is active, because Start sized its buffers
            // and programmed the board for the current list.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }

            var sequenceIndex = 0;
            // GetVendorRange returns a negative code for an invalid pair, and that code becomes
            // the exception code. Otherwise it returns the narrowest hardware range that encloses
            // both limits.
            if ((sequenceIndex = GetVendorRange(rangeLow, rangeHigh)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(sequenceIndex, "Range Error.");
            }
            // A pair that only fits the widest range, with a limit beyond ±5 V, cannot be combined
            // with the 50 ohm input.
            if (sequenceIndex == (int) VendorRange.Src_0To10_V && impedance == AIImpedance.Impedance50)
            {
                JYLog.Print(JYLogLevel.ERROR, "-10~+10V Not support 50Ohm impedance!");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // -1 replaces the whole list with every channel of the board, all with these settings.
            // Earlier entries are discarded, so the duplicate check below does not apply on this
            // path.
            if (channelID == -1)
            {
                Channels.Clear();
                var chanMax = (int) _devHandle.ChannelCount;
                for (var chanIdx = 0; chanIdx < chanMax; chanIdx++)
                {
                    var aiChannel = new AIChannel(chanIdx, rangeLow, rangeHigh, impedance, filter);
                    Channels.Add(aiChannel);
                }
                return;
            }
            // Any other negative number, or an index at or past ChannelCount, is rejected.
            if (channelID < 0 ||
                channelID >= (int) _devHandle.ChannelCount)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");

                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            // A channel may appear only once. To change its settings, remove it first with
            // RemoveChannel.
            if (Channels.FindIndex(t => t.ChannelID == channelID) >= 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            var chan = new AIChannel(channelID, rangeLow, rangeHigh, impedance, filter);
            Channels.Add(chan);
        }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="channelID">通道号的数组</param>
        /// <param name="rangeLow">低量程</param>
        /// <param name="rangeHigh">高量程</param>
        /// <param name="impedance">输入阻抗</param>
        /// <param name="filter">输入滤波参数</param>
        public void AddChannel(int[] channelID,
            double rangeLow,
            double rangeHigh,
            AIImpedance impedance = AIImpedance.ImpedanceHigh,
            AIFilter filter = AIFilter.None)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }

            var sequenceIndex = 0;
            if ((sequenceIndex = GetVendorRange(rangeLow, rangeHigh)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(sequenceIndex, "Range Error.");
            }
            if (sequenceIndex == (int) VendorRange.Src_0To10_V && impedance == AIImpedance.Impedance50)
            {
                JYLog.Print("-10~+10V Not support 50Ohm impedance!");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // The bounds are checked on the smallest and largest IDs only. An empty array makes
            // Max throw before either comparison runs.
            if (channelID.Max() >= _devHandle.ChannelCount ||
                channelID.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            // New channels collect in chList and are appended in one step, so nothing is added
            // unless every ID passes the check against the existing list.
            var chList = new List<AIChannel>();

            foreach (var item in channelID)
            {
                if (Channels.FindIndex(t => t.ChannelID == item) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                var chan = new AIChannel(item, rangeLow, rangeHigh, impedance, filter);
                chList.Add(chan);
            }

            Channels.AddRange(chList);
        }

        /// <summary>
        /// 移除通道
        /// </summary>
        /// <param name="channelID">通道号 -1移除所有</param>
        public void RemoveChannel(int channelID)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }

            // -1 empties the list. A single ID that is not in the list is ignored without an
            // error.
            if (channelID == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }

            var index = Channels.FindIndex(t => t.ChannelID == channelID);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
            }
        }

        /// <summary>
        /// 采集Voltage数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Errors queued by the fetch or file thread are reported before the user buffer is
            // touched.
            _threadException.ReportThreadExceptions();
            // The buffer has one row per sample and one column per channel. It may be larger than
            // needed; only the first samplesPerChannel rows and Channels.Count columns are
            // written.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}",
                    buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
            }
            var ret = 0;
            // Raw samples are read into a temporary array of the exact size and then scaled into
            // buf. ReadRawData can return fewer rows when the run has ended. The rows it leaves
            // stay zero and scale to 0 V.
            var rawData = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref rawData, samplesPerChannel, timeout);
            //获取ADC量程
            var scaleRange = GetRangeArray();
            if ((ret = ScaleRawData(rawData, buf, samplesPerChannel, scaleRange)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                throw new JYDriverException(ret, "ScaleRawData Error!");
            }
            rawData = null;
            GC.Collect();
        }

        /// <summary>
        /// 读取采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // Without an explicit count, the number of rows sets the read size. In finite mode
            // without retriggering, the buffer may not have more rows than SamplesToAcquire,
            // because a larger read could never be filled.
            if (Mode == AIMode.Continuous ||
                (Mode == AIMode.Finite && buf.GetLength(0) <= _samplesToAcquire) ||
                (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadData(ref buf, buf.GetLength(0), timeout);
            }
            else
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
        }

        /// <summary>
        /// 采集Voltage数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            var ret = 0;
            // The unmanaged staging area holds samplesPerChannel × channels 16-bit values. buf
            // must have room for the same number of doubles, interleaved by channel; the method
            // cannot check the size behind a pointer.
            var ptrTmp = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * sizeof (ushort));

            try
            {
                ReadRawData(ptrTmp, samplesPerChannel, timeout);
                //获取ADC量程
                var scaleRange = GetRangeArray();

                JYLog.Print(JYLogLevel.DEBUG, "Before scale.");
                if ((ret = ScaleRawData(ptrTmp, buf, samplesPerChannel, scaleRange)) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                    throw new JYDriverException(ret, "ScaleRawData Error!");
                }
            }
            finally
            {
                // The staging memory is released even when the read or the scaling throws.
                Marshal.FreeHGlobal(ptrTmp);
            }
        }

        /// <summary>
        /// 采集Voltage数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // The flat buffer holds samples interleaved by channel, so it needs samplesPerChannel
            // × Channels.Count elements.
            if (buf.Length < samplesPerChannel*Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(SolbeNorCode.UserBufferError);
            }
            var ret = 0;
            var rawData = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref rawData, samplesPerChannel, timeout);
            //获取ADC量程
            var scaleRange = GetRangeArray();

            JYLog.Print(JYLogLevel.DEBUG, "Before scale.");
            if ((ret = ScaleRawData(rawData, buf, samplesPerChannel, scaleRange)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                throw new JYDriverException(ret, "ScaleRawData Error!");
            }
        }

        /// <summary>
        /// 读取采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="timeout">超时时间</param>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // The per-channel count is the integer quotient, and leftover elements at the end of
            // buf are not written. For example, 10 elements on 3 channels read 3 samples per
            // channel into 9 elements.
            ReadData(ref buf, buf.Length/Channels.Count, timeout);
        }
        /// <summary>
        /// 读取未转换的采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // The checks run in a fixed order. Record mode is refused, an unstarted finite task is
            // started on demand, and only then is the request compared with what is buffered.
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            // The task is started automatically only in finite mode, and only when the buffer
            // cannot already satisfy the request. Leftover data from a finished run can therefore
            // be read without starting a new run.
            if (Mode == AIMode.Finite && !_aiStarted && samplesPerChannel > AvailableSamples)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }

            // A finished task cannot deliver more than what is buffered. Asking for more than
            // AvailableSamples after completion fails instead of waiting forever.
            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // The columns must cover the channel count and the rows must cover the requested
            // samples.
            if (buf.GetLength(1) < Channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // A finite read is capped at one record, or at one record per retrigger when a
            // retrigger count is set. For example, 1000 samples with ReTriggerCount 5 allow up to
            // 5000 per read. Infinite retriggering (-1) and the streaming modes have no cap here.
            if ((Mode == AIMode.Finite && Trigger.ReTriggerCount > 0 &&
                 samplesPerChannel > _samplesToAcquire*Trigger.ReTriggerCount) ||
                (Mode == AIMode.Finite && Trigger.ReTriggerCount == 0 &&
                 samplesPerChannel > _samplesToAcquire))
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            var timeOut = false;
            int readSamplesPerCh = samplesPerChannel;
            // _waitLock serializes readers, so two callers never interleave their dequeues. The
            // wait itself is released by ActivateWaitEvents on the fetch thread.
            lock (_waitLock)
            {
                //闭包指示可用数据是否达到要求.
                var waiter = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                // The wait ends when enough samples are buffered or the task finishes. Because a
                // finished task releases the queued waits, a short final read can be served.
                if (!waiter.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }
                _threadException.ReportThreadExceptions();
                var availableSamples = AvailableSamples; //保证这里读到的值不会变化.
                // If the wait ended because the task finished with less data, the read shrinks to
                // what is there. For example, asking for 1000 with 600 left returns 600 rows and
                // leaves the rest of buf untouched.
                if (!timeOut && availableSamples < samplesPerChannel)
                {
                    readSamplesPerCh = (int) availableSamples;
                }
                else if (timeOut)
                {
                    // A timeout is queued as a thread exception and reported at once, so it
                    // reaches the caller the same way background errors do.
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.TimeOut));
                    _threadException.ReportThreadExceptions();
                }

                JYLog.Print(JYLogLevel.DEBUG, "Before Dequeue.");
                // Elements are dequeued in interleaved order straight into the 2-D array. Its
                // row-major layout puts one sample of every channel in each row.
                _localBuffer.Dequeue(ref buf, readSamplesPerCh*Channels.Count);
                JYLog.Print(JYLogLevel.DEBUG, "After Dequeue.");
            }

            // Overflow is raised only after the data has been delivered, and the flag is cleared
            // so the next read can proceed. The fetch thread sets the flag when the buffered data
            // would pass BufLenInSamples.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.",
                    JYDriverExceptionPublic.BufferOverflow);
            }
        }

        /// <summary>
        /// 读取未转换的采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // This follows the same flow as the array overload. There is no null or size check on
            // the pointer, which must hold samplesPerChannel × channels 16-bit values.
            _threadException.ReportThreadExceptions();
            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            if (Mode == AIMode.Finite && !_aiStarted && samplesPerChannel > AvailableSamples)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }

            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            if ((Mode == AIMode.Finite && Trigger.ReTriggerCount > 0 &&
                 samplesPerChannel > _samplesToAcquire*Trigger.ReTriggerCount) ||
                (Mode == AIMode.Finite && Trigger.ReTriggerCount == 0 &&
                 samplesPerChannel > _samplesToAcquire))
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            var timeOut = false;
            int readSamplesPerCh = samplesPerChannel;
            lock (_waitLock)
            {
                //闭包指示可用数据是否达到要求.
                var waiter = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                if (!waiter.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }
                _threadException.ReportThreadExceptions();
                var availableSamples = AvailableSamples; //保证这里读到的值不会变化.
                if (!timeOut && availableSamples < samplesPerChannel)
                {
                    readSamplesPerCh = (int) availableSamples;
                }
                else if (timeOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.TimeOut));
                    _threadException.ReportThreadExceptions();
                }

                JYLog.Print(JYLogLevel.DEBUG, "Before Dequeue.");
                // The data is written from offset 0 of the caller's memory.
                _localBuffer.Dequeue(buf, 0, readSamplesPerCh*Channels.Count);
                JYLog.Print(JYLogLevel.DEBUG, "After Dequeue.");
            }

            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.",
                    JYDriverExceptionPublic.BufferOverflow);
            }
        }

        /// <summary>
        /// 读取未转换的采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref short[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // The row count of buf gives the per-channel request.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// 读取未转换的采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="samplesPerChannel">期望采样点数</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // A 2-D staging array is filled first and then block-copied, so buf receives
            // interleaved samples: s0c0, s0c1, …, s1c0. buf must hold at least samplesPerChannel ×
            // channels shorts, or BlockCopy throws.
            var data2D = new short[samplesPerChannel,Channels.Count];

            ReadRawData(ref data2D, samplesPerChannel, timeout);
            Buffer.BlockCopy(data2D, 0, buf, 0, samplesPerChannel*Channels.Count*sizeof (short));
            data2D = null;
        }

        /// <summary>
        /// 读取未转换的采集数据
        /// </summary>
        /// <param name="buf">缓存</param>
        /// <param name="timeout">超时时间</param>
        public void ReadRawData(ref short[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            // The per-channel size is the integer quotient. With 10 elements and 4 channels, 2
            // samples per channel are read and 8 elements are copied.
            var data2D = new short[buf.Length/Channels.Count,Channels.Count];
            ReadRawData(ref data2D, (buf.Length/Channels.Count), timeout);
            Buffer.BlockCopy(data2D, 0, buf, 0, data2D.Length*sizeof (short));
            data2D = null;
        }

        /// <summary>
        /// 读取记录预览数据
        /// </summary>
        /// <param name="buf">数据存放缓冲区,大小必须大于单次返回的最大值</param>
        /// <param name="samplesPerChannel">期望获取的点数，必须大于等于 采集周期数据的1/20</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Holding _waitLock keeps preview reads from overlapping raw reads and other preview
            // reads.
            lock (_waitLock)
            {
                var ret = SolbeNorCode.NoError;
                if (Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }
                // Preview data is only available while the recording runs. Once the file thread
                // has finished, or the task is done, calls fail.
                if (_recordDone || _taskDone)
                {
                    JYLog.Print("Record is Done...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }
                if (samplesPerChannel <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
                {
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}",
                        buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                        "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }
                //闭包指示可用数据是否达到要求.
                var waiter = new WaitEvent(() => TaskDone || (_localPreviewBuffer.NumOfElement/Channels.Count) > 0);
                // The wait ends when at least one full sample row is in the preview buffer, or
                // when the task ends. The file thread refills the preview at most every 100 ms.
                if (!waiter.EnqueueWait(EventQueue, timeout))
                {
                    JYLog.Print(JYLogLevel.ERROR, "Timeout...");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...",_localPreviewBuffer.NumOfElement);
                // If the wait was released by the task ending while the preview is empty, buf is
                // left unchanged and no error is raised.
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }
                // At most one preview block is returned per call. The count is the smaller of the
                // request and the number of rows the preview holds.
                var sampleCanRead = (int)Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count);
                // The mutex stops the file thread from replacing the preview while it is dequeued.
                // The whole preview is taken, so rows beyond the returned count are discarded.
                // With 65536 rows buffered and 1000 requested, 1000 rows are scaled and the other
                // 64536 are dropped.
                if (_previewBufferLock.WaitOne(-1))
                {
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, (int)_localPreviewBuffer.NumOfElement);
                    _previewBufferLock.ReleaseMutex();
                    // Scaling works on the private conversion array after the mutex is released,
                    // so it does not hold up the file thread.
                    var scaleRange = GetRangeArray();
                    if ((ret = ScaleRawData(_previewDataConvertBuffer, buf, sampleCanRead, scaleRange)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                        throw new JYDriverException(ret);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", sampleCanRead);
                }
            }
        }

        /// <summary>
        /// 读取记录数据，如果已经读取了数据，则返回.
        /// </summary>
        /// <param name="buf">用于存放数据的缓存区数组大小必须等于或大于每通道读取的最大点数.</param>
        /// <param name="timeout">超时时间</param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // buf.Length on a 2-D array counts every element, so the request becomes rows ×
            // columns / channels. A 1000 × 4 array on a 4-channel task asks for 1000 samples.
            GetRecordPreviewData(ref buf, buf.Length/Channels.Count, timeout);
        }

        /// <summary>
        /// 读取记录预览数据
        /// </summary>
        /// <param name="buf">数据存放缓冲区,大小必须大于单次返回的最大值</param>
        /// <param name="samplesPerChannel">期望获取的点数</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // The preview is read into a 2-D array and copied row-major, which gives interleaved
            // values. The copy length is capped by both sizes, so a short buf receives only the
            // first elements.
            var data2D = new double[samplesPerChannel,Channels.Count];
            GetRecordPreviewData(ref data2D, samplesPerChannel, timeout);
            Buffer.BlockCopy(data2D, 0, buf, 0, Math.Min(buf.Length, data2D.Length)*sizeof (double));
            data2D = null;
            GC.Collect();
        }

        /// <summary>
        /// 读取记录预览数据
        /// </summary>
        /// <param name="buf">数据存放缓冲区,大小必须大于单次返回的最大值</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            GetRecordPreviewData(ref buf, buf.Length/Channels.Count, timeout);
        }

        /// <summary>
        /// 读取记录状态
        /// </summary>
        /// <param name="recordedLength">记录总长度  单位S</param>
        /// <param name="recordDone">结束标志</param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Both values are snapshots of fields written by the file thread: the length recorded
            // so far, in seconds, and whether recording has ended.
            recordedLength = _recordedLength;
            recordDone = _recordDone;
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            _threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 等待采集完成
        /// </summary>
        /// <param name="timeout">设置等待时间 -1为无穷大,非-1 为设置的ms数</param>
        /// <returns>任务完成返回true,否则返回false</returns>

        public bool WaitUntilDone(int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Only a running task waits. _waitUntilDoneEvent is set by the TaskDone setter. For
            // SDRAM runs, FetchBuffer also sets it as soon as conversion ends, which can be before
            // all the data has reached the host buffer.
            if (!_taskDone)
            {
                var ret = _waitUntilDoneEvent.Wait(timeout); //等待采集完成
                // Errors raised during the wait are reported after it returns, so a failed run
                // reports its error rather than a plain result.
                _threadException.ReportThreadExceptions();
                return ret;
            }
            return true;
        }

        /// <summary>
        /// 开始任务
        /// </summary>
        public void Start()
        {
            var ret = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();
            // AIReserved is kept on the device object rather than on the task, and Start refuses
            // to go on while it is set.
            if (_devHandle.AIReserved)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
            }

            // At least one channel is required, and never more than the board has.
            if ((Channels.Count < 1) ||
                (Channels.Count > _devHandle.ChannelCount))
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Channel Count unreasonable!");
            }
            // Per-run state is reset before configuration, because AIConfig and ConfigContAcq read
            // these flags.
            _isOverflow = false;
            _lastRdyIdx = 0;
            _aiConvertOk = false;
            _enableSDRAM = false;
            _recordDone = false;
            _enableMultiRecInOneBuffer = false;
            Trigger.TriggeredCount = 0;
            _threadException.ClearThreadExceptions();//先清掉之前残留的异常
			// The default host buffer holds 1/25 s of data. At 1e6 S/s on 2 channels this is 80000
			// elements, about 40 ms.
			var localBufferSize= (uint)(_adjustedSampleRate * Channels.Count / 25);
            // A finite run of 1e7 or more elements (samples × channels) switches to the SDRAM
            // path, with a host buffer of 4194304 elements per channel. For example, 5e6 samples
            // on 2 channels reach this threshold.
            if (Mode == AIMode.Finite && _samplesToAcquire*Channels.Count >= 1e7 && !_enableSDRAM)
            {
                JYLog.Print("10MS should use SDRAM.");
                localBufferSize = (uint) (4194304*Channels.Count);
                _enableSDRAM = true;
            }

            // ClockCheck must run before AIConfig. It sets _timeBaseClockRate, which the trigger
            // delay uses, and the snapped rate that AIConfig checks against the board limits.
            ClockCheck();
            if ((ret = AIConfig()) < 0)
            {
                // -127 from configuration gets a clock-specific message. Other negative codes are
                // passed through unchanged.
                if (ret == -127)
                {
                    throw new JYDriverException(ret, "The selected clock source or timebase is not present.");
                }

                throw new JYDriverException(ret);
            }
            //非SDRAM设置 主机sdram大小
            if (Mode == AIMode.Finite && _enableRetrigger)
            {
                // The host buffer for retriggering is sized after AIConfig, because AIConfig
                // decides _enableRetrigger. Infinite retriggering keeps 100 records and finite
                // retriggering keeps every record, both capped at 2e7 samples per channel. For
                // example, 1000 samples × 5 retriggers × 2 channels give 10000 elements.
                if (Trigger.ReTriggerCount == -1)
                {
                    localBufferSize = (uint) ((Math.Min(2e7, _samplesToAcquire*100))*Channels.Count);
                }
                else if (Trigger.ReTriggerCount > 0)
                {
                    localBufferSize = (uint) ((Math.Min(2e7, _samplesToAcquire*Trigger.ReTriggerCount))*Channels.Count);
                }
            }
            else if (Mode == AIMode.Finite && !_enableSDRAM)
            {
                // A plain finite run holds exactly one record of samples × channels.
                localBufferSize = (uint) (_samplesToAcquire*Channels.Count);
            }

            //软件缓冲区检查
            if (_bufferLenSet)
            {
                // A user length in continuous or record mode must cover at least 0.1 s at the
                // snapped rate, such as 100000 samples at 1e6 S/s. It then replaces the computed
                // size.
                if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                {
                    if (BufLenInSamples < (int) (SampleRate*0.1))
                    {
                        JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                    localBufferSize = (uint) ((long) BufLenInSamples*Channels.Count);
                }

                // In the finite modes the user length is only checked here; the size computed
                // above stays in effect.
                if (Mode == AIMode.Finite && _enableRetrigger)
                {
                    if (Trigger.ReTriggerCount == -1)
                    {
                        // Infinite retriggering needs room for 100 records or 8e6 samples,
                        // whichever is smaller. Finite retriggering needs room for every record,
                        // or 2e7.
                        if (_bufLenInSamples < Math.Min(8e6, _samplesToAcquire*100))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！无限重触发至少需要缓存100次重触发的数据或8M Samples.");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else if ((Trigger.ReTriggerCount > 0) &&
                             (_bufLenInSamples <
                              Math.Min(2e7, _samplesToAcquire*Trigger.ReTriggerCount)))
                    {
                        JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限重触发至少需要缓存有限次重触发的数据或最大20M");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                }
                else if (Mode == AIMode.Finite)
                {
                    if (!_enableSDRAM)
                    {
                        // Without SDRAM, a finite buffer must hold one full record per channel.
                        // With SDRAM it must hold 2e7 × channels.
                        if (_bufLenInSamples < _samplesToAcquire)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else if (_bufLenInSamples < 2e7*Channels.Count)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                }
            }

            // The per-channel counter starts from zero, because the fetch thread uses it for its
            // finite completion checks.
            _samplesFetchedPerChannel = 0;
            // ConfigContAcq sets _AIDoubleBuffSize and allocates the driver buffers. Everything
            // that follows depends on its success.
            if ((ret = ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // The host buffer is rounded up to a multiple of two driver buffers' worth of
                // elements. With _AIDoubleBuffSize 10240 and 2 channels the step is 40960, so
                // 80000 becomes 81920.
                localBufferSize = GetNearestOfMBlocksize(localBufferSize, (2*_AIDoubleBuffSize)*(uint)Channels.Count);
                _localBuffer = new CircularBufferEx<short>((int) localBufferSize);
                if (Mode == AIMode.Record)
                {
                    // Each record block is 1/20 s per channel, rounded up to a power of two, times
                    // the channel count. For example, 1 MS/s gives 50000, which becomes 65536, so 4
                    // channels give 262144.
                    _recordBlockSize = (int) GetNearest2N((uint) (_adjustedSampleRate/20))*Channels.Count;
                    // The preview buffer holds exactly one record block.
                    _localPreviewBuffer = new CircularBufferEx<short>(_recordBlockSize);
                    if (Record.WriteToDiskEnabled)
                    {
                        // The file is created before the file thread exists, so the thread can
                        // write from its first block.
                        CreateRecordFile();
                    }
                    // A new mutex is made for each run to guard the preview buffer between the
                    // file thread and GetRecordPreviewData.
                    _previewBufferLock = new Mutex();
                    _thdWriteDataFile = new Thread(ThdWriteDataFile);
                    // The conversion array has one row per sample of a record block, which matches
                    // what the preview can hold.
                    _previewDataConvertBuffer = new short[_recordBlockSize/Channels.Count, Channels.Count];
                }
                _thdAcquireData = new Thread(ThdAcquireData);
                // The board is marked reserved before the driver call. If that call fails, the
                // reservation is released below.
                _devHandle.AIReserved = true;

                // The driver receives the clock divisor, not a rate: a time base of 100e6 at 2e6
                // S/s gives 50. The same value is passed as the actual-rate argument.
                uint sampleRate = (uint) (_timeBaseClockRate/SampleRate);
                uint actSampRate = sampleRate;

                // By default the driver reports readiness every _AIDoubleBuffSize samples per
                // channel. Finite runs without retriggering, and infinite retriggering, use the
                // record length rounded up to the board's block size instead: 10000 becomes 10240
                // with a block of 512.
                uint dwHalfReadySizeInPts = _AIDoubleBuffSize;
                if ((Mode == AIMode.Finite && !_enableRetrigger) ||
                    (_enableRetrigger && Trigger.ReTriggerCount < 0))
                {
                    dwHalfReadySizeInPts = GetNearestOfMBlocksize((uint) SamplesToAcquire,
                        _devHandle.AINDBFBlockSize);
                }
                //产生软触发时回绕方式才会生效；
                _bufIdx = 0;
                // The continuous multi-channel read starts into the first driver buffer. _bufIdx
                // has just been reset to 0, so FetchBuffer's toggle begins with buffer 0.
                ret = PCIe69814Import.WD_AI_ContReadMultiChannels(_devHandle.CardID, (ushort) (Channels.Count),
                    GetChannelArray(), _bufferId0, dwHalfReadySizeInPts, sampleRate, actSampRate, 2);

                if (ret == 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "AI Started OK!");
                    // TaskDone becomes false before the threads start, because both threads loop
                    // only while it is false.
                    TaskDone = false;
                    _aiStarted = true;

                    // The fetch thread starts before the file thread, which only consumes what the
                    // fetch thread enqueues.
                    _thdAcquireData.Start();
                    if (Mode == AIMode.Record)
                    {
                        _thdWriteDataFile.Start();
                    }
                }
                else
                {
                    JYLog.Print(JYLogLevel.ERROR, "WD_AI_ContReadMultiChannels Failed! Error Code={0}", ret);
                    // The reservation is released so that a later Start can try again.
                    _devHandle.AIReserved = false;
                    throw new JYDriverException(ret);
                }
            }
            else
            {
                throw new JYDriverException(ret);
            }
        }

        /// <summary>
        /// 发送软件触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            _threadException.ReportThreadExceptions();
            // A software trigger needs a started task whose trigger type is Software. AIConfig
            // also requires a nonzero retrigger count for that type.
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not been started.");
            }
            if (Trigger.Type != AITriggerType.Software)
            {
                JYLog.Print(JYLogLevel.ERROR, "TriggerType is {0}, EnableRetrigger is {1}, cannot call SoftTrigGen",
                    Trigger.Type, _enableRetrigger);
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            short ret = 0;
            if ((ret = PCIe69814Import.WD_SoftTriggerGen(_devHandle.CardID, 1)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "WD_SoftTriggerGen Error! Error Code={0}", ret);
                throw new JYDriverException(ret);
            }
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        public void Stop()
        {
            var ret = SolbeNorCode.NoError;
            // The check and clear of _aiStarted are locked, so only one of several concurrent Stop
            // calls does the teardown. Those calls can come from the user, a background thread or
            // the finalizer; the others return at once. A card ID of 0xffff also returns early.
            lock (this)
            {
                if (!_aiStarted || _devHandle.CardID == 0xffff)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Stopped! Return...");
                    return;
                }
                _aiStarted = false;
            }

            // _taskDone is set directly, not through the setter. This ends the fetch and file
            // loops, and their final ActivateWaitEvents calls release the queued waiters.
            _devHandle.AIReserved = false;
            _taskDone = true;
            try
            {
                //waiting thread quit
                if (_thdAcquireData.IsAlive && !_thdAcquireData.Join(200))
                {
                    // The fetch thread gets 200 ms to see _taskDone and leave its loop. After that
                    // it is aborted.
                    _thdAcquireData.Abort();
                    JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit Abnormally...");
                }
                JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit OK...");
                if (Mode == AIMode.Record)
                {
                    // The file thread gets up to 30 s, because it writes the remaining blocks to
                    // disk after its loop ends.
                    if (_thdWriteDataFile.IsAlive && !_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                }
                if (_devHandle != null)
                {
                    uint retBufId;
                    uint stoppedSamples;

                    // Each driver teardown step logs a failure and continues, so a failing call
                    // does not stop the later steps from running.
                    ret = PCIe69814Import.WD_AI_AsyncClear(_devHandle.CardID, out retBufId, out stoppedSamples);
                    if (ret < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "WD_AI_AsyncClear Failed! Error Code:{0}", ret);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WD_AI_AsyncClear OK...");
                    ret = PCIe69814Import.WD_AI_ContBufferReset(_devHandle.CardID);
                    if (ret < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "WD_AI_ContBufferReset Failed! Error Code:{0}", ret);
                    }
                    // AIConfig connects the SSI source only for a master, so only a master clears
                    // it.
                    if (Sync.Topology == SyncTopology.Master)
                    {
                        ret = PCIe69814Import.WD_SSI_SourceClear(_devHandle.CardID);
                        if (ret < 0)
                        {
                            JYLog.Print(JYLogLevel.DEBUG, "WD_SSI_SourceClear Failed! Error Code:{0}", ret);
                        }
                    }
                    if (_enableAIDbfMode || _confgiAI2Buffer)
                    {
                        // The second buffer is freed whenever it was allocated, in double-buffer
                        // mode and in infinite retriggering.
                        PCIe69814Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer1);
                    }


                    // Buffer 0 is allocated on every path in ConfigContAcq, so it is freed
                    // unconditionally.
                    PCIe69814Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer0);
                    JYLog.Print(JYLogLevel.DEBUG, "GCHandle Free OK...");
                }
            }
            catch (Exception ex)
            {
                JYLog.Print(JYLogLevel.ERROR, "Stop Exception, Msg={0}", ex.Message);
            }
            finally
            {
                // Errors collected by the threads are reported here, after teardown has finished.
                _threadException.ReportThreadExceptions();
                // The host buffer is kept while it still holds data, so a finished finite run can
                // still be read after Stop. An empty buffer is disposed.
                if (_localBuffer.NumOfElement == 0)
                {
                    _localBuffer.Dispose();
                }
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~JYPCIe69814AITask()
        {
            // The finalizer runs Stop, so a task that is collected while still running releases
            // the board reservation and the driver buffers.
            Stop();
        }

        #region private method

        /// <summary>
        /// 获取数据线程
        /// </summary>
        private void ThdAcquireData()
        {
            JYLog.Print("AI Task Started...");
            // sourceDataPtr, startIdx and fetched describe each block FetchBuffer reports: a
            // driver buffer, an offset into it and an element count.
            var sourceDataPtr = IntPtr.Zero;
            var startIdx = 0;
            var fetched = 0;
            var stopped = false;

            // Stop joins this thread, so it is never called inline. Each exit path runs it through
            // the delegate's BeginInvoke and keeps the result in _pendingStop. Errors from Stop
            // are queued as thread exceptions, because no caller is there to catch them.
            Action stopTask = () =>
            {
                try
                {
                    Stop();
                }
                catch (JYDriverException ex)
                {
                    _threadException.AppendThreadException(ex);
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                        ex.Message));
                }
            };
            //重触发模式下等待(有限次重触发,等待第一次触发后即可退出,使每次触发后的数据连续.)
            if (_enableRetrigger && Trigger.ReTriggerCount > 0)
            {
                // For finite retriggering, the loop polls until the driver reports the first
                // record ready, updating TriggeredCount on each pass. Driver errors are queued,
                // but polling continues.
                while (!TaskDone)
                {
                    byte bStopped, bRdy;
                    uint currentRdyBufIdex;
                    int ret = PCIe69814Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out bRdy,
                        out bStopped, out currentRdyBufIdex);
                    if (ret < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                    }
                    Trigger.TriggeredCount = (int) currentRdyBufIdex;
                    if (bRdy == 1) //重触发就绪,回绕模式下,第一次重触发后,可退出循环
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
            }

            // The stopwatch measures the time between ready buffers. liveDataThreadWatchDog skips
            // the check for the first buffer after start.
            var watchDog = new Stopwatch();
            watchDog.Start();
            var liveDataThreadWatchDog = true;
            while (!TaskDone)
            {
                if ((fetched = FetchBuffer(out sourceDataPtr, ref startIdx, ref stopped)) > 0)
                {
                    var currentTime = watchDog.ElapsedMilliseconds;
                    // In plain double-buffer mode a half covers _doubleBufferLengthInSecond, 0.2
                    // s, so a gap of more than 400 ms between ready halves is reported as sample
                    // loss. The error is only queued, and acquisition continues.
                    if (_enableAIDbfMode && (!_enableRetrigger) &&
                        (currentTime > 2*_doubleBufferLengthInSecond*1000) &&
                        (!liveDataThreadWatchDog))
                        _threadException.AppendThreadException(new JYDriverException(
                            JYDriverExceptionPublic.BufferOverflow,
                            "Detect sample loss, half ready flag interval={0}", currentTime));
                    liveDataThreadWatchDog = false;
                    watchDog.Reset();
                    watchDog.Restart();
                    //累积数据
                    if (_enableSDRAM || Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        try
                        {
                            // The streaming and SDRAM paths enqueue whatever count FetchBuffer
                            // returned. For SDRAM runs, the per-channel counter decides when the
                            // run is complete.
                            _samplesFetchedPerChannel += fetched/Channels.Count;
                            // When a user buffer length is set, and the buffered elements plus
                            // this block exceed _bufLenInSamples, _isOverflow is set and the next
                            // raw read raises it. The block is still enqueued.
                            if (_bufferLenSet && (_localBuffer.NumOfElement + fetched) > _bufLenInSamples)
                            {
                                _isOverflow = true;
                            }
                            _localBuffer.Enqueue(sourceDataPtr, startIdx, fetched);
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                fetched/Channels.Count, _samplesFetchedPerChannel);
                        }
                        catch (Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                                ex.Message));
                            // A failed enqueue ends the run: TaskDone releases the waiters and
                            // Stop is launched asynchronously.
                            TaskDone = true;
                            _pendingStop = stopTask.BeginInvoke(null, null);
                        }
                    }
                    else
                    {
                        //有限点的数据
                        try
                        {
                            // Finite retriggering with a set count enqueues the records
                            // FetchBuffer counted, starting at their offset in buffer 0.
                            if (_enableRetrigger && Trigger.ReTriggerCount >= 0)
                            {
                                _samplesFetchedPerChannel += fetched/Channels.Count;
                                _localBuffer.Enqueue(sourceDataPtr, startIdx, fetched);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                    SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            else if (_enableRetrigger && Trigger.ReTriggerCount < 0)
                            {
                                // Infinite retriggering takes whole driver buffers. When several
                                // records share a buffer, the full buffer is enqueued. Otherwise
                                // only SamplesToAcquire samples are enqueued, which leaves out the
                                // padding from block-size rounding.
                                if (_enableMultiRecInOneBuffer)
                                {
                                    _samplesFetchedPerChannel += _AIDoubleBuffSize;
                                    _localBuffer.Enqueue(sourceDataPtr, startIdx,
                                        (int) _AIDoubleBuffSize*Channels.Count);
                                }
                                else
                                {
                                    _samplesFetchedPerChannel += SamplesToAcquire;
                                    _localBuffer.Enqueue(sourceDataPtr, startIdx,
                                        SamplesToAcquire*Channels.Count);
                                }
                                // TriggeredCount is derived from the samples taken: 5000 samples
                                // per channel at 1000 per record gives 5.
                                Trigger.TriggeredCount = (int) (_samplesFetchedPerChannel/SamplesToAcquire);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                    SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            else
                            {
                                // A single-shot finite run enqueues exactly one record and drops
                                // any padding from block-size rounding.
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                _localBuffer.Enqueue(sourceDataPtr, startIdx,
                                    SamplesToAcquire*Channels.Count);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                                    SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        catch (Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                                ex.Message));
                            TaskDone = true;
                            _pendingStop = stopTask.BeginInvoke(null, null);
                        }
                    }
                    // Completion depends on the finite variant. Retriggering ends when the driver
                    // reports that it stopped. SDRAM runs and plain runs end once the per-channel
                    // count reaches SamplesToAcquire.
                    if (Mode == AIMode.Finite)
                    {
                        if (_enableRetrigger)
                        {
                            if (stopped)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger,
                                    stopped);
                                TaskDone = true;
                                _pendingStop = stopTask.BeginInvoke(null, null);
                            }
                        }
                        else if (_enableSDRAM)
                        {
                            if (_samplesFetchedPerChannel >= _samplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                TaskDone = true;
                                _pendingStop = stopTask.BeginInvoke(null, null);
                            }
                            else if ((_localBuffer.NumOfElement > 8e7) && _aiConvertOk)
                            {
                                // When SDRAM data piles up past 8e7 elements, the thread stops
                                // fetching until readers drain it below that. It keeps releasing
                                // waits meanwhile, so the readers can make progress.
                                JYLog.Print("Set Task Done!");
                                JYLog.Print("_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                while (!_taskDone)
                                {
                                    if (_localBuffer.NumOfElement < 8e7)
                                    {
                                        JYLog.Print("_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                        break;
                                    }
                                    ActivateWaitEvents();
                                    Thread.Sleep(1);
                                }
                            }
                        }
                        else if (_samplesFetchedPerChannel >= _samplesToAcquire)
                        {
                            JYLog.Print("Finite Task Done!");
                            TaskDone = true;
                            _pendingStop = stopTask.BeginInvoke(null, null);
                        }
                    }
                }
                else
                {
                    // A finite run can also end on a poll with no new data, when the driver
                    // reports that it stopped.
                    if (Mode == AIMode.Finite && stopped)
                    {
                        JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                        _pendingStop = stopTask.BeginInvoke(null, null);
                        TaskDone = true;
                    }
                }
                // A negative count is a driver error code. It is queued and the run is stopped.
                if (fetched < 0)
                {
                    _threadException.AppendThreadException(new JYDriverException(fetched));
                    _pendingStop = stopTask.BeginInvoke(null, null);
                    TaskDone = true;
                }
                // Queued waits are re-checked on each pass, so readers wake within about one loop
                // period of new data arriving.
                ActivateWaitEvents();
                Thread.Sleep(1);
            }
            // A final pass after the loop releases the remaining waits, because TaskDone is now
            // true.
            ActivateWaitEvents();
            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// 写文件线程
        /// </summary>
        private void ThdWriteDataFile()
        {
            JYLog.Print("ThdWriteDataFile Started...");
            // One record block of 16-bit values is staged in a pinned byte array. The circular
            // buffer can dequeue into its address, and the same bytes are then written to the
            // file.
            var fileBuffer = new byte[_recordBlockSize*sizeof (short)];
            var handle = GCHandle.Alloc(fileBuffer, GCHandleType.Pinned);
            var pUnmanagedMem = handle.AddrOfPinnedObject();
            // The reported length and the local element total both start at zero for each run.
            _recordedLength = 0;
            long recordSampledSamples = 0;

            Action stopTask = () =>
            {
                try
                {
                    Stop();
                }
                catch (JYDriverException ex)
                {
                    _threadException.AppendThreadException(ex);
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                        ex.Message));
                }
            };

            var watchDog = new Stopwatch();
            watchDog.Start();
            while (!TaskDone)
            {
                try
                {
                    // The thread waits up to 200 ms for a full block or the end of the task. On
                    // timeout, the loop just checks TaskDone again.
                    var waiter = new WaitEvent(() => TaskDone || _localBuffer.NumOfElement >= _recordBlockSize);
                    if (waiter.EnqueueWait(EventQueue, 200))
                    {
                        // Only whole blocks are written during the run, so every write has the
                        // same size.
                        if (!TaskDone && _localBuffer.NumOfElement >= _recordBlockSize)
                        {
                            _localBuffer.Dequeue(pUnmanagedMem, 0, _recordBlockSize);
                            if (Record.WriteToDiskEnabled)
                            {
                                WriteDataToFile(fileBuffer, 0, _recordBlockSize*sizeof (short));
                            }
                            recordSampledSamples += _recordBlockSize;
                            // The length in seconds is elements / channels / rate. For example,
                            // 262144 elements on 4 channels at 1e6 S/s add 0.065536 s per block.
                            _recordedLength = recordSampledSamples/(double) Channels.Count/_adjustedSampleRate;
                            // The preview is refreshed at most every 100 ms, only when fewer than
                            // five blocks are pending, and only if the mutex is free within 1 ms.
                            // The latest block then replaces the old preview.
                            if ((watchDog.ElapsedMilliseconds > 100) && //如果预览缓冲区数据超过20%，预览就会出现问题.
                                (_localBuffer.NumOfElement < _recordBlockSize*5) &&
                                (_previewBufferLock.WaitOne(1))
                                )
                            {
                                _localPreviewBuffer.Clear();
                                _localPreviewBuffer.Enqueue(pUnmanagedMem, 0, _recordBlockSize);
                                _previewBufferLock.ReleaseMutex();
                                watchDog.Restart();
                                JYLog.Print("Write {0} samples to preview queue.",
                                    _recordBlockSize/Channels.Count);
                            }

                            //根据录制的长度退出
                            if (Record.Mode == RecordMode.Finite && _recordedLength >= Record.Length)
                            {
                                // A finite recording ends once the written length reaches
                                // Record.Length. Because the length grows in whole blocks, it can
                                // pass the target by up to one block.
                                TaskDone = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error while waiting, dequeuing or writing ends the run and starts Stop.
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                        ex.Message));
                    TaskDone = true;
                    _pendingStop = stopTask.BeginInvoke(null, null);
                }
            }
            //这里写完剩下的数据,限点模式下.
            try
            {
                // After the loop, a finite recording writes further whole blocks until the target
                // length is reached, and an infinite recording writes all whole blocks left. A
                // trailing partial block is not written.
                if (Record.Mode == RecordMode.Finite && _recordedLength < Record.Length
                    && _localBuffer.NumOfElement > _recordBlockSize)
                {
                    while ((_recordedLength < Record.Length) && (_localBuffer.NumOfElement/_recordBlockSize > 0))
                    {
                        var samplesToRead = _recordBlockSize;
                        _localBuffer.Dequeue(pUnmanagedMem, 0, samplesToRead);
                        if (Record.WriteToDiskEnabled)
                        {
                            WriteDataToFile(fileBuffer, 0, samplesToRead*sizeof (short));
                        }
                        recordSampledSamples += samplesToRead;
                        _recordedLength = recordSampledSamples/(double) Channels.Count/_adjustedSampleRate;
                    }
                }
                else if (Record.Mode == RecordMode.Infinite)
                {
                    //连续模式下,直接写剩下的数据
                    while ((_localBuffer.NumOfElement/_recordBlockSize) > 0)
                    {
                        var samplesToRead = _recordBlockSize;
                        _localBuffer.Dequeue(pUnmanagedMem, 0, samplesToRead);
                        if (Record.WriteToDiskEnabled)
                        {
                            WriteDataToFile(fileBuffer, 0, samplesToRead*sizeof (short));
                        }
                        recordSampledSamples += samplesToRead;
                        _recordedLength = recordSampledSamples/(double) Channels.Count/_adjustedSampleRate;
                    }
                    JYLog.Print("Infinite Write OK!");
                }
            }
            catch (Exception ex)
            {
                _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,
                    ex.Message));
            }
            finally
            {
                //只有录制功能完成任务后置位(已采完设定的记录长度)
                if (Mode == AIMode.Record)
                {
                    // _recordDone is set even after errors, so GetRecordStatus reports the end and
                    // preview calls fail from then on.
                    _recordDone = true;
                }
                // Any leftover partial block is discarded here.
                _localBuffer.Clear();
                // Stop runs asynchronously and joins this thread, while the rest of this cleanup
                // continues.
                _pendingStop = stopTask.BeginInvoke(null, null);
                if (Record.WriteToDiskEnabled)
                {
                    CloseRecordFile();
                }
                // The pinned handle is freed last, after the final writes that used its address.
                handle.Free();
                JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit! Write Length={0} seconds.", _recordedLength);
                ActivateWaitEvents();
            }
        }

        /// <summary>
        /// 激活等待完成事件
        /// </summary>
        private void ActivateWaitEvents()
        {
            lock (EventQueue)
            {
                WaitEvent ev;
                // Count is read once, so each queued event is examined once while events that are
                // not ready are put back at the tail. An event that is not satisfied waits for the
                // next activation. Once the task is done, every event is released.
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    ev = EventQueue.Dequeue();
                    // A null or disabled event is dropped from the queue rather than put back.
                    if (ev != null && ev.IsEnabled)
                    {
                        if (TaskDone || ev.ConditionHandler())
                        {
                            ev.Set(); //任务完成后所有的同步点都置位
                        }
                        else
                        {
                            EventQueue.Enqueue(ev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建记录文件
        /// </summary>
        /// <returns></returns>
        private int CreateRecordFile()
        {
            // FILE_FLAG_NO_BUFFERING bypasses the system cache. Writes then normally have to be
            // multiples of the sector size, which the power-of-two samples per channel of the
            // block provide. Create truncates an existing file, so no old content remains.
            _recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write,
                FileShare.Read | FileShare.Write | FileShare.Delete,
                IntPtr.Zero, FileMode.Create, FileFlagNoBuffering, IntPtr.Zero);
            // The FileStream wraps the handle. CloseRecordFile closes the stream first and then
            // the handle.
            _fs = new FileStream(_recordFileHandle, FileAccess.Write);
            return 0;
        }

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            // Writes go through the FileStream opened by CreateRecordFile. The method returns 0 on
            // success, and the stream throws on failure.
            _fs.Write(data, index, count);
            return 0;
        }

        /// <summary>
        /// 关闭记录文件
        /// </summary>
        /// <returns></returns>
        private int CloseRecordFile()
        {
            _fs.Close();
            _recordFileHandle.Close();
            return 0;
        }

        /// <summary>
        /// 获取高低位量程
        /// </summary>
        /// <param name="rangeLow"></param>
        /// <param name="rangeHigh"></param>
        /// <returns></returns>
        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            // Reversed or equal limits are rejected, and so is anything outside ±10 V.
            if ((rangeLow >= rangeHigh) || (rangeLow < -10.0) || (rangeHigh > 10.0))
            {
                return SolbeNorCode.ErrorParam;
            }

            // The narrowest range whose span covers both limits is chosen, trying 0.5, 1, 5 and 10
            // V in turn. For example, -2 to 3 V gets the 5 V range.
            if ((rangeLow >= -0.5) && (rangeHigh <= 0.5))
            {
                return (int) VendorRange.Src_0To0_5_V;
            }
            if ((rangeLow >= -1.0) && (rangeHigh <= 1.0))
            {
                return (int) VendorRange.Src_0To1_V;
            }
            if ((rangeLow >= -5.0) && (rangeHigh <= 5.0))
            {
                return (int) VendorRange.Src_0To5_V;
            }
            if ((rangeLow >= -10.0) && (rangeHigh <= 10.0))
            {
                return (int) VendorRange.Src_0To10_V;
            }
            return SolbeNorCode.ErrorParam;
        }

        /// <summary>
        /// 原始数据更改定标.
        /// </summary>
        /// <param name="rawData"></param>
        /// <param name="scaledData"></param>
        /// <param name="samples"></param>
        /// <param name="scaleRange"></param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[] scaledData, int samples, ushort[] scaleRange)
        {
            // Each channel needs exactly one range code, so the counts must match.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            var channelsPerScan = Channels.Count;
            // The row count is capped by the size of the raw array. The output is interleaved:
            // sample i of channel j goes to index i × channels + j.
            var signalsPerChanel = Math.Min(rawData.Length/Channels.Count, samples);
            for (var j = 0; j < channelsPerScan; j++)
            {
                var range = scaleRange[j];
                switch (range)
                {
                    case (ushort) VendorRange.Src_0To10_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            // A raw value is a fraction of 32768 of full scale. In the 10 V range,
                            // 16384 becomes 5.0 V and -32768 becomes -10.0 V.
                            scaledData[i*channelsPerScan + j] = (rawData[i, j]/32768.0)*10.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i*channelsPerScan + j] = (rawData[i, j]/32768.0)*5.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i*channelsPerScan + j] = (rawData[i, j]/32768.0)*1.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i*channelsPerScan + j] = (rawData[i, j]/32768.0)*0.5;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i*channelsPerScan + j] = (rawData[i, j]/32768.0)*0.1;
                        }
                    }
                        break;
                    default:
                        // An unknown range code stops scaling with an error. Columns before it
                        // have already been written.
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// In the pointer form, both buffers are interleaved and exactly samples rows are processed
        /// without bounds checks. Both must hold samples × channels elements.
        /// </summary>
        private unsafe int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, ushort[] scaleRange)
        {
            var channelsPerScan = Channels.Count;
            var signalsPerChanel = samples;
            for (var j = 0; j < channelsPerScan; j++)
            {
                var range = scaleRange[j];
                switch (range)
                {
                    case (ushort) VendorRange.Src_0To10_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            ((double*) (void*) scaledData)[i*channelsPerScan + j] =
                                (((short*) (void*) rawData)[i*channelsPerScan + j]/32768.0)*10.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            ((double*) (void*) scaledData)[i*channelsPerScan + j] =
                                (((short*) (void*) rawData)[i*channelsPerScan + j]/32768.0)*5.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            ((double*) (void*) scaledData)[i*channelsPerScan + j] =
                                (((short*) (void*) rawData)[i*channelsPerScan + j]/32768.0)*1.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            ((double*) (void*) scaledData)[i*channelsPerScan + j] =
                                (((short*) (void*) rawData)[i*channelsPerScan + j]/32768.0)*0.5;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            ((double*) (void*) scaledData)[i*channelsPerScan + j] =
                                (((short*) (void*) rawData)[i*channelsPerScan + j]/32768.0)*0.1;
                        }
                    }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        private int ScaleRawData(short[,] rawData, double[,] scaledData, int samples, ushort[] scaleRange)
        {
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            var channelsPerScan = rawData.GetLength(1);
            // The 2-D form takes the channel count from the raw array's columns and scales up to
            // the smaller of its row count and samples. Rows beyond that keep their previous
            // values.
            var signalsPerChanel = Math.Min(rawData.GetLength(0), samples);
            for (var j = 0; j < channelsPerScan; j++)
            {
                var range = scaleRange[j];
                switch (range)
                {
                    case (ushort) VendorRange.Src_0To10_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i, j] = (rawData[i, j]/32768.0)*10.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i, j] = (rawData[i, j]/32768.0)*5.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i, j] = (rawData[i, j]/32768.0)*1.0;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_5_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i, j] = (rawData[i, j]/32768.0)*0.5;
                        }
                    }
                        break;
                    case (ushort) VendorRange.Src_0To0_1_V:
                    {
                        for (var i = 0; i < signalsPerChanel; i++)
                        {
                            scaledData[i, j] = (rawData[i, j]/32768.0)*0.1;
                        }
                    }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 获取量程表
        /// </summary>
        /// <returns></returns>
        private ushort[] GetRangeArray()
        {
            // Range codes are recomputed from each channel's limits in list order, so column j of
            // the data matches Channels[j].
            var range = new ushort[Channels.Count];
            for (var i = 0; i < Channels.Count; i++)
            {
                range[i] = (ushort) GetVendorRange(Channels[i].RangeLow, Channels[i].RangeHigh);
            }
            return range;
        }

        /// <summary>
        /// 获取通道列表
        /// </summary>
        /// <returns></returns>
        private ushort[] GetChannelArray()
        {
            // Channel IDs are passed to the driver in list order, the same order GetRangeArray
            // uses for the columns.
            var ret = new ushort[Channels.Count];
            for (var i = 0; i < Channels.Count; i++)
            {
                ret[i] = (ushort) Channels[i].ChannelID;
            }
            return ret;
        }

        /// <summary>
        /// 获取最接近2^N的数
        /// </summary>
        /// <param name="v1"></param>
        /// <returns></returns>
        private uint GetNearest2N(uint v1)
        {
            // The value is rounded up to a power of two. It is shifted left until its top bit is
            // set, with i counting the shifts minus one, and leftover bits raise the result by one
            // power. For 50000, bit 15 reaches bit 31 at i = 15 with bits left over, giving 1 <<
            // 16 = 65536. For 65536 itself, i = 14 with nothing left, which also gives 65536. Zero
            // returns 1.
            uint ret = 1;
            if (v1 <= 0)
            {
                return ret;
            }
            for (var i = 0; i < 32; i++)
            {
                v1 <<= 1;
                if ((v1 & 0x80000000) == 0x80000000)
                {
                    if ((v1 & 0x7fffffff) > 0)
                    {
                        ret <<= (32 - i - 1);
                        break;
                    }
                    ret <<= (32 - i - 2);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取缓冲区
        /// </summary>
        /// <param name="bufferPtr"></param>
        /// <param name="startIdx"></param>
        /// <param name="stopped"></param>
        /// <returns></returns>
        private int FetchBuffer(out IntPtr bufferPtr, ref int startIdx, ref bool stopped)
        {
            // The result is an element count (samples × channels) ready at bufferPtr from offset
            // startIdx, 0 when nothing is ready, or a negative driver code. stopped reports that
            // the driver has finished.
            bufferPtr = IntPtr.Zero;
            startIdx = 0;
            // Once Stop has cleared _aiStarted, no driver call is made.
            if (!_aiStarted)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return SolbeNorCode.IncorrectCallOrder;
            }
            short ret = 0;
            byte bStopped = 0;
            byte bBufReady = 0;
            byte bReTrigRdy = 0;
            stopped = false;
            uint retBufId;
            // Double-buffer mode and two-buffer mode both hand out whole driver buffers of
            // _AIDoubleBuffSize samples per channel.
            if (_enableAIDbfMode || _confgiAI2Buffer)
            {
                if (_enableRetrigger)
                {
                    uint currentRdyBufIndex;
                    if ((ret = PCIe69814Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out bReTrigRdy, out bStopped,
                        out currentRdyBufIndex)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady Error, Code = {0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return ret;
                    }
                    // With retriggering, the driver names the ready buffer, 0 or 1.
                    if (1 == bReTrigRdy)
                    {
                        if (currentRdyBufIndex == 0)
                        {
                            bufferPtr = _readbuffer0;
                        }
                        else
                        {
                            bufferPtr = _readbuffer1;
                        }
                        JYLog.Print("取出双缓冲{0}中的数据", currentRdyBufIndex);
                        return (int) _AIDoubleBuffSize*Channels.Count;
                    }
                    return 0;
                }
                try
                {
                    // Driver errors on this path are queued but return 0, so the loop keeps
                    // polling instead of stopping.
                    if ((ret = PCIe69814Import.WD_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out bBufReady, out bStopped)) <
                        0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "WD_AI_AsyncDblBufferHalfReady failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return 0;
                    }
                }
                catch (Exception ex)
                {
                    JYLog.Print(ex.Message);
                }

                // Without retriggering, the halves are taken alternately, starting with buffer 0
                // after Start resets _bufIdx.
                if (1 == bBufReady)
                {
                    JYLog.Print("取出双缓冲{0}中的数据", _bufIdx);
                    if (_bufIdx == 0)
                    {
                        bufferPtr = _readbuffer0;
                        _bufIdx = 1;
                    }
                    else
                    {
                        bufferPtr = _readbuffer1;
                        _bufIdx = 0;
                    }
                    return (int) _AIDoubleBuffSize*Channels.Count;
                }
                return 0;
            }
            // Finite retriggering fills buffer 0 one record after another, and the driver's ready
            // index counts the completed records.
            if (_enableRetrigger)
            {
                uint newBufferReady;
                if ((ret = PCIe69814Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out bBufReady, out bStopped,
                    out newBufferReady)) < 0)
                {
                    JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", ret);
                    _threadException.AppendThreadException(new JYDriverException(ret));
                    return ret;
                }
                stopped = (bStopped == 1);
                uint dwNewACQData = 0;
                if (ret == 0)
                {
                    if (bBufReady == 1)
                    {
                        // The new records are those since the last fetch. With _lastRdyIdx 2,
                        // ready index 5, 1000 samples and 2 channels, reading starts at element
                        // 4000 and returns 3 × 1000 × 2 = 6000.
                        dwNewACQData = newBufferReady - _lastRdyIdx;
                        JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", dwNewACQData, newBufferReady);
                        if (dwNewACQData > 0)
                        {
                            startIdx = (int) _lastRdyIdx*SamplesToAcquire*Channels.Count;
                            bufferPtr = _readbuffer0;
                            _lastRdyIdx = newBufferReady;
                        }
                    }
                    // When the driver stops, records up to ReTriggerCount that have not been taken
                    // yet are added, and the acquisition is cleared. With ReTriggerCount 5,
                    // _lastRdyIdx 3 and no new data, reading starts at element 6000 and returns
                    // two more records.
                    if (bStopped == 1)
                    {
                        var remaining = Trigger.ReTriggerCount > (long) _lastRdyIdx
                            ? (uint) (Trigger.ReTriggerCount - (long) _lastRdyIdx)
                            : 0;
                        if (dwNewACQData == 0 && remaining > 0)
                        {
                            startIdx = (int) _lastRdyIdx*SamplesToAcquire*Channels.Count;
                            bufferPtr = _readbuffer0;
                        }
                        dwNewACQData += remaining;
                        JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", dwNewACQData, newBufferReady);
                        uint a, b;
                        ret = PCIe69814Import.WD_AI_AsyncClear(_devHandle.CardID, out a, out b);
                        if (ret != 0)
                        {
                            JYLog.Print("WD_AI_AsyncClear Failed. ErrorCode={0}", ret);
                            _threadException.AppendThreadException(new JYDriverException(ret));
                            return ret;
                        }
                    }
                    return (bBufReady == 1 || bStopped == 1)
                        ? (int) dwNewACQData*SamplesToAcquire*Channels.Count
                        : 0;
                }
                JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}", ret);
                return ret;
            }
            // An SDRAM run first polls until conversion into board memory ends. It then moves the
            // data to host buffer 0 in pieces of up to _AIDoubleBuffSize × channels.
            if (_enableSDRAM)
            {
                if (!_aiConvertOk)
                {
                    if ((ret = PCIe69814Import.WD_AI_ConvertCheck(_devHandle.CardID, out bStopped)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "WD_AI_ConvertCheck failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return 0;
                    }
                    if (bStopped == 1)
                    {
                        JYLog.Print("AI Convert Finished!");
                        _waitUntilDoneEvent.Set();
                        _aiConvertOk = true;
                    }
                    else
                    {
                        return 0;
                    }
                }
                if (_aiConvertOk)
                {
                    uint pTransferCount = 0;
                    uint pRemainingCount = 0;
                    JYLog.Print("start transfer from sdram");
                    if (
                        (ret =
                            PCIe69814Import.WD_AI_DMA_TransferBySize(_devHandle.CardID, 10f,  /*超时时间10秒*/
                                _bufferId0, (uint) (_AIDoubleBuffSize*Channels.Count), out pTransferCount,
                                out pRemainingCount, out bStopped)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "WD_AI_DMA_TransferBySize failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return 0;
                    }
                    JYLog.Print("WD_AI_DMA_TransferBySize,transferCount = {0}, remainCount = {1}, bStopped = {2}",
                        pTransferCount, pRemainingCount, bStopped);
                    bufferPtr = _readbuffer0;
                    stopped = (bStopped == 1);
                    // The transferred count is returned, not the requested size, so a short last
                    // piece is enqueued correctly.
                    return (int) pTransferCount;
                }
            }
            // Single-buffer finite mode reports nothing until the driver stops. Buffer 0 then
            // holds the whole record and its full rounded size is returned; the fetch thread
            // enqueues only SamplesToAcquire rows of it.
            if ((ret = PCIe69814Import.WD_AI_AsyncCheck(_devHandle.CardID, out bStopped, out retBufId)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "WD_AI_AsyncCheck failed! Error code={0}", ret);
                _threadException.AppendThreadException(new JYDriverException(ret));
                return 0;
            }
            if (1 == bStopped)
            {
                stopped = true;
                bufferPtr = _readbuffer0;
                return (int) _AIDoubleBuffSize*Channels.Count;
            }
            return 0;
        }

        /// <summary>
        /// 配置AI
        /// </summary>
        /// <returns></returns>
        private int AIConfig()
        {
            short ret = 0;
            ushort adcClockSource = 0;
            // _enableRetrigger is recomputed for each run, and only the trigger settings below
            // turn it on.
            _enableRetrigger = false;
            // The snapped rate must lie within the board's limits, and continuous mode is further
            // limited to 1e7.
            if (_adjustedSampleRate > _devHandle.MaxSampleRate || _adjustedSampleRate < _devHandle.MinSampleRate)
            {
                JYLog.Print("采样率设置错误！要求为{0}~{1}，实际为:{2}",
                    _devHandle.MinSampleRate, _devHandle.MaxSampleRate, _adjustedSampleRate);
                return SolbeNorCode.ErrorParam;
            }
            if (Mode == AIMode.Continuous && _adjustedSampleRate > 1e7)
            {
                JYLog.Print("连续采集的采样率不能超过10MS/s！");
                return SolbeNorCode.ErrorParam;
            }

            // Each channel is configured in turn: range code, then impedance, then filter. The
            // first failure returns its code and leaves the later channels unset.
            foreach (var chan in Channels)
            {
                if ((ret = PCIe69814Import.WD_AI_CH_Config(_devHandle.CardID, (short) (chan.ChannelID),
                    (ushort)GetVendorRange(chan.RangeLow, chan.RangeHigh))) < 0)
                {
                    JYLog.Print("D2K_AI_CH_Config Error, Ret Code={0}", ret);
                    return ret;
                }
                if ((ret = PCIe69814Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short) (chan.ChannelID),
                    1, (ushort)chan.Impedance)) < 0)
                {
                    JYLog.Print("WD_AI_CH_ChangeParam AI_IMPEDANCE Error, Ret Code={0}", ret);
                    return ret;
                }
                if ((ret = PCIe69814Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short) (chan.ChannelID),
                    5, (ushort)chan.Filter)) < 0)
                {
                    JYLog.Print("WD_AI_CH_ChangeParam SIGNAL_FIR Error, Ret Code={0}", ret);
                    return ret;
                }
            }

            // Only the internal and external sampling clocks are mapped; any other source is a
            // parameter error.
            switch (ClockSource)
            {
                case AIClockSource.Internal:
                    adcClockSource = 3;
                    break;
                case AIClockSource.ExternalSampling:
                    adcClockSource = 0;
                    break;
                default:
                    JYLog.Print("TimeBase Source Param Error. param = {0}", ClockSource);
                    return SolbeNorCode.ErrorParam;
            }

            if ((ret = PCIe69814Import.WD_AI_Config(_devHandle.CardID, adcClockSource,
                true, /* Differential */
                0,
                false, /*temporary default to GND Coupled*/
                true)) < 0) /*temporary default to CAL mode 1*/
            {
                JYLog.Print("WD_AI_Config Failed...ErrCode={0}", ret);
                return ret;
            }

            // Conflicting settings are refused before anything is derived. A software trigger
            // needs a nonzero retrigger count, pre-trigger samples rule out retriggering, and the
            // SDRAM path rules out retriggering.
            var triggerConfigurationBits = 0;
            var triggerMode = 0;
            var reTriggerCount = 1;
            var preEventTriggerDelay = 0;
            var preTriggerCount = 0;
            var postTriggerCount = 0;

            //首先检查触发有没有矛盾.
            if (Trigger.Type == AITriggerType.Software && Trigger.ReTriggerCount == 0)
            {
                JYLog.Print("Software trigger must enable retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if (Trigger.ReTriggerCount != 0 && Trigger.PreTriggerSamples > 0)
            {
                JYLog.Print("PreTrigger Mode not support retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if (Trigger.ReTriggerCount != 0 && _enableSDRAM)
            {
                JYLog.Print("Big Boock Acq not support retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            // Immediate triggering keeps every trigger value at its default.
            if (Trigger.Type != AITriggerType.Immediate)
            {
                if (Trigger.Mode == AITriggerMode.AboutTriggerPoint)
                {
                    if (Math.Abs(Trigger.Delay) < 1e-6)
                    {
                        triggerMode = 0;
                        if (Mode == AIMode.Finite && Trigger.ReTriggerCount != 0)
                        {
                            // The driver's count is the user count plus one, and zero or less,
                            // including -1 for infinite, becomes 0. ReTriggerCount 4 is passed as
                            // 5.
                            reTriggerCount = Trigger.ReTriggerCount <= 0 ? 0 : Trigger.ReTriggerCount + 1;
                            _enableRetrigger = true;
                           
                        }
                    }
                    else if (Trigger.Delay > 0)
                    {
                        triggerMode = 3; //Pos
                        // Delay is converted to time-base ticks as if it were given in
                        // microseconds: 10 with a 100e6 time base gives 1000 ticks.
                        preEventTriggerDelay = (int) (_timeBaseClockRate*Trigger.Delay/1e6);
                        if (Mode == AIMode.Finite && Trigger.ReTriggerCount != 0)
                        {
                            reTriggerCount = Trigger.ReTriggerCount == -1 ? 0 : Trigger.ReTriggerCount + 1;
                            _enableRetrigger = true;
                        }
                    }
                    else
                    {
                        // Negative delays are rejected.
                        return SolbeNorCode.ErrorParam;
                    }
                }
                else if (Trigger.Mode == AITriggerMode.Reference)
                {
                    // Reference triggering needs a finite record, so the streaming modes are
                    // refused.
                    if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        JYLog.Print("Countinuous Mode Not Support PreTrigger. PreTriggerSamples={0}",
                            Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                    //获取差值
                    var decSamples = (int) GetNearestOfMBlocksize((uint) SamplesToAcquire,
                        _devHandle.AINDBFBlockSize) -
                                     SamplesToAcquire;

                    // The pre and post counts add up to the record rounded to the block size. With
                    // 10000 samples, a block of 512 and 2000 pre-trigger samples, decSamples is
                    // 240 and post is 8240, for a total of 10240, the same half-ready size Start
                    // gives the driver.
                    if ((int) Trigger.PreTriggerSamples < SamplesToAcquire)
                    {
                        triggerMode = 2;
                        preTriggerCount = (int) Trigger.PreTriggerSamples;
                        postTriggerCount = (int) (SamplesToAcquire - Trigger.PreTriggerSamples + decSamples);
                    }
                    else if ((int) Trigger.PreTriggerSamples == SamplesToAcquire)
                    {
                        // When every sample comes before the trigger, post holds only the rounding
                        // padding, and a configuration bit records whether any padding exists.
                        triggerMode = 1;
                        preTriggerCount = (int) Trigger.PreTriggerSamples;
                        postTriggerCount = (int) decSamples;
                        if (decSamples > 0)
                        {
                            triggerConfigurationBits |= 2;
                        }
                        else
                        {
                            triggerConfigurationBits |= 1;
                        }
                    }
                    else
                    {
                        // More pre-trigger samples than the record holds are refused.
                        JYLog.Print("参数错误，预触发的点数必须小于等于SamplesToAcquire，当前配置的值为{0}",
                            Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                }
            }

            if (_enableRetrigger && (triggerConfigurationBits & 0) != 0 &&
                (triggerConfigurationBits & 3) != 3)
            {
                JYLog.Print("重触发不支持ReferenceTrigger类型.");

                return SolbeNorCode.ErrorParam;
            }
            var triggerLvl = 1.65; //因为所有数字触发的门限都为TTL电平，所以此处设为默认值1.65.	
            var eEventTriggerSource = 0;
            var eEventTriggerEdge = 0;
            var nLevelTriggerChannel = 0;
            var triggerConditions = 0;
            //sync settings
            if (Sync.Topology == SyncTopology.Slave)
            {
                // A slave with routing always uses a digital trigger from TRG or SSI and
                // overwrites the user's trigger type and source. Only the edge setting is kept.
                if (Sync.TriggerRouting == SyncTriggerRouting.TRG_IN_OUT)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.TRG;
                    eEventTriggerSource = 2;
                }
                else if (Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.SSI;
                    eEventTriggerSource = 3;
                }
                eEventTriggerEdge = Trigger.Digital.Edge == AIDigitalTriggerEdge.Trigger_RisingEdge ? 1 : 0;
            }

            // Without slave routing, the user's trigger type decides the source, edge and level.
            if ((Sync.Topology != SyncTopology.Slave) || (Sync.TriggerRouting == SyncTriggerRouting.NONE))
            {
                switch (Trigger.Type)
                {
                    case AITriggerType.Immediate:
                    case AITriggerType.Software:
                        eEventTriggerSource = 0;
                        if (Trigger.Type == AITriggerType.Software)
                        {
                            // A software trigger adds a mode bit, which WD_AI_Set_Mode receives
                            // later.
                            triggerConditions |= 0x40;
                        }
                        break;
                    case AITriggerType.Digital:
                        switch (Trigger.Digital.Source)
                        {
                            case AIDigitalTriggerSource.TRG:
                                eEventTriggerSource = 2;
                                break;
                            case AIDigitalTriggerSource.SSI:
                                eEventTriggerSource = 3;
                                break;

                            default:
                                JYLog.Print("Digital Trigger Source Error!");
                                return SolbeNorCode.ErrorParam;
                        }
                        eEventTriggerEdge = Trigger.Digital.Edge == AIDigitalTriggerEdge.Trigger_RisingEdge ? 1 : 0;
                        // A digital trigger replaces the default 1.65 level with its own
                        // threshold.
                        triggerLvl = Trigger.Digital.Threshold;
                        break;
                    case AITriggerType.Analog:
                        eEventTriggerSource = 1;
                        // Only channels 0 to 3 can serve as analog trigger sources.
                        switch (Trigger.Analog.Source)
                        {
                            case AIAnalogTriggerSource.CH0:
                                nLevelTriggerChannel = 0;
                                break;
                            case AIAnalogTriggerSource.CH1:
                                nLevelTriggerChannel = 1;
                                break;
                            case AIAnalogTriggerSource.CH2:
                                nLevelTriggerChannel = 2;
                                break;
                            case AIAnalogTriggerSource.CH3:
                                nLevelTriggerChannel = 3;
                                break;
                            default:
                                JYLog.Print("Analog Trigger Source Error!");
                                return SolbeNorCode.ErrorParam;
                        }
                        eEventTriggerEdge = Trigger.Analog.Condition == AIAnalogTriggerCondition.RisingEdgeSlope ? 1 : 0;
                        triggerLvl = Trigger.Analog.Level;
                        break;
                    default:
                        break;
                }
            }

            // The post, pre and delay counts stay 0 unless they were set above. reTriggerCount
            // stays 1 when retriggering is off.
            if ((ret = PCIe69814Import.WD_AI_Trig_Config(_devHandle.CardID, (ushort) triggerMode,
                (ushort) eEventTriggerSource,
                (ushort) eEventTriggerEdge,
                (ushort) nLevelTriggerChannel,
                triggerLvl,
                (uint) postTriggerCount,
                (uint) preTriggerCount,
                (uint) preEventTriggerDelay,
                (ushort) reTriggerCount)) < 0)
            {
                JYLog.Print("WD_AI_Trig_Config Error, Ret Code={0}", ret);
                return ret;
            }

            // A master with routing connects the SSI source. A failure here throws instead of
            // returning a code as the other steps do.
            if (Sync.Topology == SyncTopology.Master && Sync.TriggerRouting != SyncTriggerRouting.NONE)
            {
                if ((ret = PCIe69814Import.WD_SSI_SourceConn(_devHandle.CardID, 7)) <
                    0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "WD_SSI_SourceConn Error, error code={0}", ret);
                    throw new JYDriverException(ret, "Multi card sync connect trigger signal failed!");
                }
            }

            if ((Mode == AIMode.Finite) && _enableSDRAM)
            {
                // SDRAM runs accept at most 32000000 samples per channel.
                if ((_samplesToAcquire > 32000000) ||
                    (_samplesToAcquire*Channels.Count > (long) 102400000000))
                {
                    JYLog.Print("SampleToAcquire must be lest than 32M when Use SDRAM!");
                    return SolbeNorCode.ErrorParam;
                }
                triggerConditions |= 1;
            }

            // The accumulated mode bits, for software trigger and SDRAM, are applied last.
            if ((ret = PCIe69814Import.WD_AI_Set_Mode(_devHandle.CardID, (ushort) triggerConditions,
                1)) < 0)
            {
                JYLog.Print("WD_AI_Set_Mode Error, Ret Code={0}", ret);
                return ret;
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 时钟检查.
        /// </summary>
        private void ClockCheck()
        {
            // The time base is read from the board on each Start.
            _timeBaseClockRate = _devHandle.BoardClkRate;
            if ((_sampleRateSet > _timeBaseClockRate) || _sampleRateSet <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Sample Rate is out of range.");
            }
            // The divisor must fit in 1..65535. With a 100e6 time base, that allows rates from
            // about 1526 S/s up to 100e6.
            var div = (int) Math.Round(_timeBaseClockRate/_sampleRateSet);
            if ((div > 0xffff) || (div < 1))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Sample Rate is out of range.");
            }
            // From here on, SampleRate reports this snapped rate.
            _adjustedSampleRate = _timeBaseClockRate/div;
        }

        /// <summary>
        /// 连续采集配置
        /// </summary>
        /// <returns></returns>
        private int ConfigContAcq()
        {
            // Both buffer-mode flags are recomputed for each run. This method decides the driver
            // buffer size in samples per channel and then allocates the buffers.
            _enableAIDbfMode = false;
            _confgiAI2Buffer = false;
            if (Mode == AIMode.Finite)
            {
                // A single-shot finite run sizes the driver buffer as the record rounded up to a
                // multiple of the step. SDRAM runs of 16777216 samples or more use pieces of
                // 0x00200000 samples instead.
                if (Trigger.ReTriggerCount == 0)
                {
                    if (_enableSDRAM)
                    {
                        if (_samplesToAcquire >= 16777216)
                        {
                            // The step AIDBFBlockSize / gcd(AIDBFBlockSize, channels) makes
                            // samples × channels a multiple of the block size. With a block of 512
                            // and 4 channels the step is 128, and 128 × 4 = 512.
                            _AIDoubleBuffSize =
                                GetNearestOfMBlocksize(0x00200000,
                                    _devHandle.AIDBFBlockSize/
                                    (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));
                        }
                        else
                        {
                            _AIDoubleBuffSize =
                                GetNearestOfMBlocksize((uint) _samplesToAcquire,
                                    _devHandle.AIDBFBlockSize/
                                    (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));
                        }
                    }
                    else
                    {
                        _AIDoubleBuffSize =
                            GetNearestOfMBlocksize((uint) _samplesToAcquire,
                                _devHandle.AIDBFBlockSize/
                                (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));
                    }
                }
                else if (Trigger.Type != AITriggerType.Immediate)
                {
                    // Infinite retriggering uses two buffers, each holding one record rounded to
                    // the step.
                    if (Trigger.ReTriggerCount == -1) //无限重触发
                    {
                        _confgiAI2Buffer = true;
                        _AIDoubleBuffSize =
                            GetNearestOfMBlocksize((uint) SamplesToAcquire,
                                _devHandle.AIDBFBlockSize/
                                (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));
                        //当采集频率大于5000的时候，两次重触发中间的滞后出现
                        //原因为双缓冲在缓冲区大小设置为不同于1Pages的时候出现问题
                        if (((SamplesToAcquire) /_adjustedSampleRate) < 0.002) //5000hz
                        {
                            // Records shorter than 2 ms are grouped so that a buffer holds about
                            // 50 ms. For example, 1000 samples at 1e6 S/s last 1 ms, so multi is
                            // 50 and each buffer holds 50 rounded records.
                            var multi = (uint) (0.05/((SamplesToAcquire) /_adjustedSampleRate)) ;
                            _enableMultiRecInOneBuffer = true;
                            _AIDoubleBuffSize *= multi; //差不多50ms左右的数据
                        }
                    }
                    else
                        //有限次重触发2M以内的数据
                    {
                        // Finite retriggering uses one buffer with room for the retrigger count
                        // plus one records. A record of 1000 rounded to 1024, with ReTriggerCount
                        // 4, gives 5120 samples per channel.
                        _confgiAI2Buffer = false;
                        _AIDoubleBuffSize =
                            GetNearestOfMBlocksize((uint) SamplesToAcquire,
                                _devHandle.AIDBFBlockSize/
                                (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));
                        _AIDoubleBuffSize *=
                            (uint) (Trigger.ReTriggerCount + 1); //实际上应该理论要大于重触发的长度，所以至少为1*_AIHalfReadySizeInPts
                    }
                }
                else
                {
                    // Only a log message is written here; no size is computed.
                    JYLog.Print("Immediate模式设置了重触发次数...");
                }
            }
            else
            {
                // Continuous and record modes use double buffering with halves of
                // _doubleBufferLengthInSecond, 0.2 s. At 1e6 S/s that is 200000 samples per
                // channel before rounding, and a zero result is raised to 1.
                var halfReadySizeTmp = (uint) (_adjustedSampleRate*_doubleBufferLengthInSecond);
                halfReadySizeTmp = halfReadySizeTmp == 0 ? 1 : halfReadySizeTmp;
                _AIDoubleBuffSize =
                    GetNearestOfMBlocksize(halfReadySizeTmp,
                        _devHandle.AIDBFBlockSize/
                        (uint) JYDriverUtility.GCD((int) _devHandle.AIDBFBlockSize, Channels.Count));

                _enableAIDbfMode = true;
            }
            // Driver buffers are sized in elements, per-channel size × channels, and allocated in
            // bytes as 16-bit values.
            var bufferSize = (uint) (_AIDoubleBuffSize*Channels.Count);
            if (_enableAIDbfMode || _confgiAI2Buffer)
            {
                _readbuffer0 = PCIe69814Import.WD_Buffer_Alloc(_devHandle.CardID, bufferSize*sizeof (short));
                _readbuffer1 = PCIe69814Import.WD_Buffer_Alloc(_devHandle.CardID, bufferSize*sizeof (short));

                // The driver's double-buffer mode is turned on only for streaming without
                // retriggering. Infinite retriggering also gets two buffers but leaves the mode
                // off.
                PCIe69814Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode && !_enableRetrigger);
                short ret = PCIe69814Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, bufferSize, out _bufferId0);
                if (ret < 0)
                {
                    JYLog.Print("1:WD_AI_AsyncDblBufferMode Failed, error code{0}", ret);
                    return SolbeNorCode.ErrorParam;
                }
                ret = PCIe69814Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer1, bufferSize, out _bufferId1);
                if (ret < 0)
                {
                    JYLog.Print("2:WD_AI_ContBufferSetup Failed, error code{0}", ret);
                    return SolbeNorCode.ErrorParam;
                }
            }
            else //Sdram dma传输 或者 single normal mode
            {
                PCIe69814Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                _readbuffer0 = PCIe69814Import.WD_Buffer_Alloc(_devHandle.CardID, bufferSize*sizeof (short));
                // A failed allocation returns the buffer-overflow code, which Start turns into an
                // exception.
                if (_readbuffer0 == IntPtr.Zero)
                {
                    JYLog.Print("WD_Buffer_Alloc Failed! bufferSize = {0}", bufferSize);

                    return SolbeNorCode.BufferOverflow;
                }
                short ret = PCIe69814Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, bufferSize, out _bufferId0);
                if (ret < 0)
                {
                    JYLog.Print("WD_AI_ContBufferSetup Failed, error code{0}", ret);
                    return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 获取最接近M整数倍的缓冲区大小
        /// </summary>
        /// <param name="requestSize">缓冲区大小</param>
        /// <param name="blockSize">块大小</param>
        /// <returns></returns>
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            // The size is rounded up to a multiple by stepping one at a time: 10000 with a block
            // of 512 becomes 10240. A zero block returns the request unchanged, and so does a
            // request that is already a multiple.
            if (blockSize <= 0)
            {
                return requestSize;
            }
            var nearestSize = requestSize;
            while (true)
            {
                if ((nearestSize%blockSize) == 0)
                {
                    break;
                }
                nearestSize++;
            }
            return nearestSize;
        }

        #endregion

        #region PCIe69814 API

        /// <summary>
        /// 无缓冲写文件标志
        /// </summary>
        private const int FileFlagNoBuffering = 0x20000000;

        /// <summary>
        /// CreateFile receives the raw flag value FileFlagNoBuffering, which has no named member in
        /// FileOptions. The enum arguments are marshalled as 32-bit values.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern SafeFileHandle CreateFile(string fileName,
            [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,
            [MarshalAs(UnmanagedType.U4)] FileShare fileShare,
            IntPtr securityAttributes,
            [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,
            int flags,
            IntPtr template);

        #endregion

        #region NEW Define

        /// <summary>
        /// 双缓冲就绪锁
        /// </summary>
        private readonly object _waitLock = new object();

        /// <summary>
        /// 缓冲区长度
        /// </summary>
        private double _doubleBufferLengthInSecond = 0.2;

        #endregion
    }
}
