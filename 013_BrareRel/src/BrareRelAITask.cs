/*
 * Runs one analog-input acquisition on a board obtained from BrareRelDevice. Callers add channels
 * and set rate, mode, trigger and sync; then Start configures the card through DSAVendorImport and
 * launches a polling thread. ThdAcquireData pulls completed hardware buffers through FetchBuffer,
 * reorders them into Channels order and appends them to a circular buffer sized for 20 seconds.
 * The read methods wait on that buffer through WaitEvent objects, which ActivateWaitEvents
 * releases on each poll. In Record mode a second thread writes fixed blocks to a binary file and
 * feeds a preview buffer, while master and slave tasks in one process coordinate their start
 * through static event lists.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using VALDERIX;

namespace BrareRel
{
    public sealed class BrareRelAITask
    {
        /// <summary>
        /// Board handle shared through BrareRelDevice.GetInstance. Its CardID goes to every vendor
        /// call. Its AIReserved flag marks the AI engine as in use from a successful start until
        /// Stop.
        /// </summary>
        private BrareRelDevice _devHandle;

        /// <summary>
        /// Set only by StartContAI once the card accepts the buffers. FetchBuffer refuses to poll
        /// while it is false. Stop tests and clears it under lock(this), so only the first caller
        /// tears down.
        /// </summary>
        private bool _aiStarted;

        /// <summary>
        /// Interleaved frames in Channels order, one int per channel per sample. ThdAcquireData
        /// writes them; the read methods drain them, or ThdWriteDataFile does in Record mode.
        /// </summary>
        private CircularBufferEx<int> _localBuffer;
        private CircularBufferEx<int> _localPreviewBuffer;            //用于Record显示的buffer
        /// <summary>
        /// Held by the writer thread while it trims and appends preview data, and by
        /// GetRecordPreviewData while it removes frames.
        /// </summary>
        private Mutex _previewBufferLock;
        /// <summary>
        /// Scratch array that GetRecordPreviewData dequeues into before scaling. Start allocates it
        /// with two rows per preview-buffer slot and one column per channel.
        /// </summary>
        private int[,] _previewDataConvertBuffer;

        /// <summary>
        /// Record block size in ints, always a whole number of frames. It is the unit
        /// ThdWriteDataFile dequeues, writes and copies to the preview buffer.
        /// </summary>
        private int _recordBlockSize;

        private Thread _thdAcquireData;
        private Thread _thdWriteDataFile;                    //Record Thread
        /// <summary>
        /// Runs SyncConfig when the topology is Master or Slave. ThdAcquireData aborts it once
        /// acquisition is running, and ReadRawData aborts it after a sync failure.
        /// </summary>
        private Thread _syncConfigThread;

        /// <summary>
        /// Channels plus any padding channels added by AICheckParam. The card scans this set, so
        /// its count is the frame width inside the hardware buffers.
        /// </summary>
        private List<AIChannel> _realEnabledChannels;
        private ushort[] _channelArray;
        /// <summary>
        /// Range codes from AIRangeConvert in Channels order. The ScaleRawData overloads index it
        /// by output column.
        /// </summary>
        private ushort[] _rangeArray;
        private ushort[] _realChannelArray;
        /// <summary>
        /// Card-level ID and range arrays parallel to _realEnabledChannels, both filled by
        /// AIConfigChannel.
        /// </summary>
        private ushort[] _realChannelRangeArray;
        private Dictionary<int, int> _dataIndex;     //map channelArray index and real enabled channel index

        /// <summary>
        /// Receives the card's buffer IDs from DSA_AI_ContBufferSetup; the whole array is then
        /// passed to DSA_AI_ContReadChannel.
        /// </summary>
        private ushort[] _aiBufferID = new ushort[2];              //Use Double Buffer Mode
        /// <summary>
        /// Names the host buffer the next half-ready notification refers to in plain double-buffer
        /// mode. FetchBuffer flips it after every copy, so halves are taken to complete
        /// alternately, starting with the first.
        /// </summary>
        private ushort bufferID = 0;

        /// <summary>
        /// Raised by SyncConfig on any configuration or handshake failure and surfaced by the next
        /// ReadRawData.
        /// </summary>
        private bool _syncError;
        /// <summary>
        /// Raised once a synchronized start succeeds. SendSoftwareTrigger polls it before
        /// triggering in Master or Slave topology.
        /// </summary>
        private bool _syncOK;

        /// <summary>
        /// Seconds of data in the record file: ints written, divided by the channel count and then
        /// by the sample rate. GetRecordStatus reads it, and the finite-record stop test compares
        /// it with Record.Length.
        /// </summary>
        private double _recordedLength;
        private bool _recordDone;
        private FileStream _fs;
        private BinaryWriter _wt;

        private int _fetchCnt;

        private uint _AIDoubleBuffSize = 0;  //AI双缓冲/单缓冲模式下是半个buffer
        /// <summary>
        /// Raw unmanaged allocations made by ConfigContAcq, together with their 16-byte-aligned
        /// views below. The card and FetchBuffer use the aligned pointers; Stop frees the raw ones.
        /// </summary>
        private IntPtr _AIReadbuffer1;
        private IntPtr _AIReadbuffer2;
        private IntPtr _AIReadbuffer_alignment1;
        private IntPtr _AIReadbuffer_alignment2;

        /// <summary>
        /// True when the card runs in double-buffer mode. ConfigContAcq chooses it, and it steers
        /// both StartContAI and FetchBuffer.
        /// </summary>
        private bool _enableAIDbfMode;
        /// <summary>
        /// Set only by AIConfigTrigger, for a finite task with a nonzero ReTriggerCount, and reset
        /// by Start.
        /// </summary>
        private bool _enableReTrigger;
        /// <summary>
        /// Retrigger segments already copied in single-buffer retrigger mode, so FetchBuffer can
        /// count only the new ones.
        /// </summary>
        private uint _readyCount;

        private readonly List<AIChannel> _channels;
        private AIMode _acqMode;
        private double _adjustedSampleRate;
        private int _samplesToAcquire;
        /// <summary>
        /// Local buffer capacity in samples per channel, always 20 seconds at the current rate.
        /// </summary>
        private int _bufLenInSamples;
        private int _availableSamples;
        private TimeBaseSource _timeBaseSource;
        private AIClockEdge _clockEdge;
        /// <summary>
        /// Per-instance handshake events for a slave. The master sets M2S and this slave sets S2M.
        /// Start creates both and registers them in the static lists.
        /// </summary>
        private AutoResetEvent _syncEventM2S;
        private AutoResetEvent _syncEventS2M;
        /// <summary>
        /// Serializes the blocking readers, ReadRawData and GetRecordPreviewData, so only one
        /// wait-and-dequeue runs at a time.
        /// </summary>
        private object _waitLock = new object();
        private AITrigger _trigger = new AITrigger();

        /// <summary>
        /// Shared by every task in the process. A master snapshots these lists to signal all
        /// registered slaves and to wait for each slave's reply.
        /// </summary>
        private static List<System.Threading.AutoResetEvent> _listSyncSlaveEventM2S = new List<AutoResetEvent>();
        private static List<System.Threading.AutoResetEvent> _listSyncSlaveEventS2M = new List<AutoResetEvent>();

        /// <summary>
        /// 数据采集是否完成，完成/中断返回True，如果通过ReadData()接口读取数据，在返回了全部数据后也会自动置为TRUE
        /// </summary>
        private bool _taskDone;

        /// <summary>
        /// Every blocking wait in this class registers in this queue, and ActivateWaitEvents
        /// releases it from the acquisition thread.
        /// </summary>
        private Queue<WaitEvent> EventQueue { get { return _eventQueue; } }

        /// <summary>
        /// Waiter behind WaitUntilDone. Its condition is _taskDone, and the TaskDone setter also
        /// sets it directly.
        /// </summary>
        private WaitEvent _waitUntilDoneEvent;

        /// <summary>
        /// 数据采集是否完成，完成/中断返回True，如果通过ReadData()接口读取数据，在返回了全部数据后也会自动置为TRUE
        /// </summary>
        private bool TaskDone
        {
            // Assigning true records completion and sets _waitUntilDoneEvent; assigning false only
            // clears the flag.
            set
            {
                _taskDone = value;

                if (_taskDone)
                    _waitUntilDoneEvent.Set();
            }

            get { return _taskDone; }
        }

        /// <summary>
        /// 使用Retrigger功能，每次采样点数
        /// </summary>
        private int _samplesFetchedPerChannel;

        /// <summary>
        /// 通过Enqueue/Dequeue 方式从Buffer读取指定数量的数据(ReadData())时，记录循环队列满状态
        /// </summary>
        private Queue<WaitEvent> _eventQueue;

        /// <summary>
        /// Raised by EnQueueElems when a block is dropped for lack of room. The next ReadRawData
        /// still returns its data, then clears the flag and throws BufferOverflow.
        /// </summary>
        private bool _isOverflow;

        /// <summary>
        /// Collects exceptions thrown on the writer thread. GetRecordPreviewData and
        /// GetRecordStatus rethrow them on the caller's thread.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;

        /// <summary>
        /// Binds to the board's shared device instance and throws if none is returned. Defaults are
        /// 10000 S/s, 1000 samples, finite mode, rising clock edge and an immediate trigger.
        /// </summary>
        public BrareRelAITask(int boardNum)
        {
            _devHandle = BrareRelDevice.GetInstance((ushort)boardNum);

            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }

            _adjustedSampleRate = 10000;
            _samplesToAcquire = 1000;
            _acqMode = AIMode.Finite;
            _channels = new List<AIChannel>();
            _realEnabledChannels = new List<AIChannel>();
            _clockEdge = AIClockEdge.Rising;
            Trigger.Type = AITriggerType.Immediate;

            // Capacity is 20 seconds per channel; 10000 S/s gives 200000 samples per channel.
            _bufLenInSamples = (int)(_adjustedSampleRate * 20);
            _localBuffer = new CircularBufferEx<int>();
            _syncError = false;
            _samplesFetchedPerChannel = 0;
            // ActivateWaitEvents evaluates this condition on the acquisition thread.
            _waitUntilDoneEvent = new WaitEvent(() => { return _taskDone; });
            _eventQueue = new Queue<WaitEvent>(8);
            _threadException = new JYDriverThreadExceptionManager();
        }

        /// <summary>
        /// The live list used by Start and by every read. Its order is the column order of all
        /// returned data.
        /// </summary>
        public List<AIChannel> Channels
        {
            get { return _channels; }
        }

        public AIMode Mode
        {
            get { return _acqMode; }
            set { _acqMode = value; }
        }

        public double SampleRate
        {
            get { return _adjustedSampleRate; }
            set
            {
                // Setting the rate also resizes BufLenInSamples to 20 seconds, and Start
                // recomputes it anyway.
                _adjustedSampleRate = value;
                _bufLenInSamples = (int)(_adjustedSampleRate * 20);
            }
        }

        public int SamplesToAcquire
        {
            get { return _samplesToAcquire; }
            set { _samplesToAcquire = value; }
        }

        public int BufLenInSamples
        {
            get { return _bufLenInSamples; }
        }

        public int AvailableSamples
        {
            // Whole frames currently buffered, counted in samples per channel.
            get { return _localBuffer.NumOfElement / _channels.Count; }
        }

        public TimeBaseSource TimeBaseSource
        {
            get { return _timeBaseSource; }
            set { _timeBaseSource = value; }
        }

        public AIClockEdge ClockEdge
        {
            get { return _clockEdge; }
            set { _clockEdge = value; }
        }

        public AITrigger Trigger
        {
            get { return _trigger; }
            set { _trigger = value; }
        }

        public AISync Sync
        {
            get { return _sync; }
            set { _sync = value; }
        }

        public AIRecord Record { get; } = new AIRecord();

        private AISync _sync = new AISync();

        /// <summary>
        /// 开始采集
        /// </summary>
        public void Start()
        {
            // Resets per-run state, validates the settings and builds the channel maps. It then
            // either hands the card configuration to the sync thread or configures and starts the
            // card directly. Every failure on the direct path throws through ThrowException.
            int iRetVal = SolbeNorCode.NoError;
            _samplesFetchedPerChannel = 0;
            _isOverflow = false;
            _syncError = false;
            _syncOK = false;
            _bufLenInSamples = (int)(_adjustedSampleRate * 20);
            _readyCount = 0;
            _enableReTrigger = false;
            _recordDone = false;
            _fetchCnt = 0;
            _threadException.ClearThreadExceptions();

            // AICheckParam must run first, because it rebuilds _realEnabledChannels, and that list
            // sizes the arrays below.
            if ((iRetVal = AICheckParam()) != SolbeNorCode.NoError)
            {
                ThrowException(iRetVal);
            }

            // Sized here and filled later by AIConfigChannel.
            _channelArray = new ushort[_channels.Count];
            _rangeArray = new ushort[_channels.Count];

            _realChannelArray = new ushort[_realEnabledChannels.Count];
            _realChannelRangeArray = new ushort[_realEnabledChannels.Count];

            _dataIndex = new Dictionary<int, int>();   //to buffer data from different channel to ReadData buffer
            List<AIChannel> tmpList = new List<AIChannel>();
            tmpList.AddRange(_realEnabledChannels);
            // _dataIndex positions refer to this ID-sorted list. CopySampleData uses them as
            // offsets inside each hardware frame.
            tmpList.Sort((AIChannel a, AIChannel b) => { return a.ChannelID < b.ChannelID ? -1 : (a.ChannelID > b.ChannelID ? 1 : 0); });
            for (int i = 0; i < _channels.Count; i++)
            {
                // Example: Channels {5, 2, 6} get padding channel 0 from AICheckParam. The sorted
                // list is {0, 2, 5, 6}, and the map becomes 0→2, 1→1, 2→3.
                _dataIndex.Add(i, tmpList.FindIndex(t => t.ChannelID == _channels[i].ChannelID));
            }

            // Master and Slave hand all card configuration to SyncConfig on a background thread.
            // Start therefore returns before acquisition begins, and failures there appear later
            // through _syncError.
            if (_sync.Topology != SyncTopology.Independent)
            {
                _syncConfigThread = new Thread(new ThreadStart(SyncConfig));

                if (Sync.Topology == SyncTopology.Slave)
                {
                    // A slave registers its handshake events in the shared lists before its thread
                    // starts. Only slaves registered this way are in a master's snapshots.
                    _syncEventM2S = new AutoResetEvent(false);
                    _syncEventS2M = new AutoResetEvent(false);
                    lock (_listSyncSlaveEventM2S) { _listSyncSlaveEventM2S.Add(_syncEventM2S); }
                    lock (_listSyncSlaveEventS2M) { _listSyncSlaveEventS2M.Add(_syncEventS2M); }
                }

                _syncConfigThread.Start();
            }
            else
            {
                // Independent order is clock, channels, trigger, then buffers. AIConfigTrigger
                // must come before ConfigContAcq, because it sets _enableReTrigger, which decides
                // the buffer mode.
                if ((iRetVal = AIConfigClock()) != SolbeNorCode.NoError)
                {
                    ThrowException(iRetVal);
                }

                // AIConfigChannel returns the last vendor code, so only a negative value counts as
                // failure here.
                if ((iRetVal = AIConfigChannel()) < 0)
                {
                    ThrowException(iRetVal);           //return if per ch_config failed
                }

                if ((iRetVal = AIConfigTrigger()) != SolbeNorCode.NoError)
                {
                    ThrowException(iRetVal);
                }

                if ((iRetVal = ConfigContAcq()) == SolbeNorCode.NoError)
                {
                    // Replaces the local buffer with one holding 20 seconds of frames; any earlier
                    // data is discarded.
                    _localBuffer = new CircularBufferEx<int>(_bufLenInSamples * _channels.Count);
                    if (Mode == AIMode.Record)
                    {
                        // 1/20 s per channel is rounded up by GetNearest2N and then multiplied by
                        // the channel count, so a block holds whole frames. Example: 10000 S/s
                        // gives (uint)500, which GetNearest2N turns into 2048, so 4 channels give
                        // a block of 8192 ints.
                        _recordBlockSize = (int)GetNearest2N((uint)(_adjustedSampleRate / 20))*Channels.Count;
                        // The preview buffer holds at least one record block and at least one
                        // second of frames.
                        _localPreviewBuffer = new CircularBufferEx<int>(Math.Max(_recordBlockSize, (int)_adjustedSampleRate * Channels.Count));
                        // FileMode.Create overwrites any existing file at Record.FilePath.
                        CreateRecordFile();
                        _previewBufferLock = new Mutex();
                        _thdWriteDataFile = new Thread(new ThreadStart(ThdWriteDataFile));
                        _previewDataConvertBuffer = new int[2 * _localPreviewBuffer.BufferSize, Channels.Count];
                    }

                    _thdAcquireData = new Thread(new ThreadStart(ThdAcquireData));
                    // The AI engine is marked busy before starting and released again if the start
                    // fails.
                    _devHandle.AIReserved = true;

                    if ((iRetVal = StartContAI()) == SolbeNorCode.NoError)
                    {
                        // TaskDone is cleared only after the card has started, so the acquisition
                        // loop begins in the running state.
                        TaskDone = false;
                        _thdAcquireData.Start();

                        if (Mode == AIMode.Record)
                        {
                            _thdWriteDataFile.Start();
                        }
                    }
                    else
                    {
                        _devHandle.AIReserved = false;
                        ThrowException(iRetVal);
                    }
                }
                else
                {
                    ThrowException(iRetVal);
                }
            }
        }

        /// <summary>
        /// 强制停止正在进行的数据采集
        /// </summary>
        public void Stop()
        {
            // Only the first call after a successful start gets past this check. Later calls,
            // including the one from the finalizer, return here.
            lock (this)
            {
                if (!_aiStarted)
                {
                    return;
                }
                _aiStarted = false;
            }

            // Unregisters this task's slave events so a later master does not signal or wait for
            // them. For a task that never ran as a slave the fields are null and nothing matches.
            lock (_listSyncSlaveEventM2S)
            {
                if (_listSyncSlaveEventM2S.Contains(_syncEventM2S))
                {
                    _listSyncSlaveEventM2S.Remove(_syncEventM2S);
                }
            }

            lock (_listSyncSlaveEventS2M)
            {
                if (_listSyncSlaveEventS2M.Contains(_syncEventS2M))
                {
                    _listSyncSlaveEventS2M.Remove(_syncEventS2M);
                }
            }

            int iRetVal = SolbeNorCode.NoError;
            // The field is written directly so both worker loops see completion on their next
            // pass.
            _taskDone = true;
            _syncError = false;
            _syncOK = false;
            _devHandle.AIReserved = false;               //release hardware resource

            try
            {
                if (_devHandle != null)
                {
                    uint currentAccessCnts;
                    // Clears the card's asynchronous operation before waiting for the acquisition
                    // thread to leave its polling loop.
                    iRetVal = DSAVendorImport.DSA_AI_AsyncClear(_devHandle.CardID, out currentAccessCnts);

                    if (iRetVal < 0)
                    {
                        JYLog.Print("UD_AI_AsyncClear Failed! Error Code:{0}", iRetVal);
                        ThrowException(iRetVal);
                        return;
                    }
                    JYLog.Print("UD_AI_AsyncClear OK...");
                }

                // The acquisition thread gets 200 ms to leave its loop before it is aborted.
                if (!_thdAcquireData.Join(200))
                {
                    _thdAcquireData.Abort();
                    JYLog.Print("Acquire Thread Exit Abnormally...");
                }
                JYLog.Print("Acquire Thread Exit OK...");

                if (Mode == AIMode.Record)
                {
                    // The writer gets up to 30 seconds, since after its loop it still flushes the
                    // remaining buffered data and closes the file.
                    if ((_thdWriteDataFile.IsAlive) && (!_thdWriteDataFile.Join(30000)))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit OK...");
                }

                // The host buffers are freed only after both worker threads have been joined or
                // aborted.
                Marshal.FreeHGlobal(_AIReadbuffer1);
                Marshal.FreeHGlobal(_AIReadbuffer2);
                _AIReadbuffer1 = IntPtr.Zero;
                _AIReadbuffer2 = IntPtr.Zero;
            }
            catch (Exception e)
            {
                // Any failure during teardown is only logged; Stop does not rethrow it.
                JYLog.Print("Stop Exception, Msg={0}", e.Message);
                return;
            }

        }

        ~BrareRelAITask()
        {
            // The finalizer runs Stop, which returns at once unless acquisition is still marked as
            // started.
            Stop();
        }

        /// <summary>
        /// Two-phase hardware handshake between a master and its slaves. Each phase polls
        /// DSA_SYN_CheckMultiCardStatus every millisecond for at most 5000 polls. In phase one the
        /// master waits for bit 0x02 or 0x01, releases every registered slave and waits for each
        /// reply. A slave waits for that release, then replies once bit 0x01 is set. Between phases
        /// the master sends the sync start, and phase two repeats the exchange on bit 0x04. Returns
        /// false when the poll limit is hit and throws on a 20-second event timeout.
        /// </summary>
        private bool GetSyncStatus()
        {
            int iTimeout = 0;
            if (Sync.Topology == SyncTopology.Slave)
            {
                // A slave first waits until the master has reached this phase.
                if (!_syncEventM2S.WaitOne(20000))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                }
            }

            ushort status;
            while (true)
            {
                DSAVendorImport.DSA_SYN_CheckMultiCardStatus(_devHandle.CardID, out status);

                if (Sync.Topology == SyncTopology.Master)
                {
                    if (((status & 0x02) == 0x02) || ((status & 0x01) == 0x01))
                    {
                        foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventM2S))
                        {
                            ev.Set();
                        }

                        foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventS2M))
                        {
                            if (!ev.WaitOne(20000))
                            {
                                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                            }
                        }

                        break;
                    }
                }
                else if ((Sync.Topology == SyncTopology.Slave) && ((status & 0x01) == 0x01))
                {
                    _syncEventS2M.Set();
                    break;
                }

                // The limit counts polls, so the wait lasts at least 5000 one-millisecond sleeps.
                iTimeout++;
                if (iTimeout >= 5000)
                {
                    return false;
                }

                Thread.Sleep(1);
            }

            if (Sync.Topology == SyncTopology.Master)
            {
                // Only the master issues the sync start, between the two phases.
                SendSyncSignal();
            }

            iTimeout = 0;
            if (Sync.Topology == SyncTopology.Slave)
            {
                if (!_syncEventM2S.WaitOne(20000))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                }
            }

            while (true)
            {
                DSAVendorImport.DSA_SYN_CheckMultiCardStatus(_devHandle.CardID, out status);

                if ((status & 0x04) == 0x04)
                {
                    if (Sync.Topology == SyncTopology.Master)
                    {
                        foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventM2S))
                        {
                            ev.Set();
                        }

                        foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventS2M))
                        {
                            if (!ev.WaitOne(20000))
                            {
                                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                            }
                        }
                    }
                    else if (Sync.Topology == SyncTopology.Slave)
                    {
                        _syncEventS2M.Set();
                    }
                    break;
                }

                iTimeout++;

                if (iTimeout >= 5000)
                {
                    return false;
                }
                Thread.Sleep(1);
            }

            return true;
        }

        /// <summary>
        /// Copies the list under its lock, so the signalling loops can iterate while other tasks
        /// register or unregister.
        /// </summary>
        private static AutoResetEvent[] SnapshotSlaveEvents(List<AutoResetEvent> list)
        {
            lock (list)
            {
                return list.ToArray();
            }
        }

        /// <summary>
        /// Checks rate, sample count and retrigger use, then rebuilds _realEnabledChannels. It pads
        /// the list so that 3, 5, 6 or 7 channels become 4 or 8 scanned channels; other counts are
        /// left as they are.
        /// </summary>
        private int AICheckParam()
        {
            int iRetVal = SolbeNorCode.NoError;

            // The rate must lie between 2000 S/s and the board's single-channel maximum.
            if ((SampleRate < 2000) || SampleRate > _devHandle.MaxSampleRateSingleChannel)
            {
                return SolbeNorCode.ErrorParam;
            }

            if (SamplesToAcquire <= 0)
            {
                return SolbeNorCode.ErrorParam;
            }

            // Retriggering is rejected in continuous mode.
            if (_acqMode == AIMode.Continuous)
            {
                if (_trigger.ReTriggerCount > 0)
                {
                    return SolbeNorCode.ErrorParam;
                }
            }

            //Process ODD or EVEN Channel
            _realEnabledChannels.Clear();
            _realEnabledChannels.AddRange(_channels);
            int iAdditionCh = 0;

            // Example: 3 channels add 1, giving 4. 5 add 3 and 6 add 2, giving 8. 7 add 1, giving
            // 8.
            if ((_channels.Count == 3) || (_channels.Count == 7))
            {
                iAdditionCh = 1;
            }
            else if (_channels.Count == 5)
            {
                iAdditionCh = 3;
            }
            else if (_channels.Count == 6)
            {
                iAdditionCh = 2;
            }
            else
            {
                iAdditionCh = 0;
            }

            // Padding takes the lowest unused IDs. The added channels are ±10 V, AC coupled and
            // differential, and CopySampleData drops them again.
            for (int i = 0; (i < _devHandle.DiffChannelCount) && iAdditionCh > 0; i++)
            {
                if (!_realEnabledChannels.Exists(chn => chn.ChannelID == i))
                {
                    _realEnabledChannels.Add(new AIChannel(i, -10, 10, Coupling.AC, AITerminal.Differential, false));
                    iAdditionCh--;
                }
            }
            //End ODD or EVEN Channel
            return iRetVal;
        }

        /// <summary>
        /// Acquisition loop. It polls FetchBuffer about once per millisecond, appends new frames to
        /// _localBuffer and counts samples per channel to decide when a finite task is done. It
        /// wakes satisfied waiters on every pass until TaskDone is set.
        /// </summary>
        private void ThdAcquireData()
        {
            if (_sync.Topology != SyncTopology.Independent)
            {
                // In sync mode this thread was started as the last step of SyncConfig, so aborting
                // that thread here ends it.
                _syncConfigThread.Abort();
                _syncError = false;
            }
            JYLog.Print("AI Task Started...");

            int[] retList = null;
            // Holds one full host buffer of frames in Channels order.
            retList = new int[_AIDoubleBuffSize * _channels.Count];
            int iNewSamples = 0;
            bool stopped = false;

            while (!TaskDone)
            {
                if ((iNewSamples = FetchBuffer(ref retList, ref stopped)) > 0)          //FetchBuffer okay will have 1 or 2 event that adding data to local buffer
                {
                    if (_enableReTrigger == true)
                    {
                        if (_enableAIDbfMode == true)
                        {
                            // Take stops at the end of retList, so at most one host buffer of ints
                            // is enqueued per pass.
                            EnQueueElems(retList.Take(iNewSamples * _channels.Count).ToArray());
                            _samplesFetchedPerChannel += iNewSamples;
                        }
                        else
                        {
                            // In single-buffer retrigger mode FetchBuffer copies every segment
                            // completed so far from the start of the host buffer. Frames already
                            // counted are skipped and only the new ones are enqueued. Example:
                            // 1000 samples per trigger and 3 segments reported make FetchBuffer
                            // return 3000, and 3000 frames are taken after the skip.
                            EnQueueElems(retList.Skip(_samplesFetchedPerChannel * _channels.Count)
                                                           .Take(iNewSamples * _channels.Count).ToArray());
                            _samplesFetchedPerChannel += iNewSamples;
                        }
                        JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}",
                            _samplesToAcquire, _samplesFetchedPerChannel);
                    }
                    else
                    {
                        // Here FetchBuffer's result counts ints, so it is divided by the channel
                        // count, and the whole retList is enqueued.
                        _samplesFetchedPerChannel += iNewSamples / _channels.Count;
                        EnQueueElems(retList);
                        JYLog.Print("Enqueue {0}Samples, _samplesFetchedPerChannel={1}", iNewSamples / _channels.Count, _samplesFetchedPerChannel);
                    }

                    // Without retrigger, a finite task ends when the per-channel count reaches
                    // SamplesToAcquire. With retrigger it ends when the card reports stopped.
                    if (_acqMode == AIMode.Finite)
                    {
                        if (_enableReTrigger == true)
                        {
                            if (stopped)
                            {
                                JYLog.Print("Finite Task Done!_enableRetrigger = {0},stopped = {1}", _enableReTrigger, stopped);
                                TaskDone = true;
                            }
                        }
                        else
                        {
                            if (_samplesFetchedPerChannel >= _samplesToAcquire)
                            {
                                JYLog.Print("Finite Task Done!");
                                TaskDone = true;
                            }
                        }
                    }
                }
                // Runs on every pass, even without new data, so waiters whose condition became
                // true through TaskDone or reads are released.
                ActivateWaitEvents();
                Thread.Sleep(1);
            }

            JYLog.Print("Fetch data Thread Exit!");
        }

        /// <summary>
        /// Runs on _syncConfigThread: CommitSync, the status handshake, channel setup, buffer
        /// setup, then the card start. Any failure only sets _syncError. A master waits for each
        /// slave's signal before starting, and each slave signals right after its own start.
        /// </summary>
        private void SyncConfig()
        {
            if ((CommitSync() != SolbeNorCode.NoError))
            {
                _syncError = true;
                return;
            }
            if (!GetSyncStatus())
            {
                _syncError = true;
                return;
            }
            if (AIConfigChannel() < 0)
            {
                _syncError = true;
                return;
            }
            if (ConfigContAcq() == SolbeNorCode.NoError)
            {
                _localBuffer = new CircularBufferEx<int>(_bufLenInSamples * _channels.Count);
                _thdAcquireData = new Thread(new ThreadStart(ThdAcquireData));
                // The acquisition thread is made a background thread on this path, unlike the
                // independent path.
                _thdAcquireData.IsBackground = true;

                _devHandle.AIReserved = true;
                
                if (Sync.Topology == SyncTopology.Master)
                {
                    foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventS2M))
                    {
                        // Each wait is bounded at 20 seconds, and the master starts afterwards
                        // whether or not that slave signalled.
                        ev.WaitOne(20000);
                    }
                }
                int iRetVal = StartContAI();
                if (Sync.Topology == SyncTopology.Slave)
                {
                    _syncEventS2M.Set();
                }

                if (iRetVal == SolbeNorCode.NoError)
                {
                    JYLog.Print("{0} AI Started OK! ", Sync.Topology);
                    TaskDone = false;
                    _syncError = false;
                    _syncOK = true;
                    _thdAcquireData.Start();
                }
                else
                {
                    _devHandle.AIReserved = false;
                    _syncError = true;
                }
            }
        }

        /// <summary>
        /// Configures clock, sync routing and trigger in a fixed order across the tasks. Each slave
        /// waits for the master's signal before configuring and replies afterwards. The master
        /// configures first, then releases all slaves and waits for every reply. Vendor errors and
        /// 20-second event timeouts throw instead of returning a code.
        /// </summary>
        private int CommitSync()
        {
            if (Sync.Topology == SyncTopology.Slave)
            {
                if (!_syncEventM2S.WaitOne(20000))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                }
            }

            int iRetVal = 0;
            if ((iRetVal = AIConfigClock()) != SolbeNorCode.NoError)
            {
                ThrowException(iRetVal);
            }

            if (Sync.Topology != SyncTopology.Independent)
            {
                if ((iRetVal = AISyncConfig()) < 0)
                {
                    ThrowException(iRetVal);
                }
            }
            if (Sync.Topology == SyncTopology.Slave)
            {
                _syncEventS2M.Set();
            }

            if (Sync.Topology == SyncTopology.Master)
            {
                foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventM2S))
                {
                    ev.Set();
                }

                foreach (AutoResetEvent ev in SnapshotSlaveEvents(_listSyncSlaveEventS2M))
                {
                    if (!ev.WaitOne(20000))
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Sync timeout.");
                    }
                }
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Record writer. It waits for a full block in _localBuffer, writes the raw bytes of its
        /// ints to the file and copies the block to the preview buffer. For finite records it sets
        /// TaskDone once Record.Length seconds are written. After the loop it flushes what remains
        /// and closes the file. Errors are queued for the caller and do not end the loop.
        /// </summary>
        private void ThdWriteDataFile()
        {
            // Four bytes per int.
            byte[] pWriteBuf = new byte[_recordBlockSize * 4];
            int[] pBufGetData = new int[_recordBlockSize];
            int[] localpretdata = new int[_recordBlockSize];            //用于清楚_localPreviewBuffer中过多数据的临时变量
            long nSampleWrited = 0;

            while (!TaskDone)
            {
                // A new waiter is built on each pass. ActivateWaitEvents sets it when a block is
                // buffered or the task has ended.
                WaitEvent blockReady = new WaitEvent(() =>
                {
                    return TaskDone || (_localBuffer.NumOfElement >= _recordBlockSize);
                });

                try
                {
                    // The 100 ms limit lets the loop recheck TaskDone even when no data arrives.
                    if (blockReady.EnqueueWait(EventQueue, 100))
                    {
                        if (!TaskDone)
                        {
                            /* Get data from localbuffer to pBufGetData[] */
                            if ((_localBuffer.NumOfElement >= _recordBlockSize))
                            {
                                _localBuffer.Dequeue(ref pBufGetData, _recordBlockSize);
                                Buffer.BlockCopy(pBufGetData, 0, pWriteBuf, 0, _recordBlockSize * 4);
                                WriteDataToFile(pWriteBuf, 0, _recordBlockSize * 4);

                                nSampleWrited += _recordBlockSize;
                                // Example: 8192 ints written with 4 channels at 10000 S/s give
                                // 8192 / 4 / 10000 = 0.2048 s.
                                _recordedLength = (double)(nSampleWrited) / Channels.Count / _adjustedSampleRate;

                                /* Write data to _localPreviewBuffer for Preview usage */
                                if (_previewBufferLock.WaitOne(1))                       //1 means give up this loop if lock failed
                                {
                                    // If the preview buffer has less room than a block, its oldest
                                    // ints are discarded so the new block fits and the preview
                                    // holds the newest data.
                                    if (_localPreviewBuffer.CurrentCapacity < _recordBlockSize)
                                    {
                                        _localPreviewBuffer.Dequeue(ref localpretdata, (_recordBlockSize - _localPreviewBuffer.CurrentCapacity));
                                    }
                                    _localPreviewBuffer.Enqueue(pBufGetData, _recordBlockSize);
                                    _previewBufferLock.ReleaseMutex();
                                    // Wakes a preview reader that may be waiting for this block.
                                    ActivateWaitEvents();
                                }

                                if (Record.Mode == RecordMode.Finite)
                                {
                                    if (_recordedLength >= Record.Length)
                                    {
                                        JYLog.Print("Record 完成数据采集");
                                        TaskDone = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
                }
            }

            /*Stop the on going task*/
            if (Record.Mode == RecordMode.Finite)
            {
                // Stop joins this very thread, so it is started asynchronously instead of being
                // called here.
                new Action(Stop).BeginInvoke(null, null);
            }
            /* write data in local buffer to file if input length larger than actual acquisition,end task use this
            * eg:acquisition 1.2s and input length is 2s,insert the left 0.8s...
            */
            try
            {
                if (Mode == AIMode.Record)
                {
                    if (Record.Mode == RecordMode.Finite)
                    {
                        if (_recordedLength < Record.Length)
                        {
                            int pFiniteLeftBufLen;
                            while ((_recordedLength < Record.Length) && (_localBuffer.NumOfElement > 0))
                            {
                                // Each chunk is the smallest of three amounts: what is buffered,
                                // what is still missing from Record.Length, and one block.
                                // Example: Length 2 s, 1.5 s recorded, 10000 S/s, 4 channels gives
                                // 0.5 × 10000 × 4 = 20000 ints missing, capped to an 8192-int
                                // block.
                                pFiniteLeftBufLen = ((_localBuffer.NumOfElement) > (int)((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count))
                                    ? ((int)((Record.Length - _recordedLength) * _adjustedSampleRate * Channels.Count))
                                    : (_localBuffer.NumOfElement);
                                pFiniteLeftBufLen = Math.Min(pFiniteLeftBufLen, pBufGetData.Length);
                                _localBuffer.Dequeue(ref pBufGetData, pFiniteLeftBufLen);
                                Buffer.BlockCopy(pBufGetData, 0, pWriteBuf, 0, pFiniteLeftBufLen * 4);
                                WriteDataToFile(pWriteBuf, 0, pFiniteLeftBufLen * 4);

                                nSampleWrited += pFiniteLeftBufLen;
                                _recordedLength = (double)(nSampleWrited) / Channels.Count / _adjustedSampleRate;
                            }
                        }
                    }
                    else          //continuous acquire task need write
                    {
                        if (Record.Mode == RecordMode.Infinite)
                        {
                            // Infinite records drain everything left in _localBuffer in
                            // block-sized chunks.
                            while (_localBuffer.NumOfElement > 0)
                            {
                                int infiniteLeftLen = System.Math.Min(_localBuffer.NumOfElement, _recordBlockSize);

                                _localBuffer.Dequeue(ref pBufGetData, infiniteLeftLen);
                                Buffer.BlockCopy(pBufGetData, 0, pWriteBuf, 0, infiniteLeftLen * 4);
                                WriteDataToFile(pWriteBuf, 0, infiniteLeftLen * 4);
                                nSampleWrited += infiniteLeftLen;

                                _recordedLength = (double)(nSampleWrited) / Channels.Count / _adjustedSampleRate;
                            }
                        }
                    }
                    // _recordDone is set even when the finite flush ends short of Record.Length
                    // because the buffer ran dry.
                    _recordDone = true;
                }
            }
            catch (Exception e)
            {
                _threadException.AppendThreadException(new JYDriverException("Inner Exception", e));
            }

            try
            {
                // The file is closed in a separate try, so a failed flush still reaches the close.
                CloseRecordFile();
            }
            catch (Exception e)
            {
                JYLog.Print(e.Message);
            }
        }

        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            // The row count is the total length divided by the channel count. That equals the row
            // count when buf has one column per channel.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Wraps the 2-D preview read for a flat buffer of interleaved frames; buf must hold
        /// samplesPerChannel whole frames.
        /// </summary>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:参数buf长度不足");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            double[,] buffer = new double[samplesPerChannel, Channels.Count];
            // Copies the first samplesPerChannel frames of the 1-D buffer into a [samples, channels]
            // array. Both have the same row-major interleaved layout.
            Buffer.BlockCopy(buf, 0, buffer, 0, buffer.Length * sizeof(double));
            GetRecordPreviewData(ref buffer, samplesPerChannel, timeout);
            // The whole block is copied back, so frames the read did not fill keep the values
            // copied in above.
            Buffer.BlockCopy(buffer, 0, buf, 0, buffer.Length * sizeof(double));
        }

        /// <summary>
        /// 用于record采集过程中获取缩减数据用于绘制波形
        /// </summary>
        /// <param name="buf">ReadData readBuffer maxsize</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Rethrows errors queued by the writer thread before doing anything else.
            _threadException.ReportThreadExceptions();

            if ((buf.GetLength(0) < samplesPerChannel) || (buf.GetLength(1) != Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:参数buf的大小不合理");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }

            // Shares _waitLock with ReadRawData, so only one blocking read runs at a time.
            lock (_waitLock)
            {
                int iRetVal = SolbeNorCode.NoError;

                if (Mode != AIMode.Record)
                {
                    JYLog.Print("Not Record Mode cannot call this Method...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

                // Preview data is available only while recording is in progress.
                if (_recordDone || _taskDone)
                {
                    JYLog.Print("Record is Done...");
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
                }

                if (samplesPerChannel <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                if ((buf.GetLength(0) < samplesPerChannel) || (buf.GetLength(1) < Channels.Count))
                {
                    JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));

                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError,
                        "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
                }

                //缓存数据中没有足够的数据的情况下等待数据缓存数据足够或者任务完成
                WaitEvent dataReady = new WaitEvent(() =>
                {
                    return TaskDone || ((_localPreviewBuffer.NumOfElement / Channels.Count) >= samplesPerChannel);
                });

                // A timeout is only logged; the method continues with whatever preview data is
                // present.
                if (!dataReady.EnqueueWait(EventQueue, timeout))
                {
                    JYLog.Print(JYLogLevel.DEBUG, "Timeout...");
                }

                JYLog.Print(JYLogLevel.DEBUG, "_localPreviewBuffer.NumOfElement={0}...", _localPreviewBuffer.NumOfElement);
                if (_localPreviewBuffer.NumOfElement <= 0)
                {
                    JYLog.Print(JYLogLevel.DEBUG, "No samples...");
                    return;
                }

                int len = Math.Min(samplesPerChannel, _localPreviewBuffer.NumOfElement / Channels.Count);  //必须定义该len

                // The mutex keeps the writer from trimming or appending while frames are removed.
                // The writer itself gives up its attempt after 1 ms.
                if (_previewBufferLock.WaitOne(-1))
                {
                    _localPreviewBuffer.Dequeue(ref _previewDataConvertBuffer, len * Channels.Count);
                    _previewBufferLock.ReleaseMutex();

                    // Scales as many rows as both the scratch array and buf have, using each
                    // column's range code.
                    if ((iRetVal = ScaleRawData(_previewDataConvertBuffer, buf)) < 0)
                    {
                        JYLog.Print(JYLogLevel.ERROR, "ScaleRawData Failed,Error Code = {0}", iRetVal);
                        throw new JYDriverException(iRetVal);
                    }
                    JYLog.Print(JYLogLevel.DEBUG, "Get Record {0}", len);
                }
            }
        }

        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Returns a snapshot of the writer's progress, then rethrows any error the writer
            // queued. The out values are set even when the call throws.
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
            recordedLength = _recordedLength;
            recordDone = _recordDone;
            _threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 需要指定每次读取的数据点数，当到达一定数据点数时，ThdAcquireData()会激活队列中需要此数据点数的事件
        /// </summary>
        public void ReadData(ref double[,] Buf, int timeout)
        {
            // Reads as many frames as Buf has rows, then converts them to volts with the
            // per-channel range codes.
            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            if ((Buf.GetLength(1) < _channels.Count) || (Buf.GetLength(0) < 0))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            int iSampPerChn = Buf.GetLength(0);
            int[,] rawBuf = new int[iSampPerChn, _channels.Count];
            ReadRawData(ref rawBuf, iSampPerChn, timeout);
            ScaleRawData(rawBuf, Buf);
            GC.Collect();
        }

        public void ReadData(ref double[,] Buf, int SamplesPerChannel, int timeout)
        {
            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            // The caller sets the frame count. Scaling fills only the rows that both the temporary
            // array and Buf have.
            int[,] rawbuf = new int[SamplesPerChannel, _channels.Count];
            ReadRawData(ref rawbuf, SamplesPerChannel, timeout);
            ScaleRawData(rawbuf, Buf);
            GC.Collect();
        }

        public void ReadData(ref double[] Buf, int timeout)
        {
            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            // Frames are whole multiples of the channel count; any remainder at the end of Buf is
            // left untouched.
            int iSampsPerChn = Buf.GetLength(0) / _channels.Count;
            int[] rawbuf = new int[iSampsPerChn * _channels.Count];
            ReadRawData(ref rawbuf, iSampsPerChn, timeout);
            ScaleRawData(rawbuf, Buf);
            GC.Collect();
        }

        public void ReadData(ref double[] Buf, int SamplesPerChannel, int timeout)
        {
            int[] rawbuf = new int[SamplesPerChannel * _channels.Count];
            ReadRawData(ref rawbuf, SamplesPerChannel, timeout);
            ScaleRawData(rawbuf, Buf);
            GC.Collect();
        }

        public void ReadData(IntPtr Buf, int SamplesPerChannel, int timeout)
        {
            if (_channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            // Raw frames pass through a temporary unmanaged block of 4 bytes per value. The block
            // is freed even when the read throws.
            IntPtr rawbuf = Marshal.AllocHGlobal(SamplesPerChannel * Channels.Count * 4);
            try
            {
                ReadRawData(rawbuf, SamplesPerChannel, timeout);
                ScaleRawData(rawbuf, Buf, SamplesPerChannel);
            }
            finally
            {
                Marshal.FreeHGlobal(rawbuf);
            }
            GC.Collect();
        }

        public void ReadRawData(IntPtr Buf, int SamplesPerChannel, int timeout)
        {
            // Waits until SamplesPerChannel frames are buffered or the task ends, then copies them
            // out. Example: a finished task with 300 frames left accepts a request for 300, but a
            // request for 500 fails here with IncorrectCallOrder. If the task ends during the wait
            // with 300 left, a request for 500 returns 300 frames without an error.
            if ((_taskDone) && (SamplesPerChannel > AvailableSamples))
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
            }

            if (SamplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesPerChannelErrorParam");
            }

            if (_syncError)
            {
                // A failed synchronized start is reported here: the configuration thread is
                // aborted, the flag cleared and an exception thrown.
                _syncConfigThread.Abort();
                _syncError = false;
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SyncParamError");
            }

            bool timeOut = false;
            int samples = SamplesPerChannel;

            lock (_waitLock)
            {
                // ActivateWaitEvents checks this condition on the acquisition thread and sets the
                // event when it holds.
                WaitEvent dataReady = new WaitEvent(() =>
                {
                    return TaskDone || (AvailableSamples >= SamplesPerChannel);
                });

                if (!dataReady.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }

                int availableSamples = (AvailableSamples);
                if ((!timeOut) && (availableSamples < SamplesPerChannel))   //!timeOut equals timeOut == Flase
                {
                    samples = availableSamples;
                }
                else if (timeOut)
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                }

                // Whole frames are dequeued while _waitLock is still held.
                _localBuffer.Dequeue(Buf, 0, (samples * _channels.Count));
            }

            // Overflow is reported after the data has been copied, so the caller's buffer is
            // filled even though the call throws.
            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
            }

            if (timeOut)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
            }
        }

        public void ReadRawData(ref int[,] Buf, int timeout)
        {
            // Reads as many frames as Buf has rows.
            int iSamplesPerChannel = Buf.GetLength(0);

            if (Buf.GetLength(1) < _channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            ReadRawData(ref Buf, iSamplesPerChannel, timeout);
        }

        /// <summary>
        /// 数据采集结束或中断，该方法不检查buffer中数据点数是否足够，返回数据采集完成的数据点数，
        /// 如果当前的数据点数在timeout时间内不能达到函数输入参数的需要的数据点数，返回确定的数据点数
        /// 对于有限采样或者有限录制，返回完成的全部数据
        /// 对于无限采样或者无限录制，返回timeout时间内的数据
        /// </summary>
        public void ReadRawData(ref int[,] Buf, int SamplesPerChannel, int timeout)
        {
            if ((_taskDone) && (SamplesPerChannel > AvailableSamples))
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
            }

            if (SamplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesPerChannelErrorParam");
            }

            // Buf must hold SamplesPerChannel rows and one column per channel.
            if ((Buf.GetLength(1) < _channels.Count) || (Buf.GetLength(0) < SamplesPerChannel))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }

            if (_syncError)
            {
                _syncConfigThread.Abort();
                _syncError = false;
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SyncParamError");
            }

            bool timeOut = false;
            int samples = SamplesPerChannel;

            lock (_waitLock)
            {
                WaitEvent dataReady = new WaitEvent(() =>
                {
                    return TaskDone || (AvailableSamples >= SamplesPerChannel);
                });

                if (!dataReady.EnqueueWait(EventQueue, timeout))
                {
                    timeOut = true;
                }

                int availableSamples = AvailableSamples;
                if ((!timeOut) && (availableSamples < SamplesPerChannel))          //结束采集但不足SamplesPerChannel的情况下读取剩余部分
                {
                    samples = availableSamples;
                }
                else if (timeOut)
                {
                    JYLog.Print("读取超时，需要返回确定性结果！");
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                }
                // Frames are copied row by row into Buf in Channels order.
                _localBuffer.Dequeue(ref Buf, (samples * _channels.Count));
            }

            if (_isOverflow)
            {
                _isOverflow = false;
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
            }

            if (timeOut)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
            }
        }

        public void ReadRawData(ref int[] Buf, int timeout)
        {
            int iSamplesPerChan = Buf.Length / _channels.Count;
            int[,] rawbuf = new int[iSamplesPerChan, _channels.Count];
            ReadRawData(ref rawbuf, iSamplesPerChan, timeout);
            // Reads into a 2-D array, then copies byte for byte (4 bytes per int) into the flat
            // buffer; both use interleaved frames.
            Buffer.BlockCopy(rawbuf, 0, Buf, 0, (iSamplesPerChan * _channels.Count * 4));
            GC.Collect();
        }

        public void ReadRawData(ref int[] Buf, int SamplesPerChannel, int timeout)
        {
            int[,] rawbuf = new int[SamplesPerChannel, _channels.Count];
            ReadRawData(ref rawbuf, SamplesPerChannel, timeout);
            Buffer.BlockCopy(rawbuf, 0, Buf, 0, SamplesPerChannel * _channels.Count * 4);
        }

        /// <summary>
        /// In Master or Slave topology it first waits up to 5000 one-millisecond polls for
        /// SyncConfig to report a successful start, then throws TimeOut. The trigger is issued only
        /// while the task runs with a software trigger type; otherwise the call does nothing.
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int iRetVal = 0;
            int iTimeout = 0;
            if (_sync.Topology != SyncTopology.Independent)
            {
                while (true)
                {
                    if (_syncOK)
                    {
                        break;
                    }

                    iTimeout++;

                    if (iTimeout >= 5000)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                    }

                    Thread.Sleep(1);
                }
            }

            if ((!TaskDone) && (_trigger.Type == AITriggerType.SoftWare))
            {
                iRetVal = DSAVendorImport.DSA_TRG_SoftTriggerGen(_devHandle.CardID);

                if (iRetVal != SolbeNorCode.NoError)
                {
                    ThrowException(iRetVal);
                    return;
                }
            }
        }

        public bool WaitUntilDone(int timeout)
        {
            // Returns true at once if the task is done. Otherwise it waits up to timeout on the
            // completion waiter and returns false on timeout.
            if (_taskDone)
            {
                return true;
            }

            if (!_waitUntilDoneEvent.EnqueueWait(_eventQueue, timeout))
            {
                return false;
            }

            return true;
        }

        public void AddChannel(int channelID, double rangeLow = -10, double rangeHigh = 10, 
            Coupling coupling = Coupling.DC, AITerminal terminalCfg = AITerminal.Differential, bool enableIEPE = false)
        {
            // ID -1 replaces the whole list with every channel from 0 to DiffChannelCount − 1,
            // using the given settings. Any other ID must be in that range and not already added.
            if (rangeHigh <= rangeLow)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }

            if ((channelID < -1) || (channelID >= _devHandle.DiffChannelCount))
            {
                JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
            }

            if (channelID == -1)
            {
                int allCh = (int)_devHandle.DiffChannelCount;
                _channels.Clear();
                for (int i = 0; i < allCh; i++)
                {
                    _channels.Add(new AIChannel(i, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
                }
                return;
            }

            if (_channels.FindIndex(t => t.ChannelID == channelID) >= 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID is existed!");
            }

            _channels.Add(new AIChannel(channelID, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
        }
        public void AddChannel(int[] channelID, double rangeLow = -10, double rangeHigh = 10, 
            Coupling coupling = Coupling.DC, AITerminal terminalCfg = AITerminal.Differential, bool enableIEPE = false)
        {
            // Every ID is checked before any is added, so an out-of-range or already present ID
            // leaves the list unchanged.
            if (rangeHigh <= rangeLow)
            {
                JYLog.Print(JYLogLevel.ERROR, "Range Check Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Range Check Error.");
            }

            foreach (int i in channelID)
            {
                if ((i < 0) || (i >= _devHandle.DiffChannelCount))
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
                }

                if (_channels.FindIndex(t => t.ChannelID == i) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID is existed!");
                }
            }

            foreach (int i in channelID)
            {
                _channels.Add(new AIChannel(i, rangeLow, rangeHigh, coupling, terminalCfg, enableIEPE));
            }
        }

        public void RemoveChannel(int channelID)
        {
            // ID -1 removes every channel; an ID not in the list throws.
            if (channelID == -1)
            {
                _channels.Clear();
                return;
            }

            int iIndex = _channels.FindIndex(t => t.ChannelID == channelID);

            if (iIndex >= 0)
            {
                _channels.RemoveAt(iIndex);
                return;
            }

            JYLog.Print(JYLogLevel.ERROR, "ChannelID Check Error.");
            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelID Check Error.");
        }

        /// <summary>
        /// 将数据装入_localBuffer里，超出容量时标记溢出
        /// </summary>
        private void EnQueueElems(int[] buffer)
        {
            // Capacity is 20 seconds of frames, and a block that would exceed it is dropped whole.
            // Example: 10000 S/s and 4 channels allow 800000 ints.
            if ((_localBuffer.NumOfElement + buffer.Length) > (_bufLenInSamples * _channels.Count))
            {
                _isOverflow = true;
                return;
            }
            _localBuffer.Enqueue(buffer);
        }

        /// <summary>
        /// 激活EventQueue中符合条件的WaitEvent的Handle
        /// </summary>
        private void ActivateWaitEvents()
        {
            // Locks the queue so waiters cannot be added while it is scanned.
            lock (EventQueue)
            {
                // Each waiter present at the start is examined once. Satisfied waiters are set and
                // leave the queue, unsatisfied ones go back at the end, and disabled ones are
                // dropped.
                int count = EventQueue.Count;
                for (int i = 0; i < count; i++)
                {
                    WaitEvent evt = EventQueue.Dequeue();

                    if (evt.IsEnabled)
                    {
                        // Once TaskDone is true, every enabled waiter is released, whatever its
                        // own condition.
                        if ((TaskDone) || evt.ConditionHandler())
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

        private int CreateRecordFile()
        {
            // The writer thread owns this stream until CloseRecordFile.
            _fs = new FileStream(Record.FilePath, FileMode.Create);
            _wt = new BinaryWriter(_fs);
            return SolbeNorCode.NoError;
        }

        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }

            // Writes count bytes from data starting at index, with no header or framing.
            _wt.Write(data, index, count);
            return SolbeNorCode.NoError;
        }

        private int CloseRecordFile()
        {
            // Closes the writer before the stream beneath it.
            _wt.Close();
            _fs.Close();
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// PCIE boards require the number of samples to fill one onbroad memory block.If the user requests
        /// a value that is not an exact multiple,the driver will pick a larger value that is an exact mutiple
        /// </summary>
        private uint GetNearest2N(uint a)
        {
            // Shifts a left until its highest set bit reaches bit 29. If that bit started at
            // position p (p below 29), the loop stops at i = 28 − p and returns 1 << (p + 3).
            // Example: 500 has p = 8, stops at i = 20 and returns 1 << 11 = 2048. Zero returns 1.
            uint result = 1;
            if(a <= 0)
            {
                return result;
            }

            for (int i = 0; i < 32; i++ )
            {
                a = a << 1;
                if ((a & 0x20000000) == 0x20000000)
                {
                    if ((a & 0x7FFFFFFF) > 0)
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

        /// <summary>
        /// Reports ErrorParam only for a pseudodifferential channel whose ID is at or beyond
        /// DiffChannelCount.
        /// </summary>
        private int CheckChannelID(int channelID, AITerminal terminalChannel)
        {
            if (
                (channelID >= _devHandle.DiffChannelCount)
                && (terminalChannel == AITerminal.Pseudodifferential)
                )
            {
                return SolbeNorCode.ErrorParam;
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 整个buffer数据，rawbuf[0][0]==rawbuf[1][0]...
        /// rawbuf[array[chn]][0]==rawbuf[array[chn]][1]...
        /// rawbuf[0][0]==rawbuf[0][1]...
        /// rawbuf[array[chn]][0]==rawbuf[array[chn]][1]...
        /// </summary>
        unsafe private int ScaleRawData(IntPtr rawbuf, IntPtr scaledData, int SamplesPerChannel)
        {
            // Treats both pointers as interleaved frames of Channels.Count values. It converts one
            // value per vendor call, using the column's code from _rangeArray.
            int samples = 0;
            int chanCount = 0;
            samples = SamplesPerChannel;
            chanCount = (Channels.Count);
            int[] rawValue_Temp = new int[1];
            double[] scaledValue_Temp = new double[1];

            for (int chn = 0; chn < (chanCount); chn++)
            {
                for (int row = 0; row < (samples); row++)
                {
                    // Offsetting the base by chn and then indexing by row × chanCount picks column
                    // chn of frame row.
                    rawValue_Temp[0] = ((int*)rawbuf + chn)[row * chanCount];
                    DSAVendorImport.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[chn], rawValue_Temp, scaledValue_Temp, 1);
                    *((double*)scaledData + row * chanCount + chn) = scaledValue_Temp[0];
                }
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Convert raw value(integers) to voltage
        /// based on channel number and range,values will be altered
        /// </summary>
        private int ScaleRawData(int[,] rawbuf, double[,] scaledData)
        {
            // Converts only the rows and columns present in both arrays; the rest of scaledData is
            // untouched.
            int samples = 0;
            int chanCount = 0;

            samples = System.Math.Min(scaledData.GetLength(0), rawbuf.GetLength(0));
            chanCount = System.Math.Min(scaledData.GetLength(1), rawbuf.GetLength(1));

            int[] rawValue_Temp = new int[1];
            double[] scaledValue_Temp = new double[1];

            for (int chn = 0; chn < (chanCount); chn++)
            {
                for (int row = 0; row < (samples); row++)
                {
                    rawValue_Temp[0] = rawbuf[row, chn];
                    DSAVendorImport.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[chn], rawValue_Temp, scaledValue_Temp, rawValue_Temp.Length);
                    scaledData[row, chn] = scaledValue_Temp[0];
                }
            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Walks the flat buffer as interleaved frames. The return value is the code of the last
        /// conversion only.
        /// </summary>
        private int ScaleRawData(int[] rawbuf, double[] scaledData)
        {
            short iRetVal = 0;
            int iSampsPerChn = 0;

            iSampsPerChn = rawbuf.Length / _channels.Count;

            int[] rawValue_Temp = new int[1];
            double[] scaledValue_Temp = new double[1];
            for (int iChn = 0; iChn < _channels.Count; iChn++)
            {
                for (int iSamp = 0; iSamp < iSampsPerChn; iSamp++)
                {
                    // Indexes the flat buffer as interleaved frames of one value per channel.
                    rawValue_Temp[0] = rawbuf[iSamp * _channels.Count + iChn];
                    iRetVal = (short)(DSAVendorImport.DSA_AI_ContVScale(_devHandle.CardID, _rangeArray[iChn], rawValue_Temp, scaledValue_Temp, rawValue_Temp.Length));
                    scaledData[iSamp * _channels.Count + iChn] = scaledValue_Temp[0];
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Rounds requestSize up to the next multiple of blockSize by counting upward. A zero block
        /// size returns the request unchanged. Example: 1000 with a block size of 256 becomes 1024.
        /// </summary>
        private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
        {
            if (blockSize <= 0)
            {
                return requestSize;
            }
            uint resultSize = requestSize;
            while (true)
            {
                if ((resultSize % blockSize) == 0)
                {
                    break;
                }
                resultSize++;
            }
            return resultSize;
        }

        /// <summary>
        /// Builds the clock-source word from TimeBaseSource and, for a master, from its timebase
        /// export, then sets the card rate to SampleRate. Internal and unknown sources start at 0
        /// and SSI starts at 0x0004. A master ORs in 0x0010 when it exports a timebase and 0x0800
        /// when that export is SSI.
        /// </summary>
        private int AIConfigClock()
        {
            int iRetVal;
            ushort AdClockSrc;
            switch (_timeBaseSource)
            {
                case TimeBaseSource.Internal:
                    AdClockSrc = 0x0000;
                    break;
                case TimeBaseSource.SSI:
                    AdClockSrc = 0x0004;
                    break;
                default:
                    AdClockSrc = 0x0000;
                    break;
            }

            double freq;

            if (Sync.Topology == SyncTopology.Master)
            {
                if (Sync.TimeBaseExport != SyncSignalTernimal.NONE)
                {
                    AdClockSrc |= 0x0010;
                }
                else
                {
                    AdClockSrc |= 0x0000;
                }

                SyncSignalTernimal clkOut = Sync.TimeBaseExport;

                if (clkOut == SyncSignalTernimal.SSI)
                {
                    AdClockSrc |= 0x0800;
                }
                else
                {
                    AdClockSrc |= 0x0000;
                }
            }

            // Any nonzero vendor result is returned as the error code.
            if ((iRetVal = DSAVendorImport.DSA_ConfigSpeedRate(_devHandle.CardID, 0, AdClockSrc, _adjustedSampleRate, out freq)) != 0)
            {
                return iRetVal;
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Assembles the source word, retrigger count and delay from Trigger and sends them in one
        /// DSA_TRG_Config call, configuring the analog trigger first when that type is used. An
        /// unknown analog source or condition, or an unknown digital source or edge, returns
        /// ErrorParam before anything is sent. It also sets _enableReTrigger, which ConfigContAcq
        /// reads afterwards.
        /// </summary>
        private int AIConfigTrigger()
        {
            int iRetVal = 0;
            uint TrgSrc = 0x00000000;      //模拟通道或数字通道或外部触发模式
            uint TrgDelayCount = 0;
            ushort TrgChannel = 0;
            ushort TrgTestMode = 0;

            double TrgLevel = 0;           //模拟触发通道触发电平
            ushort TrgSlope = 0;           //模拟触发通道触发方向

            //Menaul trigger and external trigger source
            ushort TrgCount = 0;           //Retigger次数

            // Immediate sets only 0x0040 and skips the block below; the other types start from
            // zero.
            if (Trigger.Type == AITriggerType.Immediate)
            {
                TrgSrc = 0x0040;
            }

            if ((Trigger != null) && (Trigger.Type != AITriggerType.Immediate))
            {
                // The delay is passed as a count through a uint cast; zero adds no delay bit.
                if (Trigger.Delay == 0)
                {
                    TrgSrc |= 0x00000000;
                }
                else
                {
                    TrgSrc |= 0x00000001;
                    TrgDelayCount = (uint)(Trigger.Delay);
                }

                // Retrigger is applied only in finite mode. A count of -1 is passed to the card as
                // 0, and the retrigger flag then stays set until the next start.
                if ((Trigger.ReTriggerCount != 0) && (_acqMode == AIMode.Finite))
                {
                    TrgSrc |= 0x00000200;
                    if (Trigger.ReTriggerCount == -1)
                    {
                        TrgCount = 0;
                    }
                    else
                    {
                        TrgCount = (ushort)(Trigger.ReTriggerCount);        //need delay time > ReTriggerTime   
                    }
                    _enableReTrigger = true;
                }

                if (Trigger.Type == AITriggerType.Analog)
                {
                    // Analog sets 0x0020 and maps CH0–CH7 to channels 0–7, rising to slope 0 and
                    // falling to slope 1.
                    TrgSrc |= 0x00000020;
                    switch (Trigger.Analog.Source)
                    {
                        case AIAnalogTriggerSource.CH0:
                            TrgChannel = 0;
                            break;
                        case AIAnalogTriggerSource.CH1:
                            TrgChannel = 1;
                            break;
                        case AIAnalogTriggerSource.CH2:
                            TrgChannel = 2;
                            break;
                        case AIAnalogTriggerSource.CH3:
                            TrgChannel = 3;
                            break;
                        case AIAnalogTriggerSource.CH4:
                            TrgChannel = 4;
                            break;
                        case AIAnalogTriggerSource.CH5:
                            TrgChannel = 5;
                            break;
                        case AIAnalogTriggerSource.CH6:
                            TrgChannel = 6;
                            break;
                        case AIAnalogTriggerSource.CH7:
                            TrgChannel = 7;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }

                    switch (Trigger.Analog.Condition)
                    {
                        case AIAnalogTriggerCondition.Rising:
                            TrgSlope = 0;
                            break;
                        case AIAnalogTriggerCondition.Falling:
                            TrgSlope = 1;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }
                    TrgLevel = Trigger.Analog.Level;
                }

                // Digital: TRGIN adds 0x0010 and SSI adds 0x00d0. A rising edge adds 0x0100, while
                // falling adds nothing.
                if (Trigger.Type == AITriggerType.Digital)
                {
                    AIDigitalTriggerSource src = Trigger.Digital.Source;
                    switch (src)
                    {
                        case AIDigitalTriggerSource.TRGIN:
                            TrgSrc |= 0x00000010;
                            break;
                        case AIDigitalTriggerSource.SSI:
                            TrgSrc |= 0x000000d0;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }

                    AIDigitalTriggerEdge trgEdge = Trigger.Digital.Edge;
                    switch (trgEdge)
                    {
                        case AIDigitalTriggerEdge.Rising:
                            TrgSrc |= 0x00000100;
                            break;
                        case AIDigitalTriggerEdge.Falling:
                            TrgSrc |= 0x00000000;
                            break;
                        default:
                            return SolbeNorCode.ErrorParam;
                    }

                }

                // A software trigger adds no bits; SendSoftwareTrigger generates the trigger
                // later.
                if (Trigger.Type == AITriggerType.SoftWare)
                {
                    TrgSrc |= 0x00000000;
                }
            }

            if (Trigger.Type == AITriggerType.Analog)
            {
                iRetVal = DSAVendorImport.DSA_TRG_ConfigAnalogTrigger(_devHandle.CardID, TrgChannel, TrgSlope, TrgLevel);

                if (iRetVal != 0)
                {
                    return iRetVal;
                }
            }

            // The source word is cast to ushort, and every bit set above fits in 16 bits. Only a
            // negative result counts as failure.
            short TrgSyncConfigRetVal = DSAVendorImport.DSA_TRG_Config(_devHandle.CardID, 0x01, (ushort)TrgSrc, TrgCount, (uint)TrgDelayCount);
            iRetVal = TrgSyncConfigRetVal;

            if (TrgSyncConfigRetVal < 0)
            {
                return iRetVal;
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Puts the card into multi-card mode: 1 for master and 2 for slave, with any other
        /// topology returning ErrorParam. A master first routes its trigger out, using 0x0045 for
        /// SSI and 0 otherwise. Both then configure the trigger without checking its result, and
        /// the sync pulse must be routed over SSI or the call fails.
        /// </summary>
        private int AISyncConfig()
        {
            ushort SyncMode;
            ushort SyncPulseSrc;
            ushort SyncTriggerOut;
            int iRetVal = 0;

            //set wether is  master or slave
            SyncTopology at = Sync.Topology;
            switch (at)
            {
                case SyncTopology.Master:
                    SyncMode = 1;
                    break;
                case SyncTopology.Slave:
                    SyncMode = 2;
                    break;
                default:
                    return SolbeNorCode.ErrorParam;
            }

            //Master export trigger signal to slave board--
            if (Sync.Topology == SyncTopology.Master)
            {
                SyncSignalTernimal TrgofOut = Sync.TriggerExport;

                if (TrgofOut == SyncSignalTernimal.SSI)
                {
                    SyncTriggerOut = 0x0045;
                }
                else
                {
                    SyncTriggerOut = 0x0000;
                }

                iRetVal = DSAVendorImport.DSA_TRG_SourceConn(_devHandle.CardID, SyncTriggerOut);

                if (iRetVal != 0)
                {
                    return iRetVal;
                }
            }

            //Both master and slave input trigger by ssi__use internal only
            AIConfigTrigger();

            SyncSignalTernimal syncBoardSelect = Sync.SyncPulseRouting;
            if (syncBoardSelect == SyncSignalTernimal.SSI)
            {
                SyncPulseSrc = 1;
            }
            else
            {
                return SolbeNorCode.ErrorParam;
            }

            iRetVal = DSAVendorImport.DSA_SYN_ConfigMultiCard(_devHandle.CardID, SyncMode, SyncPulseSrc);
            if (iRetVal != 0)
            {
                return iRetVal;
            }

            return SolbeNorCode.NoError;
        }

        private int SendSyncSignal()
        {
            // Issues DSA_SYN_SyncStart for a master; other topologies do nothing and return
            // NoError.
            int iRetVal = 0;

            if (Sync.Topology == SyncTopology.Master)
            {
                iRetVal = DSAVendorImport.DSA_SYN_SyncStart(_devHandle.CardID);
                if (iRetVal != 0)
                {
                    return iRetVal;
                }

            }
            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// 配置采集缓存
        /// </summary>
        private int ConfigContAcq()
        {
            // Chooses the host buffer size and mode, tells the card whether to double-buffer, then
            // allocates aligned buffers. _AIDoubleBuffSize counts frames.
            _enableAIDbfMode = false;
            short iRetVal;
            if (_acqMode == AIMode.Finite)
            {
                // Finite without retrigger: a single channel asking for less than one second of
                // samples gets one buffer sized to the request. Otherwise 100 ms halves are used
                // in double-buffer mode. Example: 10000 S/s gives 1000 frames per half, rounded up
                // to the card's block size.
                if (_trigger.ReTriggerCount == 0)
                {
                    uint getL_100msecBuffer = (uint)(_adjustedSampleRate / 10);
                    getL_100msecBuffer = (getL_100msecBuffer == 0) ? 1 : getL_100msecBuffer;

                    uint L_100msecBufferLen = GetNearestOfMBlocksize(getL_100msecBuffer, _devHandle.AIDBFBlockSize);

                    if ((_samplesToAcquire < (_adjustedSampleRate)) && (Channels.Count == 1))
                    {
                        _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)_samplesToAcquire, _devHandle.AIDBFBlockSize);
                    }
                    else
                    {
                        _AIDoubleBuffSize = L_100msecBufferLen;
                        _enableAIDbfMode = true;
                    }
                }
                else if (_trigger.ReTriggerCount == -1)
                {
                    // Endless retrigger (-1) double-buffers one trigger's worth of samples per
                    // half.
                    _AIDoubleBuffSize = GetNearestOfMBlocksize((uint)(_samplesToAcquire), _devHandle.AIDBFBlockSize);
                    _enableAIDbfMode = true;
                }
                else
                {
                    _enableAIDbfMode = false;
                    // A fixed retrigger count puts every segment in one buffer: 1000 samples and
                    // ReTriggerCount 2 give 3000 frames.
                    _AIDoubleBuffSize = (uint)(_samplesToAcquire * (_trigger.ReTriggerCount + 1));
                }
            }
            else   //连续采集模式需要使用双缓冲
            {
                // Continuous mode always double-buffers 100 ms halves.
                uint getL_100msecBuffer = (uint)(_adjustedSampleRate / 10);
                getL_100msecBuffer = (getL_100msecBuffer == 0) ? 1 : getL_100msecBuffer;

                _AIDoubleBuffSize = GetNearestOfMBlocksize(getL_100msecBuffer, _devHandle.AIDBFBlockSize);
                _enableAIDbfMode = true;
            }

            // With retrigger enabled, the card is put in single-buffer mode here even when
            // _enableAIDbfMode is true.
            if (_enableReTrigger == true)
            {
                iRetVal = DSAVendorImport.DSA_AI_AsyncDblBufferMode(_devHandle.CardID, false);
                if (iRetVal < 0)
                {
                    JYLog.Print("配置AI缓冲失败！errorcode={0}", iRetVal);
                    return iRetVal;
                }
            }
            else
            {
                iRetVal = DSAVendorImport.DSA_AI_AsyncDblBufferMode(_devHandle.CardID, _enableAIDbfMode);
                if (iRetVal < 0)
                {
                    JYLog.Print("配置AI双缓冲失败！errorcode={0}", iRetVal);
                    return iRetVal;
                }
            }

            ushort alignment = 0x10;
            // Each buffer holds _AIDoubleBuffSize frames of the real channel count at 4 bytes per
            // value, plus 16 spare bytes so the pointer can be rounded up to a 16-byte boundary.
            // Example: a block at 0x1008 is used from 0x1010.
            _AIReadbuffer1 = Marshal.AllocHGlobal((int)_AIDoubleBuffSize * _realEnabledChannels.Count * 4 + alignment);
            _AIReadbuffer_alignment1 = new IntPtr(alignment * ((((long)(_AIReadbuffer1) + (alignment - 1))) / alignment));
            if (_enableAIDbfMode == true)
            {
                _AIReadbuffer2 = Marshal.AllocHGlobal((int)_AIDoubleBuffSize * _realEnabledChannels.Count * 4 + alignment);
                _AIReadbuffer_alignment2 = new IntPtr(alignment * ((((long)(_AIReadbuffer2) + (alignment - 1))) / alignment));
            }

            return SolbeNorCode.NoError;
        }

        /// <summary>
        /// Drops padding channels and reorders frames from the card's real-channel layout into
        /// Channels order, using _dataIndex for the position inside each hardware frame. Example:
        /// with 4 real and 3 user channels, user column 0 of sample 1 comes from src[1 × 4 +
        /// _dataIndex[0]].
        /// </summary>
        unsafe private void CopySampleData(IntPtr src, int[] buffer, int samplePerChannel)
        {
            int realCount = _realEnabledChannels.Count;

            for (int ch = 0; ch < _channels.Count; ch++)
            {
                for (int sp = 0; sp < (samplePerChannel); sp++)
                {
                    buffer[sp * _channels.Count + ch] = ((int*)src + sp * realCount)[_dataIndex[ch]];
                }
            }
        }

        /// <summary>
        /// Polls the card once and copies completed data into retbuffer in Channels order. Returns
        /// a positive count when data was copied, 0 when none is ready, and a negative code on
        /// error or before start. The count is in samples per channel for single-buffer retrigger
        /// reads and in ints otherwise. stopped reports whether the card has stopped.
        /// </summary>
        private int FetchBuffer(ref int[] retbuffer, ref bool stopped)
        {
            int iRetVal;
            if (!_aiStarted)
            {
                JYLog.Print("FetchBuffer Error, AI 未启动！");
                return -1;
            }

            bool ready;
            ushort rdyBufIdx;
            stopped = false;

            if (_enableAIDbfMode == true)
            {
                if (_enableReTrigger == true)
                {
                    // Double-buffer retrigger: the card names which host buffer is ready, instead
                    // of relying on bufferID.
                    iRetVal = DSAVendorImport.DSA_AI_AsyncReTrigNextReady(_devHandle.CardID, out ready, out stopped, out rdyBufIdx);

                    if (iRetVal == SolbeNorCode.NoError)
                    {
                        if (ready)
                        {
                            if (rdyBufIdx == 0)
                            {
                                if (Channels.Count == _realEnabledChannels.Count)
                                {
                                    // Without padding channels the frames already match Channels
                                    // order and are copied straight across; otherwise
                                    // CopySampleData reorders them.
                                    Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)_AIDoubleBuffSize * _channels.Count);
                                }
                                else
                                {
                                    CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                                }
                            }
                            else
                            {
                                if (Channels.Count == _realEnabledChannels.Count)
                                {
                                    Marshal.Copy(_AIReadbuffer_alignment2, retbuffer, 0, (int)_AIDoubleBuffSize * _channels.Count);
                                }
                                else
                                {
                                    CopySampleData(_AIReadbuffer_alignment2, retbuffer, (int)_AIDoubleBuffSize);
                                }
                            }

                            bufferID = (ushort)(bufferID == 0 ? 1 : 0);
                        }

                        // Once the card reports stopped, its asynchronous operation is cleared
                        // before the count is returned.
                        if (stopped)
                        {
                            uint currentAccessCnts;
                            iRetVal = (int)DSAVendorImport.DSA_AI_AsyncClear(_devHandle.CardID, out currentAccessCnts);

                            if (iRetVal != 0)
                            {
                                return iRetVal;
                            }
                        }

                        if (!ready)
                        {
                            return SolbeNorCode.NoError;
                        }
                        else
                        {
                            return (int)_AIDoubleBuffSize * _channels.Count;
                        }
                    }
                    else
                    {
                        JYLog.Print("UD_AI_AsyncReTrigNextReady Error, code = {0}", iRetVal);
                        return iRetVal;
                    }
                }
                else
                {
                    // Plain double-buffer mode: each half-ready signal is taken to refer to the
                    // buffer named by bufferID.
                    iRetVal = DSAVendorImport.DSA_AI_AsyncDblBufferHalfReady(_devHandle.CardID, out ready, out stopped);

                    if (ready)
                    {
                        if (bufferID == 0)
                        {
                            if (Channels.Count == _realEnabledChannels.Count)
                            {
                                Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)_AIDoubleBuffSize * _channels.Count);
                            }
                            else
                            {
                                CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                            }
                        }
                        else
                        {
                            if (Channels.Count == _realEnabledChannels.Count)
                            {
                                Marshal.Copy(_AIReadbuffer_alignment2, retbuffer, 0, (int)_AIDoubleBuffSize * _channels.Count);
                            }
                            else
                            {
                                CopySampleData(_AIReadbuffer_alignment2, retbuffer, (int)_AIDoubleBuffSize);
                            }
                        }

                        bufferID = (ushort)(bufferID == 0 ? 1 : 0);

                        return (int)_AIDoubleBuffSize * _channels.Count;
                    }
                }
            }
            else
            {
                uint currentAccessCnts;

                if (_enableReTrigger == true)
                {
                    // Single-buffer retrigger: data is copied only after the card has stopped. All
                    // rdyBufIdx completed segments are then taken from the start of buffer 1, and
                    // _readyCount keeps how many were already reported.
                    iRetVal = DSAVendorImport.DSA_AI_AsyncReTrigNextReady(_devHandle.CardID, out ready, out stopped, out rdyBufIdx);
                    currentAccessCnts = 0;

                    if (iRetVal == SolbeNorCode.NoError)
                    {
                        if (stopped == true)
                        {
                            iRetVal = DSAVendorImport.DSA_AI_AsyncClear(_devHandle.CardID, out currentAccessCnts);
                            if (iRetVal != 0)
                            {
                                return iRetVal;
                            }

                            // Example: 3 segments ready with none reported before give 3 new
                            // segments, and 3 × SamplesToAcquire frames are copied and counted.
                            currentAccessCnts = (uint)rdyBufIdx - _readyCount;
                            JYLog.Print("NewACQData={0},dwRdyBufIdx={1}", currentAccessCnts, rdyBufIdx);
                            if (currentAccessCnts > 0)
                            {
                                if (Channels.Count == _realEnabledChannels.Count)
                                {
                                    Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)(rdyBufIdx * _samplesToAcquire * Channels.Count));
                                }
                                else
                                {
                                    CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)(rdyBufIdx * _samplesToAcquire));
                                }

                                _readyCount = (uint)rdyBufIdx;
                            }
                        }

                        if ((!stopped) || (currentAccessCnts <= 0))
                        {
                            return SolbeNorCode.NoError;
                        }
                        else
                        {
                            return (int)(currentAccessCnts * _samplesToAcquire);
                        }
                    }
                    else
                    {
                        JYLog.Print("DSA_AI_AsyncReTrigNextReady Error, code = {0}", iRetVal);
                        return iRetVal;
                    }
                }
                else
                {
                    // Single-buffer finite read: nothing is returned until the card stops, then
                    // the whole buffer is copied at once.
                    iRetVal = DSAVendorImport.DSA_AI_AsyncCheck(_devHandle.CardID, out stopped, out currentAccessCnts);
                    if (iRetVal != 0)
                    {
                        return iRetVal;
                    }

                    if (stopped == true)
                    {
                        iRetVal = DSAVendorImport.DSA_AI_AsyncClear(_devHandle.CardID, out currentAccessCnts);
                        if (iRetVal != 0)
                        {
                            return iRetVal;
                        }

                        if (Channels.Count == _realEnabledChannels.Count)
                        {
                            Marshal.Copy(_AIReadbuffer_alignment1, retbuffer, 0, (int)_AIDoubleBuffSize * _channels.Count);
                        }
                        else
                        {
                            CopySampleData(_AIReadbuffer_alignment1, retbuffer, (int)_AIDoubleBuffSize);
                        }

                        return (int)_AIDoubleBuffSize * _channels.Count;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 配置双缓冲区，设置启动采集
        /// </summary>
        private int StartContAI()
        {
            short iRetVal = 0;
            // Vendor results are ORed together, so any nonzero code from the setup or read calls
            // marks failure.
            iRetVal |= DSAVendorImport.DSA_AI_ContBufferSetup(_devHandle.CardID, _AIReadbuffer_alignment1, _AIDoubleBuffSize * (uint)_realEnabledChannels.Count, out _aiBufferID[0]);
            if (_enableAIDbfMode == true)
            {
                iRetVal |= DSAVendorImport.DSA_AI_ContBufferSetup(_devHandle.CardID, _AIReadbuffer_alignment2, _AIDoubleBuffSize * (uint)_realEnabledChannels.Count, out _aiBufferID[1]);
            }

            uint watchdog;
            // In single-buffer retrigger mode the watchdog is one segment, the buffer divided by
            // ReTriggerCount + 1; otherwise it is one full buffer. Either is scaled by the real
            // channel count.
            if (!_enableAIDbfMode && _trigger.ReTriggerCount > 0)
            {
                watchdog = (uint)(_AIDoubleBuffSize / (_trigger.ReTriggerCount + 1));
            }
            else
            {
                watchdog = _AIDoubleBuffSize;
            }

            iRetVal |= DSAVendorImport.DSA_AI_ContReadChannel(_devHandle.CardID, (ushort)_realEnabledChannels.Count, 0, _aiBufferID, watchdog * (uint)_realEnabledChannels.Count, 0, 2);

            if (iRetVal == SolbeNorCode.NoError)
            {
                // _aiStarted is set only on success, and FetchBuffer and Stop depend on it.
                _aiStarted = true;
                return SolbeNorCode.NoError;
            }

            return iRetVal;
        }

        /// <summary>
        /// 配置采集卡的cmd.ch_array[] ;cmd.range_array[]
        /// </summary>
        private int AIConfigChannel()
        {
            int iRetVal = 0;
            if (_channels.Count <= 0)
            {
                return SolbeNorCode.ErrorParam;
            }

            ushort ch_config;

            // All eight channel slots are disabled first and only the real channels are enabled
            // afterwards, so a channel enabled by an earlier run is switched off.
            for (int i = 0; i < 8; i++)
            {
                iRetVal = DSAVendorImport.DSA_AI_9529_ConfigChannel(_devHandle.CardID, (ushort)i, false, 0x01, 0x0004);
            }

            // The user-order range array drives scaling, and the real-order arrays drive the card.
            for (int i = 0; i < _channels.Count; i++)
            {
                _channelArray[i] = (ushort)_channels[i].ChannelID;
                _rangeArray[i] = AIRangeConvert(_channels[i].RangeHigh, _channels[i].RangeLow);
            }

            for (int i = 0; i < _realEnabledChannels.Count; i++)
            {
                ch_config = 0x0000;
                _realChannelArray[i] = (ushort)_realEnabledChannels[i].ChannelID;
                _realChannelRangeArray[i] = AIRangeConvert(_realEnabledChannels[i].RangeHigh, _realEnabledChannels[i].RangeLow);

                ch_config = AIChannelConfig(_realEnabledChannels[i].Terminal, _realEnabledChannels[i].Coupling,
               _realEnabledChannels[i].IEPEEnable);

                iRetVal = DSAVendorImport.DSA_AI_9529_ConfigChannel(_devHandle.CardID, (ushort)_realEnabledChannels[i].ChannelID, true, _realChannelRangeArray[i], ch_config);


            }
            // Only the last vendor call's result is returned.
            return iRetVal;
        }

        /// <summary>
        /// Example: −0.5 to 0.5 gives code 10, while −1 to 5 or −10 to 10 gives code 1. Any range
        /// reaching beyond ±1 V gets the second code.
        /// </summary>
        private UInt16 AIRangeConvert(double highLevel, double lowLevel)
        {
            ushort pv_Range = 0;
            if (lowLevel >= (-1.0) && highLevel <= (1.0))
            {
                pv_Range = 10;            //Range:[-1,1]
            }
            else
            {
                pv_Range = 1;              //Range:[-10,10]
            }
            return pv_Range;
        }

        /// <summary>
        /// Terminal and coupling bits are ORed together; unknown terminals count as differential
        /// and unknown coupling as AC. Enabling IEPE ORs in 0x0006, which includes the AC bit, so
        /// an IEPE channel carries that bit even with DC coupling.
        /// </summary>
        private ushort AIChannelConfig(AITerminal terminal, Coupling coupling, bool iEPEEnable)
        {
            bool iepe_ENABLE = true;
            ushort ch_config = 0;
            switch (terminal)
            {
                case AITerminal.Differential:
                    ch_config |= 0x0000;
                    break;
                case AITerminal.Pseudodifferential:
                    ch_config |= 0x0001;
                    break;
                default:
                    ch_config |= 0x0000;
                    break;
            }

            switch (coupling)
            {
                case Coupling.AC:
                    ch_config |= 0x0004;
                    break;
                case Coupling.DC:
                    ch_config |= 0x0000;
                    break;
                default:
                    ch_config |= 0x0004;
                    break;
            }

            if ((iEPEEnable == true) && (iEPEEnable == iepe_ENABLE))
            {
                ch_config |= 0x0006;
            }

            return ch_config;
        }

        /// <summary>
        /// Always throws. Driver codes −10001 to −10008 map to their named exceptions, and every
        /// other code, including vendor errors, becomes ErrorParam.
        /// </summary>
        private void ThrowException(int errCode)
        {
            switch (errCode)
            {
                case -10001:
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "TimeOut");
                case -10002:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
                case -10003:
                    throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "IncorrectCallOrder");
                case -10004:
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "CannotCall");
                case -10005:
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
                case -10006:
                    throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "BufferOverflow");
                case -10007:
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDownflow, "BufferDownflow");
                case -10008:
                    throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceReserved, "HardwareResourceReserved");
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ErrorParam");
            }
        }
    }
}
