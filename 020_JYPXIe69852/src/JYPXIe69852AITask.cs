/*
 * Runs one analog-input acquisition on a PXIe digitizer board, which the constructor looks up by
 * slot number, from channel and clock setup through hardware start, background transfer and user
 * reads. Start checks the settings, then calls ClockCheck, AIConfig and ConfigContAcq to program
 * the board and allocate its DMA buffers, and then starts ThdAcquireData. That thread polls the
 * board through FetchBuffer and copies interleaved Int16 samples into the circular _localBuffer,
 * where ReadRawData and ReadData pick them up while blocked on WaitEvent objects that
 * ActivateWaitEvents releases. In Record mode ThdWriteDataFile drains _localBuffer to a file in
 * fixed blocks and fills a preview queue. A run that ends by itself is stopped on a background
 * thread whose handle sits in _pendingStop, and the next Start waits on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using VALDERIX;

namespace JYPXIe69852
{
    /// <summary>
    /// An instance holds the board's AI section while a run is active: Start sets the device's
    /// AIReserved flag and Stop clears it, so a second task on the same slot cannot start in
    /// between.
    /// </summary>
    public sealed class JYPXIe69852AITask
    {
        private JYPXIe69852Device _devHandle;//设备句柄
        /// <summary>
        /// Gates the configuration: AddChannel and RemoveChannel throw while it is true, Stop
        /// returns at once while it is false, and FetchBuffer returns no data while it is false.
        /// </summary>
        private bool _aiStarted;//标记这个任务是否已经启动
        internal static int MasterCount;//主卡计数
        internal static int SlaveCount, SlaveStartCount;//从卡计数
        /// <summary>
        /// Holds interleaved Int16 samples with the channel index varying fastest, and its element
        /// counts cover all channels, so a per-channel count is that number divided by
        /// Channels.Count. Start replaces it with a buffer sized for the run, and the 10-element
        /// buffer from the constructor only serves AvailableSamples before the first Start.
        /// </summary>
        private CircularBufferEx<Int16> _localBuffer;//本地数据缓冲区
        /// <summary>
        /// Used in Record mode only: the writer thread puts at most one block here, and
        /// GetRecordPreviewData drains it while holding _previewBufferLock.
        /// </summary>
        private CircularBufferEx<Int16> _localPreviewBuffer;//绘图数据缓冲区
        /// <summary>
        /// Number of Int16 elements, summed over all channels, that the writer thread moves per
        /// file write; Start sets it to a power of two of at least 4096.
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// A new thread object is created in every Start and joined by Stop.
        /// </summary>
        private Thread _thdAcquireData;//从D2K_CardCS获取数据线程
        private Thread _thdWriteDataFile;//写数据到文件方式录数据线程
        // The Stop a run's own thread started when the run ended; the next Start waits for it.
        private IAsyncResult _pendingStop;
        /// <summary>
        /// Collects exceptions thrown on the worker threads or on the background Stop, so that they
        /// come out on the caller's thread through ReportThreadExceptions in the public methods.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;
        /// <summary>
        /// Set by ClockCheck to the board clock or to the external sampling clock; Start divides it
        /// by SampleRate to get the sampling interval passed to the board.
        /// </summary>
        private double _timeBaseClockRate;//时钟频率
        private Boolean _enableAcquireThreadSleep;
        /// <summary>
        /// Written through the TaskDone property so the done-event is signalled; both worker loops
        /// exit once it becomes true.
        /// </summary>
        private bool _taskDone;//异步任务是否完成
        /// <summary>
        /// Signalled when TaskDone becomes true, and in SDRAM mode also when FetchBuffer sees the
        /// conversion finish; WaitUntilDone waits on it.
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;
        /// <summary>
        /// Serialises the read and preview methods, so only one caller at a time queues a WaitEvent
        /// and takes data out of the shared buffers.
        /// </summary>
        private object _waitLock = new object();


        /// <summary>
        /// Per-channel samples handed to _localBuffer since Start; the finite end checks compare it
        /// with SamplesToAcquire.
        /// </summary>
        private Int64 _samplesFetchedPerChannel; //已经采集的的数据量
        /// <summary>
        /// Pending reader and writer waits; ActivateWaitEvents signals each one once its condition
        /// holds or the task is done, and re-queues the others.
        /// </summary>
        private Queue<WaitEvent> _eventQueue;//WaitEvents 列表 
        /// <summary>
        /// Set by the acquisition thread when a user-sized buffer would be exceeded; the next
        /// ReadRawData clears it and throws BufferOverflow.
        /// </summary>
        private bool _isOverflow;//是否有溢出数据发生
        /// <summary>
        /// True for Continuous runs and Record runs without retriggering, chosen by ConfigContAcq;
        /// FetchBuffer then alternates between two half buffers.
        /// </summary>
        private bool _enableAIDbfMode;//是否启用双缓冲
        /// <summary>
        /// True for infinite retriggering, which also uses two DMA buffers; Stop frees _readbuffer1
        /// when this flag or _enableAIDbfMode is set.
        /// </summary>
        private bool _confgiAI2Buffer;
        /// <summary>
        /// Per-channel sample count of each DMA buffer as chosen by ConfigContAcq; multiplied by
        /// Channels.Count it gives the element count FetchBuffer reports.
        /// </summary>
        private uint _AIDoubleBuffSize = 0;//双缓冲长度
        /// <summary>
        /// Recomputed by AIConfig on every Start; Start, ConfigContAcq and the worker threads
        /// branch on it.
        /// </summary>
        private bool _enableRetrigger;//是否重触发
        private bool _recordDone;
        /// <summary>
        /// Target duration, in seconds, for each continuous half buffer and for the scaled buffer
        /// used with infinite retriggering.
        /// </summary>
        private double _doubleBufferLengthInSecond = 0.2;
        /// <summary>
        /// Seconds written to the record file so far, calculated as elements / channels / sample
        /// rate.
        /// </summary>
        private double _recordedLength;
        private IntPtr _readbuffer0;//考虑到系统的稳定性，采用WD_Buffer_Alloc分配缓冲区
        private System.Threading.Mutex _previewBufferLock;
        private Int16[,] _previewDataConvertBuffer;//预览数据转换缓冲区
        /// <summary>
        /// Buffer id returned by WD_AI_ContBufferSetup; it goes to WD_AI_ContReadMultiChannels and
        /// to the SDRAM DMA transfers.
        /// </summary>
        private UInt16 _bufferId0;
        private IntPtr _readbuffer1;//双缓冲2
        private UInt16 _bufferId1;
        /// <summary>
        /// Index of the half that FetchBuffer hands out next in double-buffer mode; Start resets it
        /// to 0.
        /// </summary>
        private UInt16 _bufIdx;
        /// <summary>
        /// Number of retrigger records already handed out; the start offset of the next record is
        /// this count × SamplesToAcquire × channels.
        /// </summary>
        private UInt32 _lastRdyIdx;
        /// <summary>
        /// Becomes true once the board reports the SDRAM conversion complete; after that
        /// FetchBuffer moves data with DMA transfers.
        /// </summary>
        private bool _aiConvertOk = false;
        /// <summary>
        /// Chosen in Start for large finite runs, before AIConfig reads it.
        /// </summary>
        private bool _enableSDRAM = false;
        /// <summary>
        /// The rate the clock divider actually produces, as computed by the setter and again by
        /// ClockCheck.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// The rate the caller asked for; it stays 0 until SampleRate is assigned.
        /// </summary>
        private double _sampleRateSet;
        private int _bufLenInSamples;
        /// <summary>
        /// True only while BufLenInSamples holds a positive value.
        /// </summary>
        private bool _bufferLenSet;
        private double _externalSampleClockRate;

        /// <summary>
        /// Binds to the device at the given slot and sets defaults: Finite mode, 1000 samples per
        /// channel, immediate trigger, rising clock edge, no channels. _sampleRateSet stays 0, so
        /// Start fails in ClockCheck until SampleRate has been assigned.
        /// </summary>
        public JYPXIe69852AITask(int slotNumber)
        {
            _devHandle = JYPXIe69852Device.GetInstance((ushort)slotNumber);
            if (this._devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
            _adjustedSampleRate = _devHandle.MaxSampleRate;
            this.SamplesToAcquire = 1000;
            this.Mode = AIMode.Finite;
            this.Trigger = new AITrigger();
            this.Sync = new AISync(this);
            this.Channels = new List<AIChannel>();
            this.ClockEdge = AIClockEdge.Rising;
            this.Trigger.Type = AITriggerType.Immediate;
            _previewDataConvertBuffer = null;
            _localBuffer = new CircularBufferEx<Int16>(10);//默认
            _samplesFetchedPerChannel = 0;
            _threadException = new JYDriverThreadExceptionManager();
            // The condition only reads _taskDone, so the event is released exactly when the task
            // is marked done.
            this._waitUntilDoneEvent = new WaitEvent(
                   () =>
                   {
                       return this._taskDone;
                   }
               );
            this._eventQueue = new Queue<WaitEvent>(8);
        }
        /// <summary>
        /// Writing true here signals _waitUntilDoneEvent, which is how WaitUntilDone returns;
        /// Start, Stop and both worker threads write it.
        /// </summary>
        private bool TaskDone
        {
            get
            {
                return this._taskDone;
            }
            set
            {
                this._taskDone = value;
                if (this._taskDone && this._waitUntilDoneEvent.ConditionHandler())
                {
                    this._waitUntilDoneEvent.Set();
                }
                else
                {
                    this._aiStarted = true;
                }
            }
        }
        private Queue<WaitEvent> EventQueue
        {
            get { return this._eventQueue; }
        }
        /*****************************用户配置相关函数*******************************/
        public List<AIChannel> Channels { get; }//AI通道
        public AIRecord Record { get; } = new AIRecord();//AI录波

        public AIMode Mode { get; set; }//Mode
        /// <summary>
        /// Reading gives the rate the divider actually produces, which can differ from the value
        /// written.
        /// </summary>
        public double SampleRate//AI采样率
        {
            get
            {
                return _adjustedSampleRate;
            }
            set
            {
                if (value > 200e6)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample rate must be below 200MHz");
                }

                // The timebase is read at the moment of the assignment, so ClockSource and
                // ExternalSampleClockRate belong before SampleRate; ClockCheck recalculates the
                // divider from _sampleRateSet at Start in any case.
                double timebase = _devHandle.BoardClkRate;
                if (ClockSource == AIClockSource.ExternalSampling || ClockSource == AIClockSource.PXIStarSampling)
                {
                    timebase = _externalSampleClockRate;
                }

                // The divider is rounded to an integer: with a 100 MHz timebase and 30 MHz
                // requested, Math.Round(3.33) = 3 and the rate becomes 33.33 MHz.
                _adjustedSampleRate = timebase / (int)Math.Round(timebase / value);
                _sampleRateSet = value;
            }
        }
        /// <summary>
        /// Zero or a negative value means no user size: Start then sizes _localBuffer by itself and
        /// skips both the minimum-size checks and the overflow flagging.
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                return _bufLenInSamples;
            }
            set
            {
                if (value <= 0)
                {
                    _bufLenInSamples = value;
                    _bufferLenSet = false;
                }
                else
                {
                    _bufLenInSamples = value;
                    _bufferLenSet = true;
                }
            }
        }
        public int SamplesToAcquire { get; set; }
        /// <summary>
        /// Per-channel samples waiting in _localBuffer: 3000 buffered elements on 2 channels give
        /// 1500.
        /// </summary>
        public Int64 AvailableSamples
        {
            get
            {
                return this._localBuffer.NumOfElement / Channels.Count;
            }
        }
        public AIClockSource ClockSource { get; set; }
        public AISync Sync { get; }
        /// <summary>
        /// Used only when ClockSource is ExternalSampling or PXIStarSampling; the default of 0
        /// fails ClockCheck, so these sources need it set first.
        /// </summary>
        public double ExternalSampleClockRate
        {
            get
            {
                return _externalSampleClockRate;
            }
            set
            {
                if (value < 40e6 || value > 200e6)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "External Sampling clock rate must between 40MHz and 200MHz");
                }
                _externalSampleClockRate = value;
            }
        }
        public AIClockEdge ClockEdge { get; set; }
        public AITrigger Trigger { get; }

        /// <summary>
        /// 在这里每一个参数的确定都应该有效性验证
        /// </summary>
        public void AddChannel(int channelID,
                                double rangeLow,
                                double rangeHi,
                                 AICoupling coupling = AICoupling.DC,
                                AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            // The channel list can only change while no run is active.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            int retCode = 0;
            // The range is checked before the list is touched, so a rejected range leaves Channels
            // as it was; GetVendorRange defines what is accepted.
            if ((retCode = GetVendorRange(rangeLow, rangeHi)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(retCode, "Range Error.");
            }

            // An id of −1 replaces the whole list with every channel on the board, all sharing the
            // given range, coupling and impedance.
            if (channelID == -1)
            {
                Channels.Clear();
                int infoChannels = (int)_devHandle.ChannelCount;
                for (int i = 0; i < infoChannels; ++i)
                {
                    AIChannel newChannel = new AIChannel(i, rangeLow, rangeHi, coupling, impedance);
                    Channels.Add(newChannel);
                }
            }
            else
            {
                // A single id must lie in 0..ChannelCount−1 and must not already be in the list,
                // or the call throws ErrorParam.
                if (channelID < 0 || channelID >= _devHandle.ChannelCount)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                else if (this.Channels.FindIndex(t => t.ChannelID == channelID) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                AIChannel newChannel = new AIChannel(channelID, rangeLow, rangeHi, coupling, impedance);
                this.Channels.Add(newChannel);
            }

        }
        /// <summary>
        /// Adds several channels with one shared setting. The bounds are checked against the lowest
        /// and highest id, and every id is checked for an existing duplicate before any channel is
        /// added, so a failure leaves Channels unchanged.
        /// </summary>
        public void AddChannel(int[] channelIDs,
                                double rangeLow,
                                double rangeHi,
                                AICoupling coupling = AICoupling.DC,
                                AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            int retCode = 0;
            if ((retCode = GetVendorRange(rangeLow, rangeHi)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(retCode, "Range Error.");
            }

            if (channelIDs.Max() >= this._devHandle.ChannelCount || channelIDs.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            List<AIChannel> tempChannels = new List<AIChannel>();

            foreach (var item in channelIDs)
            {
                if (this.Channels.FindIndex(t => t.ChannelID == item) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                AIChannel newChannel = new AIChannel(item, rangeLow, rangeHi, coupling, impedance);
                tempChannels.Add(newChannel);
            }
            // The new channels are appended in the order of channelIDs, and that order becomes the
            // column order of every read.
            this.Channels.AddRange(tempChannels);
        }
        /// <summary>
        /// An id of −1 clears the list; an id that is not in the list is ignored without error.
        /// </summary>
        public void RemoveChannel(int channelID)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            if (channelID == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                this.Channels.Clear();
                return;
            }
            int temp = this.Channels.FindIndex(t => t.ChannelID == channelID);
            if (temp >= 0)
            {
                this.Channels.RemoveAt(temp);
            }
        }
        /// <summary>
        /// 读数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // buf must point to at least samplesPerChannel × Channels.Count doubles. The results
            // are interleaved by sample with the channel index varying fastest, in Channels order.
            _threadException.ReportThreadExceptions();

            if (this.Channels.Count <= 0) { throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "通道数要大于0。"); }

            int retCode = 0;
            // Scratch memory of samplesPerChannel × Channels.Count Int16 values, so 1000 samples
            // on 2 channels take 4000 bytes; the finally block frees it even when the read or the
            // scaling throws.
            IntPtr tempRawBuffer = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * sizeof(Int16));//按照整数型分配缓冲区
            try
            {
                // Does the waiting, the automatic start and the overflow reporting; the values are
                // converted only after the raw samples have been taken out.
                ReadRawData(tempRawBuffer, samplesPerChannel, timeout);
                UInt16[] scaleRange = GetRangeArray();
                if ((retCode = ScaleRawData(tempRawBuffer, buf, samplesPerChannel, scaleRange)) < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                    throw new JYDriverException(retCode, "ScaleRawData Error!");
                }

            }
            finally
            {
                Marshal.FreeHGlobal(tempRawBuffer);
            }
            GC.Collect();
        }
        /// <summary>
        /// Rows are samples and columns are channels in Channels order. A larger array is accepted,
        /// and only the first samplesPerChannel rows and Channels.Count columns are written.
        /// </summary>
        public void ReadData(ref Double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print("buf is null!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "buf cannot be null."); }
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < this.Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
            }
            int retCode = 0;
            // A fresh raw buffer is allocated for each call and then scaled into buf.
            Int16[,] tempRawBuffer = new Int16[samplesPerChannel, Channels.Count];//按照整数型分配缓冲区
            ReadRawData(ref tempRawBuffer, samplesPerChannel, timeout);
            UInt16[] scaleRange = GetRangeArray();
            if ((retCode = ScaleRawData(tempRawBuffer, buf, samplesPerChannel, scaleRange)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                throw new JYDriverException(retCode, "ScaleRawData Error!");
            }
            GC.Collect();
        }
        /// <summary>
        /// Reads as many samples per channel as buf has rows.
        /// </summary>
        public void ReadData(ref Double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            ReadData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// The flat result uses the same layout as a row-major [sample, channel] array: s0c0, s0c1,
        /// s1c0 and so on.
        /// </summary>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            // buf must hold samplesPerChannel × Channels.Count values, for example 2000 for 1000
            // samples on 2 channels.
            if (buf.Length < samplesPerChannel * Channels.Count) { JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!"); throw new JYDriverException(SolbeNorCode.UserBufferError); }
            int retCode = 0;
            short[,] tempRawBuffer = new short[samplesPerChannel, Channels.Count];//按照整数型分配缓冲区
            ReadRawData(ref tempRawBuffer, samplesPerChannel, timeout);
            UInt16[] scaleRange = GetRangeArray();
            if ((retCode = ScaleRawData(tempRawBuffer, buf, samplesPerChannel, scaleRange)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", retCode);
                throw new JYDriverException(retCode, "ScaleRawData Error!");
            }
        }
        /// <summary>
        /// The per-channel count is buf.Length divided by the channel count with the remainder
        /// dropped, so 1001 elements on 2 channels read 500 samples and leave the last element as
        /// it was.
        /// </summary>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 读原始数据 
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // Record mode is refused because in that mode the writer thread consumes _localBuffer.
            _threadException.ReportThreadExceptions();
            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            //如果是有限点采集且任务未启动，则启动任务
            if (Mode == AIMode.Finite && _aiStarted == false && samplesPerChannel > this.AvailableSamples)
            {
                // A finite read that needs more than is buffered starts the task by itself, so
                // finite acquisition can be done with reads alone, without calling Start first.
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }
            // Once the run has finished, asking for more than is left is a call-order error
            // instead of a wait that could never end.
            if (_taskDone && samplesPerChannel > this.AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            else if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            //同步变量在设置值与取值时需要枷锁
            bool waitTimeOut = false;
            // Starts at the requested count and is lowered only when the task ends short of it.
            int retSamples = samplesPerChannel;
            // Held for the whole wait and copy, so two readers cannot take overlapping data.
            lock (_waitLock)
            {
                // The condition is met either when enough per-channel samples are buffered or when
                // the task ends, and a task that ends leads to the shorter read below.
                WaitEvent le = new WaitEvent(() =>
                {//等待线程采集到新的数据,下次数据不足时，等到采集线程阻塞
                    return this.TaskDone || ((this.AvailableSamples) >= samplesPerChannel);
                });

                // A false result from EnqueueWait is treated as a timeout; timeout is passed on
                // unchanged, and −1 is the default used by the shorter overloads.
                if (!le.EnqueueWait(this.EventQueue, timeout))
                {
                    waitTimeOut = true;
                }
                // Failures on the worker threads are raised after the wait and before any data is
                // taken.
                _threadException.ReportThreadExceptions();

                Int64 availableSamples = this.AvailableSamples;//取出新的本地数据个数
                // Reached when the task ended with less data than requested: only what is left is
                // returned, for example 300 of 1000 samples, and the rest of buf keeps its old
                // contents.
                if (!waitTimeOut && (availableSamples) < samplesPerChannel)
                {
                    retSamples = (int)availableSamples;
                }
                else if (waitTimeOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }

                // Dequeue counts Int16 elements over all channels, hence the multiplication by
                // Channels.Count.
                _localBuffer.Dequeue(buf, 0, retSamples * Channels.Count);
            }
            // The overflow is raised after the data has been copied out, so buf holds valid
            // samples even when this throws.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
        }
        /// <summary>
        /// Same sequence as the pointer overload, but into a [sample, channel] array that needs at
        /// least samplesPerChannel rows and Channels.Count columns.
        /// </summary>
        public void ReadRawData(ref Int16[,] buf, int samplesPerChannel, int timeout)
        {

            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }

            if (Mode == AIMode.Record)
            {
                JYLog.Print(JYLogLevel.ERROR, "Record mode cannot call this method.");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            //如果是有限点采集且任务未启动，则启动任务
            if (Mode == AIMode.Finite && _aiStarted == false && samplesPerChannel > this.AvailableSamples)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Task has not been started...Starting Task...");
                Start();
            }
            if (_taskDone && samplesPerChannel > this.AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder);
            }
            else if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // The size check comes after the automatic start and the state checks.
            if (buf.GetLength(1) < Channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            //同步变量在设置值与取值时需要枷锁
            bool waitTimeOut = false;
            int retSamples = samplesPerChannel;
            lock (_waitLock)
            {
                WaitEvent le = new WaitEvent(() =>
                {//等待线程采集到新的数据,下次数据不足时，等到采集线程阻塞
                    return this.TaskDone || ((this.AvailableSamples) >= samplesPerChannel);
                });

                if (!le.EnqueueWait(this.EventQueue, timeout))
                {
                    waitTimeOut = true;
                }
                _threadException.ReportThreadExceptions();

                Int64 availableSamples = this.AvailableSamples;//取出新的本地数据个数
                if (!waitTimeOut && (availableSamples) < samplesPerChannel)
                {
                    retSamples = (int)availableSamples;
                }
                else if (waitTimeOut)
                {
                    JYLog.Print(JYLogLevel.ERROR, "读取超时！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }

                // The array overload of Dequeue fills rows in sample order, and retSamples ×
                // Channels.Count elements make whole rows.
                _localBuffer.Dequeue(ref buf, retSamples * Channels.Count);
            }
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException("Buffer overflow, please read more quickly.", JYDriverExceptionPublic.BufferOverflow);
            }
             return;
        }
        /// <summary>
        /// Reads as many samples per channel as buf has rows.
        /// </summary>
        public void ReadRawData(ref Int16[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// Reads through a temporary [sample, channel] array and block-copies it, so buf gets
        /// interleaved samples and must hold samplesPerChannel × Channels.Count elements.
        /// </summary>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            Int16[,] tempBuf = new Int16[samplesPerChannel, Channels.Count];
            ReadRawData(ref tempBuf, samplesPerChannel, timeout);
            // The copy always covers the full temporary array, so after a short read its unfilled
            // rows, which are zero, are copied into buf as well.
            Buffer.BlockCopy(tempBuf, 0, buf, 0, samplesPerChannel * Channels.Count * sizeof(Int16));
            tempBuf = null;
        }
        /// <summary>
        /// The per-channel count is buf.Length divided by the channel count; any leftover elements
        /// at the end of buf are not written.
        /// </summary>
        public void ReadRawData(ref short[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            Int16[,] tempBuf = new Int16[buf.Length / Channels.Count, Channels.Count];
            ReadRawData(ref tempBuf, buf.Length / Channels.Count, timeout);
            Buffer.BlockCopy(tempBuf, 0, buf, 0, tempBuf.Length * sizeof(Int16));
            tempBuf = null;
        }
        /// <summary>
        /// 获取录波预览数据
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref Double[,] buf, int samplesPerChannel, int timeout)
        {
            // Returns the block the writer thread last put into the preview queue, scaled to
            // volts; it is a snapshot taken at most every 100 ms, not a gap-free stream.
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            // Taken before the mode and state checks, so a preview call waits behind any read that
            // holds the lock.
            lock (_waitLock)
            {
                int ret = SolbeNorCode.NoError;
                if (this.Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }
                else if (_recordDone || this._taskDone)
                {
                    // Once recording is done the preview queue is no longer refilled, so later
                    // calls are refused.
                    JYLog.Print("Record is Done...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }
                else if (samplesPerChannel <= 0) { throw new JYDriverException(JYDriverExceptionPublic.ErrorParam); }
                if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
                {
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }

                // Met when the preview queue holds at least one full sample row or when the task
                // ends.
                WaitEvent le = new WaitEvent(() =>
                {//等待线程采集到新的数据,下次数据不足时，等到采集线程阻塞
                    return (this.TaskDone || _localPreviewBuffer.NumOfElement / Channels.Count > 0);
                });

                if (!le.EnqueueWait(this.EventQueue, timeout))
                {
                    JYLog.Print(JYLogLevel.ERROR, "Timeout...");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut);
                }
                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);

                _threadException.ReportThreadExceptions();

                // An empty queue after the wait means the task ended; buf is left unchanged and
                // the call returns normally.
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }
                // Per-channel rows to scale, the smaller of the request and what the queue holds:
                // 4096 queued elements on 2 channels with 1000 requested give 1000.
                int retSamples = (int)Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / this.Channels.Count);

                // The mutex stops the writer thread from clearing or refilling the queue while it
                // is drained. The whole queue is taken, so rows beyond retSamples are dropped.
                if (_previewBufferLock.WaitOne(-1))
                {
                    _localPreviewBuffer.Dequeue(ref this._previewDataConvertBuffer, (int)_localPreviewBuffer.NumOfElement);
                    _previewBufferLock.ReleaseMutex();

                    // Scaling runs after the mutex is released, so the writer thread is blocked
                    // only for the copy.
                    UInt16[] scaleRange = GetRangeArray();
                    if ((ret = ScaleRawData(_previewDataConvertBuffer, buf, retSamples, scaleRange)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", ret);
                        throw new JYDriverException(ret);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", retSamples);
                }
            }
        }
        /// <summary>
        /// Goes through a temporary [sample, channel] array, then copies as many doubles as both
        /// arrays can hold, in sample-major order.
        /// </summary>
        public void GetRecordPreviewData(ref Double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }

            Double[,] tempBuf = new Double[samplesPerChannel, Channels.Count];
            GetRecordPreviewData(ref tempBuf, samplesPerChannel, timeout);

            // Rows that the preview did not fill are still zero in the temporary array and are
            // copied as zeros.
            Buffer.BlockCopy(tempBuf, 0, buf, 0, Math.Min(buf.Length, tempBuf.Length) * sizeof(Double));
            GC.Collect();
        }
        /// <summary>
        /// The per-channel count is buf.Length divided by the channel count.
        /// </summary>
        public void GetRecordPreviewData(ref Double[] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        public void GetRecordPreviewData(ref Double[,] buf, int timeout = -1)
        {
            _threadException.ReportThreadExceptions();
            if (buf == null) { JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!"); throw new JYDriverException(JYDriverExceptionPublic.UserBufferError); }
            // Length on a two-dimensional array counts every element, so a [1000, 2] buffer on 2
            // channels asks for 1000 rows.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);

        }

        /// <summary>
        /// 录波读取状态接口
        /// </summary>
        /// <param name="recordedLength"></param>
        /// <param name="recordDone"></param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Both values come from the writer thread: the seconds of data written so far and
            // whether writing has finished.
            recordedLength = _recordedLength;
            recordDone = _recordDone;
            // The out values are assigned before the mode check, and the call throws outside
            // Record mode.
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            _threadException.ReportThreadExceptions();
        }
        /// <summary>
        /// 等待连续AI任务完成
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public Boolean WaitUntilDone(int timeout = -1)
        {
            // Returns true at once if the task is already done; otherwise it returns the result of
            // waiting on the done-event with the given timeout.
            _threadException.ReportThreadExceptions();
            if (this._taskDone == false)
            {
                // In SDRAM mode FetchBuffer also sets this event when the board reports the
                // conversion complete, so the wait can end while data is still moving into
                // _localBuffer.
                bool done = this._waitUntilDoneEvent.Wait(timeout);
                _threadException.ReportThreadExceptions();
                return done;
            }
            return true;
        }


        /// <summary>
        /// 配置时钟、通道、触发和缓冲区，启动A/D转换，
        /// 然后启动采集线程（录波模式下同时启动写文件线程）
        /// </summary>
        public void Start()
        {
            // A run goes through clock check, board configuration, buffer sizing, DMA buffer setup
            // and hardware start, and the worker threads start only if the hardware start
            // succeeds.
            int ret = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run's buffers freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();
            // The reservation lives on the shared device object, so Start fails here while any
            // task on the same slot is running.
            if (_devHandle.AIReserved)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved);
            }
                // These per-run flags are reset before the sizing code below reads them.
                _isOverflow = false;
                _lastRdyIdx = 0;
                _aiConvertOk = false;
                _enableSDRAM = false;
                _recordDone = false;

                // Clears exceptions left from an earlier run, so they are not reported against
                // this one.
                _threadException.ClearThreadExceptions();
                // The default local buffer holds 40 ms of all channels, since 1000 / 40 is the
                // integer 25: 1 MS/s on 2 channels gives 80,000 elements.
                UInt32 requestReadSamples = (uint)(_adjustedSampleRate * this.Channels.Count / (1000 / 40));

                // Finite runs with 10,000,000 or more elements in total use SDRAM mode. This is
                // decided before AIConfig because AIConfig rejects retriggering with SDRAM and
                // sets the SDRAM mode flag.
                if (Mode == AIMode.Finite && SamplesToAcquire * Channels.Count >= 10000000 && !_enableSDRAM)
                {
                    JYLog.Print("10MS should use SDRAM.");
                    requestReadSamples = (uint)(4194304 * Channels.Count);
                    _enableSDRAM = true;
                }
                // Has to run before AIConfig: it sets _timeBaseClockRate and the final
                // _adjustedSampleRate that AIConfig checks against the device limits.
                ClockCheck();
                if ((ret = AIConfig()) < 0)
                {
                    throw new JYDriverException(ret);
                }
                // AIConfig sets _enableRetrigger, so these sizes are picked after it. Infinite
                // retriggering buffers 100 records and finite retriggering buffers all of them,
                // both capped at 20,000,000 per channel; 1000 samples × 50 retriggers on 2
                // channels gives 100,000 elements.
                if (Mode == AIMode.Finite && _enableRetrigger)
                {
                    if (Trigger.ReTriggerCount == -1)
                    {
                        requestReadSamples = (uint)(Math.Min(20000000.0, (double)(SamplesToAcquire * 100)) * Channels.Count);
                    }
                    else if (Trigger.ReTriggerCount > 0)
                    {
                        requestReadSamples = (uint)(Math.Min(20000000.0, (double)(SamplesToAcquire * Trigger.ReTriggerCount)) * Channels.Count);
                    }
                }
                else if (Mode == AIMode.Finite && !_enableSDRAM)
                {
                    // Without SDRAM a plain finite run buffers exactly SamplesToAcquire × channels
                    // elements.
                    requestReadSamples = (uint)(SamplesToAcquire * Channels.Count);//如果是有限点采样，有限点优先于请求缓冲区，此外还需要至少获取40ms的数据
                }
                // With a user buffer length the default sizing above is either replaced or checked
                // against a minimum, depending on the mode.
                if (_bufferLenSet)//缓冲区设置
                {
                    if (Mode == AIMode.Continuous || Mode == AIMode.Record)
                    {
                        // In Continuous and Record mode BufLenInSamples is per channel and must
                        // cover at least 100 ms, so at 1 MS/s any value under 100,000 throws.
                        if (BufLenInSamples < (int)(SampleRate * 0.1))
                        {
                            JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！");
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                        }
                        requestReadSamples = (uint)((long)BufLenInSamples * Channels.Count);
                    }
                    else if (Mode == AIMode.Finite)
                    {
                        // In Finite mode the user length is only checked against a minimum and the
                        // size computed above is kept: 100 records or 8,000,000 for infinite
                        // retriggering, all records up to 20,000,000 for a finite count,
                        // SamplesToAcquire without retriggering, and 20,000,000 × channels with
                        // SDRAM.
                        if (_enableRetrigger)
                        {
                            if (Trigger.ReTriggerCount == -1)
                            {
                                if (_bufLenInSamples < Math.Min(8000000, SamplesToAcquire * 100))
                                {
                                    JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！无限重触发至少需要缓存100次重触发的数据或8M Samples.");
                                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                                }
                            }
                            else if (Trigger.ReTriggerCount > 0)
                            {
                                if (_bufLenInSamples < Math.Min(20000000, SamplesToAcquire * Trigger.ReTriggerCount))
                                {
                                    JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限重触发至少需要缓存有限次重触发的数据或最大20M");
                                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                                }

                            }
                        }
                        else
                        {
                            if (!_enableSDRAM)
                            {
                                if (_bufLenInSamples < SamplesToAcquire)
                                {
                                    JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                                }
                            }
                            else
                            {
                                if (_bufLenInSamples < 20000000 * Channels.Count)
                                {
                                    JYLog.Print(JYLogLevel.ERROR, "缓冲区设置太小！有限点采样，缓冲区最小应该为有限点");
                                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                                }
                            }
                        }
                    }
                }
                // Reset before the worker thread starts, because the finite end checks compare it
                // with SamplesToAcquire.
                _samplesFetchedPerChannel = 0;

                // ConfigContAcq sets _AIDoubleBuffSize and allocates the DMA buffers, which the
                // local buffer size below depends on.
                if ((ret = ConfigContAcq()) == SolbeNorCode.NoError)
                {
                    // The local buffer is rounded up to a whole multiple of two DMA buffers: a
                    // request of 80,000 with _AIDoubleBuffSize 200,000 on 2 channels becomes
                    // 800,000 elements.
                    requestReadSamples = GetNearestOfMBlocksize(requestReadSamples, (uint)(2 * _AIDoubleBuffSize * Channels.Count));
                    _localBuffer = new CircularBufferEx<short>((int)requestReadSamples);

                    if (Mode == AIMode.Record)
                    {
                        // The block is the power of two that covers about 50 ms of all channels,
                        // and at least 4096: 1 MS/s on 2 channels gives 50,000 × 2 = 100,000,
                        // rounded up to 131,072.
                        _recordBlockSize = (int)(Math.Max(GetNearest2N((uint)(_adjustedSampleRate / 20) * (uint)(Channels.Count)), 4096));
                        _localPreviewBuffer = new CircularBufferEx<short>(_recordBlockSize);
                        // The record file is opened with FileMode.Create, so an existing file at
                        // Record.FilePath is replaced.
                        CreateRecordFile();
                        _previewBufferLock = new System.Threading.Mutex();
                        // One block of rows, so the preview drain can take a whole block at once.
                        _previewDataConvertBuffer = new Int16[_recordBlockSize / Channels.Count, Channels.Count];
                        _thdWriteDataFile = new Thread(ThdWriteDataFile);
                        //开启写文件线程
                    }
                    // The threads are created here but started only after the board accepts the
                    // start command.
                    _thdAcquireData = new Thread(ThdAcquireData);

                    // Reserved before the hardware start and released again if the start fails.
                    _devHandle.AIReserved = true;
                    //let's go
                    UInt32 synInterval = (uint)(_timeBaseClockRate / SampleRate);
                    // synInterval is the clock divider, so a 100 MHz timebase at 1 MS/s gives 100;
                    // the same value is passed as the second interval.
                    UInt16 syncMode = 2;
                    UInt32 secondInterval = synInterval;
                    UInt32 bufferSize = _AIDoubleBuffSize;
                    // Plain finite runs and infinite retriggering pass SamplesToAcquire rounded up
                    // to AINDBFBlockSize; the other modes pass the per-channel DMA buffer size.
                    if ((Mode == AIMode.Finite && !_enableRetrigger) || (_enableRetrigger && Trigger.ReTriggerCount < 0))
                    {
                        bufferSize = GetNearestOfMBlocksize(
                            (uint)SamplesToAcquire,
                               _devHandle.AINDBFBlockSize);
                    }
                    // Starting at 0 makes the first half-ready event hand out buffer 0.
                    this._bufIdx = 0;
                    if ((ret = PXIE69852Import.WD_AI_ContReadMultiChannels(
                                    _devHandle.CardID,
                                    (ushort)Channels.Count,
                                    GetChannelArray(),
                                    this._bufferId0,
                                    bufferSize,
                                    synInterval,
                                    secondInterval,
                                    syncMode
                                )) == 0)
                    {
                        JYLog.Print(JYLogLevel.DEBUG, "AI Started OK!");
                        //更改系统状态
                        TaskDone = false;
                        // TaskDone is cleared before the threads start because their loops run
                        // only while it is false.
                        _aiStarted = true;
                        _thdAcquireData.Start();
                        if (Mode == AIMode.Record)
                        {
                            _thdWriteDataFile.Start();
                        }
                    }
                    else
                    {
                        JYLog.Print(JYLogLevel.ERROR, "WD_AI_ContReadMultiChannels Failed! Error Code={0}", ret);
                        // The reservation is undone so a later Start can try again.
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
        /// 发送软件触发信号
        /// </summary>
        public void SendSoftwareTrigger()
        {
            // Only valid on a running task whose trigger type is Software; AIConfig in turn
            // requires a nonzero ReTriggerCount for that type.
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
            int ret = 0;
            // Each call sends one software trigger pulse to the board; a negative return is thrown
            // as an exception.
            if ((ret = PXIE69852Import.WD_SoftTriggerGen(_devHandle.CardID, 1)) < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "WD_SoftTriggerGen Error! Error Code={0}", ret);
                throw new JYDriverException(ret);
            }
        }
        /// <summary>
        /// 停止AI任务：结束采集线程（录波模式下等待写文件线程结束），
        /// 停止A/D转换并释放缓冲区。
        /// </summary>
        public void Stop()
        {
            // Ends the worker threads, undoes sync routing, clears the board acquisition and frees
            // the DMA buffers.
            int ret = SolbeNorCode.NoError;
            // lock(this) makes the user's Stop, the finalizer and the workers' background stop
            // calls run one at a time, and whichever comes second returns at the check below.
            lock (this)
            {
                // Returns at once when no run is active or when CardID equals 65535.
                if (!_aiStarted || _devHandle.CardID == 65535)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Stopped! Return...");
                    return;
                }
                // The flags are cleared and TaskDone is set before the joins, so both worker loops
                // see TaskDone and exit, and the acquisition thread's last ActivateWaitEvents
                // releases the queued readers.
                _aiStarted = false;
                _devHandle.AIReserved = false;
                TaskDone = true;

                try
                {
                    // The acquisition thread gets 200 ms to leave its loop before it is aborted.
                    if (_thdAcquireData.IsAlive && !_thdAcquireData.Join(200))
                    {
                        _thdAcquireData.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit Abnormally...");
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Acquire Thread Exit OK...");

                    if (Mode == AIMode.Record)
                    {
                        // The writer gets up to 30 s because after its loop it still writes the
                        // rest of _localBuffer to the file.
                        if (_thdWriteDataFile.IsAlive && !_thdWriteDataFile.Join(30 * 1000))
                        {
                            _thdWriteDataFile.Abort();
                            JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                        }
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                    }

                    if (_devHandle != null)
                    {
                        // Removes the trigger routing that AIConfig set up for Master or Slave
                        // topology.
                        if (Sync.Topology != SyncTopology.Independent)
                        {
                            if ((ret = PXIE69852Import.WD_Signal_DisConn(_devHandle.CardID,
                                                                             7,
                                                                             (UInt16)Sync.TriggerRouting)) < 0)
                            {
                                JYLog.Print(JYLogLevel.DEBUG, "WD_Signal_DisConn Failed! Error Code:{0}", ret);
                            }
                            else
                            {
                                JYLog.Print(JYLogLevel.DEBUG, "WD_SSI_SourceClear OK...");
                            }

                        }

                        // Errors from the board's disconnect, clear and reset calls are only
                        // logged, so Stop carries on through every later cleanup step.
                        UInt32 dReTrigCount, dStopped;
                        //stop AI sync
                        if ((ret = PXIE69852Import.WD_AI_AsyncClear(_devHandle.CardID,
                                                                        out dReTrigCount,
                                                                       out dStopped)) < 0)
                        {
                            JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_AsyncClear Failed! Error Code:{0}", ret);
                        }
                        JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_AsyncClear OK...");
                        //Reset ReadBuffer
                        if ((ret = PXIE69852Import.WD_AI_ContBufferReset(_devHandle.CardID)) < 0)
                        {
                            JYLog.Print(JYLogLevel.DEBUG, "D2K_AI_ContBufferReset Failed! Error Code:{0}", ret);
                        }

                        // The second buffer exists in double-buffer mode and with infinite
                        // retriggering. Buffer 0 is always freed.
                        if (_enableAIDbfMode || _confgiAI2Buffer)
                        {
                            PXIE69852Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer1);//buffer1
                        }
                        PXIE69852Import.WD_Buffer_Free(_devHandle.CardID, _readbuffer0);//buffer0
                        JYLog.Print(JYLogLevel.DEBUG, "GCHandle Free OK...");
                    }
                }
                catch (Exception ex)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Stop Exception, Msg={0}", ex.Message);
                }
                finally
                {
                    _threadException.ReportThreadExceptions();
                    // _localBuffer is disposed only when it is empty, so samples still buffered at
                    // Stop can be read afterwards, as finite reads do after the automatic stop.
                    if (_localBuffer.NumOfElement == 0)
                    {
                        _localBuffer.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// 析构
        /// </summary>
        ~JYPXIe69852AITask()
        {
            // Runs Stop during finalization, so a task dropped while running gives up its
            // reservation and its DMA buffers.
            Stop();
        }
        /*******************************************任务线程*******************************/
        private void ThdAcquireData()
        {

            // Loops until TaskDone: each pass asks FetchBuffer for new data, copies it into
            // _localBuffer, decides whether the run is complete, then wakes readers whose
            // conditions now hold and sleeps 1 ms.
            JYLog.Print( "AI Task Started...");
            // FetchBuffer fills these three on every pass: where the data is, the element offset
            // into it, and whether the board reported the end.
            IntPtr bufferPtr = IntPtr.Zero;
            int startIdx = 0;
            bool stopped = false;
            // Stop joins this thread and may abort it, so it is run on another thread through
            // BeginInvoke; errors from it go to _threadException for the caller's next Report
            // call.
            Action stopAction = () =>
            {
                try
                {
                    Stop();
                }
                catch (JYDriverException ex)
                {
                    _threadException.AppendThreadException(ex);
                    return;
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message));
                    return;
                }
            };
            // With a finite retrigger count, this loop polls until the board raises its overrun
            // flag or the task ends, so nothing is fetched before that point; query errors are
            // stored and polling carries on.
            if (_enableRetrigger && Trigger.ReTriggerCount>0)
            {
                while (!this.TaskDone)
                {
                    byte Ready, dOverrun;
                    uint reTrigCount;
                    int ret = 0;
                    if ((ret = PXIE69852Import.WD_AI_AsyncReTrigNextReady(_devHandle.CardID, out Ready, out dOverrun, out reTrigCount)) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                    }
                    if(dOverrun == 1)
                        break;
                    Thread.Sleep(1);
                }

            }
            // Each pass falls through to ActivateWaitEvents and a 1 ms sleep, whether or not data
            // arrived.
            while (!this.TaskDone)
            {                
                int bufLenInSamples = 0;

                // The result is an Int16 element count over all channels, 0 when nothing is ready,
                // or a negative error code.
                if ((bufLenInSamples = FetchBuffer(out bufferPtr,ref startIdx, ref stopped)) > 0)
                {
                    // Streaming cases (SDRAM, Continuous, and Record without retrigger) append
                    // whatever each fetch returned, starting at startIdx.
                    if (_enableSDRAM|| (Mode == AIMode.Continuous || (Mode == AIMode.Record && !_enableRetrigger)) )
                    {
                        try
                        {
                            _samplesFetchedPerChannel += bufLenInSamples/Channels.Count ;  

                            // Overflow is flagged but not prevented: the data is still enqueued,
                            // and the next read reports the flag.
                            if (_bufferLenSet && _localBuffer.NumOfElement + bufLenInSamples  > _bufLenInSamples)
                            {
                                _isOverflow = true;
                            }
                            JYLog.Print(JYLogLevel.DEBUG, "begin...{0}", _localBuffer.NumOfElement);

                            _localBuffer.Enqueue(bufferPtr, startIdx, bufLenInSamples);
                            JYLog.Print( "Enqueue {0}Samples, _samplesFetchedPerChannel={1}", bufLenInSamples / Channels.Count, _samplesFetchedPerChannel);
                        }
                        catch(Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));
                            this.TaskDone = true;
                            // If the copy fails, the run is marked done and stopped in the
                            // background, and the error reaches the caller through the next Report
                            // call.
                            _pendingStop = stopAction.BeginInvoke(null, null);
                        }

                    }
                    else if (Mode == AIMode.Finite ||( Mode == AIMode.Record && _enableRetrigger))//或有限点优先请求全部数据
                    {
                        try
                        {

                            if (_enableRetrigger )
                            {
                                // With a finite retrigger count FetchBuffer has already computed
                                // the offset and length of the newly completed records.
                                if (Trigger.ReTriggerCount >=0)
                                {
                                    _samplesFetchedPerChannel +=  bufLenInSamples / Channels.Count;
                                    _localBuffer.Enqueue(bufferPtr, startIdx, bufLenInSamples);

                                    JYLog.Print( "Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1},startIndex = {2}", SamplesToAcquire, _samplesFetchedPerChannel,startIdx);
                                }
                                else
                                {
                                    // Infinite retriggering hands over one whole DMA buffer per
                                    // ready event, which adds _AIDoubleBuffSize samples per
                                    // channel.
                                    _samplesFetchedPerChannel += _AIDoubleBuffSize;
                                    _localBuffer.Enqueue(bufferPtr,startIdx, (int)(_AIDoubleBuffSize * (ulong)Channels.Count));
                                    JYLog.Print( "Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                                }
                                
                            }
                            else
                            {

                                // The DMA buffer was rounded up to a block multiple, so only the
                                // first SamplesToAcquire × channels elements are copied: 1000 of
                                // 1024 per channel with a 256-sample block.
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                _localBuffer.Enqueue(
                                    bufferPtr, 
                                    0,
                                    (SamplesToAcquire) * Channels.Count);
                                JYLog.Print( "Finite: Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }

                        }
                        catch (Exception ex)
                        {
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message) );
                            this.TaskDone = true;
                            _pendingStop = stopAction.BeginInvoke(null, null);
                        }

                    }
                   // The end-of-run checks below apply to finite runs and to Record runs with
                   // retriggering.
                   if(Mode == AIMode.Finite ||( Mode == AIMode.Record && _enableRetrigger))
                    {
                        if (_enableRetrigger)
                        {
                            // With retriggering the run ends once FetchBuffer reports stopped.
                            if(stopped)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger,stopped);
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                this.TaskDone = true;
                            }
                        }
                        else if(_enableSDRAM)
                        {                            
                            // In SDRAM mode the run ends once the total per-channel count reaches
                            // SamplesToAcquire.
                            if(_samplesFetchedPerChannel>=SamplesToAcquire)
                            {
                                //停止采集条件下
                                JYLog.Print( "Finite Task Done!");
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                this.TaskDone = true;
                            }
                            else if(_localBuffer.NumOfElement>80e6 && _aiConvertOk)
                            {
                                //让线程等待数据降到80M以下再继续，防止主任务还没读完数据时本地缓冲区继续堆积。
                                JYLog.Print( "Set Task Done!");
                                // Back-pressure: above 80,000,000 buffered elements the thread
                                // stops fetching and only wakes readers until they drain below
                                // that level or the task ends.
                                JYLog.Print( "_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                while (!this._taskDone)
                                {
                                    if (_localBuffer.NumOfElement < 80e6)
                                    {
                                        JYLog.Print( "_localBuffer.NumOfElement={0}", _localBuffer.NumOfElement);
                                        break;
                                    }
                                    ActivateWaitEvents();
                                    
                                    Thread.Sleep(1);
                                }

                            }
                        }
                        else
                        {
                            // A plain finite run gets all its data in one fetch, so this check
                            // ends it right after that fetch.
                            if (_samplesFetchedPerChannel >= SamplesToAcquire)
                            {
                                //停止采集条件下
                                
                                JYLog.Print("Finite Task Done!");
                                _pendingStop = stopAction.BeginInvoke(null, null);
                                this.TaskDone = true;
                            }
                        }
                    }
                }
                else
                {
                    // A finite run that got no data while the board reports stopped finishes here;
                    // & evaluates both sides and gives the same result as && for these two
                    // booleans.
                    if(Mode == AIMode.Finite &stopped)
                    {
                        JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                        _pendingStop = stopAction.BeginInvoke(null,null);
                        this.TaskDone = true;
                    }
                }
                // A negative count is a board error code: it is stored as an exception and the run
                // is stopped.
                if(bufLenInSamples<0)
                {
                    _threadException.AppendThreadException(new JYDriverException(bufLenInSamples));
                    _pendingStop = stopAction.BeginInvoke(null, null);
                    this.TaskDone = true;
                }

                // Readers waiting on data recheck their conditions on every pass, including passes
                // with no data.
                ActivateWaitEvents();
                Thread.Sleep(1);
            }//Thread While
            
            // One more pass after the loop, with TaskDone true, signals every enabled waiter still
            // queued, so a reader blocked on a request that can no longer be filled returns.
            ActivateWaitEvents();
            JYLog.Print( "Fetch data Thread Exit!");
        }

        /// <summary>
        /// Makes one pass over the waiters queued at entry: an enabled event is signalled when the
        /// task is done or its condition holds, and otherwise re-queued.
        /// </summary>
        private void ActivateWaitEvents()
        {
            lock (this.EventQueue)
            {
                WaitEvent we;
                // The loop is bounded by the count at entry, so events re-queued during the pass
                // are not checked again in the same pass.
                for (int i = 0, n = this.EventQueue.Count; i < n; i++)
                {
                    we = this.EventQueue.Dequeue();
                    // Null and disabled entries are dropped from the queue without being
                    // signalled.
                    if (we != null && we.IsEnabled)//已经链接过的才执行
                    {

                        if ((this.TaskDone) || (we.ConditionHandler()))
                        {
                            we.Set();
                        }
                        else
                        {
                            this.EventQueue.Enqueue(we);
                        }
                    }
                }
            }
        }
        /*******************************************FUNCTIONS****************************/

        #region 我们自己写文件
        /// <summary>
        /// 录波线程
        /// </summary>
        private void ThdWriteDataFile()
        {
            // Drains _localBuffer to the record file in blocks of _recordBlockSize elements, using
            // two pinned buffers so that one can be filled while a task writes the other.
            JYLog.Print( "ThdWriteDataFile Started...");
            // Each buffer holds one block: _recordBlockSize Int16 values, which is twice that many
            // bytes.
            byte[] bufferToFile1 = new byte[_recordBlockSize * sizeof(Int16)];
            // Pinned so Dequeue can write into the managed array through its address; the finally
            // block frees both pins.
            GCHandle pinBufferToFile1 = GCHandle.Alloc(bufferToFile1, GCHandleType.Pinned);
            IntPtr ptrBufferToFile1 = pinBufferToFile1.AddrOfPinnedObject();
            byte[] bufferToFile2 = new byte[_recordBlockSize * sizeof(Int16)];
            GCHandle pinBufferToFile2 = GCHandle.Alloc(bufferToFile2, GCHandleType.Pinned);
            IntPtr ptrBufferToFile2 = pinBufferToFile2.AddrOfPinnedObject();
            // Chooses which buffer the next block goes into and is toggled before each dequeue.
            int flag = 1;
          
            int currentIdx = 0;
            // Starts signalled so the first block does not wait; after that it allows at most one
            // write task at a time.
            var writeComplete = new AutoResetEvent(true);
            _recordedLength = 0;
            // Elements written over all channels; it drives both _recordedLength and the retrigger
            // end check.
            long recordedCount = 0;

            Action stopAction = () =>
            {
                try
                {
                    Stop();
                }
                catch (JYDriverException ex)
                {
                    _threadException.AppendThreadException(ex);
                    return;
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message));
                    return;
                }
            };

            // Limits preview updates to one every 100 ms.
            Stopwatch sw = new Stopwatch();

            sw.Start();

            while (!this.TaskDone)
            {
                try
                {
                    // Met when a whole block is buffered or the task has ended.
                    WaitEvent le = new WaitEvent(() =>
                    {//等待线程采集到新的数据,下次数据不足时，等到采集线程阻塞
                        return (this.TaskDone || ((this._localBuffer.NumOfElement) >= this._recordBlockSize));
                    });

                    // The 200 ms bound lets the loop recheck TaskDone, and on timeout the
                    // retrigger end condition in the else branch.
                    if (le.EnqueueWait(this.EventQueue, 200))
                    {
                        if (TaskDone == false && _localBuffer.NumOfElement >= _recordBlockSize)
                        {
                            JYLog.Print( "Start..._recordBlockSize={0}", _recordBlockSize);
                            // Toggling first puts the block into the buffer that the previous
                            // write task is not using: flag 0 fills buffer 1 and flag 1 fills
                            // buffer 2.
                            flag = flag == 0 ? 1 : 0;//1=>2,2=>1
                            _localBuffer.Dequeue((flag == 0 ? ptrBufferToFile1 : ptrBufferToFile2), 0, _recordBlockSize);

                            // Waiting after the dequeue lets the copy overlap the previous write
                            // while the writes still happen in order.
                            writeComplete.WaitOne();
                            // The task reads currentIdx, which changes again only after the next
                            // WaitOne, that is after this task has read it and signalled.
                            currentIdx = flag;

                            Task.Factory.StartNew(() =>
                            {
                              WriteDataToFile((currentIdx == 0 ? bufferToFile1 : bufferToFile2), 0, _recordBlockSize * 2);
                                recordedCount += _recordBlockSize;
                                // Recorded seconds are elements / channels / rate: one
                                // 131,072-element block on 2 channels at 1 MS/s adds 0.065536 s.
                                _recordedLength = (double)recordedCount / (double)Channels.Count/ _adjustedSampleRate;
                                JYLog.Print("_recordedLength={0},_localBuffer.NumOfElement={1} ", _recordedLength, _localBuffer.NumOfElement);
                                // When Record.Mode converts to 0, recording ends once the written
                                // length reaches Record.Length.
                                if ((int)Record.Mode == 0 && _recordedLength >= Record.Length)
                                {
                                    this.TaskDone = true;
                                }
                                else if(_enableRetrigger &&Trigger.ReTriggerCount>0 && recordedCount / Channels.Count / SamplesToAcquire >= Trigger.ReTriggerCount)
                                {
                                    // With a finite retrigger count, recording ends once the
                                    // records written reach ReTriggerCount: 2 channels × 1000
                                    // samples × 10 retriggers is 20,000 elements.
                                    this.TaskDone = true;
                                }
                                writeComplete.Set();
                            });
                            // The preview is refreshed only when at least 100 ms have passed,
                            // fewer than five blocks are backlogged and the mutex is free within 1
                            // ms, so the preview holds back file writing for at most a moment.
                            if (sw.ElapsedMilliseconds > 100 && (_localBuffer.NumOfElement < _recordBlockSize * 5) && _previewBufferLock.WaitOne(1))
                            {
                                _localPreviewBuffer.Clear();
                                _localPreviewBuffer.Enqueue(ptrBufferToFile1, 0, _recordBlockSize);
                                _previewBufferLock.ReleaseMutex();
                                sw.Restart();
                                JYLog.Print( "Write {0} samples to preview queue.", _recordBlockSize / Channels.Count);
                            }
                        }
                    }
                    else
                    {
                        // When data stops short of a full block, the retrigger end is checked
                        // against written plus buffered elements, because a last partial block
                        // never satisfies the wait.
                        if (_enableRetrigger && Trigger.ReTriggerCount > 0 && _localBuffer.NumOfElement<_recordBlockSize && ((_localBuffer.NumOfElement+ recordedCount) / Channels.Count / SamplesToAcquire >= Trigger.ReTriggerCount))
                        {
                            this.TaskDone = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message));
                    // A write failure ends the run and starts Stop in the background, and break
                    // goes on to the tail flush.
                    this.TaskDone = true;
                    _pendingStop = stopAction.BeginInvoke(null, null);
                    break;
                }
            }
            // The last write task has to finish before the tail flush writes through the same
            // stream.
            writeComplete.WaitOne();
            try
            {
                // For a finite record, whole blocks are written until Record.Length is reached;
                // the check is made per block, so the file can exceed Record.Length by up to one
                // block.
                if ((int)Record.Mode == 0 && _recordedLength < Record.Length )
                {

                    if (_localBuffer.NumOfElement > 0)
                    {
                        if (_recordedLength < Record.Length)
                        {
                            // Written synchronously through buffer 1, since no write task is
                            // running any more.
                            while (_recordedLength < Record.Length && this._localBuffer.NumOfElement / this._recordBlockSize > 0)
                            {
                                int samples = _recordBlockSize;
                                _localBuffer.Dequeue(ptrBufferToFile1,0, samples);
                                WriteDataToFile(bufferToFile1, 0, samples*2);
                                recordedCount += (long)samples;
                                _recordedLength = (double)recordedCount / (double)Channels.Count / _adjustedSampleRate;
                            }
                            // A remainder smaller than one block is written as well if the length
                            // is still short.
                            if (_recordedLength < Record.Length && _localBuffer.NumOfElement > 0)
                            {
                                int samples = (int)_localBuffer.NumOfElement;
                                _localBuffer.Dequeue(ptrBufferToFile1, 0, samples);
                                CloseRecordFile();
                                // Unbuffered handles accept only write sizes that are whole
                                // sectors, so a partial tail is appended through an ordinary
                                // FileStream after the unbuffered handle has been closed; whole
                                // blocks are powers of two of at least 8192 bytes.
                                FileStream f0 = new FileStream(Record.FilePath, FileMode.Append);
                                f0.Write(bufferToFile1, 0, samples * 2);
                                f0.Close();
                            }
                        }
                    }
                }
                else if(Record.Mode == RecordMode.Infinite)
                {
                    // Infinite recording writes out everything left: whole blocks first, then any
                    // partial remainder by the same append route.
                    while (this._localBuffer.NumOfElement / this._recordBlockSize > 0)
                    {
                        int samples = _recordBlockSize;
                        _localBuffer.Dequeue(ptrBufferToFile1, 0, samples);                        
                        WriteDataToFile(bufferToFile1, 0, samples * 2);
                        recordedCount += (long)samples;
                        _recordedLength = (double)recordedCount / (double)Channels.Count/ _adjustedSampleRate;
                    }
                    if (_localBuffer.NumOfElement > 0)
                    {
                        int samples = (int)_localBuffer.NumOfElement;
                        _localBuffer.Dequeue(ptrBufferToFile1, 0, samples);
                        CloseRecordFile();
                        FileStream f0 = new FileStream(Record.FilePath, FileMode.Append);
                        f0.Write(bufferToFile1, 0, samples * 2);
                        f0.Close();
                    }                    
                    JYLog.Print("Infinite Write OK!");
                }
                return;//WriteThread Finished
            }
            catch (Exception ex)
            {
                _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message));
                return;
            }
            finally
            {
                // Set whichever way the writer ended; GetRecordPreviewData refuses calls after
                // this.
                if (Mode == AIMode.Record)
                {
                    _recordDone = true;
                }
                // Leftover elements are discarded, so the empty check in Stop then disposes the
                // buffer.
                _localBuffer.Clear();
                // Stop runs in the background because it joins this thread.
                _pendingStop = stopAction.BeginInvoke(null, null);
                pinBufferToFile1.Free();
                pinBufferToFile2.Free();
                JYLog.Print("WriteDataFile Thread Exit! Write Length={0} seconds.", _recordedLength);
                // Releases readers and preview callers waiting on the queue so they can see that
                // the run has ended.
                this.ActivateWaitEvents();
                // A second close after the tail flush does no harm because CloseRecordFile
                // swallows exceptions.
                CloseRecordFile();
            }
        }
        /// <summary>
        /// The Win32 CreateFile is imported so that FILE_FLAG_NO_BUFFERING can be passed, a flag
        /// that FileStream's constructors do not take.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,
               [MarshalAs(UnmanagedType.U4)] FileShare fileShare, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, int flags, IntPtr template);
        private const int FILE_FLAG_NO_BUFFERING = 0x20000000;
        private SafeFileHandle recordFileHandle;//文件句柄
        private FileStream _fs;
        /// <summary>
        /// Opens Record.FilePath for writing with FileMode.Create, shared for read, write and
        /// delete, and wraps the handle in _fs, which WriteDataToFile and CloseRecordFile then use;
        /// it returns 0.
        /// </summary>
        private int CreateRecordFile()
        {
            // Windows自己的读写方式
            this.recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write
                                        , FileShare.Read | FileShare.Write | FileShare.Delete, IntPtr.Zero
                                        , FileMode.Create, FILE_FLAG_NO_BUFFERING, IntPtr.Zero);
            _fs = new FileStream(recordFileHandle, FileAccess.Write);
            return 0;
        }
        /// <summary>
        /// Writes count bytes from data, starting at index, through _fs and returns 0; failures
        /// come out as exceptions.
        /// </summary>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            _fs.Write(data, index, count);
            return 0;
        }
        /// <summary>
        /// Closes both the stream and the handle and swallows any exception, so it can be called
        /// more than once.
        /// </summary>
        private int CloseRecordFile()
        {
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
        #endregion
        /// <summary>
        /// Check channel range and board's range
        /// Request boardRange greater than rangeRequest
        /// </summary>
        /// <param name="rangeLow"></param>
        /// <param name="rangeHigh"></param>
        /// <returns>Error code</returns>
        private int GetVendorRange(Double rangeLow, Double rangeHigh)
        {
            // Bounds outside −10..10, or a low bound at or above the high one, give ErrorParam.
            if ((rangeLow >= rangeHigh) || (rangeLow < -10) || (rangeHigh > 10))
            {
                return SolbeNorCode.ErrorParam;
            }
            // The smallest range holding both bounds is chosen: −0.1..0.1 gives 0x19 (±0.2 V),
            // −1..0.5 gives 0x17 (±2 V), −5..5 gives 1 (±10 V). ScaleRawData selects its full
            // scale by the same codes.
            if (((rangeLow >= -0.2) && (rangeHigh <= 0.2)))
            {
                return 0x19;
            }
            if (((rangeLow >= -2) && (rangeHigh <= 2)))
            {
                return 0x17;
            }
            else if (((rangeLow >= -10) || (rangeHigh <= 10)))
            {
                return 1;
            }
            else
            {
                return SolbeNorCode.ErrorParam;
            }
        }
        /// <summary>
        /// Converts interleaved raw counts to volts: element i + j × channels is channel i of
        /// sample j, and volts = raw / 32768 × full scale, so 16384 on ±2 V gives 1.0 V. Both
        /// buffers must hold samples × channels elements.
        /// </summary>
        private unsafe int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, UInt16[] scaleRange)
        {
            if (scaleRange.Length != Channels.Count)
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            // Unsafe pointers give direct access to the unmanaged scratch buffer and the caller's
            // memory without copying.
            Int16* srcBufPtr = (Int16*)((void*)rawData);//Buffer原始数据为2字节整型
            double* destBufPtr = (double*)((void*)scaledData);

            int infoChannels = Channels.Count;
            int totalSamples = samples;
            for (int i = 0; i < infoChannels; ++i)
            {
                UInt16 scale = scaleRange[i];
                switch (scale)
                {
                    case 1:  //+-10V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            *(destBufPtr + i + j * Channels.Count) = *(srcBufPtr + i + j * Channels.Count) / 32768.0 * 10;
                        }
                        break;
                    case 0x17: //+-2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            *(destBufPtr + i + j * Channels.Count) = *(srcBufPtr + i + j * Channels.Count) / 32768.0 * 2;
                        }
                        break;
                    case 0x19: //+-0.2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            *(destBufPtr + i + j * Channels.Count) = *(srcBufPtr + i + j * Channels.Count) / 32768.0 * 0.2;

                        }
                        break;
                    default:
                        // An unknown range code returns an error partway through, after the
                        // earlier channels have already been written.
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Writes the flat interleaved layout at index j × channels + i from a [sample, channel]
        /// array.
        /// </summary>
        private int ScaleRawData(Int16[,] rawData, double[] scaledData, int samples, UInt16[] scaleRange)
        {
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            int infoChannels = Channels.Count;
            // The sample count is capped at the rows rawData holds, so a larger samples value does
            // not read past it.
            int totalSamples = Math.Min(rawData.Length / Channels.Count, samples);
            for (int i = 0; i < infoChannels; ++i)
            {
                UInt16 scale = scaleRange[i];
                switch (scale)
                {
                    case 1:  //+-10V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j * infoChannels + i] = rawData[j, i] / 32768.0 * 10;
                        }
                        break;
                    case 0x17: //+-2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j * infoChannels + i] = rawData[j, i] / 32768.0 * 2;
                        }
                        break;
                    case 0x19: //+-0.2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j * infoChannels + i] = rawData[j, i] / 32768.0 * 0.2;

                        }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Two-dimensional form: scaledData[j, i] gets row j, column i of rawData, converted by the
        /// range code of column i.
        /// </summary>
        private int ScaleRawData(Int16[,] rawData, Double[,] scaledData, int samples, UInt16[] scaleRange)
        {
            if (scaleRange.Length != rawData.GetLength(1))
            {
                JYLog.Print("scale range error!");
                return SolbeNorCode.ErrorParam;
            }

            int infoChannels = rawData.GetLength(1);
            // Capped at the rows in rawData: a preview drain of 4096 rows asked for 1000 scales
            // 1000.
            int totalSamples = Math.Min(rawData.GetLength(0), samples);
            for (int i = 0; i < infoChannels; ++i)
            {
                UInt16 scale = scaleRange[i];
                switch (scale)
                {
                    case 1:  //+-10V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 10;
                        }
                        break;
                    case 0x17: //+-2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 2;
                        }
                        break;
                    case 0x19: //+-0.2V
                        for (int j = 0; j < totalSamples; j++)
                        {
                            scaledData[j, i] = rawData[j, i] / 32768.0 * 0.2;

                        }
                        break;
                    default:
                        return SolbeNorCode.ErrorParam;
                }
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// Recomputes each channel's range code from its bounds, in Channels order; AddChannel has
        /// already rejected bounds that would produce an error code.
        /// </summary>
        private UInt16[] GetRangeArray()
        {
            UInt16[] ret = new UInt16[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                ret[i] = (UInt16)(GetVendorRange(Channels[i].RangeLow, Channels[i].RangeHigh));
            }
            return ret;
        }
        /// <summary>
        /// Channel ids in list order; this order sets the column order of every read and of the
        /// board scan.
        /// </summary>
        private UInt16[] GetChannelArray()
        {
            UInt16[] ret = new UInt16[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                ret[i] = (UInt16)(Channels[i].ChannelID);
            }
            return ret;
        }
        /// <summary>
        /// Smallest power of two not below a: a is shifted left until its top bit is set at step i,
        /// then the result is 2^(31−i) if lower bits remain, else 2^(30−i). 3000 reaches the top at
        /// i = 19 with bits left and gives 4096; 4096 reaches it at i = 18 with none and also gives
        /// 4096; 0 gives 1.
        /// </summary>
        private uint GetNearest2N(uint a)
        {
            uint b = 1;
            if(a<=0)
            {
                return b;
            }
            for(int i=0; i<32; i++)
            {
                a <<= 1;
                if(0x80000000 == (a & 0x80000000))
                {
                    if(0 < (a & 0x7fffffff))
                    {
                        b <<= (32 - i - 1);
                        break;
                    }
                    else
                    {
                        b <<= (32 - i - 2);
                        break;
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Polls the board once. bufferPtr and startIdx locate any new data, the return value is
        /// its length in Int16 elements over all channels, 0 means nothing new, a negative value is
        /// a board error code, and stopped reports the end where the board signals it.
        /// </summary>
        private int FetchBuffer(out IntPtr bufferPtr,ref int startIdx, ref bool stopped)
        {
            bufferPtr = IntPtr.Zero;
          startIdx = 0;
            // Without a running task it returns 0 and the acquisition loop just idles.
            if (!_aiStarted)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return 0;
            }
            int ret = 0;
            uint dRdyCount;
            stopped = false;
            byte dHalfReady = 0, dOverrun = 0, Ready = 0, dStopped = 0;
            // Two-buffer modes: double-buffer streaming, or infinite retriggering.
            if (_enableAIDbfMode == true || _confgiAI2Buffer==true)                 //一次max 10M
            {
                // With retriggering, reTrigNum 0 selects buffer 0 and any other value selects
                // buffer 1, and the whole buffer is handed over.
                if (_enableRetrigger)
                {
                    uint reTrigNum = 0;
                    if ((ret = PXIE69852Import.WD_AI_AsyncReTrigNextReady(
                                    _devHandle.CardID,
                                    out Ready,
                                    out dOverrun,
                                    out reTrigNum
                                )) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady Error, Code = {0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return ret;
                    }
                    if (1 == Ready)
                    {
                        if (reTrigNum == 0)
                        {
                            bufferPtr = _readbuffer0;
                        }
                        else
                        {
                            bufferPtr = _readbuffer1;
                        }
                        JYLog.Print("取出双缓冲{0}中的数据",reTrigNum);
                        return (int)(_AIDoubleBuffSize*Channels.Count);
                    }
                    else
                    {
                        return 0;
                    }
                }

                // An exception from the half-ready query is only logged; dHalfReady then stays 0
                // and nothing is returned on this pass.
                try
                {
                    if ((ret = PXIE69852Import.WD_AI_AsyncDblBufferHalfReady(
                                    _devHandle.CardID,
                                    out dHalfReady,
                                    out dStopped
                                )) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncDblBufferHalfReady failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return ret;
                    }
                }
                catch (Exception ex)
                {
                    JYLog.Print(ex.Message);
                }
                // The halves alternate, starting from buffer 0, and each ready event hands over
                // one full half.
                if (1 == dHalfReady)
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
                    // The logged index is that of the next half, after the toggle.
                    JYLog.Print("取出双缓冲{0}中的数据",_bufIdx);
                    
                    return (int)_AIDoubleBuffSize * Channels.Count;
                }
                else
                {
                    return 0;
                }
            }           
            else                                         //不启动双缓冲
            {
                // Single-buffer retriggering keeps every record in buffer 0, one after another.
                if (_enableRetrigger)
                {
                    uint reTrigNum = 0;
                    if ((ret = PXIE69852Import.WD_AI_AsyncReTrigNextReady(
                                    _devHandle.CardID,
                                    out Ready,
                                    out dOverrun,
                                    out reTrigNum
                                )) < 0)
                    {
                        JYLog.Print("WD_AI_AsyncReTrigNextReady failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return ret;
                    }
                    // The overrun flag is reported as stopped, which ends a retrigger run in the
                    // acquisition loop.
                    stopped =  dOverrun == 1;
                    uint newACQData = 0;
                    if (ret == 0)
                    {
                        if (1 == Ready)
                        {
                            // reTrigNum counts the records ready so far, and the new ones follow
                            // those already handed over: with _lastRdyIdx 3, reTrigNum 5, 1000
                            // samples and 2 channels, the start is 6000 and the length 4000.
                            newACQData = reTrigNum - _lastRdyIdx;
                            JYLog.Print( "NewACQData={0},dwRdyBufIdx={1}", newACQData, reTrigNum);
                            if (newACQData > 0)
                            {
                                startIdx = (int)(_lastRdyIdx * SamplesToAcquire * Channels.Count);
                                bufferPtr = _readbuffer0;
                                _lastRdyIdx = reTrigNum;
                                return (int)(newACQData * SamplesToAcquire * Channels.Count);
                            }
                        }
                        // After stop, the acquisition is cleared and any records up to
                        // ReTriggerCount not yet handed over are returned starting at _lastRdyIdx.
                        if (stopped == true)
                        {

                            uint dReTrigCount, dClearStopped;
                            if ((ret = PXIE69852Import.WD_AI_AsyncClear(
                                _devHandle.CardID,
                                out dReTrigCount,
                                out dClearStopped
                                )) != 0)
                            {
                                JYLog.Print("WD_AI_AsyncClear Failed. ErrorCode={0}", ret);
                                _threadException.AppendThreadException(new JYDriverException(ret));
                                return ret;
                            }
                            
                            if (_lastRdyIdx != Trigger.ReTriggerCount)
                            {
                                startIdx = (int)(_lastRdyIdx * SamplesToAcquire * Channels.Count);
                                bufferPtr = _readbuffer0;
                                return (int)((Trigger.ReTriggerCount - _lastRdyIdx) * SamplesToAcquire * Channels.Count);
                            }
                        }
                        return 0;
                    }
                    else
                    {
                        JYLog.Print( "UD_AI_AsyncReTrigNextReady Error, code = {0}", ret);
                        return ret;
                    }
                }
                else
                {
                    // In SDRAM mode data stays on the board until the conversion check reports
                    // ready; after that each pass moves up to _AIDoubleBuffSize × channels
                    // elements into buffer 0 and returns how many were moved.
                    if (_enableSDRAM == true)
                    {
                        // Until the conversion is done, each pass only checks and returns 0.
                        if (_aiConvertOk == false)
                        {
                            if ((ret = PXIE69852Import.WD_AI_ConvertCheck(
                                        _devHandle.CardID,
                                        out Ready
                                    )) < 0)
                            {
                                JYLog.Print("WD_AI_ConvertCheck failed! Error code={0}", ret);
                                _threadException.AppendThreadException(new JYDriverException(ret));
                                return ret;
                            }
                            if (1 == Ready)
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
                            UInt32 dTransferCount, dRemainCount;
                            if ((ret = PXIE69852Import.WD_AI_DMA_TransferBySize(
                                        _devHandle.CardID,
                                        10,
                                        _bufferId0,
                                        (uint)(_AIDoubleBuffSize * Channels.Count),
                                        out dTransferCount,
                                        out dRemainCount,
                                        out dStopped
                            )) < 0)
                            {
                                JYLog.Print("WD_AI_DMA_TransferBySize failed! Error code={0}", ret);
                                _threadException.AppendThreadException(new JYDriverException(ret));
                                return ret;
                            }
                            JYLog.Print("WD_AI_DMA_TransferBySize,transferCount={0}, remainCount={1}", dTransferCount, dRemainCount);
                            bufferPtr = _readbuffer0;
                            stopped = dStopped == 1;
                            return (int)dTransferCount;
                        }
                    }
                    // A plain finite run waits for AsyncCheck to report stopped and then hands
                    // over the whole of buffer 0 at once.
                    if ((ret = PXIE69852Import.WD_AI_AsyncCheck(
                                _devHandle.CardID,
                                out dStopped,
                                out dRdyCount)
                                ) < 0)
                    {
                        JYLog.Print("D2K_AI_AsyncCheck failed! Error code={0}", ret);
                        _threadException.AppendThreadException(new JYDriverException(ret));
                        return ret;
                    }
                    if (1 == dStopped)//stop为0表示采集任务还未结束，为1表示采集任务已经成功结束。
                    {
                        stopped = true;
                        bufferPtr = _readbuffer0;
                        return (int)_AIDoubleBuffSize * Channels.Count;
                    }
                    return 0;
                }
            }
        }
        /// <summary>
        /// Programs the channels, timebase, trigger, sync routing and mode on the board, returns 0
        /// or a negative code, and decides _enableRetrigger. The first failure returns, and the
        /// board settings made before it stay in place.
        /// </summary>
        private int AIConfig()
        {
            int ret = 0;
            UInt16 syncMode = 1;
            // Cleared first so that only the trigger branches below can enable retriggering for
            // this run.
            _enableRetrigger = false;
            // Checked after ClockCheck has fixed the divider, so the check uses the rate the board
            // will actually run at.
            if (_adjustedSampleRate > _devHandle.MaxSampleRate || _adjustedSampleRate < _devHandle.MinSampleRate)
            {
                JYLog.Print("采样率设置错误！要求为3051.8~200M，实际为:{0}", _adjustedSampleRate);
                return SolbeNorCode.ErrorParam;
            }
            // Each channel gets its range code, impedance and coupling through three separate
            // board calls.
            foreach (AIChannel channel in Channels)
            {
                if (0 > (ret = PXIE69852Import.WD_AI_CH_Config(_devHandle.CardID, (short)(channel.ChannelID), (UInt16)GetVendorRange(channel.RangeLow, channel.RangeHigh))))
                {
                    JYLog.Print("D2K_AI_CH_Config Error, Ret Code={0}",ret);
                    return ret;
                }
                if (0 > (ret = PXIE69852Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short)(channel.ChannelID), (UInt16)AD_CHANNEL_PARAM.AI_IMPEDANCE, (UInt16)channel.Impedance)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam AI_IMPEDANCE Error, Ret Code={0}", ret);
                    return ret;
                }
                if (0 > (ret = PXIE69852Import.WD_AI_CH_ChangeParam(_devHandle.CardID, (short)(channel.ChannelID), (UInt16)AD_CHANNEL_PARAM.AI_COUPLING, (UInt16)channel.Coupling)))
                {
                    JYLog.Print("WD_AI_CH_ChangeParam AI_COUPLING Error, Ret Code={0}", ret);
                    return ret;
                }
            }

            UInt16 TimeBaseSrc;
            // Turns ClockSource into the board's timebase selector value; a source not listed is
            // rejected.
            switch (ClockSource)
            {
                case AIClockSource.Internal:
                    TimeBaseSrc = 3;
                    break;
                case AIClockSource.ExternalSampling:
                    TimeBaseSrc = 0;
                    break;
                case AIClockSource.PXIStarSampling:
                    TimeBaseSrc = 2;
                    break;
                case AIClockSource.External10MHzRef:
                    TimeBaseSrc = 5;
                    break;
                case AIClockSource.PXICLK10MHzRef:
                    TimeBaseSrc = 4;
                    break;
                case AIClockSource.PXIeCLK100MHzRef:
                    TimeBaseSrc = 6;
                    break;
                default:
                    JYLog.Print("TimeBase Source Param Error. param = {0}", ClockSource);
                    return SolbeNorCode.ErrorParam;
            }
            if (0 > (ret = PXIE69852Import.WD_AI_Config(_devHandle.CardID,
                                                             TimeBaseSrc,//timeBase ----
                                                             true,
                                                             0,
                                                             false,
                                                             true)))//TrigMode
            {
                JYLog.Print("WD_AI_Config Failed...ErrCode={0}",ret);
                return ret;
            }
            UInt32 preTriggerFlags = 0;//预触发模式标志
            UInt16 aiModeFlags = 0;//channelMode
            UInt16 AITrSrc = 0; 
            UInt32 AITrStartPos = 0;
            UInt16 AITrMode = 0;
            UInt32 AITrCounter = 0;
            UInt32 posTemp = 0;
            // Stays 1 unless the trigger branches below set it from ReTriggerCount.
            UInt32 trCounterTemp = 1;
            // A software trigger needs retriggering; retriggering excludes pre-trigger samples and
            // SDRAM mode.
            if((Trigger.Type == AITriggerType.Software) && (Trigger.ReTriggerCount == 0))
            {
                JYLog.Print("Software trigger must enable retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if((Trigger.ReTriggerCount != 0) && (Trigger.PreTriggerSamples > 0))
            {
                JYLog.Print("PreTrigger Mode not support retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            if((Trigger.ReTriggerCount != 0) && _enableSDRAM)
            {
                JYLog.Print("Big Boock Acq not support retrigger.");
                return SolbeNorCode.ErrorParam;
            }
            // An immediate trigger skips this block and keeps all the trigger values at their
            // defaults.
            if(Trigger.Type != AITriggerType.Immediate)
            {
                if(Trigger.Mode == AITriggerMode.StartPoint)//触发模式为SampleToAcquire模式
                {
                    // Without delay, a nonzero ReTriggerCount in Finite or Record mode turns
                    // retriggering on, and a negative count is passed to the board as 0.
                    if(0.0 == Trigger.Delay)
                    {
                        AITrMode = 0;
                        if((Mode == AIMode.Finite || Mode == AIMode.Record)&&(Trigger.ReTriggerCount != 0))
                        {
                            trCounterTemp = (uint)(Trigger.ReTriggerCount <= 0 ? 0 : Trigger.ReTriggerCount);
                            _enableRetrigger = true;
                        }
                    }
                    else if (0.0 < Trigger.Delay)
                    {
                        AITrMode = 3;
                        // The delay becomes clock ticks as BoardClkRate × Delay / 1e6, so a 100
                        // MHz clock and Delay 10 give 1000; only Finite mode enables retriggering
                        // here.
                        posTemp = (uint)(_devHandle.BoardClkRate * Trigger.Delay/1e6);
                        if (Mode == AIMode.Finite && Trigger.ReTriggerCount != 0)
                        {
                            trCounterTemp = (uint)(Trigger.ReTriggerCount == -1 ? 0 : Trigger.ReTriggerCount);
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
                    if (Mode == AIMode.Continuous)
                    {
                        JYLog.Print( "Countinuous Mode Not Support PreTrigger. PreTriggerSamples={0}", Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                    else if (0.0 < Trigger.Delay)
                    {
                        JYLog.Print( "PreTrigger Not Compatible with Trigger Delay Param. Delay={0}", Trigger.Delay);
                        return SolbeNorCode.ErrorParam;
                    }

                    // patchSize is the padding that rounds SamplesToAcquire up to AINDBFBlockSize:
                    // 1000 with a 256 block gives 24.
                    uint patchSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AINDBFBlockSize) - (uint)SamplesToAcquire;
                    // With fewer pre-trigger samples than the total, the post-trigger count passed
                    // is the rest plus the padding: 200 of 1000 gives 824.
                    if (Trigger.PreTriggerSamples < SamplesToAcquire)
                    {
                        AITrMode = 2;
                        AITrStartPos = Trigger.PreTriggerSamples;
                        AITrCounter = (uint)(SamplesToAcquire - Trigger.PreTriggerSamples) + patchSize;
                    }
                    else if (Trigger.PreTriggerSamples == SamplesToAcquire)
                    {
                        // When every sample is pre-trigger, the post-trigger count is just the
                        // padding, and the flag bit depends on whether any padding exists.
                        AITrMode = 1;
                        AITrStartPos = Trigger.PreTriggerSamples;
                        AITrCounter = patchSize;
                        if (patchSize > 0)
                        {
                            preTriggerFlags |= (0x00000002);
                        }
                        else
                        {
                            preTriggerFlags |= 0x00000001;
                        }
                    }
                    else
                    {
                        JYLog.Print("参数错误，预触发的点数必须小于等于SamplesToAcquire，当前配置的值为{0}", Trigger.PreTriggerSamples);
                        return SolbeNorCode.ErrorParam;
                    }
                }
            }
            // The pre-trigger flag 0x1 cannot be combined with retriggering.
            if(_enableRetrigger && (preTriggerFlags&0x00000001)==1)
            {
                JYLog.Print("重触发不支持预触发类型.");
                return SolbeNorCode.ErrorParam;
            }
            double voltTemp = 1.65;
            UInt16 AITrDirect = 1;
            UInt16 TrAIChannel = 0;
            //同步方式
            #region MultiCardSync
            if (Sync.Topology == SyncTopology.Slave)
            {
                // A slave with trigger routing forces the trigger to Digital and overwrites
                // Trigger.Digital.Source on the caller's Trigger object, and the change stays
                // after Start.
                if (Sync.TriggerRouting == SyncTriggerRouting.TRG_IN_OUT)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.TRGIN;
                    AITrSrc = (UInt16)0x0002;
                }
                else if (Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    Trigger.Type = AITriggerType.Digital;
                    Trigger.Digital.Source = AIDigitalTriggerSource.SSI;
                    AITrSrc = (UInt16)0x0003;
                }
                switch (Trigger.Digital.Edge)
                {
                    case (int)AIDigitalTriggerEdge.Rising:
                        AITrDirect = 1;
                        break;
                    default:
                        AITrDirect = 0;
                        break;
                }
            }
            #endregion
            // The caller's trigger settings apply unless this card is a slave with routing.
            if ((Sync.Topology != SyncTopology.Slave) || (Sync.TriggerRouting == SyncTriggerRouting.NONE))
            {
                switch (Trigger.Type)
                {
                    case AITriggerType.Immediate:
                    case AITriggerType.Software:
                        {
                            AITrSrc = 0;
                            if (Trigger.Type == AITriggerType.Software)
                            {
                                // Software triggering is selected through the mode flags passed to
                                // WD_AI_Set_Mode, not through the trigger source.
                                aiModeFlags |= 0x0040;
                            }
                            break;
                        }
                    case AITriggerType.Digital:
                        {
                            switch (Trigger.Digital.Source)
                            {
                                case AIDigitalTriggerSource.TRGIN:
                                    AITrSrc = 0x0002;
                                    break;
                                case AIDigitalTriggerSource.PXIeStar:
                                    AITrSrc = 0x0006;
                                    break;
                                case AIDigitalTriggerSource.PXIStar:
                                    AITrSrc = 0x0005;
                                    break;
                                default:
                                    JYLog.Print("Digital Trigger Source Error!");
                                    return SolbeNorCode.ErrorParam;
                            }
                            switch (Trigger.Digital.Edge)
                            {
                                case (int)AIDigitalTriggerEdge.Rising:
                                    AITrDirect = 1;
                                    break;
                                default:
                                    AITrDirect = 0;
                                    break;
                            }
                            break;
                        }
                    case AITriggerType.Analog:
                        {
                            AITrSrc = 1;
                            switch (Trigger.Analog.Source)
                            {
                                case AIAnalogTriggerSource.CH0:
                                    TrAIChannel = 0;
                                    break;
                                case AIAnalogTriggerSource.CH1:
                                    TrAIChannel = 1;
                                    break;
                                default:
                                    JYLog.Print("Analog Trigger Source Error!");
                                    return SolbeNorCode.ErrorParam;
                            }
                            switch (Trigger.Analog.Condition)
                            {
                                case 0:
                                    AITrDirect = 1;
                                    break;
                                default:
                                    AITrDirect = 0;
                                    break;
                            }
                            voltTemp = Trigger.Analog.Level;
                            break;
                        }
                }
            }
            // Sends the trigger mode, source, edge, analog channel and level, counters, start
            // position, delay and retrigger count in one call.
            if (0 > (ret = PXIE69852Import.WD_AI_Trig_Config(_devHandle.CardID,
                                            AITrMode,
                                            AITrSrc,
                                            AITrDirect,
                                            TrAIChannel,
                                            voltTemp,
                                            AITrCounter,
                                            AITrStartPos,
                                            posTemp,
                                            trCounterTemp)))
            {
                JYLog.Print("WD_AI_Trig_Config Error, Ret Code={0}",ret);
                return ret;
            }

            switch (Sync.Topology)
            {
                case SyncTopology.Master:
                case SyncTopology.Slave:
                    // Routing is set up for a master with any routing, and for a slave unless its
                    // routing is TRG_IN_OUT or NONE; a failure here throws instead of returning a
                    // code.
                    if (((Sync.TriggerRouting != SyncTriggerRouting.NONE) && (Sync.Topology == SyncTopology.Master)) ||
                            ((Sync.TriggerRouting != SyncTriggerRouting.TRG_IN_OUT) && (Sync.TriggerRouting != SyncTriggerRouting.NONE) && (Sync.Topology == SyncTopology.Slave)))
                    {
                        if ((ret = PXIE69852Import.WD_Route_Signal(_devHandle.CardID,
                                        7,
                                        (ushort)Sync.TriggerRouting,
                                        (ushort)(Sync.Topology==SyncTopology.Master?(int)SyncRole.Master:(int)SyncRole.Slave))) < 0)
                        {
                            JYLog.Print(JYLogLevel.ERROR, "WD_Route_Signal Error, error code={0}", ret);
                            throw new JYDriverException((int)ret, "Multi card sync route signal failed!");
                        }
                    }
                    break;
            }
            // SDRAM runs are limited to 256,000,000 samples and set mode flag 0x1.
            if ((Mode == AIMode.Finite) && _enableSDRAM)
            {
                if (SamplesToAcquire > 256000000)
                {
                    JYLog.Print( "SampleToAcquire must be lest than 256M when Use SDRAM!");
                    return SolbeNorCode.ErrorParam;
                }
                aiModeFlags |= 0x0001;
            }
            if ((ret=PXIE69852Import.WD_AI_Set_Mode(_devHandle.CardID, aiModeFlags, syncMode))<0)
            {
                JYLog.Print( "WD_AI_Set_Mode Error, Ret Code={0}",ret);
                return ret;
            }
            return SolbeNorCode.NoError;
        }
        /// <summary>
        /// 检查AI时钟相关设置，同步外部采样率，时钟源，检查外采样时钟频率设置和参考时钟设置是否吻合
        /// </summary>
        private void ClockCheck()
        {
            // Fixes the timebase and the final rate just before configuration, using whatever
            // ClockSource and rates are set at that moment.
            int ret;
            // The external clock is checked again here because its default of 0 never passed
            // through the property setter.
            if (ClockSource== AIClockSource.ExternalSampling ||ClockSource == AIClockSource.PXIStarSampling)
            {
                if (_externalSampleClockRate > 200000000.0 || _externalSampleClockRate < 40000000.0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "External Sample Clock Rate is not set or out of range.");
                }
                _timeBaseClockRate = _externalSampleClockRate;
            }
            else
            {
                _timeBaseClockRate = _devHandle.BoardClkRate;
            }

            // Fails when SampleRate was never set, since _sampleRateSet is 0 until then, or when
            // it exceeds the timebase.
            if (_sampleRateSet > _timeBaseClockRate || _sampleRateSet <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample Rate is out of range.");
            }
            // The divider must lie in 1..65535: a 100 MHz timebase gives 100 for 1 MS/s and cannot
            // go below 100e6 / 65535 ≈ 1526 S/s.
            ret = (int)Math.Round(_timeBaseClockRate / _sampleRateSet);
            if (ret > 65535 || ret < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sample Rate is out of range.");
            }
            // Overwrites the value from the SampleRate setter with the rate produced by the
            // current timebase.
            _adjustedSampleRate = _timeBaseClockRate / ret;
            
        }
        /// <summary>
        /// 计算双缓冲长度，本地缓冲区长度，并初始化双缓冲区对象
        /// </summary>
        /// <returns></returns>
        private int ConfigContAcq()
        {
            // Chooses the per-channel DMA buffer size and the buffer mode for the run, then
            // allocates and registers the buffers with the board; it returns 0 or an error code.
            int ret;
            _enableAIDbfMode = false;
            _confgiAI2Buffer = false;
            _enableAcquireThreadSleep = true;
            // Finite runs and retriggered Record runs size the buffer around SamplesToAcquire; all
            // other runs use two 0.2 s halves.
            if (Mode == AIMode.Finite || (Mode == AIMode.Record && _enableRetrigger))
            {
                // Without retriggering, one buffer holds the whole run, rounded up to
                // AIDBFBlockSize, except SDRAM runs of 1024 × 1024 × 16 samples or more, which
                // move in chunks of 1024 × 1024 × 8.
                if (Trigger.ReTriggerCount == 0)
                {

                    if (_enableSDRAM)
                    {
                        if (SamplesToAcquire >= (1024 * 1024 * 16))
                        {
                            _AIDoubleBuffSize = GetNearestOfMBlocksize(1024*1024*8, _devHandle.AIDBFBlockSize);
                        }
                        else
                        {
                            _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize);
                        }
                    }
                    else
                    {
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize);
                    }

                }
                else if (Trigger.Type != AITriggerType.Immediate)
                {

                    // With a finite retrigger count the record size is later multiplied so all
                    // records fit in one buffer.
                    _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)SamplesToAcquire, _devHandle.AIDBFBlockSize);
                
                    if(Trigger.ReTriggerCount == -1)
                    {
                        _confgiAI2Buffer = true;
                        // The block size is divided by its GCD with the channel count, so the
                        // per-channel length × channels stays a multiple of the block: a 512 block
                        // gives 256 with 2 channels and 512 with 3.
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)(SamplesToAcquire), _devHandle.AIDBFBlockSize / (uint)JYDriverUtility.GCD((int)_devHandle.AIDBFBlockSize, Channels.Count));
                        uint tempDBF=_AIDoubleBuffSize;
                        uint _dbfTimes=0;
                        // The buffer is then scaled to about 0.2 s. If one record lasts at least a
                        // trigger period, the factor is 0.2 s over the record time; otherwise it
                        // is 0.2 s over the period, so 100 Hz retriggers give 20.
                        if(Trigger.ReTriggerFrequency !=0)
                        {
                            if(tempDBF/this._adjustedSampleRate>=1.0/Trigger.ReTriggerFrequency)
                            {
                                _dbfTimes = (uint)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate));
                                if(_dbfTimes > 0)
                                {
                                    _AIDoubleBuffSize *= _dbfTimes;
                                }
                            }
                            else
                            {
                                _dbfTimes = (uint)(_doubleBufferLengthInSecond /(1.0/Trigger.ReTriggerFrequency));
                                if(_dbfTimes > 0)
                                {
                                    _AIDoubleBuffSize *=_dbfTimes;
                                }
                            }
                        }
                        else
                        {
                            // Without a frequency, records shorter than 10 ms are scaled to 0.2 s:
                            // 1000 samples at 1 MS/s last 1 ms, which gives a factor of 200.
                            if(tempDBF/this._adjustedSampleRate<0.01)
                            {                                
                                _dbfTimes = (uint)(_doubleBufferLengthInSecond / (SamplesToAcquire / _adjustedSampleRate));
                                _AIDoubleBuffSize *= _dbfTimes;
                            }
                        }
                    }
                    else
                    {
                        _confgiAI2Buffer = false;
                        // With a finite count, all records go into one buffer: per-record size ×
                        // ReTriggerCount.
                        _AIDoubleBuffSize *= (uint)Trigger.ReTriggerCount;
                    }
                }
                else
                {
                    JYLog.Print("Immediate模式设置了重触发次数...");
                }
            }
            else
            {
                // Each half holds about 0.2 s per channel, rounded up to AIDBFBlockSize, so 1 MS/s
                // gives 200,000; the value is kept at least 1.
                uint cacheSize = (uint)(this._adjustedSampleRate * this._doubleBufferLengthInSecond);
                cacheSize = cacheSize == 0 ? (uint)1 : cacheSize;
                _AIDoubleBuffSize = GetNearestOfMBlocksize(cacheSize, _devHandle.AIDBFBlockSize);                
                _enableAIDbfMode = true;
            }
            // Element count over all channels; the allocations below are in bytes, twice this
            // number.
            uint bufferSize = (uint)(_AIDoubleBuffSize * Channels.Count);
            if (_enableAIDbfMode || _confgiAI2Buffer)//启用双缓冲
            {
                _readbuffer0 = PXIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, (UInt32)(bufferSize * sizeof(UInt16)));
                _readbuffer1 = PXIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, (UInt32)(bufferSize * sizeof(UInt16)));
                              
                // The board's double-buffer mode is switched on only for streaming, while infinite
                // retriggering gets two buffers with that mode off.
                PXIE69852Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode);
                ret = PXIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, bufferSize, out _bufferId0);//nReadBufId0
                if (ret < 0)
                {
                    JYLog.Print("1:D2K_AI_ContBufferSetup Failed, error code{0}",ret);
                    return SolbeNorCode.BufferSetupFailed;
                }
                ret = PXIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer1, bufferSize, out _bufferId1);//nReadBufId1
                if (ret < 0)
                {
                    JYLog.Print("2:D2K_AI_ContBufferSetup Failed, error code{0}",ret);
                    return SolbeNorCode.BufferSetupFailed;
                }
            }
            else
            {
                PXIE69852Import.WD_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                _readbuffer0 = PXIE69852Import.WD_Buffer_Alloc(_devHandle.CardID, (UInt32)(bufferSize  * sizeof(UInt16)));
                // The single-buffer path checks the allocation and returns BufferOverflow when it
                // fails.
                if (_readbuffer0 == IntPtr.Zero)
                {
                    JYLog.Print("WD_Buffer_Alloc Failed!bufferSize = {0}", bufferSize);
                    return SolbeNorCode.BufferOverflow;
                }

                ret = PXIE69852Import.WD_AI_ContBufferSetup(_devHandle.CardID, _readbuffer0, bufferSize, out  _bufferId0);
                if (ret < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "D2K_AI_ContBufferSetup Failed, error code{0}",ret);
                    return ret;
                }
            }
            return 0;
        }
        /// <summary>
        /// Rounds the value up to a multiple of blockSize.
        /// Examples:
        ///     GetNearestOfMBlocksize(5, 2)  == 6
        ///     GetNearestOfMBlocksize(2, 2)  == 2
        ///     GetNearestOfMBlocksize(0, 2)  == 0
        ///     GetNearestOfMBlocksize(7, 0)  == 7
        /// </summary>
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize) 
        {
            if (blockSize <= 0)
            {
                return requestSize;
            }

            uint ret = requestSize;
            // Counts up by one until it reaches a multiple, so the loop runs fewer than blockSize
            // times.
            while (true)
            {
                if (ret % blockSize == 0)
                {
                    break;
                }
                ret++;
            }
            return ret;
        }
    }
}
