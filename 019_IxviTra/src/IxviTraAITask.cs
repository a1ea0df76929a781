/*
 * Runs analog-input acquisition on one board slot through the native WD_* driver calls. Channels,
 * clock, trigger and buffer settings are collected in properties, then checked and applied by
 * Start: first ClockCheck, then AIConfig, then ConfigContAcq, then WD_AI_ContReadMultiChannels. A
 * background acquisition thread then polls the driver through FetchBuffer and appends sample
 * blocks to a shared circular buffer of shorts. The ReadRawData and ReadData overloads drain that
 * buffer and scale it to volts, while in Record mode a second thread writes blocks to an
 * unbuffered file and keeps a small preview copy. Waiters queue WaitEvent conditions that
 * ActivateWaitEvents re-checks on every polling pass, and a run that ends by itself calls Stop on
 * another thread, with worker errors stored and rethrown by the next public call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using VALDERIX;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace IxviTra
{
    public sealed class IxviTraAITask
    {
        /// <summary>
        /// Device object for the slot. Its CardID is passed to every native call, and its
        /// AIReserved flag is claimed by Start and released by Stop, so a second task on the same
        /// slot cannot start while one runs.
        /// </summary>
        private readonly JY69834Device _devHandle;
        /// <summary>
        /// True from a successful hardware start until Stop. Stop tests and clears it under a lock,
        /// AddChannel and RemoveChannel refuse to run while it is set, and Finite reads start the
        /// task themselves when it is clear.
        /// </summary>
        private bool _aiStarted;
        /// <summary>
        /// Target duration in seconds of one buffer half when ConfigContAcq packs several
        /// infinite-retrigger records together.
        /// </summary>
        private const double _doubleBufferLengthInSecond = 0.2;
        /// <summary>
        /// Raw Win32 CreateFile flag that bypasses the system cache. With it, write sizes must be
        /// whole disk sectors, which is why record blocks and the final flush are sized in 512-byte
        /// multiples.
        /// </summary>
        private const int FILE_FLAG_NO_BUFFERING = 0x20000000;
        /// <summary>
        /// Set by ConfigContAcq when one buffer half holds several retrigger records. The
        /// acquisition thread then enqueues a whole half per fetch instead of a single record.
        /// </summary>
        private bool _enableMultiRecInOneBuffer;
        /// <summary>
        /// Shared sample queue, interleaved by channel. The acquisition thread fills it, and
        /// readers or the file-writer thread drain it. Start replaces it with one sized from
        /// dmaSize.
        /// </summary>
        private CircularBufferEx<short> _localBuffer;
        /// <summary>
        /// Holds at most one record block, the latest one, because the writer clears it before each
        /// refill. It is guarded by _previewBufferLock.
        /// </summary>
        private CircularBufferEx<short> _localPreviewBuffer;
        /// <summary>
        /// Lets the file-writer thread refresh the preview queue without racing
        /// GetRecordPreviewData as it drains the queue. Start creates it only in Record mode.
        /// </summary>
        private Mutex _previewBufferLock;
        /// <summary>
        /// Scratch array of one record block, [block / channels, channels]. Preview data is
        /// dequeued into it before scaling.
        /// </summary>
        private short[,] _previewDataConvertBuffer;
        /// <summary>
        /// Interleaved samples, all channels together, moved from _localBuffer to the file in one
        /// write during Record mode.
        /// </summary>
        private int _recordBlockSize;
        private Thread _thdAcquireData;
        private Thread _thdWriteDataFile;
        // The Stop a run's own thread started when the run ended; the next Start waits for it.
        private IAsyncResult _pendingStop;
        /// <summary>
        /// Collects exceptions raised on the worker threads. Most public methods call
        /// ReportThreadExceptions first, so a failure in the background surfaces on the caller's
        /// thread. Start clears it.
        /// </summary>
        private readonly JYDriverThreadExceptionManager _threadException;
        /// <summary>
        /// Clock that sample intervals are counted in, set by ClockCheck. Start divides it by the
        /// rate to get the scan interval, and AIConfig uses it to turn a trigger delay into ticks.
        /// </summary>
        private double _timeBaseClockRate;
        private bool _taskDone;
        /// <summary>
        /// Event behind WaitUntilDone. Its condition is _taskDone, and it is set by the TaskDone
        /// setter and by FetchBuffer when an SDRAM conversion completes.
        /// </summary>
        private readonly WaitEvent _waitUntilDoneEvent;
        /// <summary>
        /// Samples per channel moved into _localBuffer during the current run. Finite runs compare
        /// it with _samplesToAcquire to decide when they are finished.
        /// </summary>
        private long _samplesFetchedPerChannel;
        /// <summary>
        /// Pending waiter conditions, capacity 8. Access is locked on the queue itself, and
        /// ActivateWaitEvents signals or re-queues each entry on every polling pass.
        /// </summary>
        private readonly Queue<WaitEvent> _eventQueue;
        /// <summary>
        /// Raised by the acquisition thread when an enqueue would push _localBuffer past
        /// BufLenInSamples. The next raw read copies its data out first, then clears the flag and
        /// throws BufferOverflow.
        /// </summary>
        private bool _isOverflow;
        /// <summary>
        /// Serialises readers and preview readers, so only one caller waits for and dequeues data
        /// at a time.
        /// </summary>
        private object _waitLock = new object();
        /// <summary>
        /// Direct Win32 CreateFile import, used so the record file can be opened with
        /// FILE_FLAG_NO_BUFFERING and then wrapped in a FileStream.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern SafeFileHandle CreateFile(string fileName, [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess, [MarshalAs(UnmanagedType.U4)] FileShare fileShare, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, int flags, IntPtr template);
        /// <summary>
        /// Hardware double-buffer mode, used for Continuous and Record runs. ConfigContAcq sets it,
        /// and FetchBuffer then alternates between the two halves.
        /// </summary>
        private bool _enableAIDbfMode;
        /// <summary>
        /// Two native buffers for infinite retrigger. Unlike Continuous runs,
        /// WD_AI_AsyncDblBufferMode is left off for these.
        /// </summary>
        private bool _confgiAI2Buffer;
        /// <summary>
        /// Samples per channel in one buffer half, or in the single buffer. ConfigContAcq rounds it
        /// up to the driver's block size.
        /// </summary>
        private UInt32 _AIDoubleBuffSize;
        /// <summary>
        /// Set by AIConfig only for Finite runs with a non-immediate Delay-mode trigger and a
        /// nonzero ReTriggerCount.
        /// </summary>
        private bool _enableRetrigger;
        /// <summary>
        /// Seconds of data written to the record file so far: samples / channels / adjusted rate.
        /// </summary>
        private double _recordedLength;
        private bool _recordDone;
        /// <summary>
        /// Native DMA buffer from WD_Buffer_Alloc. It is the only buffer in single-buffer mode and
        /// the first half in double-buffer mode, and Stop frees it and resets it to zero.
        /// </summary>
        private volatile IntPtr _readbuffer0;
        /// <summary>
        /// Driver buffer id from WD_AI_ContBufferSetup. It is passed to WD_AI_ContReadMultiChannels
        /// and to SDRAM DMA transfers.
        /// </summary>
        private ushort _bufferId0;
        /// <summary>
        /// Second native half, allocated only in the two-buffer modes and freed in Stop.
        /// </summary>
        private IntPtr _readbuffer1;
        private ushort _bufferId1;
        /// <summary>
        /// Which half the continuous double-buffer poll hands out next, 0 or 1. Start resets it to
        /// 0 so the first ready half is read from _readbuffer0.
        /// </summary>
        private ushort _bufIdx;
        /// <summary>
        /// Retrigger records already handed to the acquisition thread in single-buffer retrigger
        /// mode. It also sets the byte offset of the next new record.
        /// </summary>
        private UInt32 _lastRdyIdx;
        /// <summary>
        /// Becomes true once an SDRAM conversion finishes on the board. From then on, FetchBuffer
        /// pulls data by DMA transfers instead of checking conversion.
        /// </summary>
        private bool _aiConvertOk;
        private bool _enableSDRAM;
        /// <summary>
        /// Rate actually produced: the time base divided by an integer divisor. SampleRate returns
        /// this value, not the one requested.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Rate as last requested. ClockCheck recomputes the divisor from it at each Start, because
        /// the clock source may have changed since the setter ran.
        /// </summary>
        private double _sampleRateSet;
        private int _bufLenInSamples;
        /// <summary>
        /// True only when a positive BufLenInSamples was set. Only then are minimum sizes checked
        /// and overflow tracked.
        /// </summary>
        private bool _bufferLenSet;
        /// <summary>
        /// Samples per channel in one finite acquisition, or in one record when retriggering.
        /// </summary>
        private int _samplesToAcquire;
        /// <summary>
        /// Frequency of the external sample clock. SampleRate and ClockCheck divide it in place of
        /// the board clock.
        /// </summary>
        private double _externalSampleClockRate;
        /// <summary>
        /// Stream over the unbuffered record handle. CreateRecordFile opens it, the writer thread
        /// writes to it, and CloseRecordFile closes it.
        /// </summary>
        private FileStream _fs;
        private SafeFileHandle _recordFileHandle;

        public IxviTraAITask(int slotNum)
        {
            // GetInstance returns null for a slot it cannot open. The constructor then throws, so
            // a constructed task always has a device.
            _devHandle = JY69834Device.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    "Initialization failed, please check board number or connection.");
            }

            // Defaults: the device's maximum rate, 10000 samples, Finite mode, internal clock,
            // rising edge. The task starts marked done, so WaitUntilDone returns at once before
            // any Start.
            _adjustedSampleRate = _devHandle.MaxSampleRate;
            _samplesToAcquire = 10000;
            Mode = AIMode.Finite;
            Channels = new List<AIChannel>();
            ClockEdge = AIClockEdge.Rising;
            ClockSource = AIClockSource.Internal;
            Trigger = new AITrigger();
            Record = new AIRecord();
            _threadException = new JYDriverThreadExceptionManager();
            _localBuffer = new CircularBufferEx<short>(10);
            _localPreviewBuffer = new CircularBufferEx<short>(10);
            _previewDataConvertBuffer = null;
            _samplesFetchedPerChannel = 0;
            _taskDone = true;
            Sync = new AISync(this);
            // WaitUntilDone's event checks _taskDone directly. That is why the TaskDone setter,
            // not the raw field, has to be used to wake it.
            _waitUntilDoneEvent = new WaitEvent(() => _taskDone);
            _eventQueue = new Queue<WaitEvent>(8);
        }

        /// <summary>
        /// Loop flag for both worker threads. Setting it true signals the WaitUntilDone event.
        /// Setting it false, as Start does, also sets _aiStarted.
        /// </summary>
        private bool TaskDone
        {
            get { return _taskDone; }
            set
            {
                _taskDone = value;
                if (_taskDone && _waitUntilDoneEvent.ConditionHandler())
                    _waitUntilDoneEvent.Set();
                else
                    _aiStarted = true;
            }
        }

        private Queue<WaitEvent> EventQueue
        {
            get { return _eventQueue; }
        }

        /// <summary>
        /// AI通道集合
        /// </summary>
        public List<AIChannel> Channels { get; private set; }
        /// <summary>
        /// AI采样模式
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
                // Only the 80 MHz ceiling is checked here. The lower limit and the divisor range
                // are enforced later, by ClockCheck and AIConfig.
                if (8e7 < value)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample rate must be less than 80MHz.");
                }
                // The divisor is computed against whichever clock the current ClockSource uses, so
                // ClockSource should be set before SampleRate. For PXIe_Clk100MHzSampling the
                // external rate is fixed at 1e8.
                double clockRate = _devHandle.BoardClkRate;
                switch (ClockSource)
                {
                    case AIClockSource.ExternalSampling:
                    case AIClockSource.PXI_StarSampling:
                    case AIClockSource.PXIe_Clk100MHzSampling:
                        if (ClockSource == AIClockSource.PXIe_Clk100MHzSampling)
                            _externalSampleClockRate = 1e8;
                        clockRate = _externalSampleClockRate;

                        break;
                }

                // Rounds to the nearest whole divisor. Example: with a 1e8 clock and 3e7
                // requested, 1e8/3e7 = 3.33 rounds to 3, giving an adjusted rate of 3.333e7.
                _adjustedSampleRate = (clockRate / (int)Math.Round(clockRate / value));
                _sampleRateSet = value;
            }
        }
        /// <summary>
        /// 缓冲区长度设置
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                return _bufLenInSamples;
            }
            set
            {
                // Interlocked keeps the write atomic, since the acquisition thread reads
                // _bufLenInSamples while a run is active. Zero or a negative value switches the
                // user size limit off.
                Interlocked.Exchange(ref _bufLenInSamples, value);
                _bufferLenSet = value > 0;
            }
        }
        /// <summary>
        /// 有限点模式下，临时缓存的批量数据点数
        /// </summary>
        public int SamplesToAcquire
        {
            get
            {
                return _samplesToAcquire;
            }
            set
            {
                _samplesToAcquire = value;
            }
        }
        /// <summary>
        /// 可用数据的单通道点数
        /// </summary>
        public long AvailableSamples
        {
            get
            {
                // Integer count of complete samples per channel in _localBuffer. It needs at least
                // one channel in Channels, or the division fails.
                return _localBuffer.NumOfElement / Channels.Count;
            }
        }
        /// <summary>
        /// AD转换时钟源
        /// </summary>
        public AIClockSource ClockSource { get; set; }
        /// <summary>
        /// 同步参数
        /// </summary>
        public AISync Sync { get; private set; }
        /// <summary>
        /// 外部采样时钟（AIClockSource.ExternalSampling || AIClockSource.PXI_StarSampling || AIClockSource.PXIe_Clk100MHzSampling）设置后有效
        /// </summary>
        public double ExternalSampleClockRate
        {
            get { return _externalSampleClockRate; }
            set
            {
                // Rates outside 20–80 MHz are refused here. ClockCheck repeats the check at Start
                // for the sampling clock sources.
                if (value < 20E6 || value > 80E6)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "External Sampling clock rate must between 20MHz and 80MHz");
                _externalSampleClockRate = value;
            }
        }
        /// <summary>
        /// 数据点保存时时钟沿设置
        /// </summary>
        public AIClockEdge ClockEdge { get; set; }
        /// <summary>
        /// 触发配置参数
        /// </summary>
        public AITrigger Trigger { get; set; }
        /// <summary>
        /// 数据回放配置参数
        /// </summary>
        public AIRecord Record { get; private set; }
        /// <summary>
        /// 添加通道，可添加test中的所有通道
        /// </summary>
        /// <param name="channelID">选择添加test中的哪个通道，通道号从0开始，取-1表示添加所有的通道</param>
        /// <param name="rangeLow">设置输入信号的最小值，最小值为-10</param>
        /// <param name="rangeHigh">设置输入信号的最大值，最大值为+10</param>
        /// <param name="impedance">设置输入阻抗</param>
        /// <param name="coupling">设置输入通道耦合</param>
        /// <param name="filter">设置信号滤波器</param>
        public void AddChannel(int channelID, double rangeLow, double rangeHigh, AIImpedance impedance = AIImpedance.ImpedanceHigh, AICoupling coupling = AICoupling.DC, AIFilter filter = AIFilter.None)
        {
            // Channels can change only while no run is active, because Start sizes buffers from
            // Channels.Count and GetChannelArray gives the driver the scan order.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            int range;
            // GetVendorRange picks the narrowest range that holds both bounds, or returns a
            // negative code that becomes the exception code.
            if ((range = GetVendorRange(rangeLow, rangeHigh)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(range, "Range Error.");
            }

            // check high range and 50ohm imp
            if (range == 1 && impedance == AIImpedance.Impedance50)
            {
                JYLog.Print(JYLogLevel.ERROR, "-10~+10V Not support 50Ohm impedance!");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "-10~+10V Not support 50Ohm impedance!");
            }

            // -1 replaces the whole list with every device channel, all with the same settings, in
            // ascending id order.
            if (channelID == -1)
            {
                Channels.Clear();
                int channelCount;
                channelCount = (int)_devHandle.ChannelCount;

                for (int i = 0; i < channelCount; i++)
                {
                    AIChannel ch = new AIChannel(i, rangeLow, rangeHigh, impedance, coupling, filter);
                    Channels.Add(ch);
                }
            }
            else
            {
                // A single id must lie in 0..ChannelCount-1 and must not be added yet. New
                // channels are appended, so the order of calls sets the column order of every read
                // buffer.
                if (channelID < 0 || channelID >= _devHandle.ChannelCount)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Add Channels Error.");
                }
                if (Channels.FindIndex(t => t.ChannelID == channelID) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Add Channels Error. Not allow repeat add.");
                }
                AIChannel ch = new AIChannel(channelID, rangeLow, rangeHigh, impedance, coupling, filter);
                Channels.Add(ch);
            }
        }

        /// <summary>
        /// 添加通道，可添加test中的所有通道
        /// </summary>
        /// <param name="channelID">选择添加test中的哪个通道，通道号从0开始</param>
        /// <param name="rangeLow">设置输入信号的最小值，最小值为-10</param>
        /// <param name="rangeHigh">设置输入信号的最大值，最大值为+10</param>
        /// <param name="impedance">设置输入阻抗</param>
        /// <param name="coupling">设置输入通道耦合</param>
        /// <param name="filter">设置信号滤波器</param>
        public void AddChannel(int[] channelID, double rangeLow, double rangeHigh, AIImpedance impedance = AIImpedance.ImpedanceHigh, AICoupling coupling = AICoupling.DC, AIFilter filter = AIFilter.None)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }

            int range;
            if ((range = GetVendorRange(rangeLow, rangeHigh)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(range, "Range Error.");
            }

            // check high range and 50ohm imp
            if (range == 1 && impedance == AIImpedance.Impedance50)
            {
                JYLog.Print("-10~+10V Not support 50Ohm impedance!");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "-10~+10V Not support 50Ohm impedance!");
            }

            // Max and Min on an empty array throw InvalidOperationException. Ids are checked
            // against the device's channel count.
            if (channelID.Max() >= (int)_devHandle.ChannelCount || channelID.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Add Channels Error.");
            }
            // All new channels are built in a temporary list and appended at the end, so an id
            // already in Channels rejects the whole array and leaves Channels unchanged.
            List<AIChannel> temp = new List<AIChannel>();
            foreach (int it in channelID)
            {
                if (Channels.FindIndex(t => t.ChannelID == it) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Add Channels Error. Not allow repeat add.");
                }
                AIChannel ch = new AIChannel(it, rangeLow, rangeHigh, impedance, coupling, filter);
                temp.Add(ch);
            }
            Channels.AddRange(temp);
        }
        /// <summary>
        /// 移除模拟输入通道
        /// </summary>
        /// <param name="channelID">通道ID，-1表示移除全部的AI通道</param>
        public void RemoveChannel(int channelID)
        {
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
                // An id that is not in the list is ignored without an error.
                int index = Channels.FindIndex(t => t.ChannelID == channelID);
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// 读取数据 用户提供内存开辟空间，buf的长度=samplesPerChannel*channelCount, AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">Data Buffer IntPtr.</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            int retCode = 0;
            // Temporary native buffer of 2-byte shorts. Its raw samples are scaled into buf, which
            // must hold samplesPerChannel × Channels.Count doubles, interleaved by channel. It is
            // freed even when the read throws.
            IntPtr buffer = Marshal.AllocHGlobal((int)samplesPerChannel * Channels.Count * 2);
            try
            {
                /* read raw data from device*/
                ReadRawData(buffer, samplesPerChannel, timeout);

                /* sacle raw data to voltage value */
                var range = GetRangeArray();
                if ((retCode = this.ScaleRawData(buffer, buf, samplesPerChannel, range)) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                    throw new JYDriverException(retCode, "ScaleRawData Error!");
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// 读取数据 用户提供内存开辟空间, double[SamplesPerChan, Channels.Count]  AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">buf[SamplesPerChan, Channels.Count].</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Rows are samples and columns are channels in Channels order. A smaller array is
            // rejected before any data is taken from the queue.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
            }
            int retCode = 0;
            // Raw samples land in a temporary short array of the same shape, which ScaleRawData
            // then converts per channel range into buf.
            var rawData = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref rawData, samplesPerChannel, timeout);
            var range = GetRangeArray();
            if ((retCode = ScaleRawData(rawData, buf, samplesPerChannel, range)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                throw new JYDriverException(retCode, "ScaleRawData Error!");
            }
            // Drops the temporary array and forces a collection after each read, which can be
            // large for long acquisitions.
            rawData = null;
            GC.Collect();
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // The row count is the sample count. In Finite mode it may not exceed
            // SamplesToAcquire, while Continuous reads take any row count.
            if (Mode == AIMode.Continuous || (Mode == AIMode.Finite && buf.GetLength(0) <= _samplesToAcquire))
                ReadData(ref buf, buf.GetLength(0), timeout);
            else
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
        }

        /// <summary>
        /// 读取数据 用户提供内存开辟空间, double[SamplesPerChan*Channels.Count]  AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">buf[SamplesPerChan*Channels.Count].</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Flat buffer laid out as sample j, channel i at index j × Channels.Count + i. It must
            // hold at least samplesPerChannel × Channels.Count values.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(SolbeNorCode.UserBufferError);
            }

            int retCode = 0;
            var rawData = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref rawData, samplesPerChannel, timeout);
            var range = GetRangeArray();
            JYLog.Print(JYLogLevel.DEBUG, "Before scale.");
            if ((retCode = ScaleRawData(rawData, buf, samplesPerChannel, range)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                throw new JYDriverException(retCode, "ScaleRawData Error!");
            }
            rawData = null;
            range = null;
            GC.Collect();

        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // In Finite mode the buffer may not be longer than one acquisition: SamplesToAcquire ×
            // channels, or that times ReTriggerCount when it is positive. Example: 10000 samples,
            // 2 channels, 3 retriggers allow up to 60000 elements.
            if ((Mode == AIMode.Finite && Trigger.ReTriggerCount > 0 && buf.Length > _samplesToAcquire * Channels.Count * Trigger.ReTriggerCount) ||
                (Mode == AIMode.Finite && Trigger.ReTriggerCount == 0 && buf.Length > _samplesToAcquire * Channels.Count))
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            // The sample count is the length divided by the channel count. Elements left over from
            // the division are not written.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }


        /// <summary>
        /// 读取数据 用户提供内存开辟空间, short[SamplesPerChan, Channels.Count]  AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">buf[SamplesPerChan, Channels.Count].</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            // Record runs hand _localBuffer to the file-writer thread, so direct reads are refused
            // to keep the two from competing for the same samples.
            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            // A Finite read starts the task by itself, but only when the queue does not already
            // hold enough. Samples left from a finished run can therefore be read without
            // restarting.
            if ((Mode == AIMode.Finite) && (!_aiStarted) && (samplesPerChannel > AvailableSamples))
            {
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }

            // Once the run is over, asking for more than the queue holds fails at once instead of
            // waiting for data that will never come.
            if (_taskDone && (samplesPerChannel > AvailableSamples))
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            bool timedout = false;
            int samples = samplesPerChannel;
            // The waiter wakes when the run is done or enough samples are queued. A false result
            // from EnqueueWait is treated as a timeout.
            lock (_waitLock)
            {
                WaitEvent waitEvent = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                if (!waitEvent.EnqueueWait(EventQueue, timeout))
                {
                    timedout = true;
                }

                _threadException.ReportThreadExceptions();

                // When woken by the end of the run rather than by data, only what is left is
                // dequeued. Example: request 1000 with 600 left, so 600 are copied and the rest of
                // buf is untouched.
                long currentAvail = AvailableSamples;
                if (!timedout && currentAvail < samplesPerChannel)
                {
                    samples = (int)currentAvail;
                }
                else if (timedout)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }

                JYLog.Print(JYLogLevel.DEBUG, "Before Dequeue.");
                _localBuffer.Dequeue(buf, 0, samples * Channels.Count);
                JYLog.Print(JYLogLevel.DEBUG, "After Dequeue.");
            }

            // The overflow is reported after the samples are already copied into buf, and the flag
            // is cleared so the next read does not repeat it.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// 读取数据 用户提供内存开辟空间, short[SamplesPerChan, Channels.Count]  AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">buf[SamplesPerChan, Channels.Count].</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout)
        {
            // Same flow as the pointer overload, with an extra shape check. buf must have at least
            // samplesPerChannel rows and Channels.Count columns.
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

            if ((Mode == AIMode.Finite) && (!_aiStarted) && (samplesPerChannel > AvailableSamples))
            {
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }

            if (_taskDone && (samplesPerChannel > AvailableSamples))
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

            bool timedout = false;
            int samples = samplesPerChannel;
            lock (_waitLock)
            {
                // The condition is evaluated on the acquisition thread by ActivateWaitEvents, once
                // every polling pass of about 1 ms.
                WaitEvent waitEvent = new WaitEvent(() => TaskDone || AvailableSamples >= samplesPerChannel);
                if (!waitEvent.EnqueueWait(EventQueue, timeout))
                {
                    timedout = true;
                }

                _threadException.ReportThreadExceptions();

                // A short read after the task ends fills only the first rows of buf. The remaining
                // rows keep their earlier contents.
                long currentAvail = AvailableSamples;
                if (!timedout && currentAvail < samplesPerChannel)
                {
                    samples = (int)currentAvail;
                }
                else if (timedout)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }

                JYLog.Print(JYLogLevel.DEBUG, "Before Dequeue.");
                // Dequeues samples × Channels.Count shorts into buf in row-major order, which
                // matches the interleaved order of the queue.
                _localBuffer.Dequeue(ref buf, samples * Channels.Count);
                JYLog.Print(JYLogLevel.DEBUG, "After Dequeue.");
            }

            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void ReadRawData(ref short[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            // The row count is the sample count. Finite runs without retrigger cap it at
            // SamplesToAcquire, but retrigger runs accept any row count because data keeps
            // arriving record by record.
            if (Mode == AIMode.Continuous || (Mode == AIMode.Finite && buf.GetLength(0) <= _samplesToAcquire && !_enableRetrigger) ||
                (Mode == AIMode.Finite && _enableRetrigger))
            {
                ReadRawData(ref buf, buf.GetLength(0), timeout);
            }
            else
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer too short!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

        }

        /// <summary>
        /// 读取数据 用户提供内存开辟空间, short[SamplesPerChan*Channels.Count]  AI的取数操作与Convert无关！
        /// </summary>
        /// <param name="buf">buf[SamplesPerChan*Channels.Count].</param>
        /// <param name="samplesPerChannel">读取的采样点个数（1个采样点一个通道读取一次）.</param>
        /// <param name="timeout">读取超时设置.</param>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout)
        {
            // Goes through a temporary [samples, channels] array. Its row-major memory is already
            // interleaved, so BlockCopy keeps index j × channels + i.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            /* read raw data from device*/
            var rawData = new short[samplesPerChannel, Channels.Count];
            ReadRawData(ref rawData, samplesPerChannel, timeout);
            // Copies samplesPerChannel × channels × 2 bytes, so buf must hold at least that many
            // shorts.
            Buffer.BlockCopy(rawData, 0, buf, 0, (int)samplesPerChannel * Channels.Count * 2);
            rawData = null;

        }


        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void ReadRawData(ref short[] buf, int timeout = -1)
        {
            // The sample count is buf.Length / Channels.Count. Example: 2 channels and length 1001
            // give 500 samples, with 1000 shorts copied and the last one untouched.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            /* read raw data from device*/
            var rawData = new short[buf.Length / Channels.Count, Channels.Count];
            ReadRawData(ref rawData, buf.Length / Channels.Count, timeout);
            Buffer.BlockCopy(rawData, 0, buf, 0, rawData.Length * 2);
            rawData = null;
        }

        /// <summary>
        /// 获取回放进度
        /// </summary>
        /// <param name="buf">user data buff</param>
        /// <param name="samplesPerChannel">samples per channel</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Shares _waitLock with the readers. Preview is only available during an active Record
            // run, before the writer has finished.
            _threadException.ReportThreadExceptions();

            lock (_waitLock)
            {
                int retCode = SolbeNorCode.NoError;
                if (Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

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
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }

                // Waits until the preview queue holds at least one sample per channel, or the run
                // ends. A false result from EnqueueWait is treated as a timeout.
                WaitEvent waitEvent = new WaitEvent(() => TaskDone || _localPreviewBuffer.NumOfElement / Channels.Count > 0);
                if (!waitEvent.EnqueueWait(EventQueue, timeout))
                {
                    JYLog.Print(JYLogLevel.ERROR, "Timeout...");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);
                // When the wait ended because the run finished and nothing is queued, the call
                // returns with buf unchanged.
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }

                // Rows scaled: the smaller of the request and the complete samples per channel in
                // the preview queue.
                int datalen = (int)Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count);
                if (_previewBufferLock.WaitOne(-1))
                {
                    // The whole preview queue, at most one record block, goes into the scratch
                    // array. The mutex is then released at once, so the writer's 1 ms try-lock is
                    // rarely refused while scaling runs.
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, (int)_localPreviewBuffer.NumOfElement); //尽可能快速释放数据
                    _previewBufferLock.ReleaseMutex();
                    var scalerange = GetRangeArray();
                    if ((retCode = ScaleRawData(_previewDataConvertBuffer, buf, datalen, scalerange)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                        throw new JYDriverException(retCode);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", datalen);
                }
            }
        }

        /// <summary>
        /// 获取回放进度，用户接收数据需要开辟足够的内存(2* FileStream FRAME)，在最后一次写块确保足够的数据块，可以参考C#例程发生器的数据回放
        /// </summary>
        /// <param name="buf">user data buff</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            // buf.Length / Channels.Count equals the row count only when buf has exactly
            // Channels.Count columns. With more columns the count exceeds the rows and the size
            // check rejects the call.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 获取回放进度
        /// </summary>
        /// <param name="buf">user data buff</param>
        /// <param name="samplesPerChannel">samples per channel</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            //user buffer length need (2* FileStream FRAME * ScaleRange), use last time to write block to ensure check the end

            var recordDataBuffer = new double[samplesPerChannel, Channels.Count];
            // Scales into a temporary [samples, channels] array, then copies its row-major
            // doubles, 8 bytes each, into the flat buffer. Rows with no preview data stay zero.
            GetRecordPreviewData(ref recordDataBuffer, samplesPerChannel, timeout);
            // Copies at most buf.Length doubles. Example: a 1000-element buf with
            // samplesPerChannel 600 on 2 channels receives 1000 of the 1200 values.
            Buffer.BlockCopy(recordDataBuffer, 0, buf, 0, Math.Min(buf.Length, recordDataBuffer.Length) * 8);
            recordDataBuffer = null;
            GC.Collect();
        }

        /// <summary>
        /// 获取回放进度，用户接收数据需要开辟足够的内存(2* FileStream FRAME)，在最后一次写块确保足够的数据块，可以参考C#例程发生器的数据回放
        /// </summary>
        /// <param name="buf">user data buff</param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            // The sample count is the flat length divided by the channel count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 获取回放状态
        /// </summary>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Takes the writer thread's latest values before the mode check. _recordedLength is in
            // seconds, and recordDone turns true when the writer thread ends.
            recordedLength = _recordedLength;
            recordDone = _recordDone;

            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            _threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 方波测量
        /// </summary>
        /// <param name="waveformData"></param>
        /// <returns></returns>
        public SquareWaveResult MeasureSquareWave(double[] waveformData, double sampleRate)
        {
            // WD_MeasureStatistic receives the waveform, sampleRate / 1000 and the full range from
            // WD_GetADFullRange(1). A negative result becomes the exception code.
            int retCode = 0;
            SquareWaveResult ret = new SquareWaveResult();
            wd_record[] record = new wd_record[1];
            wd_histogram[] histo = new wd_histogram[1];

            double fullrange = JY69834Import.WD_GetADFullRange(1);
            short result = JY69834Import.WD_MeasureStatistic(_devHandle.CardID, sampleRate / 1000, fullrange, waveformData, (uint)waveformData.Length, record, histo);
            retCode = result;
            if (result < 0)
            {
                throw new JYDriverException(retCode);
            }

            // Copies the native record struct into the managed result by marshalling it out and
            // back. This relies on SquareWaveResult having a layout that matches wd_record.
            IntPtr recordptr = Marshal.AllocHGlobal(Marshal.SizeOf(record[0]));
            try
            {
                Marshal.StructureToPtr(record[0], recordptr, false);
                Marshal.PtrToStructure(recordptr, ret);
            }
            finally
            {
                Marshal.FreeHGlobal(recordptr);
            }
            return ret;
        }

        /// <summary>
        /// Returns true at once when no run is active. Otherwise it waits on the done event, then
        /// reports worker exceptions, so a failed run throws instead of returning.
        /// </summary>
        public bool WaitUntilDone(int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (!_taskDone)
            {
                bool ret = _waitUntilDoneEvent.Wait(timeout);
                _threadException.ReportThreadExceptions();
                return ret;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 启动采集任务
        /// </summary>
        public void Start()
        {
            int errorCode = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();

            // claim card ai resource
            if (_devHandle.AIReserved)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
            }
            // check channel count
            if (Channels.Count < 1 || Channels.Count > (int)_devHandle.ChannelCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Channel Count unreasonable!");
            }
            // Per-run state is reset before configuration. AIConfig reads _enableSDRAM, so it must
            // be decided first.
            _isOverflow = false;
            _lastRdyIdx = 0;
            _aiConvertOk = false;
            _enableSDRAM = false;
            _recordDone = false;
            _enableMultiRecInOneBuffer = false;
            _threadException.ClearThreadExceptions();
            // The default host buffer holds 1/25 s of data for all channels. Example: 1e6 S/s × 2
            // channels / 25 = 80000 samples.
            uint dmaSize = (uint)(_adjustedSampleRate * Channels.Count / 25);
            // 10M data and more, it shall use sdram
            if (Mode == AIMode.Finite && _samplesToAcquire * Channels.Count >= 10000000 && !_enableSDRAM)
            {
                JYLog.Print("10MS should use SDRAM.");
                dmaSize = 4 * 1024 * 1024 * (uint)Channels.Count;
                _enableSDRAM = true;
            }

            // ClockCheck must run before AIConfig. It fixes the time base and adjusted rate that
            // AIConfig checks and uses for trigger delays.
            ClockCheck();

            #region 配置AI通道，启动板卡
            // config hardware
            errorCode = AIConfig();
            if (errorCode < 0)
            {
                // Error code -127 gets a message naming a missing clock source or time base. Any
                // other negative code is thrown as is.
                if (errorCode == -127)
                {
                    throw new JYDriverException(errorCode, "The selected clock source or timebase is not present.");
                }
                else
                {
                    throw new JYDriverException(errorCode);
                }
            }


            // Retrigger runs size the host buffer for up to 2e7 samples per channel:
            // ReTriggerCount records, or 100 records when infinite. Example: 10000 × 3 records × 2
            // channels = 60000.
            if ((Mode == AIMode.Finite) && _enableRetrigger)
            {
                if (Trigger.ReTriggerCount == -1)
                {
                    dmaSize = (uint)(((Math.Min(20000000, _samplesToAcquire * 100))) * Channels.Count);
                }
                else if (Trigger.ReTriggerCount > 0)
                {
                    dmaSize = (uint)(((Math.Min(20000000, _samplesToAcquire * Trigger.ReTriggerCount))) * Channels.Count);
                }
            }
            else if (Mode == AIMode.Finite && !_enableSDRAM)
            {
                // A plain Finite run holds exactly one acquisition in the host buffer.
                dmaSize = (uint)(_samplesToAcquire * Channels.Count);
            }

            //假如设置了用户缓冲区大小，检查是否合理，30M以上重触发必须配置缓存大小
            if (_bufferLenSet)
            {
                // For streaming modes a user size must cover at least 0.1 s per channel, and it
                // replaces the computed host buffer size.
                if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                {
                    if (BufLenInSamples < (int)(SampleRate * 0.1))
                    {
                        JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                    }
                    dmaSize = (uint)((long)BufLenInSamples * Channels.Count);

                }

                // In the Finite cases the user size is only checked against a minimum. Infinite
                // retrigger needs min(8e6, 100 records), and counted retrigger needs min(2e7, all
                // records). Example: 10000 samples infinite needs 1e6.
                if (Mode == AIMode.Finite && _enableRetrigger)
                {
                    if (Trigger.ReTriggerCount == -1)
                    {
                        if (_bufLenInSamples < (int)(Math.Min(8000000, _samplesToAcquire * 100)))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！无限重触发至少需要缓存100次重触发的数据或8M Samples.");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else if (Trigger.ReTriggerCount > 0)
                    {
                        if (_bufLenInSamples < (int)(Math.Min(20000000, _samplesToAcquire * Trigger.ReTriggerCount)))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限重触发至少需要缓存有限次重触发的数据或最大20M");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }

                    }

                }
                else if (Mode == AIMode.Finite)
                {
                    if (!_enableSDRAM)
                    {
                        if (_bufLenInSamples < _samplesToAcquire)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }
                    else
                    {
                        // With SDRAM, a user size needs at least 2e7 × channels samples.
                        if (_bufLenInSamples < 2e7 * Channels.Count)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                    }

                }
            }


            _samplesFetchedPerChannel = 0;

            // config continuous acquisition
            if ((errorCode = ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // Rounds dmaSize up to a multiple of two halves across all channels. Example:
                // 80000 with a 100000-sample half on 2 channels becomes 400000.
                dmaSize = this.GetNearestOfMBlocksize(dmaSize, (uint)(2 * _AIDoubleBuffSize * Channels.Count));
                _localBuffer = new CircularBufferEx<short>((int)dmaSize);
                if (Mode == AIMode.Record)
                {
                    // Record blocks cover about 50 ms per channel, rounded to a power of two, times
                    // the channel count, so a block holds whole frames, and never less than 4096
                    // samples. Example: 1e7/20 = 5e5 rounds to 524,288, × 2 channels = 1,048,576.
                    _recordBlockSize = (int)GetNearest2N(Math.Max((uint)(_adjustedSampleRate / 20), 4096 / (uint)Channels.Count)) * Channels.Count;

                    _localPreviewBuffer = new CircularBufferEx<short>(_recordBlockSize);
                    // The record file is created and truncated at Start, before the device is
                    // reserved, so a failure here leaves AI unclaimed.
                    CreateRecordFile();

                    _previewBufferLock = new Mutex();
                    _thdWriteDataFile = new Thread(ThdWriteDataFile);

                    _previewDataConvertBuffer = new short[_recordBlockSize / Channels.Count, Channels.Count];
                }

                _thdAcquireData = new Thread(ThdAcquireData);

                // Claimed before the native start and released again if the start fails, so a
                // failed Start does not keep the device reserved.
                _devHandle.AIReserved = true;
                // SampleRate is time base / divisor, so this division recovers the divisor.
                // Example: 1e8 / 3.333e7 gives 3. The same value is also passed as the sample
                // interval.
                UInt32 scnRate = (uint)(_timeBaseClockRate / SampleRate);
                uint sampleIetrval = scnRate;
                UInt32 blockSize = _AIDoubleBuffSize;
                // Single-record Finite runs and infinite retrigger give the driver
                // SamplesToAcquire rounded up to the AINDBF block size. All other cases pass one
                // half.
                if ((Mode == AIMode.Finite && !_enableRetrigger) || (_enableRetrigger && Trigger.ReTriggerCount < 0))
                {
                    blockSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AINDBFBlockSize);
                }

                _bufIdx = 0;
                errorCode = JY69834Import.WD_AI_ContReadMultiChannels(
                        _devHandle.CardID, (ushort)(Channels.Count),
                        GetChannelArray(), _bufferId0, blockSize,
                        scnRate, sampleIetrval, 2);

                // TaskDone = false must come before the threads start, because both thread loops
                // exit as soon as it is true. The writer is started only for Record runs.
                if (errorCode == SolbeNorCode.NoError)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "AI Started OK!");
                    TaskDone = false;
                    _aiStarted = true;

                    _thdAcquireData.Start();

                    if (Mode == AIMode.Record)
                        _thdWriteDataFile.Start();
                }
                else
                {
                    JYLog.Print(JYLogLevel.ERROR, "WD_AI_ContReadMultiChannels Failed! Error Code={0}", errorCode);
                    _devHandle.AIReserved = false;
                    throw new JYDriverException(errorCode);
                }

            }
            else
            {
                throw new JYDriverException(errorCode);
            }

            #endregion
        }

        /// <summary>
        /// 软件触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            // Soft triggers are sent only to a started task configured for Software triggering.
            // AIConfig already requires retrigger for that trigger type.
            _threadException.ReportThreadExceptions();

            if (!_aiStarted)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not been started.");

            if (Trigger.Type != AITriggerType.Software)
            {
                JYLog.Print(JYLogLevel.ERROR, "TriggerType is {0}, EnableRetrigger is {1}, cannot call SoftTrigGen", Trigger.Type, _enableRetrigger);
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }

            short retCode = 0;

            if ((retCode = JY69834Import.WD_SoftTriggerGen(_devHandle.CardID, 1)) < SolbeNorCode.NoError)
            {
                JYLog.Print(JYLogLevel.ERROR, "WD_SoftTriggerGen Error! Error Code={0}", retCode);
                throw new JYDriverException((int)retCode);
            }
        }

        /// <summary>
        /// 停止数据采集模式下的采集任务
        /// </summary>
        public void Stop()
        {
            int errorCode = SolbeNorCode.NoError;
            // The test-and-clear of _aiStarted runs under a lock, so a user Stop, a worker's
            // asynchronous Stop and the finalizer tear down the hardware only once. A CardID of
            // 65535 also returns early.
            lock (this)
            {
                if (!_aiStarted || _devHandle.CardID == 65535)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Stopped! Return...");
                    return;
                }

                _aiStarted = false;
            }
            _devHandle.AIReserved = false;
            // Writes the field directly. Both worker loops read it through TaskDone and leave on
            // their next pass.
            _taskDone = true;
            try
            {
                // The acquisition thread gets 200 ms to finish its pass before it is aborted.
                if (_thdAcquireData.IsAlive && !_thdAcquireData.Join(200))
                {
                    _thdAcquireData.Abort();
                    JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit Abnormally...");
                }

                JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit OK...");

                // 转入到record处理 -----  start
                if (Mode == AIMode.Record)
                {
                    // The writer gets up to 30 s, enough to flush queued blocks, trim and close
                    // the file in its finally before teardown goes on.
                    if (_thdWriteDataFile.IsAlive && !_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }

                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                }
                // 转入到record处理 -----  end

                if (_devHandle != null)
                {
                    UInt32 bufferSize;
                    uint accessCnt;

                    #region 配置AI 资源释放操作
                    // The order is: stop the async transfer, reset the driver's buffer list, drop
                    // any trigger routing, then free the native buffers, so the driver no longer
                    // writes into freed memory. Native errors here are only logged.
                    if ((errorCode = JY69834Import.WD_AI_AsyncClear(_devHandle.CardID, out accessCnt, out bufferSize)) < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "WD_AI_AsyncClear Failed! Error Code:{0}", errorCode);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WD_AI_AsyncClear OK...");

                    if ((errorCode = JY69834Import.WD_AI_ContBufferReset(_devHandle.CardID)) < 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "WD_AI_ContBufferReset Failed! Error Code:{0}", errorCode);
                    }

                    if (Sync.Topology != SyncTopology.Independent)
                    {
                        if ((errorCode = JY69834Import.WD_Signal_DisConn(_devHandle.CardID, (ushort)SignalFunction.FUNCTION_TRIGGER,
                                (ushort)Sync.TriggerRouting)) < 0)
                        {
                            JYLog.Print(JYLogLevel.DEBUG, "WD_SSI_SourceClear Failed! Error Code:{0}", errorCode);
                        }
                        else
                            JYLog.Print(JYLogLevel.DEBUG, "WD_SSI_SourceClear OK...");
                    }

                    if (_readbuffer1 != IntPtr.Zero)
                    {
                        JY69834Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer1);
                        _readbuffer1 = IntPtr.Zero;
                    }

                    if (_readbuffer0 != IntPtr.Zero)
                    {
                        JY69834Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer0);
                        _readbuffer0 = IntPtr.Zero;
                    }

                    JYLog.Print(JYLogLevel.DEBUG, "GCHandle Free OK...");

                    #endregion
                }
            }
            catch (Exception ex)
            {
                JYLog.Print(JYLogLevel.ERROR, "Stop Exception, Msg={0}", ex.Message);
                return;
            }
            finally
            {
                _threadException.ReportThreadExceptions();
                // The queue is disposed only when empty, so samples left by a finished run can
                // still be read afterwards.
                if (_localBuffer.NumOfElement == 0)
                    _localBuffer.Dispose();
            }
            return;
        }

        /// <summary>
        /// 析构函数，终止任务
        /// </summary>
        ~IxviTraAITask()
        {
            // Releases the device and native buffers if the task is dropped without Stop. Stop
            // returns at once when nothing is running.
            Stop();
        }

        #region AI Operation function

        private void ThdAcquireData()
        {
            JYLog.Print("AI Task Started...");
            IntPtr bufferPtr = IntPtr.Zero;
            int startIdx = 0;
            int bufferSampleCount;
            bool stopped = false;
            // Stop joins this thread, so it cannot run inline here. It runs asynchronously, its
            // result is kept in _pendingStop for the next Start, and its exceptions are stored for
            // the caller.
            Action stopLater = () =>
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
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                }
            };

            while (!TaskDone)
            {
                #region 数据提取及处理部分
                // FetchBuffer returns interleaved sample count across all channels: 0 for no new
                // data, negative for a driver error. It points bufferPtr at the native buffer and
                // startIdx at the first sample.
                if ((bufferSampleCount = FetchBuffer(out bufferPtr, ref startIdx, ref stopped)) > 0)
                {
                    #region Get Data 部分
                    // Streaming and SDRAM runs enqueue exactly what was fetched. Overflow is
                    // flagged when a user limit is set and would be exceeded, but the samples are
                    // still enqueued.
                    if (_enableSDRAM || Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        try
                        {
                            _samplesFetchedPerChannel += bufferSampleCount / Channels.Count;
                            if (_bufferLenSet && _localBuffer.NumOfElement + bufferSampleCount > _bufLenInSamples)
                                _isOverflow = true;
                            _localBuffer.Enqueue(bufferPtr, startIdx, bufferSampleCount);
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", bufferSampleCount / Channels.Count, _samplesFetchedPerChannel);
                        }
                        catch (Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                            TaskDone = true;
                            _pendingStop = stopLater.BeginInvoke(null, null);
                        }
                    }
                    else
                    {
                        try
                        {
                            //finite continous with limit
                            if (_enableRetrigger && Trigger.ReTriggerCount >= 0)
                            {
                                _samplesFetchedPerChannel += bufferSampleCount / Channels.Count;
                                _localBuffer.Enqueue(bufferPtr, startIdx, bufferSampleCount);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            //finite continous without limit
                            else if (_enableRetrigger && Trigger.ReTriggerCount < 0)
                            {
                                // Infinite retrigger enqueues one whole half, whatever the
                                // returned count. Example: 200 packed records of 10000 samples on
                                // 2 channels gives 4e6 shorts, and otherwise a single record.
                                if (_enableMultiRecInOneBuffer)
                                {
                                    _samplesFetchedPerChannel += _AIDoubleBuffSize;
                                    _localBuffer.Enqueue(bufferPtr, startIdx, (int)_AIDoubleBuffSize * Channels.Count);
                                }
                                else
                                {
                                    _samplesFetchedPerChannel += SamplesToAcquire;
                                    _localBuffer.Enqueue((IntPtr)bufferPtr, startIdx, SamplesToAcquire * Channels.Count);
                                }

                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", _enableMultiRecInOneBuffer ? (int)_AIDoubleBuffSize : SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                            //finite without retrigger
                            else
                            {
                                // A single Finite acquisition enqueues one record, although the
                                // native buffer may be larger after rounding to the block size.
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                _localBuffer.Enqueue((IntPtr)bufferPtr, startIdx, SamplesToAcquire * Channels.Count);
                                JYLog.Print("Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        catch (Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                            TaskDone = true;
                            _pendingStop = stopLater.BeginInvoke(null, null);
                        }
                    }

                    if (Mode == AIMode.Finite)
                    {
                        //有重触发次数限制的case, 判断是否是最后一次重触发
                        if (_enableRetrigger)
                        {
                            // Retrigger runs end when the driver reports its stop flag, after this
                            // pass's records are already queued.
                            if (stopped)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                                _pendingStop = stopLater.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                        else if (_enableSDRAM)
                        {
                            //必须少取点，才能及时停止，避免数据buffer积压太大，超大数据会占用大量内存
                            if (_samplesFetchedPerChannel >= _samplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stopLater.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                            else if (_localBuffer.NumOfElement > 80000000 && _aiConvertOk)
                            {
                                JYLog.Print("Set Task Done!");
                                JYLog.Print("_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                while (!_taskDone)
                                {
                                    if (_localBuffer.NumOfElement < 80000000)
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
                            _pendingStop = stopLater.BeginInvoke(null, null);
                            TaskDone = true;
                        }
                    }
                    #endregion
                }
                else if (Mode == AIMode.Finite & stopped)//有限无重触发
                {
                    JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                    _pendingStop = stopLater.BeginInvoke(null, null);
                    TaskDone = true;
                }

                // A negative count is a driver error. It is stored for the caller, the run is
                // marked done, and Stop runs asynchronously.
                if (bufferSampleCount < 0)
                {
                    _threadException.AppendThreadException(new JYDriverException(bufferSampleCount));
                    _pendingStop = stopLater.BeginInvoke(null, null);
                    TaskDone = true;
                }
                #endregion

                // Re-checks every waiter after each poll. The 1 ms sleep sets the polling rate of
                // both the driver and the waiters.
                ActivateWaitEvents();
                Thread.Sleep(1);
            }
            // A final pass after TaskDone becomes true releases every remaining waiter, because
            // ActivateWaitEvents signals all of them once the task is done.
            ActivateWaitEvents();

            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// Each queued waiter is examined once per pass: satisfied ones are signalled, the rest are
        /// put back. Count is read once, as signalled waiters leave the queue.
        /// </summary>
        private void ActivateWaitEvents()
        {
            lock (EventQueue)
            {
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    WaitEvent ev = EventQueue.Dequeue();
                    // Null or disabled entries are dropped without being re-queued.
                    if (ev != null && ev.IsEnabled)
                    {
                        if (TaskDone || ev.ConditionHandler())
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

        private void ThdWriteDataFile()
        {
            JYLog.Print("ThdWriteDataFile Started...");
            // Bytes for one block of 2-byte samples, pinned so the same memory can take a Dequeue
            // by pointer and then go straight to FileStream.Write.
            byte[] samplesBuffer = new byte[_recordBlockSize * 2];

            GCHandle h = GCHandle.Alloc(samplesBuffer, GCHandleType.Pinned);
            IntPtr bufferPtr = h.AddrOfPinnedObject();

            _recordedLength = 0;
            long recordedLengthInSampleCount = 0;
            Action stopLater = () =>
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
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                }
            };
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while (!TaskDone)
            {
                try
                {
                    // Waits up to 200 ms for a full block, so TaskDone is checked at least five
                    // times a second even when no data arrives.
                    WaitEvent waitEvent = new WaitEvent(() => TaskDone || _localBuffer.NumOfElement >= _recordBlockSize);
                    if (waitEvent.EnqueueWait(EventQueue, 200))
                    {
                        long localBufferDataLength = _localBuffer.NumOfElement;
                        if (!TaskDone && _localBuffer.NumOfElement >= _recordBlockSize)
                        {
                            JYLog.Print("Start..._recordBlockSize={0}", _recordBlockSize);

                            // Inside the loop only full blocks are written, which keeps every
                            // unbuffered write a whole number of sectors.
                            _localBuffer.Dequeue(bufferPtr, 0, _recordBlockSize);

                            WriteDataToFile(samplesBuffer, 0, _recordBlockSize * 2);

                            recordedLengthInSampleCount += _recordBlockSize;
                            // Example: 1,048,576 samples on 2 channels at 1e7 S/s is 0.0524 s
                            // recorded.
                            _recordedLength = (double)recordedLengthInSampleCount / Channels.Count / _adjustedSampleRate;

                            //为保证计算机内存不被预览数据撑爆，只在内存中保留少量最新的预览数据
                            if (sw.ElapsedMilliseconds > 100 && _localBuffer.NumOfElement < 5 * _recordBlockSize && _previewBufferLock.WaitOne(1))
                            {
                                _localPreviewBuffer.Clear();
                                _localPreviewBuffer.Enqueue(bufferPtr, 0, (int)_recordBlockSize);

                                _previewBufferLock.ReleaseMutex();
                                sw.Restart();
                                JYLog.Print("Write {0} samples to preview queue.", _recordBlockSize / Channels.Count);
                            }

                            JYLog.Print("_recordedLength={0},_localBuffer.NumOfElement={1} ", _recordedLength, _localBuffer.NumOfElement);

                            // A finite recording ends once the requested seconds are written.
                            // Setting TaskDone also ends the acquisition thread's loop.
                            if ((Record.Mode == RecordMode.Finite) && _recordedLength >= Record.Length)
                            {
                                TaskDone = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                    TaskDone = true;
                    _pendingStop = stopLater.BeginInvoke(null, null);
                }
            }

            try
            {
                //有限采集任务完成后，可能还有部分数据存在buffer中没取出，尽可能多的写入文件
                if (Record.Mode == RecordMode.Finite && (_recordedLength < Record.Length) && _localBuffer.NumOfElement > _recordBlockSize)
                {
                    while (_recordedLength < Record.Length && _localBuffer.NumOfElement > 0)
                    {
                        int buffSize = (int)((_localBuffer.NumOfElement > (int)((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count)) ?
                            ((int)((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count)) :
                            (_localBuffer.NumOfElement));
                        buffSize = Math.Min(buffSize, _recordBlockSize);
                        _localBuffer.Dequeue(bufferPtr, 0, buffSize);

                        // The unbuffered file takes only whole 512-byte sectors (a block is a whole
                        // number of them), so a last part short of a block is written padded up to
                        // a sector; SetLength below cuts the file back to the recorded samples.
                        WriteDataToFile(samplesBuffer, 0, (buffSize * 2 + 511) / 512 * 512);

                        recordedLengthInSampleCount += buffSize;
                        _recordedLength = (double)recordedLengthInSampleCount / Channels.Count / _adjustedSampleRate;
                    }
                    // Cuts off the sector padding of the last write, leaving exactly the recorded
                    // samples times 2 bytes.
                    _fs.SetLength(recordedLengthInSampleCount * 2);
                }
                else if (Record.Mode == RecordMode.Infinite)
                {
                    // Infinite recordings flush only while more than a block is queued. A smaller
                    // remainder is discarded by the Clear in the finally.
                    while (_localBuffer.NumOfElement > _recordBlockSize)
                    {
                        int buffSize = (int)Math.Min(_localBuffer.NumOfElement, _recordBlockSize);
                        _localBuffer.Dequeue(bufferPtr, 0, buffSize);

                        WriteDataToFile(samplesBuffer, 0, buffSize * 2);

                        recordedLengthInSampleCount += buffSize;
                        _recordedLength = (double)recordedLengthInSampleCount / Channels.Count / _adjustedSampleRate;
                    }

                    JYLog.Print("Infinite Write OK!");
                }
            }
            catch (Exception ex)
            {
                _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                return;
            }
            finally
            {
                // Runs even after the catch's return. Stop, started here on another thread, joins
                // this thread, so the file is closed and the pin freed before teardown completes.
                // The last ActivateWaitEvents releases preview readers.
                if (Mode == AIMode.Record)
                    _recordDone = true;

                _localBuffer.Clear();
                _pendingStop = stopLater.BeginInvoke(null, null);
                CloseRecordFile();

                h.Free();
                JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit! Write Length={0} seconds.", _recordedLength);
                ActivateWaitEvents();
            }
            return;
        }

        private int CreateRecordFile()
        {
            // FILE_FLAG_NO_BUFFERING bypasses the OS cache. Create truncates an existing file, so
            // no old tail remains beyond the newly written data.
            _recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete,
                                     IntPtr.Zero, FileMode.Create, FILE_FLAG_NO_BUFFERING, IntPtr.Zero);

            // The FileStream throws if CreateFile returned an invalid handle. That exception
            // propagates out of Start.
            _fs = new FileStream(_recordFileHandle, System.IO.FileAccess.Write);
            return 0;
        }

        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
                throw new ArgumentException("data parameter cannot be null!");
            // Writes exactly count bytes. With the unbuffered handle, callers pass sector-sized
            // counts.
            _fs.Write(data, index, count);
            return 0;
        }

        private int CloseRecordFile()
        {
            // The stream is closed first, then the handle it wraps.
            _fs.Close();
            _recordFileHandle.Close();
            return 0;
        }

        /// <summary>
        /// 根据输入的电压上下限得到设备支持的量程编码
        /// </summary>
        /// <param name="rangeLow"></param>
        /// <param name="rangeHigh"></param>
        /// <returns></returns>
        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            // Picks the narrowest range that holds both bounds. Example: -2..3 V gives AD_B_5_V,
            // and -0.5..0.5 gives AD_B_0_5_V. Inverted bounds or bounds beyond ±10 V return
            // ErrorParam.
            int range = SolbeNorCode.NoError;

            if (rangeLow >= rangeHigh || rangeLow < -10.0 || rangeHigh > 10.0)
            {
                return SolbeNorCode.ErrorParam;
            }
            else if (rangeLow >= -0.5 && rangeHigh <= 0.5)
            {
                range = (int)SignalRange.AD_B_0_5_V;
            }
            else if (rangeLow >= -1.0 && rangeHigh <= 1.0)
            {
                range = (int)SignalRange.AD_B_1_V;
            }
            else if (rangeLow >= -5.0 && rangeHigh <= 5.0)
            {
                range = (int)SignalRange.AD_B_5_V;
            }
            else if (rangeLow >= -10.0 && rangeHigh <= 10.0)
            {
                range = (int)SignalRange.AD_B_10_V;
            }
            else
            {
                return SolbeNorCode.ErrorParam;
            }

            return range;
        }
        /// <summary>
        /// 将短整型原是数据转换成双精度浮点数格式的电压测量值，此方法用于old sample
        /// </summary>
        /// <param name="rawData">待转换的数据缓冲区IntPtr Type.</param>
        /// <param name="scaledData">转换得到的存放电压测量值的数据缓冲区IntPtr Type.</param>
        /// <param name="samples">样本点数the.</param>
        /// <param name="scaleRange">量程设置.</param>
        /// <returns></returns>
        private unsafe int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, UInt16[] scaleRange)
        {
            // Works on interleaved memory, where sample j of channel i is at j × channels + i.
            // Both buffers must hold samples × channels values.
            int channels = Channels.Count;
            int scanPoints = samples;
            for (int i = 0; i < channels; i++)
            {
                // Volts = raw / 32768 × full scale. Example: raw 16384 on the 10 V range is 5.0 V.
                // An unknown code returns ErrorParam with earlier channels already scaled.
                switch (scaleRange[i])
                {
                    case (int)SignalRange.AD_B_10_V:
                        for (int j = 0; j < scanPoints; j++)
                            *((double*)(scaledData) + j * channels + i) = *((short*)(rawData) + j * channels + i) / 32768.0 * 10;
                        break;
                    case (int)SignalRange.AD_B_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            *((double*)(scaledData) + j * channels + i) = *((short*)(rawData) + j * channels + i) / 32768.0 * 5;
                        break;
                    case (int)SignalRange.AD_B_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            *((double*)(scaledData) + j * channels + i) = *((short*)(rawData) + j * channels + i) / 32768.0 * 1;
                        break;
                    case (int)SignalRange.AD_B_0_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            *((double*)(scaledData) + j * channels + i) = *((short*)(rawData) + j * channels + i) / 32768.0 * 0.5;
                        break;
                    case (int)SignalRange.AD_B_0_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            *((double*)(scaledData) + j * channels + i) = *((short*)(rawData) + j * channels + i) / 32768.0 * 0.1;
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }

            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 将短整型数据转换成双精度浮点数格式的电压测量值，此方法用于old sample
        /// </summary>
        /// <param name="rawData">待转换的数据缓冲区.</param>
        /// <param name="scaledData">转换得到的存放电压测量值的数据缓冲区.</param>
        /// <param name="samples">样本点数.</param>
        /// <param name="scaleRange">量程设置.</param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[] scaledData, int samples, UInt16[] scaleRange)
        {
            // The range array must have one entry per column. Rows are capped at the data actually
            // present.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }
            int channels = Channels.Count;
            // The flat output needs at least scanPoints × channels elements.
            int scanPoints = Math.Min(rawData.Length / Channels.Count, samples);
            for (int i = 0; i < channels; i++)
            {
                switch (scaleRange[i])
                {
                    case (int)SignalRange.AD_B_10_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j * channels + i] = rawData[j, i] / 32768.0 * 10;
                        break;
                    case (int)SignalRange.AD_B_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j * channels + i] = rawData[j, i] / 32768.0 * 5;
                        break;
                    case (int)SignalRange.AD_B_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j * channels + i] = rawData[j, i] / 32768.0 * 1;
                        break;
                    case (int)SignalRange.AD_B_0_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j * channels + i] = rawData[j, i] / 32768.0 * 0.5;
                        break;
                    case (int)SignalRange.AD_B_0_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j * channels + i] = rawData[j, i] / 32768.0 * 0.1;
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 将短整型原是数据转换成双精度浮点数格式的电压测量值
        /// </summary>
        /// <param name="rawData">待转换的数据缓冲区.</param>
        /// <param name="scaledData">转换得到的存放电压测量值的数据缓冲区.</param>
        /// <param name="samples">样本点数.</param>
        /// <param name="scaleRange">量程设置.</param>
        /// <returns></returns>
        private int ScaleRawData(short[,] rawData, double[,] scaledData, int samples, UInt16[] scaleRange)
        {
            // Channels are taken from the raw array's columns, which must match the range array.
            // The output array must have at least as many columns.
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            int channels = rawData.GetLength(1);
            // Scales only as many rows as both the request and the raw array allow. Rows beyond
            // that in scaledData are left unchanged.
            int scanPoints = Math.Min(rawData.GetLength(0), samples);
            for (int i = 0; i < channels; i++)
            {
                switch (scaleRange[i])
                {
                    case (int)SignalRange.AD_B_10_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 10;
                        break;
                    case (int)SignalRange.AD_B_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 5;
                        break;
                    case (int)SignalRange.AD_B_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 1;
                        break;
                    case (int)SignalRange.AD_B_0_5_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 0.5;
                        break;
                    case (int)SignalRange.AD_B_0_1_V:
                        for (int j = 0; j < scanPoints; j++)
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 0.1;
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 获取各个通道范围
        /// </summary>
        /// <returns></returns>
        private UInt16[] GetRangeArray()
        {
            // Range codes are recomputed from each channel's stored bounds, in Channels order,
            // which is the column order of the data.
            UInt16[] scaleRange = new UInt16[Channels.Count];

            for (int i = 0; i < Channels.Count; i++)
            {
                scaleRange[i] = (UInt16)GetVendorRange(Channels[i].RangeLow, Channels[i].RangeHigh);
            }
            return scaleRange;
        }

        private UInt16[] GetChannelArray()
        {
            // Channel ids in Channels order, which is the scan order given to the driver and the
            // column order of every buffer.
            UInt16[] channelArray = new UInt16[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                channelArray[i] = (UInt16)Channels[i].ChannelID;
            }
            return channelArray;
        }

        private UInt32 GetNearest2N(UInt32 a)
        {
            // Rounds up to a power of two. Zero gives 1.
            UInt32 result = 1;
            if (a <= 0)
            {
                return result;
            }

            // Shifts until the top bit was the highest set bit. Any lower bits left mean the next
            // power up, none mean the value itself. Example: 5e5 (highest bit 262144, more below)
            // gives 524288, and 4096 gives 4096.
            for (int i = 0; i < 32; ++i)
            {
                a = a << 1;
                if ((a & 0x80000000) == 0x80000000)
                {
                    if ((a & (0x7fffffff)) > 0)
                    {
                        result = result << (32 - i - 1);
                        break;
                    }
                    else
                    {
                        result = result << (32 - i - 2);
                        break;
                    }
                }
            }

            return result;
        }

        private int FetchBuffer(out IntPtr bufferPtr, ref int startIdx, ref bool stopped)
        {
            // Returns a count of interleaved samples across all channels, 0 when nothing is ready
            // or a logged driver call failed, and a negative code only when not started or when
            // single-buffer retrigger fails. stopped is set only by the non-double-buffer paths.
            bufferPtr = IntPtr.Zero;
            startIdx = 0;
            if (!_aiStarted)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return SolbeNorCode.IncorrectCallOrder;
            }

            int retCode = SolbeNorCode.NoError;
            byte retFlag = 0;
            byte readyBuffer = 0;
            byte stopFlag = 0;
            stopped = false;
            UInt32 completeCnt;

            #region  AI 缓存处理
            if (_enableAIDbfMode || _confgiAI2Buffer)
            {
                // For infinite retrigger with two buffers, the driver's ready index picks
                // _readbuffer0 or _readbuffer1. A full half is always returned.
                if (_enableRetrigger)
                {
                    UInt32 rdyCnt;
                    if ((retCode = JY69834Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out retFlag, out stopFlag, out rdyCnt)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady Error, Code = {0}", retCode);
                        return 0;
                    }

                    if (retFlag == 1)
                    {
                        if (rdyCnt == 0)
                            bufferPtr = _readbuffer0;
                        else
                            bufferPtr = _readbuffer1;
                        JYLog.Print("取出双缓冲{0}中的数据", rdyCnt);
                        return (int)(_AIDoubleBuffSize) * Channels.Count;

                    }
                    else
                    {
                        return 0;
                    }

                }

                try
                {
                    // An exception from the native half-ready call is logged, readyBuffer stays 0,
                    // and the call returns no data.
                    if ((retCode = JY69834Import.WD_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out readyBuffer, out stopFlag)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncDblBufferHalfReady failed! Error code={0}", retCode);
                        return 0;
                    }
                }
                catch (Exception e)
                {
                    JYLog.Print(e.Message);
                }

                // 取出双缓冲中没有取出的数据
                if (readyBuffer == 1)
                {
                    // Halves alternate 0, 1, 0, 1, tracked locally. This depends on reading every
                    // ready half once, in order.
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
                    return (int)(_AIDoubleBuffSize) * Channels.Count;

                }
                else
                {
                    return 0;
                }
            }
            #endregion

            #region AI无缓存处理


            // Counted or infinite retrigger into one large buffer, where records sit back to back.
            if (_enableRetrigger) //直接采样重触发
            {
                UInt32 reTrigCnt;
                retCode = JY69834Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out readyBuffer, out stopFlag, out reTrigCnt);

                stopped = (stopFlag == 1);

                UInt32 newData = 0;
                if (retCode == SolbeNorCode.NoError)
                {
                    if (readyBuffer == 1)
                    {
                        // The ready index counts completed retriggers. Only records after the last
                        // one seen are returned, at offset lastIdx × SamplesToAcquire × Channels.Count
                        // inside the single buffer.
                        newData = reTrigCnt - _lastRdyIdx;
                        JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", newData, reTrigCnt);
                        if (newData > 0)
                        {
                            startIdx = (int)_lastRdyIdx * _samplesToAcquire * Channels.Count;
                            bufferPtr = _readbuffer0;
                            _lastRdyIdx = reTrigCnt;
                        }
                    }
                    // On the driver's stop flag, the records from _lastRdyIdx up to ReTriggerCount
                    // are returned, then the transfer is cleared. Example: count 5 with 3 seen
                    // returns 2 records at offset 3 × S × C.
                    if (stopFlag == 1)
                    {
                        newData = (UInt32)(Trigger.ReTriggerCount - _lastRdyIdx);
                        JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", newData, reTrigCnt);
                        if (newData > 0)
                        {
                            startIdx = (int)_lastRdyIdx * SamplesToAcquire * Channels.Count;
                            bufferPtr = _readbuffer0;
                        }

                        // AsyncClear
                        UInt32 bufferSize;
                        retCode = JY69834Import.WD_AI_AsyncClear(_devHandle.CardID, out completeCnt, out bufferSize);
                        if (retCode != SolbeNorCode.NoError)
                        {
                            JYLog.Print("WD_AI_AsyncClear Failed. ErrorCode={0}", retCode);
                            return retCode;
                        }
                    }
                    if ((readyBuffer != 1 && stopFlag != 1) || (newData <= 0))
                    {
                        return 0;
                    }

                    // Converts records to interleaved samples: records × SamplesToAcquire ×
                    // Channels.Count.
                    return (int)(newData * SamplesToAcquire) * Channels.Count; //Trigger.ReTriggerCount表示最终要完成的重触发采样次数

                }
                else
                {
                    JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}", retCode);
                    return retCode;
                }
            }
            else
            {
                // SDRAM runs first wait for the conversion into board memory to finish, which also
                // sets the WaitUntilDone event. Data is then pulled by DMA.
                if (_enableSDRAM)
                {
                    if (!_aiConvertOk)
                    {
                        if ((retCode = JY69834Import.WD_AI_ConvertCheck(_devHandle.CardID, out stopFlag)) < 0)
                        {
                            JYLog.Print("WD_AI_ConvertCheck failed! Error code={0}", retCode);
                            return 0;
                        }

                        if (stopFlag == 1)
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
                        uint transCnt = 0;
                        uint remCount = 0;
                        // Each call moves up to one half across all channels into _readbuffer0 and
                        // returns the count moved. The stop flag marks the last transfer.
                        if ((retCode = JY69834Import.WD_AI_DMA_TransferBySize(_devHandle.CardID, 10.0f, _bufferId0,
                               (uint)(_AIDoubleBuffSize * Channels.Count), out transCnt, out remCount, out stopFlag)) < 0)
                        {
                            JYLog.Print("WD_AI_DMA_TransferBySize failed! Error code={0}", retCode);
                            return 0;
                        }

                        JYLog.Print("WD_AI_DMA_TransferBySize,transferCount={0}, remainCount={1}", transCnt, remCount);

                        bufferPtr = _readbuffer0;
                        stopped = (stopFlag == 1);
                        return (int)transCnt;
                    }
                }



                // A plain Finite run delivers only once, when the driver reports stop. The full
                // rounded buffer is returned, and the acquisition thread enqueues only
                // SamplesToAcquire per channel of it.
                if ((retCode = JY69834Import.WD_AI_AsyncCheck(_devHandle.CardID, out stopFlag, out completeCnt)) < 0)
                {
                    JYLog.Print("WD_AI_AsyncCheck failed! Error code={0}", retCode);
                    return 0;
                }

                if (1 == stopFlag)
                {
                    stopped = true;
                    bufferPtr = _readbuffer0;
                    return (int)(_AIDoubleBuffSize) * Channels.Count;
                }
                return 0;


            }

            #endregion
        }

        /// <summary>
        /// AI配置，在AI启动之前配置通道、时钟、触发及采样模式
        /// 调用WD函数WD_AI_CH_Config, WD_AI_CH_ChangeParam, WD_AI_Config, WD_AI_Trig_Config, WD_AI_Set_Mode
        /// </summary>
        /// <returns></returns>
        private int AIConfig()
        {
            // Applies channel, clock, trigger, routing and mode settings in that order, returning
            // a negative driver code or throwing on bad parameters. _enableRetrigger is recomputed
            // on every call.
            short retCode = 0;
            UInt16 timeBase = 0;
            _enableRetrigger = false;

            // The adjusted rate must lie within the device's limits. Continuous runs are further
            // capped at 1e7 S/s.
            if (_adjustedSampleRate > _devHandle.MaxSampleRate || _adjustedSampleRate < _devHandle.MinSampleRate)
            {
                JYLog.Print("采样率设置错误！要求为2.7684~80M，实际为:{0}", _adjustedSampleRate);
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate Invalid");
            }

            if (Mode == AIMode.Continuous)
            {
                if (_adjustedSampleRate > 1e7)
                {
                    JYLog.Print("SampleRate Cannot Exceed 10MS/s！");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate Cannot Exceed 10MS/s！");
                }
            }

            #region 序列通道配置

            foreach (AIChannel channel in Channels)
            {
                retCode = 0;
                //修改AI通道配置参数
                if (0 > (retCode = JY69834Import.WD_AI_CH_Config(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)GetVendorRange(channel.RangeLow, channel.RangeHigh))))
                {
                    //two series card set range error , it alse set impedance. if error one of them,it also return error.
                    if (0 > (retCode = JY69834Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)AnalogInputParam.CH_PARAM_IMPEDANCE, (UInt16)channel.Impedance)))
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range and impedance is not match.");
                    }
                    else if (0 > (retCode = JY69834Import.WD_AI_CH_Config(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)GetVendorRange(channel.RangeLow, channel.RangeHigh))))
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range and impedance is not match.");
                    }
                }
                else
                {
                    if (0 > (retCode = JY69834Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)AnalogInputParam.CH_PARAM_IMPEDANCE, (UInt16)channel.Impedance)))
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range and impedance is not match.");
                    }
                }

                // Coupling and filter errors return the driver code instead of throwing.
                if (0 > (retCode = JY69834Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)AnalogInputParam.CH_PARAM_COUPLING, (UInt16)channel.Coupling)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam Coupling Error, Ret Code={0}", retCode);
                    return retCode;
                }

                //Filter默认 none
                if (0 > (retCode = JY69834Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (Int16)(channel.ChannelID), (UInt16)AnalogInputParam.CH_PARAM_SIGNAL_FIR, (UInt16)channel.Filter)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam SIGNAL_FIR Error, Ret Code={0}", retCode);
                    return retCode;
                }
            }
            #endregion

            #region 采样时钟源设置
            // Maps the public clock source to the driver's time-base code. An unknown source
            // returns ErrorParam.
            switch (ClockSource)
            {
                case AIClockSource.Internal:
                    timeBase = (UInt16)ClockSrcType.CLK_IMM;
                    break;
                case AIClockSource.ExternalSampling:
                    timeBase = (UInt16)ClockSrcType.CLK_ExtOutNeg;
                    break;
                case AIClockSource.External_Clk10MHzRef:
                    timeBase = (UInt16)ClockSrcType.CLK_ExtRef;
                    break;
                case AIClockSource.PXI_StarSampling:
                    timeBase = (UInt16)ClockSrcType.CLK_ExtTBC;
                    break;
                case AIClockSource.PXI_Clk10MHzRef:
                    timeBase = (UInt16)ClockSrcType.CLK_ExtPxiRef;
                    break;
                case AIClockSource.PXIe_Clk100MHzSampling:
                    timeBase = (UInt16)ClockSrcType.CLK_ExtPxiClk;
                    break;
                default:
                    JYLog.Print("TimeBase Source Param Error. param = {0}", ClockSource);
                    return SolbeNorCode.ErrorParam;
            }

            if ((retCode = JY69834Import.WD_AI_Config(_devHandle.CardID, timeBase, true, 0, false, true)) < SolbeNorCode.NoError)
            {
                JYLog.Print("WD_AI_Config Failed...ErrCode={0}", retCode);
                return retCode;
            }

            #endregion

            #region 触发参数配置
            UInt32 preTrigMode = 0;
            UInt32 reTrigCount = 1;

            UInt16 trigType = 0;
            UInt16 trigSrc = 0;
            UInt16 trigSlope = 0;
            UInt16 lChannel = 0;
            UInt32 postTrig = 0;
            UInt32 delayTrig = 0;
            UInt32 preTrig = 0;
            UInt16 aiConvMode = 0;

            //修改为Start除外conv时钟的设置方式
            // 1.主模式，TRGIN（不管模拟触发还是数字）；
            // 2.从模式，需要指定SSI为源
            if (Sync.Topology == SyncTopology.Slave)
            {
                if (Sync.TriggerRouting == SyncTriggerRouting.TRG_IN_OUT)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.TRGIN;
                    trigSrc = (int)TriggerSource.TRIG_EXT;
                }
                else if (Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.SSI;
                    trigSrc = (int)TriggerSource.TRIG_SYN_SSI;
                }

                trigSlope = Trigger.Digital.Edge == AIDigitalTriggerEdge.Rising ? (ushort)TriggerSlope.TRIG_POS_EDGE : (ushort)TriggerSlope.TRIG_NEG_EDGE;
            }

            //软件触发不支持一次触发
            if (Trigger.Type == AITriggerType.Software && Trigger.ReTriggerCount == 0)
            {
                JYLog.Print("Software trigger must enable retrigger.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Software trigger must enable retrigger.");
            }

            //预触发不支持重触发（在预触发模式下，restTrigCount=0表示第二次预触发；>0为第二次重触发）
            if (Trigger.ReTriggerCount != 0 && Trigger.PreTriggerSamples > 0)
            {
                JYLog.Print("PreTrigger Mode not support retrigger.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PreTrigger Mode not support retrigger.");
            }

            //大块采样不支持重触发
            if (Trigger.ReTriggerCount != 0 && _enableSDRAM)
            {
                JYLog.Print("Big Boock Acq not support retrigger.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Big Boock Acq not support retrigger.");
            }

            //不是立即触发，要配置触发参数，而且有限模式，假如启动重触发，要调用wd_ai_retrigmode()
            if (Trigger.Type != AITriggerType.Immediate)
            {
                if (Trigger.Mode == AITriggerMode.Delay)
                {
                    // Delay 0 gives a post trigger. A positive Delay is converted to time-base
                    // ticks as microseconds: 1e8 × 10 / 1e6 = 1000 ticks. A negative Delay returns
                    // ErrorParam.
                    if (0.0 == Trigger.Delay)
                    {
                        trigType = (UInt16)TriggerType.TRIG_POST;
                        if (Mode == AIMode.Finite && (Trigger.ReTriggerCount != 0))
                        {
                            // Retrigger is enabled only in Finite mode. A count of -1 or below is
                            // passed to the driver as 0, and a positive count as is.
                            reTrigCount = (UInt32)(Trigger.ReTriggerCount <= 0 ? 0 : Trigger.ReTriggerCount);
                            _enableRetrigger = true;
                        }
                    }
                    else if (0.0 < Trigger.Delay)
                    {
                        trigType = (UInt16)TriggerType.TRIG_DELAY;
                        delayTrig = (UInt32)(_timeBaseClockRate * Trigger.Delay / 1e6);
                        if (Mode == AIMode.Finite && (Trigger.ReTriggerCount != 0))
                        {
                            reTrigCount = (UInt32)(Trigger.ReTriggerCount == -1 ? 0 : Trigger.ReTriggerCount);
                            _enableRetrigger = true;
                        }
                    }
                    else
                        return SolbeNorCode.ErrorParam;
                }
                else if (Trigger.Mode == AITriggerMode.Reference)   // pre trigger
                {
                    if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        JYLog.Print("Countinuous Mode Not Support PreTrigger. PreTriggerSamples={0}", Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }

                    if (Trigger.PreTriggerSamples <= 0)
                    {
                        JYLog.Print("PreTriggerSamples must be greater than 0 in Reference trigger mode");
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PreTriggerSamples must be greater than 0 in Reference trigger mode");
                    }
                    // Post-trigger samples are padded so the total reaches a block multiple.
                    // Example with a block of 1024: 10000 samples round to 10240, so 3000
                    // pre-trigger samples give 7240 post-trigger samples.
                    var reAcqCount = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AINDBFBlockSize) - (uint)SamplesToAcquire;
                    if (Trigger.PreTriggerSamples < SamplesToAcquire)
                    {
                        trigType = (UInt16)TriggerType.TRIG_MIDDLE;
                        preTrig = Trigger.PreTriggerSamples;
                        postTrig = (UInt32)(SamplesToAcquire - Trigger.PreTriggerSamples) + reAcqCount;   // dma block 原因
                    }
                    else if (Trigger.PreTriggerSamples == SamplesToAcquire)
                    {
                        trigType = (UInt16)TriggerType.TRIG_PRE;
                        preTrig = Trigger.PreTriggerSamples;
                        postTrig = reAcqCount;
                        if (reAcqCount > 0)
                            preTrigMode |= (UInt32)(2);
                        else
                            preTrigMode |= (UInt32)(1);
                    }
                    else
                    {
                        JYLog.Print("参数错误，预触发的点数必须小于等于SamplesToAcquire，当前配置的值为{0}", Trigger.PreTriggerSamples);
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "参数错误，预触发的点数必须小于等于SamplesToAcquire");
                    }

                }
            }

            if (_enableRetrigger && (preTrigMode & 0) != 0 && (preTrigMode & 3) != 3)
            {
                JYLog.Print("重触发不支持ReferenceTrigger类型.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ReferenceTrigger no support Retrigger ");
            }


            // The level is replaced only for analog triggers. Other trigger types pass this
            // default to the driver.
            double analogTriggerLevel = 1.65;

            // User trigger settings apply unless this is a slave with routing, whose source was
            // fixed above. Analog sources are limited to channels 0–3.
            if ((Sync.Topology != SyncTopology.Slave) || Sync.TriggerRouting == SyncTriggerRouting.NONE
                    )
            {
                lChannel = 0;

                switch (Trigger.Type)
                {
                    case AITriggerType.Immediate:
                    case AITriggerType.Software:
                        trigSrc = (UInt16)TriggerSource.TRIG_IMM;
                        if (Trigger.Type == AITriggerType.Software)
                        {
                            // Software triggering uses the immediate source plus the
                            // AD_TRIG_BY_SOFTWARE conversion flag, so the board waits for
                            // WD_SoftTriggerGen.
                            aiConvMode |= (UInt16)AD_TRIG_MODE.AD_TRIG_BY_SOFTWARE;
                        }
                        break;
                    case AITriggerType.Digital:
                        switch (Trigger.Digital.Source)
                        {
                            case AIDigitalTriggerSource.TRGIN:
                                trigSrc = (UInt16)TriggerSource.TRIG_EXT;
                                break;
                            case AIDigitalTriggerSource.SSI:
                                trigSrc = (UInt16)TriggerSource.TRIG_SYN_SSI;
                                break;
                            case AIDigitalTriggerSource.PXIStar:
                                trigSrc = (UInt16)TriggerSource.TRIG_DIFF;
                                break;
                            case AIDigitalTriggerSource.PXIeStar:
                                trigSrc = (UInt16)TriggerSource.TRIG_DIFF_PXIE;
                                break;
                            default:
                                JYLog.Print(@"Digital Trigger Source Error!");
                                return SolbeNorCode.ErrorParam;
                        }
                        if (Trigger.Digital.Edge == AIDigitalTriggerEdge.Rising)
                            trigSlope = (UInt16)TriggerSlope.TRIG_POS_EDGE;
                        else
                            trigSlope = (UInt16)TriggerSlope.TRIG_NEG_EDGE;
                        break;
                    case AITriggerType.Analog:
                        trigSrc = (UInt16)TriggerSource.TRIG_ANALOG;
                        switch (Trigger.Analog.Source)
                        {
                            case AIAnalogTriggerSource.CH0:
                                lChannel = 0;
                                break;
                            case AIAnalogTriggerSource.CH1:
                                lChannel = 1;
                                break;
                            case AIAnalogTriggerSource.CH2:
                                lChannel = 2;
                                break;
                            case AIAnalogTriggerSource.CH3:
                                lChannel = 3;
                                break;
                            default:
                                JYLog.Print("Analog Trigger Source Error!");
                                return SolbeNorCode.ErrorParam;

                        }
                        if (Trigger.Analog.Condition == AIAnalogTriggerCondition.RisingEdge)
                        {
                            trigSlope = (UInt16)TriggerSlope.TRIG_POS_EDGE;
                        }
                        else
                        {
                            trigSlope = (UInt16)TriggerSlope.TRIG_NEG_EDGE;
                        }

                        analogTriggerLevel = Trigger.Analog.Level;
                        break;
                }
            }

            // reTrigCount stays 1 unless retrigger was enabled above.
            if ((retCode = JY69834Import.WD_AI_Trig_Config(_devHandle.CardID, trigType, trigSrc, trigSlope, lChannel,
                     analogTriggerLevel, postTrig, preTrig, delayTrig, reTrigCount)) < 0)
            {
                JYLog.Print("WD_AI_Trig_Config Error, Ret Code={0}", retCode);
                return retCode;
            }


            // Master drives and slave receives the routed trigger. A slave on TRG_IN_OUT uses its
            // TRGIN input directly, and NONE routes nothing.
            if (Sync.Topology == SyncTopology.Master || Sync.Topology == SyncTopology.Slave)
            {
                if (!(Sync.TriggerRouting == SyncTriggerRouting.NONE
                        || (Sync.TriggerRouting == SyncTriggerRouting.TRG_IN_OUT && Sync.Topology == SyncTopology.Slave)))
                {
                    if ((retCode = JY69834Import.WD_Route_Signal(_devHandle.CardID, (UInt16)SignalFunction.FUNCTION_TRIGGER,
                            (UInt16)Sync.TriggerRouting, (UInt16)((Sync.Topology == SyncTopology.Master) ? 1 : 0))) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "WD_Route_Signal Error, error code={0}", retCode);
                        throw new JYDriverException((int)retCode, "Multi card sync route signal failed!");
                    }

                }

            }
            #endregion

            #region 采样模式
            if (Mode == AIMode.Finite && _enableSDRAM)
            {
                // SDRAM runs are limited to 5.12e8 samples per channel and switch the board into
                // on-chip acquisition mode.
                if (SamplesToAcquire > 512000000 || SamplesToAcquire * Channels.Count > 102400000000)
                {
                    JYLog.Print("SampleToAcquire must be lest than 256M when Use SDRAM!");
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "SampleToAcquire must be lest than 256M when Use SDRAM!");
                }
                aiConvMode |= (int)AD_ConvMode.AD_CHIP_ACQ;
            }

            if ((retCode = JY69834Import.WD_AI_Set_Mode(_devHandle.CardID, aiConvMode, 1)) < 0)
            {
                JYLog.Print("WD_AI_Set_Mode Error, Ret Code={0}", retCode);
                return retCode;
            }
            #endregion

            return SolbeNorCode.NoError;
        }

        private void ClockCheck()
        {
            // External and PXI star sampling clocks must be 20–80 MHz, PXIe sampling uses 1e8, and
            // the internal and reference sources use the board clock.
            switch (ClockSource)
            {
                case AIClockSource.ExternalSampling:
                case AIClockSource.PXI_StarSampling:
                    if (_externalSampleClockRate > 8e7 || _externalSampleClockRate < 2e7)
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "External Sample Clock Rate is out of range.");
                    _timeBaseClockRate = _externalSampleClockRate;
                    break;
                case AIClockSource.PXIe_Clk100MHzSampling:
                    _timeBaseClockRate = 1e8;
                    break;
                default:    //case AIClockSource.Internal :case AIClockSource.External_Clk10MHzRef: case AIClockSource.PXI_Clk10MHzRef:
                    { _timeBaseClockRate = _devHandle.BoardClkRate; }
                    break;
            }

            // The request must be positive and no faster than the time base.
            if (_sampleRateSet > _timeBaseClockRate || _sampleRateSet <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample Rate is out of range.");

            // The divisor must fit 1..65535, so the slowest rate is time base / 65535. Example:
            // 1e8 / 3e7 rounds to 3, giving 3.333e7.
            int retVal = (int)Math.Round(_timeBaseClockRate / _sampleRateSet);

            if (retVal > UInt16.MaxValue || retVal < 1)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample Rate is out of range.");

            _adjustedSampleRate = _timeBaseClockRate / retVal;
        }

        /// <summary>
        /// 设置连续采样，建立DMA buffer, 配置寄存器
        /// </summary>
        /// <returns></returns>
        private int ConfigContAcq()
        {
            // Sizes _AIDoubleBuffSize and allocates and registers native buffers. The two-buffer
            // flags it sets decide which FetchBuffer path runs.
            int retCode = SolbeNorCode.NoError;
            _enableAIDbfMode = false;
            _confgiAI2Buffer = false;
            if (Mode == AIMode.Finite)//有限
            {
                // Single Finite acquisition: one record rounded up to the AIDBF block. SDRAM runs
                // of 0x1000000 samples or more use fixed chunks of 0x200000 instead.
                if (Trigger.ReTriggerCount == 0)
                {
                    if (_enableSDRAM)
                    {
                        if (_samplesToAcquire >= 0x1000000)
                        {
                            _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)0x200000, _devHandle.AIDBFBlockSize);
                        }
                        else
                        {
                            _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                        }
                    }
                    else
                    {
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                    }
                }
                else if (Trigger.Type != AITriggerType.Immediate)
                {
                    // Retrigger starts from one record, rounded up to the block size.
                    _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);

                    if (Trigger.ReTriggerCount == -1)
                    {
                        #region 自动设置双缓冲
                        UInt32 tmpCache = _AIDoubleBuffSize;
                        uint doubleBufferCount = 0;
                        this._confgiAI2Buffer = true;
                        //指定重触发周期计算，doublebuffer设置为0.5s左右为宜
                        if (Trigger.ReTriggerFrequency > 0)
                        {
                            if (tmpCache / this._adjustedSampleRate >= (1 / Trigger.ReTriggerFrequency))
                            {
                                // Packs several records into one half so each half spans about 0.2
                                // s. Example: 10000 samples at 1e7 S/s is 1 ms per record, giving
                                // 200 records per half. A record longer than 0.2 s keeps a half of
                                // its own.
                                doubleBufferCount = (uint)(_doubleBufferLengthInSecond / ((double)this.SamplesToAcquire / (double)this._adjustedSampleRate));
                                if (doubleBufferCount > 0)
                                {
                                    this._enableMultiRecInOneBuffer = true;
                                    _AIDoubleBuffSize = _AIDoubleBuffSize * doubleBufferCount;
                                }
                            }
                            else
                            {
                                // When records are shorter than the retrigger period, the half
                                // covers 0.2 s of periods. Example: 1000 Hz gives 200 records per
                                // half.
                                doubleBufferCount = (uint)(_doubleBufferLengthInSecond / (1 / ((double)Trigger.ReTriggerFrequency)));
                                if (doubleBufferCount > 0)
                                {
                                    this._enableMultiRecInOneBuffer = true;
                                    _AIDoubleBuffSize = _AIDoubleBuffSize * doubleBufferCount;
                                }
                            }
                        }
                        //重触发时间周期极端
                        else if (((double)this.SamplesToAcquire / (double)this._adjustedSampleRate) < 0.01)
                        {
                            doubleBufferCount = (uint)(_doubleBufferLengthInSecond / ((double)this.SamplesToAcquire / (double)this._adjustedSampleRate));
                            this._enableMultiRecInOneBuffer = true;
                            _AIDoubleBuffSize = _AIDoubleBuffSize * doubleBufferCount;

                        }
                        #endregion
                    }
                    else
                    {
                        this._confgiAI2Buffer = false;
                        // Counted retrigger keeps all records in one buffer: half ×
                        // ReTriggerCount. Example: 10000 × 3 = 30000 samples per channel.
                        _AIDoubleBuffSize *= (uint)(Trigger.ReTriggerCount);
                    }
                }
                else
                {
                    JYLog.Print(@"Immediate模式设置了重触发次数...");
                }
            }
            else //连续
            {
                // Continuous and Record halves hold 0.1 s per channel, at least 1 sample, rounded
                // up to the block. Example: 1e7 S/s gives 1e6 before rounding.
                UInt32 multiWaveFormFrequence = (uint)(this._adjustedSampleRate / 10);
                multiWaveFormFrequence = multiWaveFormFrequence == 0 ? 1 : multiWaveFormFrequence;
                this._AIDoubleBuffSize = GetNearestOfMBlocksize(multiWaveFormFrequence, _devHandle.AIDBFBlockSize);
                this._enableAIDbfMode = true;
            }
            #region 分配内存
            //定义缓冲区内存，为双缓冲做准备
            UInt32 totalAllocCount = (uint)(_AIDoubleBuffSize * Channels.Count);

            if ((this._enableAIDbfMode || this._confgiAI2Buffer))
            {
                //定义双缓冲
                this._readbuffer0 = JY69834Import.WD_Buffer_Alloc(_devHandle.CardID, totalAllocCount * 2);
                this._readbuffer1 = JY69834Import.WD_Buffer_Alloc(_devHandle.CardID, totalAllocCount * 2);
                JY69834Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode);
                // 注册双缓冲区ID
                retCode = JY69834Import.WD_AI_ContBufferSetup(
                        _devHandle.CardID, this._readbuffer0, totalAllocCount,
                        out this._bufferId0);
                if (retCode < 0)
                {
                    JYLog.Print("1:D2K_AI_ContBufferSetup Failed, error code{0}", retCode);
                    return SolbeNorCode.ErrorParam;
                }

                // 注册双缓冲区ID
                retCode = JY69834Import.WD_AI_ContBufferSetup(
                        _devHandle.CardID, _readbuffer1, totalAllocCount,
                        out this._bufferId1);
                if (retCode < 0)
                {
                    JYLog.Print("2:D2K_AI_ContBufferSetup Failed, error code{0}", retCode);
                    return SolbeNorCode.ErrorParam;
                }
            }
            else
            {
                // Single-buffer modes turn double-buffering off. An allocation that returns zero
                // fails with BufferOverflow.
                JY69834Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                this._readbuffer0 = JY69834Import.WD_Buffer_Alloc(_devHandle.CardID, totalAllocCount * 2);

                Console.WriteLine(this._readbuffer0.ToString());
                if (this._readbuffer0 == IntPtr.Zero)
                {
                    JYLog.Print("WD_Buffer_Alloc Failed!bufferSize = {0}", totalAllocCount);
                    return SolbeNorCode.BufferOverflow;
                }

                // 注册单缓冲区ID
                retCode = JY69834Import.WD_AI_ContBufferSetup(
                        _devHandle.CardID, this._readbuffer0, totalAllocCount,
                        out this._bufferId0);
                if (retCode < 0)
                {
                    JYLog.Print("D2K_AI_ContBufferSetup Failed, error code{0}", retCode);
                    return SolbeNorCode.ErrorParam;
                }

            }
            #endregion
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Smallest multiple of blockSize not below requestSize, found by counting up, so at most
        /// blockSize - 1 steps. Example: 10000 with a 1024 block gives 10240. A zero block size
        /// returns the request unchanged.
        /// </summary>
        private UInt32 GetNearestOfMBlocksize(UInt32 requestSize, UInt32 blockSize)
        {
            if (blockSize <= 0)
                return requestSize;
            var result = requestSize;
            while (true)
            {
                if (result % blockSize == 0)
                    break;
                else
                    result++;
            }
            return result;
        }

        #endregion
    }
}
