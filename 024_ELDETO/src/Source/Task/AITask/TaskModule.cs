/*
 * Runs one analog-input task on a USB62401 module through the driver imports. StartTask turns the
 * task configuration into the driver parameters in _apiParam and configures channels and trigger.
 * It then starts a single-point, finite or continuous acquisition. In finite and continuous modes
 * a background thread moves hardware samples into the shared circular buffer and signals waiting
 * readers. The ReadData and ReadRawData overloads dequeue raw counts and scale them. Cold-junction
 * temperatures go into a lock-protected queue, so each read gets the temperatures that match its
 * samples. StartTask must run before any read, and StopTask ends the thread and the hardware
 * acquisition.
 */
using System;
using VALDERIX;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ELDETO.AITask;

namespace ELDETO.Source.Task.AITask
{
    internal class TaskModule
    {
        /// <summary>
        /// Length of each continuous hardware buffer half, as seconds of samples per channel;
        /// ConfigContinuousAPIParam multiplies it by the sample rate.
        /// </summary>
        private const double DOUBLE_BUFF_LENGTH = 0.5;

        private ELDETODevice _deviceHandle;
        private TaskConfiguration _taskConfig;
        private TaskParamChecker _taskCheck;
        private DataScaler _scaler;
        /// <summary>
        /// Every value passed to the driver, plus cold-junction bookkeeping, lives here; the read
        /// thread, the reader methods and DataScaler all use this one instance.
        /// </summary>
        private APIParameters _apiParam = new APIParameters();

        /// <summary>
        /// Supplied by the owning task in StartTask: the read thread enqueues raw counts into it
        /// and the ReadRawData paths dequeue them.
        /// </summary>
        private CircularBufferEx<uint> _localBuffer;
        private Thread _acqDataThread;
        /// <summary>
        /// Collects exceptions thrown on the read thread, which cannot propagate to the caller
        /// directly.
        /// </summary>
        private JYDriverThreadExceptionManager thdExceptionManage = new JYDriverThreadExceptionManager();
        /// <summary>
        /// The continuous loop reads a new cold-junction temperature after every 2 × this value
        /// (four) half-buffers.
        /// </summary>
        private const int ColdJuncReadLoop = 2;

        /// <summary>
        /// Volatile because StopTask clears it on another thread and ContinuousThreadWork polls it
        /// to leave its loop.
        /// </summary>
        private volatile bool taskRunning = false;

        private I18nEntity i18n;
        private EventCallBack ActivateAllEvent;
        private EventCallBack Stop;
        private IntPtr ConBufAssignMemory = IntPtr.Zero;

        internal TaskModule(ELDETODevice deviceHandle, TaskConfiguration taskConfig, TaskParamChecker taskCheck)
        {
            this._deviceHandle = deviceHandle;
            this._taskConfig = taskConfig;
            this._taskCheck = taskCheck;
            this.i18n = taskCheck.I18n;
            // Initial capacity only; the queue grows if more cold-junction values are waiting than
            // this.
            this._apiParam.fColdFuncs = new System.Collections.Generic.Queue<double>(100);
        }

        #region StartTask
        internal void StartTask(CircularBufferEx<uint> localBuffer, ELDETOAITask aiTask)
        {
            this._localBuffer = localBuffer;
            // Bound to the owning task so the read thread can wake its waiters after new data
            // arrives and stop the task once a finite acquisition completes.
            ActivateAllEvent = new EventCallBack(aiTask.ActivateWaitEvents);
            Stop = new EventCallBack(aiTask.Stop);

            // config hardware, convert input params to APIs parameters
            ConfigCommonApiParam();

            // detail configuration and run
            switch (this._taskConfig._acquireMode)
            {
                case AIMode.Single:
                    StartSingleTask();
                    break;

                case AIMode.Finite:
                    StartFiniteTask();
                    break;

                case AIMode.Continuous:
                    StartContinuousTask();
                    break;

                default:
                    break;
            }
            // Computed after the mode-specific start; it is still set before the read thread
            // starts and before any read, which are the points that test it.
            this._apiParam.HasThermoCouple = this._taskConfig.Channels.Any((item) => item.InType == ChannelInType.ThermoCouple);
            // fColdCount is how many more samples per channel the cold-junction value at the queue
            // head still covers; it starts at one full span.
            this._apiParam.fColdCount = this._apiParam.singleWriteCount;
            taskRunning = true;
            if (this._taskConfig._acquireMode != AIMode.Single)
            {
                // Single-point mode reads on demand through ReadSingleData, so only finite and
                // continuous modes get a polling thread.
                this._acqDataThread = new Thread(ThreadWork) { IsBackground = true };
                this._acqDataThread.Name = "ReadThread";
                this._acqDataThread.Start();
            }

            // Built last so it receives the final sample rate, singleWriteCount and
            // HasThermoCouple values.
            this._scaler = new DataScaler(_apiParam, _taskConfig, _taskCheck);
        }

        /// <summary>
        ///     transfer common API parameters
        /// </summary>
        private void ConfigCommonApiParam()
        {
            _apiParam.ModuleNum = _deviceHandle.CardID;
            _apiParam.NumChans = (ushort) _taskConfig.Channels.Count;
            _apiParam.Channels = _taskConfig.AiChannelId;
            _apiParam.AdRanges = new ushort[_apiParam.NumChans];
            for (int i = 0; i < _apiParam.NumChans; i++)
            {
                AIChannel ch = _taskConfig.GetChannelById(_apiParam.Channels[i]);
                // A channel ID with no matching configured channel falls back to range code 35.
                _apiParam.AdRanges[i] = (ch != null) ? ch.AdRange : (ushort) 35;
            }
        }

        #region Single Mode
        /// <summary>
        /// Fills the moving-average and channel settings first, then sends each to the driver;
        /// PollConfig goes before the channel configuration call.
        /// </summary>
        private void StartSingleTask()
        {
            Config_UD_AI_2401_PollConfig();
            Config_UD_AI_2401_Config();
            
            UD_AI_2401_PollConfig();
            UD_AI_2401_Config();
        }

        #endregion

        #region Finite Mode
        private void StartFiniteTask()
        {
            // Parameters must be filled before UD_AI_2401_Config reads them, and the channel
            // configuration must precede the read start.
            ConfigFiniteAPIParams();
            this.UD_AI_2401_Config();
            this.UD_AI_ContReadMultiChannels();
        }

        private void ConfigFiniteAPIParams()
        {
            this.Config_UD_AI_2401_Config();

            // alloc finite buffer
            uint sampleCapacity = TaskUtils.GetCeilBlocksize((uint) this._taskConfig._samplesToAcquire,
                this._deviceHandle.AINDBFBlockSize);
            // ReadCount is the total across channels: for example, 1024 rounded samples per
            // channel on 3 channels asks the driver for 3072 values.
            _apiParam.ReadCount = sampleCapacity * (uint) this._taskConfig.ChannelCount;
            _apiParam.SampleRate = TaskUtils.GetValidSampleRate(this._taskConfig._adjustedSampleRate);
            // The buffer is sized from the rounded capacity, not from _samplesToAcquire, so it
            // holds everything the driver may write.
            this.InitAlignedFiniteBuffer(sampleCapacity);
            this._apiParam.SyncMode = 2;
            // For a finite task one cold-junction span covers the whole acquisition.
            this._apiParam.singleWriteCount = (int)sampleCapacity;
        }
        #endregion

        #region Continuous Mode

        private void StartContinuousTask()
        {
            ConfigContinuousAPIParam();
            this.UD_AI_2401_Config();
            this.UD_AI_AsyncDblBufferMode();
            this.UD_AI_ContReadMultiChannels();
        }

        private void ConfigContinuousAPIParam()
        {
            this.Config_UD_AI_2401_Config();
            _apiParam.EnableDbBuf = true;

            _apiParam.SampleRate = TaskUtils.GetValidSampleRate(_taskConfig._adjustedSampleRate);
            // The validated rate is written back so later code that reads _adjustedSampleRate uses
            // the rate the hardware actually runs at.
            this._taskConfig._adjustedSampleRate = this._apiParam.SampleRate;
            // About half a second of samples per channel, rounded with twice the double-buffer
            // block size; at 1000 S/s the starting value is 500 before rounding.
            _apiParam.ReadCount = TaskUtils.GetCeilBlocksize((uint) (this._apiParam.SampleRate*DOUBLE_BUFF_LENGTH),
                this._deviceHandle.AIDBFBlockSize*2);
            // The buffer and singleWriteCount use the per-channel count; ReadCount only becomes a
            // total across channels afterwards, so this order matters.
            this.InitAlignedConBuffer(this._apiParam.ReadCount);
            // Two per-channel buffer lengths form one cold-junction span, which matches the four
            // half-buffers between temperature reads in ContinuousThreadWork.
            this._apiParam.singleWriteCount = (int) this._apiParam.ReadCount * 2;
            _apiParam.ReadCount *= (uint) this._taskConfig.Channels.Count;

            _apiParam.SyncMode = 2;
        }
        #endregion

        private void Config_UD_AI_2401_PollConfig()
        {
            this._apiParam.wPollSpeed = TaskUtils.GetValidPollSpeed(this._taskConfig._adjustedSampleRate);
            // For each moving-average slot index, the configured channel with that ID supplies its
            // stage; slots without a channel get 0.
            for (int i = 0; i < this._apiParam.wMAvgStageCh.Length; i++)
            {
                if (this._taskConfig.Channels.Any(channel => i == channel.ChannelID))
                {
                    AIChannel channel = this._taskConfig.Channels.Find(aiChannel => i == aiChannel.ChannelID);
                    this._apiParam.wMAvgStageCh[i] = (ushort) channel.MovingAverageStage;
                }
                else
                {
                    this._apiParam.wMAvgStageCh[i] = 0;
                }
            }
        }


        private void Config_UD_AI_2401_Config()
        {
            // Every differential channel gets an input-type code, so the driver sees unused
            // channels as disabled (0) rather than keeping a stale setting.
            for (ushort i = 0; i < this._deviceHandle.DiffChannelCount; i += 1)
            {
                AIChannel aiChannel = this._taskConfig.GetChannelById(i);
                // disable unused channel
                if (aiChannel == null)
                {
                    this._apiParam.wChanCfg[i] = 0;
                    continue;
                }
                this._apiParam.wChanCfg[i] = (ushort) aiChannel.InType;
            }

            // Trigger type and mode are OR-ed into wTrigCtrl; starting from zero, a Digital
            // trigger in Start mode gives 0x31 | 0 = 0x31.
            this._apiParam.wTrigCtrl |= (ushort) this._taskConfig._trigger.Type;
            this._apiParam.wTrigCtrl |= (ushort) this._taskConfig._trigger.Mode;
        }


        private void InitAlignedFiniteBuffer(uint sampleCapacity)
        {
            // Four bytes per raw uint sample: 1024 samples × 3 channels needs 12288 bytes.
            this._apiParam.FiniteBuffer = Marshal.AllocHGlobal((int) sampleCapacity*this._taskConfig.Channels.Count*4);
        }

        private void InitAlignedConBuffer(uint sampleCapacity)
        {
            this._apiParam.ContBuffer = Marshal.AllocHGlobal((int) sampleCapacity*this._taskConfig.Channels.Count*4);
        }

        private void UD_AI_AsyncDblBufferMode()
        {
            short retVal;
            retVal = USB62401Import.UD_AI_AsyncDblBufferMode(_apiParam.ModuleNum, _apiParam.EnableDbBuf);
            this._taskCheck.CheckErrCode(retVal, "AITask.ConfigDoubleBufModeFail");
        }
        private void UD_AI_2401_PollConfig()
        {
            // Only the first four moving-average stages are sent to the driver.
            short retVal = USB62401Import.UD_AI_2401_PollConfig(this._apiParam.ModuleNum, this._apiParam.wPollSpeed,
                this._apiParam.wMAvgStageCh[0], this._apiParam.wMAvgStageCh[1], this._apiParam.wMAvgStageCh[2],
                this._apiParam.wMAvgStageCh[3]);
            this._taskCheck.CheckErrCode(retVal, "AITask.ConfigMovingAverageFail");
        }
        private void UD_AI_2401_Config()
        {
            int retVal = USB62401Import.UD_AI_2401_Config(this._apiParam.ModuleNum,
                this._apiParam.wChanCfg[0],
                this._apiParam.wChanCfg[1],
                this._apiParam.wChanCfg[2],
                this._apiParam.wChanCfg[3],
                this._apiParam.wTrigCtrl);
            this._taskCheck.CheckErrCode(retVal, "AITask.ConfigChannelFail");
            if (this._taskConfig.isDigitalTrigger())
            {
                retVal = USB62401Import.UD_DIO_2401_Config(this._apiParam.ModuleNum, 2);
                this._deviceHandle.DILineReserved[0] = true;
                this._taskCheck.CheckErrCode(retVal, "AITask.ConfigTrigClkFail");
            }
        }

        private void UD_AI_ContReadMultiChannels()
        {
            short retVal;
            if (this._taskConfig._acquireMode == AIMode.Finite)
            {
                retVal = USB62401Import.UD_AI_ContReadMultiChannels(this._apiParam.ModuleNum,
                    this._apiParam.NumChans, this._apiParam.Channels, this._apiParam.AdRanges,
                    this._apiParam.FiniteBuffer, this._apiParam.ReadCount, this._apiParam.SampleRate,
                    this._apiParam.SyncMode);
                // A negative driver code counts as an error here; the finite buffer is released
                // before CheckErrCode reports the failure.
                if (SolbeNorCode.NoError > retVal)
                    if (IntPtr.Zero != this._apiParam.FiniteBuffer)
                        Marshal.FreeHGlobal(this._apiParam.FiniteBuffer);
            }
            else
            {
                retVal = USB62401Import.UD_AI_ContReadMultiChannels(this._apiParam.ModuleNum,
                    this._apiParam.NumChans, this._apiParam.Channels, this._apiParam.AdRanges,
                    this._apiParam.ContBuffer, this._apiParam.ReadCount, this._apiParam.SampleRate,
                    this._apiParam.SyncMode);
            }
            this._taskCheck.CheckErrCode(retVal, "AITask.StartTaskFail");
        }

        /// <summary>
        ///     read data in a looping thread (via ELDETO call)
        /// </summary>
        private void ThreadWork()
        {
            // Runs on the background thread; every exception is caught here and nothing reaches
            // the thread boundary.
            try
            {
                switch (this._taskConfig._acquireMode)
                {
                    case AIMode.Finite:
                        FiniteThreadWork();
                        break;
                    case AIMode.Continuous:
                        ContinuousThreadWork();
                        break;
                }
            }
            catch (ThreadAbortException)
            {
                // Raised when StopTask aborts this thread, so it is logged as a normal stop rather
                // than recorded as an error.
                JYLog.Print("User stop AI task.");
            }
            catch (JYDriverException ee)
            {
                this.thdExceptionManage.AppendThreadException(ee);
            }
            catch (Exception ex)
            {
                // Unexpected failures are wrapped in a localized JYDriverException so callers see
                // one exception type.
                this.thdExceptionManage.AppendThreadException(new JYDriverException(this.i18n.GetFStr("AITask.RunTimeErr", ex.Message), ex));
            }
            finally
            {
                // The unmanaged buffers belong to the thread once it runs, and each pointer is
                // zeroed after release.
                if (IntPtr.Zero != this._apiParam.FiniteBuffer)
                {
                    Marshal.FreeHGlobal(this._apiParam.FiniteBuffer);
                    this._apiParam.FiniteBuffer = IntPtr.Zero;
                }
                if (this._apiParam.ContBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(this._apiParam.ContBuffer);
                    this._apiParam.ContBuffer = IntPtr.Zero;
                }
            }
        }

        private void FiniteThreadWork()
        {
            // Reading a cold-junction value before and after the acquisition brackets the samples
            // for thermocouple scaling.
            if (this._apiParam.HasThermoCouple)
                this.EnqueueColdJuncValue();
            // Polls until the driver reports the acquisition stopped; AccessCnt gives the running
            // sample count for progress.
            while (this._apiParam.Stopped == 0)
            {
                int retVal =
                    USB62401Import.UD_AI_AsyncCheck(
                        this._apiParam.ModuleNum, out this._apiParam.Stopped, out this._apiParam.AccessCnt);
                this._taskCheck.CheckErrCode(retVal, "AITask.AsyncCheckFail");
                this._apiParam.totalReadSamples = this._apiParam.AccessCnt;
                Thread.Yield();
            }

            if (this._apiParam.HasThermoCouple)
                this.EnqueueColdJuncValue();
            // The acquisition must be cleared before the buffer contents are copied out.
            int rtnVal = USB62401Import.UD_AI_AsyncClear(this._apiParam.ModuleNum, out this._apiParam.AccessCnt);
            this._taskCheck.CheckErrCode(rtnVal, "AITask.StopTaskFail");
            // Only _samplesToAcquire samples per channel are passed on; the rounding padding at
            // the end of the buffer is dropped.
            rtnVal = this._localBuffer.Enqueue(this._apiParam.FiniteBuffer, 0,
                this._taskConfig.Channels.Count*this._taskConfig._samplesToAcquire);
            this._taskCheck.CheckErrCode(rtnVal, "AITask.BufOverflow");

            // Waiters are woken first so a blocked reader can collect the data, and then the task
            // is stopped.
            this.ActivateAllEvent();
            this.Stop();
        }

        private void ContinuousThreadWork()
        {
            byte isHalfReady, isStopped;
            // ReadCount is already a total across channels here, so each half-buffer carries half
            // of all channels' samples.
            uint halfBufferSamples = this._apiParam.ReadCount/2;
            int readColdJuncIdx = 0;
            if (this._apiParam.HasThermoCouple)
                this.EnqueueColdJuncValue();
            // The isStopped flag is not used; only StopTask ends this loop, by clearing
            // taskRunning.
            while(taskRunning)
            {
                int retVal = USB62401Import.UD_AI_AsyncDblBufferHalfReady(this._apiParam.ModuleNum,
                    out isHalfReady, out isStopped);
                this._taskCheck.CheckErrCode(retVal, "AITask.HalfRdyCheckFail");
                // Data is fetched only once a half is full; otherwise the loop spins and checks
                // again.
                if (1 == isHalfReady)
                {
                    retVal = USB62401Import.UD_AI_AsyncDblBufferTransfer32(this._apiParam.ModuleNum,
                        this._apiParam.ContBuffer);
                    this._taskCheck.CheckErrCode(retVal, "AITask.FetHardwareDataFail");

                    // Each transfer overwrites ContBuffer, so the half must be enqueued before the
                    // next transfer.
                    retVal = this._localBuffer.Enqueue(this._apiParam.ContBuffer,
                        0, (int) halfBufferSamples);
                    this._taskCheck.CheckErrCode(retVal, "AITask.BufOverflow");
                    // While thermocouples are present, a fresh cold-junction temperature is read
                    // every few half-buffers rather than on each one: every 2*ColdJuncReadLoop
                    // half-buffers, which spans singleWriteCount samples per channel.
                    if (this._apiParam.HasThermoCouple && ++readColdJuncIdx >= ColdJuncReadLoop * 2)
                    {
                        this.EnqueueColdJuncValue();
                        readColdJuncIdx = 0;
                    }
                    // totalReadSamples counts values across all channels, growing by one
                    // half-buffer per transfer.
                    this._apiParam.totalReadSamples += halfBufferSamples;
                    this.ActivateAllEvent();
                }
            }
            // A last wake-up keeps readers from staying blocked after the task stops.
            this.ActivateAllEvent();
            Thread.Yield();
        }

        private void EnqueueColdJuncValue()
        {
            bool lockTaken = false;
            try
            {
                // The lock is shared with FillColdFuncValueBuffer; lockTaken makes sure the
                // finally releases only a lock that was actually acquired, including when
                // CheckErrCode throws.
                this._apiParam.QueueLock.Enter(ref lockTaken);
                double temp;
                int rtnVal = USB62401Import.UD_Read_ColdJunc_Thermo(this._apiParam.ModuleNum, out temp);
                this._taskCheck.CheckErrCode(rtnVal, "AITask.ReadColdJuncFail");
                this._apiParam.fColdFuncs.Enqueue(temp);
            }
            finally
            {
                if(lockTaken)
                    this._apiParam.QueueLock.Exit();
            }
        }
        #endregion

        #region ReadData
        /// <summary>
        /// Raw counts go into a temporary uint array of the same shape, and DataScaler then
        /// converts them into buf.
        /// </summary>
        internal void ReadData(ref double[,] buf, int samplesPerChannel)
        {
            uint[,] buffer = new uint[buf.GetLength(0), buf.GetLength(1)];
            this.ReadRawData(ref buffer, samplesPerChannel);
            this._scaler.ScaleRawData(buffer, ref buf);
        }

        internal void ReadData(IntPtr buf, int samplesPerChannel)
        {
            // Temporary unmanaged raw buffer of four bytes per sample, released in finally even if
            // scaling throws.
            IntPtr buffer = Marshal.AllocHGlobal(samplesPerChannel*this._taskConfig.Channels.Count*4);
            try
            {
                this.ReadRawData(buffer, samplesPerChannel);
                this._scaler.ScaleRawData(buffer, buf, samplesPerChannel);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }


        internal void ReadRawData(ref uint[,] buf, int samplesPerChannel)
        {
            switch (this._taskConfig._acquireMode)
            {
                // Single-point mode has no buffered data, so buf is left unchanged; single reads
                // go through ReadSingleData.
                case AIMode.Single:
                    break;
                case AIMode.Finite:
                case AIMode.Continuous:
                    this.ReadContinuousData(ref buf, samplesPerChannel);
                    break;
            }
        }

        internal void ReadRawData(IntPtr buf, int samplesPerChannel)
        {
            switch (this._taskConfig._acquireMode)
            {
                case AIMode.Single:
                    break;
                case AIMode.Finite:
                case AIMode.Continuous:
                    this.ReadContinuousData(buf, samplesPerChannel);
                    break;
            }
        }

        #region SingleReadMethod

        internal void ReadRawData(ref uint[] buf, int samplesPerChannel)
        {
            switch (this._taskConfig._acquireMode)
            {
                case AIMode.Single:
                    break;
                case AIMode.Finite:
                case AIMode.Continuous:
                    this.ReadContinuousData(ref buf, samplesPerChannel);
                    break;
            }
        }
        internal void ReadSingleData()
        {
            this._apiParam.SingleBuffer = this._taskConfig.singlePointBuffer;
            // A new raw array is created on every call, and ReadSingleRawData then takes it from
            // the configuration.
            this._taskConfig.singlePointRawBuffer = new uint[_taskConfig.Channels.Count];
            this.ReadSingleRawData();
            // The temperature is queued after the raw read, so the scaler gets a value taken right
            // after the samples.
            if (this._apiParam.HasThermoCouple)
                this.EnqueueColdJuncValue();
            this._scaler.ScaleSingleRawData(this._apiParam.SingleRawBuffer, ref this._apiParam.SingleBuffer);
        }

        internal void ReadSingleRawData()
        {
            this._apiParam.SingleRawBuffer = this._taskConfig.singlePointRawBuffer;
            int retVal = USB62401Import.UD_AI_ReadMultiChannels(this._apiParam.ModuleNum, 
                this._apiParam.NumChans, this._apiParam.Channels, this._apiParam.AdRanges, this._apiParam.SingleRawBuffer);
            this._taskCheck.CheckErrCode(retVal, "AITask.ReadSingleDataFail");
        }
        #endregion
        /// <summary>
        /// read Continuous Acquisition samples into buffer
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        private void ReadContinuousData(ref uint[,] buf, int samplesPerChannel)
        {
            // Dequeues all channels' samples for the request, then builds the matching
            // cold-junction segments for the scaler.
            this._localBuffer.Dequeue(ref buf, samplesPerChannel * _taskConfig.Channels.Count);
            if (_apiParam.HasThermoCouple)
                this.FillColdFuncValueBuffer(samplesPerChannel);

        }

        private void ReadContinuousData(IntPtr buf, int samplesPerChannel)
        {
            this._localBuffer.Dequeue(buf, 0, samplesPerChannel * _taskConfig.Channels.Count);
            if (_apiParam.HasThermoCouple)
                this.FillColdFuncValueBuffer(samplesPerChannel);

        }

        private void ReadContinuousData(ref uint[] buf, int samplesPerChannel)
        {
            this._localBuffer.Dequeue(ref buf, samplesPerChannel * _taskConfig.Channels.Count);
            if (_apiParam.HasThermoCouple)
                this.FillColdFuncValueBuffer(samplesPerChannel);
        }

        /// <summary>
        /// Splits a read of samplesPerChannel into segments, each pairing one queued cold-junction
        /// temperature with the number of samples it covers, and stores them in scaleColdJunc and
        /// scaleColdCounts.
        /// </summary>
        private void FillColdFuncValueBuffer(int samplesPerChannel)
        {
            bool lockTaken = false;
            try
            {
                this._apiParam.QueueLock.Enter(ref lockTaken);
                this._apiParam.scaleColdJunc.Clear();
                this._apiParam.scaleColdCounts.Clear();
                // Example: with singleWriteCount 1000, fColdCount 300 and a 1500-sample read, this
                // adds (head, 300) and (next, 1000), then the tail below adds (following, 200),
                // leaving fColdCount 800.
                while (samplesPerChannel > this._apiParam.fColdCount)
                {
                    // A value is dequeued only when its whole span has been consumed; when a read
                    // ends exactly on a span boundary, the next call dequeues it with a zero
                    // count.
                    this._apiParam.scaleColdJunc.Add(this._apiParam.fColdFuncs.Dequeue());
                    this._apiParam.scaleColdCounts.Add(this._apiParam.fColdCount);
                    samplesPerChannel -= this._apiParam.fColdCount;
                    this._apiParam.fColdCount = this._apiParam.singleWriteCount;
                }
                this._apiParam.fColdCount -= samplesPerChannel;
                // The last value is only peeked because the same temperature still covers the
                // first samples of the next read.
                this._apiParam.scaleColdJunc.Add(this._apiParam.fColdFuncs.Peek());
                this._apiParam.scaleColdCounts.Add(samplesPerChannel);
            }
            finally
            {
                if (lockTaken)
                    this._apiParam.QueueLock.Exit();
            }
        
        }

        #region StopTask
        /// <summary>
        ///     release unmanaged resource of a task: stop read thread, release memory
        /// </summary>
        internal void StopTask()
        {
            // The lock serializes stops; taskRunning is cleared first so the continuous loop can
            // exit before the thread is aborted.
            lock (this)
            {
                // stop threads that read data
                this.taskRunning = false;
                ReleaseUnmanagedResource();
                AsyncOperationClear();
            }
        }

        /// <summary>
        /// release unmanaged resource: abort thread created by task
        /// </summary>
        private void ReleaseUnmanagedResource()
        {
            // Failures while aborting are logged, not thrown, so that AsyncOperationClear still
            // runs.
            try
            {
                // stop read data thread
                if (this._acqDataThread != null && ThreadState.Stopped != this._acqDataThread.ThreadState)
                    this._acqDataThread.Abort(200);
            }
            catch (Exception ex)
            {
                JYLog.Print("Release unmanaged resource failed: {0}.",ex.Message);
            }
        }

        /// <summary>
        ///     stop asynchronous acquisition
        /// </summary>
        private void AsyncOperationClear()
        {
            // Driver errors on clearing are logged and swallowed so StopTask completes.
            try
            {
                short retVal = USB62401Import.UD_AI_AsyncClear(this._apiParam.ModuleNum, out _apiParam.AccessCnt);
                this._taskCheck.CheckErrCode(retVal, "AITask.StopTaskFail");
            }
            catch (JYDriverException jyEx)
            {
                JYLog.Print(jyEx.Message);
            }
        }
        #endregion

        #endregion

        #region delegate and event

        private delegate void EventCallBack();

        #endregion
    }
}
