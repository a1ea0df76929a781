/*
 * Runs one analog-input acquisition on a digitizer board through the PCIE69852Import driver calls.
 * Properties and AddChannel collect the settings, and Start turns them into driver settings:
 * AIConfig handles channels, clock and trigger, and ConfigContAcq sets up the driver-side buffers.
 * Start then launches the hardware and a polling thread. ThdAcquireData polls FetchBuffer, copies
 * each ready driver block into the shared circular buffer _localBuffer, and wakes the WaitEvent
 * objects that readers park on EventQueue. In Finite and Continuous modes the ReadData and
 * ReadRawData overloads drain that buffer and scale counts to volts; in Record mode a second
 * thread, ThdWriteDataFile, drains it in fixed blocks to an unbuffered file and feeds a small
 * preview buffer. Errors on worker threads are stored and rethrown on the next public call, and a
 * run ends through Stop, which workers invoke asynchronously and which the next Start waits for.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using System.Reflection;
using System.Runtime.Remoting;
using VALDERIX;

namespace DradeNor
{
    /// <summary>
    /// One instance drives one board through the device object from DradeNorDevice.GetInstance.
    /// Start refuses to run while that device's AIReserved flag is set and sets it itself, and Stop
    /// clears it. Channel settings are fixed between runs: AddChannel and RemoveChannel throw while
    /// a run is active.
    /// </summary>
    public sealed class DradeNorAITask
    {
        #region Const varible
        /// <summary>
        /// Initial capacity of the wait-event queue; Queue&lt;T&gt; grows beyond it, so this does
        /// not cap how many readers can wait.
        /// </summary>
        private const int EventQueueSize = 8;
        /// <summary>
        /// Win32 FILE_FLAG_NO_BUFFERING, passed to CreateFile for the record file so writes bypass
        /// the system file cache.
        /// </summary>
        private const int FileFlagNoBuffering = 0x20000000;
        #endregion

        #region Private varible
        /// <summary>
        /// Device object for the board; it supplies the clock rate, channel count, DBF block size
        /// and the card ID passed to every driver call.
        /// </summary>
        private DradeNorDevice _devHandle = null;
        /// <summary>
        /// True from a successful Start until Stop. It blocks channel edits and gates FetchBuffer.
        /// Stop checks and clears it under lock(this), so only the first of several concurrent Stop
        /// calls does the teardown.
        /// </summary>
        private bool _aiStarted = false;
        /// <summary>
        /// Interleaved raw counts, one short per channel per sample frame, filled by ThdAcquireData
        /// and drained by ReadRawData or ThdWriteDataFile. The constructor gives it a small initial
        /// size, and Start replaces it with one sized for the run.
        /// </summary>
        private CircularBufferEx<short> _localBuffer = null;
        /// <summary>
        /// Record mode only: holds at most one record block copied in by the write thread for
        /// GetRecordPreviewData, guarded by _previewBufferLock.
        /// </summary>
        private CircularBufferEx<short> _localPreviewBuffer = null;
        /// <summary>
        /// Record-mode block size in shorts (samples per channel times channel count), the unit the
        /// write thread dequeues and writes.
        /// </summary>
        private int _recordBlockSize;
        /// <summary>
        /// Polling worker; Start creates a new one for every run because a Thread can only be
        /// started once.
        /// </summary>
        private Thread _thdAcquireData = null;
        /// <summary>
        /// Disk writer, created and started only when Mode is Record.
        /// </summary>
        private Thread _thdWriteDataFile = null;
        // The Stop a run's own thread started when the run ended; the next Start waits for it.
        private IAsyncResult _pendingStop;
        /// <summary>
        /// Serializes readers: ReadRawData and GetRecordPreviewData hold it across the whole wait
        /// and dequeue, so two callers never interleave partial reads.
        /// </summary>
        private object _waitLock = new object();
        /// <summary>
        /// Collects exceptions raised on worker threads. ReportThreadExceptions at the top of
        /// public calls rethrows them on the caller's thread, and Start clears them for a new run.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException = null;
        /// <summary>
        /// Written through TaskDone by the workers when a run completes or fails, and directly by
        /// Stop. Every worker loop exits once it is true, and reader wait conditions treat it as
        /// "stop waiting".
        /// </summary>
        private bool _taskDone = false;
        /// <summary>
        /// Signalled when TaskDone becomes true and, in SDRAM mode, as soon as the board reports
        /// conversion finished; WaitUntilDone blocks on it.
        /// </summary>
        private WaitEvent _waitUntilDoneEvent = null;
        /// <summary>
        /// Running count of samples per channel moved into _localBuffer this run; finite runs
        /// compare it with SamplesToAcquire to decide completion.
        /// </summary>
        private long _samplesFetchedPerChannel;
        /// <summary>
        /// Pending reader and writer waits. ActivateWaitEvents, run by the acquisition thread after
        /// each poll, signals those whose condition now holds.
        /// </summary>
        private Queue<WaitEvent> _eventQueue;
        /// <summary>
        /// Raised by the acquisition thread when a block would push the buffered count past
        /// BufLenInSamples. The next ReadRawData reports it as BufferOverflow after delivering its
        /// data, then clears it.
        /// </summary>
        private bool _isOverflow = false;
        /// <summary>
        /// Continuous or Record mode: the driver fills the halves of a double buffer in turn, and
        /// FetchBuffer reads them alternately.
        /// </summary>
        private bool _enableAIDbfMode;
        /// <summary>
        /// Finite mode with infinite retrigger: two driver buffers without double-buffer mode,
        /// picked by the buffer index the driver reports.
        /// </summary>
        private bool _confgiAI2Buffer = false;
        /// <summary>
        /// Samples per channel in each driver buffer, rounded by ConfigContAcq to the block unit; a
        /// FetchBuffer hit on a full buffer returns this times the channel count.
        /// </summary>
        private uint _AIDoubleBuffSize;
        /// <summary>
        /// Target duration of one driver buffer in continuous and record mode, and of a
        /// multi-record buffer in infinite retrigger; at 1 MS/s it gives 200000 samples per channel
        /// before rounding.
        /// </summary>
        private double _doubleBufferLengthInSecond = 0.2;
        /// <summary>
        /// Set only by AIConfig, for a non-immediate start trigger in Finite mode with a nonzero
        /// ReTriggerCount; it selects the retrigger branches of FetchBuffer and ThdAcquireData.
        /// </summary>
        private bool _enableRetrigger = false;

        #region Record Mode Private Variable
        /// <summary>
        /// Set as the write thread finishes; GetRecordStatus reports it and GetRecordPreviewData
        /// refuses to run once it is set.
        /// </summary>
        private bool _recordDone = false;
        /// <summary>
        /// Seconds of data written so far, computed as shorts written ÷ channels ÷ sample rate;
        /// 131072 shorts over 2 channels at 1 MS/s is 0.065536 s.
        /// </summary>
        private double _recordedLength = 0;
        /// <summary>
        /// First acquisition buffer allocated by WD_Buffer_Alloc in ConfigContAcq; Stop frees it
        /// with WD_Buffer_Free.
        /// </summary>
        private IntPtr _readbuffer0 = IntPtr.Zero;

        /// <summary>
        /// Guards _localPreviewBuffer. The write thread tries it for 1 ms and skips the preview
        /// update on failure, while GetRecordPreviewData waits without limit.
        /// </summary>
        Mutex _previewBufferLock;
        /// <summary>
        /// Raw preview counts as rows of frames, sized _recordBlockSize / channels by channels, so
        /// the one block the preview buffer holds fits in it.
        /// </summary>
        private short[,] _previewDataConvertBuffer;
        /// <summary>
        /// Driver ID of _readbuffer0 from WD_AI_ContBufferSetup; Start passes it to
        /// WD_AI_ContReadMultiChannels, and SDRAM transfers target it.
        /// </summary>
        private ushort _bufferId0 = 0;
        /// <summary>
        /// Second driver buffer, allocated only in double-buffer or two-buffer mode.
        /// </summary>
        private IntPtr _readbuffer1 = IntPtr.Zero;
        /// <summary>
        /// Driver ID from setting up _readbuffer1.
        /// </summary>
        private ushort _bufferId1 = 0;
        #endregion

        /// <summary>
        /// Which double-buffer half FetchBuffer reads next: 0 for _readbuffer0, 1 for _readbuffer1.
        /// Start resets it to 0 so each run begins with the first half.
        /// </summary>
        private ushort _bufIdx = 0;
        /// <summary>
        /// Finite retrigger with a single buffer: the number of records already enqueued; new
        /// records are those between it and the driver's ready index.
        /// </summary>
        private uint _lastRdyIdx = 0;
        /// <summary>
        /// SDRAM mode: false until WD_AI_ConvertCheck reports conversion finished; after that
        /// FetchBuffer pulls data in DMA chunks.
        /// </summary>
        private bool _aiConvertOk = false;
        /// <summary>
        /// Set by Start when a finite run needs at least 1e7 samples in total across channels. The
        /// run then converts completely first and is pulled in DMA chunks afterwards.
        /// </summary>
        private bool _enableSDRAM = false;
        /// <summary>
        /// Infinite retrigger with several records per driver buffer: ThdAcquireData then enqueues
        /// _AIDoubleBuffSize samples per channel instead of one record.
        /// </summary>
        private bool _enableMultiRecInOneBuffer = false;
        /// <summary>
        /// The rate the integer clock divider actually produces; SampleRate returns it, and all
        /// timing math uses it. It defaults to the board maximum.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Buffer length requested by the user; it takes effect only while _bufferLenSet is true.
        /// </summary>
        private int _bufLenInSamples = 0;
        /// <summary>
        /// True when BufLenInSamples was set to a positive value; Start then checks it and, for
        /// streaming modes, uses it as the local buffer size.
        /// </summary>
        private bool _bufferLenSet = false;
        #endregion
        #region Public varible
        /// <summary>
        /// Record-mode settings read by Start and the write thread: file path, whether to write to
        /// disk, and finite or infinite length.
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();
        #endregion
        #region Property
        /// <summary>
        /// Workers end a run through this setter. Setting true while the wait condition holds
        /// signals _waitUntilDoneEvent, which releases WaitUntilDone.
        /// </summary>
        private bool TaskDone
        {
            set
            {
                _taskDone = value;
                if (_taskDone && _waitUntilDoneEvent.ConditionHandler() == true)
                {
                    //Help stop
                    _waitUntilDoneEvent.Set();
                    return;
                }
                _aiStarted = true;
            }
            get
            {
                return _taskDone;
            }
        }
        /// <summary>
        /// Queue shared by every WaitEvent: waiters are placed on it by EnqueueWait and serviced
        /// under lock by ActivateWaitEvents.
        /// </summary>
        private Queue<WaitEvent> EventQueue
        {
            get
            {
                return _eventQueue;
            }
        }
        /// <summary>
        /// 设置采集通道
        /// </summary>
        /// <param name="channelID"></param>
        public List<AIChannel> Channels { get; }
        /// <summary>
        /// 设置采集模式
        /// </summary>
        /// <param name="aiMode"></param>
        public AIMode Mode { get; set; }
        /// <summary>
        /// 采样频率 (Hz)
        /// </summary>
        public double SampleRate
        {
            // The clock divides only by whole numbers, so the request becomes the closest rate at
            // or above it that an integer divisor reaches. With a 100 MHz clock, 30 MHz gives
            // floor(3.33) = 3 and stores 33.33 MHz. Set TimeBaseSource and ExternalClockRate
            // first, because the branch is chosen when this setter runs. A request above the clock
            // rate floors the divisor to 0 and stores infinity, which AIConfig rejects at Start.
            set
            {
                if (TimeBaseSource == TimeBaseSource.CLKIN)
                {
                    // 使用外部时钟，又用内部时钟分频
                    _adjustedSampleRate = ExternalClockRate / (int)Math.Floor(ExternalClockRate / value);
                }
                else
                {
                    _adjustedSampleRate = _devHandle.BoardClkRate / (int)Math.Floor(_devHandle.BoardClkRate / value);
                }
            }
            get
            {
                return _adjustedSampleRate;
            }
        }
        /// <summary>
        /// 设置AI采集数据缓冲区大小 (必须大于SampleRate*0.1)
        /// 配置使用多大的数据缓存区，如果不使用此属性设置，使用1s数据的缓存区。
        /// </summary>
        public int BufLenInSamples
        {
            // Zero or less clears the user setting so Start falls back to its own size. A positive
            // value is checked by Start against a minimum that depends on the mode, and in
            // Continuous and Record mode it is multiplied by the channel count to size the buffer.
            set
            {
                Interlocked.Exchange(ref _bufLenInSamples, value);
                if (value <= 0)
                {
                    _bufferLenSet = false;
                }
                else
                {
                    _bufferLenSet = true;
                }
            }
            get
            {
                return _bufLenInSamples;
            }
        }
        /// <summary>
        /// 采集数据数量(有限点采集模式)
        /// </summary>
        public int SamplesToAcquire { set; get; }
        /// <summary>
        /// 可读取的采集数据数量
        /// </summary>
        public long AvailableSamples
        {
            // Whole sample frames buffered: the element count divided by the channel count, so
            // 1001 shorts over 2 channels reads as 500.
            get
            {
                return _localBuffer.NumOfElement / Channels.Count;
            }
        }
        /// <summary>
        /// 采样时钟源,AddChannel 后调用才有效
        /// </summary>
        public TimeBaseSource TimeBaseSource { set; get; }
        /// <summary>
        /// 外时钟采样时，外部时钟频率
        /// </summary>
        public double ExternalClockRate { set; get; }
        /// <summary>
        /// 时钟源边沿
        /// </summary>
        public AIClockEdge ClockEdge { set; get; }
        /// <summary>
        /// 触发方式配置
        /// </summary>
        public AITrigger Trigger { get; }
        #endregion Property
        #region Construct
        /// <summary>
        /// 初始化指定号卡
        /// </summary>
        /// <param name="boardNum"></param>
        public DradeNorAITask(int boardNum)
        {
            // GetInstance returns null for a board that cannot be opened, which becomes
            // InitializeFailed before any field depends on the device.
            _devHandle = DradeNorDevice.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
            _adjustedSampleRate = _devHandle.MaxSampleRate; //Default sample rate is set to Max Sample rate;
            SamplesToAcquire = 1000;
            Mode = AIMode.Finite;
            Trigger = new AITrigger();
            Channels = new List<AIChannel>();
            ClockEdge = AIClockEdge.Rising;
            Trigger.Type = AITriggerType.Immediate;
            _previewDataConvertBuffer = null;
            // Small initial buffer so AvailableSamples and the reads work before the first Start;
            // Start allocates the run's real buffer.
            _localBuffer = new CircularBufferEx<short>(10);
            _samplesFetchedPerChannel = 0;
            _threadException = new JYDriverThreadExceptionManager();
            // WaitUntilDone's event counts as satisfied exactly when TaskDone is true.
            _waitUntilDoneEvent = new WaitEvent(() => { return TaskDone; });
            _eventQueue = new Queue<WaitEvent>(EventQueueSize);
        }
        #endregion Construct
        #region Public functions

        /// <summary>
        /// 添加通道至采集列表
        /// 默认电压范围-2~2V
        /// 默认耦合方式DC
        /// 默认阻抗50Ω
        /// </summary>
        /// <param name="channelID">通道ID,-1采集所有通道</param>
        /// <param name="rangeLow">电压下限</param>
        /// <param name="rangeHi">电压上限</param>
        /// <param name="coupling">耦合方式 DC or AC</param>
        /// <param name="impedance">阻抗50Ω or 1MΩ</param>
        public void AddChannel(int channelID, double rangeLow, double rangeHi, AICoupling coupling = AICoupling.DC, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            // The range and the channel ID are both checked before the list changes, so a rejected
            // call leaves Channels as it was. ID -1 replaces the whole list with every channel on
            // the board, which drops earlier settings. Any other ID must lie in 0..ChannelCount-1
            // and must not already be in the list.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            int ret = 0;
            if ((ret = GetVendorRange(rangeLow, rangeHi)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(ret, "Range Error.");
            }
            if (channelID == -1)
            {
                Channels.Clear();
                int chCount = (int)_devHandle.ChannelCount;
                for (int i = 0; i < chCount; i++)
                {
                    AIChannel channel = new AIChannel(i, rangeLow, rangeHi, coupling, impedance);
                    Channels.Add(channel);
                }
            }
            else
            {
                if (channelID < 0 || channelID >= (int)_devHandle.ChannelCount)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                // 防止重复注册
                int idx = Channels.FindIndex(t => t.ChannelID == channelID);
                if (idx >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                AIChannel channel = new AIChannel(channelID, rangeLow, rangeHi, coupling, impedance);
                // New channels go to the end. The list order is the column order of every read
                // buffer and the order passed to the driver by GetChannelArray.
                Channels.Add(channel);
            }
        }
        /// <summary>
        /// 添加多通道至AI采集列表
        /// 默认电压范围-2~2V
        /// 默认耦合方式DC
        /// 默认阻抗50Ω
        /// </summary>
        /// <param name="channelIDs">要添加的通道</param>
        /// <param name="rangeLow">电压下限</param>
        /// <param name="rangeHi">电压上限</param>
        /// <param name="coupling">耦合方式 DC or AC</param>
        /// <param name="impedance">阻抗50Ω or 1MΩ</param>
        public void AddChannel(int[] channelIDs, double rangeLow, double rangeHi, AICoupling coupling = AICoupling.DC, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            // Every ID is checked, including against channels already in the list, before any is
            // added, so the call changes all or nothing. An empty array throws from Max().
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            int ret = 0;
            if ((ret = GetVendorRange(rangeLow, rangeHi)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(ret, "Range Error.");
            }
            if (channelIDs.Max() >= _devHandle.ChannelCount || channelIDs.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            List<AIChannel> tmpChannels = new List<AIChannel>();
            foreach (var ch in channelIDs)
            {
                // 防止重复注册
                int idx = Channels.FindIndex(t => t.ChannelID == ch);
                if (idx >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                AIChannel channel = new AIChannel(ch, rangeLow, rangeHi, coupling, impedance);
                tmpChannels.Add(channel);
            }
            Channels.AddRange(tmpChannels);
        }
        /// <summary>
        /// 从采集列表中移除指定ID的通道
        /// </summary>
        /// <param name="channelID">指定通道ID，-1时移除所有通道</param>
        public void RemoveChannel(int channelID)
        {
            // Unknown IDs are ignored; -1 empties the list.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            if (channelID == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
            }
            else
            {
                int idx = Channels.FindIndex(t => t.ChannelID == channelID);
                if (idx >= 0)
                {
                    Channels.RemoveAt(idx);
                }
            }
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read double data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的 Buffer Pointer</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // Reads raw counts into a temporary unmanaged block of samplesPerChannel × channels
            // shorts (2 bytes each), then scales them into buf as interleaved doubles. buf must
            // therefore hold samplesPerChannel × Channels.Count doubles, since the pointer path
            // checks no bounds. The finally block frees the temporary block even when the read
            // times out or throws.
            _threadException.ReportThreadExceptions();
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "通道数要大于0。");
            }
            int ret = 0;
            IntPtr tmpBuf = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * 2);
            try
            {
                ReadRawData(tmpBuf, samplesPerChannel, timeout);
                var rangeArray = GetRangeArray();
                if ((ret = ScaleRawData(tmpBuf, buf, samplesPerChannel, rangeArray)) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                    throw new JYDriverException(ret, "ScaleRawData Error!");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(tmpBuf);
            }
            GC.Collect();
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read double data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // buf needs at least samplesPerChannel rows and one column per channel; rows are
            // sample frames, and columns follow the Channels order. Raw counts pass through a
            // short[,] of exactly that shape before scaling.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print("buf is null!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "buf cannot be null.");
            }
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR,
                    "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
            }
            int ret = 0;
            short[,] tmpBuf = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref tmpBuf, samplesPerChannel, timeout);
            var rangeArray = GetRangeArray();
            if ((ret = ScaleRawData(tmpBuf, buf, samplesPerChannel, rangeArray)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                throw new JYDriverException(ret, "ScaleRawData Error!");
            }
            GC.Collect();
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read double data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array.This buffer contains all the samples to pull out of the device.</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // Requests as many samples per channel as buf has rows.
            ReadData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read double data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            // Flat variant with interleaved output, frame by frame: element i × channels + j holds
            // channel j of sample i, so with 3 channels, sample 2 of channel 1 lands at index 7.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!");
                throw new JYDriverException(SolbeNorCode.UserBufferError);
            }
            int ret = 0;
            short[,] tmpBuf = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref tmpBuf, samplesPerChannel, timeout);
            var rangeArray = GetRangeArray();
            if ((ret = ScaleRawData(tmpBuf, buf, samplesPerChannel, rangeArray)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                throw new JYDriverException(ret, "ScaleRawData Error!");
            }
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read double data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // Takes whole frames only: a 1000-element buffer with 3 channels reads 333 samples and
            // leaves the last element untouched.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read Raw data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的 Buffer Pointer</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // In Finite mode, a read that needs more than is buffered starts the task itself, so a
            // single call can run and read a whole acquisition. Once a run has ended, asking for
            // more than is buffered throws IncorrectCallOrder instead of waiting.
            _threadException.ReportThreadExceptions();
            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            if (AIMode.Finite == Mode && _aiStarted == false && samplesPerChannel > AvailableSamples)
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

            bool isTimeOut = false;
            int toBeFetched = samplesPerChannel;
            // The wait holds _waitLock, so a second reader queues here until the first has
            // dequeued. The WaitEvent is satisfied when enough frames are buffered or the run has
            // ended, and the acquisition thread re-checks it after each poll.
            lock (_waitLock)
            {
                //Create the waiting event
                WaitEvent waitEvent = new WaitEvent(() => { return (TaskDone || AvailableSamples >= samplesPerChannel); });
                if (waitEvent.EnqueueWait(EventQueue, timeout) == false)
                {
                    isTimeOut = true;
                }
                _threadException.ReportThreadExceptions();
                long available = AvailableSamples;
                // Getting here without a timeout but short of the request means the run ended: the
                // remaining frames are returned and the rest of buf is left untouched. For
                // example, 300 asked with 120 left gives 120 frames.
                if (isTimeOut == false && available < samplesPerChannel)
                {
                    toBeFetched = (int)available;
                }
                else if (isTimeOut == true)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                //Dequeue all data
                _localBuffer.Dequeue(buf, 0, toBeFetched * Channels.Count);
            }
            // Overflow is reported only after the dequeue, so this call's data has already been
            // copied when the exception is thrown.
            if (_isOverflow == true)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read Raw data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout)
        {
            // Same flow as the pointer overload, plus a shape check: buf needs samplesPerChannel
            // rows and at least Channels.Count columns.
            _threadException.ReportThreadExceptions();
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
            if (AIMode.Finite == Mode && _aiStarted == false && samplesPerChannel > AvailableSamples)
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
            if (buf.GetLength(1) < Channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            bool isTimeOut = false;
            int toBeFetched = samplesPerChannel;
            lock (_waitLock)
            {
                //Create the waiting event
                WaitEvent waitEvent = new WaitEvent(() => { return (TaskDone || AvailableSamples >= samplesPerChannel); });
                if (waitEvent.EnqueueWait(EventQueue, timeout) == false)
                {
                    isTimeOut = true;
                }
                _threadException.ReportThreadExceptions();
                long available = AvailableSamples;
                if (isTimeOut == false && available < samplesPerChannel)
                {
                    toBeFetched = (int)available;
                }
                else if (isTimeOut == true)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                //Dequeue all data
                _localBuffer.Dequeue(ref buf, toBeFetched * Channels.Count);

            }
            if (_isOverflow == true)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read Raw data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadRawData(ref short[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // The row count of buf is the per-channel request.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read Raw data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="samplesPerChannel">每个AI要读取的数据量</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout)
        {
            // Reads into a frame-shaped temporary, then copies its bytes. A short[,] is stored row
            // by row, so the copy yields interleaved frames. Buffer.BlockCopy throws if buf holds
            // fewer than samplesPerChannel × channels shorts, and by then the data has already
            // left the local buffer.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            short[,] tmpBuf = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref tmpBuf, samplesPerChannel, timeout);
            System.Buffer.BlockCopy(tmpBuf, 0, buf, 0, samplesPerChannel * Channels.Count * 2);
            tmpBuf = null;
        }
        /// <summary>
        /// Read AI Data from buffer.
        /// Read Raw data
        /// </summary>
        /// <param name="buf">要从采集缓存读取的Buffer array</param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void ReadRawData(ref short[] buf, int timeout = -1)
        {
            // The request is buf.Length divided by the channel count in whole frames, and the copy
            // covers exactly those frames.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            short[,] tmpBuf = new short[buf.Length / Channels.Count, Channels.Count];
            ReadRawData(ref tmpBuf, buf.Length / Channels.Count, timeout);
            System.Buffer.BlockCopy(tmpBuf, 0, buf, 0, tmpBuf.Length * 2);
            tmpBuf = null;
        }
        /// <summary>
        /// 获得录制预览数据(seconds)
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout">读取缓存数据超时处理参数： -1 一直等待;0 尝试读取一次;>0 以ms为单位设置超时</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Record mode only, and only while recording is running. Waits until the write thread
            // has published a preview block, then takes the whole preview buffer under
            // _previewBufferLock and scales at most samplesPerChannel frames of it into buf. If
            // the run ended while waiting and no preview data was left, it returns without
            // touching buf.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            lock (_waitLock)
            {
                int ret = SolbeNorCode.NoError;
                if (Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }
                if (_recordDone == true || _taskDone == true)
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
                    JYLog.Print(JYLogLevel.ERROR,
                        "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }
                //Create the waiting event
                WaitEvent waitEvent = new WaitEvent(() => { return (TaskDone || _localPreviewBuffer.NumOfElement / Channels.Count > 0); });
                if (waitEvent.EnqueueWait(EventQueue, timeout) == false)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Timeout...");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);
                _threadException.ReportThreadExceptions();
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }
                // Frames handed over are the smaller of the request and what the block holds: 1000
                // asked from a 65536-frame block gives 1000, and the rest of that block is
                // discarded by the dequeue below.
                int tobeFetched = (int)(Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count));
                if (_previewBufferLock.WaitOne(-1) == true)
                {
                    // Every preview element is dequeued, so each preview block is returned at most
                    // once. The mutex is released before the slower scaling so the write thread
                    // can refresh the preview meanwhile.
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, (int)_localPreviewBuffer.NumOfElement);
                    _previewBufferLock.ReleaseMutex();
                    var rangeArray = GetRangeArray();
                    if ((ret = ScaleRawData(_previewDataConvertBuffer, buf, tobeFetched, rangeArray)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                        throw new JYDriverException(ret);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", tobeFetched);
                }
            }
        }
        /// <summary>
        /// 获得录制预览数据(seconds)
        /// </summary>
        /// <param name="buf"></param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            // Scales into a temporary [samples, channels] array, then copies min(buf.Length,
            // samples × channels) doubles (8 bytes each) as interleaved frames. Frames beyond what
            // was available arrive as zeros from the fresh array.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            double[,] tmp = new double[samplesPerChannel, Channels.Count];
            GetRecordPreviewData(ref tmp, samplesPerChannel, timeout);
            System.Buffer.BlockCopy(tmp, 0, buf, 0, Math.Min(buf.Length, samplesPerChannel * Channels.Count) * 8);
            GC.Collect();
        }
        /// <summary>
        /// 获得录制预览数据(seconds)
        /// </summary>
        /// <param name="buf"></param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // Whole frames of buf, as in the flat ReadData overload.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// 获得录制预览数据(seconds)
        /// </summary>
        /// <param name="buf"></param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // buf.Length counts every element, so this equals the row count only when buf has
            // exactly Channels.Count columns. A wider array asks for more rows than it has, and
            // the size check in the called overload throws.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// 获得录制状态（record mode only）
        /// </summary>
        /// <param name="recordedLength"></param>
        /// <param name="recordDone"></param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Reports values the write thread updates without locking: recorded seconds and
            // whether its final block is written. Errors from worker threads are rethrown after
            // the values are assigned.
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
        /// <param name="timeout">等待AI采集结束的时间(ms)</param>
        public bool WaitUntilDone(int timeout = -1)
        {
            // Returns true at once if the run has already ended. Otherwise it blocks on the event
            // signalled when TaskDone becomes true. In SDRAM mode that event also fires when the
            // board finishes converting, which comes before all data has reached _localBuffer.
            // Worker errors raised during the wait are rethrown after it.
            _threadException.ReportThreadExceptions();
            if (TaskDone == false)
            {
                bool ret = _waitUntilDoneEvent.Wait(timeout);
                _threadException.ReportThreadExceptions();
                return ret;
            }
            return true;
        }
        /// <summary>
        /// 启动AI采集任务
        /// </summary>
        public void Start()
        {
            // The order of steps matters. The SDRAM decision comes first because AIConfig reads
            // _enableSDRAM. AIConfig sets _enableRetrigger, which the buffer sizing depends on.
            // ConfigContAcq fixes _AIDoubleBuffSize, which the final rounding of the local buffer
            // uses. Nothing runs on the hardware until WD_AI_ContReadMultiChannels succeeds.
            int retVal = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();
            // The flag is set just before the hardware start and cleared by Stop or by a failed
            // start.
            if (_devHandle.AIReserved == true)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
            }
            //Initialize the parameter for acquisition
            _isOverflow = false;
            _lastRdyIdx = 0;
            _aiConvertOk = false;
            _enableSDRAM = false;
            _recordDone = false;
            _enableMultiRecInOneBuffer = false;
            _threadException.ClearThreadExceptions();
            // Default local buffer is 1/25 s of data, e.g. 1 MS/s × 2 channels / 25 = 80000
            // shorts, before the mode-specific sizes below.
            uint retBufferSize = (uint)(_adjustedSampleRate * Channels.Count / 25.0);
            // _enableSDRAM was cleared above, so this depends only on size: 1e7 total samples or
            // more, such as 5e6 per channel on 2 channels.
            if (Mode == AIMode.Finite && SamplesToAcquire * Channels.Count >= (int)1e7 && _enableSDRAM == false)
            {
                JYLog.Print("10MS should use SDRAM.");
                // less than 256M Samples 256 * sample size
                retBufferSize = (uint)(0x400000 * Channels.Count);
                _enableSDRAM = true;
            }
            if ((retVal = AIConfig()) < 0)
            {
                throw new JYDriverException(retVal);
            }
            // 无限重触发
            if (Mode == AIMode.Finite && _enableRetrigger == true)
            {
                if (Trigger.ReTriggerCount == -1)
                {
                    // Infinite retrigger keeps up to 100 records, capped at 2e7 samples per
                    // channel: 1000-sample records on 2 channels give 200000 shorts.
                    retBufferSize = (uint)(Math.Min(2e7, SamplesToAcquire * 100) * Channels.Count);
                }
                else if (Trigger.ReTriggerCount > 0)
                {
                    // Finite retrigger holds every record, with the same cap: 1000 samples × 10
                    // triggers × 2 channels = 20000 shorts.
                    retBufferSize = (uint)(Math.Min(2e7, SamplesToAcquire * Trigger.ReTriggerCount) * Channels.Count);
                }
            }
            else if (Mode == AIMode.Finite && _enableSDRAM == false)
            {
                // A plain finite run holds exactly one acquisition.
                retBufferSize = (uint)(SamplesToAcquire * Channels.Count);
            }
            // A user buffer length replaces the size for Continuous and Record runs. For finite
            // runs it is only checked against the minimum each case needs, and the computed size
            // is kept.
            if (_bufferLenSet == true)
            {
                // Set Buffer Len
                if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                {
                    // The minimum is 0.1 s of data per channel: at 1 MS/s, 100000 samples.
                    if (BufLenInSamples < (int)(SampleRate * 0.1))
                    {
                        JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                    retBufferSize = (uint)((long)BufLenInSamples * Channels.Count);
                }
                if (Mode == AIMode.Finite && _enableRetrigger == true)
                {
                    if (Trigger.ReTriggerCount == -1)
                    {
                        if (_bufLenInSamples < Math.Min(8e6, SamplesToAcquire * 100))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！无限重触发至少需要缓存100次重触发的数据或8M Samples.");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else if (Trigger.ReTriggerCount > 0)
                    {
                        if (_bufLenInSamples < Math.Min(20e6, SamplesToAcquire * Trigger.ReTriggerCount))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限重触发至少需要缓存有限次重触发的数据或最大20M");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                }
                else if (Mode == AIMode.Finite)
                {
                    if (_enableSDRAM == false)
                    {
                        if (_bufLenInSamples < SamplesToAcquire)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else
                    {
                        if (_bufLenInSamples < 2e7 * Channels.Count)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                }
            }
            // Reset before the acquisition thread starts counting.
            _samplesFetchedPerChannel = 0;
            //Config Contact Acquire
            if ((retVal = ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // Rounds the local buffer up to a multiple of two driver buffers' worth of shorts:
                // 80000 with a 200704-short pair becomes 200704.
                retBufferSize = GetNearestOfMBlocksize(retBufferSize, (uint)(2 * _AIDoubleBuffSize * Channels.Count));
                _localBuffer = new CircularBufferEx<short>((int)retBufferSize);
                if (Mode == AIMode.Record)
                {
                    // About 50ms of data per write to disk: a power of two of samples per channel
                    // times the channel count, so a block holds whole frames of all channels;
                    _recordBlockSize = (int)GetNearest2N(Math.Max((uint)(_adjustedSampleRate / 20), 4096 / (uint)Channels.Count)) * Channels.Count;
                    // The preview buffer holds exactly one block.
                    _localPreviewBuffer = new CircularBufferEx<short>(_recordBlockSize);
                    if (Record.WriteToDiskEnabled == true)
                    {
                        CreateRecordFile();
                    }
                    // A new mutex each run, shared by the write thread and GetRecordPreviewData.
                    _previewBufferLock = new Mutex();
                    _previewDataConvertBuffer = new short[_recordBlockSize / Channels.Count, Channels.Count];
                    _thdWriteDataFile = new Thread(ThdWriteDataFile);
                }
                _thdAcquireData = new Thread(ThdAcquireData);

                _devHandle.AIReserved = true;
                // Divider ticks per sample, derived from the rate the SampleRate setter chose,
                // against whichever clock is selected.
                uint sampleTicks = (uint)(_devHandle.BoardClkRate / SampleRate);
                if (TimeBaseSource == TimeBaseSource.CLKIN)
                {
                    sampleTicks = (uint)(ExternalClockRate / SampleRate);
                }
                uint convertTicks = sampleTicks;
                uint dbfBlockSize = _AIDoubleBuffSize;
                // Finite runs without retrigger, and infinite retrigger, pass the driver one
                // record rounded up to the block unit; the other cases pass the full driver buffer
                // size.
                if ((Mode == AIMode.Finite && _enableRetrigger == false) || (_enableRetrigger == true && Trigger.ReTriggerCount < 0))
                {
                    dbfBlockSize = GetNearestOfMBlocksize(
                        (uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                }
                _bufIdx = 0;
                retVal = PCIE69852Import.WD_AI_ContReadMultiChannels(_devHandle.CardID, (ushort)Channels.Count, GetChannelArray(), _bufferId0, dbfBlockSize,
                            sampleTicks, convertTicks, 2);
                // The run flags are set and the workers started only on success; the write thread
                // exists only in Record mode.
                if (retVal == 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "AI Started OK!");
                    TaskDone = false;
                    _aiStarted = true;
                    _thdAcquireData.Start();
                    if (Mode == AIMode.Record)
                    {
                        _thdWriteDataFile.Start();
                    }
                }
                else
                {
                    JYLog.Print(JYLogLevel.ERROR, "WD_AI_ContReadMultiChannels Failed! Error Code={0}", retVal);
                    // Releases the reservation so a later Start is not blocked by this failed one.
                    _devHandle.AIReserved = false;
                    throw new JYDriverException(retVal);
                }
            }
            else
            {
                throw new JYDriverException(retVal);
            }
        }
        /// <summary>
        /// 发送软件触发信号
        /// </summary>
        public void SendSoftwareTrigger()
        {
            // Valid only on a started run whose Trigger.Type is Software. AIConfig already
            // required such runs to have a nonzero ReTriggerCount.
            _threadException.ReportThreadExceptions();
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not been started.");
            }
            if (Trigger.Type != AITriggerType.Software)
            {
                JYLog.Print(JYLogLevel.ERROR, "TriggerType is {0}, EnableRetrigger is {1}, cannot call SoftTrigGen", Trigger.Type, _enableRetrigger);
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            short retVal = 0;
            if ((retVal = PCIE69852Import.WD_SoftTriggerGen(_devHandle.CardID, 1)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "WD_SoftTriggerGen Error! Error Code={0}", retVal);
                throw new JYDriverException(retVal);
            }
        }
        /// <summary>
        /// 终止采集
        /// </summary>
        public void Stop()
        {
            // Repeated calls return early. The check and clear of _aiStarted under lock(this) lets
            // only one caller through, which matters because worker threads invoke Stop
            // asynchronously while the user may call it as well.
            int retVal = SolbeNorCode.NoError;
            lock (this)
            {
                if (_aiStarted == false || _devHandle.CardID == 65535)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Stopped! Return...");
                    return;
                }
                _aiStarted = false;
            }
            _devHandle.AIReserved = false;
            // _taskDone is written directly, so the TaskDone setter's signalling does not run
            // here. The worker loops see the flag and exit, and the acquisition thread's final
            // ActivateWaitEvents wakes pending waits.
            _taskDone = true;
            // The acquisition thread gets 200 ms to exit before it is aborted. The write thread
            // gets 30 s, because after its loop ends it still flushes remaining blocks to disk.
            try
            {
                //强制关闭采集线程·
                if (_thdAcquireData.IsAlive == true && _thdAcquireData.Join(200) == false)
                {
                    _thdAcquireData.Abort();
                    JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit Abnormally...");
                }
                JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit OK...");
                if (Mode == AIMode.Record)
                {
                    if (_thdWriteDataFile.IsAlive == true && _thdWriteDataFile.Join(30000) == false)
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                }
                if (_devHandle != null)
                {
                    uint GetFIFOSize;
                    uint EmptyFIFOSize;
                    // Clears the asynchronous operation, then resets and frees the driver buffers.
                    // Failures here are only logged, so the teardown continues.
                    retVal = PCIE69852Import.WD_AI_AsyncClear(_devHandle.CardID, out GetFIFOSize, out EmptyFIFOSize);
                    if (retVal < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_AsyncClear Failed! Error Code:{0}", retVal);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_AsyncClear OK...");
                    retVal = PCIE69852Import.WD_AI_ContBufferReset(_devHandle.CardID);
                    if (retVal < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_ContBufferReset Failed! Error Code:{0}", retVal);
                    }
                    // The second buffer exists in double-buffer mode and in two-buffer mode.
                    if (_enableAIDbfMode == true || _confgiAI2Buffer == true)
                    {
                        PCIE69852Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer1);
                    }
                    PCIE69852Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer0);
                    JYLog.Print(JYLogLevel.DEBUG, "GCHandle Free OK...");
                }
            }
            catch (Exception e)
            {
                JYLog.Print(JYLogLevel.ERROR, "Stop Exception, Msg={0}", e.Message);
            }
            finally
            {
                // Worker errors are rethrown here. The local buffer is disposed only when empty,
                // so frames still buffered after a finite run remain readable after Stop.
                _threadException.ReportThreadExceptions();
                if (_localBuffer.NumOfElement == 0)
                {
                    _localBuffer.Dispose();
                }
            }
        }
        #endregion End Public functions

        #region Deconstruct
        ~DradeNorAITask()
        {
            // Ends a still-running task when the object is collected.
            Stop();
        }
        #endregion Deconstruct

        #region Private functions
        /// <summary>
        /// 缓冲区数据采集线程
        /// </summary>
        private void ThdAcquireData()
        {
            // Polls the driver about once per millisecond until TaskDone. FetchBuffer returns an
            // element count: a positive value means a block is ready at bufferPtr + startIdx, zero
            // means nothing yet, and a negative value is a driver error that ends the run. After
            // every poll, ActivateWaitEvents lets readers and the write thread re-check their
            // conditions.
            JYLog.Print("AI Task Started...");
            IntPtr bufferPtr = IntPtr.Zero;
            int fetchCount = 0;
            int startIdx = 0;
            bool stopped = false;
            //Define an Action to stop task when a exception occurred.
            Action stopAction = () =>
            {
                try
                {
                    // Stop joins this thread, so it runs through BeginInvoke on another thread
                    // instead of being called here. Its handle goes to _pendingStop for the next
                    // Start, and anything it throws is stored for the user's next call.
                    Stop();
                }
                catch (JYDriverException e)
                {
                    _threadException.AppendThreadException(e);
                }
                catch (Exception e)
                {
                    _threadException.AppendThreadException(
                        new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
                }
            };
            // 按设定的重触发个数循环来刷取数据
            if (_enableRetrigger == true && Trigger.ReTriggerCount > 0)
            {
                // Finite retrigger with a set count: this loop first polls until the driver
                // reports the retrigger sequence stopped, publishing progress in
                // Trigger.TriggeredCount. Errors are recorded, but polling continues. The records
                // are then collected by the main loop below.
                while (TaskDone == false)
                {
                    byte ready;
                    byte stop;
                    uint idx;
                    int retVal = 0;
                    retVal = PCIE69852Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out ready, out stop, out idx);
                    if (retVal < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", retVal);
                        _threadException.AppendThreadException(new JYDriverException(retVal));
                    }
                    Trigger.TriggeredCount = (int)idx;
                    if (stop == 1)
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
            }
            while (TaskDone == false)
            {
                if ((fetchCount = FetchBuffer(out bufferPtr, ref startIdx, ref stopped)) > 0)
                {
                    // Streaming paths (SDRAM, Continuous, Record) enqueue exactly the count
                    // FetchBuffer reported.
                    if (_enableSDRAM == true || Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        try
                        {
                            _samplesFetchedPerChannel += fetchCount / Channels.Count;
                            // The overflow flag is raised when buffered elements plus this block
                            // exceed BufLenInSamples; the block is still enqueued.
                            if (_bufferLenSet == true && _localBuffer.NumOfElement + fetchCount > _bufLenInSamples)
                            {
                                _isOverflow = true;
                            }
                            JYLog.Print(JYLogLevel.DEBUG, "begin...{0}", _localBuffer.NumOfElement);
                            _localBuffer.Enqueue(bufferPtr, startIdx, fetchCount);
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", fetchCount / Channels.Count, _samplesFetchedPerChannel);
                        }
                        catch (Exception e)
                        {
                            _threadException.AppendThreadException(
                                new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
                            TaskDone = true;
                            _pendingStop = stopAction.BeginInvoke(null, null);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Finite retrigger with a set count: the block is every record from
                            // the start offset FetchBuffer gave.
                            if (_enableRetrigger == true && Trigger.ReTriggerCount >= 0)
                            {
                                _samplesFetchedPerChannel += fetchCount / Channels.Count;
                                _localBuffer.Enqueue(bufferPtr, startIdx, fetchCount);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            else if (_enableRetrigger == true && Trigger.ReTriggerCount < 0)
                            {
                                // Infinite retrigger: either a whole driver buffer packing several
                                // records, or a single record of SamplesToAcquire frames taken
                                // from the padded buffer.
                                if (_enableMultiRecInOneBuffer)
                                {
                                    _samplesFetchedPerChannel += _AIDoubleBuffSize;
                                    _localBuffer.Enqueue(bufferPtr, startIdx, (int)_AIDoubleBuffSize * Channels.Count);
                                }
                                else
                                {
                                    _samplesFetchedPerChannel += SamplesToAcquire;
                                    _localBuffer.Enqueue(bufferPtr, startIdx, SamplesToAcquire * Channels.Count);
                                }

                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            else
                            {
                                // Plain finite run: only SamplesToAcquire frames are taken, which
                                // drops the padding that rounded the driver buffer up to the block
                                // unit, e.g. 1000 frames of a 1024-frame buffer.
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                _localBuffer.Enqueue(bufferPtr, startIdx, SamplesToAcquire * Channels.Count);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        catch (Exception e)
                        {
                            _threadException.AppendThreadException(
                                new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
                            TaskDone = true;
                            _pendingStop = stopAction.BeginInvoke(null, null);
                        }
                    }
                    //HS 有限重触发到达重触发的次数以后，停止
                    if (Mode == AIMode.Finite)
                    {
                        // Finite completion: retrigger runs end when FetchBuffer reports stop;
                        // SDRAM and plain runs end once the per-channel count reaches
                        // SamplesToAcquire.
                        if (_enableRetrigger == true)
                        {
                            if (stopped == true)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                        else if (_enableSDRAM == true)
                        {
                            if (_samplesFetchedPerChannel >= SamplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                            else if (_localBuffer.NumOfElement > 8e7 && _aiConvertOk == true)
                            {
                                // Throttle: once conversion is done and more than 8e7 shorts are
                                // buffered, no further DMA chunks are requested until readers
                                // bring the buffer below that level. Waiters are still woken
                                // meanwhile so they can drain it.
                                JYLog.Print("Set Task Done!");
                                JYLog.Print("_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                while (_taskDone == false)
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
                        else
                        {
                            if (_samplesFetchedPerChannel >= SamplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                    }
                }
                // A negative count is a driver error: it is stored for the user's next call, and
                // the run ends.
                if (fetchCount < 0)
                {
                    _threadException.AppendThreadException(new JYDriverException(fetchCount));
                    _pendingStop = stopAction.BeginInvoke(null, null);
                    TaskDone = true;
                }
                //Relax for other tasks
                ActivateWaitEvents();
                Thread.Sleep(1);
            }
            ActivateWaitEvents();
            JYLog.Print("Fetch data Thread Exit!");
        }
        /// <summary>
        /// 数据存盘线程(Record mode)
        /// </summary>
        private void ThdWriteDataFile()
        {
            // Record-mode writer. The block buffer is pinned so its address can go to Dequeue
            // while the same bytes are written to the file and copied to the preview. Each pass
            // waits up to 200 ms for a full block, and a timed-out wait just loops to re-check
            // TaskDone.
            JYLog.Print("ThdWriteDataFile Started...");
            byte[] rawBuf = new byte[_recordBlockSize * 2];
            GCHandle handle = GCHandle.Alloc(rawBuf, GCHandleType.Pinned);
            IntPtr data = handle.AddrOfPinnedObject();
            long length = 0;
            this._recordedLength = 0;
            Action stopAction = () =>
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
                        new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
                }
            };

            Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            while (TaskDone == false)
            {
                try
                {
                    WaitEvent waitEvent = new WaitEvent(() => { return TaskDone || _localBuffer.NumOfElement >= _recordBlockSize; });
                    if (waitEvent.EnqueueWait(EventQueue, 200) == true)
                    {
                        long ava = _localBuffer.NumOfElement;
                        if (TaskDone == false && _localBuffer.NumOfElement >= _recordBlockSize)
                        {
                            JYLog.Print("Start..._recordBlockSize={0}", _recordBlockSize);
                            _localBuffer.Dequeue(data, 0, _recordBlockSize);
                            if (Record.WriteToDiskEnabled == true)
                            {
                                WriteDataToFile(rawBuf, 0, _recordBlockSize * 2);
                            }
                            length += _recordBlockSize;
                            // Adds one block's worth of seconds: 131072 shorts on 2 channels at 1
                            // MS/s add 0.065536 s.
                            _recordedLength = (double)length / (double)Channels.Count / _adjustedSampleRate;
                            // 回放显示预览数据处理;
                            if (sw.ElapsedMilliseconds > 100 && _localBuffer.NumOfElement < _recordBlockSize * 5 && _previewBufferLock.WaitOne(1) == true)
                            {
                                // The preview is refreshed at most every 100 ms and only while
                                // fewer than 5 blocks are waiting, so a backlog takes precedence
                                // over preview copying. The 1 ms mutex try skips the update while
                                // a reader holds the preview.
                                _localPreviewBuffer.Clear();
                                _localPreviewBuffer.Enqueue(data, 0, _recordBlockSize);
                                _previewBufferLock.ReleaseMutex();
                                sw.Restart();
                                JYLog.Print("Write {0} samples to preview queue.", _recordBlockSize / Channels.Count);
                            }
                            JYLog.Print("_recordedLength={0},_localBuffer.NumOfElement={1} ", _recordedLength, _localBuffer.NumOfElement);
                            // A finite record ends on the first block that reaches Record.Length,
                            // so the data can exceed it by up to one block: with 0.065536 s
                            // blocks, a 1 s record ends at 16 blocks, or 1.048576 s.
                            if (Record.Mode == RecordMode.Finite && _recordedLength >= Record.Length)
                            {
                                TaskDone = true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _threadException.AppendThreadException(
                        new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
                    TaskDone = true;
                    _pendingStop = stopAction.BeginInvoke(null, null);
                }
            }
            try
            {
                // After the loop, remaining whole blocks are flushed: until Record.Length for
                // finite records, all of them for infinite ones. A partial block at the end is
                // discarded by the Clear below.
                if (Record.Mode == RecordMode.Finite && _recordedLength < Record.Length
                    && _localBuffer.NumOfElement > _recordBlockSize)
                {
                    while (_recordedLength < Record.Length && _localBuffer.NumOfElement / _recordBlockSize > 0)
                    {
                        int block = _recordBlockSize;
                        _localBuffer.Dequeue(data, 0, block);
                        if (Record.WriteToDiskEnabled == true)
                        {
                            WriteDataToFile(rawBuf, 0, block * 2);
                        }
                        length += block;
                        _recordedLength = (double)length / (double)Channels.Count / _adjustedSampleRate;
                    }
                }
                else if (Record.Mode == RecordMode.Infinite)
                {
                    while (_localBuffer.NumOfElement / _recordBlockSize > 0)
                    {
                        int block = _recordBlockSize;
                        _localBuffer.Dequeue(data, 0, block);
                        if (Record.WriteToDiskEnabled == true)
                        {
                            WriteDataToFile(rawBuf, 0, block * 2);
                        }
                        length += block;
                        _recordedLength = (double)length / (double)Channels.Count / _adjustedSampleRate;
                    }
                    JYLog.Print("Infinite Write OK!");
                }
            }
            catch (Exception e)
            {
                _threadException.AppendThreadException(
                    new JYDriverException(JYDriverExceptionPublic.UnKnown, e.Message));
            }
            finally
            {
                // Runs on every exit path. It marks the record done, clears leftover data, and
                // stops the task asynchronously, since Stop joins this thread. It then closes the
                // file, unpins the buffer and wakes waiters.
                if (Mode == AIMode.Record)
                {
                    _recordDone = true;
                }
                //clear the local buffer
                _localBuffer.Clear();
                _pendingStop = stopAction.BeginInvoke(null, null);
                if (Record.WriteToDiskEnabled == true)
                {
                    CloseRecordFile();
                }
                handle.Free();
                JYLog.Print("WriteDataFile Thread Exit! Write Length={0} seconds.", _recordedLength);
                ActivateWaitEvents();
            }
        }

        /// <summary>
        /// Visits each event queued at entry once. Null or disabled events are dropped; events
        /// whose condition holds, or every event once TaskDone is set, are signalled and removed;
        /// the rest go back to the tail. Fixing n before the loop keeps requeued events from being
        /// visited twice in one pass.
        /// </summary>
        private void ActivateWaitEvents()
        {
            lock (EventQueue)
            {
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    var ev = EventQueue.Dequeue();
                    if (ev == null || !ev.IsEnabled)
                    {
                        continue;
                    }
                    else
                    {
                        if (TaskDone == true || ev.ConditionHandler() == true)
                        {
                            ev.Set();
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
        /// 打开录制文件.
        /// </summary>
        /// <returns>0:OK!</returns>
        int CreateRecordFile()
        {
            // The file opens with Create, so an existing file is truncated first. Unbuffered mode
            // requires every write size to be a multiple of the sector size, which the power-of-two
            // samples per channel of the record block satisfy.
            recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete,
                                                   IntPtr.Zero, FileMode.Create, FileFlagNoBuffering, IntPtr.Zero);
            // The FileStream writes through the unbuffered handle; CloseRecordFile closes both.
            _fs = new FileStream(recordFileHandle, FileAccess.Write);
            return 0;
        }
        /// <summary>
        /// Owned from CreateRecordFile until CloseRecordFile; only the write thread writes through
        /// it.
        /// </summary>
        SafeFileHandle recordFileHandle;
        FileStream _fs;
        /// <summary>
        /// The write thread passes whole record blocks of _recordBlockSize × 2 bytes, e.g. 262144
        /// bytes for a 131072-short block.
        /// </summary>
        int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            _fs.Write(data, index, count);
            return 0;
        }
        /// <summary>
        /// 关闭录制文件.
        /// </summary>
        /// <returns>0:OK!</returns>
        int CloseRecordFile()
        {
            // Errors while closing are ignored and 0 is returned, so a close failure cannot
            // interrupt the rest of the write thread's cleanup.
            try
            {
                _fs.Close();
                recordFileHandle.Close();
            }
            catch 
            {
                
            }
            return 0;
        }
        /// <summary>
        /// Direct Win32 CreateFile, so FILE_FLAG_NO_BUFFERING can be passed. The FileShare values
        /// match the Win32 share flags numerically, and FileMode.Create matches CREATE_ALWAYS.
        /// SetLastError keeps the Win32 error code available after a failure.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern SafeFileHandle CreateFile(
            string fileName,
             [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,
             [MarshalAs(UnmanagedType.U4)] FileShare fileShare,
             IntPtr securityAttributes,
             [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,
             int flags,
             IntPtr template);

        /// <summary>
        /// 获取指定电压范围的枚举值
        /// </summary>
        /// <param name="rangeLow">电压下限</param>
        /// <param name="rangeHigh">电压上限</param>
        /// <returns></returns>
        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            //confirm the range.
            if (rangeLow >= rangeHigh || rangeLow < -10.0 || rangeHigh > 10.0)
            {
                // Returns a negative error for an empty or reversed interval, or one reaching
                // beyond ±10 V; callers treat any negative result as a range error.
                return SolbeNorCode.ErrorParam;
            }
            else if (rangeLow >= -0.2 && rangeHigh <= 0.2)
            {
                // Otherwise the narrowest hardware range covering both limits is chosen: -0.1..0.1
                // gives 0.2 V, -1..1.5 gives 2 V, and -5..5 gives 10 V.
                return (int)ADRange.AD_B_0_2_V;
            }
            else if (rangeLow >= -2 && rangeHigh <= 2)
            {
                return (int)ADRange.AD_B_2_V;
            }
            else if (rangeLow >= -10 || rangeHigh <= 10)
            {
                return (int)ADRange.AD_B_10_V;
            }
            else
            {
                return SolbeNorCode.ErrorParam;
            }
        }
        /// <summary>
        /// 获得2维short数组转换为2维double数组后的数据
        /// </summary>
        /// <param name="rawData">short 2darray从驱动获取的原生数据</param>
        /// <param name="scaledData">double 2darray转换后的电压数据数据</param>
        /// <param name="samples">每个通道的采样点</param>
        /// <param name="scaleRange">每个通道的量程</param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[] scaledData, int samples, ushort[] scaleRange)
        {
            // Converts signed counts to volts as count / 32768 × full scale, writing interleaved
            // output: 16384 on the 2 V range is 1.0 V, and -32768 is -2.0 V. Ranges are matched to
            // columns by index. An unknown range code returns an error after earlier channels have
            // already been written.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }
            int channels = Channels.Count;
            int toBeFetched = Math.Min(rawData.Length / Channels.Count, samples);
            for (int j = 0; j < channels; j++)
            {
                ADRange range = (ADRange)scaleRange[j];
                switch (range)
                {
                    case ADRange.AD_B_10_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i * channels + j] = (double)rawData[i, j] / (1 << 15) * 10.0;
                        }
                        break;
                    case ADRange.AD_B_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i * channels + j] = (double)rawData[i, j] / (1 << 15) * 2.0;
                        }
                        break;
                    case ADRange.AD_B_0_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i * channels + j] = (double)rawData[i, j] / (1 << 15) * 0.2;
                        }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 获得2维short数组转换为2维double数组后的数据
        /// </summary>
        /// <param name="rawData">short 2darray从驱动获取的原生数据</param>
        /// <param name="scaledData">double 2darray转换后的电压数据数据</param>
        /// <param name="samples">每个通道的采样点</param>
        /// <param name="scaleRange">每个通道的量程</param>
        /// <returns></returns>
        private unsafe int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, ushort[] scaleRange)
        {
            // Pointer variant with the same formula and interleaved layout on both sides. It
            // checks no bounds, so both blocks must hold samples × Channels.Count elements.
            if (scaleRange.Length != Channels.Count)
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }
            int channels = Channels.Count;
            int toBeFetched = samples;
            for (int j = 0; j < channels; j++)
            {
                ADRange range = (ADRange)scaleRange[j];
                switch (range)
                {
                    case ADRange.AD_B_10_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            *((double*)scaledData + j + i * Channels.Count) =
                                (double)*((short*)rawData + j + i * Channels.Count) / (1 << 15) * 10.0;
                        }
                        break;
                    case ADRange.AD_B_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            *((double*)scaledData + j + i * Channels.Count) =
                                (double)*((short*)rawData + j + i * Channels.Count) / (1 << 15) * 2.0;
                        }
                        break;
                    case ADRange.AD_B_0_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            *((double*)scaledData + j + i * Channels.Count) =
                                (double)*((short*)rawData + j + i * Channels.Count) / (1 << 15) * 0.2;
                        }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 获得2维short数组转换为2维double数组后的数据
        /// </summary>
        /// <param name="rawData">short 2darray从驱动获取的原生数据</param>
        /// <param name="scaledData">double 2darray转换后的电压数据数据</param>
        /// <param name="samples">每个通道的采样点</param>
        /// <param name="scaleRange">每个通道的量程</param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[,] scaledData, int samples, ushort[] scaleRange)
        {
            // Two-dimensional variant: rows are frames, and at most the raw array's row count is
            // converted.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }
            int channels = rawData.GetLength(1);
            int toBeFetched = Math.Min(rawData.GetLength(0), samples);
            for (int j = 0; j < channels; j++)
            {
                ADRange range = (ADRange)scaleRange[j];
                switch (range)
                {
                    case ADRange.AD_B_10_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i, j] = (double)rawData[i, j] / (1 << 15) * 10.0;
                        }
                        break;
                    case ADRange.AD_B_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i, j] = (double)rawData[i, j] / (1 << 15) * 2.0;
                        }
                        break;
                    case ADRange.AD_B_0_2_V:
                        for (int i = 0; i < toBeFetched; i++)
                        {
                            scaledData[i, j] = (double)rawData[i, j] / (1 << 15) * 0.2;
                        }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 获得当前采集设置的电压范围数组
        /// </summary>
        /// <returns></returns>
        private ushort[] GetRangeArray()
        {
            // Range codes in Channels order. AddChannel already rejected ranges GetVendorRange
            // refuses, so entries for added channels are valid codes.
            var ranges = new ushort[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                ranges[i] = (ushort)GetVendorRange(Channels[i].RangeLow, Channels[i].RangeHigh);
            }
            return ranges;
        }
        /// <summary>
        /// 获得当前采集的通道数组
        /// </summary>
        /// <returns></returns>
        private ushort[] GetChannelArray()
        {
            // Channel IDs in list order, the order handed to the driver's start call.
            var chs = new ushort[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                chs[i] = (ushort)Channels[i].ChannelID;
            }
            return chs;
        }
        /// <summary>
        /// 获得比a大的最小的2的N次幂
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private uint GetNearest2N(uint a)
        {
            // Shifts a left until its highest set bit reaches bit 31. If other bits remain, the
            // result is the next power of two above a; otherwise it is a itself. So 50000 gives
            // 65536, 4096 gives 4096, and 0 returns 1.
            uint temp = 1;
            if (a <= 0)
            {
                return temp;
            }
            // 找到a的二进制中最高为1的位
            for (int i = 0; i < 32; i++)
            {
                a = (a << 1);
                //判断符号位是否为1
                if ((a & 0x80000000) == 0x80000000)
                {
                    // Bits below the top one mean a is not a power of two, so the next power up is
                    // taken.
                    if ((a & (0x7fffffff)) > 0)
                    {
                        temp = temp << (32 - i - 1);
                        break;
                    }
                    else
                    {
                        temp = temp << (32 - i - 2);
                        break;
                    }
                }
            }
            return temp;
        }

        /*------------------------Perform Acq--------------------------------*/
        private int FetchBuffer(out IntPtr bufferPtr, ref int startIdx, ref bool stopped)
        {
            // Returns the number of shorts ready at bufferPtr + startIdx, 0 when nothing is ready,
            // or a negative driver code on error; stopped is set when the driver reports the
            // acquisition ended. The branch follows the buffer scheme ConfigContAcq chose: two
            // driver buffers, a single retrigger buffer, SDRAM transfers, or a single finite
            // buffer.
            bufferPtr = IntPtr.Zero;
            startIdx = 0;
            if (_aiStarted == false)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return 0;
            }
            short retVal = 0;
            byte ready = 0, half = 0, stop = 0;
            uint idx;
            stopped = false;
            //使用AI双缓冲， 分别刷取0、1号缓冲的数据。
            //AI双缓冲模式分别有 块准备+ 重触发两种模式。
            if (_enableAIDbfMode == true || _confgiAI2Buffer == true)
            {
                //HS 如果是双缓冲模式，并且是有限+重触发模式
                if (_enableRetrigger == true)
                {
                    // Two-buffer retrigger: idx names the buffer that just filled, 0 or 1, and the
                    // whole buffer is returned.
                    if ((retVal = PCIE69852Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out ready, out stop, out idx)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady Error, Code = {0}", retVal.ToString());
                        _threadException.AppendThreadException(new JYDriverException((int)retVal));
                        return retVal;
                    }
                    if (ready == 1)
                    {
                        if (idx == 0)
                        {
                            bufferPtr = _readbuffer0;
                        }
                        else
                        {
                            bufferPtr = _readbuffer1;
                        }
                        JYLog.Print("取出双缓冲{0}中的数据", idx);
                        return (int)_AIDoubleBuffSize * Channels.Count;
                    }
                    else
                    {
                        return 0;
                    }
                }

                // Double-buffer mode: a half-ready report means the next half in turn is full. An
                // exception from the call is logged and treated as not ready.
                try
                {
                    if ((retVal = PCIE69852Import.WD_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out half, out stop)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncDblBufferHalfReady failed! Error code={0}", retVal);
                        _threadException.AppendThreadException(new JYDriverException((int)retVal));
                        return retVal;
                    }
                }
                catch (Exception e)
                {
                    JYLog.Print(e.Message);
                }
                if (half == 1)
                {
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
                    JYLog.Print("取出双缓冲{0}中的数据", _bufIdx);
                    return (int)_AIDoubleBuffSize * Channels.Count;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (_enableRetrigger == true)
                {
                    if ((retVal = PCIE69852Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out ready, out stop, out idx)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", retVal);
                        _threadException.AppendThreadException(new JYDriverException(retVal));
                        return retVal;
                    }
                    stopped = stop == 1;
                    uint nNewACQData = 0;
                    if (retVal == SolbeNorCode.NoError)
                    {
                        if (ready == 1)
                        {
                            // Records ready since the last call: a last index of 2 and a ready
                            // index of 5 give 3 records, starting at frame offset 2 ×
                            // SamplesToAcquire.
                            nNewACQData = idx - _lastRdyIdx;
                            JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", nNewACQData, idx);
                            if (nNewACQData > 0)
                            {
                                startIdx = (int)_lastRdyIdx * SamplesToAcquire * Channels.Count;
                                bufferPtr = _readbuffer0;
                                _lastRdyIdx = idx;
                            }
                        }
                        // On stop, the records after _lastRdyIdx up to ReTriggerCount are added to
                        // any just reported ready, and the asynchronous operation is cleared to end
                        // triggering.
                        if (stop == 1)
                        {
                            uint remaining = Trigger.ReTriggerCount > _lastRdyIdx ? (uint)(Trigger.ReTriggerCount - _lastRdyIdx) : 0;
                            if (nNewACQData == 0 && remaining > 0)
                            {
                                startIdx = (int)_lastRdyIdx * SamplesToAcquire * Channels.Count;
                                bufferPtr = _readbuffer0;
                            }
                            nNewACQData += remaining;
                            JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", nNewACQData, idx);
                            //循环读取次数已经到达次数以后，需要中断触发
                            uint funcReadyCount;
                            uint emptyCount;
                            retVal = PCIE69852Import.WD_AI_AsyncClear(_devHandle.CardID, out funcReadyCount, out emptyCount);
                            if (retVal != SolbeNorCode.NoError)
                            {
                                JYLog.Print("WD_AI_AsyncClear Failed. ErrorCode={0}", retVal);
                                _threadException.AppendThreadException(new JYDriverException((int)retVal));
                                return retVal;
                            }
                        }
                        if ((ready == 1 || stop == 1) && nNewACQData > 0)
                        {
                            // Each record is SamplesToAcquire frames: 3 records of 1000 samples on
                            // 2 channels return 6000 shorts.
                            return (int)nNewACQData * SamplesToAcquire * Channels.Count;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}", retVal);
                        return retVal;
                    }
                }
                if (_enableSDRAM == true)
                {
                    // SDRAM: nothing is read until the board reports conversion done, which also
                    // signals WaitUntilDone. After that, each call moves at most one driver buffer
                    // by DMA into _readbuffer0 and returns the transferred count.
                    if (_aiConvertOk == false)
                    {
                        if ((retVal = PCIE69852Import.WD_AI_ConvertCheck(_devHandle.CardID, out stop)) < 0)
                        {
                            JYLog.Print("WD_AI_ConvertCheck failed! Error code={0}", retVal);
                            _threadException.AppendThreadException(new JYDriverException((int)retVal));
                            return retVal;
                        }
                        //convert finish
                        if (stop == 1)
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
                    if (_aiConvertOk == true)
                    {
                        uint transferCount = 0;
                        uint remainCount = 0;
                        if ((retVal = PCIE69852Import.WD_AI_DMA_TransferBySize(_devHandle.CardID, 10.0f, _bufferId0, (uint)(_AIDoubleBuffSize * Channels.Count),
                            out transferCount, out remainCount, out stop)) < 0)
                        {
                            JYLog.Print("WD_AI_DMA_TransferBySize failed! Error code={0}", retVal);
                            _threadException.AppendThreadException(new JYDriverException((int)retVal));
                            return retVal;
                        }
                        JYLog.Print("WD_AI_DMA_TransferBySize,transferCount={0}, remainCount={1}", transferCount, remainCount);
                        bufferPtr = _readbuffer0;
                        stopped = stop == 1;
                        return (int)transferCount;
                    }
                }
                // Plain finite run: the single buffer is handed over once the driver reports stop,
                // and ThdAcquireData takes only SamplesToAcquire frames of it.
                if ((retVal = PCIE69852Import.WD_AI_AsyncCheck(_devHandle.CardID, out stop, out idx)) < 0)
                {
                    JYLog.Print("D2K_AI_AsyncCheck failed! Error code={0}", retVal);
                    _threadException.AppendThreadException(new JYDriverException((int)retVal));
                    return retVal;
                }
                if (stop == 1)
                {
                    stopped = true;
                    bufferPtr = _readbuffer0;
                    return (int)_AIDoubleBuffSize * Channels.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Pushes channel, clock and trigger settings to the driver and derives _enableRetrigger.
        /// It returns a negative code on the first failure, except for pre-trigger combined with
        /// retrigger, which throws. Start calls it after the SDRAM decision and before
        /// ConfigContAcq.
        /// </summary>
        private int AIConfig()
        {
            short retVal = 0;
            _enableRetrigger = false;
            // The adjusted rate is checked here, so a request that divided to infinity, or any
            // rate outside the board limits, fails Start.
            if (_adjustedSampleRate > _devHandle.MaxSampleRate || _adjustedSampleRate < _devHandle.MinSampleRate)
            {
                JYLog.Print("采样率设置错误！要求为3051.8~200M，实际为:{0}", _adjustedSampleRate);
                return SolbeNorCode.ErrorParam;
            }
            if (Mode == AIMode.Continuous)
            {
                // Continuous streaming is limited to 10 MS/s.
                if (_adjustedSampleRate > 1e7)
                {
                    JYLog.Print("连续采集的采样率不能超过10MS/s！");
                    return SolbeNorCode.ErrorParam;
                }
            }
            // Each channel gets range, impedance and coupling in list order; a failure returns
            // with earlier channels already configured.
            foreach (var channel in Channels)
            {
                //设置电压范围
                if (0 > (retVal = PCIE69852Import.WD_AI_CH_Config(_devHandle.CardID, (short)channel.ChannelID, (ushort)GetVendorRange(channel.RangeLow, channel.RangeHigh))))
                {
                    JYLog.Print("D2K_AI_CH_Config Error, Ret Code={0}", retVal);
                    return retVal;
                }
                //阻抗
                if (0 > (retVal = PCIE69852Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short)channel.ChannelID, (ushort)ADChParam.AI_IMPEDANCE, (ushort)channel.Impedance)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam AI_IMPEDANCE Error, Ret Code={0}", retVal);
                    return retVal;

                }
                //耦合方式
                if (0 > (retVal = PCIE69852Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short)channel.ChannelID, (ushort)ADChParam.AI_COUPLING, (ushort)channel.Coupling)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam AI_COUPLING Error, Ret Code={0}", retVal);
                    return retVal;
                }
            }
            ushort baseClkSrc;
            switch (TimeBaseSource)
            {
                case TimeBaseSource.Internal:
                    baseClkSrc = (ushort)BaseClkSrc.INNER_BASECLK;
                    break;
                case TimeBaseSource.CLKIN:
                    baseClkSrc = (ushort)BaseClkSrc.CLKIN;
                    break;
                case TimeBaseSource.SSI:
                    baseClkSrc = (ushort)BaseClkSrc.SSI_BASECLK;
                    break;
                case TimeBaseSource.PLL_Ref_Ext:
                    baseClkSrc = (ushort)BaseClkSrc.PLL_REF_EXT;
                    break;
                default:
                    JYLog.Print("TimeBase Source Param Error. param = {0}", TimeBaseSource);
                    return SolbeNorCode.ErrorParam;
            }
            if ((retVal = PCIE69852Import.WD_AI_Config(_devHandle.CardID, baseClkSrc, true, 0, false, true)) < 0)
            {
                JYLog.Print("WD_AI_Config Failed...ErrCode={0}", retVal);
                return retVal;
            }
            uint config = 0;
            ushort useScanClock = 1;
            ushort trigMode = 0;
            uint trigConunt = 1;
            uint preTrigPoint1 = 0;
            uint beforepoint = 0;
            uint delaytime = 0;
            // Software triggering needs retrigger, pre-trigger cannot be combined with retrigger,
            // and SDRAM runs cannot retrigger.
            if (Trigger.Type == AITriggerType.Software && Trigger.ReTriggerCount == 0)
            {
                JYLog.Print("Software trigger must enable retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if (Trigger.ReTriggerCount != 0 && Trigger.PreTriggerSamples > 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PreTrigger Mode not support retrigger.");
            }
            if (Trigger.ReTriggerCount != 0 && _enableSDRAM == true)
            {
                JYLog.Print("Big Boock Acq not support retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if (Trigger.Type != AITriggerType.Immediate)
            {
                // Start trigger: no delay means post-trigger. A positive Delay, in microseconds,
                // becomes board clock ticks, so 10 µs at 100 MHz is 1000 ticks. In Finite mode a
                // nonzero ReTriggerCount turns retrigger on, and the infinite count -1 reaches the
                // driver as 0.
                if(Trigger.Mode == AITriggerMode.Start)
                {
                    if(0 == Trigger.Delay)
                    {
                        trigMode = (ushort)TrigModeType.POST_TRIG;//后触发

                        if (Mode == AIMode.Finite && Trigger.ReTriggerCount != 0)
                        {
                            trigConunt = (uint)(Trigger.ReTriggerCount <= 0 ? 0 : Trigger.ReTriggerCount);/*设置无限重触发*/
                            _enableRetrigger = true;
                        }
                    }
                    else if(0 < Trigger.Delay)
                    {
                        trigMode = (ushort)TrigModeType.DALAY_TRIG;//延时触发
                        beforepoint = 0;//采集触发后的数据点
                        delaytime = (uint)(_devHandle.BoardClkRate * Trigger.Delay / 1e6);//触发延时周期时间

                        if (Mode == AIMode.Finite && Trigger.ReTriggerCount != 0)
                        {
                            trigConunt = (uint)(Trigger.ReTriggerCount == -1 ? 0 : Trigger.ReTriggerCount);/*设置无限重触发*/
                            _enableRetrigger = true;
                        }
                    }
                    else
                    {
                        return SolbeNorCode.ErrorParam;
                    }
                }
                else if (Trigger.Mode == AITriggerMode.Reference)
                {
                    // Reference trigger: pre-trigger frames are kept before the trigger and the
                    // rest after it. The post-trigger count is padded by the gap between
                    // SamplesToAcquire and its block-rounded size, so 1000 samples rounded to 1024
                    // with 200 pre-trigger frames give 824 after the trigger. Equal pre-trigger
                    // and total counts use middle-trigger mode with only the padding after.
                    if (Mode == AIMode.Continuous)
                    {
                        JYLog.Print("Countinuous Mode Not Support PreTrigger. PreTriggerSamples={0}", Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                    if (0 < Trigger.Delay)
                    {
                        JYLog.Print("PreTrigger Not Compatible with Trigger Delay Param. Delay={0}", Trigger.Delay);
                        return SolbeNorCode.ErrorParam;
                    }
                    //stream buffer will use
                    uint absorbSamplesDontKnowWhy = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count))) - (uint)SamplesToAcquire;
                    if (Trigger.PreTriggerSamples < SamplesToAcquire)
                    {
                        trigMode = (ushort)TrigModeType.PREBEFORE_TRIG;
                        preTrigPoint1 = Trigger.PreTriggerSamples;
                        beforepoint = (uint)(SamplesToAcquire - Trigger.PreTriggerSamples) + absorbSamplesDontKnowWhy;
                    }
                    else if (Trigger.PreTriggerSamples == SamplesToAcquire)
                    {
                        trigMode = (ushort)TrigModeType.MIDDLE_TRIG;
                        preTrigPoint1 = Trigger.PreTriggerSamples;
                        beforepoint = absorbSamplesDontKnowWhy;
                    }
                    else
                    {
                        JYLog.Print("参数错误，预触发的点数必须小于等于SamplesToAcquire，当前配置的值为{0}",Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                }
            }
            double value = 1.65;
            ushort trigger_source = 0;
            ushort trigger_action = 0;
            ushort trigger_option = 0;
            switch (Trigger.Type)
            {
                // Immediate and Software share the software trigger source; Software also sets the
                // soft-trigger output flag in config.
                case AITriggerType.Immediate:
                case AITriggerType.Software:
                    trigger_source = (ushort)ADTrigger.AI_TRIGGER_SOFT;
                    if (Trigger.Type == AITriggerType.Software)
                    {
                        config |= (uint)(ADvancedFuncType.SOFT_TRIG_OUTPUT);
                    }
                    break;
                case AITriggerType.Digital:
                    switch (Trigger.Digital.Source)
                    {
                        case AIDigitalTriggerSource.TRGIN:
                            trigger_source = (ushort)ADTrigger.AI_TRIGGER_EXTTRIG;
                            break;
                        case AIDigitalTriggerSource.SSI:
                            trigger_source = (ushort)ADTrigger.AI_TRIGGER_SSI;
                            break;
                        default:
                            JYLog.Print("Digital Trigger Source Error!");
                            return SolbeNorCode.ErrorParam;
                    }
                    if (Trigger.Digital.Edge == AIDigitalTriggerEdge.Rising)
                    {
                        trigger_action = (ushort)ACQ_TRIGGER_ACTION.AI_ACQ_TRIGGER_DO_SAMPLE_RISING_AcqSrcP001;
                    }
                    else
                    {
                        trigger_action = (ushort)ACQ_TRIGGER_ACTION.AI_ACQ_TRIGGER_DO_SAMPLE_FALLING_AcqSrcN001;
                    }
                    break;
                case AITriggerType.Analog:
                    trigger_source = (ushort)ADTrigger.AI_TRIGGER_ADC;
                    switch (Trigger.Analog.Source)
                    {
                        case AIAnalogTriggerSource.CH0:
                            trigger_option = 0;
                            break;
                        case AIAnalogTriggerSource.CH1:
                            trigger_option = 1;
                            break;
                        default:
                            JYLog.Print("Analog Trigger Source Error!");
                            return SolbeNorCode.ErrorParam;
                    }
                    if (Trigger.Analog.Condition == AIAnalogTriggerCondition.RisingEdge)
                    {
                        trigger_action = (ushort)ACQ_TRIGGER_ACTION.AI_ACQ_TRIGGER_DO_SAMPLE_RISING_AcqSrcP001;
                    }
                    else
                    {
                        trigger_action = (ushort)ACQ_TRIGGER_ACTION.AI_ACQ_TRIGGER_DO_SAMPLE_FALLING_AcqSrcN001;
                    }
                    // The analog level replaces the 1.65 default, which other trigger types still
                    // pass along.
                    value = Trigger.Analog.Level;
                    break;
            }
            if (0 > (retVal = PCIE69852Import.WD_AI_Trig_Config(_devHandle.CardID, trigMode, trigger_source, trigger_action,
                                    trigger_option, value, beforepoint, preTrigPoint1, delaytime, trigConunt)))
            {
                JYLog.Print("WD_AI_Trig_Config Error, Ret Code={0}", retVal);
                return retVal;
            }
            // SDRAM runs are capped at 2.56e8 samples per channel and set bit 0 of the mode
            // config.
            if (Mode == AIMode.Finite && _enableSDRAM == true)
            {
                if (SamplesToAcquire > 2.56e8)
                {
                    JYLog.Print("SampleToAcquire must be lest than 256M when Use SDRAM!");
                    return SolbeNorCode.ErrorParam;
                }
                config |= (uint)(0x00000001);
            }
            if (0 > (retVal = PCIE69852Import.WD_AI_Set_Mode(_devHandle.CardID, (ushort)config, useScanClock)))
            {
                JYLog.Print("WD_AI_Set_Mode Error, Ret Code={0}", retVal);
                return retVal;
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Sizes the driver buffers in _AIDoubleBuffSize (samples per channel), chooses the buffer
        /// scheme and registers the buffers with the driver. Sizes are rounded up to a multiple of
        /// AIDBFBlockSize / gcd(AIDBFBlockSize, channels), so size × channels is a whole number of
        /// driver blocks: with a block of 512 the unit is 512 samples on 3 channels and 256 on 2.
        /// </summary>
        private int ConfigContAcq()
        {
            _enableAIDbfMode = false;
            _confgiAI2Buffer = false;
            if (Mode == AIMode.Finite)
            {
                if (Trigger.ReTriggerCount == 0)
                {
                    if (_enableSDRAM == true)
                    {
                        // SDRAM runs of 0x1000000 samples or more move 0x200000 samples per
                        // channel per DMA chunk; smaller ones move the whole run in one chunk.
                        if (SamplesToAcquire >= 0x1000000)
                            _AIDoubleBuffSize = GetNearestOfMBlocksize(0x200000,
                                _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                        else
                            _AIDoubleBuffSize = GetNearestOfMBlocksize(
                                (uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                    }
                    else
                    {
                        _AIDoubleBuffSize = GetNearestOfMBlocksize(
                            (uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                    }

                }
                else if (Trigger.Type != AITriggerType.Immediate)
                {
                    _AIDoubleBuffSize = GetNearestOfMBlocksize(
                        (uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                    // Infinite retrigger uses two buffers and may pack several records into each
                    // to hold about 0.2 s. If one record lasts at least the trigger period, the
                    // count is 0.2 s divided by the record time, at least 1. Otherwise it is 0.2 ×
                    // trigger rate when that exceeds 1; at 100 Hz that gives 20 records per
                    // buffer.
                    if (Trigger.ReTriggerCount == -1)
                    {
                        _confgiAI2Buffer = true;
                        _AIDoubleBuffSize = GetNearestOfMBlocksize(
                            (uint)SamplesToAcquire, _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                        uint dbflength = _AIDoubleBuffSize;
                        uint expectedlength = 0;
                        if (Trigger.ReTriggerFrequency != 0)
                        {
                            if (dbflength / _adjustedSampleRate >= 1.0 / Trigger.ReTriggerFrequency)
                            {
                                expectedlength = Math.Max(1u, (uint)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate)));
                                _AIDoubleBuffSize *= (uint)(expectedlength);
                                _enableMultiRecInOneBuffer = true;

                            }
                            else
                            {
                                expectedlength = (uint)(_doubleBufferLengthInSecond / (1.0 / Trigger.ReTriggerFrequency));
                                if (expectedlength > 1)
                                {
                                    _AIDoubleBuffSize *= (uint)(expectedlength);
                                    _enableMultiRecInOneBuffer = true;
                                }
                            }
                        }
                        else if (dbflength / _adjustedSampleRate < 0.01)
                        {
                            // Without a trigger rate, records shorter than 10 ms are packed to
                            // fill 0.2 s: 1000 samples at 1 MS/s give 200 records.
                            expectedlength = ((uint)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate)));
                            _enableMultiRecInOneBuffer = true;
                            _AIDoubleBuffSize *= (uint)(expectedlength);
                        }
                    }
                    else
                    {
                        _confgiAI2Buffer = false;
                        // Finite retrigger with a count keeps every record in one buffer: 1024
                        // frames × 10 triggers = 10240.
                        _AIDoubleBuffSize *= (uint)Trigger.ReTriggerCount;
                    }
                }
                else
                {
                    // This branch only logs.
                    JYLog.Print("Immediate模式设置了重触发次数...");
                }
            }
            else
            {
                // Continuous and Record: 0.2 s of data per channel, at least 1, rounded to the
                // block unit. At 1 MS/s that is 200000 before rounding, and the driver's
                // double-buffer mode alternates the two buffers.
                uint bufsize = (uint)(_adjustedSampleRate * _doubleBufferLengthInSecond);
                bufsize = bufsize == 0 ? 1 : bufsize;
                // Default to 200ms
                _AIDoubleBuffSize = GetNearestOfMBlocksize(bufsize,
                    _devHandle.AIDBFBlockSize / (uint)(JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count)));
                _enableAIDbfMode = true;
            }

            // size counts shorts for all channels, and each allocation takes size × 2 bytes.
            uint size = (uint)(_AIDoubleBuffSize * Channels.Count);
            if (_enableAIDbfMode == true || _confgiAI2Buffer == true)
            {
                _readbuffer0 = PCIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, size * 2);
                _readbuffer1 = PCIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, size * 2);
                // Double-buffer mode is on only for Continuous and Record; infinite retrigger uses
                // the two buffers without it.
                PCIE69852Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode);
                short ret = PCIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, size, out _bufferId0);
                if (ret < 0)
                {
                    JYLog.Print("1:D2K_AI_ContBufferSetup Failed, error code{0}", ret);
                    return SolbeNorCode.ErrorParam;
                }
                ret = PCIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer1, size, out _bufferId1);
                if (ret < 0)
                {
                    JYLog.Print("2:D2K_AI_ContBufferSetup Failed, error code{0}", ret);
                    return SolbeNorCode.ErrorParam;
                }
            }
            else
            {
                PCIE69852Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                _readbuffer0 = PCIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, size * 2);
                if (_readbuffer0 == IntPtr.Zero)
                {
                    JYLog.Print("WD_Buffer_Alloc Failed!bufferSize = {0}", size);
                    return SolbeNorCode.BufferOverflow;
                }
                short ret = PCIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, size, out _bufferId0);
                if (ret < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "D2K_AI_ContBufferSetup Failed, error code{0}", ret);
                    return ret;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Smallest multiple of blockSize that is not below requestSize, found by counting up one
        /// at a time: 1000 with a block of 256 gives 1024. A zero block returns the request
        /// unchanged.
        /// </summary>
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            if (blockSize <= 0)
            {
                return requestSize;
            }
            uint retSize = requestSize;
            while (retSize % blockSize != 0)
            {
                retSize++;
            }
            return retSize;
        }

        #endregion
    }
}
