/*
 * Runs analog-input acquisition on one board through the native driver calls in JY5310Import. The
 * caller adds channels and sets rate, mode and trigger. Start pushes that configuration to the
 * device in a fixed order and starts it, and the ReadData/ReadRawData overloads pull interleaved
 * samples and scale 16-bit codes to volts with a per-range gain. In Record mode Start also opens a
 * file and starts two threads: a reader that moves fixed-size blocks from the driver into a file
 * queue and a preview queue, and a writer that drains the file queue to disk. RecordDone is the
 * run flag both threads poll, a mutex guards the preview queue, and Stop clears the flag, joins
 * the threads and only then stops the hardware.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO; 
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;
using Microsoft.Win32.SafeHandles;
using System.Threading.Tasks;
 
namespace PRITATIX
{
    /// <summary>
    ///  PRITATIX AI任务类
    /// </summary>
    public sealed class JY5310AITask
    {         
       
        /// <summary>
        /// CreateFile函数用于为设备建立一个句柄，所有设备任务都以这样方式工作
        /// 而每个系统调用需要这个句柄作为输入参数之一来建立读写模式等
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileAccess"></param>
        /// <param name="fileShare"></param>
        /// <param name="securityAttributes"></param>
        /// <param name="creationDisposition"></param>
        /// <param name="flags"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern SafeFileHandle CreateFile(String fileName, [MarshalAs(UnmanagedType.U4)]  FileAccess fileAccess,
        [MarshalAs(UnmanagedType.U4)] FileShare fileShare, IntPtr securityAttributes,
        [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, Int32 flags, IntPtr template);
 
        #region fields       
        /// <summary>
        /// Device object for the board, fixed at construction; every native call passes its Handle.
        /// </summary>
        private readonly JY5310Device _devHandle;        
        /// <summary>
        /// Set true only at the very end of a successful Start and cleared by Stop; the read
        /// methods, AddChannel, RemoveChannel and the sample counters all check it.
        /// </summary>
        private bool _aiStarted = false;        
        /// <summary>
        /// Driver mode code chosen by ConfigMode: 0 for Finite, 1 for Continuous and Record.
        /// </summary>
        private int _mode;        
        /// <summary>
        /// Rate reported back by the driver in ConfigSampleRate; the rest of the class works from
        /// _adjustedSampleRate and the SampleRate getter instead.
        /// </summary>
        private double _actualSampleRate = 0.0;        
        /// <summary>
        /// Samples per channel a finite recording must reach, set in Start as SampleRate ×
        /// Record.Length; both record threads compare against it.
        /// </summary>
        private UInt64 _RecordDataLength = 0;        
        /// <summary>
        /// Samples per channel the writer thread has put on disk; GetRecordStatus turns it into
        /// seconds.
        /// </summary>
        private UInt64 _WriteDateLength = 0;       
        /// <summary>
        /// Run flag for both record threads: Start sets it true before they start, and the writer,
        /// a write failure or Stop sets it false, which ends both loops.
        /// </summary>
        private bool RecordDone = false;        
        /// <summary>
        /// Preview queue, about two seconds of interleaved samples; the reader thread fills it and
        /// GetRecordPreviewData drains it, both only while holding _previewBufferLock.
        /// </summary>
        private VALDERIX.CircularBufferEx<Int16> _circularBuffer = null;       
        /// <summary>
        /// File queue between the reader thread, which enqueues whole blocks, and the writer
        /// thread, which dequeues them.
        /// </summary>
        private VALDERIX.CircularBufferEx<Int16> _dataBuffer = null;       
        /// <summary>
        /// One block of interleaved raw samples, _recordBlockSize per channel, reused for every
        /// driver read in the reader thread.
        /// </summary>
        private Int16[] _blockBuffer = null;       
        private Thread _thdWriteDataFile = null;        
        private Thread _thdReadData = null;        
        /// <summary>
        /// Created in Start for Record mode; it exists only after such a Start, so the preview
        /// methods need one first.
        /// </summary>
        private Mutex _previewBufferLock = null;        
        /// <summary>
        /// Stream over the record file handle; opened by CreateRecordFile and closed by
        /// CloseRecordFile in the writer thread's finally block.
        /// </summary>
        private FileStream _fs = null;        
        private BinaryWriter _wt = null;       
        /// <summary>
        /// Samples per channel per record block, a tenth of a second at the achievable rate and at
        /// least 1.
        /// </summary>
        private int _recordBlockSize = 0;       
        /// <summary>
        /// Reused raw buffer for the double[,] ReadData overloads; it is reallocated only when the
        /// caller's buffer length changes.
        /// </summary>
        private Int16[] _pBuffer = null;       
        /// <summary>
        /// Channel IDs, low ranges and high ranges in Channels order, rebuilt by ConfigChannels and
        /// passed as parallel arrays to the driver.
        /// </summary>
        private char[] channels = null;        
        private double[] lowRegion = null;        
        private double[] higiRegion = null;       
        /// <summary>
        /// Collects exceptions raised on the record threads; ReportThreadExceptions in the preview
        /// and status methods brings them to the caller's thread.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;       
        /// <summary>
        /// Volts at full-scale code 32767 for each channel, indexed like Channels, filled by
        /// GetChannelGain at Start and used by rawDataScale.
        /// </summary>
        private double[] _channelGain = null;        
        private int _result = 0;        
        private UInt64 _availableSamples = 0;        
        private UInt64 _transferedSamples = 0;        
        private bool _overrun = false;        
        private double _adjustedSampleRate = 0;        
        /// <summary>
        /// Samples per channel for Finite mode; CheckParam validates it only in that mode.
        /// </summary>
        private int _samplesToAcquire = 0;        
        private bool _disableCalibration = false;        
        private bool _disableDigitalTriggerDelay = false;       
        private BinaryWriter _fileWriteHandle;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="slotNum">板卡ID</param>
        public JY5310AITask(int slotNum)
        {
            // The slot number is narrowed to UInt16 before lookup; a null device means no board
            // was found for it.
            _devHandle = JY5310Device.GetInstance((UInt16)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            //Initalize Device Parameters
            Channels = new List<AIChannel>();
            // Defaults: 1000 samples per channel, 100 kHz, Finite mode, internal clock and an
            // immediate start trigger with no pretrigger or retrigger.
            SamplesToAcquire = 1000;            
            SampleRate = 100000;
            Mode = AIMode.Finite;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            _disableCalibration = false;            
            _threadException = new JYDriverThreadExceptionManager();
            // Sync receives this task so it can work against the same settings that Start later
            // reads.
            Sync = new AISync(this);
            SignalExport = new AISignalExport(_devHandle);
            _disableDigitalTriggerDelay = false;
        }        

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="boardName">板卡别名</param>
        public JY5310AITask(string boardName)
        {
            // Same setup as the slot constructor, but the board is found by its alias name.
            _devHandle = JY5310Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
                    "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            //Initalize Device Parameters
            Channels = new List<AIChannel>();
            SamplesToAcquire = 1000;           
            SampleRate = 100000;
            Mode = AIMode.Finite;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            _disableCalibration = false;            
            _threadException = new JYDriverThreadExceptionManager();
            Sync = new AISync(this);
            SignalExport = new AISignalExport(_devHandle);
            _disableDigitalTriggerDelay = false;
        }

        #region public properties
        /// <summary>
        /// 板卡相关属性
        /// </summary>
        public JY5310Device Device
        {
            get { return _devHandle; }
        }
        /// <summary>
        /// 通道列表
        /// </summary>
        public List<AIChannel> Channels { get; }

        /// <summary>
        /// AI采集模式
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// 采样频率
        /// </summary>
        public double SampleRate
        {
            // Returns the rate the board can really reach: its clock divided by the whole divider
            // that fits the requested rate. With a board clock of 100,000,000 Hz and a request of
            // 300,000 Hz, the divider is floor(333.33) = 333 and the result is about 300,300.3 Hz.
            get
            {
                uint div = (uint)Math.Floor(_devHandle.BoardClockRate / _adjustedSampleRate);
                return _devHandle.BoardClockRate / div;
            }
            set
            {
                // The value is stored before it is checked, so a rejected rate still replaces the
                // previous one; CheckParam repeats the check at Start.
                _adjustedSampleRate = value;
                if (_adjustedSampleRate <= 0.0)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate cannot less than or equal to 0");
            }
        }

        /// <summary>
        /// 采样点，-1为连续模式
        /// </summary>
        public int SamplesToAcquire
        {
            get { return _samplesToAcquire; }
            set { _samplesToAcquire = value; }
        }

        /// <summary>
        /// 驱动 FIFO 内存的大小;
        /// </summary>
        public int BufLenInSamples
        {
            // The fixed total is shared by the channels, so with 4 channels each gets 58,720,256
            // samples. With no channels added it throws instead of dividing by zero.
            get
            {
                if (Channels.Count > 0)
                    return 234881024 / Channels.Count;
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "NoChannelAdded");
                }
            }
        }
        /// <summary>
        /// 驱动FIFO已获取的数据量
        /// </summary>
        public UInt64 AvailableSamples
        {
            // Asks the driver how many samples per channel are waiting and whether an overrun
            // happened; returns 0 without a driver call when the task is not started.
            get
            {
                if (_aiStarted)
                {
                    if (Mode == AIMode.Record)
                    {
                        _availableSamples = (UInt64)(_circularBuffer.NumOfElement / Channels.Count);
                    }
                    // The driver result is checked, and any failure code becomes a
                    // JYDriverException carrying the matching message.
                    _result = JY5310Import.PRITATIX_AI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _overrun);
                    if (_result != SolbeNorCode.Success)
                    {
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                    }                       
                    return _availableSamples;
                }
                return 0;
            }
        }

        public ulong TransferedSamples
        {
            // Uses the extended status call, which also refreshes _availableSamples and _overrun;
            // returns 0 when the task is not started.
            get
            {
                if (_aiStarted)
                {
                    _result = JY5310Import.PRITATIX_AI_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// ai时钟源
        /// </summary>

        public AISampleClock SampleClock { get; set; }

        /// <summary>
        /// 触发控制类
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// 禁用校准
        /// </summary>
        public bool DisableCalibration
        { get { return _disableCalibration; } set { _disableCalibration = value; } }

        /// <summary>
        /// ai同步管理类
        /// </summary>
        public AISync Sync { get; }

        /// <summary>
        /// 信号导出类
        /// </summary>
        public AISignalExport SignalExport { get; set; }

        /// <summary>
        /// 禁用数字触发延迟
        /// </summary>
        public bool DisableDigitalTriggerDelay
        { get { return _disableDigitalTriggerDelay; } set { _disableDigitalTriggerDelay = value; } }

        /// <summary>
        /// 记录预览
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();

        #endregion

        #region public Methord
        /// <summary>
        /// 获取校准值
        /// </summary>
        
        public void GetCalibration()
        {
            // Asks the driver to load the board's AI calibration; the return code is not examined.
            JY5310Import.PRITATIX_GetAICalibration(_devHandle.Handle);
        }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="chnId">逻辑通道号</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh">量程上限</param>
        public void AddChannel(int chnId, double rangeLow = -10.0, double rangeHigh = 10.0)
        {
            // The channel list is frozen once started, because Start has already sent it and the
            // gain table to the driver.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder,
                    "AITask Has Started ,can't add any more channels");
            }
            // -1 replaces the whole list with every channel from 0 to DiffChannelCount - 1, each
            // with the same range; on a board with 16 channels that is IDs 0 to 15.
            if (chnId == -1)
            {
                Channels.Clear();
                int count = (int)_devHandle.DiffChannelCount;
                for (int chn = 0; chn < count; chn++)
                {
                    AIChannel channel = new AIChannel(chn, rangeLow, rangeHigh);
                    Channels.Add(channel);
                }
                return;
            }

            // Valid IDs run from 0 to DiffChannelCount - 1; the message text names 0–15, but the
            // test uses the device's count.
            if (chnId < 0 || chnId >= (int)_devHandle.DiffChannelCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Channel Number Parameter Invalid（0 - 15)");
            }

            // A channel ID can appear only once, because ConfigChannels and the gain table work
            // one entry per ID.
            if (Channels.FindIndex(t => t.ChannelID == chnId) >= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Channel has been added, cannot add again");
            }
            else
            {
                AIChannel channel = new AIChannel(chnId, rangeLow, rangeHigh);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="chnsId">逻辑通道号列表</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh">量程上限</param>
        public void AddChannel(int[] chnsId, double rangeLow = -10.0, double rangeHigh = 10.0)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder,
                    "AITask has started. can't add any more channels");
            }
            else
            {
                // IDs are checked and added one at a time, so if a later ID is invalid or
                // duplicated the ones before it stay added.
                foreach (var id in chnsId)
                {
                    if (id < 0 || id >= (int)_devHandle.DiffChannelCount)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                            "Channel Number Parameter Invalid（0 - 15)");
                    }

                    if (Channels.FindIndex(new Predicate<AIChannel>(t => t.ChannelID == id)) >= 0)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                            "Channel has been added, cannot add again");
                    }

                    AIChannel channel = new AIChannel(id, rangeLow, rangeHigh);
                    Channels.Add(channel);
                }
            }
        }

        /// <summary>
        /// 添加通道
        /// </summary>
        /// <param name="chnsId">逻辑通道号</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh">量程上限</param>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder,
                    "AITask has started. can't add any more channels");
            }
            else
            {
                // The whole array is range-checked with Max and Min before anything is added; an
                // empty array makes Linq's Max throw InvalidOperationException.
                if (chnsId.Max() >= (int)_devHandle.DiffChannelCount || chnsId.Min() < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "The input channel number range is incorrect");
                }
                // rangeLow and rangeHigh are read by the same index i, so both must be at least as
                // long as chnsId; as in the other overload, channels added before a duplicate stay
                // in the list.
                for (int i = 0; i < chnsId.Length; i++)
                {
                    if (Channels.FindIndex(new Predicate<AIChannel>(t => t.ChannelID == chnsId[i])) >= 0)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                            "Channel has been added, cannot add again");
                    }
                    else
                    {
                        AIChannel channel = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i]);
                        Channels.Add(channel);
                    }
                }
            }
        }

        /// <summary>
        /// 删除通道
        /// </summary>
        /// <param name="chnId">跳较通道号</param>
        public void RemoveChannel(int chnId)
        {
            // Removing a channel after Start would break the channel-to-gain index mapping, so it
            // is refused.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder,
                    "Aitask started, cannot delete channel");
            }
            // -1 clears every channel, matching the -1 meaning in AddChannel.
            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }

            // Only the first entry with that ID is removed; AddChannel keeps IDs unique, so there
            // is at most one.
            int index = Channels.FindIndex(t => t.ChannelID == chnId);
            if (index >= 0)
            {
                Channels.RemoveAt(index);
                return;
            }

            // An ID that is not in the list is reported as an error, not ignored.
            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                "The input channel number range is incorrect");
        }

        /// <summary>
        /// 读取电压数据（二维数组）
        /// </summary>
        /// <param name="buf">输出数据（N x M)</param>
        /// <param name="samplesPerChannel">采样点&时间为读取的维度</param>
        /// <param name="timeout">超时时长</param>
        public void ReadData(ref double[,] buf, Int32 samplesPerChannel, Int32 timeout = 10000)
        {
            // buf must hold samplesPerChannel rows for every added channel; for 3 channels and 500
            // samples that is at least 1500 elements.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            else
            {
                if (!_aiStarted)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
                }
                // The raw buffer matches buf's total length, so ReadRawData's own size check
                // passes and rawDataScale can read one raw value per output cell.
                if (_pBuffer == null || _pBuffer.Length != buf.Length)
                    _pBuffer = new short[buf.Length];
                // Raw interleaved codes are read first and then scaled row by row; rawDataScale
                // expects buf to have one column per channel, in Channels order.
                ReadRawData(ref _pBuffer, samplesPerChannel, timeout);
                rawDataScale(_pBuffer, buf);
            }
        }

        /// <summary>
        /// 读取电压数据（int指针，需配合电压换算公式使用）
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void ReadData(IntPtr buf, Int32 samplesPerChannel, Int32 timeout = 10000)
        {
            // Passes the caller's pointer straight to the driver; this overload checks neither the
            // started state nor the buffer size, so the memory must hold samplesPerChannel ×
            // channel count values.
            uint samplesPerChannelRead = 0;
            int ret = JY5310Import.PRITATIX_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out samplesPerChannelRead);
            if (ret != SolbeNorCode.Success)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }
        
        /// <summary>
        /// 读取电压数据（二维数组）
        /// </summary>
        /// <param name="buf">输出数据（N x M)</param>
        /// <param name="timeout">超时时长</param>
        public void ReadData(ref double[,] buf, Int32 timeout = 10000)
        {
            // Samples per channel come from buf's size: a 1000-element buffer with 4 channels
            // reads 250 per channel.
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            if (_pBuffer == null || _pBuffer.Length != buf.Length)
                _pBuffer = new short[buf.Length];

            // Channels is never empty here, because Start needs at least one channel and
            // RemoveChannel refuses once started, so the division is safe.
            ReadRawData(ref _pBuffer, buf.Length / Channels.Count, timeout);
            rawDataScale(_pBuffer, buf);          
        }

        /// <summary>
        /// 读取电压数据
        /// </summary>
        /// <param name="buf">输出数据（一维数组N X M)，通道数据连续且按通道添加顺序排列</param>
        /// <param name="samplesPerChannel">采样点&时间</param>
        /// <param name="timeout">超时时长</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, Int32 timeout = 10000)
        {
            // The driver writes doubles straight into buf, so no scaling by rawDataScale is done
            // in this overload; the count actually read is not used.
            int result = 0;
            UInt32 samplesPerChannelRead = 0;
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            else
            {
                if (!_aiStarted)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
                }
                result = JY5310Import.PRITATIX_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout,
                    out samplesPerChannelRead);
                if (result != SolbeNorCode.Success)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
                return;
            }
        }

        /// <summary>
        /// 读取电压数据
        /// </summary>
        /// <param name="buf">输出数据（一维数组N X M)</param>
        /// <param name="timeout">超时</param>
        public void ReadData(ref double[] buf, Int32 timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            else
            {
                // Uses every whole row that fits: a 1003-element buffer with 4 channels reads 250
                // samples per channel and leaves the last 3 elements untouched.
                ReadData(ref buf, buf.Length / Channels.Count, timeout);
            }
        }

        /// <summary>
        /// 读取原始数据（二维）
        /// </summary>
        /// <param name="buf">原始数据（N x M）</param>
        /// <param name="samplesPerChannel">采样点&时间</param>
        /// <param name="timeout">超时</param>
        public void ReadRawData(ref Int16[,] buf, Int32 samplesPerChannel, Int32 timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // If the 2-D shape is smaller than samples × channels in either dimension, the read
            // still goes ahead as long as the total number of elements is large enough.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)   //如果自定义数组长度不够，转为一维数组进行读取
            {
                if (buf.Length < samplesPerChannel * Channels.Count)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
                }
            }
            // A temporary 1-D buffer is filled first, since the driver call takes a flat array of
            // interleaved samples.
            Int16[] pBuffer = new Int16[samplesPerChannel * Channels.Count];
            ReadRawData(ref pBuffer, samplesPerChannel, timeout);       //使用一维数组读取            
            // BlockCopy copies bytes in row-major order, 2 bytes per Int16, so when buf has one
            // column per channel each row becomes one sample time across all channels.
            System.Buffer.BlockCopy(pBuffer, 0, buf, 0, pBuffer.Length * 2);        //转为二维数组
            pBuffer = null;
            // The temporary buffer is dropped and a full collection is forced on every call.
            GC.Collect();
        }

        /// <summary>
        /// 读取原始数据（二维）
        /// </summary>
        /// <param name="buf">原始数据（N x M）</param>
        /// <param name="timeout">超时</param>
        public void ReadRawData(ref Int16[,] buf, Int32 timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            else
            {
                // Samples per channel are taken from the row count, so buf needs one column per
                // channel.
                ReadRawData(ref buf, buf.GetLength(0), timeout);
            }
        }       

        /// <summary>
        /// 获取原始数据（功能指针，配合换算公式使用，性能较优）
        /// </summary>
        /// <param name="buf">指针</param>
        /// <param name="samplesPerChannel">样本数</param>
        /// <param name="timeout">超时</param>
        public void ReadRawData(IntPtr buf, Int32 samplesPerChannel, Int32 timeout = 10000)
        {
            int result = 0;
            UInt32 samplesPerChannelRead = 0;            
            // Raw driver read into unmanaged memory; like the IntPtr ReadData it skips the started
            // and size checks.
            result = JY5310Import.PRITATIX_AI_ReadRawData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out samplesPerChannelRead);
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }
        /// <summary>
        ///  读取原始数据（一维需要换算）
        /// </summary>
        /// <param name="buf">原始数据（一维数组N X M）</param>
        /// <param name="samplesPerChannel">采样点&时间</param>
        /// <param name="timeout">超时</param>
        public void ReadRawData(ref Int16[] buf, Int32 samplesPerChannel, Int32 timeout = 10000)
        {
            int result = 0;
            UInt32 samplesPerChannelRead = 0;
            // The size check comes before the started check, so a too-small buffer reports a
            // buffer error even on a task that is not running.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // Blocks until the driver has samplesPerChannel samples per channel or the timeout in
            // milliseconds runs out, and reports the timeout as a driver error code.
            result = JY5310Import.PRITATIX_AI_ReadRawData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out samplesPerChannelRead);
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            return;
        }
        /// <summary>
        /// 读取原始数据（一维需要换算）
        /// </summary>
        /// <param name="buf">原始数据（一维数组N X M）</param>
        /// <param name="timeout">超时</param>
        public void ReadRawData(ref Int16[] buf, Int32 timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            else
            {
                // Samples per channel are the whole number of rows that fit in buf; any leftover
                // elements are not written.
                ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
            }
        }
        #region Record Preview
        /// <summary>
        /// 记录预览
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref Double[,] buf, Int32 samplesPerChannel, Int32 timeout = 1000)
        {
            // Exceptions stored by the record threads are thrown here first, so a failed reader or
            // writer surfaces on the next preview call.
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    "This method can only be called in streaming disk mode");
            }
            // A zero or negative count would never be satisfied by the wait below, so it is
            // rejected at once.
            if (samplesPerChannel <= 0)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Number of samples per channel must be greater than 0");
            // Rows are samples and columns are channels; a buffer with too few rows or columns is
            // rejected with its actual shape in the message.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                    "User cache error! Buffer row = {0}, buffer column = {1}", buf.GetLength(0), buf.GetLength(1));
            }

            // Timeout is a total budget: each pass waits on the mutex for what is left of it,
            // measured from _startTime.
            int _timeout = timeout;
            DateTime _startTime = DateTime.Now;
            while (true)
            {
                // Failing to get the preview mutex in the remaining time counts as a timeout, like
                // not finding enough samples.
                if (!_previewBufferLock.WaitOne(_timeout))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
                // Exactly buf.Length samples are taken only once that many are queued; a partial
                // preview is never returned.
                if (_circularBuffer.NumOfElement >= buf.Length)
                {
                    Int16[,] originData = new Int16[buf.GetLength(0), buf.GetLength(1)];
                    // Dequeue fills the raw array in row-major order, so each row is one
                    // interleaved scan of every channel.
                    _circularBuffer.Dequeue(ref originData, originData.Length);
                    // The mutex is released before scaling so the reader thread can go on queuing
                    // preview blocks during the conversion.
                    _previewBufferLock.ReleaseMutex();
                    ScaleData(originData, ref buf);
                    originData = null;
                    GC.Collect();
                    return;
                }
                // Not enough data yet: the lock is released so the reader thread can add more
                // before the next pass.
                _previewBufferLock.ReleaseMutex();
                // Remaining time shrinks by elapsed wall time; with a 1000 ms timeout and 400 ms
                // gone, the next wait gets 600 ms.
                _timeout = timeout - (int)(DateTime.Now - _startTime).TotalMilliseconds;
                if (_timeout <= 0)
                    break;
            }
            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }
        /// <summary>
        /// 记录预览
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref Double[,] buf, Int32 timeout = 1000)
        {
            // Samples per channel are derived from the total size, as buf.Length / channel count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// 记录预览
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref Double[] buf, Int32 samplesPerChannel, Int32 timeout = 1000)
        {

            // Same flow as the 2-D overload, but the flat buffer holds interleaved samples in the
            // order channels were added.
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    "This method can only be called in streaming disk mode");
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,
                    "Number of samples per channel must be greater than 0");
            }
            // buf may be longer than needed, but the wait below takes buf.Length samples, not
            // samplesPerChannel × channels.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:the length of buf is not enough");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "the length of buf is not enough");
            }
            int _timeout = timeout;
            DateTime _startTime = DateTime.Now;
            while (true)
            {
                // Waiting on the mutex with the remaining budget; failing to acquire it ends the
                // call with a timeout.
                if (!_previewBufferLock.WaitOne(_timeout))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
                // The whole of buf must be available in the preview queue before anything is
                // taken.
                if (_circularBuffer.NumOfElement >= buf.Length)
                {
                    Int16[] originData = new Int16[buf.Length];
                    _circularBuffer.Dequeue(ref originData, originData.Length);
                    _previewBufferLock.ReleaseMutex();
                    // ScaleData picks each sample's gain from its channel through index modulo
                    // channel count.
                    ScaleData(originData, ref buf);
                    originData = null;
                    GC.Collect();
                    return;
                }
                _previewBufferLock.ReleaseMutex();
                // Recomputes the remaining budget from the start time; once it reaches zero the
                // loop exits and throws.
                _timeout = timeout - (int)(DateTime.Now - _startTime).TotalMilliseconds;
                if (_timeout <= 0)
                    break;
            }
            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }
        /// <summary>
        /// 记录预览
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref Double[] buf, Int32 timeout = 1000)
        {
            // Reads as many whole samples per channel as fit in buf.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }
        #endregion

        /// <summary>
        /// 获取记录状态
        /// </summary>
        /// <param name="recordedLength"></param>
        /// <param name="recordDone"></param>
        public void GetRecordStatus(out Double recordedLength, out bool recordDone)
        {
            // Only Record mode keeps a written length and a record flag, so other modes are
            // refused.
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall,
                    "Getrecordstatus() method can only be called in streaming mode");
            }
            // Written samples per channel over the requested rate gives seconds on disk; 150,000
            // samples at 100,000 Hz report 1.5.
            recordedLength = (double)(_WriteDateLength / _adjustedSampleRate);
            // RecordDone stays true while the record threads run, so the reported flag becomes
            // true once recording has ended by reaching its length, by a write failure or by Stop.
            recordDone = !RecordDone;
            // Exceptions from the record threads are thrown only after the outputs are set.
            _threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 等待采集完成(无用函数)
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(Int32 timeout = -1)
        {
            // Returns true at once, whatever the timeout, without asking the driver.
            return true;
        }        

        /// <summary>
        /// 启动AI任务
        /// </summary>
        public void Start()
        {
            // Configuration is sent in a fixed order, and each step throws on the first failure
            // before the hardware is started.
            int result = 0;

            // Validates channels, rate, finite sample counts and the analog trigger source before
            // any driver call.
            CheckParam();

            //启用AI通道
            result = ConfigChannels();
            // ConfigChannels must run before GetChannelGain and the scaling code, which all assume
            // the same Channels order.
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //计算通道增益
            result = GetChannelGain();
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //设置工作模式
            result = ConfigMode();
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //设置时钟
            result = ConfigClock();
            // ConfigClock can replace SampleRate with the external clock's expected rate, so it
            // must run before ConfigSampleRate sends the rate.
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Sends the requested rate; the driver's achieved rate goes to _actualSampleRate.
            result = ConfigSampleRate();
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // In non-finite modes SamplesToAcquire is still sent and can be -1.
            result = ConfigSampleToAcquire();
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Trigger type, retrigger count, pretrigger samples and the start or reference trigger
            // source are set here.
            result = ConfigTigger();
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Sends the DisableCalibration choice; the return value is not checked.
            result = JY5310Import.PRITATIX_DisableAICalibration(_devHandle.Handle, _disableCalibration);

            // Sync topology picks a device property value and the signal routings; master and
            // slave also force the digital trigger delay off whatever the caller set.
            if (Sync.Topology == SyncTopology.Master)
            {
                _disableDigitalTriggerDelay = true;
                result = JY5310Import.PRITATIX_SetDeviceProperty(_devHandle.Handle, 1);
                if (result < 0)
                    throw new JYDriverException(result);
                if (Trigger.Mode == AITriggerMode.Start && Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    // For a master, the chosen trigger routing value is shifted down by 0x40 and
                    // routed for a start trigger here, or for a reference trigger in the branch
                    // below.
                    result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, 11, (int)Sync.TriggerRouting - 0x40);
                    if (result < 0)
                        throw new JYDriverException(result);
                }
                else if (Trigger.Mode == AITriggerMode.Reference && Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, 12, (int)Sync.TriggerRouting - 0x40);
                    if (result < 0)
                        throw new JYDriverException(result);
                }

                // A master always routes its pulse output, even when no trigger routing is chosen.
                result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, 56, (int) Sync.PulseRouting - 0x40);
                if (result < 0)
                    throw new JYDriverException(result);
            }
            else if (Sync.Topology == SyncTopology.Slave)
            {
                _disableDigitalTriggerDelay = true;
                // A slave takes its start or reference trigger as a digital trigger from the
                // routed line; only the last call's result in each branch is checked.
                result = JY5310Import.PRITATIX_SetDeviceProperty(_devHandle.Handle, 3);
                if (result < 0)
                    throw new JYDriverException(result);
                if (Trigger.Mode == AITriggerMode.Start)
                {
                    result = JY5310Import.PRITATIX_AI_SetStartTriggerType(_devHandle.Handle, 1);
                    result = JY5310Import.PRITATIX_AI_SetDigitalStartTrigger(_devHandle.Handle,
                        (int)Sync.TriggerRouting, 0);
                    result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, (int)Sync.TriggerRouting,
                        8);
                    if (result < 0)
                        throw new JYDriverException(result);
                }
                else if (Trigger.Mode == AITriggerMode.Reference)
                {
                    result = JY5310Import.PRITATIX_AI_SetReferenceTriggerType(_devHandle.Handle,
                        1);
                    result = JY5310Import.PRITATIX_AI_SetDigitalReferenceTrigger(_devHandle.Handle,
                        (int)Sync.TriggerRouting, 0);
                    result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, (int)Sync.TriggerRouting,
                        9);
                    if (result < 0)
                        throw new JYDriverException(result);
                }

                // A slave routes the incoming pulse line as well.
                result = JY5310Import.PRITATIX_SignalRouting(_devHandle.Handle, (int)Sync.PulseRouting,
                    35);
                if (result < 0)
                    throw new JYDriverException(result);
            }
            else
            {
                // Without a sync topology the device property is set to 0.
                result = JY5310Import.PRITATIX_SetDeviceProperty(_devHandle.Handle, 0);
                if (result < 0)
                    throw new JYDriverException(result);
            }
            // Sent after the topology block because that block may have changed
            // _disableDigitalTriggerDelay.
            result = JY5310Import.PRITATIX_DisableDigitalTriggerDelay(_devHandle.Handle, _disableDigitalTriggerDelay);

            // Exported signals are armed before the acquisition starts; Stop and a failed record
            // setup reset them.
            SignalExport.Arm();
       
            // The hardware starts here; the record setup below runs only after this succeeds.
            result = JY5310Import.PRITATIX_AI_Start(_devHandle.Handle);
            if (result != SolbeNorCode.Success)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //记录模式，建立预览缓存线程 设置参数          
            if (Mode == AIMode.Record)
            {
                // Exceptions left from an earlier recording are cleared so they do not come up
                // during this one.
                _threadException.ClearThreadExceptions();
                // A new mutex is created on every Record-mode Start.
                _previewBufferLock = new Mutex();
                // One block is a tenth of a second per channel, taken from the achievable rate. At
                // 100,000 Hz that is 10,000 samples per channel per block, and at least one sample,
                // so a rate below 10 Hz still records.
                _recordBlockSize = Math.Max((int)(Math.Floor(this.SampleRate / 10)), 1);
                //创建为预览数据创建的节流缓存
                _circularBuffer = new VALDERIX.CircularBufferEx<Int16>((int)this.SampleRate * Channels.Count * 2); //预览数据，留足两秒的数据量
                this._RecordDataLength = (UInt64)(this.SampleRate * Record.Length);            //需要记录的数据长度
                _WriteDateLength = 0;
                // The record file is created only after the hardware has started; creation failure
                // undoes the start and rethrows.
                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // A file that cannot be created fails Start, so the started hardware is stopped again.
                    SignalExport.Reset();
                    JY5310Import.PRITATIX_AI_Stop(_devHandle.Handle);
                    throw;
                }
                // Both threads are created here but started only after the buffers they share
                // exist.
                _thdReadData = new Thread(ReadDataThread);
                _thdWriteDataFile = new Thread(WriteFileThread);

                // With 100,000 Hz and 4 channels a block holds 10,000 × 4 = 40,000 raw samples.
                _blockBuffer = new Int16[_recordBlockSize * Channels.Count];
                // The file queue is sized to one second of interleaved samples at the achievable
                // rate.
                _dataBuffer = new VALDERIX.CircularBufferEx<Int16>((int)this.SampleRate * Channels.Count);
                // RecordDone must be true before either thread starts, because each loop exits as
                // soon as it sees it false.
                RecordDone = true;           
                // The writer starts before the reader, so it is already polling when the first
                // block arrives.
                _thdWriteDataFile.Start();
                _thdReadData.Start();
            }
            // Marked started only after every step succeeded; registering by hash code lets Stop
            // unregister the same task.
            _aiStarted = true;
            Device.AddRuningTask(GetHashCode());
        }

        /// <summary>
        /// 发送软件触发信号
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            // Outside a running task the call returns without doing anything; the trigger mode is
            // passed so the driver fires a start or reference trigger.
            if (_aiStarted)
            {
                result = JY5310Import.PRITATIX_AI_SendSoftTrigger(_devHandle.Handle, (int)Trigger.Mode);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
            }
        }

        /// <summary>
        /// 停止AI任务
        /// </summary>
        public void Stop()
        {
            int result = 0;
            // Exported signals are reset and the task unregistered even if the task never started.
            SignalExport.Reset();
            Device.RemoveRuningTask(GetHashCode());

            // Clearing RecordDone makes both threads leave their loops; the writer's finally block
            // then closes the file.
            if (Mode == AIMode.Record)
            {
                RecordDone = false;
                if (_thdWriteDataFile != null && _thdWriteDataFile.IsAlive)
                {
                    // Each thread gets up to 30 seconds to finish; a thread still running after
                    // that is aborted and logged.
                    if (!_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }
                if (_thdReadData != null && _thdReadData.IsAlive)
                {
                    if (!_thdReadData.Join(30000))
                    {
                        _thdReadData.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "ReadData Thread Exit Abnormally...");
                    }
                }
                // Record buffers are dropped only after both threads have ended, since both
                // threads use them.
                _blockBuffer = null;
                _dataBuffer = null;
                _circularBuffer?.Clear();
            }
            // The hardware is stopped only after the record threads have ended. _aiStarted is
            // cleared before the driver call, so a failing stop still leaves the task marked
            // stopped.
            if (_aiStarted)
            {
                {
                    _aiStarted = false;
                    result = JY5310Import.PRITATIX_AI_Stop(_devHandle.Handle);
                    if (result != SolbeNorCode.Success)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }                   
                }
            }
            // A full collection runs after every Stop.
            GC.Collect();
        }
        #endregion

        #region 几何比较类，为通道列表进行排序使用
        /// <summary>
        /// Orders channels by ascending ChannelID.
        /// </summary>
        private class ChannelComparer : IComparer<AIChannel>
        {
            public int Compare(AIChannel x, AIChannel y)
            {
                if (x.ChannelID <= y.ChannelID)
                {
                    return -1;
                }
                else { return 1; }
            }
        }
        #endregion

        #region destruct function and private method
        ~JY5310AITask()
        {
        }

        /// <summary>
        /// 参数检查
        /// </summary>
        private void CheckParam()
        {
            // Between 1 and 16 channels are accepted.
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be less than or equal to 0");
            }
            if (Channels.Count > 16)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be greater than 16");
            }
            if (_adjustedSampleRate <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Sampling rate cannot be less than 0");
            }

            // The requested rate must be positive and at most the device's MaxSampleRate.
            if (_adjustedSampleRate > _devHandle.MaxSampleRate)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Sampling rate exceeds limit");
            }
            // Finite mode needs a positive count whose total over all channels fits the device's
            // AI buffer; 1,000,000 samples with 4 channels needs room for 4,000,000.
            if (Mode == AIMode.Finite)
            {
                if (SamplesToAcquire <= 0)
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "Finite mode sampleToAcquire cannot be zero");
                }

                if (SamplesToAcquire * Channels.Count > _devHandle.AIBufferSize)
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "Finite mode sampleToAcquire exceeds limit");
                }
                // Pretrigger samples cannot exceed the finite count.
                if (Trigger.PreTriggerSamples > SamplesToAcquire)
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of pre trigger points cannot be greater than the limited number of acquisition points");
                }             

            }

            //判断内模拟触发的通道是否已添加
            if ((Trigger.Type == AITriggerType.Analog) && (Channels.FindIndex(t => t.ChannelID == (int)Trigger.Analog.Source) < 0))      //内理模拟触发
            {
                // An analog trigger's source must be among the added channels, since it is matched
                // against ChannelID.
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel not added, cannot as analog trigger source");
            }
        }

        /// <summary>
        /// 启用AI通道
        /// </summary>
        /// <returns></returns>
        private int ConfigChannels()
        {
            int result = 0;
            // CheckParam already rejects an empty list, so -1 here is only a fallback result.
            if (Channels.Count <= 0)
            {
                return -1;
            }
            // The arrays are reused while the channel count stays the same and reallocated when it
            // changes.
            if (channels == null || channels.Length != Channels.Count)
                channels = new char[Channels.Count];
            if (lowRegion == null || lowRegion.Length != Channels.Count)
                lowRegion = new double[Channels.Count];
            if (higiRegion == null || higiRegion.Length != Channels.Count)
                higiRegion = new double[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                // Each channel ID is carried as a char whose code equals the ID, which is the form
                // the driver call takes.
                channels[i] = (char)Channels[i].ChannelID;
                lowRegion[i] = Channels[i].RangeLow;
                higiRegion[i] = Channels[i].RangeHigh;
            }
            result = JY5310Import.PRITATIX_AI_EnableChannel(
                _devHandle.Handle,
                (uint)Channels.Count,
                channels,
                lowRegion,
                higiRegion);
            return result;
        }

        /// <summary>
        /// 设置采集通道的可读量程
        /// </summary>
        /// <returns></returns>
        private int GetChannelGain()
        {
            // One gain per channel in list order, so index k here matches column k in
            // rawDataScale.
            if (_channelGain == null || _channelGain.Length != Channels.Count)
                _channelGain = new double[Channels.Count];
            for (int i = 0; i < Channels.Count; i++)
            {
                // The tightest of the four ranges that contains both limits wins: a channel set to
                // -3..3 V fails ±1 and ±2, fits ±5, and gets 5.42.
                if (Channels[i].RangeLow >= -1 && Channels[i].RangeHigh <= 1)
                {
                    _channelGain[i] = 1.08;
                }
                else if (Channels[i].RangeLow >= -2 && Channels[i].RangeHigh <= 2)
                {
                    _channelGain[i] = 2.17;
                }
                else if (Channels[i].RangeLow >= -5 && Channels[i].RangeHigh <= 5)
                {
                    _channelGain[i] = 5.42;
                }
                else
                {
                    // Any range wider than ±5 V, including the default ±10 V, gets 10.83.
                    _channelGain[i] = 10.83;
                }
            }
            return SolbeNorCode.Success;
        }

        /// <summary>
        /// 配置AI工作模式
        /// </summary>
        /// <returns></returns>
        private int ConfigMode()
        {
            // Record streams like Continuous at the driver level, so both map to 1; a mode not
            // listed keeps the previous _mode value.
            switch (Mode)
            {
                case AIMode.Continuous:
                    _mode = 1;
                    break;
                case AIMode.Record:
                    _mode = 1;
                    break;
                case AIMode.Finite:
                    _mode = 0;
                    break;
                default:
                    break;
            }
            return JY5310Import.PRITATIX_AI_SetMode(_devHandle.Handle, (uint)_mode);
        }

        /// <summary>
        /// 配置模拟输入时钟
        /// </summary>
        /// <returns></returns>
        private int ConfigClock()
        {
            // With an external clock the requested rate becomes the clock's expected rate, so
            // SampleRate and the record sizes follow that value.
            if (SampleClock.Source == AISampleClockSource.External)
            {
                SampleRate = SampleClock.External.ExpectedRate;
            }
            // The external terminal and expected rate are sent even for the internal source.
            return JY5310Import.PRITATIX_AI_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source,
                (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
        }

        /// <summary>
        /// 配置AI采集速度
        /// </summary>
        /// <returns></returns>
        private int ConfigSampleRate()
        {
            return JY5310Import.PRITATIX_AI_SetSampleRate(_devHandle.Handle, this._adjustedSampleRate, out _actualSampleRate);
        }

        /// <summary>
        /// 配置AI总采样点
        /// </summary>
        /// <returns></returns>
        private int ConfigSampleToAcquire()
        {
            // The value is cast to uint, so -1 reaches the driver as UInt32.MaxValue.
            return JY5310Import.PRITATIX_AI_SetSamplesToAcquire(_devHandle.Handle, (uint)SamplesToAcquire);
        }
                
        /// <summary>
        /// 配置AI触发建立参数
        /// </summary>
        /// <returns></returns>
        private int ConfigTigger()
        {
            // Driver results are combined with bitwise OR, so the result is nonzero if any call
            // returned nonzero, and Start treats that as a failure.
            int result = 0;
            UInt64 reTriggerCount;
            // A negative retrigger count becomes UInt64.MaxValue for the driver.
            if (Trigger.ReTriggerCount < 0)           
                reTriggerCount = UInt64.MaxValue;
            else
                reTriggerCount = (ulong)Trigger.ReTriggerCount;

            result |= JY5310Import.PRITATIX_AI_SetReTriggerCount(_devHandle.Handle, reTriggerCount);
            result |= JY5310Import.PRITATIX_AI_SetPreTriggerSamples(_devHandle.Handle, Trigger.PreTriggerSamples);            
            // Mode Start sets the start trigger type; every other mode sets the reference trigger
            // type.
            if (Trigger.Mode == AITriggerMode.Start)
            {
                result |= JY5310Import.PRITATIX_AI_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
            }
            else
            {
                result |= JY5310Import.PRITATIX_AI_SetReferenceTriggerType(_devHandle.Handle, (int)Trigger.Type);
            }
            // An immediate trigger needs no source, so the method returns after setting type,
            // retrigger and pretrigger.
            if (Trigger.Type == AITriggerType.Immediate) return result;

            if (Trigger.Mode == AITriggerMode.Start)
            {
                //开始数字触发
                if (Trigger.Type == AITriggerType.Digital)
                {
                    // Digital start trigger: source line and edge.
                    result |= JY5310Import.PRITATIX_AI_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                //模拟触发开始
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    // An analog trigger uses one of three comparators, edge, hysteresis or window,
                    // each with its own thresholds; any other comparator value sets nothing.
                    switch (Trigger.Analog.Comparator)
                    {                        
                        case AIAnalogTriggerComparator.Edge:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogEdgeStartTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogHysteresisStartTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope,
                                Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogWindowStartTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold,
                                Trigger.Analog.Window.LowThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // The reference branch mirrors the start branch with the reference-trigger driver
                // calls.
                if (Trigger.Type == AITriggerType.Digital)
                {
                    result |= JY5310Import.PRITATIX_AI_SetDigitalReferenceTrigger(_devHandle.Handle,
                       (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogEdgeReferenceTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogHysteresisReferenceTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope,
                                Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= JY5310Import.PRITATIX_AI_SetAnalogWindowReferenceTrigger(_devHandle.Handle,
                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold,
                                Trigger.Analog.Window.LowThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 采集数据换算
        /// </summary>
        /// <param name="originalData"></param>
        /// <param name="scaleData"></param>
        private void ScaleData(Int16[] originalData, ref Double[] scaleData)
        {
            // The flat array is interleaved, so sample i belongs to channel i % count; with 3
            // channels, index 7 is channel 1.
            for (int i = 0; i < originalData.Length; i++)
            {
                // This uses the same gain table as GetChannelGain, chosen from the range of the
                // channel that each interleaved sample belongs to.
                int ch = i % Channels.Count;
                // Same range tests and gains as GetChannelGain; dividing by 32767 makes full-scale
                // code 32767 equal the gain in volts.
                if (1 >= Channels[ch].RangeHigh && -1 <= Channels[ch].RangeLow)
                {
                    scaleData[i] = (originalData[i] / 32767.0) * 1.08;
                }
                else if (2 >= Channels[ch].RangeHigh && -2 <= Channels[ch].RangeLow)
                {
                    scaleData[i] = (originalData[i] / 32767.0) * 2.17;
                }
                else if (5 >= Channels[ch].RangeHigh && -5 <= Channels[ch].RangeLow)
                {
                    scaleData[i] = (originalData[i] / 32767.0) * 5.42;
                }
                else
                {
                    scaleData[i] = (originalData[i] / 32767.0) * 10.83;
                }
            }
        }

        /// <summary>
        /// 采集数据换算
        /// </summary>
        /// <param name="originalData"></param>
        /// <param name="scaleData"></param>
        private void ScaleData(Int16[,] originalData, ref Double[,] scaleData)
        {
            // One column per channel: the gain is chosen once per column and applied to every row
            // of it.
            for (int ch = 0; ch < originalData.GetLength(1); ch++)
            {
                if (1 >= Channels[ch].RangeHigh && -1 <= Channels[ch].RangeLow)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, ch] = (originalData[i, ch] / 32767.0) * 1.08;
                    }
                }
                else if (2 >= Channels[ch].RangeHigh && -2 <= Channels[ch].RangeLow)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, ch] = (originalData[i, ch] / 32767.0) * 2.17;
                    }
                }
                else if (5 >= Channels[ch].RangeHigh && -5 <= Channels[ch].RangeLow)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, ch] = (originalData[i, ch] / 32767.0) * 5.42;
                    }
                }
                else
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, ch] = (originalData[i, ch] / 32767.0) * 10.83;
                    }
                }
            }
        }
        /// <summary>
        /// Converts interleaved raw codes to volts, one output row per sample time, spreading the
        /// rows over all processors.
        /// </summary>
        private void rawDataScale(short[] rawData, double[,] scaleData)
        {
            int chnCount = Channels.Count;
            // The row count comes from scaleData, so rawData must hold at least rows × channels
            // values.
            int sampleRead = scaleData.GetLength(0);
            var paraOpts = new ParallelOptions()
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleRead, paraOpts, (sampleIndex) =>
            {
                // Row i starts at raw index i × channels; with 3 channels, row 2 reads raw values
                // 6, 7 and 8.
                int dataIndex = sampleIndex * chnCount;
                for (int k = 0; k < chnCount; k++)
                {
                    // Each row writes only its own cells, so the parallel rows never share output.
                    scaleData[sampleIndex, k] = rawData[dataIndex++] / 32767.0 * _channelGain[k];
                }
            });
        }

        private void rawDataScale(short[] rawData, double[] scaleData)
        {
            int chnCount = Channels.Count;
            int sampleRead = scaleData.GetLength(0);
            var paraOpts = new ParallelOptions()
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleRead, paraOpts, (sampleIndex) =>
            {
                int dataIndex = sampleIndex * chnCount;
                for (int k = 0; k < chnCount; k++)
                {
                    scaleData[sampleIndex] = rawData[dataIndex++] / 32767.0 * _channelGain[k];
                }
            });
        }
        /// <summary>
        /// 线程读取数据（用于连续采集记录模式下）
        /// </summary>

        private void ReadDataThread()
        {
            // Runs on its own thread in Record mode and ends when recording is finished, a driver
            // read fails, an exception is caught or RecordDone is cleared.
            int result = 0;
            UInt32 samplesPerChannelRead = 0;
            UInt64 hasRecordedLength = 0;
            UInt64 numOfScanDone = 0;
            bool overflow = false;
            bool needRecorded = true;
            while (needRecorded && RecordDone)
            {
                try
                {
                    // Polls the driver's count of samples per channel; a read happens only once a
                    // whole block is available, so every read fills _blockBuffer completely.
                    JY5310Import.PRITATIX_AI_CheckBufferStatus(_devHandle.Handle, out numOfScanDone, out overflow);
                    if (numOfScanDone >= (UInt64)_recordBlockSize)
                    {
                        // Reads exactly one block, waiting up to 10 seconds.
                        result =
                            JY5310Import.PRITATIX_AI_ReadRawData(_devHandle.Handle, _blockBuffer, (uint)_recordBlockSize, 10000, out samplesPerChannelRead);
                        // A failed read ends the thread and leaves an exception for the preview
                        // and status calls to throw.
                        if (result != SolbeNorCode.Success)
                        {
                            needRecorded = false;
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "read overrun"));
                        }
                        else
                        {
                            // The block is queued for the file only while the file queue holds
                            // fewer than 50,000,000 samples per channel in total; past that the
                            // block is not written.
                            if ((UInt64)_dataBuffer.NumOfElement + (UInt64)(this._recordBlockSize * Channels.Count) < (UInt64)50000000 * (UInt64)Channels.Count)
                            {
                                _dataBuffer.Enqueue(_blockBuffer);
                            }
                        }

                        //线程原子锁，为再缓存一个单位的数据空间
                        if ((_circularBuffer.CurrentCapacity >= _blockBuffer.Length) && (_previewBufferLock.WaitOne(1)))
                        {
                            // Preview gets the block only if the preview queue has room and the
                            // mutex is free within 1 ms; otherwise the preview skips it.
                            _circularBuffer.Enqueue(_blockBuffer, 0, _recordBlockSize * Channels.Count);
                            _previewBufferLock.ReleaseMutex();
                        }
                        // Counts samples per channel read from the driver; a finite recording
                        // stops reading once this reaches _RecordDataLength.
                        hasRecordedLength += (UInt64)(_recordBlockSize);
                    }
                    else
                    {
                        // Not enough data for a block yet, so it sleeps 1 ms before polling again.
                        Thread.Sleep(1);
                    }
                    // With 100,000 Hz and a Record.Length of 2, the target is 200,000 samples per
                    // channel, reached after 20 blocks of 10,000.
                    if (Record.Mode == RecordMode.Finite && hasRecordedLength >= this._RecordDataLength)
                    {
                        needRecorded = false;
                    }
                }
                catch (Exception)
                {
                    needRecorded = false;
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "wirte overflow, please improve wirte file speed!"));
                }               
            }
        }

        /// <summary>
        /// 记录文件写入线程
        /// </summary>
        private void WriteFileThread()
        {
            // Byte buffer for one block: samples per channel × 2 bytes × channels, which is 80,000
            // bytes for 10,000 samples and 4 channels.
            byte[] tempBuffer = new byte[_recordBlockSize * 2 * Channels.Count];
            // The buffer is pinned so the queue can dequeue Int16 values straight into it through
            // a raw pointer; it is freed in the finally block.
            GCHandle bufferHandle = GCHandle.Alloc(tempBuffer, GCHandleType.Pinned);           
            IntPtr pDataToDequeue = bufferHandle.AddrOfPinnedObject();
            // This loop exits only when RecordDone is cleared, either here after a FiniteSamples
            // record completes, by Stop, or when a file write fails.
            try
            {
            while (RecordDone)
            {        
                // Finite recording: write whole blocks until the written length reaches the
                // target, then clear RecordDone.
                if (Record.Mode == RecordMode.Finite)         //记录数量结束后退出
                {
                    // Only whole blocks are written, so the file always holds complete interleaved
                    // scans.
                    if ((ulong)_dataBuffer.NumOfElement >= (ulong)_recordBlockSize * (ulong)Channels.Count)
                    {
                        _dataBuffer.Dequeue(pDataToDequeue, 0, _recordBlockSize * Channels.Count);
                        WriteDataToFile(tempBuffer, 0, _recordBlockSize * Channels.Count * 2);
                        this._WriteDateLength += (UInt64)(_recordBlockSize);
                        if (this._WriteDateLength >= this._RecordDataLength)
                        {
                            RecordDone = false;
                            // The final block can pass the target, and the count is clamped so
                            // GetRecordStatus reports exactly the requested length.
                            this._WriteDateLength = this._RecordDataLength;
                        }
                    }
                }
                else                //外部采集停止方式，继续循环读文件缓存                   
                {
                    // Non-finite recording writes whole blocks until Stop clears RecordDone and
                    // sleeps 10 ms while less than a block is queued.
                    if ((ulong)_dataBuffer.NumOfElement >= (ulong)(_recordBlockSize * Channels.Count))
                    {
                        _dataBuffer.Dequeue(pDataToDequeue, 0, _recordBlockSize * Channels.Count);
                        WriteDataToFile(tempBuffer, 0, _recordBlockSize * Channels.Count * 2);
                        this._WriteDateLength += (UInt64)(this._recordBlockSize);
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                    continue;
                }
            }
            }
            catch (Exception ex)
            {
                // A failed write ends the recording, and the error is kept with the thread
                // exceptions.
                RecordDone = false;
                // The write error's message is kept so the next preview or status call throws it.
                _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, ex.Message));
            }
            finally
            {
                // The file is closed, the preview queue emptied and the buffer unpinned only after
                // the loop ends, so Stop must clear RecordDone for this to run.
                CloseRecordFile();
                // Empties the preview queue once recording has ended.
                _circularBuffer.Clear();
                bufferHandle.Free();
                tempBuffer = null;
                GC.Collect(2);
            }
        }

        /// <summary>
        /// 创建记录文件
        /// </summary>       
        private int CreateRecordFile()
        {
            // Sharing read, write and delete lets other processes open the file while recording.
            // Create replaces an existing file, so it starts empty.
            recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete
                    , IntPtr.Zero, FileMode.Create, (int)0, IntPtr.Zero);
            // The handle from CreateFile is wrapped in a FileStream that is used only for writing.
            _fs = new FileStream(recordFileHandle, FileAccess.Write);
            return SolbeNorCode.Success;
        }

        /// <summary>
        /// Native handle of the record file, closed after the stream in CloseRecordFile.
        /// </summary>
        private SafeFileHandle recordFileHandle;

        /// <summary>
        /// 写入数据到文件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            // count is in bytes; the writer passes a whole block starting at index 0.
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            // The write goes straight to the stream, and any I/O exception passes up to the writer
            // thread's catch.
            _fs.Write(data, index, count);
            return SolbeNorCode.Success;
        }

        /// <summary>
        /// 关闭存储文件
        /// </summary>        
        private int CloseRecordFile()
        {
            // The stream is closed before the handle, and errors from either close are swallowed
            // so the writer thread's cleanup goes on.
            try
            {
                _fs.Close();
                recordFileHandle.Close();
            }
            catch
            { }
            return SolbeNorCode.Success;
        }
        #endregion
    }
}
