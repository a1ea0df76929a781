using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using VALDERIX;

namespace MELMETO
{
    /// <summary>
    /// Acquisition task bound to one board. Channels, clock, trigger and mode are set while the
    /// task is stopped; Start pushes the whole configuration to the driver and Stop tears it down.
    /// In Record mode a reader thread moves fixed-size blocks from the board into pooled unmanaged
    /// buffers, and a writer thread saves them to Record.FilePath.
    /// </summary>
    public sealed class JY9818AITask
    {
        /// <summary>
        /// The task owner device handle.
        /// </summary>
        private JY9818Device _devHandle;
        /// <summary>
        /// Indicates if the task has been started.
        /// </summary>
        private Boolean _aiStarted;
        /// <summary>
        /// Set true when MELMETO_AI_Start fails, so the record reader waiting for _aiStarted stops
        /// waiting.
        /// </summary>
        private Boolean _aiRecordExit;

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(
            String fileName, // file name
            [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess,// access mode
            [MarshalAs(UnmanagedType.U4)] FileShare fileShare,// share mode
            IntPtr securityAttributes, // Security Attributes
            [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition,// creation disposition
            int flags, // flags
            IntPtr template); // template file 

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern Boolean WriteFile(
            SafeFileHandle hFile, 
            IntPtr lpBuffer, 
            uint nNumberOfBytesToWrite, 
            out uint lpNumberOfBytesWritten, 
            Int32 lpOverlapped);

        /// <summary>
        /// Per-start copies of the channel settings in the form MELMETO_AI_EnableChannel takes;
        /// Start reallocates them only when the channel count changes.
        /// </summary>
        private byte[] channelNum;

        /// <summary>
        /// AIChannel coupling.
        /// </summary>
        private int[] coupling;

        /// <summary>
        /// AIChannel impedance.
        /// </summary>
        private int[] impedance;

        /// <summary>
        /// AIChannel range low.
        /// </summary>
        private double[] regionLow;

        /// <summary>
        /// AIChannel range high.
        /// </summary>
        private double[] regionHigh;

        /// <summary>
        /// Exception syncronizer.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;

        /// <summary>
        /// Write Thread.
        /// </summary>
        private Thread _thdWriteDataFile;

        /// <summary>
        /// Read Thread.
        /// </summary>
        private Thread _thdReadData;

        /// <summary>
        /// Queue streaming.
        /// </summary>
        private ConcurrentQueue<IntPtr> _queueStreaming;

        /// <summary>
        /// Queue recycle.
        /// </summary>
        private ConcurrentQueue<IntPtr> _queueRecycle;
        /// <summary>
        /// Samples to be recorded.
        /// </summary>
        private UInt64 _samplesToBeRecorded;
        /// <summary>
        /// Samples already been read.
        /// </summary>
        private UInt64 _samplesAlreadyBeenRead;
        /// <summary>
        /// Samples already been written.
        /// </summary>
        private UInt64 _samplesAlreadyBeenWritten;
        /// <summary>
        /// Indicates if Write thread running.
        /// </summary>
        private  Boolean _writting;
        /// <summary>
        /// Indicates if Read thread running.
        /// </summary>
        private  Boolean _reading;

        /// <summary>
        /// File handle.
        /// </summary>
        private SafeFileHandle _recordFileHandle;

        /// <summary>
        /// File stream.
        /// </summary>
        private FileStream _fs;

       
        /// <summary>
        /// Circular buffer.
        /// </summary>
        private CircularBufferEx<Byte> _circularBuffer;
        /// <summary>
        /// Samples per block.
        /// </summary>
        private UInt64 _samplesPerBlock;
        /// <summary>
        /// Cancellation token.
        /// </summary>
        private CancellationToken _recordCancellationToken;

        /// <summary>
        /// Source of _recordCancellationToken. The reader checks the token and the writer checks
        /// the source, so cancelling it ends both record loops.
        /// </summary>
        private CancellationTokenSource _recordCancellationTokenSrc;

        /// <summary>
        /// Record preview data buf.
        /// </summary>
        private Int16[] _recoredPreviewDataBuf1DTemp;
        private Int16[,] _recoredPreviewDataBuf2DTemp;
        /// <summary>
        /// Byte staging for one preview dequeue, 2 bytes per Int16 sample, reallocated when the
        /// caller's buffer length changes.
        /// </summary>
        private Byte[] _recordPreviewDataByte;
        /// <summary>
        /// Mutex to control access to circular buffer.
        /// </summary>
        private Mutex _previewBufferLock = new Mutex();

        /// <summary>
        /// Buffer pointer.
        /// </summary>
        private IntPtr[] _bufferPtr;
        /// <summary>
        /// Sector-aligned addresses into the _bufferPtr blocks. They are filled only when
        /// InitRecord aligns blocks, and in that case these are the addresses that go through the
        /// queues.
        /// </summary>
        private IntPtr[] _bufferPtrAlignment;
        /// <summary>
        /// Available samples.
        /// </summary>
        private UInt64 _availableSamples;
       
        /// <summary>
        /// Transfered samples.
        /// </summary>
        private UInt64 _transferedSamples;

        /// <summary>
        /// return code of device.
        /// </summary>
        private int ret;
        /// <summary>
        /// indicating whether data buffer overrun.
        /// </summary>
        private bool overrun;
       
     /// <summary>
        /// Creates a JY9818AITask.
        /// </summary>
        /// <param name="slotNumber">Slot number of the board.</param>
        public JY9818AITask(int slotNumber)
        {

            _devHandle = JY9818Device.GetInstance((ushort)slotNumber);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
            // Defaults are the internal clock at 125,000,000 samples per second, 1000 samples per
            // channel, finite mode and an immediate trigger. The two constructors differ only in
            // how the device is looked up.
            SampleClock = new AISampleClock();
            SampleClock.Source = AISampleClockSource.Internal;
            SampleRate = 125000000.0;
            SamplesToAcquire = 1000;
            Mode = AIMode.Finite;

            _disableCalibration = false;
            _disableTriggerDelay = false;
            _disableMultiCardTriggerSync = false;

            Trigger = new AITrigger();
            Sync = new AISync(this);
            SignalExport = new AISignalExport(_devHandle);

            Channels = new List<AIChannel>();
            Trigger.Type = AITriggerType.Immediate;
            
        }
          /// <summary>
        /// Creates a JY9818AITask.
        /// </summary>
        /// <param name="boardName">Board name.</param>
        public JY9818AITask(string boardName)
        {

            _devHandle = JY9818Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
            SampleClock = new AISampleClock();
            SampleClock.Source = AISampleClockSource.Internal;
            SampleRate = 125000000.0;
            SamplesToAcquire = 1000;
            Mode = AIMode.Finite;

            _disableCalibration = false;
            _disableTriggerDelay = false;
            _disableMultiCardTriggerSync = false;

            Trigger = new AITrigger();
            Sync = new AISync(this);
            SignalExport = new AISignalExport(_devHandle);

            Channels = new List<AIChannel>();
            Trigger.Type = AITriggerType.Immediate;

        }
        /// <summary>
        /// Gets record information.
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();
        
        /// <summary>
        /// Gets the device on which the AITask has been created.
        /// </summary>
        public JY9818Device Device
        {
            get
            {
                return _devHandle;
            }
        }
        /// <summary>
        /// Gets the channels added to the task.
        /// </summary>
        public List<AIChannel> Channels { get; }

        /// <summary>
        /// Gets or sets the AI mode.
        /// </summary>
        public AIMode Mode
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets acquisition sample rate.
        /// </summary>
        public double SampleRate
        {
            get { return _adjustedSampleRate; }
            set { _adjustedSampleRate = value; }
        }
        
        public AISignalExport SignalExport { get; set; }
		
		/// <summary>
        /// Gets or sets Samples to acquire.
        /// </summary>
        public UInt64 SamplesToAcquire
        {
            get;
            set;
        }

        /// <summary>
        /// Gets buffer Length in samples.
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                if (Channels.Count > 0)
                {
                    // Buffer capacity is shared between channels: with 4 channels each gets
                    // 268435456 / 4 = 67,108,864 samples. With no channels this throws instead of
                    // dividing by zero.
                    return 268435456 / Channels.Count;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "NoChannelAdded");
                }
            }
        }

        /// <summary>
        /// Gets available samples.
        /// </summary>
        public UInt64 AvailableSamples
        {
            get
            {
                // Returns 0 before Start and after Stop without querying the driver.
                if (_aiStarted)
                {
                    if(Mode != AIMode.Record)
                    {

                        ret = JY9818Import.MELMETO_AI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out overrun);
                        // The overrun flag is checked before the return code, so an overflow is
                        // reported as such even when the call also failed.
                        if (overrun)
                        {
                            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam,"Error_Digitizer_BufferOverflow");

                        }
                        if (ret != SolbeNorCode.Success)
                        {
                            throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                        }
                    }
                    else
                    {
                        // In Record mode the count comes from the preview ring, not the board:
                        // bytes / channels / 2 bytes per sample. 4096 bytes on 4 channels report
                        // 512 samples per channel.
                        _availableSamples = (UInt64)_circularBuffer.NumOfElement /(UInt64)Channels.Count/2;
                    }
                }
                else
                {
                    return 0;
                }
                return _availableSamples;
            }
        }
        /// <summary>
        /// Gets transfered samples.
        /// </summary>
        public UInt64 TransferedSamples
        {
            get
            {
                if (_aiStarted)
                {
                    ret = JY9818Import.MELMETO_AI_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out overrun);
                }
                else
                {
                    return 0;
                }
                return _transferedSamples;
            }
        }

        /// <summary>
        /// Gets or sets SampleClock instance.
        /// </summary>
        public AISampleClock SampleClock
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Sync Object.
        /// </summary>
        public AISync Sync
        {
            get;
        }
        /// <summary>
        /// Sign whether to disable automatic calibration
        /// </summary>
        private bool _disableCalibration;
        /// <summary>
        /// Adjusted sample rate.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Disable trigger delay.
        /// </summary>
        private bool _disableTriggerDelay;
        /// <summary>
        /// Disable multi card trigger sync.
        /// </summary>
        private bool _disableMultiCardTriggerSync;

        /// <summary>
        /// Disables the delay from the trigger to the actual commencement of 
        /// voltage capture for this board and all boards in the explicit
        /// trigger sync chain.
        /// </summary>
        public bool DisableTriggerDelay
        {
            get
            {
                return _disableTriggerDelay;
            }
            set
            {
                _disableTriggerDelay = value;
            }
        }


        /// <summary>
        /// Disables the delay from the trigger to the actual commencement of 
        /// voltage capture for this board and all boards in the explicit sampling chain.
        /// </summary>
        public bool DisableMultiCardTriggerSync
        {
            get
            {
                return _disableMultiCardTriggerSync;
            }
            set
            {
                _disableMultiCardTriggerSync = value;
            }
        }

       

        /// <summary>
        /// Disables the automatic calibration that occurs as part of AIChannel
        /// configuration.
        /// </summary>
        public bool DisableCalibration
        {
            get
            {
                return _disableCalibration;
            }
            set
            {
                _disableCalibration = value;
            }
        }
        
        
        /// <summary>
        /// Gets the AITrigger object which is used to configure triggering parameters.
        /// </summary>
        public AITrigger Trigger { get; }

        /// <summary>
        /// Adds a channel to the current task. A channel ID of -1 adds all channels.
        /// </summary>
        /// <param name="channelID">The ID of the channel.</param>
        /// <param name="rangeLow"> the lower limit for the input signal</param>
        /// <param name="rangeHigh"> the upper limit for the input signal</param>
        /// <param name="coupling"> the AI channel coupling method</param>
        /// <param name="impedance"> the AI channel impedance</param>
        public void AddChannel(int channelID, double rangeLow = -10.0, double rangeHigh = 10.0, AICoupling coupling = AICoupling.DC, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }
            // -1 replaces the whole channel list with every channel of the device, all with the
            // same range, coupling and impedance.
            if(channelID == -1)
            {
                Channels.Clear();
                int max = (int)_devHandle.ChannelCount;
                for (int i = 0; i < max; i++)
                {
                    AIChannel channel = new AIChannel(i, rangeLow, rangeHigh, coupling, impedance);
                    Channels.Add(channel);
                }
            }
            else
            {
                if (channelID >= _devHandle.ChannelCount || channelID < 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                // A channel ID may appear only once in Channels.
                if (Channels.FindIndex(t => t.ChannelID == channelID) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                AIChannel channel = new AIChannel(channelID, rangeLow, rangeHigh, coupling, impedance);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// Add n channels
        /// </summary>
        /// <param name="channelIDs"> The ID array of channel</param>
        /// <param name="rangeLow"> the lower limit for the input signal</param>
        /// <param name="rangeHigh"> the upper limit for the input signal</param>
        /// <param name="coupling"> the AI channel coupling method</param>
        /// <param name="impedance"> the AI channel impedance</param>
        public void AddChannel(int[] channelIDs, double rangeLow = -5.0, double rangeHigh = 5.0, AICoupling coupling = AICoupling.DC, AIImpedance impedance = AIImpedance.Impedance50Ohm)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been started.");
            }

            // An empty channelIDs makes Max() throw InvalidOperationException before any check
            // here.
            if (channelIDs.Max() >= _devHandle.ChannelCount || channelIDs.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            // Channels are collected in temp and added only after every ID has passed, so a
            // rejected ID leaves Channels unchanged. IDs are checked against Channels only, not
            // against each other.
            List<AIChannel> temp = new List<AIChannel>();
            foreach (int channelID in channelIDs)
            {
                if (Channels.FindIndex(t => t.ChannelID == channelID) >= 0)
                {
                    JYLog.Print(JYLogLevel.ERROR, "Add Channels Error. Not allow repeat add.");
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }
                AIChannel channel = new AIChannel(channelID, rangeLow, rangeHigh, coupling, impedance);
                temp.Add(channel);
            }

            Channels.AddRange(temp);
        }

        /// <summary>
        /// Add n channels
        /// </summary>
        /// <param name="channelIDs">The ID array of channel</param>
        /// <param name="rangeLow"> the lower limit for the input signal</param>
        /// <param name="rangeHigh"> the upper limit for the input signal</param>
        /// <param name="coupling"> the AI channel coupling method</param>
        /// <param name="impedance">the AI channel impedance</param>
        public void AddChannel(int[] channelIDs, double[] rangeLow, double[] rangeHigh, AICoupling[] coupling, AIImpedance[] impedance)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask has started. can't add any more channels");
            }
            if (channelIDs.Max() >= _devHandle.ChannelCount || channelIDs.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }
            // Each channel is added as soon as it passes, so a duplicate part-way through leaves
            // the earlier ones in Channels. rangeLow, rangeHigh, coupling and impedance each need
            // at least channelIDs.Length entries.
            for (int i = 0; i < channelIDs.Length; ++i)
            {
                if (Channels.FindIndex(t => t.ChannelID == channelIDs[i]) >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel channel = new AIChannel(channelIDs[i], rangeLow[i], rangeHigh[i],
                                    coupling[i], impedance[i]);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// Removes one channel by ID, or every channel when channelID is -1. An ID that is not in
        /// the list is ignored.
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
                Channels.Clear();
                return;
            }
            int ret = Channels.FindIndex(t => t.ChannelID == channelID);
            if (ret >= 0)
            {
                Channels.RemoveAt(ret);
                return;
            }
        }

        
        /// <summary>
        /// Reads scaled data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started.");
            }
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Count is 0。");
            }
            // With exactly three channels, reads must be a multiple of 4 samples per channel, so
            // 1000 passes and 1002 is rejected. Every read checks the same rule, and Start checks
            // it again for SamplesToAcquire.
            if (Channels.Count == 3 && samplesPerChannel % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            int ret = 0;
            UInt32 nActualRead = 0;
            ret = JY9818Import.MELMETO_AI_ReadData(_devHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out nActualRead);
            // This overload treats only negative codes as failures; the other reads require
            // SolbeNorCode.Success.
            if (ret < 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }
        
        /// <summary>
        /// Reads scaled data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadData(ref Double [,] buf,int samplesPerChannel,int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started.");
            }
            if (Channels.Count ==3 && samplesPerChannel %4!=0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            // Buffer.BlockCopy moves 8 bytes per Double into the 2D array in row-major order, so
            // flat index s * columns + c lands in buf[s, c]. samplesPerChannel rows are read; rows
            // past them come back 0.
            Double[] buf1D = new Double[buf.Length];
            ReadData(ref buf1D, samplesPerChannel, timeout);
            Buffer.BlockCopy(buf1D, 0, buf, 0, buf.Length * 8);
            buf1D = null;
            GC.Collect();
        }

        /// <summary>
        /// Reads scaled data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadData(ref Double [,] buf,int timeout)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started.");
            }
            if (Channels.Count == 3 && buf.GetLength(0) % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            Double[] buf1D = new Double[buf.Length];



            ReadData(ref buf1D, buf.Length / Channels.Count, timeout);
            Buffer.BlockCopy(buf1D, 0, buf, 0, buf.Length * 8);
            buf1D = null;
            GC.Collect();
        }

        /// <summary>
        /// Reads scaled data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadData(ref Double[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int ret = 0;
            UInt32 nActualRead = 0;

            // buf must hold samplesPerChannel values for every channel; 1000 samples on 4 channels
            // need 4000 elements.
            if(buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "BufferCannotEnough");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (Channels.Count == 3 && samplesPerChannel % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }


            ret = JY9818Import.MELMETO_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out nActualRead);
            if (ret != SolbeNorCode.Success)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads scaled data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadData(ref Double[] buf, int timeout = 10000)
        {
            int ret = 0;
            UInt32 nActualRead = 0;
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (Channels.Count == 3 && buf.Length % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }


            ret = JY9818Import.MELMETO_AI_ReadData(_devHandle.Handle, buf, (uint)(buf.Length / Channels.Count), timeout, out nActualRead);
            if (ret != SolbeNorCode.Success)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads raw data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int ret = 0;
            UInt32 nActualRead = 0;
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (Channels.Count == 3 && samplesPerChannel % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }


            ret = JY9818Import.MELMETO_AI_ReadRawData(_devHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out nActualRead);
            if (ret != SolbeNorCode.Success)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads raw data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadRawData(ref Int16 [,] buf,int samplesPerChannel,int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (buf.GetLength(0) < samplesPerChannel)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (Channels.Count == 3 && samplesPerChannel % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            // Staged read copied at 2 bytes per Int16, in the same row-major order as the Double
            // overloads.
            Int16[] buf1D = new Int16[buf.Length];
            
            ReadRawData(ref buf1D, samplesPerChannel, timeout);
            Buffer.BlockCopy(buf1D, 0, buf, 0, buf.Length * 2);
            buf1D = null;
            GC.Collect();
        }

        /// <summary>
        /// Reads raw data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadRawData(ref Int16[,] buf,int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (Channels.Count == 3 && buf.GetLength(0) % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            // Resolves to the 2D overload above, with samplesPerChannel equal to the number of
            // rows.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// Reads raw data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadRawData(ref Int16 [] buf,int samplesPerChannel,int timeout = 10000)
        {
            int ret = 0;           
            UInt32 nActualRead = 0;
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "BufferCannotEnough!");
            }
            if (Channels.Count == 3 && samplesPerChannel % 4 != 0)
            {
                throw new JYDriverException(ret, "if user config 3 channels, the samples number must be aligned with 4");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }


            ret = JY9818Import.MELMETO_AI_ReadRawData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out nActualRead);
            if (ret != SolbeNorCode.Success)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads raw data from the task.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void ReadRawData(ref Int16 [] buf,int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has been  not started!");
            }
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (Channels.Count == 3 && buf.Length % 4 != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "if user config 3 channels, the samples number must be aligned with 4");
            }
            // The per-channel count is the flat length divided by the channel count, so 4000
            // elements on 4 channels read 1000 samples each.
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Get preview data from preview circular buffer. This method will extract data from the global circular buffer.
        /// Do not call this method at the same time as ReadData.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void GetRecordPreviewData(ref Double[,] buf,int samplesPerChannel, int timeout=10000)
        {

            // Rethrows any exception a record thread has stored, so a failed background read or
            // write shows up on the next preview call.
            _threadException.ReportThreadExceptions();
            if (buf == null)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer is NULL!");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called in streaming disk mode");
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Number of samples per channel must be greater than 0");
            }

            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:the length of buf is not enough");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "the length of buf is not enough");
            }
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User Buffer Error!Buf Row={0}, Buf Col={1}", buf.GetLength(0), buf.GetLength(1));
            }
            // Requested bytes are samples * channels * 2, so 1000 samples on 4 channels need 8000
            // bytes. A request larger than the whole ring could never be met, so it is refused up
            // front; the message gives the limit in samples per channel.
            if (samplesPerChannel * Channels.Count * 2 > (int)_circularBuffer.BufferSize)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.", (int)_circularBuffer.BufferSize / (Channels.Count * 2));

            }
            // Scratch arrays are kept across calls and reallocated only when buf.Length changes.
            if (_recoredPreviewDataBuf1DTemp == null)
            {
                _recoredPreviewDataBuf1DTemp = new Int16[buf.Length]; //initialize buffer
            }
            else if (_recoredPreviewDataBuf1DTemp.Length != buf.Length)
            {
                _recoredPreviewDataBuf1DTemp = new Int16[buf.Length]; //initialize buffer
            }
            if (_recordPreviewDataByte == null)
            {
                _recordPreviewDataByte = new Byte[buf.Length * 2]; //initialize buffer
            }
            else if (_recordPreviewDataByte.Length != buf.Length * 2)
            {
                _recordPreviewDataByte = new Byte[buf.Length*2]; //initialize buffer
            }
            DateTime timeOldMutex = System.DateTime.Now;
            int newTimeOut = timeout;
            // Polls until enough bytes are queued or the timeout runs out. The mutex is held only
            // while checking and dequeuing, so concurrent preview calls are serialized but none
            // holds the ring while waiting.
            do
            {
                if (!_previewBufferLock.WaitOne(newTimeOut))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
                // Dequeue takes exactly the requested byte count, so a preview never returns part
                // of a chunk.
                if (_circularBuffer.NumOfElement >= samplesPerChannel * Channels.Count * 2)
                {
                    _circularBuffer.Dequeue(ref _recordPreviewDataByte, samplesPerChannel * Channels.Count * 2);
                    Buffer.BlockCopy(_recordPreviewDataByte, 0, _recoredPreviewDataBuf1DTemp, 0, _recordPreviewDataByte.Length);
                    Double[] buf1d = new Double[buf.Length];
                    JY9818Import.MELMETO_AI_ScaleData(_devHandle.Handle, Channels.Count, _recoredPreviewDataBuf1DTemp, buf1d, _recoredPreviewDataBuf1DTemp.Length / Channels.Count);
                    Buffer.BlockCopy(buf1d, 0, buf, 0, buf.Length * 8);
                    buf1d = null;
                    GC.Collect();
                    _previewBufferLock.ReleaseMutex();

                    return;


                }
                else
                {
                    _previewBufferLock.ReleaseMutex();
                    // The remaining wait is measured from the first attempt. With a timeout of
                    // 1000 and 300 ms gone, the next WaitOne waits at most 700 ms; once the
                    // remainder reaches 0 the loop ends with a timeout.
                    newTimeOut = timeout - (int)(System.DateTime.Now - timeOldMutex).TotalMilliseconds;
                }

            } while ((newTimeOut > 0));

            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }

        /// <summary>
        /// Get preview data from preview circular buffer. This method will extract data from the global circular buffer.
        /// Do not call this method at the same time as ReadData.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void GetRecordPreviewData(ref Double[,] buf, int timeout = 1000)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

         /// <summary>
        /// Get preview data from preview circular buffer. This method will extract data from the global circular buffer.
        /// Do not call this method at the same time as ReadData.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="samplesPerChannel"> the Sample points</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void GetRecordPreviewData(ref Double[] buf, int samplesPerChannel, int timeout = 1000)
        {

            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called in streaming disk mode");
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Number of samples per channel must be greater than 0");
            }
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.Print("GetRecordPreviewData:the length of buf is not enough");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "the length of buf is not enough");
            }
            if (samplesPerChannel * Channels.Count * 2 > (int)_circularBuffer.BufferSize)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.", (int)_circularBuffer.BufferSize / (Channels.Count * 2));

            }
            if (_recoredPreviewDataBuf1DTemp == null)
            {
                _recoredPreviewDataBuf1DTemp = new Int16[buf.Length]; //initialize buffer
            }
            else if (_recoredPreviewDataBuf1DTemp.Length != buf.Length)
            {
                _recoredPreviewDataBuf1DTemp = new Int16[buf.Length]; //initialize buffer
            }
            if (_recordPreviewDataByte == null)
            {
                _recordPreviewDataByte = new Byte[buf.Length * 2]; //initialize buffer
            }
            else if (_recordPreviewDataByte.Length != buf.Length * 2)
            {
                _recordPreviewDataByte = new Byte[buf.Length * 2]; //initialize buffer
            }
            DateTime timeOldMutex = System.DateTime.Now;
            int newTimeOut = timeout;
            do
            {
                if (!_previewBufferLock.WaitOne(newTimeOut))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
                if (_circularBuffer.NumOfElement >= samplesPerChannel * Channels.Count * 2)
                {
                    _circularBuffer.Dequeue(ref _recordPreviewDataByte, samplesPerChannel * Channels.Count * 2);
                    Buffer.BlockCopy(_recordPreviewDataByte, 0, _recoredPreviewDataBuf1DTemp, 0, _recordPreviewDataByte.Length);  
                    JY9818Import.MELMETO_AI_ScaleData(_devHandle.Handle, Channels.Count, _recoredPreviewDataBuf1DTemp, buf, _recoredPreviewDataBuf1DTemp.Length / Channels.Count);
                    
                    _previewBufferLock.ReleaseMutex();

                    return;


                }
                else
                {
                    _previewBufferLock.ReleaseMutex();
                    newTimeOut = timeout - (int)(System.DateTime.Now - timeOldMutex).TotalMilliseconds;
                }

            } while ((newTimeOut > 0));

            throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
        }

        /// <summary>
        /// Get preview data from preview circular buffer. This method will extract data from the global circular buffer.
        /// Do not call this method at the same time as ReadData.
        /// </summary>
        /// <param name="buf"> the buffer for the input signal</param>
        /// <param name="timeout"> the read data wait timeout</param>
        public void GetRecordPreviewData(ref Double[] buf, int timeout = 1000)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Get the status of the disk stream file writing.
        /// </summary>
        /// <param name="recordedLength"> the Sample length recorded</param>
        /// <param name="recordDone"> the flag of whether sampling is completed or not</param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            if (this.Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Getrecordstatus() method can only be called in streaming mode");
            }
            // Samples written per channel divided by the rate in samples per second gives seconds:
            // 250,000,000 written at 125,000,000 per second reports 2.0.
            recordedLength = (double)_samplesAlreadyBeenWritten / _adjustedSampleRate;
            // Done means the writer loop has ended, whether by reaching the target, Stop,
            // cancellation or an error.
            recordDone = !_writting;
            // Called after the outputs are filled, so background record errors are raised here.
            _threadException.ReportThreadExceptions();

        }

        /// <summary>
        /// Always reports the task as done.
        /// </summary>
        /// <param name="timeout">The time in milliseconds to wait for an AITask to complete.</param>
        /// <returns>true</returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            
            return true;
        }

        /// <summary>
        /// Starts an AITask .
        /// </summary>
        public void Start()
        {
            // Configuration order is sync, channels, mode, sample count, trigger, then the three
            // disable flags, all before the board starts. Any driver failure throws and leaves the
            // task not started.
            int errorCode = SolbeNorCode.Success;
            //Commit sync.
            Sync.Commit();

            //Enable channel
            if (channelNum == null || channelNum.Length != Channels.Count)
            {
                channelNum = new byte[Channels.Count];
            }
            if (regionLow == null || regionLow.Length != Channels.Count)
            {
                regionLow = new double[Channels.Count];
            }
            if (regionHigh == null || regionHigh.Length != Channels.Count)
            {
                regionHigh = new double[Channels.Count];
            }
            if (coupling == null || coupling.Length != Channels.Count)
            {
                coupling = new int[Channels.Count];
            }
            if (impedance == null || impedance.Length != Channels.Count)
            {
                impedance = new int[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; ++i)
            {
                channelNum[i] = (byte)Channels[i].ChannelID;
                coupling[i] = (int)Channels[i].Coupling;
                impedance[i] = (int)Channels[i].Impedance;
                regionLow[i] = Channels[i].RangeLow;
                regionHigh[i] = Channels[i].RangeHigh;
            }

            errorCode = JY9818Import.MELMETO_AI_EnableChannel(_devHandle.Handle, Channels.Count, channelNum, regionLow, regionHigh, coupling, impedance);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //Setmode
            int JYMode = (int)this.Mode;
            // Record is not a hardware mode. The board runs in streaming mode, and the recording
            // is done by the threads that InitRecord starts.
            if (this.Mode == AIMode.Record)
            {
                JYMode = (int)AIMode.Stream;
            }
            else
            {
                JYMode = (int)this.Mode;
            }

            errorCode = JY9818Import.MELMETO_AI_SetMode(_devHandle.Handle, JYMode);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
            if (this.Channels.Count == 3 && this.SamplesToAcquire % 4ul != 0)
            {
                throw new JYDriverException(errorCode, "if user config 3 channels, the samples number must be aligned with 4");
            }

            //Set Sample.
            errorCode = JY9818Import.MELMETO_AI_SetSamplesToAcquire(_devHandle.Handle, SamplesToAcquire);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //Configure trigger
            errorCode = ConfigTigger();
            // ConfigTigger ORs its driver results together, so a failure in any of them fails
            // Start here, but the code reported can be a mix of several codes.
            if (errorCode != SolbeNorCode.Success)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }


            //Disable trigger delay.
            errorCode = JY9818Import.MELMETO_AI_DisableTriggerDelay(_devHandle.Handle, _disableTriggerDelay);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }


            //Disable trigger sync.
            errorCode = JY9818Import.MELMETO_AI_DisableMultiCardTriggerSync(_devHandle.Handle,_disableMultiCardTriggerSync);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //Disable calibration automatically.
            errorCode = JY9818Import.MELMETO_DisableCalibration(_devHandle.Handle,_disableCalibration);
            if (errorCode < 0)
            {
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }

            //If in record mode, start the records resources.
            if (this.Mode == AIMode.Record)
            {
                // A new exception manager for each recording, so errors from an earlier run are
                // not reported against this one.
                _threadException = new JYDriverThreadExceptionManager();
                //Clear thread exceptions.
                _threadException.ClearThreadExceptions();
                // The record threads start here, before MELMETO_AI_Start. The reader waits until
                // _aiStarted is set below, or until _aiRecordExit tells it the start failed.
                InitRecord();
                _aiRecordExit = false;
            }



            //Start task.
            errorCode = JY9818Import.MELMETO_AI_Start(_devHandle.Handle);
            if (errorCode < 0)
            {
                _aiRecordExit = true;
                // The record writer ends only when cancelled; it closes the record file as it leaves.
                if (this.Mode == AIMode.Record)
                {
                    _recordCancellationTokenSrc.Cancel();
                    _thdWriteDataFile.Join();
                }
                throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
            }
			// Set only after the driver start has succeeded; the reads and the record reader all
			// depend on this flag.
			_aiStarted = true;
            // Registers the task under this object's hash code; Stop removes the same key.
            Device.AddRuningTask(GetHashCode());
        }

        /// <summary>
        /// Sends a software trigger for the configured trigger mode; does nothing while the task is
        /// not started.
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int errorCode = SolbeNorCode.Success;
            if (_aiStarted)
            {
                errorCode = JY9818Import.MELMETO_AI_SendSoftTrigger(_devHandle.Handle, (int)Trigger.Mode);
                if (errorCode < 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
        }
       /// <summary>
        /// Stops an AITask.
        /// </summary>
        public void Stop()
        {
            // The driver stop call is made only while the task is running. SignalExport reset,
            // deregistration and CleanUp run either way.
            int errorCode = SolbeNorCode.Success;
            //Clean Uptask level sync resources.
            SignalExport.Reset();
            //Remove task from device
            Device.RemoveRuningTask(GetHashCode());
            //stop record thread
            if (Mode == AIMode.Record)
            {
                // Clearing both flags and cancelling the token ends the reader and writer loops,
                // also one that has not yet set its flag. Blocks still waiting in
                // _queueStreaming at this point are not written to the file.
                _reading = false;
                _writting = false;
                _recordCancellationTokenSrc.Cancel();
                //process which read data from board and write to file can not finish normally.
                if (_thdWriteDataFile.IsAlive)
                {
                    // The writer gets 2 seconds to finish its current block and close the file
                    // before it is aborted.
                    bool exit = _thdWriteDataFile.Join(2000);
                    if (!exit)
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }            
                // The reader is waited for too, so CleanUp frees no block it is still filling.
                _thdReadData.Join();
                _circularBuffer.Clear();
            }


            if (_aiStarted)
            {
                // Cleared before calling MELMETO_AI_Stop, so the task counts as stopped even if
                // that call throws.
                _aiStarted = false;
                errorCode = JY9818Import.MELMETO_AI_Stop(_devHandle.Handle);
                if (errorCode < 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }
            }
            //clear memory
            CleanUp();
        }

        ~JY9818AITask()
        {
        }

        /// <summary>
        /// Sends the retrigger count, pretrigger samples and trigger type to the driver, then the
        /// source-specific settings for the chosen mode. Returns the bitwise OR of all driver
        /// results.
        /// </summary>
        private int ConfigTigger()
        {
            int ret = SolbeNorCode.Success;
            UInt64 saveSettingCode = 0;

            // A negative ReTriggerCount is sent as UInt64.MaxValue; a non-negative one is sent
            // unchanged.
            if (Trigger.ReTriggerCount < 0)
            {
                saveSettingCode = UInt64.MaxValue;
            }
            else
            {
                saveSettingCode = (UInt32)Trigger.ReTriggerCount; // Gets the value of the trigger count.
            }

            ret |= JY9818Import.MELMETO_AI_SetReTriggerCount(_devHandle.Handle, saveSettingCode);
            ret |= JY9818Import.MELMETO_AI_SetPreTriggerSamples(_devHandle.Handle, Trigger.PreTriggerSamples);

            if (Trigger.Mode == AITriggerMode.Start)
            {
                ret |= JY9818Import.MELMETO_AI_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
            }
            else
            {
                ret |= JY9818Import.MELMETO_AI_SetReferenceTriggerType(_devHandle.Handle, (int)Trigger.Type);
            }

            // The trigger type is set above even for Immediate, which needs no further settings.
            if (Trigger.Type == AITriggerType.Immediate)
            {
                return ret;
            }

            if (Trigger.Mode == AITriggerMode.Start)  //start trigger
            {
                if (Trigger.Type == AITriggerType.Digital)  //digital Start trigger
                {
                    ret |= JY9818Import.MELMETO_AI_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogEdgeStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                                break;
                            }
                        case AIAnalogTriggerComparator.Hysteresis:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogHysteresisStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                                break;
                            }
                        case AIAnalogTriggerComparator.Window:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogWindowStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            else   //reference trigger
            {
                if (Trigger.Type == AITriggerType.Digital)  //digital reference trigger
                {
                    ret |= JY9818Import.MELMETO_AI_SetDigitalReferenceTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogEdgeReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                                break;
                            }
                        case AIAnalogTriggerComparator.Hysteresis:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogHysteresisReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                                break;
                            }
                        case AIAnalogTriggerComparator.Window:
                            {
                                ret |= JY9818Import.MELMETO_AI_SetAnalogWindowReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Init record param.
        /// </summary>
        private void InitRecord()
        {
            int val = 0x20000000;
            double sampleRateTemp = this.SampleRate;
            // With an external clock, block sizing and the record length use ExpectedRate instead
            // of SampleRate.
            if (this.SampleClock.Source == AISampleClockSource.Internal)
            {
                sampleRateTemp = this.SampleRate;
            }
            else
            {
                sampleRateTemp = this.SampleClock.External.ExpectedRate;
            }
            // Below 5,000,000 samples per second val becomes 0: the file is opened with no flags
            // and blocks are not aligned. After this, _samplesToBeRecorded is rate *
            // Record.Length, counted per channel; at 125,000,000 per second and a Length of 2.0
            // that is 250,000,000.
            if (sampleRateTemp < 5000000.0)
            {
                val = 0;
            }
            //Compute samples to be recorded.
            _samplesToBeRecorded = (UInt64)((sampleRateTemp) * (Record.Length));
            //Adjust record param in streaming length less than 80M.
            Int32 dev = (int)Math.Floor(80000000.0 / sampleRateTemp);



            // dev, computed just above, is floor(80,000,000 / rate). It is 8 at 10,000,000 and 0
            // for any rate above 80,000,000; at 0 the configured block and preview sizes stay as
            // they are. Lower rates divide those sizes by dev, which keeps the time to fill one
            // block roughly the same at every rate.
            int modChannel = this.Channels.Count;
            // Rounding unit for the byte sizes below is 512 per channel, so 4 channels give 2048.
            int sizeOneSampleTime = modChannel * 512;// 512 Alignment 

            
            // Sizing starts from the default sizes on each Start, so a second recording does not
            // divide the sizes the first one left by dev once more.
            this.Record.Advanced = new AIRecordAdvanced();
            if (dev > 0)
            {
                // Divides BlockSize by dev, rounds it down to a whole unit and never goes below
                // one unit. With 4 channels, BlockSize 8,388,608 and dev 8: 8,388,608 / 8 / 2048 =
                // 512 units, so BlockSize becomes 1,048,576.
                if (this.Record.Advanced.BlockSize / dev / sizeOneSampleTime < 1)
                {
                    this.Record.Advanced.BlockSize = sizeOneSampleTime;
                }
                 else
                {
                    this.Record.Advanced.BlockSize = (this.Record.Advanced.BlockSize / dev) / sizeOneSampleTime * sizeOneSampleTime;
                }
                // The preview ring size follows the same shrink and round-down rule as BlockSize.
                if (this.Record.Advanced.PreviewBufferSize / dev / sizeOneSampleTime < 1)
                {
                    this.Record.Advanced.PreviewBufferSize = sizeOneSampleTime;
                }
                else
                {
                    this.Record.Advanced.PreviewBufferSize = (this.Record.Advanced.PreviewBufferSize / dev) / sizeOneSampleTime * sizeOneSampleTime;
                }
                // A preview chunk smaller than one unit after division is replaced by half the
                // preview ring. PreviewBufferSize 2048 with 4 channels gives 2048 / 4 / 2 / 2 =
                // 128 samples per channel, which is 1024 bytes. Otherwise the value is divided by
                // dev and rounded up to the next whole unit.
                if (this.Record.Advanced.SamplesToPreviewBuffer / dev / sizeOneSampleTime < 1)
                {
                    this.Record.Advanced.SamplesToPreviewBuffer = this.Record.Advanced.PreviewBufferSize / modChannel / 2 / 2;
                }
                else
                {
                    this.Record.Advanced.SamplesToPreviewBuffer = (this.Record.Advanced.SamplesToPreviewBuffer / dev / sizeOneSampleTime + 1) * sizeOneSampleTime;
                }

            }
            
            //Compute samples per block. 2 bytes per sample.
            _samplesPerBlock = (UInt64)this.Record.Advanced.BlockSize / 2 / (UInt64)this.Channels.Count;
            //Init preview in record param.
            _circularBuffer = new CircularBufferEx<Byte>(this.Record.Advanced.PreviewBufferSize);
            //init queue.
            _queueRecycle = new ConcurrentQueue<IntPtr>();
            // Each block holds BlockSize / 2 / channels samples per channel; 1,048,576 bytes on 4
            // channels gives 131,072.
            _queueStreaming = new ConcurrentQueue<IntPtr>();
            //Malloc the memory to be use.
            _bufferPtr = new IntPtr[Record.Advanced.BlockCount];
            _bufferPtrAlignment = new IntPtr[Record.Advanced.BlockCount];
            int sectorSize = 512;
            // val is both the flag word handed to CreateFile and the switch for using
            // sector-aligned blocks.
            if (val > 0)
            {
                for (int i = 0; i < Record.Advanced.BlockCount; ++i)
                {
                    _bufferPtr[i] = Marshal.AllocHGlobal((int)this.Record.Advanced.BlockSize + sectorSize);
                    // Rounds the allocation up to the next multiple of sectorSize. An address of
                    // 1000 becomes 512 * ((1000 + 511) / 512) = 1024. The shift is at most 511
                    // bytes, so BlockSize bytes still fit in the BlockSize + 512 allocated.
                    // _bufferPtr keeps the address AllocHGlobal returned; only the aligned address
                    // goes through the queues.
                    _bufferPtrAlignment[i] = new IntPtr(sectorSize * (((long)_bufferPtr[i] + sectorSize - 1) / sectorSize));
                    _queueRecycle.Enqueue(_bufferPtrAlignment[i]);
                }
            }
            else
            {
                for (int i = 0; i < Record.Advanced.BlockCount; ++i) // Blocknumber
                {
                    _bufferPtr[i] = Marshal.AllocHGlobal((int)this.Record.Advanced.BlockSize);
                    _queueRecycle.Enqueue(_bufferPtr[i]);
                }
            }
            


            // New token source and zeroed counters for each recording, set before the threads
            // start so they never see values from a previous run.
            _recordCancellationTokenSrc = new CancellationTokenSource();
            _recordCancellationToken = _recordCancellationTokenSrc.Token;
            _samplesAlreadyBeenRead = 0;
            _samplesAlreadyBeenWritten = 0;
            
           //Create File. If it cannot be created, Start is refused before the threads start.
            if (CreateRecordFile(val) != SolbeNorCode.Success)
            {
                CleanUp();
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Cannot create the record file {0}", this.Record.FilePath);
            }
            ///Clear thread exception.
            _threadException.ClearThreadExceptions();



            //Start read thread.
            _thdReadData = new Thread(ReadDataThread);
            _thdReadData.Start();

            //Start ThWrite.
            _thdWriteDataFile = new Thread(WriteFileThread);
            _thdWriteDataFile.Start();

        }

        /// <summary>
        /// Read data thread.
        /// </summary>
        private void ReadDataThread()
        {
            int ret;
            uint nActualRead = 0;

            UInt64 availableSamples = 0;
            UInt64 transferedSamples = 0;
            Boolean overrun = false;
            _reading = true;
            //Make sure that the buffer will not overflow.
            int incAfterPreviewClear = Record.Advanced.PreviewBufferSize / (Record.Advanced.SamplesToPreviewBuffer * 2 * Channels.Count);// Caution
            // incAfterPreviewClear, computed above, is how many preview chunks fit in the ring.
            // PreviewBufferSize 2048 with 128 samples per channel on 4 channels gives 2048 / (128
            // * 2 * 4) = 2. The ring is emptied after that many blocks, because chunks are only
            // added while there is room and an unread ring would otherwise stop taking new data.
            // If one chunk is larger than the ring the count is 0, and the ring is cleared after
            // every block. A SamplesToPreviewBuffer of 0 makes the division throw.
            int incAfterPreviewClearBak = incAfterPreviewClear;

            //Write the data at a time.
            Byte[] dataWithPreviewCache = new byte[Record.Advanced.SamplesToPreviewBuffer * 2 * Channels.Count];
            // The reader starts before the board does. It waits here until Start sets _aiStarted,
            // or leaves if _aiRecordExit reports that the driver start failed.
            while (!_aiStarted)
            {
                Thread.Sleep(1);
                if (_aiRecordExit)
                {
                    _reading = false;
                    break;
                }
            }
            while (_reading)
            {

                if (_recordCancellationToken.IsCancellationRequested)
                {
                    _reading = false;
                    return;
                }
                try
                {
                    ret = JY9818Import.MELMETO_AI_CheckBufferStatus(_devHandle.Handle, out availableSamples, out transferedSamples, out overrun);
                    // A failed status call ends reading and is stored for ReportThreadExceptions.
                    // The writer keeps draining the blocks already queued.
                    if (ret != SolbeNorCode.Success)
                    {
                        _circularBuffer.Clear();
                        _reading = false;
                        dataWithPreviewCache = null;
                        GC.Collect();
                        _threadException.AppendThreadException(
                                new JYDriverException(JYDriverExceptionPublic.UnKnown, String.Format("Read data overrun, error code = {0}", ret)));

                        return;
                    }
                    // A block is read only when a whole block per channel is waiting on the board
                    // and a free buffer exists. If the writer falls behind and all BlockCount
                    // buffers are queued for writing, reading pauses and the data stays in the
                    // board buffer.
                    if (availableSamples >= (UInt64)_samplesPerBlock && !_queueRecycle.IsEmpty)
                    {
                        IntPtr recyclePtr;
                        if (_queueRecycle.TryDequeue(out recyclePtr))
                        {
        
                            
                            ret = JY9818Import.MELMETO_AI_ReadRawData(_devHandle.Handle, recyclePtr, (uint)_samplesPerBlock, 10000, out nActualRead);
                            // A failed read ends reading and is stored the same way; its block is not queued.
                            if (ret != SolbeNorCode.Success)
                            {
                                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                            }
                            // Ownership hand-off: every block pointer is in exactly one place at a
                            // time, either _queueRecycle, _queueStreaming, or the hands of one
                            // thread. The reader moves pointers from recycle to streaming, and the
                            // writer moves them back after writing.
                            _queueStreaming.Enqueue(recyclePtr);
                            _samplesAlreadyBeenRead += (this._samplesPerBlock);

                            //Manager preview buffer. clear buffer in certain cycle.
                            incAfterPreviewClear--;
                            if (incAfterPreviewClear <= 0)
                            {
                                _circularBuffer.Clear();
                                incAfterPreviewClear = incAfterPreviewClearBak;
                            }

                            // Only the first dataWithPreviewCache.Length bytes of each block go to
                            // preview, and only when the ring has room, so preview never holds up
                            // the recording.
                            if (_circularBuffer.CurrentCapacity >= dataWithPreviewCache.Length)
                            {
                                /////Write to prieview.
                                Marshal.Copy(recyclePtr, dataWithPreviewCache, 0, dataWithPreviewCache.Length);
                                _circularBuffer.Enqueue(dataWithPreviewCache);
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }

                    //stop condition.
                    if (Record.Mode == RecordMode.Finite && _samplesAlreadyBeenRead >= _samplesToBeRecorded)
                    {
                        // Reading stops on whole blocks, so it can read past _samplesToBeRecorded;
                        // the writer trims the last block to the exact count.
                        _reading = false;
                    }
                }
                catch (Exception ex)
                {
                    _circularBuffer.Clear();
                    Console.WriteLine(String.Format("Read data failed, message: {0}", ex.Message));
                    _reading = false;
                    dataWithPreviewCache = null;
                    GC.Collect();
                    _threadException.AppendThreadException(
                             new JYDriverException(JYDriverExceptionPublic.UnKnown, ex.Message));

                }
            }
        }

        /// <summary>
        /// Write file thread.
        /// </summary>
        private void WriteFileThread()
        {
            // The thread sets _writting itself, so GetRecordStatus reports done until the thread
            // has begun.
            _writting = true;
            while (_writting)
            {
                if (_recordCancellationTokenSrc.IsCancellationRequested)
                {
                    _writting = false;
                    break;
                }
                try
                {
                    if (!_queueStreaming.IsEmpty)
                    {
                        IntPtr writePtr;
                        if (_queueStreaming.TryDequeue(out writePtr))
                        {
                           
                            // The last partial block is cut to the remaining samples. With 300,000
                            // to record and 131,072 per block, 37,856 remain after two blocks;
                            // they are 37,856 * 4 channels * 2 = 302,848 bytes, written as whole
                            // 512-byte sectors (303,104 bytes, as an unbuffered file needs; the
                            // block has room), and the file is cut back by the 256 bytes of
                            // padding. A remainder exactly equal to a full block takes the else
                            // branch.
                            if (Record.Mode == RecordMode.Finite
                                && (_samplesToBeRecorded - _samplesAlreadyBeenWritten) < _samplesPerBlock)
                            {
                                int tail = (int)(_samplesToBeRecorded - _samplesAlreadyBeenWritten) * Channels.Count * 2;
                                int sectors = (tail + 511) / 512 * 512;
                                WriteDataToFile(writePtr, 0, sectors);
                                _fs = new FileStream(_recordFileHandle, FileAccess.Write);
                                _fs.SetLength(_fs.Position - sectors + tail);
                                _writting = false;
                                _samplesAlreadyBeenWritten = _samplesToBeRecorded;
                            }
                            else
                            {
                                WriteDataToFile(writePtr, 0, (int)Record.Advanced.BlockSize);
                                _samplesAlreadyBeenWritten += _samplesPerBlock;
                            }
                            //Data wirte to file ,and recyle address.
                            _queueRecycle.Enqueue(writePtr);

                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                    //stop condition.
                    if(Record.Mode == RecordMode.Finite && _samplesAlreadyBeenWritten >= _samplesToBeRecorded)
                    {
                        _writting = false;
                        break;
                    }
                }
                 catch (Exception ex)
                 {
                    // Any write error ends the writer and is stored for ReportThreadExceptions.
                    // The file is still closed after the loop.
                    _circularBuffer.Clear();
                    Console.WriteLine(String.Format("Write data overrun, message: {0}",ex.Message));
                    _writting = false;
                    _threadException.AppendThreadException(
                                   new JYDriverException(JYDriverExceptionPublic.UnKnown,ex.Message));
                    break;

                }
             
            }
            //Close file.
            CloseRecordFile();
        }

        /// <summary>
        /// Drops the preview scratch arrays and the block queues and frees the record blocks; the
        /// next Record Start builds new ones in InitRecord.
        /// </summary>
        private void CleanUp()
        {
            _recoredPreviewDataBuf1DTemp = null;
            _recoredPreviewDataBuf2DTemp = null;
            _queueRecycle = null;
            _queueStreaming = null;
            // A writer that was aborted may still be in a write, so its blocks stay allocated.
            // Before the first writer is made there is none.
            if (_bufferPtr != null && (_thdWriteDataFile == null || !_thdWriteDataFile.IsAlive))
            {
                foreach (IntPtr ptr in _bufferPtr)
                {
                    Marshal.FreeHGlobal(ptr);
                }
                _bufferPtr = null;
            }
            GC.Collect();
        }


        /// <summary>
        /// Create file.Because the file created is a filestream locked by the process, 
        ///use the createfile method to create a file.
        /// </summary>
        /// <param name="flag">the flags of the file to be created.</param>
        /// <returns>errCode</returns>
        private int CreateRecordFile(int flag)
        {

            // Create truncates an existing file, so no bytes from an earlier recording remain.
            // Read, write and delete sharing let other processes open the file while it is being
            // recorded.
            _recordFileHandle = CreateFile(this.Record.FilePath, FileAccess.Write, FileShare.Read | FileShare.Write | FileShare.Delete, IntPtr.Zero, FileMode.Create, flag, IntPtr.Zero);

            return _recordFileHandle.IsInvalid ? SolbeNorCode.ErrorParam : SolbeNorCode.Success;
        }

        /// <summary>
        /// write data. A failed or short write throws.
        /// </summary>
        /// <param name="data">the data need to write.</param>
        /// <param name="index">the offset of buffer.</param>
        /// <param name="count">how much data need to be write.</param>
        private void WriteDataToFile(IntPtr data, int index, int count)
        {
            uint writeTemp = 0;
            if (!WriteFile(_recordFileHandle, data, (uint)count, out writeTemp, 0) || writeTemp != count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UnKnown, "Write record file failed, {0} of {1} bytes written", writeTemp, count);
            }
        }

        /// <summary>
        /// stop write data to file.
        /// </summary> 
        /// <returns>errCode</returns>
        private int CloseRecordFile()
        {
            try
            {
                // Close errors are ignored so that closing never throws out of the writer thread.
                _recordFileHandle.Close();
            }
            catch { }

            return SolbeNorCode.Success;
        }

        private int ScaleRawData(IntPtr rawData, IntPtr scaledData, int samples, UInt16[] scaleRange)
        {
            return SolbeNorCode.Success;
        }

        private int ScaleRawData(Int16[,] rawData, Double[] scaledData, int samples, UInt16[] scaleRange)
        {
           

            return SolbeNorCode.Success;
        }
        private int ScaleRawData(Int16[,] rawData, Double[,] scaledData, int samples, UInt16[] scaleRange)
        {
            

            return SolbeNorCode.Success;
        }
    }
}
