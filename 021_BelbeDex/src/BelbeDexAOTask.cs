/*
 * Drives one card's analog output through native driver calls. The caller adds channels and sets
 * the mode, rate, trigger and advanced options, then writes sample data or DDS settings and starts
 * generation. Settings reach the hardware only in ConfigAndCommit. The write paths and Start run
 * it once whenever the commit flag is not 1, so the first write after a reset sizes the hardware
 * buffer. Buffered writes pin managed arrays and copy the data into an owned 16-byte-aligned
 * unmanaged buffer when its address is not aligned, then pass it to the native write. Stop marks
 * the task stopped, frees that buffer, clears the counters and the flag, and stops the hardware,
 * so the next write or Start commits again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace BelbeDex
{
    public sealed class BelbeDexAOTask
    {
        /// <summary>
        /// Bytes per 16-bit raw sample. UpdateSampleCount also uses it for every buffer-length
        /// count, whichever write overload is called.
        /// </summary>
        private const int RawDataSize = 2;
        /// <summary>
        /// Bytes per double sample, used to size the aligned copy in InternalWriteData.
        /// </summary>
        private const int DoubleDataSize = 8;
        #region Member

        /// <summary>
        /// Device resolved by the constructor; it is not null after construction because a failed
        /// lookup throws.
        /// </summary>
        private BelbeDexDevice _devHandle;
        /// <summary>
        /// True between a successful Start and Stop; it guards the setters, channel changes and
        /// most writes.
        /// </summary>
        private bool _aoStarted;
        /// <summary>
        /// Samples per channel, summed over the writes made before Start since the last reset; in
        /// ContinuousWrapping mode ConfigBuffer sends it as the samples-to-write count.
        /// </summary>
        private int _writeSampleCount;
        /// <summary>
        /// Bytes summed the same way at two bytes per sample across all channels, e.g. 1000 samples
        /// on 2 channels adds 4000; outside ContinuousNoWrapping mode ConfigBuffer sends it as the
        /// buffer length.
        /// </summary>
        private uint _writeDataLength;
        /// <summary>
        /// 1 after ConfigAndCommit has pushed settings, 0 after Stop or a channel change; the write
        /// and start paths commit only when it is not 1, so other settings changed after a commit
        /// are not sent again until Stop.
        /// </summary>
        private int _isCommitFlag;
        /// <summary>
        /// 自动分配的写buffer指针，需要手动释放
        /// </summary>
        private IntPtr _writeBufferPtr;
        /// <summary>
        /// 实际可以使用的写buffer指针，需要类实例不Dispose
        /// </summary>
        private IntPtr _bufferStartPtr;
        /// <summary>
        /// 32字节对其处理后的大小
        /// </summary>
        private int _writeBufferSize;

        /// <summary>
        /// Holds the requested rate until ConfigUpdateRate replaces it with the rate the driver
        /// reports back, so UpdateRate may read differently after a commit.
        /// </summary>
        private double _adjustedUpdateRate;

        /// <summary>
        /// 使用卡对应的资源来初始化Task实例
        /// </summary>
        /// <param name="slotNum">板卡在机箱中的插槽号</param>
        public BelbeDexAOTask(int slotNum)
        {
            // The slot number is cast to ushort, so a value outside 0 to 65535 wraps before the
            // lookup.
            _devHandle = BelbeDexDevice.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }

            this._writeBufferPtr = IntPtr.Zero;
            this._bufferStartPtr = IntPtr.Zero;
            this._writeBufferSize = 0;
            this._writeSampleCount = 0;
            this._writeDataLength = 0;
            this._isCommitFlag = 0;

            // The defaults are Finite mode, a 50e6 update rate set through the range-checked
            // setter, and 1,000,000 samples, unlike the name constructor's 1000.
            this.Mode = AOMode.Finite;

            this.UpdateRate = 50e6;
            this.SamplesToUpdate = 1000 * 1000;

            this.Channels = new List<AOChannel>();
            this.Trigger = new AOTrigger();
            // SignalExport is bound to the card ID and Sync to this task, so both are created only
            // after the device lookup has succeeded.
            this.SignalExport = new AOSignalExport(_devHandle.CardID);
            this.Advanced = new AOAdvanced();
            this.DisableCalibration = false;
            this.Sync = new AISync(this);
        }

        /// <summary>
        /// 使用板卡名字来初始化Task实例
        /// </summary>
        /// <param name="boardName">板卡在驱动管理软件中显示的名字</param>
        public BelbeDexAOTask(string boardName)
        {
            // Same setup as the slot constructor, except that the device is found by name and
            // SamplesToUpdate defaults to 1000.
            _devHandle = BelbeDexDevice.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }

            this._writeBufferPtr = IntPtr.Zero;
            this._bufferStartPtr = IntPtr.Zero;
            this._writeBufferSize = 0;
            this._writeSampleCount = 0;
            this._writeDataLength = 0;
            this._isCommitFlag = 0;

            this.Mode = AOMode.Finite;
            this.SamplesToUpdate = 1000;
            this.UpdateRate = 50e6;

            this.Channels = new List<AOChannel>();
            this.Trigger = new AOTrigger();
            this.SignalExport = new AOSignalExport(_devHandle.CardID);
            this.Advanced = new AOAdvanced();
            this.DisableCalibration = false;
            this.Sync = new AISync(this);
        }

        #endregion

        #region Property

        /// <summary>
        /// InternalWriteDDS pairs DDS configs with channels in this list's order, while
        /// ConfigChannel looks channels up by ID.
        /// </summary>
        public List<AOChannel> Channels { get; private set; }
        public AOMode Mode { get; set; }

        /// <summary>
        /// 任务对应的驱动设备
        /// </summary>
        public BelbeDexDevice Device { get { return _devHandle; } }

        /// <summary>
        /// Returns the stored rate. The setter throws while AO is running or when the value lies
        /// outside [31.25e6, 250e6], and the new rate takes effect at the next commit.
        /// </summary>
        public double UpdateRate
        {
            get
            {
                return this._adjustedUpdateRate;
            }
            set
            {
                this.CheckIsAoNotStart();
                CheckSampleRateRange(value);
                this._adjustedUpdateRate = value;
            }
        }

        private static void CheckSampleRateRange(double updateRate)
        {
            // Both ends are inclusive, e.g. 31.25e6 passes and 31e6 throws.
            if (updateRate < 31.25e6
                || updateRate > 250e6)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter,
                    "UpdateRate should be in range [31.25M, 250M]");
            }
        }

        /// <summary>
        /// Used as the samples-to-write count in Finite mode and as the target that WaitUntilDone
        /// polls for; it has no range check.
        /// </summary>
        public int SamplesToUpdate { get; set; }

        public int BufLenInSamples
        {
            get
            {
                if (this.Channels.Count <= 0)
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
                }
                // A fixed sample total split evenly among the channels, e.g. 16777216 per channel
                // with two channels; any remainder of the division is dropped.
                return 33554432 / this.Channels.Count;
            }
        }

        /// <summary>
        /// 使用JYPXI上传到的采样点数.
        /// </summary>
        internal ulong GeneratedSampleCount
        {
            get
            {
                uint availableSamplelength = 0;
                ulong generatedSampleCount = 0;
                int errorCode = 0;
                bool generating = false;

                // Reads the generated-sample counter from the native status call and discards the
                // generating flag and the free-space output; a nonzero code throws with the
                // looked-up message.
                errorCode = BelbeDexImport.JY9702Core_AWG_GetGenerationStatus(
                    _devHandle.CardID, out generating, out generatedSampleCount, out availableSamplelength);
                if (errorCode != 0)
                {
                    throw new JYDriverException(errorCode, SolbeNor.GetErrorCodeMessage(errorCode));
                }

                return generatedSampleCount;
            }
        }

        /// <summary>
        /// 硬件buffer中目前可写采样点数.
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                uint available = 0;
                ulong currSampleCount = 0;
                bool generating = false;
                // Same status call as GeneratedSampleCount, keeping only the free space; errors go
                // through CheckErrorCode.
                CheckErrorCode(
                    BelbeDexImport.JY9702Core_AWG_GetGenerationStatus(_devHandle.CardID, out generating, out currSampleCount,
                        out available), "JY9702Core_AWG_GetGenerationStatus failed.");
                return available;
            }
        }

        /// <summary>
        /// 扩展属性
        /// </summary>
        public AOAdvanced Advanced { get; private set; }

        /// <summary>
        /// 触发
        /// </summary>
        public AOTrigger Trigger { get; private set; }

        /// <summary>
        /// 导出参考信号
        /// </summary>
        public AOSignalExport SignalExport { get; private set; }

        /// <summary>
        /// 多板同步特性的配置
        /// </summary>
        public AISync Sync { get; private set; }

        /// <summary>
        /// 是否关闭校准功能
        /// 可以改善启动AO后，采用AISync外触发功能时的问题
        /// </summary>
        public bool DisableCalibration { get; set; }

        #endregion

        #region Public Function

        /// <summary>
        /// 添加通道，-1表示添加所有通道
        /// </summary>
        public void AddChannel(int chnId, double rangeLow = -5.0, double rangeHigh = 5.0, double delay = 0.0)
        {
            // Resetting the counters and the commit flag makes the next write or Start recommit
            // with the new channel set and a buffer length counted from zero.
            _writeSampleCount = 0;
            _writeDataLength = 0;
            CheckIsAoNotStart();
            Thread.VolatileWrite(ref this._isCommitFlag, 0);

            // -1 replaces the whole list with channels 0 and 1, each with unity gain and the same
            // range and delay.
            if (-1 == chnId)
            {
                Channels.Clear();
                for (int i = 0; i < 2; i++)
                {
                    // The AOChannel constructor snaps the range and throws for limits beyond ±5;
                    // with -1 the list has already been cleared by then.
                    AOChannel channel = new AOChannel(i, rangeLow, rangeHigh, 1.0, delay);
                    Channels.Add(channel);
                }
            }
            else if (chnId >= 0 && chnId < _devHandle.AOChannelCount)
            {
                AOChannel channel = new AOChannel(chnId, rangeLow, rangeHigh, 1.0, delay);
                Channels.Add(channel);
            }
            else
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                    "ChannelNumberParameterInvalid");
            }
        }

        /// <summary>
        /// 自由设置添加任意数量的通道ID
        /// </summary>
        public void AddChannel(int[] chnsId, double rangeLow = -5.0, double rangeHigh = 5.0, double delay = 0.0)
        {
            _writeSampleCount = 0;
            _writeDataLength = 0;
            CheckIsAoNotStart();
            Thread.VolatileWrite(ref this._isCommitFlag, 0);

            // Max and Min check every ID at once, so one bad ID rejects the whole array before
            // anything is added; an empty array makes Max throw instead.
            if (chnsId.Max() < _devHandle.AOChannelCount && chnsId.Min() >= 0)
            {
                for (int i = 0; i < chnsId.Length; i++)
                {
                    // An invalid range throws midway, and the channels added before it stay in the
                    // list.
                    AOChannel channel = new AOChannel(chnsId[i], rangeLow, rangeHigh, 1.0, delay);
                    Channels.Add(channel);
                }
            }
            else
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                    "ChannelNumberParameterInvalid");
            }
        }

        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh, double delay = 0.0)
        {
            _writeSampleCount = 0;
            _writeDataLength = 0;
            CheckIsAoNotStart();
            Thread.VolatileWrite(ref this._isCommitFlag, 0);

            if (chnsId.Max() < _devHandle.AOChannelCount && chnsId.Min() >= 0)
            {
                for (int i = 0; i < chnsId.Length; i++)
                {
                    // rangeLow and rangeHigh are indexed by the same position as chnsId, so each
                    // must be at least as long as chnsId.
                    AOChannel channel = new AOChannel(chnsId[i], rangeLow[i], rangeHigh[i], 1.0, delay);
                    Channels.Add(channel);
                }
            }
            else
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                    "ChannelNumberParameterInvalid");
            }
        }

        /// <summary>
        /// 清除通道
        /// </summary>
        /// <param name="chnId">需要清除的通道号，-1表示清除所有通道</param>
        public void RemoveChannel(int chnId)
        {
            // Checks the started flag directly and, unlike AddChannel, leaves the write counters
            // untouched.
            if (_aoStarted)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                   "TaskHasStartedCannotPerformTheSetOperation");
            }

            Thread.VolatileWrite(ref this._isCommitFlag, 0);

            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AO Channels!");
                Channels.Clear();
            }
            else
            {
                // Only the first channel with a matching ID is removed; an ID that is not in the
                // list throws.
                int index = Channels.FindIndex((t) => { return t.ChannelID == chnId; });
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
                else
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                        "ChannelNumberParameterInvalid");
                }
            }
        }

        /// <summary>
        /// Needs exactly one channel and DDS mode, then commits at once with the config; a later
        /// Start only starts, because the commit flag is already 1.
        /// </summary>
        public void WriteSinglePoint(DDSConfig ddsConfig)
        {
            CheckChannelCount(1);
            CheckIsAoNotStart();
            CheckMode(AOMode.DDS);

            _writeSampleCount = 0;
            _writeDataLength = 0;
            this.ConfigAndCommit(ddsConfig);
        }

        /// <summary>
        /// Takes one config per channel in list order; a length that differs from the channel count
        /// throws before anything is sent.
        /// </summary>
        public void WriteSinglePoint(DDSConfig[] ddsConfigs)
        {
            this.CheckChannelCount(ddsConfigs.Length);
            this.CheckIsAoNotStart();
            this.CheckMode(AOMode.DDS);

            _writeSampleCount = 0;
            _writeDataLength = 0;
            this.ConfigAndCommit(ddsConfigs);
        }

        /// <summary>
        /// Pairs ddsConfigs[i] with Channels[i], so the array must hold at least one entry per
        /// channel.
        /// </summary>
        private void InternalWriteDDS(DDSConfig[] ddsConfigs)
        {
            for (int i = 0; i < this.Channels.Count; i++)
            {
                AOChannel channel = this.Channels[i];
                DDSConfig ddsConfig = ddsConfigs[i];
                if (ddsConfig.Amplitude > channel.RangeHigh)
                {
                    throw new JYDriverException((int)JYDriverExceptionPublic.InvalidParameter,
                        "The DDS waveform amplitude should not greater than channel range.");
                }
                // The amplitude is sent as a fraction of RangeHigh, e.g. 1.0 on a channel snapped
                // to ±1.25 gives 0.8; the offset is sent unscaled.
                double ddsAmp = ddsConfig.Amplitude / channel.RangeHigh;
                // Each channel is configured on its own with a one-bit mask, e.g. channel 1 gives
                // 2.
                int channelMask = 0x1 << channel.ChannelID;
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_ConfigDDS(_devHandle.CardID,
                    channelMask, (int)ddsConfig.WaveformType, ddsConfig.Frequency, ddsAmp,
                    ddsConfig.Offset, ddsConfig.DutyCycle, ddsConfig.PhaseOffset,
                    ddsConfig.PhaseCompare), "JY9702Core_AWG_ConfigDDS failed.");
            }

        }

        /// <summary>
        /// Rows are samples and columns are channels; C# stores the array row by row, so each
        /// sample's channel values are adjacent in the pinned memory.
        /// </summary>
        public void WriteData(double[,] buf, int timeout = 10000)
        {
            this.WriteDataCheck(buf.GetLength(1));
            int numSampsPerChan = buf.GetLength(0);

            // The count is added before the commit check, so on the first write after a reset the
            // buffer length that ConfigBuffer sends covers exactly this write.
            this.UpdateSampleCount(numSampsPerChan);
            // Later writes before Start still add to the counters but do not recommit, so the
            // hardware keeps the first write's buffer length until Stop or a channel change.
            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            // When a commit has just run, ConfigChannel has already rejected an empty list; this
            // check covers the case where no commit ran.
            this.CheckChannelCount();

            // The array stays pinned only while InternalWriteData runs.
            WritePinned(buf, dataPtr => this.InternalWriteData(dataPtr, (uint)numSampsPerChan, timeout));
        }

        /// <summary>
        /// The pointer must address samplesPerChannel times the channel count doubles, laid out as
        /// in the 2D overload; the column check always passes here because it compares the channel
        /// count with itself.
        /// </summary>
        public void WriteData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {

            this.WriteDataCheck(this.Channels.Count);

            this.UpdateSampleCount(samplesPerChannel);
            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            this.CheckChannelCount();

            this.InternalWriteData(buf, (uint)samplesPerChannel, timeout);
        }

        public void WriteData(double[] buf, int timeout = 10000)
        {
            this.WriteDataCheck(this.Channels.Count);

            // Integer division drops leftover values, e.g. 1001 values on 2 channels write 500
            // samples per channel.
            uint sampleCountPerChannel = (uint)(buf.Length / this.Channels.Count);

            this.UpdateSampleCount((int)sampleCountPerChannel);
            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            this.CheckChannelCount();

            WritePinned(buf, dataPtr => this.InternalWriteData(dataPtr, sampleCountPerChannel, timeout));
        }

        /// <summary>
        /// Passes an aligned pointer to the native double write with the caller's timeout; only the
        /// return code decides success.
        /// </summary>
        private void InternalWriteData(IntPtr buf, uint samplesPerChannel, int timeout)
        {
            IntPtr availableDataPtr = this.GetAvailableWriteBufferPtr(buf, DoubleDataSize, samplesPerChannel);
            uint deviceActualWriteCount = 0;
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_WriteDbl64(_devHandle.CardID,
                    availableDataPtr, samplesPerChannel, out deviceActualWriteCount, timeout),
                "JY9702Core_AWG_WriteDbl64 failed.");
        }

        //一个样点2个字节
        public void WriteRawData(short[,] buf, int timeout = 10000)
        {
            // Same flow as WriteData, but 16-bit raw samples go to the binary write.
            this.WriteDataCheck(buf.GetLength(1));
            int numSampsPerChan = buf.GetLength(0);

            this.UpdateSampleCount(numSampsPerChan);

            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            this.CheckChannelCount();
            WritePinned(buf, dataPtr => this.InternalWriteRawData(dataPtr, (uint)numSampsPerChan, timeout));
        }

        public void WriteRawData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            this.WriteDataCheck(this.Channels.Count);

            this.UpdateSampleCount(samplesPerChannel);

            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            this.CheckChannelCount();

            this.InternalWriteRawData(buf, (uint)samplesPerChannel, timeout);
        }

        public void WriteRawData(short[] buf, int timeout = 10000)
        {
            this.WriteDataCheck(this.Channels.Count);

            // Values left over after dividing by the channel count are ignored, as in the double
            // overload.
            uint sampleCountPerChannel = (uint)(buf.Length / this.Channels.Count);

            this.UpdateSampleCount((int)sampleCountPerChannel);
            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }

            this.CheckChannelCount();

            WritePinned(buf, dataPtr => this.InternalWriteRawData(dataPtr, sampleCountPerChannel, timeout));
        }

        private void InternalWriteRawData(IntPtr buf, uint samplesPerChannel, int timeout)
        {
            // Raw samples are two bytes each, so the aligned copy is a quarter of the size used
            // for doubles.
            IntPtr availableDataPtr = this.GetAvailableWriteBufferPtr(buf, RawDataSize, samplesPerChannel);
            uint deviceActualWriteCount = 0;
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_WriteDataBinary16(_devHandle.CardID,
                    availableDataPtr, samplesPerChannel, out deviceActualWriteCount, timeout),
                "JY9702Core_AWG_WriteDataBinary16 failed.");
        }

        /// <summary>
        /// Returns dataPtr when it already lies on a 16-byte boundary; otherwise it copies the data
        /// into the task's own buffer, starting at the first 16-byte boundary inside it.
        /// </summary>
        private IntPtr GetAvailableWriteBufferPtr(IntPtr dataPtr, int typeSize, uint samplesPerChannel)
        {
            long address = dataPtr.ToInt64();
            if (address % 16 == 0)
            {
                return dataPtr;
            }

            // This is the byte count for all channels together, e.g. 1000 doubles on 2 channels
            // gives 16000.
            int byteCountPerChannel = (int)(typeSize * samplesPerChannel * this.Channels.Count);
            // The buffer only grows, so a smaller later write reuses the existing allocation.
            if (this._writeBufferSize < byteCountPerChannel)
            {
                // On first use the pointer is IntPtr.Zero, which FreeHGlobal ignores.
                Marshal.FreeHGlobal(this._writeBufferPtr);
                // The 16 spare bytes leave room to round the start up to a 16-byte boundary, e.g.
                // an address ending in 0x08 starts at 0x10, still inside the allocation.
                this._writeBufferPtr = Marshal.AllocHGlobal(byteCountPerChannel + 16);
                long newAddress = (long)Math.Ceiling(((IntPtr)this._writeBufferPtr).ToInt64() / 16.0) * 16;
                this._bufferStartPtr = new IntPtr(newAddress);
                this._writeBufferSize = byteCountPerChannel;
            }

            // Copies the whole interleaved block; the returned pointer stays valid until
            // ReleaseWriteBuffer frees it.
            BelbeDexImport.CopyMemory(this._bufferStartPtr, dataPtr, (uint)byteCountPerChannel);
            return this._bufferStartPtr;
        }

        /// <summary>
        /// 有限点模式使用，判断是否发送完毕
        /// </summary>
        /// <param name="timeout">&lt;=0 - infinite; >0 - timeout in ms</param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            // Only Finite mode has an end, so the other modes report done at once.
            if (Mode != AOMode.Finite)
            {
                return true;
            }
            // Returns before starting the stopwatch when the target has already been reached.
            if (this.GeneratedSampleCount >= (ulong)SamplesToUpdate)
            {
                return true;
            }

            var watch = new Stopwatch();
            try
            {
                watch.Start();
                // Polls the native counter about once per millisecond; a native error throws out
                // of the loop.
                while (this.GeneratedSampleCount < (ulong)SamplesToUpdate)
                {
                    // A timeout of 0 or less never expires, so the wait lasts as long as
                    // generation stays short of SamplesToUpdate.
                    if (timeout > 0 && watch.ElapsedMilliseconds > timeout)
                    {
                        return false;
                    }

                    Thread.Sleep(1);
                }

                return true;
            }
            finally
            {
                watch.Stop();
            }
        }
        public void Start()
        {
            // A second Start is ignored rather than rejected.
            if (_aoStarted)
            {
                JYLog.Print(JYLogLevel.DEBUG, "AO已经启动，忽略Start的调用");
                return;
            }

            // Refuses to start while the device marks its AO resources as reserved.
            if (_devHandle.AOReserved)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.HardwareResourceIsReserved,
                    "HardwareResourceIsReserved!");
            }

            // Commits only if nothing has committed since the last reset; settings changed after
            // that commit are not sent.
            if (_isCommitFlag != 1)
            {
                this.ConfigAndCommit();
            }
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_Start(_devHandle.CardID), "JY9702Core_AWG_Start failed.");
            // Set only after the native start succeeds, so a failed start leaves the task stopped
            // and its settings still changeable.
            _aoStarted = true;
        }

        /// <summary>
        /// Pushes every setting to the driver and ends with one Commit; the flag is set only after
        /// the Commit succeeds, so a throw part way lets a later call commit again.
        /// </summary>
        private void ConfigAndCommit(params DDSConfig[] ddsConfigs)
        {
            // The calibration switch is sent on every commit, before the sync and clock setup.
            BelbeDexImport.JY9702Core_DisableCalibration(_devHandle.CardID, this.DisableCalibration);

            // Independent boards turn multi-board sync off and select the internal sync clock; any
            // other topology runs the clock-out step and the PLL check instead.
            if (this.Sync.Topology == SyncTopology.Independent)
            {
                BelbeDexImport.JY9702Core_AWG_ConfigMultiBoardSync(Device.CardID, 0);
                // 重要，多卡并行使用中，stop后再start，内部时钟源丢失问题 
                CheckErrorCode(
                    BelbeDexImport.JY9702Core_AWG_SetSyncClkMode(Device.CardID, (int)DeviceClockSyncMode.Internal),
                    "Independent JY9702Core_AWG_ConfigMultiBoardSync failed.");
            }
            else
            {
                // Both native calls always run and their codes are OR'ed, so a nonzero code from
                // either one throws, with the message looked up for the combined value.
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_HardwareSyncClkOutPost(Device.CardID) |
                               BelbeDexImport.JY9702Core_AWG_CheckPllStatus(Device.CardID),
                    "JY9702Core_AWG_CheckPllStatus failed.");
            }

            // Buffered modes set data source 1 and run the full mode, buffer and trigger sequence.
            // DDS sets source 0, skips the mode, buffer and trigger setup, and writes the DDS
            // configs instead. Any other mode sends no channel settings.
            switch (Mode)
            {
                case AOMode.Finite:
                case AOMode.ContinuousWrapping:
                case AOMode.ContinuousNoWrapping:
                    {
                        ConfigDataSource(1);
                        ConfigMode();
                        ConfigChannel();
                        ConfigMiscellaneous();
                        ConfigUpdateRate();
                        ConfigBuffer();
                        ConfigTrigger();
                        break;
                    }
                case AOMode.DDS:
                    {
                        ConfigDataSource(0);
                        ConfigChannel();
                        ConfigMiscellaneous();
                        ConfigUpdateRate();
                        InternalWriteDDS(ddsConfigs);
                        break;
                    }
                default:
                    break;
            }

            // Baseband mode is sent in every mode, and the center frequency only when it is
            // enabled.
            int basebandMode = Advanced.EnableBasebandMode ? 1 : 0;
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetBasebandModeEnabled(_devHandle.CardID, basebandMode),
                "JY9702Core_AWG_SetBasebandModeEnabled failed.");
            if (basebandMode == 1)
            {
                CheckErrorCode(
                    BelbeDexImport.JY9702Core_AWG_SetCenterFrequency(_devHandle.CardID, 3, Advanced.CenterFrequency),
                    "JY9702Core_AWG_SetCenterFrequency failed.");
            }

            // The commit is the last step; if it throws, the flag stays 0 and the next write or
            // Start retries the whole sequence.
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_Commit(_devHandle.CardID), "JY9702Core_AWG_Commit failed.");

            Thread.VolatileWrite(ref this._isCommitFlag, 1);
        }

        /// <summary>
        /// Sends a software trigger without checking mode, trigger type or started state.
        /// </summary>
        public void SendSoftwareTrigger()
        {
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SendSoftwareTrigger(_devHandle.CardID),
                 "JY9702Core_AWG_SendSoftwareTrigger");
        }

        /// <summary>
        /// Does nothing unless Start has succeeded.
        /// </summary>
        public void Stop()
        {
            if (!_aoStarted)
                return;

            // The aligned buffer is freed here, so the next unaligned write allocates a new one.
            ReleaseWriteBuffer();

            _writeSampleCount = 0;
            _writeDataLength = 0;
            // Clearing the flag makes the next write or Start recommit every setting.
            Thread.VolatileWrite(ref this._isCommitFlag, 0);

            // The task is marked stopped before the native stop, so if that call throws the task
            // still counts as stopped.
            _aoStarted = false;
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_Stop(_devHandle.CardID), "JY9702Core_AWG_Stop failed.");
        }

        /// <summary>
        /// 释放缓冲区
        /// </summary>
        private void ReleaseWriteBuffer()
        {
            // Size 0 means nothing is allocated, which makes repeated calls do nothing, including
            // the finalizer's call after Stop.
            if (this._writeBufferSize == 0)
            {
                return;
            }

            // The size is cleared and fenced before the free, so a later size check in
            // GetAvailableWriteBufferPtr reallocates instead of copying into the freed block.
            this._writeBufferSize = 0;
            Thread.MemoryBarrier();

            Marshal.FreeHGlobal(this._writeBufferPtr);
            this._writeBufferPtr = IntPtr.Zero;
            this._bufferStartPtr = IntPtr.Zero;
        }

        /// <summary>
        /// deconstructor.
        /// </summary>
        ~BelbeDexAOTask()
        {
            // Frees the unmanaged write buffer when Stop was never called; the hardware is not
            // stopped here.
            JYLog.Print("deconstructror calling...");
            this.ReleaseWriteBuffer();
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Sends the enabled channels, the output ranges, each channel's gain and, when set, the
        /// delays; it needs at least one channel.
        /// </summary>
        private void ConfigChannel()
        {
            if (Channels.Count <= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }

            // 默认双通道都使能
            int chanMask = 0x3;

            // 单通道特殊设置
            if (Channels.Count < 2)
            {
                // With one channel only its bit is set, e.g. channel 1 alone gives mask 2; two or
                // more channels enable both.
                chanMask = 1 << Channels[0].ChannelID;
            }
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetEnabledChannels(_devHandle.CardID, chanMask),
                    "JY9702Core_AWG_SetEnabledChannels failed.");

            // Ranges are looked up by channel ID, and a channel that is not in the list gets the
            // code GetAdjustedRange returns for null.
            int range0 = GetAdjustedRange(Channels.FirstOrDefault(item => item.ChannelID == 0));
            int range1 = GetAdjustedRange(Channels.FirstOrDefault(item => item.ChannelID == 1));

            // AO输出范围
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_SetOutputRange(_devHandle.CardID, range0, range1),
                "JY9702Core_AWG_SetOutputRange failed.");

            // 数字增益
            foreach (var item in Channels)
            {
                // Gain is sent per channel with a single-bit mask; AddChannel always sets it to
                // 1.0.
                chanMask = 1 << item.ChannelID;
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetDigitalGain(_devHandle.CardID,
                    chanMask, item.Gain), "JY9702Core_AWG_SetDigitalGain failed.");
            }

            // 通道延迟
            double ch0Delay = Channels.FirstOrDefault(item => item.ChannelID == 0)?.Delay ?? 0;
            // A missing channel counts as zero delay. The delay calls run only when at least one
            // delay is positive, so delays that are all zero or negative are never sent.
            double ch1Delay = Channels.FirstOrDefault(item => item.ChannelID == 1)?.Delay ?? 0;
            if (ch0Delay > 0 || ch1Delay > 0)
            {
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetChannelDelay(_devHandle.CardID, ch0Delay, ch1Delay),
                    "JY9702Core_AWG_SetChannelDelay failed.");
                // Reads back the delays the driver applied and stores them on the channels, so
                // Delay holds the hardware value after a commit.
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_GetChannelDelay(_devHandle.CardID, out ch0Delay,
                    out ch1Delay), "JY9702Core_AWG_GetChannelDelay failed.");

                var channel = Channels.FirstOrDefault(item => item.ChannelID == 0);
                if (channel != null)
                {
                    channel.Delay = ch0Delay;
                }
                channel = Channels.FirstOrDefault(item => item.ChannelID == 1);
                if (channel != null)
                {
                    channel.Delay = ch1Delay;
                }
            }
        }

        /// <summary>
        /// Maps a channel's requested limits to the smallest of three symmetric spans that holds
        /// both, writes that span back into the channel and returns the driver code for it.
        /// </summary>
        internal static int GetAdjustedRange(AOChannel channel)
        {
            const double LowRangeHighBound = +0.5;
            const double LowRangeLowBound = -0.5;
            const double MidRangeHighBound = +1.25;
            const double MidRangeLowBound = -1.25;
            const double HighRangeHighBound = +5.0;
            const double HighRangeLowBound = -5.0;

            // Null stands for a channel that has not been added; ConfigChannel relies on this
            // returning a code instead of throwing.
            if (null == channel)
            {
                return 0x00000001;
            }

            // Spans are tried smallest first, e.g. [0, 0.3] fits ±0.5, [-1, 1] becomes ±1.25 and
            // [0, 2] becomes ±5.
            if (channel.RangeHigh <= LowRangeHighBound && channel.RangeLow >= LowRangeLowBound)
            {
                channel.RangeHigh = LowRangeHighBound;
                channel.RangeLow = LowRangeLowBound;
                return 0x00000005;
            }
            if (channel.RangeHigh <= MidRangeHighBound && channel.RangeLow >= MidRangeLowBound)
            {
                channel.RangeHigh = MidRangeHighBound;
                channel.RangeLow = MidRangeLowBound;
                return 0x00000006;
            }
            if (channel.RangeHigh <= HighRangeHighBound && channel.RangeLow >= HighRangeLowBound)
            {
                channel.RangeHigh = HighRangeHighBound;
                channel.RangeLow = HighRangeLowBound;
                return 0x0000000A;
            }

            // Any limit beyond ±5 on either side fails, e.g. a RangeHigh of 6.
            throw new JYDriverException(SolbeNor.Error_ParamInvalid,
                string.Format("The channel range of channel {0} is invalid.", channel.ChannelID));
        }

        private void ConfigUpdateRate()
        {
            // The rate is set and then read back into the same field, so the requested value is
            // overwritten with the one the driver applied.
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetSampleRate(_devHandle.CardID, this._adjustedUpdateRate),
                "JY9702Core_AWG_SetSampleRate failed.");
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_GetSampleRate(_devHandle.CardID, out this._adjustedUpdateRate),
                "JY9702Core_AWG_GetSampleRate failed.");
        }

        private void ConfigBuffer()
        {
            // Finite mode sends SamplesToUpdate and overwrites the summed count with it;
            // ContinuousWrapping sends the count summed from the writes; ContinuousNoWrapping
            // sends no count.
            if (Mode == AOMode.ContinuousWrapping || Mode == AOMode.Finite)
            {
                if (Mode == AOMode.Finite)
                {
                    _writeSampleCount = this.SamplesToUpdate;
                }
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetSamplesToWrite(_devHandle.CardID, _writeSampleCount),
                    "JY9702Core_AWG_SetSamplesToWrite failed.");
            }
            // ContinuousNoWrapping always gets a fixed buffer length. The other modes get the
            // bytes counted by UpdateSampleCount, which is 0 when no write came before the commit,
            // e.g. when Start commits first.
            uint bufLen = Mode == AOMode.ContinuousNoWrapping
                ? 536870912u
                : _writeDataLength;
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetBufferLength(_devHandle.CardID, bufLen),
                "JY9702Core_AWG_SetBufferLength failed.");
        }

        /// <summary>
        /// Sets the data source on each channel separately; ConfigAndCommit passes 1 for buffered
        /// modes and 0 for DDS.
        /// </summary>
        private void ConfigDataSource(int dataSource)
        {
            foreach (var item in Channels)
            {
                int chanMask = 1 << item.ChannelID;
                CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetDataSource(_devHandle.CardID,
                    chanMask, dataSource), "JY9702Core_AWG_SetDataSource failed.");
            }
        }

        private void ConfigMode()
        {
            CheckErrorCode(
                 BelbeDexImport.JY9702Core_AWG_SetGenerationMode(_devHandle.CardID, (int)Mode),
                 "JY9702Core_AWG_SetGenerationMode failed.");
        }

        /// <summary>
        /// The trigger type is always sent; the edge and source are sent only for types other than
        /// Immediate and Soft.
        /// </summary>
        private void ConfigTrigger()
        {
            CheckErrorCode(BelbeDexImport.JY9702Core_AWG_SetTriggerType(_devHandle.CardID, (int)Trigger.Type),
                "JY9702Core_AWG_SetTriggerType failed.");
            if (Trigger.Type == AOTriggerType.Immediate || Trigger.Type == AOTriggerType.Soft)
            {
                return;
            }

            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_SetDigitalTrigger(_devHandle.CardID, (int)Trigger.Digital.Edge,
                    (int)Trigger.Digital.Source), "JY9702Core_AWG_SetDigitalTrigger failed.");
        }

        /// <summary>
        /// Inverse sinc and overflow protection go in one call, interpolation in a second.
        /// </summary>
        private void ConfigMiscellaneous()
        {
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_SetEnableInverseSinc(_devHandle.CardID, Advanced.EnableInverseSinc,
                    Advanced.EnableOverflowProtection), "JY9702Core_AWG_SetEnableInverseSinc failed.");
            CheckErrorCode(
                BelbeDexImport.JY9702Core_AWG_SetEnableInterpolator(_devHandle.CardID,
                    Advanced.EnableInterpolation), "JY9702Core_AWG_SetEnableInterpolator failed.");
        }

        private double ScaleValue(double lowRegion, double highRegion)
        {
            const double ScaleCoefficient5V = 5.0;
            const double ScaleCoefficient10V = 10.0;
            double result = ScaleCoefficient10V;

            if (lowRegion >= -5.0 && highRegion <= 5.0)
            {
                result = ScaleCoefficient5V;
            }
            else
            {
                result = ScaleCoefficient10V;
            }

            return result;
        }

        /// <summary>
        /// Skipped while running, so ContinuousNoWrapping writes after Start leave the counts for
        /// the next commit unchanged.
        /// </summary>
        private void UpdateSampleCount(int sampleCount)
        {
            if (_aoStarted)
            {
                return;
            }
            this._writeSampleCount += sampleCount;
            // Counts two bytes per sample whatever the overload, e.g. 500 samples on 2 channels
            // adds 2000 bytes even for double data.
            this._writeDataLength += (uint)(RawDataSize * sampleCount * this.Channels.Count);
        }

        private static IntPtr GetArrayStartPointer(Array arrayData)
        {
            // Gives only an address; the array is not pinned here; WritePinned pins it for
            // the duration of the native call.
            return Marshal.UnsafeAddrOfPinnedArrayElement(arrayData, 0);
        }

        /// <summary>
        /// Pins buf for the duration of write, which gets the address of its first element, so
        /// the GC cannot move the array during the native call.
        /// </summary>
        private static void WritePinned(Array buf, Action<IntPtr> write)
        {
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                write(GetArrayStartPointer(buf));
            }
            finally
            {
                handle.Free();
            }
        }

        private void CheckChannelCount()
        {
            if (this.Channels.Count <= 0)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                    "ChannelNumberParameterInvalid");
            }
        }

        /// <summary>
        /// Throws unless the current Mode is one of the listed modes.
        /// </summary>
        private void CheckMode(params AOMode[] availableModes)
        {
            if (!availableModes.Contains(this.Mode))
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidOperation,
                    string.Format("Mode <{0}> does not support current operation.", this.Mode));
        }

        /// <summary>
        /// The passed count must equal the size of the channel list, and while running only
        /// ContinuousNoWrapping accepts more data.
        /// </summary>
        private void WriteDataCheck(int channelCount)
        {
            const string CheckBufferLengthFailured = "The column count of buffer should equal to channel count.";
            if (channelCount != this.Channels.Count)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.CheckBufferFailed, CheckBufferLengthFailured);
            }

            if (this._aoStarted && Mode != AOMode.ContinuousNoWrapping)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidOperation, "This Operation is illegal when AO started.");
            }
        }

        /// <summary>
        /// Requires an exact channel count; the DDS writes use it to match configs to channels one
        /// for one.
        /// </summary>
        private void CheckChannelCount(int expectedChannelCount)
        {
            if (this.Channels.Count != expectedChannelCount)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid,
                    "ChannelNumberParameterInvalid");
            }
        }

        /// <summary>
        /// Zero means success. Otherwise the message comes from the SolbeNor lookup, falling back
        /// to the caller's text when that is empty.
        /// </summary>
        private static void CheckErrorCode(int errorCode, string errorMessage)
        {
            if (errorCode == 0)
            {
                return;
            }
            string message = SolbeNor.GetErrorCodeMessage(errorCode);
            throw new JYDriverException(errorCode,
                string.IsNullOrEmpty(message) ? errorMessage : message);
        }

        private void CheckIsAoNotStart()
        {
            if (this._aoStarted)
            {
                throw new JYDriverException((int)JYDriverExceptionPublic.InvalidOperation,
                    "This Operation is illegal when AO started.");
            }
        }
        #endregion
    }
}
