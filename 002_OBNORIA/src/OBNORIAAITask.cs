/*
 * Drives a board's analog input: channels and timing are set on the object, then Start turns them
 * into driver channel, trigger, clock and buffer settings and launches a background acquisition
 * thread. That thread polls the driver through FetchBuffer and copies each ready block into the
 * circular _localBuffer as channel-interleaved integers. It then wakes any reader whose queued
 * WaitEvent condition now holds. Readers serialize on _waitLock, wait until enough samples per
 * channel are buffered, dequeue them and, for the double reads, scale raw counts to volts through
 * the driver. Finite runs end by running Stop on another thread, kept in _pendingStop so the next
 * Start waits for it. With Mode set to Undefined, Start only reserves the input, which
 * ReadSinglePoint uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using JYInterop;
using VALDERIX;

namespace OBNORIA
{
    /// <summary>
    /// Each instance works one board. Instances on the same board contend through the device's
    /// AIReserved flag, which Start checks and sets and Stop clears. Configure channels and
    /// properties before Start, because Start copies them into driver settings and arrays sized by
    /// the channel count at that moment.
    /// </summary>
    public sealed class OBNORIAAITask
    {
        #region Variables
        /// <summary>
        /// Supplies the CardID passed to every driver call, the channel count and sample-rate
        /// limits used for validation, and the AIReserved and DIOLineReserved flags that Start,
        /// AIConfigTrigAndClock and Stop set and clear.
        /// </summary>
        private OBNORIADevice _devHandle;       //设备句柄
        /// <summary>
        /// Becomes true through the TaskDone setter when a buffered run starts, or directly in
        /// Start for Undefined mode, and false in Stop. FetchBuffer returns -1 while it is false.
        /// Stop returns at once while it is false, so a second Stop does nothing.
        /// </summary>
        private bool _aiStarted = false;           //AI是否已经启动

        /// <summary>
        /// Holds samples interleaved by channel (ch0, ch1, …, ch0, ch1, …) as raw integers. Start
        /// replaces it with a new buffer of _bufLenInSamples × channel count elements on every
        /// buffered run. The acquisition thread fills it, and ReadRawData drains it under
        /// _waitLock.
        /// </summary>
        private CircularBufferEx<int> _localBuffer;
        /// <summary>
        /// A new thread is created for each buffered Start. Stop joins it and aborts it if it has
        /// not exited within 200 ms.
        /// </summary>
        private Thread _thdAcquireData;             //数据读取线程
        /// <summary>
        /// The acquisition loop runs while this is false. Stop writes the field directly rather
        /// than through TaskDone, so Stop itself does not call _waitUntilDoneEvent.Set.
        /// </summary>
        private bool _taskDone = false;             //任务完成标志
        /// <summary>
        /// Channel, range and raw-value arrays are allocated in Start with the channel count of
        /// that moment. GetChannelArray and GetRangeArray refill them in place, so neither may run
        /// before Start.
        /// </summary>
        private ushort[] _channelsArray;            //通道数组
        private ushort[] _rangesArray;             //电压范围
        private uint[] _channelValuesArray;        //通道值
        /// <summary>
        /// Its condition reads _taskDone. The TaskDone setter calls Set when the task becomes done,
        /// which is what WaitUntilDone waits on.
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;
        // The Stop a run's own thread started when the run ended; the next Start waits for it.
        private IAsyncResult _pendingStop;

        /// <summary>
        /// Chosen by ConfigContAcq for each run. When true, the host buffer holds half of the
        /// driver buffer and FetchBuffer takes the half-ready path. When false, the whole buffer is
        /// read at once or in retrigger increments.
        /// </summary>
        private bool _enableAIDbfMode = false;      //启用双缓冲模式
        /// <summary>
        /// Samples per channel in the driver buffer. Multiply by the channel count to get the
        /// number of int elements in _AIReadbuffer.
        /// </summary>
        private uint _AIDoubleBuffSize;            //AI双缓冲尺寸
        /// <summary>
        /// A 16-byte-aligned pointer inside _AIReadbuffer. It is the address given to the driver
        /// for transfers and the source of every Marshal.Copy. It must never be freed, because only
        /// _AIReadbuffer came from AllocHGlobal.
        /// </summary>
        private IntPtr _AIReadbuffer_alignment;  //底层数据缓冲区
        /// <summary>
        /// The raw AllocHGlobal block, 16 bytes larger than needed so that an aligned start fits.
        /// Stop frees it after the acquisition thread has exited.
        /// </summary>
        private IntPtr _AIReadbuffer;            //底层数据缓冲区
        /// <summary>
        /// Counts whole transfers, not only the requested samples. A finite run therefore ends once
        /// this reaches SamplesToAcquire, even if the last block carried more.
        /// </summary>
        private int _samplesFetchedPerChannel = 0;  //每个通道已经采集的数据

        /// <summary>
        /// Pending reader waits. ReadRawData enqueues one WaitEvent per call, and
        /// ActivateWaitEvents sets each one whose condition holds, or all of them once the task is
        /// done.
        /// </summary>
        private Queue<WaitEvent> _eventQueue;
        #region AI Local Data Buffer
        /// <summary>
        /// Set by EnQueueElems when a block is dropped for lack of room. The next ReadRawData
        /// clears it and throws after copying its data.
        /// </summary>
        private bool _isOverflow = false;           //LocalBuffer Overflow Flag
        #endregion
        #region Retrigger Support

        /// <summary>
        /// Running element offset into the driver buffer for non-double-buffered retrigger runs. It
        /// is reset to 0 when the acquisition thread starts, and advanced to the driver's reported
        /// count after each transfer.
        /// </summary>
        private uint _readyCount = 0;                   //Valid after call UD_AI_AsyncReTrigNextReady
        /// <summary>
        /// Set only inside ConfigContAcq's retrigger branch and cleared at its top. It selects
        /// segment handling in ThdAcquireData and the retrigger paths in FetchBuffer.
        /// </summary>
        private bool _enableRetrigger = false;
        #endregion
        #region Thread Exception
        /// <summary>
        /// Collects exceptions raised on the acquisition and stop threads. The public calls pass
        /// them to ReportThreadExceptions on entry, and Start clears the entries left by an earlier
        /// run.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Validates the board, then sets defaults: 1000 S/s, 1000 samples per channel, finite
        /// mode, internal clock on the rising edge. The local buffer starts empty and is replaced
        /// at the first buffered Start.
        /// </summary>
        public OBNORIAAITask(int boardNum)
        {
            // boardNum is cast to ushort, so out-of-range values wrap before lookup. A null result
            // means no device for that number.
            _devHandle = OBNORIADevice.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }

            _channels = new List<AIChannel>();
            SampleRate = 1000;
            _samplesToAcquire = 1000;
            _acqMode = AIMode.Finite;
            _clkSrc = AIClockSource.Internal;
            _clkEdge = AIClockEdge.Rising;
            // With the default 1000 S/s this gives 20000 samples per channel, the same value the
            // SampleRate setter has just written.
            _bufLenInSamples = (int)(_adjustedSampleRate * 20);
            _localBuffer = new CircularBufferEx<int>();
            // The delegate reads _taskDone at evaluation time, so the event reflects the current
            // run and not the value at construction.
            _waitUntilDoneEvent = new WaitEvent(delegate() { return _taskDone; });
            _eventQueue = new Queue<WaitEvent>(8);

            _threadException = new JYDriverThreadExceptionManager();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 析构函数，释放资源
        /// </summary>
        ~OBNORIAAITask()
        {
            // If a run is still active when the object is collected, Stop clears the driver
            // acquisition and releases the AI reservation on the device.
            if (_aiStarted == true)
            {
                Stop();
            }
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Held for the whole wait-and-dequeue in ReadRawData. Concurrent readers therefore take
        /// turns, and each one receives a contiguous block of samples.
        /// </summary>
        private Object _waitLock = new Object();
        #region AI Task Properties
        /// <summary>
        /// Setting true signals _waitUntilDoneEvent. Setting false also marks the AI as started
        /// unless Mode is Undefined, which is how Start enables FetchBuffer before launching the
        /// thread.
        /// </summary>
        private bool TaskDone
        {
            get { return _taskDone; }
            set
            {
                _taskDone = value;
                if (_taskDone)
                {
                    _waitUntilDoneEvent.Set();
                }
                else
                {
                    if (this.Mode != AIMode.Undefined) 
                    {
                        _aiStarted = true;
                    }
                }
            }
        }
        /// <summary>
        /// ActivateWaitEvents locks this same queue object while scanning it.
        /// </summary>
        private Queue<WaitEvent> EventQueue
        {
            get { return _eventQueue; }
        }
        #endregion

        #region AI Config

        /// <summary>
        /// 获取要生成的AI通道列表
        /// </summary>
        public List<AIChannel> Channels
        { 
            // Returns the live list, so callers can edit it directly. Changes after Start are not
            // reflected in the driver arrays of the running acquisition, but they do change the
            // divisor in AvailableSamples.
            get
            {
                return _channels;
            } 
        }

        private readonly List<AIChannel> _channels;

        private AIMode _acqMode;
        
        /// <summary>
        /// Finite runs stop themselves once SamplesToAcquire is reached. Undefined makes Start only
        /// reserve the AI for ReadSinglePoint. Any other value takes the continuous branch of
        /// ConfigContAcq.
        /// </summary>
        public AIMode Mode 
        { 
            get
            {
                return _acqMode;
            }
            set
            {
                _acqMode = value;
            }
        }

        private double _adjustedSampleRate;
        
        /// <summary>
        /// 获取或设置单通道的采样率
        /// </summary>
        public double SampleRate
        {
            get 
            {
                return _adjustedSampleRate;
            }
            // Writing the rate also resets the buffer length to 20 seconds of samples. Start
            // overwrites it the same way in any case, so setting BufLenInSamples before the rate
            // gets lost.
            set
            {
                _adjustedSampleRate = value;
                _bufLenInSamples=(int)(_adjustedSampleRate * 20);
            }
        }

        private int _samplesToAcquire;
        
        /// <summary>
        /// 获取或设置有限采集时的每通道采样数目
        /// </summary>
        public int SamplesToAcquire
        {
            get
            {
                return _samplesToAcquire;
            }
            // For finite runs, ConfigContAcq rounds this up to the driver block size. In retrigger
            // runs, it is the number of samples per channel kept from each trigger segment.
            set
            {
                _samplesToAcquire= value;
            }
        }

        private int _bufLenInSamples;
        
        /// <summary>
        /// 获取或设置缓冲区每通道支持的采样数目
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                return _bufLenInSamples;
            }
            // Start checks this value only against half a second of samples, then replaces it with
            // SampleRate × 20. A custom size does not survive into the run.
            set
            {
                System.Threading.Interlocked.Exchange(ref _bufLenInSamples, value);
            }
        }

        /// <summary>
        /// 缓冲器中每一通道的样本可用数目
        /// </summary>
        public int AvailableSamples
        {
            // Whole samples per channel, using integer division. For example, 250 buffered
            // elements across 3 channels give 83. With no channels, the division throws
            // DivideByZeroException.
            get
            {
                return _localBuffer.NumOfElement/_channels.Count;
            }
        }

        private AIClockSource _clkSrc;
        /// <summary>
        /// 获取或设置AI时钟源
        /// </summary>
        public AIClockSource ClkSource
        {
            get 
            {
                return _clkSrc;
            }
            // Internal maps to clock config 0 and External to 0x200 in AIConfigTrigAndClock. Any
            // other value falls back to 0.
            set
            {
                _clkSrc = value;
            }
        }

        private AIClockEdge _clkEdge;
        /// <summary>
        /// 获取或设置AI时钟源触发边沿
        /// </summary>
        public AIClockEdge ClockEdge
        {
            get 
            {
                return _clkEdge;
            }
            set
            {
                _clkEdge = value;
            }
        }

        AITrigger _triggerParam = new AITrigger();
        /// <summary>
        /// 模拟信号触发参数
        /// </summary>
        public AITrigger Trigger
        {
            get
            {
                return _triggerParam;
            }
            // The object can be changed during Start: AIConfigTrigAndClock raises an analog
            // trigger delay between 1 and 3 to 4 on the caller's own Trigger instance.
            set
            {
                _triggerParam = value;
            }
        }
        
        AIAdvanced _advanced = new AIAdvanced();

        /// <summary>
        /// 高级功能参数
        /// </summary>
        public AIAdvanced Advanced
        {
            // Only BufferLengthInSecond is read here, by ConfigContAcq, to size the driver buffer
            // for continuous and large finite runs.
            get
            {
                return _advanced;
            }
        }
        #endregion
        #endregion

        #region Public Methods
        /// <summary>
        /// AI通道设置
        /// </summary>
        /// <param name="channelID">要添加的通道，当值为-1时，使用所有的通道</param>
        /// <param name="rangeLow">电压范围下限,单位为伏，量程为-10~10 伏，不包括其他量程</param>
        /// <param name="rangeHigh">电压范围上限,单位为伏，量程为-10~10 伏，不包括其他量程</param>
        /// <param name="coupling">耦合方式，具体请参考枚举体 Coupling</param>
        /// <param name="terminal">通道连结方式，具体请参考枚举体 AITernminal</param>
        public void AddChannel(int channelID, double rangeLow = -10, double rangeHigh = 10, Coupling coupling = Coupling.DC, AITerminal terminal = AITerminal.Differential,bool enableIEPE=false)
        {
            // GetVendorRange accepts any range with -10 ≤ low < high ≤ 10. Anything else is
            // rejected before the channel list is touched.
            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print("Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }

            //当channelID为-1则添加本卡的所有通道
            if (channelID == -1)
            {
                // Clearing first makes -1 replace the whole list with channels 0 to
                // DiffChannelCount-1, instead of appending duplicates.
                _channels.Clear();
                int allchn=(int)_devHandle.DiffChannelCount;
                for (int i = 0; i < allchn; i++)
                {
                    AIChannel newAIChannel = new AIChannel(i, rangeLow, rangeHigh, coupling, terminal,enableIEPE);
                    _channels.Add(newAIChannel);
                }
            }
            else
            {
                // A single ID must lie in [0, DiffChannelCount). Duplicate IDs are not checked and
                // are appended again.
                if (channelID < 0 || channelID >= _devHandle.DiffChannelCount) throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
                else
                {
                    AIChannel newAIChannel = new AIChannel(channelID, rangeLow, rangeHigh, coupling, terminal,enableIEPE);
                    _channels.Add(newAIChannel);
                }
            }
        }

        /// <summary>
        /// AI通道设置
        /// </summary>
        /// <param name="channelsID">要添加的通道数组[0,63]</param>
        /// <param name="rangeLow">所有通道的电压范围下限,单位为伏，量程为-10~10 伏，不包括其他量程</param>
        /// <param name="rangeHigh">所有通道的电压范围上限,单位为伏，量程为-10~10 伏，不包括其他量程</param>
        /// <param name="coupling">耦合方式，具体请参考枚举体 Coupling</param>
        /// <param name="terminal">通道连结方式，具体请参考枚举体 AITernminal</param>
        public void AddChannel(int[] channelsID, double rangeLow = -10, double rangeHigh = 10, Coupling coupling = Coupling.DC, AITerminal terminal = AITerminal.Differential, bool enableIEPE = false)
        {

            if (GetVendorRange(rangeLow, rangeHigh) < 0)
            {
                JYLog.Print("Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }

            // Checking only the extremes covers every element. An empty array makes Max throw
            // InvalidOperationException before anything is added.
            if (channelsID.Max() >= _devHandle.DiffChannelCount || channelsID.Min() < 0)
            {
                JYLog.Print("Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            foreach (var t in channelsID)
            {
                AIChannel newAIChannel = new AIChannel(t, rangeLow, rangeHigh, coupling, terminal,enableIEPE);
                _channels.Add(newAIChannel);
            }
        }

        /// <summary>
        /// AI通道设置
        /// </summary>
        /// <param name="channelsID">要添加的通道数组[0,63]</param>
        /// <param name="rangeLow">通道范围下限数组,单位为伏，量程为-10~10 伏，不包括其他量程,量程为-10~10 伏，不包括其他量程</param>
        /// <param name="rangeHigh">通道范围上限数组,单位为伏，量程为-10~10 伏，不包括其他量程</param>
        /// <param name="coupling">耦合方式，具体请参考枚举体 Coupling</param>
        /// <param name="terminal">通道连结方式，具体请参考枚举体 AITernminal</param>
        public void AddChannel(int[] channelsID, double[] rangeLow, double[] rangeHigh, Coupling coupling = Coupling.DC, AITerminal terminal = AITerminal.Differential, bool enableIEPE = false)
        {
            // Unlike the other overloads, this one does not pass the ranges through
            // GetVendorRange. rangeLow and rangeHigh are indexed in step with channelsID, so they
            // must be at least as long.
            if (channelsID.Max() >= _devHandle.DiffChannelCount || channelsID.Min() < 0)
            {
                JYLog.Print("Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            for (int i = 0; i < channelsID.Length; i++)
            {
                AIChannel newAIChannel = new AIChannel(channelsID[i], rangeLow[i], rangeHigh[i],coupling, terminal, enableIEPE);
                _channels.Add(newAIChannel);
            }
        }


        /// <summary>
        /// 删除AI通道
        /// </summary>
        /// <param name="channelID">要删除的通道ID，当值为-1时，删除所有通道</param>
        public void RemoveChannel(int channelID)
        {
            // -1 empties the list. Any other ID removes only the first matching entry, so a
            // channel added twice needs two calls.
            if (channelID == -1)//如果id==-1 则删除配置的所有通道
            {
                JYLog.Print("Clear All AI Channels!");
                _channels.Clear();
                return;
            }

            // The search is by ChannelID, not by position in the list.
            int index = _channels.FindIndex(delegate(AIChannel t)
            {
                return t.ChannelID == channelID;
            });

            if (index >= 0)
            {
                _channels.RemoveAt(index);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。浮点数据按照通道为单位分组,即数组的前n个数据构成第一个通道中的采样,其中n为“BufferLengthInSecond”参数的值,下一个n个数据构成第二个通道中的采样，依次类推,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目</param>
        /// <param name="timeout">单位为毫秒，函数等待可用数据的最长时间。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadData(ref double[,] buf, int timeout)
        {
            // Rows are samples and columns are channels: buf[s, c] receives sample s of channel c.
            // The number of rows sets how many samples per channel are read.
            _threadException.ReportThreadExceptions();

            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            if (buf.GetLength(1) < _channels.Count || buf.GetLength(0) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            // Every row is filled. For example, a [500, 4] buffer with 4 channels asks for 500
            // samples per channel.
            int samplesPerChn = buf.GetLength(0);
            ReadData(ref buf, samplesPerChn, timeout);
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。浮点数据按照通道为单位分组,即数组的前n个数据构成第一个通道中的采样,其中n为 samples_per_chan 的值,下一个n个数据构成第二个通道中的采样，依次类推
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="samplesPerChannel">每通道采样数</param>
        /// <param name="timeout">单位为毫秒，函数等待可用数据的最长时间。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
           
            // Only the total element count is checked, so a 2-D buffer of matching size but
            // different shape is accepted.
            if (buf.Length < samplesPerChannel * _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            // Raw counts are read into an int[samples, channels] array, so the row-major layout
            // matches buf's.
            int[,] tmpBuffer = new int[samplesPerChannel, _channels.Count];

            ReadRawData(ref tmpBuffer, samplesPerChannel, timeout);
            
            int[] tmpBufferInt = new int[samplesPerChannel * _channels.Count];

            // Flattening keeps the interleaved order. The byte count is elements × 4 for int.
            Buffer.BlockCopy(tmpBuffer, 0, tmpBufferInt, 0, tmpBufferInt.Length * 4);
            double[] tmpVoltages = new double[samplesPerChannel * _channels.Count];
            // The range code of the first channel scales every element. GetVendorRange returns 1
            // for every accepted range, so each channel gets the same code.
            if (USB62405Import.UD_AI_ContVScale32(_devHandle.CardID, (ushort)GetRangeArray()[0], 0, (uint[])(object)tmpBufferInt, tmpVoltages, tmpVoltages.Length) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }

            // Byte count is elements × 8 for double. The copy follows row-major order into buf, so
            // the layout is unchanged.
            Buffer.BlockCopy(tmpVoltages, 0, buf, 0, _channels.Count * samplesPerChannel * 8);
            System.GC.Collect();
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。浮点数据按照通道交错存放,缓冲区的数据将按照如下格式进行存储：ai0[0],ai1[0],...aiN[0],ai0[1], ai1[1], ... aiN[1], ..., ai0[sampsPerChan-1],ai1[sampsPerChan-1],...aiN[sampsPerChan-1],其中N=Channels.Count-1，ai0,ai1...aiN表示各个模拟通道
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="timeout">单位为毫秒，函数等待可用数据的最长时间。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadData(ref double[] buf, int timeout)
        {
            // An empty channel list is rejected here because the next line divides by the channel
            // count.
            _threadException.ReportThreadExceptions();

            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }

            // Leftover elements are not written. For example, a 1000-element buffer with 3
            // channels reads 333 samples per channel and leaves the last element untouched.
            int samplesPerChannel = buf.GetLength(0) / _channels.Count;
            ReadData(ref buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。浮点数据按照通道交错存放,缓冲区的数据将按照如下格式进行存储：ai0[0],ai1[0],...aiN[0],ai0[1], ai1[1], ... aiN[1], ..., ai0[SamplesPerChan-1],ai1[SamplesPerChan-1],...aiN[SamplesPerChan-1],其中N=Channels.Count-1，ai0,ai1...aiN表示各个模拟通道
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="samplesPerChannel">每通道采样数</param>
        /// <param name="timeout">单位为毫秒，函数等待可用数据的最长时间。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // buf may be longer than needed. Only the first samplesPerChannel × channel count
            // elements are written, in interleaved order.
            if (buf.Length < samplesPerChannel * _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            int[] intbuf = new int[samplesPerChannel * _channels.Count];
            ReadRawData(ref intbuf, samplesPerChannel, timeout);
            
            double[] tmpVoltages = new double[samplesPerChannel * _channels.Count];
            // Scaling goes through a separate array and is then block-copied, so buf is written
            // only after the driver call succeeds.
            if (USB62405Import.UD_AI_ContVScale32(_devHandle.CardID, (ushort)GetRangeArray()[0], 0, (uint[])(object)intbuf, tmpVoltages, tmpVoltages.Length) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }
            
            Buffer.BlockCopy(tmpVoltages, 0, buf, 0, _channels.Count * samplesPerChannel * 8);
            System.GC.Collect();
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="samplesPerChannel">每通道采样数</param>
        /// <param name="timeout">单位为毫秒，函数等待可用数据的最长时间。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // Unmanaged scratch space for the raw counts. It is released in the finally block
            // whether the read or the scaling throws.
            IntPtr intbuf = Marshal.AllocHGlobal(samplesPerChannel * Channels.Count * sizeof(int));
            try
            {
                ReadRawData(intbuf, samplesPerChannel, timeout);
                double[] tmpVoltages = new double[samplesPerChannel * _channels.Count];
                // The driver writes volts straight into the caller's pointer. That pointer must
                // hold samplesPerChannel × channel count doubles.
                if (USB62405Import.UD_AI_ContVScale32(_devHandle.CardID, (ushort)GetRangeArray()[0], 0, intbuf, buf, tmpVoltages.Length) < 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
                }              
            }
            finally
            {
                Marshal.FreeHGlobal(intbuf);
            }
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。此方法不依赖于单位标度—除非通道配置有线性缩放比例,否则返回的数值直接对应于A/D转换器返回的值
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,函数只使用可用通道数据填充缓冲区，比如多采了100个点，就只检查缓冲区内存是否还够存放200个通道的采样值，可用通道数据放满缓冲区后，不再填充缓冲区的后100个数组元素，如果 buff 空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="timeout">等待可用数据的最长时间，单位为毫秒。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            // The central wait-and-dequeue path. It checks state, queues a WaitEvent that the
            // acquisition thread will signal, takes exactly samplesPerChannel × channel count
            // elements once enough are buffered, and reports any overflow after delivering the
            // data.
            _threadException.ReportThreadExceptions();

            int ret = SolbeNorCode.NoError;

            if (this._acqMode == AIMode.Undefined)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, @"CannotCall");
            }

            // Once a run is done nothing more will arrive. Asking for more than what is left would
            // wait for nothing, so it is refused as a call-order error.
            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, @"IncorrectCallOrder");
            }

            // Zero or negative requests are refused here, after the done check.
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, @"ErrorParam");
            }

            bool userBreak = false;
            int copiedElements = 0;

            // The lock spans both the wait and the dequeue. A second reader cannot take the
            // samples that woke the first one.
            lock (_waitLock)
            {
                //自己创建事件并进入队列
                WaitEvent waitEvent = new WaitEvent(delegate()
                {
                    // Also true when the task ends. A finite run that stops short then wakes the
                    // reader instead of leaving it to the timeout.
                    return TaskDone || (AvailableSamples >= samplesPerChannel);
                });

                // EnqueueWait returns false when the timeout elapses before ActivateWaitEvents
                // sets the event.
                if (!waitEvent.EnqueueWait(EventQueue, timeout))
                {
                    userBreak = true;
                }

                // Re-read after waking. A wake caused by the task ending can still leave too few
                // samples, and that case is reported as TimeOut below.
                int availableSamples = AvailableSamples;

                //事件被激活，数据条件已经满足，或者统治结束，则用户中断设置为false
                if (userBreak == false && availableSamples >= samplesPerChannel)
                {
                    copiedElements = samplesPerChannel;
                }
                else
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, @"TimeOut");
                }

                // Removes the elements from the circular buffer in the same interleaved order the
                // acquisition thread added them.
                _localBuffer.Dequeue(buf, 0, copiedElements * _channels.Count);
            }

            // The overflow check comes after the dequeue. The caller still gets valid data in buf,
            // but the call then throws, and the flag is cleared so that one overflow is reported
            // once.
            if (_isOverflow == true)
            {
                _isOverflow = false;   //Clear Flag
                throw new Exception(@"缓冲区溢出，请提高读取速度");
            }
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。此方法不依赖于单位标度—除非通道配置有线性缩放比例,否则返回的数值直接对应于A/D转换器返回的值
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,函数只使用可用通道数据填充缓冲区，比如多采了100个点，就只检查缓冲区内存是否还够存放200个通道的采样值，可用通道数据放满缓冲区后，不再填充缓冲区的后100个数组元素，如果 buff 空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="timeout">等待可用数据的最长时间，单位为毫秒。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param> 
        public void ReadRawData(ref int[,] buf, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // Rows give samples per channel. Extra columns beyond the channel count are allowed,
            // but the full-size overload checks the rows too.
            int samplesPerChannel = buf.GetLength(0); 
            if (buf.GetLength(1) < _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            ReadRawData(ref buf, samplesPerChannel, timeout);
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。此方法不依赖于单位标度—除非通道配置有线性缩放比例,否则返回的数值直接对应于A/D转换器返回的值
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="samplesPerChannel">每通道采样数</param>
        /// <param name="timeout">等待可用数据的最长时间，单位为毫秒。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadRawData(ref int[,] buf, int samplesPerChannel, int timeout)
        {
            // Same flow as the pointer overload, but it also checks that buf has at least
            // samplesPerChannel rows and channel-count columns before waiting.
            _threadException.ReportThreadExceptions();

            int ret = SolbeNorCode.NoError;

            if (this._acqMode == AIMode.Undefined)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, @"CannotCall");
            }

            if (_taskDone && samplesPerChannel > AvailableSamples)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, @"IncorrectCallOrder");
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, @"ErrorParam");
            }

            // For example, with 2 channels and 100 samples requested, buf needs at least 100 rows
            // and 2 columns.
            if (buf.GetLength(1) < _channels.Count || buf.GetLength(0) < samplesPerChannel)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, @"UserBufferError");
            }

            bool userBreak = false;
            int copiedElements = 0;

            lock (_waitLock)
            {
                //自己创建事件并进入队列
                WaitEvent waitEvent = new WaitEvent(delegate()
                {
                    return TaskDone || (AvailableSamples >= samplesPerChannel);
                });

                if (!waitEvent.EnqueueWait(EventQueue, timeout))
                {
                    userBreak = true;
                }

                int availableSamples = AvailableSamples;

                //事件被激活，数据条件已经满足，或者统治结束，则用户中断设置为false
                if (userBreak == false && availableSamples >= samplesPerChannel)
                {
                    copiedElements = samplesPerChannel;
                }
                else
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, @"TimeOut");
                }
                // The dequeue fills the first copiedElements × channel count elements of buf in
                // row-major order. With more columns than channels, rows no longer line up with
                // samples.
                _localBuffer.Dequeue(ref buf, copiedElements * _channels.Count);
            }

            if (_isOverflow == true)
            {
                _isOverflow = false;   //Clear Flag
                throw new Exception(@"缓冲区溢出，请提高读取速度");
            }
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。此方法不依赖于单位标度—除非通道配置有线性缩放比例,否则返回的数值直接对应于A/D转换器返回的值
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="timeout">等待可用数据的最长时间，单位为毫秒。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadRawData(ref int[] buf, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // Integer division: trailing elements that do not make a full sample set are left
            // untouched. With no channels it throws DivideByZeroException.
            int samplesPerChannel = buf.Length / _channels.Count;

            int[,] intbuf = new int[samplesPerChannel, _channels.Count];
            ReadRawData(ref intbuf, samplesPerChannel, timeout);

            // Flattening the 2-D scratch array keeps the interleaved layout. Byte count is
            // elements × 4.
            Buffer.BlockCopy(intbuf, 0, buf, 0, samplesPerChannel * _channels.Count * 4);
        }

        /// <summary>
        /// 此方法读取与任务关联的所有模拟输入通道中的采样。此方法不依赖于单位标度—除非通道配置有线性缩放比例,否则返回的数值直接对应于A/D转换器返回的值
        /// </summary>
        /// <param name="buf">用于存储采样的缓冲区,缓冲区的尺寸至少为 BufferLengthInSecond*任务中的通道数目,如果 buff 中的空间不足，函数返回-1，错误码为：SolbeNorCode.ErrorParam(-10002)；</param>
        /// <param name="samplesPerChannel">每通道采样数</param>
        /// <param name="timeout">等待可用数据的最长时间，单位为毫秒。如果缓冲区中没有请求数目的采样可用，则函数将等待直到该超时后返回。可能的值：10.0-10.0, 0（不等待）, -1（永远等待）。如果提供的超时值没有包含在上述之一内，则四舍五入处理到上述值中的最邻近者</param>
        public void ReadRawData(ref int[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();

            // buf's size is not checked before the read. Buffer.BlockCopy below throws if it is
            // shorter than samplesPerChannel × channel count.
            int[,] intbuf = new int[samplesPerChannel, _channels.Count];
            ReadRawData(ref intbuf, samplesPerChannel, timeout);
             Buffer.BlockCopy(intbuf, 0, buf, 0, samplesPerChannel * _channels.Count * 4);
        }


        /// <summary>
        /// 从 AI 缓冲区中读取单点,启动相应的单点 AI，并等待单点转换完成，获取转换值，停止 AI (此函数与开始后直接调用 ReadData() 并读取指定单次采样的区别在于该函数不经过缓冲区存储，试验表明其转换时间并无差别，但其他任务需要使用该 AI 时可以直接读取而不需要 Stop)，同样需要先通过调用 AddChannel 增加通道
        /// </summary>
        /// <param name="buffer">用于存储采样的缓冲区,缓冲区的尺寸至少为 任务中的通道数目</param> 
        public void ReadSinglePoint(ref double[] buffer)
        {
            // Works only in Undefined mode. It reserves the AI through Start, reads one raw value
            // per channel, converts each to volts into buffer[i], and stops again on both success
            // and failure. buffer needs at least one element per channel.
            _threadException.ReportThreadExceptions();

            // Locks on the instance, so the single-point overloads cannot interleave on the same
            // task. The one-value overload takes this lock again on the same thread, which Monitor
            // allows.
            lock (this)
            {
                int ret = SolbeNorCode.NoError;

                if (this._acqMode == AIMode.Undefined)
                {
                    // In Undefined mode Start validates parameters and channel settings, allocates
                    // the per-channel arrays that the next call needs, and sets AIReserved. It
                    // throws if another task holds the AI.
                    Start();  //连续读取多个通道数据，需要单条指令启动 AI
                    short err = 0;
                    // Reads all configured channels once into _channelValuesArray, using the
                    // channel and range arrays just refilled.
                    if ((err = USB62405Import.UD_AI_ReadMultiChannels(_devHandle.CardID, (ushort)_channels.Count, GetChannelArray(), GetRangeArray(), _channelValuesArray)) < 0)
                    {
                        JYLog.Print("UD_AI_ReadMultiChannels Error:{0}", err);
                        ret = err;
                    }
                    else
                    {
                        for (int i = 0; i < _channels.Count; i++)
                        {
                            // Each raw value is scaled with its own channel's range code. The
                            // first failure stops the loop, and its code is thrown after Stop.
                            if ((err = USB62405Import.UD_AI_VoltScale32(_devHandle.CardID, GetRangeArray()[i], 0, _channelValuesArray[i], out buffer[i])) < 0)
                            {
                                ret = err;
                                JYLog.Print("Voltage Scale Error: {0}", err);
                                break;
                            }
                            
                        }
                        // Only a clean read returns here. Every error path falls through to the
                        // Stop and throw below, so the reservation is always released before the
                        // exception leaves.
                        if (ret == SolbeNorCode.NoError)
                        {
                            Stop();   //单次采样完成后及时停止设备，释放资源
                            return;
                        }
                    }
                    
                }
                else
                {
                    // A buffered mode is set, so a single-point read is refused. Stop still runs
                    // below, and it ends a buffered run that is active.
                    ret = SolbeNorCode.CannotCall;
                }

                //如果运行到此，则说明发生了错误，抛出异常
                Stop();
                // ThrowException maps the driver or internal code to a JYDriverException. Unknown
                // driver codes become ErrorParam.
                ThrowException(ret);
            }
        }

        /// <summary>
        /// 从 AI 缓冲区中读取单点,启动相应的单点 AI，并等待单点转换完成，获取转换值，停止 AI (此函数与开始后直接调用 ReadData() 并读取指定单次采样的区别在于该函数不经过缓冲区存储，试验表明其转换时间并无差别，但其他任务需要使用该 AI 时可以直接读取而不需要 Stop)，当只需要读取单通道AI的单个点的时候，可以使用这个函数
        /// </summary>
        /// <param name="readValue">用于存储采样的电压值</param> 
        /// <remarks>提示：Channels.Count 在调用该方法前必须等于1，即AddChannel 必须在调用 ReadSinglePoint() 之前，并且保证在此之前不可以在配置 AddChannel 增加新通道</remarks>
        public void ReadSinglePoint(ref double readValue)
        {
            _threadException.ReportThreadExceptions();

            lock (this)
            {
                // Requires Undefined mode and exactly one channel, because the value comes from
                // element 0 of the array overload.
                if (this._acqMode == AIMode.Undefined && this._channels.Count == 1)
                {
                    double[] tmpInfo = new double[1];
                    ReadSinglePoint(ref tmpInfo);
                    readValue = tmpInfo[0];
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, @"CannotCall");
                }
            }
        }

        /// <summary>
        /// 此方法等待采集任务完成(即数据读取完毕，loop 模式一致为假),并在超时前返回 true；否则超时后返回 false,否则在超时前返回
        /// </summary>
        /// <param name="timeout">等待方法完成的时间,单位为毫秒,必须大于等于0</param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout)
        {
            _threadException.ReportThreadExceptions();

            // A run that is already done, or has never started, returns true without waiting.
            if (_taskDone == false)
            {
                // Returns true when the event was set before the timeout and false otherwise.
                bool userBreak = _waitUntilDoneEvent.Wait(timeout);   //等待观察变量
                // Checked again after waking, so a failure recorded on the acquisition thread
                // while the caller waited is reported from this call.
                _threadException.ReportThreadExceptions();

                return userBreak;
            }
            return true;
        }
    
        /// <summary>
        /// 开始采集
        /// </summary>
        public void Start()
        {
            int ret = SolbeNorCode.NoError;
            // A run that ended on its own is stopped on another thread. A Start before that Stop is
            // done would have the new run marked done and its buffer freed under it.
            if (_pendingStop != null)
                _pendingStop.AsyncWaitHandle.WaitOne();

            if (this._devHandle.AIReserved == true)
            {
                JYLog.Print("AI已被占用！");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, @"CannotCall");
            }

            // Clears any overflow left over from the previous run before the new one begins.
            _isOverflow = false;
            //检查缓冲区
            if (_bufLenInSamples > 0 && _bufLenInSamples < (int)(this.SampleRate * 0.5))
            {
                // Reached when a custom buffer length is below half a second of samples. For
                // example, SampleRate 1000 with BufLenInSamples 400 fails, since 400 < 500.
                JYLog.Print("缓冲区设置太小！");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, @"ErrorParam");
            }

            // The length is then reset to 20 seconds of samples. At 1000 S/s and 2 channels the
            // local buffer holds 20000 × 2 = 40000 elements.
            _bufLenInSamples=(int)(this.SampleRate * 20);

            _samplesFetchedPerChannel = 0;

            // Sized to the channel count now, so GetChannelArray and GetRangeArray can fill them
            // for this run.
            _channelsArray = new ushort[_channels.Count];
            _rangesArray = new ushort[_channels.Count];
            _channelValuesArray = new uint[_channels.Count];

            //Clear thread exceptions before aitask started
            _threadException.ClearThreadExceptions();
            #region AITask_Init
            //AI参数检查
            if ((ret = AIParamCheck()) < 0)
            {
                // AIParamCheck covers the sample-rate limits and the mode and trigger
                // combinations. AIChannelConfig below writes coupling, terminal and IEPE bits to
                // the driver.
                ThrowException(ret);
            }

            //配置的通道范围检查
            if ((ret = AIChannelConfig()) < 0)
            {
                ThrowException(ret);
            }

            // Undefined mode stops after channel configuration. No trigger, buffer or thread is
            // set up, and only the reservation is taken for ReadSinglePoint.
            if (_acqMode == AIMode.Undefined)
            {
                _aiStarted = true;
                _devHandle.AIReserved = true; //保留AI
                return;
            }

            // Any nonzero result is thrown, including a negative code returned by the driver's
            // trigger configuration.
            if ((ret = AIConfigTrigAndClock()) != SolbeNorCode.NoError)
            {
                ThrowException(ret);
            }

            // ConfigContAcq picks the double-buffer mode and _AIDoubleBuffSize, then allocates the
            // unmanaged transfer buffer that the start call below needs.
            if ((ret = ConfigContAcq()) == SolbeNorCode.NoError)
            {
                // Capacity in elements is samples per channel × channel count, matching the limit
                // EnQueueElems checks.
                _localBuffer = new CircularBufferEx<int>(_bufLenInSamples * Channels.Count);
                _thdAcquireData = new Thread(ThdAcquireData);
                // Reserved before the driver start call, so a concurrent Start on another task for
                // the same device is refused.
                _devHandle.AIReserved = true;
                /***启动AI连续采样*/
  
                uint sample2Fetch = (uint)((long)_AIDoubleBuffSize * _channels.Count);

                // With a fixed retrigger count the request covers one trigger segment. For
                // example, a 4096-sample buffer with 4 retriggers and 2 channels asks for 4096 × 2
                // / 4 = 2048 elements per trigger. A count of -1 keeps the full size.
                if (_enableRetrigger == true && _triggerParam.ReTriggerCount > 0)
                {
                    sample2Fetch = (uint)(sample2Fetch / (uint)_triggerParam.ReTriggerCount);  
                }

                // The driver writes into the aligned pointer at _adjustedSampleRate, using the
                // channel and range arrays refilled here.
                ret = USB62405Import.UD_AI_ContReadMultiChannels(_devHandle.CardID, (ushort)_channels.Count, GetChannelArray(), GetRangeArray(),
                                                    _AIReadbuffer_alignment,
                                                    sample2Fetch,
                                                    _adjustedSampleRate, 2);  //ensure AD convert is simultaneous sampled for each channel

                if (ret == 0)
                {
                    JYLog.Print("AI Started OK!");
                    // Must come before the thread starts. Setting TaskDone to false marks
                    // _aiStarted, without which FetchBuffer returns -1, and it lets the loop
                    // condition run.
                    TaskDone = false;
                    _thdAcquireData.Start();
                }
                else
                {
                    // If the start call fails, the reservation is released and the driver error
                    // is raised to the caller.
                    _devHandle.AIReserved = false;
                    ThrowException(ret);
                }
                #endregion

            }
            else
            {
                ThrowException(ret);
            }
        }

        /// <summary>
        /// 终止采集，释放相关资源，停止线程等待
        /// </summary>
        public void Stop()
        {
            // Releases the reservations, clears the driver acquisition, waits for or aborts the
            // acquisition thread, and frees the transfer buffer. The finite-run path calls it from
            // another thread through _pendingStop.
            int ret = SolbeNorCode.NoError;

            // Stop works only once per run: a repeat call, or one from the delayed stop after a
            // manual Stop, returns here.
            if (_aiStarted == false)
            {
                return;
            }

            // Setting _taskDone before joining lets the acquisition loop see the end and exit
            // within the 200 ms join.
            _taskDone = true;
            _aiStarted = false;
            _devHandle.AIReserved = false;
            // Releases the digital line that AIConfigTrigAndClock reserves for a DI0 trigger. It
            // is released even when no digital trigger was used.
            _devHandle.DIOLineReserved[0] = false;
            #region 终止AI
            // Undefined mode has no driver acquisition, thread or transfer buffer, so releasing
            // the reservations is all that is needed.
            if (this._acqMode == AIMode.Undefined)
            {
                return;
            }

            try
            {
                if (_devHandle != null)
                {
                    uint dwTransferCount;
                    // Clears the asynchronous acquisition before the thread is joined. A failure
                    // is only logged, and the rest of Stop proceeds.
                    ret = USB62405Import.UD_AI_AsyncClear(_devHandle.CardID, out dwTransferCount);
                    if (ret < 0)
                    {
                        JYLog.Print("UD_AI_AsyncClear Failed! Error Code:{0}", ret);
                    }
                    JYLog.Print("UD_AI_AsyncClear OK...");
                }

                // The thread gets 200 ms to leave its loop and is aborted otherwise.
                if (_thdAcquireData.IsAlive)
                {
                    if (_thdAcquireData.Join(200) == false)
                    {
                        _thdAcquireData.Abort();
                        JYLog.Print("Acquire Thread Exit Abnormally...");
                    }
                }
                JYLog.Print("Acquire Thread Exit OK...");
                // Freed only after the thread has exited or been aborted, because FetchBuffer
                // copies out of the aligned pointer inside this block.
                Marshal.FreeHGlobal(_AIReadbuffer);
                _AIReadbuffer = System.IntPtr.Zero;
            }
            catch (Exception ex)
            {
                JYLog.Print("Stop Exception, Msg={0}", ex.Message);
            }

            #endregion
            // Errors from the driver clear are logged and swallowed above. Only exceptions
            // collected from the acquisition thread can leave Stop here.
            _threadException.ReportThreadExceptions();
        }
        #endregion

        #region Helper
        /// <summary>
        /// AI Parameter verification before aitask start.
        /// </summary>
        /// <returns>ErrorParam</returns>
        /// <returns>NonImplemented</returns>
        private int AIParamCheck()
        {
            //SampleRate Check
            if (_adjustedSampleRate > _devHandle.MaxSampleRateSingleChannel || _adjustedSampleRate < _devHandle.MinSampleRateSingleChannel)
            {
                // The per-channel rate must lie within the device's single-channel minimum and
                // maximum, inclusive.
                return SolbeNorCode.ErrorParam;
            }

            //Retrigger Check
            if (_triggerParam.ReTriggerCount != 0 || _triggerParam.Mode == AITriggerMode.Reference)
            {
                // Retriggering and reference triggering are only accepted for finite acquisitions.
                if (_acqMode != AIMode.Finite) return SolbeNorCode.ErrorParam;
            }

            // A pause trigger must be digital and level-sensitive: only the Low and High edge
            // settings are accepted.
            if (_triggerParam.Mode == AITriggerMode.Pause)
            {
                if (_triggerParam.Type != AITriggerType.Digital) return SolbeNorCode.ErrorParam;
                if (_triggerParam.Digital.Edge != AIDigitalTriggerEdge.Low && _triggerParam.Digital.Edge != AIDigitalTriggerEdge.High)
                    return SolbeNorCode.ErrorParam;
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// AI Data Fetch Thread
        /// </summary>
        private void ThdAcquireData()
        {
            // Runs for one buffered acquisition. It polls FetchBuffer about every millisecond and
            // enqueues each block it returns, splitting retrigger data into segments. It decides
            // when a finite run is complete, wakes waiting readers, and exits once TaskDone is
            // true.
            JYLog.Print("AI Task Started...");
            int[] AIBuffer = null;

            // Used on the error path. It runs Stop on another thread and records Stop's own
            // exceptions instead of losing them.
            Action stopLater = delegate()
            {
                try
                {
                    Stop();
                }
                catch (Exception ex)
                {
                    _threadException.AppendThreadException(new JYDriverException("Inner Exception", ex));
                }
            };

            // In double-buffer mode each transfer delivers half the driver buffer, so the host
            // array needs only _AIDoubleBuffSize × channels / 2 elements.
            if (_enableAIDbfMode)
            {
                AIBuffer = new int[_AIDoubleBuffSize * _channels.Count / 2];		/*Memory Allocation for Host Read Buffer*/
            }
            else
            {
                AIBuffer = new int[_AIDoubleBuffSize * _channels.Count];
            }

            int IntTemp = 0;
            bool stopped = false;

            // Starts the retrigger element offset from the beginning of the driver buffer for this
            // run.
            _readyCount = 0;

            System.Diagnostics.Stopwatch watch = new Stopwatch();
            watch.Start();
            double totalElapsed = 0;
            while (!TaskDone)
            {
                totalElapsed = watch.ElapsedMilliseconds > totalElapsed ? watch.ElapsedMilliseconds : totalElapsed;
                watch.Reset();
                watch.Restart();
                // Only positive returns carry data. Zero means nothing ready, and negative driver
                // codes are skipped, so polling continues until TaskDone.
                if ((IntTemp = FetchBuffer(ref AIBuffer, ref stopped)) > 0)
                {
                    try
                    {
                        if (_enableRetrigger == true)
                        {
                            int numOfSegments = 1;
                            // Without a fixed retrigger count, the whole block is one segment
                            // taken from offset 0.
                            int samplesPerSegment = (int)_AIDoubleBuffSize;
                            if (this.Trigger.ReTriggerCount > 0)
                            {
                                // For example, _AIDoubleBuffSize 4096 with 4 retriggers gives 1024
                                // samples per channel per segment.
                                samplesPerSegment = (int)(_AIDoubleBuffSize / Trigger.ReTriggerCount);
                                // Each segment is channels × samplesPerSegment elements. For
                                // example, 4096 elements with 2 channels and 1024 samples per
                                // segment give 2 segments.
                                numOfSegments = IntTemp / Channels.Count / samplesPerSegment;
                            }
                           
                            for (int i = 0; i < numOfSegments; i++)
                            {
                                _samplesFetchedPerChannel += SamplesToAcquire;
                                // Keeps only SamplesToAcquire samples per channel from the start
                                // of each segment and drops the padding added by block rounding.
                                // For example, 1000 of each 1024-sample segment.
                                EnQueueElems(AIBuffer.Skip(i * samplesPerSegment * Channels.Count).Take(SamplesToAcquire * Channels.Count).ToArray());
                                JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", SamplesToAcquire, _samplesFetchedPerChannel);
                            }
                        }
                        else
                        {
                            // Counts the transfer as IntTemp / channels samples per channel, while
                            // the whole host array goes to EnQueueElems.
                            _samplesFetchedPerChannel += IntTemp / Channels.Count;
                            EnQueueElems(AIBuffer);
                            JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", IntTemp / Channels.Count, _samplesFetchedPerChannel);
                            totalElapsed = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ThdAcquireData 发生未知错误");
                        _threadException.AppendThreadException(new JYDriverException("Inner Exception", ex));
                        // The failed run is ended without calling Stop on this thread, because
                        // Stop joins this thread. _pendingStop lets the next Start wait until it
                        // finishes.
                        _pendingStop = stopLater.BeginInvoke(null, null);
                        TaskDone = true;
                    }

                    // Continuous runs never end here and continue until Stop is called.
                    if (this._acqMode == AIMode.Finite)
                    {
                        //The task may be stop when waitting AvailableSamples raising the Event 
                        //it doesn't matter because the data in bufferpool is still valid
                        if (_enableRetrigger == true)
                        {
                            // A retrigger run is complete when the driver reports its stop flag,
                            // not when a sample count is reached.
                            if (stopped == true)
                            {
                                JYLog.Print(@"Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableRetrigger, stopped);
                                Action delayedStop = delegate()
                                {
                                    Stop();
                                };
                                // Stop joins this thread, so it runs on another one. Setting
                                // TaskDone right after makes the loop exit, which lets that join
                                // succeed.
                                _pendingStop = delayedStop.BeginInvoke(null, null);
                                TaskDone = true;
                            }
                        }
                        else if (_samplesFetchedPerChannel >= _samplesToAcquire)
                        {
                            // Reached once whole transfers cover SamplesToAcquire. The local
                            // buffer may then hold more samples per channel than were requested.
                            JYLog.Print(@"Finite Task Done!");
                            Action delayedStop = delegate()
                            {
                                Stop();
                            };
                            _pendingStop = delayedStop.BeginInvoke(null, null);
                            TaskDone = true;
                        }
                    }
               
                    // Runs after TaskDone may have become true, so readers waiting on an ended run
                    // are released in the same pass.
                    ActivateWaitEvents();
                }
                DateTime s_time = DateTime.Now;
                // Sleeping 1 ms between polls yields the CPU. Any sleep longer than 100 ms is
                // logged.
                Thread.Sleep(1);
                TimeSpan span = DateTime.Now - s_time;
                if (span.TotalMilliseconds > 100)
                {
                    JYLog.Print(@"Sleep time={0}", span.TotalMilliseconds);
                }
            }
            // A final pass after the loop releases every reader still queued. An external Stop
            // ends the loop without calling this anywhere else.
            ActivateWaitEvents();
            JYLog.Print(@"Fetch data Thread Exit!");
        }

        /// <summary>
        /// Appends one block to the local buffer, or drops it whole if it does not fit. Older data
        /// is never discarded.
        /// </summary>
        private void EnQueueElems(int[] buffer)
        {
            // The limit is _bufLenInSamples × channels elements. For example, with 40000 capacity,
            // 39000 held and a 2000-element block, the block is dropped and _isOverflow is set.
            if (_localBuffer.NumOfElement + buffer.Length > _bufLenInSamples * _channels.Count)
            {
                _isOverflow = true;  //如果缓冲区溢出的话，只提示，但此时不会截取队列最头部数据，也不会清空缓冲，清空缓冲会立刻析构！！！！
                return;
            }
                        
            //Now execute enqueue method
            _localBuffer.Enqueue(buffer);
        }

        /// <summary>
        /// Wakes queued readers. Each enabled event is set if the task is done or its condition
        /// holds, otherwise put back. Disabled events are dropped.
        /// </summary>
        private void ActivateWaitEvents()
        {
            lock (EventQueue)
            {
                // n is taken before the loop, so events put back during this pass are not visited
                // again in it.
                for (int i = 0, n = EventQueue.Count; i < n; i++)
                {
                    WaitEvent tmpEvent = EventQueue.Dequeue();
                    if (tmpEvent.IsEnabled) //如果事件被取消，则将对象从队列移除
                    {
                        if (TaskDone || tmpEvent.ConditionHandler())    //不管数据是否可读，只要任务结束，就要打开所有的事件，防止因为没有足够数据而死锁!!!
                        {
                            tmpEvent.Set();
                        }
                        else
                        {
                            // Re-queued at the back, so waiting readers keep their relative order.
                            EventQueue.Enqueue(tmpEvent);
                        }
                    }
                }
            }
        }
        #region helper
        /// <summary>
        /// 检验电压范围并获取设备固定值 -1= 函数失败
        /// </summary>
        /// <param name="rangeLow">真实电压</param>
        /// <param name="rangeHigh">真实电压</param>
        /// <returns>设备固定值，-1 函数失败</returns>
        private int GetVendorRange(double rangeLow, double rangeHigh)
        {
            // Valid ranges are -10 ≤ low < high ≤ 10 and map to code 1. So every accepted channel
            // gets range code 1, and invalid ones get ErrorParam.
            if (rangeLow >= rangeHigh || rangeLow < -10 || rangeHigh > 10)
            {
                return SolbeNorCode.ErrorParam;
            }
            else
            {
                return 1;
            }
        }

        private double FullRange(int AD_Range)
        {
            double _fullRange;
            switch (AD_Range)
            {
                case 25:
                    _fullRange = 0.4;
                    break;
                case 10:
                    _fullRange = 2;
                    break;
                case 23:
                    _fullRange = 4;
                    break;
                case 1:
                    _fullRange = 20;
                    break;
                default:
                    _fullRange = 20;
                    break;
            }

            return _fullRange;
        }

        /// <summary>
        /// Builds the clock, trigger and chip words plus the counters and analog threshold from
        /// ClkSource and Trigger, then passes them to the driver in one call. It returns the
        /// driver's status, or ErrorParam for an unsupported setting.
        /// </summary>
        private int AIConfigTrigAndClock()
        {
            ushort clkConfig = 0;
            ushort trigConfig = 0;
            uint tmpAnalogThresholdComp = 0;
            uint tmpDivisor = 0;
            ushort chipConfig = 0;
            uint lsCount = 0;
            uint hsCount = 0;
            uint preTrigCount = 0;

            // Only the clock source changes clkConfig. ClockEdge is not read here.
            switch (_clkSrc)
            {
                case AIClockSource.Internal:
                    clkConfig = 0;
                    break;
                case AIClockSource.External:
                    clkConfig = 0x200;   /*try ExtRefClk*/
                    break;
                default:
                    clkConfig = 0;
                    break;
            }


            // Without a trigger, or in Undefined mode, only the clock word is sent and every
            // trigger value stays 0.
            if (_acqMode != AIMode.Undefined && _triggerParam.Type != AITriggerType.None)
            {
                #region 触发检测
                if (_triggerParam.Mode == AITriggerMode.Pause)
                {
                    if (_triggerParam.Type != AITriggerType.Digital)
                    {
                        JYLog.Print("TriggerSrc must be configured as ExtDigital when GatedTrigger.");
                        return SolbeNorCode.ErrorParam;
                    }
                    if (_triggerParam.ReTriggerCount > 0)
                    {
                        JYLog.Print("ReTriggerCount must be 0 when GatedTrigger.");
                        return SolbeNorCode.ErrorParam;
                    }
                }


                if (_triggerParam.Type == AITriggerType.Analog)
                {
                    // A nonzero analog delay below 4 is raised to 4, and the change is written
                    // back to the caller's Trigger.
                    if (_triggerParam.Delay != 0 && _triggerParam.Delay < 4)
                    {
                        JYLog.Print("TriggerDelay must greater than 1 when AnalogTrigger.");
                        _triggerParam.Delay = 4;
                    }
                }


                if (_triggerParam.Mode == AITriggerMode.Start)
                {
                    // Without a delay the start trigger word stays 0. With one, trigConfig is
                    // 0x4000 and the delay goes out as hsCount.
                    if (_triggerParam.Delay == 0)
                    {
                        trigConfig = 0;
                    }
                    else
                    {
                        trigConfig = 0x4000;
                        hsCount = (uint)_triggerParam.Delay;
                    }
                    // Retrigger bits are set only for finite runs. AIParamCheck has already
                    // refused retriggering in other modes.
                    if (_triggerParam.ReTriggerCount != 0 && _acqMode == AIMode.Finite)
                    {
                        chipConfig |= 0x2000;//AD_TRIG_RETRIGEN;
                        // A count of -1 is sent as lsCount 0. ConfigContAcq treats -1 as
                        // retriggering indefinitely.
                        if (_triggerParam.ReTriggerCount == -1)
                        {
                            lsCount = 0;
                        }
                        else
                        {
                            lsCount = (ushort)_triggerParam.ReTriggerCount;
                        }
                    }
                }

                // Reference mode sends the pre-trigger count, plus a post-trigger count when it
                // does not cover the whole acquisition.
                if (_triggerParam.Mode == AITriggerMode.Reference)
                {
                    // Pre-Trigger plus Post Trigger
                    if (_triggerParam.PreTriggerSamples == _samplesToAcquire)
                    {
                        // All requested samples come before the trigger, so no post-trigger count
                        // is sent.
                        trigConfig = 0x8000;
                        preTrigCount = (ushort)_triggerParam.PreTriggerSamples;
                    }
                    else
                    {
                        // For example, SamplesToAcquire 1000 with 200 pre-trigger samples gives
                        // preTrigCount 200 and hsCount 800.
                        trigConfig = 0xc000;
                        hsCount = (ushort)(_samplesToAcquire - _triggerParam.PreTriggerSamples);
                        preTrigCount = (ushort)_triggerParam.PreTriggerSamples;
                    }
                }

                // The pause word replaces whatever the start or reference branches set.
                // AIParamCheck only allows Pause together with a digital level trigger.
                if (_triggerParam.Mode == AITriggerMode.Pause)
                {
                    trigConfig = 0x1000;//AD_TRIG_AMPMODE_HIGH or AD_TRIG_AMPMODE_LOW
                }

                if (_triggerParam.Type == AITriggerType.Analog)
                {
                    // Each analog source adds its own bits to chipConfig. Any other source is
                    // refused.
                    switch (_triggerParam.Analog.Source)
                    {
                        case AIAnalogTriggerSource.CH0:
                            chipConfig |= 0x200;//AD_TRIG_SRC_A0
                            break;
                        case AIAnalogTriggerSource.CH1:
                            chipConfig |= (0x200 | 0x8);
                            break;
                        case AIAnalogTriggerSource.CH2:
                            chipConfig |= (0x200 | 0x10);
                            break;
                        case AIAnalogTriggerSource.CH3:
                            chipConfig |= (0x200 | 0x18);
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    switch (_triggerParam.Analog.Condition)
                    {
                        case AIAnalogTriggerCondition.AboveLevel:   //模拟触发上升沿有效
                            chipConfig |= 4;
                            break;
                        case AIAnalogTriggerCondition.BelowLevel:   //模拟触发下降沿有效
                            chipConfig |= 0;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    double rangeHigh = 10;
                    tmpDivisor = (uint)rangeHigh;
                    // The threshold is scaled against a fixed 10 V span. For example, 5 V gives
                    // 8388607 × 0.5 = 4194303.5, which truncates to 4194303.
                    tmpAnalogThresholdComp = (uint)(8388607 * (_triggerParam.Analog.Threshold / tmpDivisor));
                }

                // Only DI0 is supported as a digital source. Rising and Low add 0x4, while Falling
                // and High add nothing.
                if (_triggerParam.Type == AITriggerType.Digital)
                {
                    switch (_triggerParam.Digital.Source)
                    {
                        case AIDigitalTriggerSource.DI0:        //数字触发源为 DI0
                            chipConfig |= 0x388;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    switch (_triggerParam.Digital.Edge)
                    {
                        case AIDigitalTriggerEdge.Rising:  		//数字触发上升沿有效
                            chipConfig |= 0x4;
                            break;
                        case AIDigitalTriggerEdge.Falling:  		//数字触发下降沿有效
                            chipConfig |= 0x0;
                            break;
                        case AIDigitalTriggerEdge.High:  		//数字触发高电平有效
                            chipConfig |= 0x0;
                            break;
                        case AIDigitalTriggerEdge.Low:  		//数字触发低电平有效
                            chipConfig |= 0x4;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    USB62405Import.UD_DIO_2405_Config(_devHandle.CardID, 0x30, 0);   //Set PA[2:3] BIT7-BIT6==0
                    _devHandle.DIOLineReserved[0] = true;
                }
                #endregion

            }

            return USB62405Import.UD_AI_2405_Trig_Config(_devHandle.CardID,
                clkConfig,
                trigConfig,
                chipConfig,
                lsCount,
                preTrigCount,
                hsCount,
                tmpAnalogThresholdComp);
        }
        /// <summary>
        /// 配置AI通道
        /// </summary>
        /// <returns>ErrorParam</returns> 
        /// <returns>NoError</returns>  
        private int AIChannelConfig()
        {
            // Builds one configuration word per channel slot from terminal, coupling and IEPE
            // bits, and sends all four in one driver call. Unconfigured slots are sent as 0.
            bool useIEPE=true;
            // The channel ID indexes this four-element array, so only IDs 0 to 3 can be
            // configured. A higher ID throws IndexOutOfRangeException.
            ushort[] chanConfig = new ushort[4];

            // The bits are ORed in, so a channel listed twice combines both entries' settings in
            // its slot.
            for (int i = 0; i < _channels.Count; i++)
            {
                switch (_channels[i].Terminal)
                {
                    case AITerminal.Differential:
                        chanConfig[_channels[i].ChannelID] |= 0;
                        break;
                    case AITerminal.Pseudodifferential:
                        chanConfig[_channels[i].ChannelID] |= 0x40;
                        break;
                    default:
                        chanConfig[_channels[i].ChannelID] |= 0;
                        break;
                }
                switch (_channels[i].Coupling)
                {
                    case Coupling.AC:
                        chanConfig[_channels[i].ChannelID] |= 0x10;
                        break;
                    case Coupling.DC:
                        chanConfig[_channels[i].ChannelID] |= 0x20;
                        break;
                    default:
                        chanConfig[_channels[i].ChannelID] |= 0x20;
                        break;
                }

                // IEPE off sets 0x8 and IEPE on sets 0x4. useIEPE is true, so the second branch
                // covers every enabled channel.
                if(_channels[i].EnableIEPE==false) {
                    chanConfig[_channels[i].ChannelID] |=0x8;
                }
                else if(_channels[i].EnableIEPE==useIEPE) {
                    chanConfig[_channels[i].ChannelID] |=0x4;
                }
                
            }

            return USB62405Import.UD_AI_2405_Chan_Config(_devHandle.CardID, chanConfig[0], chanConfig[1], chanConfig[2], chanConfig[3]);
        }
        /// <summary>
        /// 获取AI通道数组
        /// </summary>
        /// <returns></returns>
        private ushort[] GetChannelArray()
        {
            // Refills the array allocated in Start, in channel-list order, which is the order the
            // driver returns data in.
            for (int i = 0; i < _channels.Count; i++)
            {
                _channelsArray[i] = (ushort)_channels[i].ChannelID;
            }
            return _channelsArray;
        }

        /// <summary>
        /// 获取模拟量范围数组
        /// </summary>
        /// <returns></returns>
        private ushort[] GetRangeArray()
        {
            // Each element holds the code from GetVendorRange cast to ushort.
            for (int i = 0; i < _channels.Count; i++)
            {
                _rangesArray[i] = (ushort)GetVendorRange(_channels[i].RangeLow, _channels[i].RangeHigh);
            }

            return _rangesArray;
        }
        /// <summary>
        /// 获取相应的块采样个数
        /// </summary>
        /// <param name="requestSize">请求的采数点</param>
        /// <param name="blockSize">让采样点变为整数</param>
        /// <returns></returns>
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            // Rounds requestSize up to the next multiple of blockSize. For example, 1000 with
            // block 512 gives 1024, and 2000 gives 2048. A block size of 0 returns the request
            // unchanged.
            if (blockSize <= 0)
            {
                return requestSize;
            }

            uint newSizeValue = requestSize;
            for (; ; )
            {
                if ((newSizeValue % blockSize) == 0)
                {
                    break;
                }
                newSizeValue++;
            }
            return newSizeValue;
        }

        /// <summary>
        /// Chooses the double-buffer mode, the retrigger flag and _AIDoubleBuffSize for the current
        /// mode, tells the driver the buffer mode, and allocates the aligned unmanaged transfer
        /// buffer. Returns CannotCall for Undefined mode and the driver code if the buffer-mode
        /// call fails.
        /// </summary>
        private int ConfigContAcq()
        {
            _enableAIDbfMode = false;
            _enableRetrigger = false;

            if (_acqMode == AIMode.Undefined)
            {
                return SolbeNorCode.CannotCall;
            }

            //启用双缓冲模式
            if (_acqMode == AIMode.Finite)
            {
                if (_triggerParam.ReTriggerCount == 0)	/*not retrigger*/
                {
                    // Twice BufferLengthInSecond of samples per channel. Each half of a double
                    // buffer then holds about one BufferLengthInSecond. For example, 1000 S/s with
                    // 1 s gives 2000.
                    uint temp = (uint)(this._adjustedSampleRate * _advanced.BufferLengthInSecond * 2);		/*Information Get */
                    temp = (temp == 0) ? 1 : temp;

                    uint tempDataLen = GetNearestOfMBlocksize(temp, _devHandle.AIDBFBlockSize);

                    // Acquisitions under eight double-buffer blocks are read in a single transfer.
                    // For example, 1000 samples with a 2048-sample block size stays single, since
                    // 1000 < 16384.
                    if (_samplesToAcquire < tempDataLen * 8)	/*if acqOnCount < 8*Block*/
                    {
                        // For example, 1000 samples with block 512 become a 1024-sample buffer
                        // that FetchBuffer reads once when the driver reports the stop.
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize); /*Read once*/
                    }
                    else	/*not retrigger and sample is too much*/
                    {
                        // Larger finite acquisitions stream through the double buffer.
                        // ThdAcquireData ends the run once enough whole halves have arrived.
                        _AIDoubleBuffSize = tempDataLen; //Per sample buffer 
                        _enableAIDbfMode = true;
                    }
                }
                else  /*retrigger mode*/
                {
                    // One trigger's worth of samples, rounded up to the block size. For example,
                    // 1000 samples with block 512 give 1024.
                    _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                    if (Trigger.ReTriggerCount == -1)	/*always retrigger dual buffer mode*/
                    {
                        _enableAIDbfMode = true;
                        // Indefinite retriggering uses two segments in double-buffer mode. For
                        // example, 1024 becomes 2048, and each half holds one segment.
                        _AIDoubleBuffSize *= 2;
                    }
                    else
                    {
                        _enableAIDbfMode = false;      /*retrigger count specified*/
                        // A fixed count holds every segment in one buffer. For example, 1024 × 4
                        // retriggers gives 4096.
                        _AIDoubleBuffSize *= (uint)Trigger.ReTriggerCount;
                    }
                    // This flag is cleared at the top of ConfigContAcq, so it applies only to the
                    // acquisition being configured.
                    _enableRetrigger = true;
                }
            }
            else  /*continuing mode*/
            {
                // Continuous runs always use double buffering, sized as in the finite case without
                // the single-read option.
                uint tempDataLen = (uint)(this._adjustedSampleRate * _advanced.BufferLengthInSecond * 2);
                tempDataLen = (tempDataLen == 0) ? 1 : tempDataLen;
                _AIDoubleBuffSize = GetNearestOfMBlocksize(tempDataLen, _devHandle.AIDBFBlockSize);
                _enableAIDbfMode = true;
            }

            // Double-buffer mode is set on the driver before the buffer is allocated. A failure
            // returns before any allocation.
            short tmpInt = USB62405Import.UD_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode);	/*Set Double Buffer Configure*/
            if (tmpInt < 0)
            {
                JYLog.Print("配置AI双缓冲失败！errorcode={0}", tmpInt);
                return tmpInt;
            }

            /*malloc a buffer for datafetch operation*/
            int lenrem = 16;
            // The size is _AIDoubleBuffSize × channels × 4 bytes plus 16, leaving room to move the
            // start to an aligned address.
            _AIReadbuffer = Marshal.AllocHGlobal((int)_AIDoubleBuffSize * Channels.Count * sizeof(int) + lenrem);   /*For Data Transfer*/
            // Rounds the address up to a multiple of 16. For example, address 4099 becomes 16 ×
            // ((4099 + 15) / 16) = 4112, which lies within the 16 spare bytes.
            _AIReadbuffer_alignment = new IntPtr(lenrem * (((long)_AIReadbuffer + (lenrem - 1)) / lenrem));

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Copies whatever the driver has ready into retbuffer. Returns the number of int elements
        /// copied, 0 when nothing is ready, a negative driver status on failure, or -1 if the AI is
        /// not started. stopped reports the driver's stop flag where a path reads it.
        /// </summary>
        private int FetchBuffer(ref int[] retbuffer, ref bool stopped)
        {
            if (_aiStarted == false)
            {
                JYLog.Print(@"FetchBuffer Error, AI 未启动！");
                return -1;
            }

            short iStatus = 0;
            stopped = false;
            // Four paths follow: double-buffered with retrigger, double-buffered, single buffer
            // with retrigger, and single buffer read once at the end.
            if (_enableAIDbfMode == true)
            {
                if (_enableRetrigger == true)
                {
                    iStatus = USB62405Import.UD_AI_AsyncCheck(_devHandle.CardID, out byte stop, out uint dwALRTransCount);
                    // A status of -409 is recorded as a BufferOverflow thread exception, and
                    // fetching continues. Other nonzero statuses are only logged.
                    if (iStatus == -409)
                    {
                        JYLog.Print(@"UD_AI_AsyncCheck Error Code={0}", iStatus);
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The data has been lost for hardware FIFO is overflow."));
                    }
                    else if (iStatus != 0)
                    {
                        JYLog.Print("UD_AI_AsyncCheck Error Code={0}", iStatus);
                    }


                    iStatus = USB62405Import.UD_AI_AsyncReTrigNextReady(_devHandle.CardID, out byte rdyBuf, out stop, out uint rdyBufIndexOrCount);
                    stopped = (stop == 1);

                    if (iStatus == 0)
                    {
                        if (rdyBuf == 1)
                        {
                            // Each ready buffer holds half the driver buffer, which is one
                            // retrigger segment when the count is -1.
                            iStatus = USB62405Import.UD_AI_AsyncDblBufferTransfer32(_devHandle.CardID, _AIReadbuffer_alignment);
                            
                            Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)_AIDoubleBuffSize * Channels.Count / 2); 
                        }
                        // Once the driver reports the stop, the acquisition is cleared here, and a
                        // failed clear is returned as a negative status.
                        if (stop == 1)
                        {
                            iStatus = USB62405Import.UD_AI_AsyncClear(_devHandle.CardID, out dwALRTransCount);
                            if (iStatus != 0) return iStatus;
                        }
                        // Data copied before a stop is still reported. Only a call with no ready
                        // buffer returns 0.
                        if (rdyBuf != 1) return 0;
                        return (int)_AIDoubleBuffSize * Channels.Count / 2;

                    }
                    else
                    {
                        JYLog.Print(@"UD_AI_AsyncReTrigNextReady Error, code = {0}", iStatus);
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.InterError, "UD_AI_AsyncReTrigNextReady Error, code = {0}", iStatus));
                        return iStatus;
                    }
                }

                // Plain double buffering: each ready half is transferred into the aligned buffer
                // and copied out.
                iStatus = USB62405Import.UD_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out byte readyBuf, out byte halfStop);
                stopped = (halfStop == 1);

                // The overflow is recorded, but the check below still runs, so a ready half is not
                // lost.
                if (iStatus == -409)
                {
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The data has been lost for hardware FIFO is overflow."));
                }
                if (readyBuf == 1)
                {
                    iStatus = USB62405Import.UD_AI_AsyncDblBufferTransfer32(_devHandle.CardID,
                      _AIReadbuffer_alignment);

                    if (iStatus != 0)
                    {
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.InterError, "UD_AI_AsyncDblBufferHalfReady Error, code = {0}", iStatus));
                        return iStatus;
                    }
                    // Copies half the driver buffer. For example, _AIDoubleBuffSize 2048 with 2
                    // channels gives 2048 elements.
                    Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)_AIDoubleBuffSize * Channels.Count / 2);
                    return (int)_AIDoubleBuffSize * Channels.Count / 2;
                }
            }
            else
            {
                if (_enableRetrigger == true)
                {
                    iStatus = USB62405Import.UD_AI_AsyncCheck(_devHandle.CardID, out byte stop, out uint dwZeroOrCount);
                    if (iStatus == -409)
                    {
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The data has been lost for hardware FIFO is overflow."));
                    }

                    iStatus = USB62405Import.UD_AI_AsyncReTrigNextReady(_devHandle.CardID, out byte rdyBuf, out stop, out uint rdyBufIndexOrCount);
                    stopped = (stop == 1);

                    // Stays 0 when nothing new is reported, which makes the call return 0.
                    uint newAvailableCount = 0;

                    if (iStatus == 0)
                    {
                        // The final partial data is also collected when the driver stops without a
                        // ready buffer.
                        if (rdyBuf == 1 || (rdyBuf == 0 && stop == 1))
                        {
                            // The driver reports a running element count. The new data is the part
                            // past the previous offset.
                            newAvailableCount = rdyBufIndexOrCount - _readyCount;
                            JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", newAvailableCount, rdyBufIndexOrCount);
                            if (newAvailableCount > 0)
                            {
                                iStatus = USB62405Import.UD_AI_AsyncBufferTransfer32(_devHandle.CardID, _AIReadbuffer_alignment, _readyCount, newAvailableCount);
                                // Copies only the new part, starting _readyCount ints into the
                                // aligned buffer, to the start of retbuffer. For example, going
                                // from 2000 to 3000 copies 1000 ints from byte offset 8000.
                                Marshal.Copy(_AIReadbuffer_alignment + (int)_readyCount * sizeof(int), retbuffer, 0, (int)newAvailableCount);
                                // The offset advances to the reported count, so the next call
                                // continues where this one ended.
                                _readyCount = rdyBufIndexOrCount;
                            }
                        }

                        if (stop == 1)
                        {
                            iStatus = USB62405Import.UD_AI_AsyncClear(_devHandle.CardID, out dwZeroOrCount);
                            if (iStatus != 0) return iStatus;
                        }

                        // Returns the number of new elements. ThdAcquireData splits them into
                        // retrigger segments.
                        if (rdyBuf != 1 && newAvailableCount <= 0) return 0;
                        return (int)newAvailableCount;
                    }
                    else
                    {
                        JYLog.Print(@"UD_AI_AsyncReTrigNextReady Error, code = {0}", iStatus);
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.InterError, "UD_AI_AsyncReTrigNextReady Error, code = {0}", iStatus));
                        return iStatus;
                    }
                }

                // A single-buffer finite run is only checked for completion. Data is not copied
                // until the driver reports the stop.
                iStatus = USB62405Import.UD_AI_AsyncCheck(_devHandle.CardID, out byte stopstatus, out uint dwzeroOrCount);
                stopped = (stopstatus == 1);

                // Any nonzero status is recorded as a thread exception, overflow or internal
                // error, and returned without copying.
                if (iStatus != 0)
                {
                    if (iStatus == -409)
                    {
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The data has been lost for hardware FIFO is overflow."));
                    }
                    else
                    {
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.InterError, "UD_AI_AsyncCheck Error, code = {0}", iStatus));
                    }
                    return iStatus;
                }

                // On stop, the acquisition is cleared and the whole buffer, _AIDoubleBuffSize ×
                // channels elements, is returned in one block.
                if (stopstatus == 1)
                {
                    iStatus = USB62405Import.UD_AI_AsyncClear(_devHandle.CardID, out dwzeroOrCount);
                    if (iStatus != 0)
                    {
                        _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.InterError, "UD_AI_AsyncClear Error, code = {0}", iStatus));
                        return iStatus;
                    }
                    Marshal.Copy(_AIReadbuffer_alignment, retbuffer, 0, (int)_AIDoubleBuffSize * Channels.Count);
                    return (int)_AIDoubleBuffSize * Channels.Count;
                }
            }
            // Reached when a double-buffer half is not ready yet or a single-buffer run has not
            // stopped. Zero tells ThdAcquireData to keep polling.
            return 0;
        }

        /// <summary>
        /// 抛出异常
        /// </summary>
        /// <param name="errCode"></param>
        private void ThrowException(int errCode)
        {
            // This helper always throws. Known internal codes map to matching JYDriverException
            // kinds, and any other value, including raw driver statuses, becomes ErrorParam.
            switch (errCode)
            {
                case SolbeNorCode.TimeOut:
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                case SolbeNorCode.ErrorParam:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
                case SolbeNorCode.IncorrectCallOrder:
                    throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
                case SolbeNorCode.CannotCall:
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "CannotCall");
                case SolbeNorCode.UserBufferError:
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
                case SolbeNorCode.BufferOverflow:
                    throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
                case SolbeNorCode.BufferDownflow:
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDownflow, "BufferDownflow");
                case SolbeNorCode.HardwareResourceReserved:
                    throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved, "HardwareResourceReserved");
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }
        }
        #endregion
        #endregion
    }
}
