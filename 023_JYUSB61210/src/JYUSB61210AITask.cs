/*
 * Runs analog-input acquisition on a USB data-acquisition card through the native UD_AI_* calls,
 * in Single, Finite, Continuous and Record modes. Callers add channels and set rate, mode and
 * trigger; Start then configures the card (AIConfig, then ConfigContAcq), allocates an aligned
 * native transfer buffer and starts an acquisition thread that polls FetchBuffer and pushes
 * interleaved raw samples into _localBuffer. Read methods queue a WaitEvent on EventQueue, block
 * until enough samples exist or the task is done, dequeue, and optionally scale counts to volts by
 * each channel's range code. In Record mode a second thread drains _localBuffer in blocks to an
 * unbuffered file and refreshes a preview buffer. Stop joins the threads, clears the card's
 * asynchronous operation and frees the native buffer; worker-thread exceptions are stored in
 * _threadException and surfaced by ReportThreadExceptions calls in the public methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using VALDERIX;
using Microsoft.Win32.SafeHandles;

namespace JYUSB61210
{
    /// <summary>
    /// USB61210模拟量输入任务
    /// </summary>
    public sealed class JYUSB61210AITask
    {
        /// <summary>
        /// Per-board device object from GetInstance. It supplies CardID, MaxChannelCount and the
        /// block sizes. Its AIReserved flag is set by Start and cleared by Stop, and Start refuses
        /// to run while the flag is set.
        /// </summary>
        private readonly JYUSB61902Device _devHandle;
        /// <summary>
        /// True between a successful Start and Stop. AddChannel and RemoveChannel throw while it is
        /// set. The read methods use it to decide whether Finite mode should start on its own. Stop
        /// clears it under lock(this), so only one Stop call proceeds past that check.
        /// </summary>
        private bool _aiStarted;
        /// <summary>
        /// 双缓冲长度,单位秒
        /// </summary>
        private const double _doubleBufferLength = 0.05;

        /// <summary>
        /// 主缓冲
        /// </summary>
        private CircularBufferEx<short> _localBuffer;

        /// <summary>
        /// 预览缓冲
        /// </summary>
        private CircularBufferEx<short> _localPreviewBuffer;

        /// <summary>
        /// Set by AIConfig when a reference trigger with pre-trigger samples is configured.
        /// </summary>
        private bool _enablePretrigger;
        /// <summary>
        /// Guards _localPreviewBuffer between the record thread, which refills it, and
        /// GetRecordPreviewData, which empties it. Start creates a new one for each Record run.
        /// </summary>
        private Mutex _previewBufferLock;
        /// <summary>
        /// Holds whole rows of preview data, shaped [_recordBlockSize / Channels.Count,
        /// Channels.Count], so one full preview block fits and can be passed straight to the
        /// two-dimensional ScaleRawData.
        /// </summary>
        private short[,] _previewDataConvertBuffer;

        /// <summary>
        /// 定义当Mode为Record的时候写文件线程一次读取的Block大小，
        /// 单位为Sample， 每次读Block大小的数据，如果不够本次读取的Block大小，
        /// 则读取剩下的剩余数据。读Block那么多的数据或剩余数据的时候会触发Localbuffer的刷新
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// 采集线程
        /// </summary>
        private Thread _thdAcquireData;

        /// <summary>
        /// 写文件线程
        /// </summary>
        private Thread _thdWriteDataFile;

        /// <summary>
        /// The Stop a run's own thread started when the run ended; the next Start waits for it.
        /// </summary>
        private IAsyncResult _pendingStop;

        /// <summary>
        /// 用于报告线程异常。
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;
        /// <summary>
        /// Backing field of TaskDone. The worker threads write it through the property, which also
        /// signals _waitUntilDoneEvent. Stop writes the field directly, and both worker loops exit
        /// once they see it.
        /// </summary>
        private bool _taskDone;

        /// <summary>
        /// One preallocated array per possible channel count: entry n-1 has length n.
        /// GetChannelArray can therefore hand the native call an array of exactly Channels.Count
        /// IDs without allocating. With 4 channels, _channelsArray[3] (length 4) is used.
        /// </summary>
        private readonly ushort[][] _channelsArray;

        /// <summary>
        /// Same layout as _channelsArray. ReadSinglePoint has the card write one raw reading per
        /// channel into entry Channels.Count - 1.
        /// </summary>
        private ushort[][] _channelValuesArray;

        /// <summary>
        /// Its condition is _taskDone. The TaskDone setter calls Set on it, and WaitUntilDone waits
        /// on it.
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;


        /// <summary>
        /// Chosen in ConfigContAcq. When true, the card runs in double-buffer mode and FetchBuffer
        /// copies half of the native buffer per transfer. When false, the whole buffer is copied
        /// once the card reports it has stopped, or ready ranges are copied in retrigger mode.
        /// </summary>
        private bool _enableAIDbfMode;


        /// <summary>
        /// Per-channel sample count of the native transfer buffer. It is rounded up to a multiple
        /// of the device block size, and in finite retrigger mode it is multiplied by the segment
        /// count. The buffer holds this value times Channels.Count 16-bit samples.
        /// </summary>
        private uint _AIDoubleBuffSize;

        /// <summary>
        /// A 16-byte-aligned address inside _AIReadbuffer. The native start and transfer calls and
        /// every Marshal.Copy use this pointer, while FreeHGlobal in Stop uses the raw one.
        /// </summary>
        private IntPtr _AIReadbuffer_alignment;

        /// <summary>
        /// Raw HGlobal block allocated by ConfigContAcq, 16 bytes larger than needed so an aligned
        /// start fits inside it. Stop frees it after the threads have been joined and zeroes it.
        /// </summary>
        private IntPtr _AIReadbuffer;

        /// <summary>
        /// Per-channel samples enqueued in the current run. Start resets it. A Finite run without
        /// retrigger ends once it reaches SamplesToAcquire.
        /// </summary>
        private int _samplesFetchedPerChannel;

        /// <summary>
        /// Set by EnQueueElems when a block is dropped for lack of room. Only Start clears it, so
        /// after an overflow every raw read throws BufferOverflow, after it has already dequeued
        /// data into the caller's buffer.
        /// </summary>
        private bool _isOverflow;
        /// <summary>
        /// Used by FetchBuffer in retrigger mode without double buffering: the ready-buffer index
        /// already copied out. Each fetch copies from here up to the card's new index. Start resets
        /// it.
        /// </summary>
        private uint _readyCount;
        /// <summary>
        /// Set by AIConfig from Trigger.ReTriggerCount. It loosens the buffer-size checks in the
        /// ReadData and ReadRawData overloads, splits the native block size in Start, and makes the
        /// acquisition thread cut transfers into per-trigger segments.
        /// </summary>
        private bool _enableRetrigger;
        /// <summary>
        /// Seconds of data written to the record file in this run. The record thread accumulates
        /// it, a Finite record ends on it, and GetRecordStatus reports it.
        /// </summary>
        private double _recordedLength;
        /// <summary>
        /// Set only after the record thread's final flush in Record mode. GetRecordPreviewData
        /// refuses to run once it is set, and Start clears it.
        /// </summary>
        private bool _recordDone;

        /// <summary>
        /// 用户是否手动配置了采集端的处理缓冲区
        /// </summary>
        private bool _bufferLenSetByUser;
        /// <summary>
        /// FileStream over _recordFileHandle. Both are opened in CreateRecordFile at Start and
        /// closed by CloseRecordFile as the record thread exits.
        /// </summary>
        private FileStream _fs;
        private SafeFileHandle _recordFileHandle;
        /// <summary>
        /// Reference clock of 2 MHz. The SampleRate setter snaps requests to this value divided by
        /// an integer.
        /// </summary>
        private const double _maxSampleRate = 1e6 * 2;
        private const int READTIMEOUT = -1;
        /// <summary>
        /// Windows CreateFile flag for unbuffered I/O. With it, writes must be whole sectors, which
        /// is why the final record flush pads to 512 bytes and then trims the file.
        /// </summary>
        private const int FILE_FLAG_NO_BUFFERING = 0x20000000;
        /// <summary>
        /// Rate actually in use after snapping in the SampleRate setter. The native start call,
        /// record-length math and block sizing all read this value.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Per-channel capacity of _localBuffer. EnQueueElems compares the element count against it
        /// times Channels.Count.
        /// </summary>
        private int _bufLenInSamples;
        #region DllImport
        /// <summary>
        /// Used only by CreateRecordFile, to open the record file with FILE_FLAG_NO_BUFFERING and
        /// wrap the handle in a FileStream.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern SafeFileHandle CreateFile(string fileName, [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess, [MarshalAs(UnmanagedType.U4)] FileShare fileShare,
            IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, int flags, IntPtr template);

        #endregion

        /// <summary>
        /// Serializes the raw reads and preview reads, so that at most one caller waits and
        /// dequeues at a time. The worker threads do not take it.
        /// </summary>
        private object _waitLock = new object();
        /// <summary>
        /// 存盘记录信息
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();

        /// <summary>
        /// 模拟量输入任务构造函数 
        /// </summary>
        /// <param name="boardNum">板卡序列号</param>
        /// <exception cref="JYDriverException"></exception>
        public JYUSB61210AITask(int boardNum)
        {
            
            // A null result means the board could not be opened, and construction fails with
            // InitializeFailed.
            _devHandle = JYUSB61902Device.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
            // Defaults: 1024 samples per channel, Finite mode, internal clock on the rising edge,
            // immediate start trigger. SampleRate 1000 snaps to 2e6 / 2000 = 1000 Hz and sets a
            // 20000-sample buffer length.
            Channels = new List<AIChannel>();
            SamplesToAcquire = 1024;
            SampleRate = 1000;
            Mode = AIMode.Finite;
            ClockSource = AIClockSource.Internal;
            ClockEdge = AIClockEdge.Rising;
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerGate.None, AITriggerMode.Start, 0, 0, 0);
            // An empty buffer, so AvailableSamples works before the first Start. Start replaces it
            // with one sized from the buffer length and channel count.
            _localBuffer = new CircularBufferEx<short>();
            // Preallocates channel-ID arrays for every possible channel count; see _channelsArray.
            _channelsArray = new ushort[(int)_devHandle.MaxChannelCount][];
            for (int i = 0; i < _devHandle.MaxChannelCount; i++)
            {
                _channelsArray[i] = new ushort[i + 1];
            }
            // Range-code arrays use the same count-indexed layout, filled by GetRangeArray.
            _rangesArray = new ushort[(int)_devHandle.MaxChannelCount][];
            for (int i = 0; i < _devHandle.MaxChannelCount; i++)
            {
                _rangesArray[i] = new ushort[i + 1];
            }

            // Raw single-point readings use the same count-indexed layout.
            _channelValuesArray = new ushort[(int)_devHandle.MaxChannelCount][];
            for (int i = 0; i < _devHandle.MaxChannelCount; i++)
            {
                _channelValuesArray[i] = new ushort[i + 1];
            }
            // The wait completes once _taskDone is true, which WaitUntilDone relies on.
            _waitUntilDoneEvent = new WaitEvent(() => _taskDone);
            // Pending waits from readers and the record thread. ActivateWaitEvents checks each one
            // after every acquired block, and EnqueueWait and ActivateWaitEvents both lock the
            // queue.
            EventQueue = new Queue<WaitEvent>(8);
            _bufferLenSetByUser = false;
            _threadException = new JYDriverThreadExceptionManager();

        }

        #region AI Status
        /// <summary>
        /// 任务是否完成
        /// </summary>
        private bool TaskDone
        {
            get
            {
                return _taskDone;
            }
            // Setting true wakes WaitUntilDone. Setting false, which Start does before launching
            // threads, also marks the task started, except in Single mode.
            set
            {
                _taskDone = value;
                if (_taskDone) _waitUntilDoneEvent.Set();
                else
                {
                    if (Mode != AIMode.Single)
                        _aiStarted = true;
                }
            }
        }

        private ushort[][] _rangesArray { get; set; }

        private Queue<WaitEvent> EventQueue { get; }
        #endregion

        #region AI Config
        /// <summary>
        /// 模拟量输入通道列表
        /// </summary>
        public List<AIChannel> Channels { get; }
        /// <summary>
        /// 模拟量输入方式
        /// </summary>
        public AIMode Mode { get; set; }
        /// <summary>
        /// 模拟量输入采样率(单位：Hz)
        /// </summary>
        public double SampleRate
        {
            get { return _adjustedSampleRate; }
            set
            {
                // Snaps the request to 2 MHz divided by a rounded integer. For 3000 Hz, 2e6 / 3000
                // = 666.67, which rounds to 667, giving about 2998.5 Hz. Any request above about
                // 1.33 MHz rounds the divider to 1, giving 2 MHz.
                _adjustedSampleRate = _maxSampleRate / Math.Round(_maxSampleRate / value);
                // Resets the buffer length to 20 seconds of samples at the snapped rate (59970 for
                // 2998.5 Hz). This also overwrites a value set through BufLenInSamples, while
                // _bufferLenSetByUser stays true.
                _bufLenInSamples = (int)(_adjustedSampleRate * 20);
            }
        }

        /// <summary>
        /// 有限点模式下每个通道需要采集的点数
        /// </summary>
        public int SamplesToAcquire { get; set; }
        /// <summary>
        /// 缓冲长度（单位点）,默认值为20s采样率大小
        /// </summary>
        public int BufLenInSamples
        {
            get { return _bufLenInSamples; }
            set
            {
                // Marks the length as user-chosen. Start then keeps it instead of recomputing 20
                // seconds, but throws if it is below half a second of samples.
                Interlocked.Exchange(ref _bufLenInSamples, value);
                _bufferLenSetByUser = true;
            }
        }

        /// <summary>
        /// 可以读取的PerChannel样点数
        /// </summary>
        public int AvailableSamples { get { return _localBuffer.NumOfElement / Channels.Count; } }
        /// <summary>
        /// 时钟源
        /// </summary>
        public AIClockSource ClockSource { get; set; }
        /// <summary>
        /// 同步采样触发方向
        /// </summary>
        public AIClockEdge ClockEdge { get; set; }
        /// <summary>
        /// 触发配置
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="channelId"> 通道号（基板8路差分输入地址与本子卡地址一致）</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh">量程上限</param>
        /// <exception cref="JYDriverException"></exception>
        public void AddChannel(int channelId, double rangeLow, double rangeHigh)
        {
            // Channels are appended in call order. Start rejects a list whose IDs ever decrease,
            // so channels have to be added in ascending ID order.
            if (_aiStarted)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);//如果AI已经启动的情况下添加通道,提示调用顺序错误

            // GetVendorRange returns a negative code when low is not below high or either bound
            // lies outside ±10.
            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }


            // -1 replaces the whole list with every channel of the board, all sharing this range.
            if (channelId == -1)
            {
                Channels.Clear();
                int maxChnCount = (int)(_devHandle.MaxChannelCount);
                for (int i = 0; i < maxChnCount; i++)
                {
                    var ch = new AIChannel(i, rangeLow, rangeHigh);
                    Channels.Add(ch);
                }
            }
            else if (channelId < 0 || channelId >= _devHandle.MaxChannelCount)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);//检查为什么通道号不在合法的范围内  不在检查量程范围内
            else
            {
                AIChannel ch = new AIChannel(channelId, rangeLow, rangeHigh);
                Channels.Add(ch);
            }
        }
        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="chnsId">通道号数组（基板8路差分输入地址与本子卡地址一致）</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh"> 量程上限</param>
        /// <exception cref="JYDriverException"></exception>
        public void AddChannel(int[] chnsId, double rangeLow, double rangeHigh)
        {
            // Each ID is checked inside the loop, so an invalid ID part way through throws after
            // the earlier IDs have already been added.
            if (_aiStarted)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);//如果AI已经启动的情况下添加通道,提示调用顺序错误

            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            for (int i = 0; i < chnsId.Length; i++)
            {
                if (chnsId[i] < 0 || chnsId[i] >= _devHandle.MaxChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam); //检查为什么通道号不在合法的范围内  不在检查量程范围内
                }
                var chn = new AIChannel(chnsId[i], rangeLow, rangeHigh);
                Channels.Add(chn);

            }
        }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="chnsId">通道号数组（基板8路差分输入地址与本子卡地址一致）</param>
        /// <param name="rangeLow">量程低（增益）数组</param>
        /// <param name="rangeHigh">量程高（增益）数组</param>
        /// <exception cref="JYDriverException"></exception>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh)
        {
            // rangeLow and rangeHigh are indexed in step with chnsId, so both must be at least as
            // long as it.
            if (_aiStarted)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);//如果AI已经启动的情况下添加通道,提示调用顺序错误

            // IDs are bounds-checked before anything is added. An empty array makes LINQ Max throw
            // InvalidOperationException.
            if (chnsId.Max() >= _devHandle.MaxChannelCount || chnsId.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            for (int i = 0; i < chnsId.Length; i++)
            {
                var chn = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i]);
                Channels.Add(chn);
            }
        }
        /// <summary>
        /// 移除指定通道
        /// </summary>
        /// <param name="chnId">通道号</param>
        public void RemoveChannel(int chnId)
        {
            // -1 clears every channel. Any other ID removes only the first matching entry and
            // throws ErrorParam if none is found.
            if (_aiStarted)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);//如果AI已经启动的情况下添加通道,提示调用顺序错误

            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }
            int idx = Channels.FindIndex(t => t.ChannelID == chnId);
            if (idx >= 0)
                Channels.RemoveAt(idx);
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
        }

        #endregion

        #region Read Data

        #region DoubleReadData
        /// <summary>
        /// 读一个通道的数据
        /// </summary>
        /// <param name="buf">数据缓冲区</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">读取数据超时时间（单位毫秒）-1代表不限制</param>
        /// <exception cref="JYDriverException"> </exception>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {

            // Reads raw counts into a temporary [samplesPerChannel, Channels.Count] short array
            // through ReadRawData, then scales them into buf as volts by each channel's range
            // code.
            _threadException.ReportThreadExceptions();
            int result;
            // Only the total element count is checked, so any shape with at least
            // samplesPerChannel × Channels.Count cells passes.
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            var readBuffer = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref readBuffer, samplesPerChannel, timeout);
            if ((result = ScaleRawData(readBuffer, buf, samplesPerChannel, GetRangeArray())) < 0)
                throw new JYDriverException(result);
            readBuffer = null;
            GC.Collect();
        }


        /// <summary>
        /// 读所有可用的模拟量输入数据
        /// </summary>
        /// <param name="buf">读出的数据放在这个二维数组中</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadData(ref double[,] buf, int timeout = READTIMEOUT)
        {
            _threadException.ReportThreadExceptions();
            // The row count of buf is the per-channel sample count. Finite mode accepts at most
            // SamplesToAcquire rows unless retriggering, while Continuous accepts any size.
            if ((Mode == AIMode.Continuous) || (Mode == AIMode.Finite && buf.GetLength(0) <= SamplesToAcquire) || (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadData(ref buf, buf.GetLength(0), timeout);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
        }
        /// <summary>
        /// 读一个通道的数据
        /// </summary>
        /// <param name="buf">数据缓冲区（采集数据按通道排列）</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">读取数据超时时间（单位毫秒）-1代表不限制</param>
        /// <exception cref="JYDriverException"> </exception>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            // Same flow as the two-dimensional overload. buf receives interleaved values: sample j
            // of channel c lands at j × Channels.Count + c.
            _threadException.ReportThreadExceptions();
            int result;
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            var readBuffer = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref readBuffer, samplesPerChannel, timeout);
            if ((result = ScaleRawData(readBuffer, buf, samplesPerChannel, GetRangeArray())) < 0)
                throw new JYDriverException(result);
            readBuffer = null;
            GC.Collect();
        }

        /// <summary>
        /// 读所有可用的模拟量输入数据
        /// </summary>
        /// <param name="buf">读出的数据放在这个一维数组中</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadData(ref double[] buf, int timeout = READTIMEOUT)
        {
            _threadException.ReportThreadExceptions();
            // Samples per channel come from integer division. With 4 channels, a 1002-element
            // buffer reads 250 samples and leaves the last 2 elements untouched.
            if ((Mode == AIMode.Continuous) || (Mode == AIMode.Finite && buf.Length <= SamplesToAcquire * Channels.Count) || (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadData(ref buf, buf.Length / Channels.Count, timeout);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

        }
        #endregion

        #region IntPtrReadData
        /// <summary>
        /// 读所有可用的模拟量输入数据
        /// </summary>
        /// <param name="buf">读出的数据放在这个指针所指向的空间中,需要调用时确保，指针指向空间大小足够</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int result;
            _threadException.ReportThreadExceptions();
            // Temporary raw block at 2 bytes per sample: 1000 samples × 4 channels gives 8000
            // bytes. buf must hold 8 bytes per scaled value, 32000 bytes here. The finally block
            // frees the temporary block even when the read or scaling throws.
            IntPtr readBuffer = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * 2);
            try
            {
                ReadRawData(readBuffer, samplesPerChannel, timeout);
                if ((result = ScaleRawData(readBuffer, buf, samplesPerChannel, GetRangeArray())) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", result);
                    throw new JYDriverException(result, "ScaleRawData Error!");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(readBuffer);
            }

            GC.Collect();
        }
        #endregion

        #region ShortReadData
        /// <summary>
        /// 读模拟量原始数据（采集数据按点排列，采集得到多少点就会填充多少点）
        /// </summary>
        /// <param name="buf">存放数据的缓冲区</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Continuous && Mode != AIMode.Finite)
            {
                JYLog.Print(JYLogLevel.ERROR, "Mode不是Finite或Continuous，不允许调用ReadData或ReadRawData");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            // Finite mode starts itself on the first read when not running and not enough data is
            // buffered. Continuous mode requires an explicit Start.
            if (Mode == AIMode.Finite && !_aiStarted && AvailableSamples < samplesPerChannel)
            {
                Start();
            }
            else if (Mode == AIMode.Continuous && !_aiStarted)
            {
                JYLog.Print(JYLogLevel.ERROR, "连续模式不允许未调用Start而读取数据");
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }

            if (Mode == AIMode.Single) throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            // After the task has finished, asking for more samples than remain throws instead of
            // waiting.
            if (_taskDone && samplesPerChannel > AvailableSamples)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);

            if (samplesPerChannel <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            bool timedOut = false;
            var retSamples = samplesPerChannel;
            // Only one reader at a time registers a wait and dequeues, so two callers cannot split
            // a block between them.
            lock (_waitLock)
            {
                // The event is queued on EventQueue and released by ActivateWaitEvents from the
                // worker threads once its condition holds or the task is done. A false return from
                // EnqueueWait is treated as a timeout.
                WaitEvent evt = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                _threadException.ReportThreadExceptions();
                if (!evt.EnqueueWait(EventQueue, timeout))
                    timedOut = true;

                // If the task finished during the wait with fewer samples than requested, only the
                // remainder is returned. For example, a request of 1000 with 600 left dequeues 600
                // × Channels.Count elements.
                var available = AvailableSamples;
                if (!timedOut && available < samplesPerChannel)
                    retSamples = AvailableSamples;
                else if (timedOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);

                }

                // Dequeue counts interleaved elements, not per-channel samples.
                _localBuffer.Dequeue(buf, 0, retSamples * Channels.Count);

            }

            // Overflow is reported after the dequeue, so the caller's buffer already holds data
            // when this throws.
            if (_isOverflow)
            {
                JYLog.Print(JYLogLevel.ERROR, "缓冲区溢出，请提高读取速度");
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// 读模拟量原始数据（采集数据按通道排列 ，采集几个点就会填充几个点）
        /// </summary>
        /// <param name="buf">存放数据的缓冲区</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            if (Mode != AIMode.Continuous && Mode != AIMode.Finite)
            {
                JYLog.Print(JYLogLevel.ERROR, "Mode不是Finite或Continuous，不允许调用ReadData或ReadRawData");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            // The columns must equal the channel count exactly, while the rows may exceed
            // samplesPerChannel.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) != Channels.Count)
            {
                JYLog.Print("User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            // Same start rules as the IntPtr overload.
            if (Mode == AIMode.Finite && !_aiStarted && AvailableSamples < samplesPerChannel)
            {
                Start();
            }
            else if (Mode == AIMode.Continuous && !_aiStarted)
            {
                JYLog.Print(JYLogLevel.ERROR, "连续模式不允许未调用Start而读取数据");
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            if (Mode == AIMode.Single) throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            if (_taskDone && samplesPerChannel > AvailableSamples)
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);


            if (samplesPerChannel <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            if (buf.GetLength(1) < Channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            bool timedOut = false;
            var retSamples = samplesPerChannel;
            lock (_waitLock)
            {
                WaitEvent evt = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                _threadException.ReportThreadExceptions();
                if (!evt.EnqueueWait(EventQueue, timeout))
                    timedOut = true;

                var available = AvailableSamples;
                if (!timedOut && available < samplesPerChannel)
                    retSamples = AvailableSamples;
                else if (timedOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);

                }

                // The row-major [samples, channels] layout of buf matches the interleaved order in
                // _localBuffer.
                _localBuffer.Dequeue(ref buf, retSamples * Channels.Count);

            }

            if (_isOverflow)
            {
                JYLog.Print(JYLogLevel.ERROR, "缓冲区溢出，请提高读取速度");
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow);
            }
        }

        /// <summary>
        /// 读模拟量原始数据（采集数据按通道排列 ，采集几个点就会填充几个点）
        /// </summary>
        /// <param name="buf">存放数据的缓冲区</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadRawData(ref short[,] buf, int timeout = READTIMEOUT)
        {
            _threadException.ReportThreadExceptions();

            // The row count of buf is used as the per-channel sample count, with the same mode
            // rules as the scaled two-dimensional ReadData.
            if ((Mode == AIMode.Continuous) || (Mode == AIMode.Finite && buf.GetLength(0) <= SamplesToAcquire) || (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadRawData(ref buf, buf.GetLength(0), timeout);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
        }


        /// <summary>
        /// 读模拟量原始数据（采集数据按通道排列 ，采集几个点就会填充几个点）
        /// </summary>
        /// <param name="buf">存放数据的缓冲区</param>
        /// <param name="samplesPerChannel">每个通道读取的数据点数</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Reads into a row-major temporary so the shape checks of the two-dimensional overload
            // apply.
            var tmp = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref tmp, samplesPerChannel, timeout);
            // Copies bytes at 2 per short, keeping the interleaved order: 250 samples × 4 channels
            // gives 2000 bytes. Buffer.BlockCopy throws if buf is shorter.
            Buffer.BlockCopy(tmp, 0, buf, 0, samplesPerChannel * Channels.Count * 2);
            tmp = null;
            GC.Collect();
        }
        /// <summary>
        /// 读模拟量原始数据（采集数据按通道排列 ，采集几个点就会填充几个点）
        /// </summary>
        /// <param name="buf">存放数据的缓冲区</param>
        /// <param name="timeout">函数超时值，单位ms，设为-1永不超时，超时后将返回错误码</param>
        public void ReadRawData(ref short[] buf, int timeout = READTIMEOUT)
        {
            _threadException.ReportThreadExceptions();

            // Per-channel samples come from integer division of the array length by the channel
            // count.
            if ((Mode == AIMode.Continuous) || (Mode == AIMode.Finite && buf.Length <= SamplesToAcquire * Channels.Count) || (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

        }
        #endregion

        #region RecordPreviewData
        /// <summary>
        /// 在存盘模式下获取存盘预览数据
        /// </summary>
        /// <param name="buf">预览数据</param>
        /// <param name="samplesPerChannel">希望获取的点数</param>
        /// <param name="timeout">读取数据超时时间</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {

            _threadException.ReportThreadExceptions();
            // The preview buffer must have exactly one column per channel.
            if ((buf.GetLength(0) < samplesPerChannel) || (buf.GetLength(1) != Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:参数buf的大小不合理");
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

                // Preview is only available while a record is running; it throws after the final
                // flush or once the task is done.
                if (_recordDone || _taskDone)
                {
                    JYLog.Print("Record is Done...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

                if (samplesPerChannel <= 0)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                if ((buf.GetLength(0) < samplesPerChannel) || (buf.GetLength(1) < Channels.Count))
                {
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }

                // Waits until the record thread has posted at least one full row of preview data,
                // or the task ends.
                WaitEvent evt = new WaitEvent(() => TaskDone || _localPreviewBuffer.NumOfElement / Channels.Count > 0);
                if (!evt.EnqueueWait(EventQueue, timeout))
                {
                    JYLog.Print(JYLogLevel.ERROR, "Timeout...");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }


                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);
                // Woken by task completion with nothing posted, the call returns without writing
                // to buf.
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }
                // The record thread posts at most one block at a time, so one call yields at most
                // one block of rows. A block of 768 with 3 channels gives up to 256 rows.
                int samplesToGet = Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count);
                if (_previewBufferLock.WaitOne(-1))
                {
                    // Empties the whole preview buffer under the mutex, so rows beyond
                    // samplesToGet are discarded rather than kept for the next call.
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, _localPreviewBuffer.NumOfElement);
                    _previewBufferLock.ReleaseMutex();
                    var range = GetRangeArray();
                    // Scaling runs after the mutex is released, so the record thread can post the
                    // next block meanwhile.
                    if ((ret = ScaleRawData(_previewDataConvertBuffer, buf, samplesToGet, range)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                        throw new JYDriverException(ret);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", samplesToGet);
                }


            }
        }
        /// <summary>
        /// 在存盘模式下获取存盘预览数据
        /// </summary>
        /// <param name="buf">预览数据（_buffer[点数,通道数]）</param>
        /// <param name="timeout">读取数据超时时间</param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = READTIMEOUT)
        {
            // For a two-dimensional array, Length is rows × columns, and the column count must
            // equal the channel count, so this is the row count. A 100 × 4 array gives 400 / 4 =
            // 100.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 在存盘模式下获取存盘预览数据
        /// </summary>
        /// <param name="buf">预览数据（buffer[点数*通道数]）</param>
        /// <param name="timeout">读取数据超时时间</param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = READTIMEOUT)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// 在存盘模式下获取存盘预览数据
        /// </summary>
        /// <param name="buf">预览数据（buffer[点数*通道数]）</param>
        /// <param name="samplesPerChannel">读取预览数据点数限制</param>
        /// <param name="timeout">读取数据超时时间</param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {

            // buf is first copied into the temporary at 8 bytes per double and copied back
            // afterwards, so elements not scaled in this call keep their previous values.
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:参数buf长度不足");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            var tmp = new double[samplesPerChannel, Channels.Count];
            Buffer.BlockCopy(buf, 0, tmp, 0, tmp.Length * 8);
            GetRecordPreviewData(ref tmp, samplesPerChannel, timeout);
            Buffer.BlockCopy(tmp, 0, buf, 0, tmp.Length * 8);

        }
        #endregion

        #region SingleMode
        /// <summary>
        /// 读取单点数据（单点模式）
        /// </summary>
        /// <param name="buffer"></param>
        /// <exception cref="JYDriverException"></exception>
        public void ReadSinglePoint(ref double[] buffer)
        {
            lock (this)
            {
                // One output value per channel, in the order of Channels.
                if (buffer.Length != Channels.Count)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ReadSinglePoint:读取数据数组元素个数与同道数不匹配");
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
                }
                if (Mode == AIMode.Single)
                {
                    // Start in Single mode only configures the channels and reserves the board; no
                    // thread or native buffer is created.
                    if (!_aiStarted)
                        Start();
                    short ret;
                    // Reads one raw value per channel into the preallocated array for the current
                    // channel count, using the count-indexed ID and range arrays.
                    if ((ret = USB61210Import.UD_AI_ReadMultiChannels(_devHandle.CardID, (ushort)Channels.Count, GetChannelArray(), GetRangeArray(),
                        _channelValuesArray[Channels.Count - 1])) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "UD_AI_ReadMultiChannels Error:{0}", ret);
                        Stop();
                        throw new JYDriverException(ret);
                    }
                    else
                    {
                        // Converts each raw value to volts with that channel's range code. On any
                        // native failure the reservation is released through Stop before throwing.
                        for (int chnIdx = 0; chnIdx < Channels.Count; chnIdx++)
                        {
                            if ((ret = USB61210Import.UD_AI_VoltScale((ushort)_devHandle.CardID, GetRangeArray()[chnIdx],
                                _channelValuesArray[Channels.Count - 1][chnIdx], out buffer[chnIdx])) < 0)
                            {
                                JYLog.Print(JYLogLevel.ERROR, "Voltage Scale Error: {0}", ret);
                                Stop();
                                throw new JYDriverException(ret);
                            }
                        }
                    }
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

                // Each single-point read ends with Stop, so the next call runs Start and AIConfig
                // again. lock(this) is the same monitor Stop takes, which Monitor allows to be
                // re-entered.
                Stop();
            }
        }
        /// <summary>
        /// 短时间内读取单点值
        /// </summary>
        /// <param name="readValue"></param>
        public void ReadSinglePoint(ref double readValue)
        {
            lock (this)
            {
                // This overload requires exactly one channel and delegates to the array overload,
                // re-entering lock(this).
                if (Mode == AIMode.Single && Channels.Count == 1)
                {
                    double[] buffer = new double[1];
                    ReadSinglePoint(ref buffer);
                    readValue = buffer[0];
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

            }
        }
        #endregion



        /// <summary>
        /// 获取当前缓冲区中累计的存盘数据
        /// </summary>
        /// <param name="recordedLength"></param>
        /// <param name="recordDone"></param>
        /// <exception cref="JYDriverException"></exception>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            // Values are copied without locking while the record thread may be updating them, and
            // pending thread exceptions are reported afterwards.
            recordedLength = _recordedLength;
            recordDone = _recordDone;
            _threadException.ReportThreadExceptions();

        }

        /// <summary>
        /// 等待AI任务完成（连续采样AI任务不适用 Record任务下的word一直读取数据与此相似）
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // Returns at once if the task is already done. Otherwise it waits on the event that
            // the TaskDone setter signals, then reports worker exceptions raised meanwhile.
            if (_taskDone)
                return true;

            bool ret = _waitUntilDoneEvent.Wait(timeout);
            _threadException.ReportThreadExceptions();
            return ret;
        }

        /// <summary>
        /// 开始采集模拟量数据
        /// </summary>
        public void Start()
        {
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();
            // Another running task on the same board holds this flag until its Stop.
            if (_devHandle.AIReserved)
            {
                JYLog.Print(JYLogLevel.ERROR, "AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
               
            }
            _isOverflow = false;
            // Valid channel counts are 1 to MaxChannelCount; the count-indexed arrays depend on
            // this.
            if (Channels.Count < 1 || Channels.Count > _devHandle.MaxChannelCount)
            {
                JYLog.Print(JYLogLevel.ERROR, "错误:未添加通道或添加的通道数超过了最大通道数");
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            if (Channels.Count > 1)
            {
                // Only a decrease fails, so repeated equal IDs pass. For example, 0,2,2,5 is
                // accepted and 0,3,1 is not.
                for (int j = 1; j < Channels.Count; j++)
                {
                    if (Channels[j].ChannelID < Channels[j - 1].ChannelID)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "添加通道不是升序添加的");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                }
            }
            // Per-run counters and thread exceptions are reset before configuring, so nothing from
            // a previous run leaks into this one.
            _samplesFetchedPerChannel = 0;
            _recordedLength = 0;
            _readyCount = 0;
            _recordDone = false;
            _threadException.ClearThreadExceptions();

            int result;
            // AIConfig also sets _enableRetrigger, which ConfigContAcq, the block size below and
            // the threads depend on.
            if ((result = AIConfig()) < 0)
                throw new JYDriverException(result);

            // Single mode needs no transfer buffer or thread; ReadSinglePoint performs each read
            // directly.
            if (Mode == AIMode.Single)
            {
                _aiStarted = true;
                _devHandle.AIReserved = true;
                return;
            }

            // The minimum is half a second of samples. At 1000 Hz, a user value below 500 is
            // rejected.
            if (_bufLenInSamples < (int)(SampleRate * 0.5) && _bufferLenSetByUser)
            {
                JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // Without a user value, Start sets the buffer length to 20 seconds of samples. A user
            // value is checked against the half-second minimum above and is kept.
            if (!_bufferLenSetByUser)
                _bufLenInSamples = (int)(SampleRate * 20);


            // ConfigContAcq chooses the native buffer size and double-buffer mode and allocates
            // the aligned native buffer.
            if ((result = ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // Capacity is counted in interleaved elements: 20000 samples × 4 channels gives
                // 80000 shorts.
                _localBuffer = new CircularBufferEx<short>(_bufLenInSamples * Channels.Count);
                if (Mode == AIMode.Record)
                {
                    // A record block is about 1/20 s of interleaved samples, rounded up to a power
                    // of two, then multiplied by the channel count if it is not whole rows.
                    // Example: 1000 Hz and 3 channels gives 50*3=150, which rounds up to 256 and
                    // then becomes 768.
                    _recordBlockSize = (int)GetNearest2N((uint)(this._adjustedSampleRate / 20) * (uint)Channels.Count);
                    if (_recordBlockSize % Channels.Count != 0) _recordBlockSize *= Channels.Count;
                    // Preview holds exactly one record block, which the record thread replaces
                    // each time.
                    _localPreviewBuffer = new CircularBufferEx<short>(_recordBlockSize);
                    // Creates or truncates Record.FilePath before the threads start.
                    CreateRecordFile();
                    _previewBufferLock = new Mutex();
                    _thdWriteDataFile = new Thread(ThdWriteDataFile);
                    // The preview conversion buffer holds whole rows. With a block of 768 and
                    // 3 channels it holds 256 rows.
                    _previewDataConvertBuffer = new short[_recordBlockSize / Channels.Count, Channels.Count];
                }
                // The thread is created here and started only after the native start succeeds.
                _thdAcquireData = new Thread(ThdAcquireData);

                // The board is reserved before the native start and released again if it fails.
                _devHandle.AIReserved = true;
                // With N finite retriggers, the native block covers one segment. For example,
                // _AIDoubleBuffSize 4096 for ReTriggerCount 3 and 2 channels gives 8192 / 4 =
                // 2048, which is 1024 samples × 2 channels.
                var blockSize = (uint)(_AIDoubleBuffSize * Channels.Count);
                if (_enableRetrigger && Trigger.ReTriggerCount > 0)
                {
                    blockSize = blockSize / ((uint)Trigger.ReTriggerCount + 1);
                }
                // The card writes into the aligned address; the acquisition thread copies from it
                // later through FetchBuffer.
                result = USB61210Import.UD_AI_ContReadMultiChannels((ushort)_devHandle.CardID, (ushort)Channels.Count, GetChannelArray(),
                     GetRangeArray(), _AIReadbuffer_alignment, blockSize, SampleRate, (ushort)2);
                if (result == 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "AI Started OK!");
                    // TaskDone is cleared before the threads start, since both of their loops exit
                    // as soon as it is true.
                    TaskDone = false;
                    _aiStarted = true;
                    _thdAcquireData.Start();
                    if (Mode == AIMode.Record) _thdWriteDataFile.Start();
                }
                else
                {
                    JYLog.Print(JYLogLevel.ERROR, "WD_AI_ContReadMultiChannels Failed! Error Code={0}", result);
                    _devHandle.AIReserved = false;
                    throw new JYDriverException(result);
                }

            }
            else
                throw new JYDriverException(result);
        }
        /// <summary>
        /// 停止采集模拟量数据
        /// </summary>
        public void Stop()
        {
            // Checking and clearing _aiStarted under lock(this) lets exactly one of several
            // concurrent Stop calls (user, finalizer, or a worker's asynchronous stop) do the
            // teardown.
            lock(this)
            {
                // A CardID of ushort.MaxValue is treated as having no card to stop.
                if (!_aiStarted || _devHandle.CardID == ushort.MaxValue)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Stopped! Return...");
                    return;
                }
                _aiStarted = false;
            }

            if (_devHandle!=null)
                _devHandle.AIReserved = false;
            else
            {
                return;
            } 
            // Written directly so that both worker loops see the task as finished and exit.
            _taskDone = true;
            // Single mode has no threads or native buffer to tear down.
            if (Mode == AIMode.Single) return;
            // The acquisition thread gets 200 ms to leave its loop before being aborted.
            if (_thdAcquireData.IsAlive)
            {
                if (!_thdAcquireData.Join(200))
                {
                    _thdAcquireData.Abort();
                    JYLog.Print("Acquire Thread Exit Abnormally...");
                }
            }
            JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit OK...");
            // The record thread gets up to 30 s, enough for it to flush the remaining buffered
            // data and close the file before an abort.
            if (Mode == AIMode.Record)
            {
                if (_thdWriteDataFile.IsAlive)
                {
                    if (!_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }
                JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
            }

            JYLog.Print("Acquire Thread Exit OK...");

            if (_devHandle!=null)
            {
                int result;
                uint rest;
                // The card's asynchronous operation is cleared only after the threads have ended,
                // and the native buffer is freed afterwards, so no thread copies from freed
                // memory.
                if ((result = USB61210Import.UD_AI_AsyncClear((ushort)_devHandle.CardID, out rest)) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "UD_AI_AsyncClear Failed! Error Code:{0}", result);
                    throw new JYDriverException(result);
                }
                JYLog.Print(JYLogLevel.DEBUG, "UD_AI_AsyncClear OK...");
                Marshal.FreeHGlobal(_AIReadbuffer);
                _AIReadbuffer = IntPtr.Zero;
                _threadException.ReportThreadExceptions();
            }
            
        }
        /// <summary>
        /// 作为最后一道防线，如果没有调用Stop关闭物理通道，在GC的时候自动关闭。
        /// </summary>
        ~JYUSB61210AITask()
        {
            // Releases the board if the task is garbage-collected while still started.
            if (_aiStarted)
            {
                Stop();
            }
        }
        /// <summary>
        /// 采集线程
        /// </summary>
        private void ThdAcquireData()
        {
            JYLog.Print("AI Task Started...");
            // In double-buffer mode each transfer delivers half of the native buffer, otherwise
            // the whole of it. At 1000 Hz, the Continuous request is 1000 × 0.05 × 2 = 100 samples
            // per channel before rounding up to the device block size.
            var readBuffer = new short[_enableAIDbfMode ? _AIDoubleBuffSize * Channels.Count / 2 : _AIDoubleBuffSize * Channels.Count];
            var stoped = false;
            // The stop delegate runs on a pool thread via BeginInvoke, so Stop's Join waits for
            // this thread from outside rather than from within it. Its exceptions are stored
            // because nothing else observes that thread.
            Action stop = () =>
            {
                try
                {
                    Stop();
                }
                catch (Exception e)
                {
                    _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
                }
            };
            // FetchBuffer returns the number of interleaved shorts copied. Zero or a failure code
            // means no new data, and the loop sleeps 1 ms and polls again.
            while (!TaskDone)
            {
                int retVal = 0;
                if ((retVal = FetchBuffer(ref readBuffer, ref stoped)) > 0)
                {
                    try
                    {
                        // Each trigger segment occupies trigACQDataLen per-channel slots of the
                        // transfer, of which only the first SamplesToAcquire rows are kept.
                        if (_enableRetrigger)//将重触发采集到的数据转化为采集到的数据长度 为 Count * Samples
                        {
                            int loopCount = 1;
                            var trigACQDataLen = (int)_AIDoubleBuffSize;
                            if (Trigger.ReTriggerCount > 0)
                            {
                                // With _AIDoubleBuffSize 4096 and ReTriggerCount 3, a segment is
                                // 1024 slots. A 2048-short transfer on 2 channels gives 2048 /
                                // 1024 / 2 = 1 segment.
                                trigACQDataLen = (int)_AIDoubleBuffSize / ((int)Trigger.ReTriggerCount + 1);
                                loopCount = retVal / trigACQDataLen / Channels.Count;
                            }
                            for (int i = 0; i < loopCount; i++)
                            {
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                // Segment i starts at i × trigACQDataLen × Channels.Count and
                                // contributes SamplesToAcquire × Channels.Count elements.
                                EnQueueElems(readBuffer.Skip(i * trigACQDataLen * Channels.Count).Take(SamplesToAcquire * Channels.Count).ToArray());
                                JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        else
                        {
                            // readBuffer's length was fixed at thread start to exactly what
                            // FetchBuffer copies in this mode, so the whole array is enqueued.
                            _samplesFetchedPerChannel += retVal / Channels.Count;
                            EnQueueElems(readBuffer);//在有限点正确情况下采集到的数据长度为 Count * Samples
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", retVal / Channels.Count, _samplesFetchedPerChannel);

                        }

                    }
                    catch (Exception e)
                    {
                        // Any failure while splitting or enqueuing ends the run: the exception is
                        // stored, Stop is started asynchronously, and TaskDone breaks the loop.
                        JYLog.Print("ThdAcquireData 发生未知错误");
                        _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
                        _pendingStop = stop.BeginInvoke(null, null);
                        TaskDone = true;
                    }

                    if (Mode == AIMode.Finite)
                    {
                        // With retrigger, a Finite run ends when the card reports it has stopped.
                        // Without it, the run ends on the sample count: with transfers of 1024 per
                        // channel and 10000 requested, it ends on the tenth transfer (10240 ≥
                        // 10000).
                        if (_enableRetrigger)
                        {
                            if (stoped)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stoped);
                                _pendingStop = stop.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                        else
                        {
                            if (_samplesFetchedPerChannel >= SamplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stop.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }

                    }

                    // Wakes readers and the record thread after each block so they can recheck
                    // their conditions.
                    ActivateWaitEvents();
                }
                else
                {
                    Thread.Sleep(1);
                }
            }

            // A final wake after the loop, so waiters blocked on data see TaskDone and return.
            ActivateWaitEvents();
            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// 写文件线程
        /// </summary>
        private void ThdWriteDataFile()
        {
            // The byte buffer mirrors the short block at 2 bytes per sample for FileStream.Write.
            var readBuffer = new byte[_recordBlockSize * 2];
            var readBufferS = new short[_recordBlockSize];
            Stopwatch watch = new Stopwatch();
            watch.Start();
            while (!TaskDone)
            {
                // The 100 ms timeout makes the loop recheck TaskDone even when no block arrives.
                var evt = new WaitEvent(() => TaskDone || _localBuffer.NumOfElement >= _recordBlockSize);
                try
                {
                    if (!evt.EnqueueWait(EventQueue, 100))
                    {
                        continue;
                    }
                    // Once the task is done, the loop leaves and the remaining data is written by
                    // the flush code after it.
                    if (TaskDone)
                    { 
                        break;
                    }
                    // A wake can come from another event's activation, so the block size is
                    // checked again before dequeuing.
                    if (_localBuffer.NumOfElement < _recordBlockSize)
                    { 
                        continue;
                    }
                    // Exactly one block of interleaved samples is written per iteration.
                    _localBuffer.Dequeue(ref readBufferS, _recordBlockSize);
                    Buffer.BlockCopy(readBufferS, 0, readBuffer, 0, _recordBlockSize * 2);
                    WriteDataToFile(readBuffer, 0, _recordBlockSize * 2);
                    // Recorded seconds are block rows divided by the rate. Example: 256/4 = 64
                    // rows at 1000 Hz is 0.064 s. A block holds whole rows, so the integer
                    // division loses no sample.
                    _recordedLength += ((_recordBlockSize / Channels.Count) / _adjustedSampleRate);
                    // Preview is refreshed at most every 100 ms.
                    if (watch.ElapsedMilliseconds > 100)
                    {
                        // The preview is skipped when more than five blocks are backlogged or the
                        // mutex is not free within 1 ms, so writing the file keeps priority. The
                        // preview is replaced with the block just written.
                        if (_localBuffer.NumOfElement < _recordBlockSize * 5 && _previewBufferLock.WaitOne(1))
                        { 
                            _localPreviewBuffer.Clear();
                            _localPreviewBuffer.Enqueue(readBufferS, _recordBlockSize);
                            _previewBufferLock.ReleaseMutex();
                            ActivateWaitEvents();
                            watch.Restart();
                            JYLog.Print("Write {0} samples to preview queue.", _recordBlockSize / Channels.Count);
                        }
                    }
                    // A Finite record ends once the written seconds reach Record.Length; the flush
                    // below then has nothing more owed.
                    if (Record.Mode == RecordMode.Finite && _recordedLength >= Record.Length)
                    {
                        JYLog.Print("Record 完成数据采集");
                        TaskDone = true;
                    }

                }
                catch (Exception e)
                {

                    // A failed iteration is stored and the loop continues with the next block.
                    _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
                }

            }

            // Stop joins this thread, so it is started on another thread rather than called here.
            if (Record.Mode == RecordMode.Finite)
            {
                JYLog.Print("Record的Finite模式自动调用stop");
                _pendingStop = new Action(Stop).BeginInvoke(null, null);
            }
            try
            {
                // The flush runs for a Finite record only when the run ended short of its length,
                // and is limited to the samples still owed. Owing 0.016 s at 1000 Hz on 4 channels
                // gives 16 × 4 = 64 elements even if more are buffered.
                if (Record.Mode == RecordMode.Finite && _recordedLength < Record.Length && _localBuffer.NumOfElement > 0)
                {
                    var leftLen = _localBuffer.NumOfElement > (int)((Record.Length - _recordedLength) * _adjustedSampleRate) * Channels.Count ?
                        (int)((Record.Length - _recordedLength) * _adjustedSampleRate) * Channels.Count : _localBuffer.NumOfElement;
                    // The exact final length in bytes, 64 elements × 2 = 128 bytes past the
                    // current position, so padding added to the last write can be cut off.
                    long fileLength = _fs.Position + leftLen * 2L;
                    while (leftLen > 0)
                    {
                        var writeLen = Math.Min(leftLen, _recordBlockSize);
                        _localBuffer.Dequeue(ref readBufferS, writeLen);
                        Buffer.BlockCopy(readBufferS, 0, readBuffer, 0, writeLen * 2);
                        // The unbuffered file takes only whole 512-byte sectors, so a last part short
                        // of a block is written padded up to a sector (at most the block); SetLength
                        // below cuts the file back to the recorded samples.
                        WriteDataToFile(readBuffer, 0, Math.Min((writeLen * 2 + 511) / 512 * 512, readBuffer.Length));

                        _recordedLength += ((double)writeLen / Channels.Count / _adjustedSampleRate);
                        leftLen -= writeLen;
                    }
                    // Trims the sector padding written by the last block.
                    _fs.SetLength(fileLength);

                }
                else if (Record.Mode == RecordMode.Infinite)
                {
                    // An Infinite record writes out everything still buffered, one block or less
                    // at a time.
                    while (_localBuffer.NumOfElement > 0)
                    {
                        int writeLen = Math.Min(_localBuffer.NumOfElement, _recordBlockSize);

                        _localBuffer.Dequeue(ref readBufferS, writeLen);

                        // The full block of bytes is copied, but only writeLen × 2 bytes are
                        // written.
                        Buffer.BlockCopy(readBufferS, 0, readBuffer, 0, _recordBlockSize * 2);
                        WriteDataToFile(readBuffer, 0, writeLen * 2);
                        _recordedLength += (writeLen / Channels.Count / _adjustedSampleRate);
                    }
                    JYLog.Print("Infinite Write OK!");

                }

                // Marks the record finished, which GetRecordPreviewData and GetRecordStatus
                // report.
                if (Mode == AIMode.Record)
                {
                    _recordDone = true;
                }
            }
            catch (Exception e)
            {
                _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
            }
            try
            {
                // Close errors are ignored so that the thread still logs and exits.
                CloseRecordFile();
            }
            catch (Exception)
            {

                //ignored
            }
            JYLog.Print("WriteDataFile Thread Exit! Write Length={0} seconds.", _recordedLength);

        }

        #endregion
        #region 工具方法



        /// <summary>
        /// 放入缓冲队列
        /// </summary>
        /// <param name="buffer"></param>
        private void EnQueueElems(short[] buffer)
        {
            // Capacity is _bufLenInSamples × Channels.Count elements. A block that does not fit is
            // dropped whole and the overflow flag is set. With 80000 capacity, 79000 held and a
            // 2048 block, nothing is added.
            if (_localBuffer.NumOfElement + buffer.Length > _bufLenInSamples * Channels.Count)
            {
                _isOverflow = true;
                return;
            }
            _localBuffer.Enqueue(buffer);
        }
        /// <summary>
        /// 通知满足条件的WaitEvents
        /// </summary>
        private void ActivateWaitEvents()
        {
            // The loop count is read once before the loop, so each event in the queue is checked
            // once per call. Events that are satisfied or disabled
            // are removed for good.
            // The queue is locked, as WaitEvent.EnqueueWait locks it: the acquisition thread and the
            // record thread both call this while readers enqueue.
            lock (EventQueue)
            {
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    // Satisfied events are Set and not requeued. Unsatisfied ones go back to the
                    // tail for the next call.
                    var evt = EventQueue.Dequeue();
                    if (evt == null) continue;
                    if (!evt.IsEnabled)
                    {
                        continue;
                    }
                    // Once the task is done, every enabled waiter is released whatever its
                    // condition.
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



        private int CreateRecordFile()
        {
            // FileMode.Create truncates an existing file. The share flags let other processes read
            // the file while recording.
            _recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete, IntPtr.Zero, FileMode.Create,
                FILE_FLAG_NO_BUFFERING, IntPtr.Zero);
            _fs = new FileStream(_recordFileHandle, FileAccess.Write);
            return 0;
        }

        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            // Writes synchronously on the record thread, which is what keeps _localBuffer from
            // overflowing.
            _fs.Write(data, index, count);
            return 0;
        }

        private int CloseRecordFile()
        {
            _fs.Close();
            _recordFileHandle.Close();
            return 0;
        }

        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            // Invalid when low is not below high or outside ±10. The negative ErrorParam is what
            // the callers test for.
            if (rangeLow >= rangeHigh || rangeLow < -10 || rangeHigh > 10)
            {
                return SolbeNorCode.ErrorParam;
            }

            // Any range that fits within ±2 gets code 23 (±2 scaling); anything wider gets code 1
            // (±10). For example, (-1, 1) and (0, 2) give 23, while (-5, 5) and (-2.5, 2) give 1.
            if (rangeLow >= -2 && rangeHigh <= 2)
            {
                return 23;
            }
            else
            {
                return 1;
            }

        }

        /// <summary>
        /// Full span in volts of a range code: 20 for code 1 and 4 for code 23. It is used to
        /// convert an analog trigger level to a comparator value.
        /// </summary>
        private double FullRange(int AD_Range)
        {
            double range;
            switch (AD_Range)
            {
                case 1:
                    range = 20;
                    break;
                case 23:
                    range = 4;
                    break;
                default:
                    JYLog.Print(JYLogLevel.ERROR, "FullRange：不是软件原厂驱动中的量程");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            return range;
        }
        /// <summary>
        /// 配置AI
        /// </summary>
        /// <returns></returns>
        private int AIConfig()
        {
            // Builds the clock, trigger and count settings for UD_AI_Trigger_Config. In Single
            // mode only the channel configuration is sent.
            short result = 0;
            uint ADCmpValue = 0;
            ushort TrigEvtCfg = 0;
            ushort TrigCfg = 0;
            const ushort chnConfig = 4;

            uint ACQCount = 0;
            uint extTrigCount = 0;
            uint ext_trig_count = 0;
            ushort abaMode = 0;
            // The same channel configuration value is sent for all four inputs.
            result = USB61210Import.UD_AI_Channel_Config((ushort)_devHandle.CardID, chnConfig, chnConfig, chnConfig, chnConfig);

            if (result != SolbeNorCode.NoError)
            {
                JYLog.Print(JYLogLevel.ERROR, "UD_AI_Channel_Config error code:{0}", result);
                return result;
            }

            if (Mode != AIMode.Single)
            {
                // Without synchronous sampling, the single-channel maximum is shared by the
                // channels. If it were 1e6, four channels would allow 250000 Hz each.
                double maxSampleRate = _devHandle.IsAISync ? _devHandle.MaxSampleRateSingleChannel : _devHandle.MaxSampleRateSingleChannel / Channels.Count;
                if (_adjustedSampleRate > maxSampleRate)
                {
                    return SolbeNorCode.ErrorParam;
                }

                AIClockSource src = ClockSource;

                // Clock sources other than Internal and External return ErrorParam.
                switch (src)
                {
                    case AIClockSource.Internal:
                        abaMode |= 0x0001;
                        break;
                    case AIClockSource.External:
                        abaMode |= 0x0002;
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;

                }
                // A ReTriggerCount of 1 is treated as no retrigger. Trigger is changed in place,
                // so it reads back as 0 after Start.
                if (1 == Trigger.ReTriggerCount) // compatible
                {
                    Trigger.ReTriggerCount -= 1;
                }
                // Non-immediate triggers set the edge, gate, delay and retrigger fields. Immediate
                // uses the fixed settings in the else branch.
                if (Trigger.Type != AITriggerType.Immediate)
                {
                    switch (Trigger.Type)
                    {
                        case AITriggerType.Analog:
                        {
                            if (Trigger.Analog.Condition == AIAnalogTriggerCondition.Rising)
                            {
                                TrigCfg |= 0x4000;
                            }
                            break;
                        }
                        case AITriggerType.Digital:
                        {
                            if (Trigger.Digital.Edge == AIDigitalTriggerEdge.Rising)
                            {
                                TrigCfg |= 0x4000;
                            }
                            // A gated trigger requires an ExtDigital source and no retrigger;
                            // otherwise ErrorParam is returned.
                            switch (Trigger.Digital.Gate)
                            {
                                case AITriggerGate.None:
                                    break;
                                case AITriggerGate.HighActive:
                                    TrigCfg |= 0x1000;
                                    TrigCfg |= 0x4000;
                                    if (Trigger.Digital.Source != AIDigitalTriggerSource.ExtDigital)
                                    {
                                        JYLog.Print("Source must be configured as ExtDigital when GatedTrigger.");
                                        return SolbeNorCode.ErrorParam;
                                    }
                                    if (Trigger.ReTriggerCount != 0)
                                    {
                                        JYLog.Print(JYLogLevel.ERROR, "Gate使能的情况下不支持重触发");
                                        return SolbeNorCode.ErrorParam;
                                    }
                                    break;
                                case AITriggerGate.LowActive:
                                    TrigCfg |= 0x1000;
                                    if (Trigger.Digital.Source != AIDigitalTriggerSource.ExtDigital)
                                    {
                                        JYLog.Print("Source must be configured as ExtDigital when GatedTrigger.");
                                        return SolbeNorCode.ErrorParam;
                                    }
                                    if (Trigger.ReTriggerCount != 0)
                                    {
                                        JYLog.Print(JYLogLevel.ERROR, "Gate使能的情况下不支持重触发");
                                        return SolbeNorCode.ErrorParam;
                                    }
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                            break;
                        }
                        case AITriggerType.Immediate:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // A start trigger's delay becomes a sample count.
                    if (Trigger.Mode == AITriggerMode.Start)
                    {
                        if (Trigger.Delay != 0)
                        {
                            // Delay is divided by 1e6, so it is in microseconds. At 1000 Hz, a
                            // delay of 5000 gives 5 samples.
                            ACQCount = (uint)(SampleRate * Trigger.Delay / 1000000);
                            TrigEvtCfg |= 0x4000;
                        }
                    }
                    else if (Trigger.Mode == AITriggerMode.Reference)
                    {
                        // Reference triggers are rejected in Continuous mode, and
                        // PreTriggerSamples must lie from 1 to SamplesToAcquire.
                        if (Mode == AIMode.Continuous)
                        {
                            JYLog.Print("Countinuous Mode Not Support Trigger Delay. Delay={0}", Trigger.Delay);
                            return SolbeNorCode.ErrorParam;
                        }

                        if (Trigger.PreTriggerSamples <= 0)
                        {//预触发采样点数配置错误

                            JYLog.Print("Reference Trigger, PreTriggerSamples={0} Config Error!", Trigger.PreTriggerSamples);
                            return SolbeNorCode.ErrorParam;
                        }
                        if (Trigger.PreTriggerSamples > SamplesToAcquire)//预触发参数比采样点总数还多 配置错误
                        {
                            JYLog.Print("预触发的点数比采样点数还多");
                            return SolbeNorCode.ErrorParam;
                        }


                        // Padding that brings SamplesToAcquire up to a block multiple. With 1000
                        // samples and a block of 256, 1024 - 1000 = 24.
                        var retransDly =
                            GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize) - (uint)SamplesToAcquire;

                        // With 1000 samples, 200 pre-trigger samples, 24 padding and 2 channels:
                        // ext_trig_count = 400 and ACQCount = (1000 - 200 + 24) × 2 = 1648.
                        if (Trigger.PreTriggerSamples < SamplesToAcquire)
                        {//预触发情况

                            TrigEvtCfg |= 0xC000;
                            ext_trig_count = (uint)(this.Trigger.PreTriggerSamples * this.Channels.Count);
                            ACQCount = ((uint)((this.SamplesToAcquire - this.Trigger.PreTriggerSamples + retransDly) * (double)this.Channels.Count));
                            _enablePretrigger = true;//预触发标记
                        }
                        else if (Trigger.PreTriggerSamples == SamplesToAcquire)
                        {

                            // When all samples are pre-trigger, only the padding is acquired after
                            // the trigger: 24 × 2 = 48 in the example above.
                            ext_trig_count = (uint)(this.Trigger.PreTriggerSamples * this.Channels.Count);
                            ACQCount = (uint)(retransDly * this.Channels.Count);

                            if (retransDly > 0)
                            {
                                TrigEvtCfg |= 0xC000;
                            }
                            else
                            {
                                TrigEvtCfg |= 0x8000;
                            }
                            _enablePretrigger = true;//预触发标记
                        }
                        else
                        {
                            JYLog.Print("参数错误，预触发的点数必须小于或等于采样点数，当前配置的预触发点数为{0}", Trigger.PreTriggerSamples);
                            return SolbeNorCode.ErrorParam;
                        }
                    }


                    // Retrigger is accepted only in Finite mode. A positive N requests N + 1
                    // acquisitions, while a negative count passes 0 to repeat indefinitely.
                    if (Trigger.ReTriggerCount != 0)
                    {
                        if (Mode != AIMode.Finite)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "重触发只支持有限点模式");
                            return SolbeNorCode.ErrorParam;
                        }
                        if (Trigger.ReTriggerCount > 0)
                        {
                            extTrigCount = (uint)(Trigger.ReTriggerCount + 1);
                            TrigCfg |= 0x2000;
                            _enableRetrigger = true;
                        }
                        else if (Trigger.ReTriggerCount < 0)
                        {
                            extTrigCount = 0;
                            TrigCfg |= 0x2000;
                            _enableRetrigger = true;
                        }

                    }
                    else
                    {
                        extTrigCount = 0;
                        _enableRetrigger = false;
                    }
                }
                else
                {
                    // The immediate-trigger settings also clear retrigger.
                    TrigCfg = 0x0380;
                    TrigEvtCfg = 0;
                    _enableRetrigger = false;
                }

                // An analog trigger takes its comparator level from the source channel's range.
                // That channel must be in Channels, otherwise Channels[-1] throws.
                switch (Trigger.Type)
                {
                    case AITriggerType.Digital:
                        TrigCfg |= 0x0388;
                        break;
                    case AITriggerType.Analog:
                       {
                           switch (Trigger.Analog.Source)
                           {
                               case AIAnalogTriggerSource.CH0:
                               {
                                   var idx = Channels.FindIndex(t => t.ChannelID == 0);
                                   TrigCfg |= 0x0200;
                                   // The comparator value is 65536 × level / span. A 5 V level on
                                   // a ±10 V channel (span 20) gives 65536 × 0.25 = 16384.
                                   ADCmpValue = (uint)(65536d * (Trigger.Analog.Level / FullRange(GetVendorRange(Channels[idx].RangeLow, Channels[idx].RangeHigh))));
                                   break;
                               }
                               case AIAnalogTriggerSource.CH1:
                               {
                                   var idx = Channels.FindIndex(t => t.ChannelID == 1);
                                   TrigCfg |= 0x0201;
                                   ADCmpValue = (uint)(65536d * (Trigger.Analog.Level / FullRange(GetVendorRange(Channels[idx].RangeLow, Channels[idx].RangeHigh))));
                                   break;
                               }
                               case AIAnalogTriggerSource.CH2:
                               {
                                   var idx = Channels.FindIndex(t => t.ChannelID == 2);
                                   TrigCfg |= 0x0202;
                                   ADCmpValue = (uint)(65536d * (Trigger.Analog.Level / FullRange(GetVendorRange(Channels[idx].RangeLow, Channels[idx].RangeHigh))));
                                   break;
                               }
                               case AIAnalogTriggerSource.CH3:
                               {
                                   var idx = Channels.FindIndex(t => t.ChannelID == 3);
                                   TrigCfg |= 0x0203;
                                   ADCmpValue = (uint)(65536d * (Trigger.Analog.Level / FullRange(GetVendorRange(Channels[idx].RangeLow, Channels[idx].RangeHigh))));
                                   break;
                               }
                               default:
                                   throw new ArgumentOutOfRangeException();
                           }
                           break;
                       }
                    case AITriggerType.Immediate:
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;

                }

                // A negative return from the card is passed back to Start, which throws it.
                result = USB61210Import.UD_AI_Trigger_Config((ushort)_devHandle.CardID, abaMode, TrigEvtCfg, TrigCfg,
                    extTrigCount, ext_trig_count, ACQCount, ADCmpValue);
            }
            return result;
        }

        /// <summary>
        /// 缩放采集数据
        /// </summary>
        /// <param name="rawData">源数据[samples, chans]</param>
        /// <param name="scaledData">目标数据</param>
        /// <param name="samples">每通道样点数</param>
        /// <param name="scaleRange">坐标范围 </param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[] scaledData, int samples, ushort[] scaleRange)
        {
            // One range code is needed per column of rawData.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            int numChans = Channels.Count;
            // Rows processed are limited to what rawData holds and to the requested count. Output
            // is interleaved at j × numChans + ch.
            int loops = Math.Min(rawData.Length / Channels.Count, samples);
            for (int ch = 0; ch < numChans; ch++)
            {
                ushort range = scaleRange[ch];
                switch (range)
                {
                    case 1://+-10
                        for (int j = 0; j < loops; j++)
                        {
                            // Code 1 maps the 16-bit count to ±10 V: a count of 16384 gives 16384
                            // / 32768 × 10 = 5 V.
                            scaledData[j * numChans + ch] = (double)rawData[j, ch] / (32768.0) * 10;
                        }
                        break;
                    case 23://+-2
                        for (int j = 0; j < loops; j++)
                        {
                            // Code 23 maps to ±2 V: a count of 16384 gives 1 V.
                            scaledData[j * numChans + ch] = (double)rawData[j, ch] / 32768 * 2;
                        }

                        break;
                    default:
                        return SolbeNorCode.ErrorParam;

                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 缩放采集数据
        /// </summary>
        /// <param name="rawData">源数据[samples, chans]</param>
        /// <param name="scaledData">目标数据</param>
        /// <param name="samples">每通道样点数</param>
        /// <param name="scaleRange">坐标范围 </param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[,] scaledData, int samples, ushort[] scaleRange)
        {
            // Same scaling as the one-dimensional version, keeping the [samples, channels] layout.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            int numChans = rawData.GetLength(1);
            // Only the first min(rows, samples) rows are written; further rows of scaledData keep
            // their values.
            int loops = Math.Min(rawData.GetLength(0), samples);
            for (int ch = 0; ch < numChans; ch++)
            {
                ushort range = scaleRange[ch];
                switch (range)
                {
                    case 1://+-10
                        for (int j = 0; j < loops; j++)
                        {
                            scaledData[j, ch] = (double)rawData[j, ch] / (32768.0) * 10;
                        }
                        break;
                    case 23://+-2
                        for (int j = 0; j < loops; j++)
                        {
                            scaledData[j, ch] = (double)rawData[j, ch] / 32768 * 2;
                        }

                        break;

                    default:
                        return SolbeNorCode.ErrorParam;

                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 缩放采集数据
        /// </summary>
        /// <param name="rawData">源数据[samples, chans]</param>
        /// <param name="scaledData">目标数据</param>
        /// <param name="samples">每通道样点数</param>
        /// <param name="scaleRange">坐标范围 </param>
        /// <returns></returns>
        private int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, ushort[] scaleRange)
        {
            // The pointer version has no bounds checks. rawData must hold samples × Channels.Count
            // shorts and scaledData the same count of doubles, both interleaved.
            int numChans = Channels.Count;
            int loops = samples;
            // Requires the project to allow unsafe code.
            unsafe
            {
                for (int ch = 0; ch < numChans; ch++)
                {
                    ushort range = scaleRange[ch];
                    switch (range)
                    {
                        case 1://+-10
                            for (int j = 0; j < loops; j++)
                            {
                                *((double*)scaledData + j * numChans + ch) = (double)(*((short*)rawData + ch + j * numChans)) / (32768.0) * 10;
                            }
                            break;
                        case 23://+-2
                            for (int j = 0; j < loops; j++)
                            {
                                *((double*)scaledData + j * numChans + ch) = (double)(*((short*)rawData + ch + j * numChans)) / 32768 * 2;
                            }

                            break;

                        default:
                            return SolbeNorCode.ErrorParam;

                    }
                }
            }

            return SolbeNorCode.NoError;
        }


        private ushort[] GetChannelArray()
        {
            // Fills the preallocated array for the current channel count. The returned array is
            // reused by the next call.
            for (int i = 0; i < Channels.Count; ++i)
                _channelsArray[Channels.Count - 1][i] = (ushort)Channels[i].ChannelID;
            return _channelsArray[Channels.Count - 1];
        }

        /// <summary>
        /// 获取当前AI通道量程数组
        /// </summary>
        /// <returns>AI通道量程数组</returns>
        private ushort[] GetRangeArray()
        {
            // Recomputes every code from the channels' ranges on each call. The ushort cast relies
            // on the ranges being valid.
            for (int i = 0; i < Channels.Count; ++i)
                _rangesArray[Channels.Count - 1][i] = (ushort)GetVendorRange(Channels[i].RangeLow, Channels[i].RangeHigh);
            return _rangesArray[Channels.Count - 1];
        }

        /// <summary>
        /// 获取大于等于给定值的最近的MBlockSize的整数倍
        /// </summary>
        /// <param name="requestSize">给定值</param>
        /// <param name="blockSize">MBlockSize</param>
        /// <returns></returns>
        private static uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            // A block size of 0 leaves the value unchanged.
            if (blockSize <= 0)
                return requestSize;
            // Steps up one at a time until a multiple is reached: 1000 with a block of 256 takes
            // 24 steps to reach 1024.
            while (true)
            {
                if ((requestSize % blockSize) == 0)
                    break;
                requestSize++;
            }
            return requestSize;
        }

        /// <summary>
        /// 得到大于等于给定值的最近的2的N次
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        uint GetNearest2N(uint value)
        {
            // Returns the smallest power of two at or above value, with 1 for 0.
            uint b = 1;
            if (value <= 0)
                return b;
            // Shifts left until the highest set bit reaches bit 31; n then tells where that bit
            // was. For 150 (highest bit 7), bit 31 is set when n = 23.
            for (var n = 0; n < 32; n++)
            {
                value = value << 1;
                if ((value & 0x80000000) == 0x80000000)
                {
                    // Leftover lower bits mean value is not a power of two, so the result is
                    // rounded up: 150 gives 1 << (32 - 23 - 1) = 256, while 128 gives 1 << 7 =
                    // 128.
                    if ((value & 0x7fffffff) > 0)
                        b = b << (32 - n - 1);
                    else
                        b = b << (32 - n - 2);
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// 连续采集配置
        /// </summary>
        /// <returns></returns>
        private int ConfigContAcq()
        {
            // Sets the native buffer size and double-buffer mode for the run and allocates the
            // native buffer. It must follow AIConfig, which settles Trigger.ReTriggerCount.
            _enableAIDbfMode = false;
            switch (Mode)
            {
                case AIMode.Single:
                    return SolbeNorCode.CannotCall;
                #region 有限点
                case AIMode.Finite:

                    // A Finite run without retrigger uses double buffering only when it spans at
                    // least eight double-buffer sizes and the trigger is immediate.
                    if (Trigger.ReTriggerCount == 0)//多重触发情况不考虑双缓冲
                    {
                        // The double-buffer size is 0.1 s of samples per channel: 1000 Hz gives
                        // 1000 × 0.05 × 2 = 100, raised to 1 if zero.
                        var size = (uint)(_adjustedSampleRate * _doubleBufferLength * 2);
                        size = size == 0 ? 1 : size;
                        var nMustSize = GetNearestOfMBlocksize(size, _devHandle.AIDBFBlockSize);

                        // If 100 is already a block multiple, 8 × 100 = 800, so 1024 samples use
                        // double buffering and 500 use one buffer sized to the request.
                        if (SamplesToAcquire < nMustSize * 8 || Trigger.Type != AITriggerType.Immediate)//采样率太低，不开启双缓冲  有触发情况不开启双缓冲
                        {
                            _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize);
                            _enableAIDbfMode = false;
                        }
                        else
                        {
                            _AIDoubleBuffSize = nMustSize;
                            _enableAIDbfMode = true;
                        }
                    }
                    else if (Trigger.ReTriggerCount == -1)//不停重采，开启双缓冲，缓冲区设置为Samples点整数倍
                    {
                        // Endless retrigger gets double buffering with two rounded segments, so
                        // each half holds one segment.
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize);
                        _enableAIDbfMode = true;//双缓冲
                        _AIDoubleBuffSize *= 2;
                    }
                    else//有限个重采，不开启双缓冲，缓冲区设置为Samples * 重触发次数,缩短重触发发生时间
                    {
                        // N finite retriggers get one unbuffered block of N + 1 segments, each
                        // rounded to the non-double-buffer block size.
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AINDBFBlockSize);
                        _enableAIDbfMode = false;//非双缓冲
                        _AIDoubleBuffSize *= (uint)(Trigger.ReTriggerCount + 1);
                    }
                    break;
                #endregion
                #region 连续
                case AIMode.Continuous:
                case AIMode.Record:
                    // Continuous and Record always double-buffer 0.1 s per channel, so each half
                    // carries about 0.05 s.
                    var size2 = (uint)(_adjustedSampleRate * _doubleBufferLength * 2);
                    size2 = size2 == 0 ? 1 : size2;
                    _AIDoubleBuffSize = GetNearestOfMBlocksize(size2, _devHandle.AIDBFBlockSize);
                    _enableAIDbfMode = true;
                    break;
                #endregion
                default:
                    break;
            }
         
            // The card is switched into or out of double-buffer mode before the native buffer is
            // allocated.
            short result = USB61210Import.UD_AI_AsyncDblBufferMode((ushort)_devHandle.CardID, _enableAIDbfMode);
            if (result < 0)
            {
                JYLog.Print("配置AI双缓冲失败！errorcode={0}", result);
                return result;
            }

            // Size is 2 bytes per sample for _AIDoubleBuffSize × Channels.Count samples, plus 16
            // bytes of room for alignment.
            _AIReadbuffer = Marshal.AllocHGlobal((int)((_AIDoubleBuffSize * Channels.Count * 2) + 16));
            // Rounds the address up to a multiple of 16: an address ending in 0x1003 becomes
            // 0x1010.
            _AIReadbuffer_alignment = (IntPtr)(16 * ((_AIReadbuffer.ToInt64() + 15) / 16));
            return SolbeNorCode.NoError;
        }

        private int FetchBuffer(ref short[] retbuffer, ref bool stopped)
        {
            // Returns the count of shorts copied into retbuffer, 0 when nothing is new, or the
            // native result code on failure.
            if (!_aiStarted)
            {
                JYLog.Print(JYLogLevel.ERROR, "FetchBuffer Error, AI 未启动！");
                return -1;
            }
            short result = 0;
            stopped = false;
            // Double-buffer mode copies one half of the native buffer per ready half.
            if (_enableAIDbfMode)
            {
                byte jump;
                byte stop;
                if (_enableRetrigger)
                {
                    // In retrigger mode the card reports whether new data is ready (jump) and
                    // whether acquisition has ended (stop).
                    result = USB61210Import.UD_AI_AsyncReTrigNextReady((ushort)_devHandle.CardID, out jump, out stop, out uint readyBuf);
                    stopped = stop == 1;
                    if (result == 0)
                    {

                        // The ready half is transferred into the aligned buffer and copied out as
                        // _AIDoubleBuffSize × Channels.Count / 2 shorts.
                        if (jump == 1)
                        {
                            result = USB61210Import.UD_AI_AsyncDblBufferTransfer((ushort)_devHandle.CardID, _AIReadbuffer_alignment);
                            if (result != 0)
                            {
                                _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                                return result;
                            }
                            Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)(_AIDoubleBuffSize * Channels.Count / 2));
                            JYLog.Print("retbuffer[0].:{0},{1},{2}", retbuffer[0], retbuffer[1], retbuffer[2]);
                        }

               
                        // When the card reports stop, its asynchronous operation is cleared here,
                        // before the count is returned.
                        if (stop == 1)
                        {
                            result = USB61210Import.UD_AI_AsyncClear((ushort)_devHandle.CardID, out uint newAcqData);
                            if (result != 0)
                            {
                                _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                                return result;
                            }


                        }
                        //At this point, all ADC channels have stopped independently.
                        return jump != 1 ? 0 : (int)_AIDoubleBuffSize * Channels.Count / 2;


                    }

                    _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                    JYLog.Print(JYLogLevel.ERROR, "UD_AI_AsyncReTrigNextReady Error, code = {0}", result);
                    return result;

                }
                else
                {
                    // A half-ready failure is stored and 0 is returned, so the acquisition loop
                    // keeps polling.
                    result = USB61210Import.UD_AI_AsyncDblBufferHalfReady((ushort)_devHandle.CardID, out jump, out stop);
                    if (result < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "D2K_AI_AsyncDblBufferHalfReady failed! Error code={0}", result);
                        _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                        // Returning 0 also leaves stopped unchanged from false for this poll.
                        return 0;
                    }
                    else
                    {
                        stopped = stop == 1;                       
                        // A ready half is transferred and copied; when no half is ready, the
                        // method falls through to return 0.
                        if (jump == 1)
                        {
                            result = USB61210Import.UD_AI_AsyncDblBufferTransfer((ushort)_devHandle.CardID, _AIReadbuffer_alignment);
                            if (result != 0)
                            { 
                                JYLog.Print(JYLogLevel.ERROR, "D2K_AI_AsyncDblBufferHalfReady failed! Error code={0}", result);
                                _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                                return result;
                            }
                            Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)(_AIDoubleBuffSize * Channels.Count / 2));
                            return (int)(_AIDoubleBuffSize * Channels.Count / 2);
                        }

                    }

                }
            }
            else
            {
                if (_enableRetrigger)
                {
                    // Without double buffering, readyBuf is a cumulative index and only the range
                    // past _readyCount is new.
                    result = USB61210Import.UD_AI_AsyncReTrigNextReady((ushort)_devHandle.CardID, out var jump, out var stop, out uint readyBuf);
                    stopped = stop == 1;
                    uint newAcqData = 0;
                    if (result == 0)
                    {

                        if (jump == 1)
                        {
                            // With _readyCount 0 and readyBuf 2048, 2048 shorts are new. The next
                            // report of 4096 adds another 2048, copied from byte offset 2048 × 2 =
                            // 4096.
                            newAcqData = readyBuf - _readyCount;
                            JYLog.Print(JYLogLevel.DEBUG, "NewACQData={0},dwRdyBufIdx={1}", newAcqData, readyBuf);
                            if (newAcqData > 0)
                            {
                                result = USB61210Import.UD_AI_AsyncBufferTransfer((ushort)_devHandle.CardID, _AIReadbuffer_alignment,
                                    _readyCount, newAcqData);
                                // Copies the new range from its offset in the native buffer to the
                                // start of retbuffer, then advances _readyCount.
                                Marshal.Copy(_AIReadbuffer_alignment + (int)_readyCount * 2, retbuffer, 0, (int)newAcqData);
                                _readyCount = readyBuf;
                                JYLog.Print(JYLogLevel.DEBUG, "_readyCount: {3}, newAcqData: {4},retbuffer[0].:{0},{1},{2}",
                                     retbuffer[0], retbuffer[1], retbuffer[2], _readyCount, newAcqData);
                            }
                        }

                         if (stop == 1)
                        {
                            result = USB61210Import.UD_AI_AsyncClear((ushort)_devHandle.CardID, out uint clearCount);
                            if (result != 0)
                            {
                                _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                                return result;
                            }

                        }
                        //At this point, all ADC channels have stopped independently.
                        return jump != 1 || newAcqData <= 0 ? 0 : (int)newAcqData;
                    }
                    JYLog.Print(JYLogLevel.ERROR, "UD_AI_AsyncReTrigNextReady Error, code = {0}", result);
                    _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                    return result;
                }
                else
                {
                    // Plain Finite acquisition waits for the card to report that it has stopped,
                    // then copies the whole buffer once.
                    result = USB61210Import.UD_AI_AsyncCheck((ushort)_devHandle.CardID, out byte stoped1, out uint len);
                    stopped = stoped1 == 1;
                    if (result != 0)
                    {
                        _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                        return result;
                    }

                    // While the card is still running, nothing is copied and 0 is returned.
                    if (stoped1 == 1)
                    {
                        result = USB61210Import.UD_AI_AsyncClear((ushort)_devHandle.CardID, out var tmp);
                        if (result != 0)
                        {
                            _threadException.AppendThreadException(new JYDriverException((int)result, "Inner Exception"));
                            return result;
                        }
                        // The full native buffer of _AIDoubleBuffSize × Channels.Count shorts is
                        // copied, including any rounding past SamplesToAcquire.
                        Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)_AIDoubleBuffSize * Channels.Count);
                        return (int)(_AIDoubleBuffSize * Channels.Count);
                    }
                    else
                    {
                        return 0;
                    }
                }

            }
            // Reached in double-buffer mode without retrigger when no half is ready.
            return 0;
        }
        #endregion

    }
}
