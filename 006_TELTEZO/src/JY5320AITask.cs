/*
 * Runs one analog-input acquisition on a TELTEZO card through the JY5320Import driver calls.
 * Callers add channels and set mode, rate, clock, trigger and sync; Start then pushes those
 * settings to the hardware in a fixed order and starts it. Data comes back synchronously through
 * the ReadData and ReadRawData overloads, which turn raw counts into volts with per-channel
 * full-scale gains, or, in Record mode, through two worker threads: one pulls fixed-size blocks
 * from the driver into a disk queue and a small preview ring, and the other drains the queue into
 * a file. The preview ring is shared with GetRecordPreviewData under a Mutex, and worker failures
 * are stored and rethrown on the caller's thread. Stop ends the threads before it stops the
 * hardware.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Threading;

using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace TELTEZO
{
    /// <summary>
    /// Task object for one analog-input acquisition on a TELTEZO card. It covers configure, start,
    /// read or stream to disk, and stop, with optional master/slave sync.
    /// </summary>
    public sealed class JY5320AITask
    {
        #region 属性变量
        /// <summary>
        /// Device object found by slot number or board name; every driver call passes its Handle,
        /// and its SubCardADCType selects the 32-bit (type 0) or 16-bit sample path throughout the
        /// class.
        /// </summary>
        private JY5320Device _deviceHandle;
        /// <summary>
        /// Set as the last step of a successful Start and cleared by Stop before the driver stop
        /// call. Read methods refuse to run while it is false, and the channel methods refuse to
        /// run while it is true.
        /// </summary>
        private bool _aiStarted;
        /// <summary>
        /// Receives the rate the driver reports back in ConfigSampleRate; the SampleRate getter
        /// computes its own value from the board clock instead.
        /// </summary>
        private double _actualSampleRate;
        /// <summary>
        /// Samples per channel a finite recording should hold, set in Start as SampleRate times
        /// Record.Length.
        /// </summary>
        private ulong _recordDataLength;
        /// <summary>
        /// Samples per channel written to the record file so far. The writer thread adds one block
        /// per write, and GetRecordStatus reads it.
        /// </summary>
        private ulong _writeDateLength;
        /// <summary>
        /// True while the record threads should keep looping. Start sets it before launching them;
        /// Stop clears it, and so does the writer thread once a finite recording reaches its
        /// length, which also ends the reader's loop.
        /// </summary>
        private bool _recordDone;

        /// <summary>
        /// Only one buffer of each U32/U16 pair is allocated in a given Start, chosen by
        /// SubCardADCType; the other stays null or keeps its old contents.
        /// </summary>
        private VALDERIX.CircularBufferEx<int> _circularBuffer_U32;//硬盘数据回放时预览的数据缓冲区
        private VALDERIX.CircularBufferEx<int> _dataBuffer_U32;//外部数据缓冲区
        private VALDERIX.CircularBufferEx<short> _circularBuffer_U16;//硬盘数据回放时预览的数据缓冲区
        private VALDERIX.CircularBufferEx<short> _dataBuffer_U16;//外部数据缓冲区
        /// <summary>
        /// One block of interleaved samples (_recordBlockSize per channel), reused by the reader
        /// thread for each driver read.
        /// </summary>
        private int[] _blockBuffer_U32;//数据块缓冲区
        private short[] _blockBuffer_U16;//数据块缓冲区
        /// <summary>
        /// The writer thread runs WriteFileThread and owns the file; Stop waits up to 30 s for it.
        /// </summary>
        private Thread _thdWriteDataFile;//实时存盘线程
        /// <summary>
        /// The reader thread runs ReadDataThread; Stop waits for it without a time limit.
        /// </summary>
        private Thread _thdReadData;//读数据线程
        /// <summary>
        /// Guards the preview ring between the reader thread and GetRecordPreviewData. Each
        /// record-mode Start creates a new one.
        /// </summary>
        private Mutex _previewBufferLock;
        /// <summary>
        /// Wraps recordFileHandle. Created in CreateRecordFile, written only by the writer thread
        /// and closed by it on exit.
        /// </summary>
        private FileStream _fs;
        /// <summary>
        /// Samples per channel in one record block; both threads and the buffer sizes in Start
        /// derive from it.
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// Scratch raw buffer for the 32-bit double[,] reads, kept between calls and reallocated
        /// only when the caller's buffer length changes.
        /// </summary>
        private int[] _pBufferInt;

        /// <summary>
        /// The 16-bit counterpart of _pBufferInt, with the same reuse rule.
        /// </summary>
        private short[] _pBufferShort;

        /// <summary>
        /// Collects exceptions raised on the record threads; ClearThreadExceptions runs at each
        /// record Start, and the preview and status calls rethrow through ReportThreadExceptions.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;//线程异常管理

        //通道增益
        private double[] _channelGain;

        /// <summary>
        /// Channel IDs, low limits, high limits and bandwidth codes in the order of Channels,
        /// rebuilt by ConfigChannels and handed together to TELTEZO_AI_EnableChannel.
        /// </summary>
        private char[] channels;
        private double[] lowRegion;
        private double[] higiRegion;
        private int[] bandWidth;

        /// <summary>
        /// Last driver status and the values filled in by TELTEZO_AI_CheckBufferStatus, which the
        /// sample-count properties return.
        /// </summary>
        private int _result;
        private ulong _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
        /// <summary>
        /// Also written by the reader thread's status poll, so it is shared between that thread and
        /// the caller's thread.
        /// </summary>
        private ulong tranferSamples;

        /// <summary>
        /// Channels in the order they were added; that order is the column order of every
        /// multi-channel buffer and the interleave order of raw data.
        /// </summary>
        private List<AIChannel> _channels;
        /// <summary>
        /// Driver mode code chosen in ConfigMode: 0 finite, 1 continuous or record, 2 single point.
        /// </summary>
        private int _mode;
        /// <summary>
        /// Requested sample rate in samples per second per channel, 100000 until changed; the
        /// hardware may run at a slightly different rate (see SampleRate).
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Samples per channel for finite mode, sent to the driver in Start and also the upper
        /// limit for pre-trigger samples.
        /// </summary>
        private int _samplesToAcquire;
        private AISampleClock _sampleClock;
        /// <summary>
        /// Passed to TELTEZO_DisableAICalibration at Start.
        /// </summary>
        private bool _disableCalibration;
        /// <summary>
        /// Passed to TELTEZO_DisableDigitalTriggerDelay at Start; the shown code offers no setter,
        /// so it stays false.
        /// </summary>
        private bool _disableDigitalTriggerDelay;

        /// <summary>
        /// Native handle from CreateFile for the record file; the FileStream in _fs is built on it.
        /// </summary>
        private SafeFileHandle recordFileHandle;

        #endregion

        #region 构造函数
        /// <summary>
        /// Opens the card at a slot; if no device is found the constructor throws. Defaults are
        /// finite mode, 1000 samples per channel, 100000 S/s, internal clock and an immediate start
        /// trigger with no pre-trigger samples.
        /// </summary>
        public JY5320AITask(int slotNumber)
        {
            _deviceHandle = JY5320Device.GetInstance((UInt16)slotNumber);
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            this._channels = new List<AIChannel>();
            this._samplesToAcquire = 1000;
            this._adjustedSampleRate = 100 * 1000;
            this.Mode = AIMode.Finite;
            this._sampleClock = new AISampleClock();
            this.Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0u);
            this.Record = new AIRecord();
            this._disableCalibration = false;
            this._threadException = new JYDriverThreadExceptionManager();
            // The sync settings get a reference back to this task; the export settings get the
            // device.
            this.Sync = new AISync(this);
            this.SignalExport = new AISignalExport(_deviceHandle);
            this._disableDigitalTriggerDelay = false;
            this.Advanced = new AIAdvanced();
        }

        /// <summary>
        /// Same defaults as the slot constructor, but the card is looked up by its alias name.
        /// </summary>
        public JY5320AITask(string boardName)
        {
            _deviceHandle = JY5320Device.GetInstance(boardName);
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }
            this._channels = new List<AIChannel>();
            this._samplesToAcquire = 1000;
            this._adjustedSampleRate = 100 * 1000;
            this.Mode = AIMode.Finite;
            this._sampleClock = new AISampleClock();
            this.Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0u);
            this.Record = new AIRecord();
            this._disableCalibration = false;
            this._threadException = new JYDriverThreadExceptionManager();
            this.Sync = new AISync(this);
            this.SignalExport = new AISignalExport(_deviceHandle);
            this._disableDigitalTriggerDelay = false;
            this.Advanced = new AIAdvanced();
        }
        #endregion

        #region 公共属性
        public JY5320Device Device { get { return _deviceHandle; } }

        /// <summary>
        /// The setter replaces the list without the started check that AddChannel and RemoveChannel
        /// apply.
        /// </summary>
        public List<AIChannel> Channels { get { return _channels; } set { _channels = value; } }

        /// <summary>
        /// Start configures the hardware from Mode and Stop decides from it whether to stop record
        /// threads, so it should stay unchanged between the two calls.
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// Returns the rate the board clock can really produce: the clock is divided by a
        /// whole-number period. With a clock of 80000000 and a request of 300000, the period 266.67
        /// is floored to 266, giving about 300751.9 S/s.
        /// </summary>
        public double SampleRate
        {
            get
            {
                double SamplePeriod = _deviceHandle.BoardClockRate / _adjustedSampleRate;
                UInt32 RealSamplePeriod = (UInt32)Math.Floor(SamplePeriod);
                double realSampleRate = _deviceHandle.BoardClockRate / (double)RealSamplePeriod;
                return realSampleRate;
            }
            set
            {
                // The value is stored before it is checked, and CheckParam tests the stored rate
                // again in Start.
                this._adjustedSampleRate = value;
                if (this._adjustedSampleRate <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate cannot less than or equal to 0");
                }
            }
        }

        /// <summary>
        /// Sent to the driver by ConfigSampleToAcquire and checked against the buffer size only in
        /// finite mode.
        /// </summary>
        public int SamplesToAcquire { get { return _samplesToAcquire; } set { _samplesToAcquire = value; } }

        /// <summary>
        /// Per-channel share of the on-board buffer: a buffer of 1000000 samples with 4 channels
        /// gives 250000. It throws when no channel has been added.
        /// </summary>
        public Int32 BufLenInSamples { get { if (Channels.Count > 0) { return (int)_deviceHandle.AIBufferSize / (Channels.Count); } throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "NoChannelAdded"); } }

        /// <summary>
        /// Zero before Start. In Record mode the driver buffer is drained by the reader thread, so
        /// the count comes from the preview ring instead: 40000 queued elements over 4 channels
        /// reads as 10000.
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                if (this._aiStarted == true)
                {
                    if (Mode != AIMode.Record)
                    {
                        _result = JY5320Import.TELTEZO_AI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out tranferSamples, out _overrun);
                        if (_result != JY5320Constants.NoError)
                        {
                            throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                        }
                    }
                    else
                    {
                        if (_deviceHandle.SubCardADCType == 0) { _availableSamples = (ulong)_circularBuffer_U32.NumOfElement / (ulong)Channels.Count; }
                        else _availableSamples = (ulong)_circularBuffer_U16.NumOfElement / (ulong)Channels.Count;
                    }
                    return this._availableSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// Queries the driver each time; the status result is not turned into an exception here,
        /// unlike AvailableSamples.
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                if (this._aiStarted == true)
                {
                    _result = JY5320Import.TELTEZO_AI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out this._transferedSamples, out _overrun);
                    return this._transferedSamples;
                }
                return 0;
            }
        }

        public AISampleClock SampleClock { get { return _sampleClock; } set { _sampleClock = value; } }

        /// <summary>
        /// Read by CheckParam and ConfigTigger at Start; later changes reach the hardware only on
        /// the next Start.
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// Supplies FilePath, Length and Mode for Record mode; read at Start and by both record
        /// threads.
        /// </summary>
        public AIRecord Record { get; private set; }

        public bool DisableCalibration { get { return _disableCalibration; } set { _disableCalibration = value; } }

        /// <summary>
        /// In master or slave topology Start adds routing calls and, for a slave, replaces the
        /// trigger set from Trigger.
        /// </summary>
        public AISync Sync { get; private set; }

        public AISignalExport SignalExport { get; set; }

        public AIAdvanced Advanced { get; set; }
        #endregion

        #region 基本方法 
        /// <summary>
        /// 添加数据采集通道
        /// </summary>
        /// <param name="chnId">添加采集通道号，0~31，使用-1时添加全部通道</param>
        /// <param name="rangeLow">采集信号的上限。此值以伏为单位且小于或等于 0。</param>
        /// <param name="rangeHigh">采集信号的下限。此值以伏为单位且大于或等于 0。</param>
        /// <param name="bandWidth">设置通道带宽,若设置全部4个通道，则为12.5KHZ</param>
        public void AddChannel(int chnId, double rangeLow = -10, double rangeHigh = 10, AIBandWidth bandWidth = AIBandWidth._25KHz)
        {
            if (this._aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask Has Started ,can't add any more channels");
            }
            if (chnId == -1)
            {
                this.Channels.Clear();
                int maxChn = (int)_deviceHandle.DiffChannelCount;
                for (int i = 0; i < maxChn; i++)
                {
                    AIChannel ch = new AIChannel(i, rangeLow, rangeHigh, bandWidth);
                    this.Channels.Add(ch);
                }
            }
            else
            {
                if (chnId < 0 || chnId >= (int)_deviceHandle.DiffChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Number Parameter Invalid");
                }
                if (this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == chnId; }) >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel ai = new AIChannel(chnId, rangeLow, rangeHigh, bandWidth);
                this.Channels.Add(ai);
            }
        }

        /// <summary>
        /// 添加数据采集通道
        /// </summary>
        /// <param name="chnsId">数据转换通道编号,如:chnsId={0,3,4}表示选择0,3,4通道进行数据转换</param>
        /// <param name="rangeLow">采集信号的上限。此值以伏为单位且小于或等于 0。</param>
        /// <param name="rangeHigh">采集信号的下限。此值以伏为单位且大于或等于 0。</param>
        /// <param name="bandWidth">设置通道带宽,若设置全部4个通道，则为12.5KHZ</param>
        public void AddChannel(int[] chnsId, double rangeLow = -10, double rangeHigh = 10, AIBandWidth bandWidth = AIBandWidth._25KHz)
        {
            if (this._aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask has started. can't add any more channels");
            }
            // Each ID is checked as it is reached, so IDs before a bad or duplicate entry stay
            // added when the exception is thrown.
            foreach (int item in chnsId)
            {
                if ((item < 0) || (item >= (int)this._deviceHandle.DiffChannelCount))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Number Parameter Invalid");
                }
                if (this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == item; }) >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel ai = new AIChannel(item, rangeLow, rangeHigh, bandWidth);
                this.Channels.Add(ai);
            }
        }

        /// <summary>
        /// 添加数据采集通道
        /// </summary>
        /// <param name="chnsId">数据转换通道编号,如:chnsId={0,3,4}表示选择0,3,4通道进行数据转换</param>
        /// <param name="rangeLow">采集信号的上限。此值以伏为单位且小于或等于 0。</param>
        /// <param name="rangeHigh">采集信号的下限。此值以伏为单位且大于或等于 0。</param>
        /// <param name="bandWidth">设置通道带宽</param>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh, AIBandWidth[] bandWidth)
        {
            if (this._aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask has started. can't add any more channels");
            }
            if ((chnsId.Max() >= this._deviceHandle.DiffChannelCount) | chnsId.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The input channel number range is incorrect");
            }
            // A repeated ID inside chnsId is caught by the duplicate check, because its first
            // occurrence has already been added; channels added before it remain.
            for (int i = 0; i < chnsId.Length; i++)
            {
                if (this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == chnsId[i]; }) >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel ai = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i], bandWidth[i]);
                this.Channels.Add(ai);
            }
        }

        /// <summary>
        /// 移除添加的采集通道
        /// </summary>
        /// <param name="chnId">添加采集通道号，0~31；-1时移除全部通道</param>
        public void RemoveChannel(int chnId)
        {
            if (this._aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "Aitask started, cannot delete channel");
            }
            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
            }
            else
            {
                int result = this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == chnId; });
                if (result >= 0)
                {
                    this.Channels.RemoveAt(result);
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The input channel number range is incorrect");
                }
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="samplesPerChannel">读取每个通道个数</param>
        /// <param name="timeout">超时时间，单位：ms</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout = 10000)
        {
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // Type 0 cards deliver 32-bit samples; other types deliver 16-bit ones, and each width
            // has its own scratch buffer and scaling.
            if (_deviceHandle.SubCardADCType == 0)
            {
                if (_pBufferInt == null || _pBufferInt.Length != buf.Length)
                {
                    _pBufferInt = new int[buf.Length];
                }

                // The count read is samplesPerChannel, which the length check above bounds.
                ReadRawData(ref _pBufferInt, samplesPerChannel, timeout);
                // Row count is taken from buf itself, so the scratch buffer must hold rows times
                // channels raw values; it has buf.Length elements, which meets that.
                rawDataScale(_pBufferInt, buf);
            }
            else
            {
                if (_pBufferShort == null || _pBufferShort.Length != buf.Length)
                {
                    _pBufferShort = new short[buf.Length];
                }

                ReadRawData(ref _pBufferShort, samplesPerChannel, timeout);
                rawDataScale(_pBufferShort, buf);
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">用户缓冲区指针</param>
        /// <param name="samplesPerChannel">读取的通道数据点数</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            UInt32 sampleNum = 0;
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            _result = JY5320Import.TELTEZO_AI_ReadData(_deviceHandle.Handle, buf, (uint)samplesPerChannel, timeout, out sampleNum);
            if (_result != JY5320Constants.NoError)
            {
                throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="timeout">超时时间，单位：ms</param>>
        public void ReadData(ref double[,] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            if (_deviceHandle.SubCardADCType == 0)
            {
                if (_pBufferInt == null || _pBufferInt.Length != buf.Length)
                {
                    _pBufferInt = new int[buf.Length];
                }

                // The count comes from buf.Length, so a buffer with more columns than channels
                // reads more rows than buf has and the scaling fills only the rows buf holds.
                ReadRawData(ref _pBufferInt, buf.Length / Channels.Count, timeout);
                rawDataScale(_pBufferInt, buf);
            }
            else
            {
                if (_pBufferShort == null || _pBufferShort.Length != buf.Length)
                {
                    _pBufferShort = new short[buf.Length];
                }

                ReadRawData(ref _pBufferShort, buf.Length / Channels.Count, timeout);
                rawDataScale(_pBufferShort, buf);
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="samplesPerChannel">读取每个通道个数</param>
        /// <param name="timeout">超时时间，单位：ms</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int result = 0;
            UInt32 sampleNum = 0;

            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            result = JY5320Import.TELTEZO_AI_ReadData(_deviceHandle.Handle, buf, (uint)samplesPerChannel, timeout, out sampleNum);

            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        ///  读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="timeout">超时时间，单位：ms</param>
        public void ReadData(ref double[] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // Integer division drops a remainder: 4002 elements with 4 channels reads 1000 per
            // channel and leaves the last two elements untouched.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 读取多个通道数据
        /// /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="samplesPerChannel">读取的通道数据点数</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadRawData(ref short[,] buf, int samplesPerChannel, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            if (buf.GetLength(0) < (samplesPerChannel)
                || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < (samplesPerChannel * Channels.Count))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
                }
            }
            // Data is read into a flat temporary array first and then copied, because the driver
            // call takes a one-dimensional array.
            short[] pData = new short[samplesPerChannel * Channels.Count];
            ReadRawData(ref pData, samplesPerChannel, timeout);

            // Buffer.BlockCopy counts bytes, 2 per short, and treats the 2-D array as row-major
            // memory; flat element k lands at row k / columns and column k % columns, which
            // matches samples by channel when columns equal the channel count.
            Buffer.BlockCopy(pData, 0, buf, 0, pData.Length * 2);
            pData = null;
            System.GC.Collect();
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的原始数据</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadRawData(ref short[,] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // The number of rows is taken as the samples per channel.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">用户缓冲区指针</param>
        /// <param name="samplesPerChannel">读取的通道数据点数</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int result = 0;
            UInt32 sampleNum = 0;

            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            result = JY5320Import.TELTEZO_AI_ReadRawData(_deviceHandle.Handle, buf, (uint)samplesPerChannel, timeout, out sampleNum);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的16位原始数据</param>
        /// <param name="samplesPerChannel">读取每个通道个数</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadRawData(ref short[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int result = 0;
            UInt32 sampleNum = 0;

            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
            }
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            result = JY5320Import.TELTEZO_AI_ReadRawData_U16(_deviceHandle.Handle, buf, (uint)samplesPerChannel, timeout, out sampleNum);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的16位原始数据</param>
        /// <param name="timeout">超时时间，单位：ms</param>
        public void ReadRawData(ref short[] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的原始数据 </param>
        /// <param name="samplesPerChannel">读取的通道数据点数 </param>
        /// <param name="timeout">超时时间，单位:ms </param>
        public void ReadRawData(ref int[,] buf, int samplesPerChannel, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            if (buf.GetLength(0) < (samplesPerChannel)
                || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < (samplesPerChannel * Channels.Count))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
                }
            }
            int[] pData = new int[samplesPerChannel * Channels.Count];
            ReadRawData(ref pData, samplesPerChannel, timeout);

            Buffer.BlockCopy(pData, 0, buf, 0, pData.Length * 4);
            pData = null;
            System.GC.Collect();
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的原始数据</param>
        /// <param name="timeout">超时时间，单位:ms</param>
        public void ReadRawData(ref int[,] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的原始数据 </param>
        /// <param name="samplesPerChannel">读取每个通道个数 </param>
        /// <param name="timeout">超时时间，单位:ms </param>
        public void ReadRawData(ref int[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int result = 0;
            UInt32 sampleNum = 0;

            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
            }
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            result = JY5320Import.TELTEZO_AI_ReadRawData_U32(_deviceHandle.Handle, buf, (uint)samplesPerChannel, timeout, out sampleNum);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取多个通道数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的原始数据 </param>
        /// <param name="timeout">超时时间，单位:ms </param>     
        public void ReadRawData(ref int[] buf, int timeout = 10000)
        {
            if (_aiStarted == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // Samples per channel are buf.Length divided by the channel count, with any remainder
            // ignored.
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 读取单通道数据
        /// </summary>
        /// <param name="readValue">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="channel">通道号： 0~31</param>
        public void ReadSinglePoint(ref double readValue, int channel)
        {
            int result = 0;
            double[] value = new double[1];
            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampeleModeParameterInvalid!");
            }
            if (this._aiStarted == false)
            {
                Start();
            }//started it 
            if (this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == channel; }) < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelNumberParameterInvalid!");
            }
            result = JY5320Import.TELTEZO_AI_ReadSinglePoint(_deviceHandle.Handle, value, channel);
            readValue = value[0];
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取多通道数据
        /// </summary>
        /// <param name="readValues">数据缓冲区，存储转换后的电压值数据</param>
        public void ReadSinglePoint(ref double[] readValues)
        {
            int result = 0;

            // The buffer may be longer than the channel count but not shorter. -1 asks the driver
            // for every added channel.
            if (readValues.Length < this.Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            if (this.Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampeleModeParameterInvalid!");
            }
            if (this._aiStarted == false)
            {
                Start();//started it 
            }
            result = JY5320Import.TELTEZO_AI_ReadSinglePoint(_deviceHandle.Handle, readValues, -1);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }
        #endregion

        #region 硬盘录制模式
        /// <summary>
        /// 硬盘数据回放模式下获取预览数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="samplesPerChannel">读取每个通道个数</param>
        /// <param name="timeout">超时时间，单位：ms，需大于10毫秒</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout = 1000)
        {
            // Failures recorded by the record threads are raised here first, so a dead reader
            // thread surfaces as its own error rather than as a timeout.
            this._threadException.ReportThreadExceptions();
            if (this.Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called in streaming disk mode");
            }

            if (samplesPerChannel <= 0)// 判断参数合法性
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Number of samples per channel must be greater than 0");
            }

            // Rows must cover samplesPerChannel and columns must cover every channel, because
            // ScaleData reads one Channels entry per column.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User cache error! Buffer row = {0}, buffer column = {1}", buf.GetLength(0), buf.GetLength(1));
            }

            System.DateTime start = System.DateTime.Now;
            int timeOutRemain = timeout;
            do
            {
                if (!this._previewBufferLock.WaitOne(timeOutRemain))// 获取写入锁
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }

                if (_deviceHandle.SubCardADCType == 0)
                {
                    // The amount taken is buf.Length, so a buffer with more rows than
                    // samplesPerChannel waits for and consumes all its rows.
                    if (this._circularBuffer_U32.NumOfElement >= buf.Length)
                    {
                        int[,] pData = new int[buf.GetLength(0), buf.GetLength(1)];//读取后的原始数据暂存区
                        this._circularBuffer_U32.Dequeue(ref pData, pData.Length);

                        //防止缩放电压超过界限值，要首先释放 缓存区 锁
                        this._previewBufferLock.ReleaseMutex();

                        // Scaling here picks the full scale from each channel's range on every
                        // call rather than from _channelGain.
                        this.ScaleData(pData, ref buf);
                        pData = null;
                        System.GC.Collect();
                        return;
                    }
                }
                else
                {
                    if (this._circularBuffer_U16.NumOfElement >= buf.Length)
                    {
                        short[,] pData = new short[buf.GetLength(0), buf.GetLength(1)];//读取后的原始数据暂存区
                        this._circularBuffer_U16.Dequeue(ref pData, pData.Length);
                        //防止缩放电压超过界限值，要首先释放 缓存区 锁
                        this._previewBufferLock.ReleaseMutex();
                        this.ScaleData(pData, ref buf);
                        pData = null;
                        System.GC.Collect();
                        return;
                    }
                }
                // Nothing was taken on this pass, so the lock is returned before the next try lets
                // the reader thread add data.
                this._previewBufferLock.ReleaseMutex();

                // Remaining time is measured from the first pass: with timeout 1000 and 300 ms
                // gone, the next wait is 700 ms; at zero or below the loop ends.
                timeOutRemain = timeout - (int)(System.DateTime.Now - start).TotalMilliseconds;

            } while (timeOutRemain > 0);

            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }

        /// <summary>
        /// 硬盘数据回放模式下获取预览数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="timeout">超时时间，单位：ms，需大于10毫秒</param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = 1000)
        {
            // Samples per channel come from the total length, so a 1000x4 buffer with 4 channels
            // asks for 1000.
            this.GetRecordPreviewData(ref buf, buf.Length / this.Channels.Count, timeout);
        }

        /// <summary>
        /// 硬盘数据回放模式下获取预览数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="samplesPerChannel">读取每个通道个数</param>
        /// <param name="timeout">超时时间，单位：ms，需大于10毫秒</param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout = 1000)
        {
            this._threadException.ReportThreadExceptions();
            if (this.Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called in streaming disk mode");
            }

            if (samplesPerChannel <= 0)// 判断参数合法性
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Number of samples per channel must be greater than 0");
            }

            if (buf.Length < (samplesPerChannel * this.Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:the length of buf is not enough");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "the length of buf is not enough");
            }

            System.DateTime start = System.DateTime.Now;
            int timeOutRemain = timeout;
            do
            {
                if (!this._previewBufferLock.WaitOne(timeOutRemain))// 获取写入锁
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
                if (_deviceHandle.SubCardADCType == 0)
                {
                    // As in the 2-D overload, the whole of buf is dequeued, not just
                    // samplesPerChannel times the channel count.
                    if (this._circularBuffer_U32.NumOfElement >= buf.Length)
                    {
                        int[] pData = new int[buf.Length];//读取后的原始数据暂存区
                        this._circularBuffer_U32.Dequeue(ref pData, pData.Length);

                        //防止缩放电压超过界限值，要首先释放 缓存区 锁
                        this._previewBufferLock.ReleaseMutex();

                        // Element i of the flat buffer belongs to channel i modulo the channel
                        // count.
                        this.ScaleData(pData, ref buf);
                        pData = null;
                        System.GC.Collect();
                        return;
                    }
                }
                else
                {
                    if (this._circularBuffer_U16.NumOfElement >= buf.Length)
                    {
                        short[] pData = new short[buf.Length];//读取后的原始数据暂存区
                        this._circularBuffer_U16.Dequeue(ref pData, pData.Length);
                        //防止缩放电压超过界限值，要首先释放 缓存区 锁
                        this._previewBufferLock.ReleaseMutex();
                        this.ScaleData(pData, ref buf);
                        pData = null;
                        System.GC.Collect();
                        return;
                    }
                }
                // Releasing before the retry lets the reader thread add blocks between passes.
                this._previewBufferLock.ReleaseMutex();

                timeOutRemain = timeout - (int)(System.DateTime.Now - start).TotalMilliseconds;

            } while (timeOutRemain > 0);

            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }


        /// <summary>
        /// 硬盘数据回放模式下获取预览数据
        /// </summary>
        /// <param name="buf">数据缓冲区，存储转换后的电压值数据</param>
        /// <param name="timeout">超时时间，单位：ms，需大于10毫秒</param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = 1000)
        {
            // Samples per channel come from buf.Length divided by the channel count.
            this.GetRecordPreviewData(ref buf, buf.Length / this.Channels.Count, timeout);
        }

        /// <summary>
        /// 硬盘录制模式下，检测录制状态
        /// </summary>
        /// <param name="recordedLength">返回已经录制数据个数，如果录制完成后，为录制数据总数，单位：样本</param>
        /// <param name="recordDone">返回录制是否完成的状态</param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            if (this.Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Getrecordstatus() method can only be called in streaming mode");
            }
            recordedLength = this._writeDateLength / this._adjustedSampleRate;//1 SamplesToAcquire* ConvertTime= SamplesToAcquire/_adjustedSampleRate 秒
            recordDone = !this._recordDone;
            // Thread failures are rethrown after both outputs are assigned.
            this._threadException.ReportThreadExceptions();
        }

        public bool WaitUntilDone(int timeout = -1)
        {
            return true;
        }
        #endregion

        #region 操作
        /// <summary>
        /// 配置硬件参数并启动数据采集
        /// </summary>
        public void Start()
        {
            int result = 0;

            // Throws before any driver call, so bad settings leave the hardware untouched.
            CheckParam();//验证参数合法性            
            result = ConfigChannels();//配置数据采集通道参数
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Gains must be computed from the current channel list before any read, because
            // rawDataScale multiplies by them.
            result = GetChannelGain();
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            //配置数据采集模式参数
            result = ConfigMode();
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            //配置数据采集时钟参数
            result = ConfigClock();
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            //配置数据采集采样率参数
            result = ConfigSampleRate();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            //配置数据采集的样本数
            result = ConfigSampleToAcquire();
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            //配置数据采集触发方式参数
            result = ConfigTigger();
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // The DS mode flag is sent as 1 or 0.
            result = JY5320Import.TELTEZO_AI_SetDSMode(_deviceHandle.Handle, (Advanced.DSMode.Enable == true) ? (byte)1 : (byte)0);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5320Import.TELTEZO_DisableAICalibration(_deviceHandle.Handle, _disableCalibration);
            result = JY5320Import.TELTEZO_DisableDigitalTriggerDelay(_deviceHandle.Handle, _disableDigitalTriggerDelay);
            //同步参数

            if (this.Sync.Topology == SyncTopology.Master) //主卡同步
            {
                // Device property 1 for a master, 3 for a slave and 0 for a standalone card.
                result = JY5320Import.TELTEZO_SetDeviceProperty(_deviceHandle.Handle, 1);
                if(result<0)
                {
                    throw new JYDriverException(result);
                }
                // The master exports whichever trigger Trigger.Mode uses, and only when a trigger
                // route is chosen; the PLL reference is exported in either case.
                if (Trigger.Mode == AITriggerMode.Start & Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    result = JY5320Import.TELTEZO_SignalRouting(_deviceHandle.Handle, (int)AISignalRouting.AI_START_TRIGGER_OUT, (int)Sync.TriggerRouting - 8);
                    if (result < 0)
                    {
                        throw new JYDriverException(result);
                    }
                }
                else if (Trigger.Mode == AITriggerMode.Reference & Sync.TriggerRouting != SyncTriggerRouting.NONE)
                {
                    result = JY5320Import.TELTEZO_SignalRouting(_deviceHandle.Handle, (int)AISignalRouting.AI_REFERENCE_TRIGGER_OUT, (int)Sync.TriggerRouting - 8);
                    if (result < 0)
                    {
                        throw new JYDriverException(result);
                    }
                }
                result = JY5320Import.TELTEZO_SignalRouting(_deviceHandle.Handle, (int)AISignalRouting.AI_PLL_RERERENCE_OUT, (int)Sync.PulseRouting - 8);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
            }
            else if (Sync.Topology == SyncTopology.Slave) //从卡同步
            {
                result = JY5320Import.TELTEZO_SetDeviceProperty(_deviceHandle.Handle, 3);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
                // A slave replaces the trigger set by ConfigTigger with a digital trigger on the
                // sync line, falling edge, of the same start or reference kind, so it starts with
                // the master.
                if (Trigger.Mode == AITriggerMode.Start)
                {
                    result = JY5320Import.TELTEZO_AI_SetStartTriggerType(_deviceHandle.Handle, (int)AITriggerType.Digital);
                    result = JY5320Import.TELTEZO_AI_SetDigitalStartTrigger(_deviceHandle.Handle, (int)Sync.TriggerRouting, (int)AITriggerEdge.Falling);
                }
                else if (Trigger.Mode == AITriggerMode.Reference)
                {
                    result = JY5320Import.TELTEZO_AI_SetReferenceTriggerType(_deviceHandle.Handle, (int)AITriggerType.Digital);
                    result = JY5320Import.TELTEZO_AI_SetDigitalReferenceTrigger(_deviceHandle.Handle, (int)Sync.TriggerRouting, (int)AITriggerEdge.Falling);
                }
                // The slave takes its PLL input from the master's pulse route.
                result = JY5320Import.TELTEZO_SignalRouting(_deviceHandle.Handle, (int)Sync.PulseRouting, (int)AISignalRouting.AI_PLL_SWITCHOVER_IN);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
            }
            else
            {
                result = JY5320Import.TELTEZO_SetDeviceProperty(_deviceHandle.Handle, 0);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
            }
            this.SignalExport.Arm();  //选中导出信号            

            // The hardware starts before the record buffers and threads exist; the reader thread
            // begins polling only after they are built.
            result = JY5320Import.TELTEZO_AI_Start(_deviceHandle.Handle);
            if (result != JY5320Constants.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            if (this.Mode == AIMode.Record)//如果是硬盘录制。。。启动数据采集后启动另外两个线程
            {
                this._threadException.ClearThreadExceptions();
                this._previewBufferLock = new Mutex();
                // A record block is a tenth of a second of samples per channel. At an actual
                // 100000 S/s this is 10000 samples, and with 4 channels a block holds 40000
                // elements. It is at least one sample, so a rate below 10 S/s still records.
                _recordBlockSize = Math.Max((int)Math.Floor(this.SampleRate / 10), 1);
                if (_deviceHandle.SubCardADCType == 0)
                {
                    // The preview buffer holds about 0.1 s of interleaved samples, at least one
                    // block. The disk queue below holds about 2 s, which absorbs slow file writes.
                    this._circularBuffer_U32 = new VALDERIX.CircularBufferEx<int>(Math.Max((int)(this.SampleRate * Channels.Count * 0.1), _recordBlockSize * Channels.Count));//缓存0.1秒
                    this._blockBuffer_U32 = new int[_recordBlockSize * Channels.Count];
                    // The disk queue holds about 2 s of data: at 100000 S/s with 4 channels that
                    // is 800000 elements.
                    this._dataBuffer_U32 = new VALDERIX.CircularBufferEx<int>((int)this.SampleRate * Channels.Count * 2);//2秒

                }
                else
                {
                    this._circularBuffer_U16 = new VALDERIX.CircularBufferEx<short>(Math.Max((int)(this.SampleRate * Channels.Count * 0.1), _recordBlockSize * Channels.Count));//缓存0.1秒
                    this._blockBuffer_U16 = new short[_recordBlockSize*Channels.Count];
                    this._dataBuffer_U16 = new VALDERIX.CircularBufferEx<short>((int)this.SampleRate * Channels.Count * 2);//2秒
                }
               
                // With an actual rate of 100000 and a Record.Length of 5 this is 500000 samples
                // per channel.
                _recordDataLength = (ulong)(this.SampleRate * this.Record.Length);//记录数据长度
                _writeDateLength = 0;
                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // A file that cannot be created fails Start, so the started hardware is stopped again.
                    SignalExport.Reset();
                    JY5320Import.TELTEZO_AI_Stop(_deviceHandle.Handle);
                    throw;
                }
                _thdReadData = new Thread(new ThreadStart(this.ReadDataThread));
                _thdWriteDataFile = new Thread(new ThreadStart(this.WriteFileThread));
                // Both thread loops test this flag on entry, so it must be true before either
                // thread starts or they would exit at once.
                _recordDone = true;
                _thdWriteDataFile.Start();
                _thdReadData.Start();
            }
            // Set only after every step succeeded, so a Start that throws leaves the task not
            // started and its channels still editable.
            this._aiStarted = true;
            // Registered by hash code; Stop removes the same code.
            this.Device.AddRuningTask(this.GetHashCode());     //将AI添加到设备资源管理中
        }

        /// <summary>
        /// 发送一个软件触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            if (this._aiStarted)
            {
                result = JY5320Import.TELTEZO_AI_SendSoftTrigger(_deviceHandle.Handle, (int)Trigger.Mode);
                if (result < 0)
                {
                    throw new JYDriverException(result);
                }
            }
        }

        /// <summary>
        /// 停止数据采集
        /// </summary>
        public void Stop()
        {
            int result = 0;
            this.SignalExport.Reset();    //清除导出信号
            this.Device.RemoveRuningTask(this.GetHashCode());//将AI从设备资源管理中移除
            if (this.Mode == AIMode.Record)//如果是硬盘录制，停止存盘线程
            {
                // Clearing the flag ends both thread loops; the writer then closes the record file
                // on its way out.
                this._recordDone = false;
                // The writer gets 30 s to finish its current block and close the file before it is
                // aborted.
                if (this._thdWriteDataFile != null && this._thdWriteDataFile.IsAlive && !this._thdWriteDataFile.Join(30000))
                {
                    this._thdWriteDataFile.Abort();
                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                }
                if (this._thdReadData != null && this._thdReadData.IsAlive)
                {
                    this._thdReadData.Join();
                }

                // Queue and block buffers are dropped, but the preview ring is only emptied.
                if (_deviceHandle.SubCardADCType == 0)
                {
                    this._blockBuffer_U32 = null;
                    this._dataBuffer_U32 = null;
                    this._circularBuffer_U32?.Clear();
                }
                else
                {
                    this._blockBuffer_U16 = null;
                    this._dataBuffer_U16 = null;
                    this._circularBuffer_U16?.Clear();
                }

            }
            if (this._aiStarted == true)
            {
                // The flag is cleared before the driver call, so a failing stop still leaves the
                // task marked as stopped.
                this._aiStarted = false;
                result = JY5320Import.TELTEZO_AI_Stop(_deviceHandle.Handle);
                if (result != JY5320Constants.NoError)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            System.GC.Collect();
        }
        #endregion

        ~JY5320AITask()
        {

        }

        #region 内部方法
        /// <summary>
        /// Rejects an empty or oversized channel list and a rate that is zero, negative or above
        /// the card's maximum. In finite mode SamplesToAcquire must be positive and
        /// SamplesToAcquire times the channel count must fit the on-board buffer: 1000 samples with
        /// 4 channels needs 4000.
        /// </summary>
        private void CheckParam()
        {
            if (this.Channels.Count <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be less than or equal to 0");
            }
            if (this.Channels.Count > 32)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be greater than 16");
            }

            if (this._adjustedSampleRate <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Sampling rate cannot be less than 0");
            }
            if (this._adjustedSampleRate > _deviceHandle.MaxSampleRate)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Sampling rate exceeds limit");
            }
            if (this.Mode == AIMode.Finite)
            {
                if (this.SamplesToAcquire <= 0)
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "Finite mode sampleToAcquire cannot be zero");
                }
                if (this.SamplesToAcquire * this.Channels.Count > (long)_deviceHandle.AIBufferSize)
                {
                    throw new JYDriverException(SolbeNorCode.ErrorParam, "Finite mode sampleToAcquire exceeds limit");
                }
            }
            /*检查模拟触发参数*/
            if ((this.Trigger.Type == AITriggerType.Analog) &&
                (this.Channels.FindIndex((AIChannel t) => { return t.ChannelID == (int)this.Trigger.Analog.Source; }) < 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel not added, cannot as analog trigger source");
            }
            // Applied in every mode, not just finite: pre-trigger samples may not exceed
            // SamplesToAcquire.
            if (this.Trigger.PreTriggerSamples > this.SamplesToAcquire)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of pre trigger points cannot be greater than the limited number of acquisition points");
            }
        }

        /// <summary>
        /// Copies the channel list into four parallel arrays, reused when the count is unchanged,
        /// and enables the channels in one driver call. An empty list returns -1 without calling
        /// the driver.
        /// </summary>
        private int ConfigChannels()
        {
            int result = 0;

            if (this.Channels.Count <= 0)
            {
                return -1;
            }
            if (this.channels == null || this.channels.Length != Channels.Count)
            {
                this.channels = new char[Channels.Count];
            }
            if (this.lowRegion == null || this.lowRegion.Length != Channels.Count)
            {
                this.lowRegion = new double[Channels.Count];
            }
            if (this.higiRegion == null || this.higiRegion.Length != Channels.Count)
            {
                this.higiRegion = new double[Channels.Count];
            }
            if (this.bandWidth == null || this.bandWidth.Length != Channels.Count)
            {
                this.bandWidth = new int[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // Each channel ID is carried as a char code in the array the driver receives.
                this.channels[i] = (char)Channels[i].ChannelID;
                this.lowRegion[i] = Channels[i].RangeLow;
                this.higiRegion[i] = Channels[i].RangeHigh;
                this.bandWidth[i] = (int)Channels[i].BandWidth;
            }

            result = JY5320Import.TELTEZO_AI_EnableChannel(_deviceHandle.Handle, (uint)Channels.Count, channels, lowRegion, higiRegion, bandWidth);
            return result;
        }

        /// <summary>
        /// Maps each channel's range to the smallest full-scale step that contains both limits; the
        /// first match wins. On ADC types 0 and 1 a -3 to +3 V channel skips 2.5 and gets 5.0, and
        /// -0.2 to +3 V also gets 5.0. Other types have only 0.5, 1, 5 and 10.
        /// </summary>
        private int GetChannelGain()
        {
            if (_channelGain == null || _channelGain.Length != Channels.Count)
            {
                _channelGain = new double[Channels.Count];
            }
            if (_deviceHandle.SubCardADCType == 0 || _deviceHandle.SubCardADCType == 1)
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    if (Channels[i].RangeLow >= -0.25 && Channels[i].RangeHigh <= 0.25)
                    {
                        _channelGain[i] = 0.25;
                    }
                    else if (Channels[i].RangeLow >= -0.5 && Channels[i].RangeHigh <= 0.5)
                    {
                        _channelGain[i] = 0.5;
                    }
                    else if (Channels[i].RangeLow >= -1 && Channels[i].RangeHigh <= 1)
                    {
                        _channelGain[i] = 1.0;
                    }
                    else if (Channels[i].RangeLow >= -2.5 && Channels[i].RangeHigh <= 2.5)
                    {
                        _channelGain[i] = 2.0;
                    }
                    else if (Channels[i].RangeLow >= -5 && Channels[i].RangeHigh <= 5)
                    {
                        _channelGain[i] = 5.0;
                    }
                    else
                    {
                        _channelGain[i] = 10.0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    if (Channels[i].RangeLow >= -0.5 && Channels[i].RangeHigh <= 0.5)
                    {
                        _channelGain[i] = 0.5;
                    }
                    else if (Channels[i].RangeLow >= -1 && Channels[i].RangeHigh <= 1)
                    {
                        _channelGain[i] = 1.0;
                    }
                    else if (Channels[i].RangeLow >= -5 && Channels[i].RangeHigh <= 5)
                    {
                        _channelGain[i] = 5.0;
                    }
                    else
                    {
                        _channelGain[i] = 10.0;
                    }
                }
            }
            // Gain selection cannot fail, so this always reports success.
            return JY5320Constants.NoError;
        }

        /// <summary>
        /// Continuous and Record use the same driver mode; Record differs only in the threads Start
        /// adds. A Mode outside the four cases keeps the previous code.
        /// </summary>
        private int ConfigMode()
        {
            switch (this.Mode)
            {
                case AIMode.Continuous: _mode = 1; break;
                case AIMode.Record: _mode = 1; break;
                case AIMode.Finite: _mode = 0; break;
                case AIMode.Single: _mode = 2; break;
                default:
                    break;
            }
            return JY5320Import.TELTEZO_AI_SetMode(_deviceHandle.Handle, (uint)this._mode);
        }

        /// <summary>
        /// With an external clock the expected rate becomes the requested rate through the
        /// SampleRate setter, which throws if it is zero or negative. The terminal and expected
        /// rate are sent for any source.
        /// </summary>
        private int ConfigClock()
        {
            if (this.SampleClock.Source == AISampleClockSource.External)
            {
                this.SampleRate = this.SampleClock.External.ExpectedRate;
            }
            int result = JY5320Import.TELTEZO_AI_SetSampleClock(_deviceHandle.Handle, (int)this.SampleClock.Source, (int)this.SampleClock.External.Terminal, this.SampleClock.External.ExpectedRate);
            return result;
        }

        /// <summary>
        /// The driver returns the rate it set in _actualSampleRate.
        /// </summary>
        private int ConfigSampleRate()
        {
            return JY5320Import.TELTEZO_AI_SetSampleRate(_deviceHandle.Handle, this._adjustedSampleRate, out this._actualSampleRate);
        }

        private int ConfigSampleToAcquire()
        {
            return JY5320Import.TELTEZO_AI_SetSamplesToAcquire(_deviceHandle.Handle, (UInt32)this.SamplesToAcquire);
        }

        /// <summary>
        /// Sends re-trigger count, pre-trigger samples, trigger type and then the source settings
        /// for the digital or analog type. A negative ReTriggerCount becomes UInt64.MaxValue.
        /// </summary>
        private int ConfigTigger()
        {
            int result = 0;
            UInt64 reTriggerCount = 0;
            if (Trigger.ReTriggerCount < 0)
            {
                reTriggerCount = UInt64.MaxValue;
            }
            else
            {
                reTriggerCount = (ulong)Trigger.ReTriggerCount;
            }
            // Driver results are combined with bitwise OR, so any failure leaves bits set, though
            // the combined value may not equal any single driver code.
            result |= JY5320Import.TELTEZO_AI_SetReTriggerCount(_deviceHandle.Handle, reTriggerCount);
            result |= JY5320Import.TELTEZO_AI_SetPreTriggerSamples(_deviceHandle.Handle, this.Trigger.PreTriggerSamples);
            if (this.Trigger.Mode == AITriggerMode.Start)
            {
                result |= JY5320Import.TELTEZO_AI_SetStartTriggerType(_deviceHandle.Handle, (int)(this.Trigger.Type));
            }
            else
            {
                result |= JY5320Import.TELTEZO_AI_SetReferenceTriggerType(_deviceHandle.Handle, (int)(this.Trigger.Type));
            }

            // An immediate trigger needs no source, so setting the type is enough.
            if (this.Trigger.Type == AITriggerType.Immediate)
            {
                return result;
            }

            if (this.Trigger.Mode == AITriggerMode.Start)
            {
                if (this.Trigger.Type == AITriggerType.Digital)
                {
                    result |= JY5320Import.TELTEZO_AI_SetDigitalStartTrigger(_deviceHandle.Handle, (int)(this.Trigger.Digital.Source), (int)(this.Trigger.Digital.Edge));
                }
                else if (this.Trigger.Type == AITriggerType.Analog)
                {
                    // Each analog comparator uses its own threshold settings: one threshold for
                    // Edge, a high and low pair for Hysteresis and Window.
                    switch (this.Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogEdgeStartTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Edge.Slope, this.Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogHysteresisStartTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Hysteresis.Slope, this.Trigger.Analog.Hysteresis.HighThreshold, this.Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogWindowStartTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Window.Condition, this.Trigger.Analog.Window.HighThreshold, this.Trigger.Analog.Window.LowThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                if (this.Trigger.Type == AITriggerType.Digital)
                {
                    result |= JY5320Import.TELTEZO_AI_SetDigitalReferenceTrigger(_deviceHandle.Handle, (int)(this.Trigger.Digital.Source), (int)(this.Trigger.Digital.Edge));
                }
                else if (this.Trigger.Type == AITriggerType.Analog)
                {
                    switch (this.Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogEdgeReferenceTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Edge.Slope, this.Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogHysteresisReferenceTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Hysteresis.Slope, this.Trigger.Analog.Hysteresis.HighThreshold, this.Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= JY5320Import.TELTEZO_AI_SetAnalogWindowReferenceTrigger(_deviceHandle.Handle, (uint)this.Trigger.Analog.Source, (int)this.Trigger.Analog.Window.Condition, this.Trigger.Analog.Window.HighThreshold, this.Trigger.Analog.Window.LowThreshold);
                            break;
                        default:
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Data is interleaved, so element i belongs to channel i modulo the channel count and each
        /// channel's elements are visited with that stride. Counts are divided by the 32-bit full
        /// scale 0x7FFFFFFF and multiplied by the range step: half of full scale in a 10 V range
        /// gives 5.0 V.
        /// </summary>
        private void ScaleData(int[] originalData, ref double[] scaleData)
        {
            for (int column = 0; column < Channels.Count; column++)
            {
                if (Channels[column].RangeHigh <= 0.25 && Channels[column].RangeLow >= -0.25)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 0.25;
                    }
                }
                else if (Channels[column].RangeHigh <= 0.5 && Channels[column].RangeLow >= -0.5)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 0.5;
                    }
                }
                else if (Channels[column].RangeHigh <= 1 && Channels[column].RangeLow >= -1)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 1.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 2.5 && Channels[column].RangeLow >= -2.5)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 2.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 5 && Channels[column].RangeLow >= -5)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 5.0;
                    }
                }
                else
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFFFFFF) * 10.0;
                    }
                }
            }

        }

        /// <summary>
        /// Each column is a channel and each row a sample; Channels must have an entry for every
        /// column of the buffer.
        /// </summary>
        private void ScaleData(int[,] originalData, ref double[,] scaleData)
        {
            for (int column = 0; column < originalData.GetLength(1); column++)
            {
                if (Channels[column].RangeHigh <= 0.25 && Channels[column].RangeLow >= -0.25)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 0.25;
                    }
                }
                else if (Channels[column].RangeHigh <= 0.5 && Channels[column].RangeLow >= -0.5)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 0.5;
                    }
                }
                else if (Channels[column].RangeHigh <= 1 && Channels[column].RangeLow >= -1)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 1.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 2.5 && Channels[column].RangeLow >= -2.5)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 2.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 5 && Channels[column].RangeLow >= -5)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 5.0;
                    }
                }
                else
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFFFFFF) * 10.0;
                    }
                }
            }

        }

        /// <summary>
        /// 16-bit version: counts are divided by 0x7FFF and only the 0.5, 1, 5 and 10 steps exist.
        /// A count of 16384 in a 5 V range gives about 2.50 V.
        /// </summary>
        private void ScaleData(short[] originalData, ref double[] scaleData)
        {
            for (int column = 0; column < Channels.Count; column++)
            {
                if (Channels[column].RangeHigh <= 0.5 && Channels[column].RangeLow >= -0.5)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFF) * 0.5;
                    }
                }
                else if (Channels[column].RangeHigh <= 1 && Channels[column].RangeLow >= -1)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFF) * 1.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 5 && Channels[column].RangeLow >= -5)
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFF) * 5.0;
                    }
                }
                else
                {
                    for (int i = column; i < originalData.Length; i += Channels.Count)
                    {
                        scaleData[i] = ((double)originalData[i] / (double)0x7FFF) * 10.0;
                    }
                }
            }
        }

        /// <summary>
        /// Column-per-channel form of the 16-bit scaling, with the same four steps.
        /// </summary>
        private void ScaleData(short[,] originalData, ref double[,] scaleData)
        {
            for (int column = 0; column < originalData.GetLength(1); column++)
            {

                if (Channels[column].RangeHigh <= 0.5 && Channels[column].RangeLow >= -0.5)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFF) * 0.5;
                    }
                }
                else if (Channels[column].RangeHigh <= 1 && Channels[column].RangeLow >= -1)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFF) * 1.0;
                    }
                }
                else if (Channels[column].RangeHigh <= 5 && Channels[column].RangeLow >= -5)
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFF) * 5.0;
                    }
                }
                else
                {
                    for (int i = 0; i < originalData.GetLength(0); i++)
                    {
                        scaleData[i, column] = ((double)originalData[i, column] / (double)0x7FFF) * 10.0;
                    }
                }
            }
        }


        /// <summary>
        /// Each row is scaled independently in parallel: row r reads channelCount consecutive raw
        /// values starting at r times channelCount, so with 4 channels row 2 uses raw elements 8 to
        /// 11. Rows never share output cells, so no locking is needed.
        /// </summary>
        private void rawDataScale(int[] rawData, double[,] scaleData)
        {
            // The row count comes from the output buffer, so rawData must hold rows times
            // channelCount values.
            int sampleNum = scaleData.GetLength(0);
            int channelCount = Channels.Count;
            
            ParallelOptions options = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleNum, options, sampleIndex =>
            {
                int offset = sampleIndex * channelCount;

                for (int c = 0; c < channelCount; c++)
                {
                    scaleData[sampleIndex, c] = ((double)rawData[offset++] / (double)0x7FFFFFFF) * _channelGain[c];
                }
            });
        }

        /// <summary>
        /// 16-bit form of the row-parallel scaling, dividing by 0x7FFF.
        /// </summary>
        private void rawDataScale(short[] rawData, double[,] scaleData)
        {

            int sampleNum = scaleData.GetLength(0);
            int channelCount = Channels.Count;

            ParallelOptions options = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleNum, options, sampleIndex =>
            {
                int offset = sampleIndex * channelCount;

                for (int c = 0; c < channelCount; c++)
                {
                    scaleData[sampleIndex, c] = ((double)rawData[offset++] / (double)0x7FFF) * _channelGain[c];
                }

            });

        }

        private void rawDataScale(int[] rawData, double[] scaleData)
        {
            int sampleNum = scaleData.GetLength(0);
            int channelCount = Channels.Count;

            ParallelOptions options = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleNum, options, sampleIndex =>
            {
                int offset = sampleIndex * channelCount;

                for (int c = 0; c < channelCount; c++)
                {
                    scaleData[sampleIndex] = ((double)rawData[offset++] / (double)0x7FFFFFFF) * _channelGain[c];
                }
            });
        }

        private void rawDataScale(short[] rawData, double[] scaleData)
        {
            int sampleNum = scaleData.GetLength(0);
            int channelCount = Channels.Count;

            ParallelOptions options = new ParallelOptions
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            Parallel.For(0, sampleNum, options, sampleIndex =>
            {
                int offset = sampleIndex * channelCount;


                for (int c = 0; c < channelCount; c++)
                {
                    scaleData[sampleIndex] = ((double)rawData[offset++] / (double)0x7FFF) * _channelGain[c];
                }
            });
        }

        /// <summary>
        /// Reader side of Record mode. It polls the driver; once a whole block per channel is
        /// available it reads exactly one block, queues it for the disk, and offers it to the
        /// preview ring. Otherwise it sleeps 1 ms. It ends when the running flag clears, a read
        /// fails, any exception occurs, or a finite recording has transferred its length.
        /// </summary>
        private void ReadDataThread()
        {
            UInt32 sampleSize = 0;
            ulong transferedSamples = 0;
            bool goonTransfer = true;
            ulong availableSamples = 0;
            bool overrun = false;
            while (goonTransfer && _recordDone)
            {
                try
                {
                    JY5320Import.TELTEZO_AI_CheckBufferStatus(_deviceHandle.Handle, out availableSamples, out tranferSamples, out overrun);

                    // Reading only full blocks keeps every queue entry the size the writer thread
                    // dequeues.
                    if (availableSamples >= (ulong)_recordBlockSize)
                    {
                        if (_deviceHandle.SubCardADCType == 0)
                        {
                            if (JY5320Import.TELTEZO_AI_ReadRawData_U32(this._deviceHandle.Handle, this._blockBuffer_U32, (uint)this._recordBlockSize, 10000, out sampleSize) != JY5320Constants.NoError)
                            {
                                // A failed read stops this loop and leaves an error for the
                                // caller's thread.
                                goonTransfer = false;
                                this._threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "read overrun"));
                            }
                            else
                            {
                                // The disk queue is capped at 50000000 elements per channel,
                                // 200000000 with 4 channels; a block that would pass the cap is
                                // not queued and so never reaches the file.
                                if ((ulong)(this._dataBuffer_U32.NumOfElement + _recordBlockSize * this.Channels.Count) < 50000000 * (uint)Channels.Count)
                                {
                                    this._dataBuffer_U32.Enqueue(this._blockBuffer_U32);
                                }
                            }
                            //将读到的数据入列到预览数据缓冲区
                            if (this._circularBuffer_U32.CurrentCapacity >= this._blockBuffer_U32.Length)        //如果预览缓冲区大小（CurrentCapacity）>= 读取块的大小（_blockBuffer.Length）)
                            {
                                // The lock is tried for only 1 ms, so a caller holding the preview
                                // ring costs that block's preview copy, never the disk copy.
                                if (this._previewBufferLock.WaitOne(1))        // 获取写入锁
                                {
                                    this._circularBuffer_U32.Enqueue(this._blockBuffer_U32, 0, this._recordBlockSize * Channels.Count);             //保存最近的数据用于 预览
                                    this._previewBufferLock.ReleaseMutex();     // 释放锁
                                }
                            }
                            transferedSamples += (ulong)this._recordBlockSize;
                        }
                        else
                        {
                            if (JY5320Import.TELTEZO_AI_ReadRawData_U16(this._deviceHandle.Handle, this._blockBuffer_U16, (uint)this._recordBlockSize, 10000, out sampleSize) != JY5320Constants.NoError)
                            {
                                goonTransfer = false;
                                this._threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "read overrun"));
                            }
                            else
                            {
                                if ((ulong)(this._dataBuffer_U16.NumOfElement + _recordBlockSize * this.Channels.Count) < 50000000 * (uint)Channels.Count)
                                {
                                    this._dataBuffer_U16.Enqueue(this._blockBuffer_U16);
                                }
                            }
                            //将读到的数据入列到预览数据缓冲区
                            if (this._circularBuffer_U16.CurrentCapacity >= this._blockBuffer_U16.Length)        //如果预览缓冲区大小（CurrentCapacity）>= 读取块的大小（_blockBuffer.Length）)
                            {
                                if (this._previewBufferLock.WaitOne(1))        // 获取写入锁
                                {
                                    this._circularBuffer_U16.Enqueue(this._blockBuffer_U16, 0, this._recordBlockSize * Channels.Count);             //保存最近的数据用于 预览
                                    this._previewBufferLock.ReleaseMutex();     // 释放锁
                                }
                            }
                            transferedSamples += (ulong)this._recordBlockSize;
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                    // In finite recording the reader stops after transferring _recordDataLength
                    // samples per channel; the writer flushes what is queued.
                    if (this.Record.Mode == AIRecordMode.Finite)
                    {
                        if (transferedSamples >= this._recordDataLength)        //若检测到已读取的数据大于等于要记录的数据，则停止读取操作
                        {
                            goonTransfer = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception ends the thread and is recorded for the caller's thread to
                    // rethrow.
                    goonTransfer = false;
                    this._threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "wirte overflow, please improve wirte file speed!"));
                }
            }
        }

        /// <summary>
        /// Writer side of Record mode. It drains whole blocks from the disk queue into a pinned
        /// byte array and writes them to the file. In finite recording it clears the running flag
        /// once the written count reaches the target. When its loop ends it closes the file and
        /// releases the pinned array.
        /// </summary>
        private void WriteFileThread()
        {
            byte[] pWriteFileBytes;//多通道原始数据缓冲区对应的 byte 型缓冲区
            if (_deviceHandle.SubCardADCType == 0)
            {
                // One block in bytes: 4 per 32-bit sample or 2 per 16-bit sample, times block size
                // and channel count.
                pWriteFileBytes = new byte[_recordBlockSize * 4 * Channels.Count];
            }
            else
            {
                pWriteFileBytes = new byte[_recordBlockSize * 2 * Channels.Count];
            }
            // Pinning keeps the array in place so the queue can copy elements to its address
            // through Dequeue's IntPtr overload; it is freed after the loop.
            System.Runtime.InteropServices.GCHandle writeByteHandle = System.Runtime.InteropServices.GCHandle.Alloc(pWriteFileBytes, System.Runtime.InteropServices.GCHandleType.Pinned);//固定 byte 型缓冲区以获取其地址
            System.IntPtr pWriteFileBytesPtr = writeByteHandle.AddrOfPinnedObject();
            try
            {
            while (this._recordDone)
            {
                //判断数据缓冲区是否记录了blocksize的多通道数据
                if (_deviceHandle.SubCardADCType == 0)
                {
                    if (this.Record.Mode == AIRecordMode.Finite)//如果是有限点数采集
                    {
                        if (this._dataBuffer_U32.NumOfElement >= _recordBlockSize * Channels.Count)
                        {
                            this._dataBuffer_U32.Dequeue(pWriteFileBytesPtr, 0, _recordBlockSize * Channels.Count);
                            WriteDataToFile(pWriteFileBytes, 0, _recordBlockSize * Channels.Count * 4);//4个字节表示 int 类型数据
                            this._writeDateLength += (uint)_recordBlockSize;
                            // Writing whole blocks can overshoot: with blocks of 10000 and a
                            // target of 25000, the third block brings the count to 30000, which is
                            // clamped to 25000 for GetRecordStatus while the file holds all three
                            // blocks.
                            if (this._writeDateLength >= _recordDataLength)  //已经达到设置将要存储的有限数据点数时
                            {
                                // Clearing the shared flag here ends both this loop and the
                                // reader's.
                                this._recordDone = false;
                                this._writeDateLength = _recordDataLength;
                            }
                        }
                    }
                    else//连续采集
                    {
                        if (this._dataBuffer_U32.NumOfElement >= _recordBlockSize * Channels.Count)
                        {
                            this._dataBuffer_U32.Dequeue(pWriteFileBytesPtr, 0, _recordBlockSize * Channels.Count);
                            WriteDataToFile(pWriteFileBytes, 0, _recordBlockSize * Channels.Count * 4);//4个字节表示 int 类型数据
                            this._writeDateLength += (uint)_recordBlockSize;
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
                else
                {
                    if (this.Record.Mode == AIRecordMode.Finite)//如果是有限点数采集
                    {
                        if (this._dataBuffer_U16.NumOfElement >= _recordBlockSize * Channels.Count)
                        {
                            this._dataBuffer_U16.Dequeue(pWriteFileBytesPtr, 0, _recordBlockSize * Channels.Count);
                            WriteDataToFile(pWriteFileBytes, 0, _recordBlockSize * Channels.Count * 2);//2个字节表示 short 类型数据
                            this._writeDateLength += (uint)_recordBlockSize;
                            if (this._writeDateLength >= _recordDataLength)  //已经达到设置将要存储的有限数据点数时
                            {
                                this._recordDone = false;
                                this._writeDateLength = _recordDataLength;
                            }
                        }
                    }
                    else//连续采集
                    {
                        if (this._dataBuffer_U16.NumOfElement >= _recordBlockSize * Channels.Count)
                        {
                            this._dataBuffer_U16.Dequeue(pWriteFileBytesPtr, 0, _recordBlockSize * Channels.Count);
                            WriteDataToFile(pWriteFileBytes, 0, _recordBlockSize * Channels.Count * 2);//2个字节表示 short 类型数据
                            this._writeDateLength += (uint)_recordBlockSize;
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
            };
            }
            catch (Exception)
            {
                // A write failure ends the loop and is recorded; the file is still closed below.
                this._threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "write record file failed"));
            }
            CloseRecordFile();
            writeByteHandle.Free();
            pWriteFileBytes = null;
            System.GC.Collect();
        }

        /// <summary>
        /// Win32 CreateFile import; FileAccess, FileShare and FileMode are passed as 32-bit values
        /// and no security attributes, flags or template are given.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CreateFile")]
        private static extern SafeFileHandle CreateFile(
    String fileName,

    [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,

    [MarshalAs(UnmanagedType.U4)] FileShare fileShare,

        IntPtr securityAttributes,

    [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,

        int flags,

        IntPtr template);

        /// <summary>
        /// If CreateFile fails, the returned handle is invalid and the FileStream constructor
        /// throws, which Start's catch turns into a stopped acquisition.
        /// </summary>
        private int CreateRecordFile()
        {
            // An existing file is truncated, and writing starts at offset 0.
            // The share flags let other processes read the file while it is being recorded.
            recordFileHandle = CreateFile(Record.FilePath, FileAccess.Write, FileShare.ReadWrite | FileShare.Write | FileShare.Delete, IntPtr.Zero, FileMode.Create, 0, IntPtr.Zero);
            _fs = new FileStream(recordFileHandle, FileAccess.Write);
            return JY5320Constants.NoError;
        }
        /// <summary>
        /// Called only from the writer thread, so the stream is never written from two threads.
        /// </summary>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (null == data)
                throw new ArgumentException("data parameter cannot be null!");

            _fs.Write(data, index, count);
            return JY5320Constants.NoError;
        }
        /// <summary>
        /// Exceptions from either close are swallowed, so the writer thread always reaches the
        /// release of its pinned buffer.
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
                    
            return JY5320Constants.NoError;
        }
        #endregion
    }
}
