/*
 * Runs one analog input acquisition on a device taken from JY5500Device. Callers add channels and
 * set the mode, rate, clock, trigger and record options, then Start pushes that configuration to
 * the native driver through JY5500Import in a fixed order and starts the hardware. In Finite,
 * Continuous and Single modes, reads go straight to the driver's buffer. In Record mode a
 * background thread drains the driver in blocks, writes them to a file as raw doubles and keeps
 * recent blocks in a circular buffer for preview. The _aiStarted flag gates configuration, reads
 * and Stop, and any nonzero native return code becomes a JYDriverException carrying the driver's
 * message.
 */
namespace ZALLENOR
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using VALDERIX;

    /// <summary>
    /// 创建AI任务
    /// </summary>
    public sealed class JY5500AITask
    {
        /// <summary>
        /// Device object from JY5500Device.GetInstance; every native call in this class passes its
        /// Handle, and SignalExport shares it.
        /// </summary>
        private readonly JY5500Device _devHandle;

        /// <summary>
        /// Set only at the very end of a successful Start and cleared by Stop. Channel changes
        /// throw while it is true, and most reads throw while it is false.
        /// </summary>
        private bool _aiStarted;

        /// <summary>
        /// Native mode code written by ConfigMode: 0 for Finite, 1 for Continuous and Record, 2 for
        /// Single.
        /// </summary>
        private int _mode;
        /// <summary>
        /// Rate as requested through the SampleRate setter or an external clock. ConfigSampleRate
        /// sends this value to the driver, and GetRecordStatus divides by it to turn written
        /// samples into seconds.
        /// </summary>
        private double _adjustedSampleRate;
        /// <summary>
        /// Receives the rate the driver reports back from ZALLENOR_AI_SetSampleRate in
        /// ConfigSampleRate.
        /// </summary>
        private double _actualSampleRate;
        private int _samplesToAcquire;
        /// <summary>
        /// Per-channel sample count a finite recording must write, set in Start as SampleRate ×
        /// Record.Length; for example 30000 Hz × 2 gives 60000.
        /// </summary>
        private ulong _RecordDataLength;
        /// <summary>
        /// Per-channel samples the writer thread has written so far. Start resets it to 0, and it
        /// never exceeds _RecordDataLength in Finite record mode.
        /// </summary>
        private ulong _WriteDateLength;
        private bool _disableCalibration;
        /// <summary>
        /// Loop flag of the writer thread, set true just before the thread starts. Stop, reaching
        /// the finite length, or an error on the thread sets it false, which ends the loop.
        /// </summary>
        private bool RecordDone;

        /// <summary>
        /// Preview store created by Start in Record mode. The writer thread enqueues every block it
        /// reads, and GetRecordPreviewData dequeues from it.
        /// </summary>
        private CircularBufferEx<double> _circularBuffer;
        /// <summary>
        /// Writer thread created in Start for Record mode and joined, or aborted, in Stop.
        /// </summary>
        private Thread _thdWriteDataFile;

        /// <summary>
        /// File stream and binary writer opened by CreateRecordFile in Start and closed by
        /// CloseRecordFile when the writer thread exits.
        /// </summary>
        private FileStream _fs;
        private BinaryWriter _wt;
        /// <summary>
        /// Samples per channel read from the driver and written per loop pass, set in Start.
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// Holds exceptions raised on the writer thread. The preview and status methods call
        /// ReportThreadExceptions to surface them on the caller's thread.
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;
        /// <summary>
        /// Status fields cached from the last ZALLENOR_AI_CheckBufferStatusEx call made by
        /// AvailableSamples or TransferedSamples; the writer thread also writes _transferedSamples.
        /// </summary>
        private int _result;
        private ulong _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
        /// <summary>
        /// Scratch arrays reused by ConfigChannels and passed to ZALLENOR_AI_EnableChannel. They
        /// are reallocated only when the channel count changes.
        /// </summary>
        private char[] channels;
        private double[] lowRegion;
        private double[] higiRegion;
        private int[] terminal;
        /// <summary>
        /// 录制属性
        /// </summary>
        public AIRecord Record { get; } = new AIRecord();

        /// <summary>
        /// 设备初始化
        /// </summary>
        /// <param name="slotNum"></param>
        public JY5500AITask(int slotNum)
        {
            // The slot number is cast to ushort for the lookup, and a null device means the task
            // cannot be built.
            _devHandle = JY5500Device.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed,
                    "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            // Defaults are 1000 samples, 30000 Hz, Single mode and an immediate start trigger.
            // Assigning SampleRate runs the setter's range check, so the constructor throws on a
            // device whose single-channel maximum is below 30000.
            Channels = new List<AIChannel>();
            SamplesToAcquire = 1000;
            SampleRate = 30000.0;
            Mode = AIMode.Single;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            Advanced = new AIAdvanced();
            SignalExport = new AISignalExport(_devHandle);
            _disableCalibration = false;
            _threadException = new JYDriverThreadExceptionManager();
        }

        /// <summary>
        /// Same setup as the slot constructor, but the device is looked up by board name.
        /// </summary>
        public JY5500AITask(string boardName)
        {
            _devHandle = JY5500Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }

            Channels = new List<AIChannel>();
            SamplesToAcquire = 1000;
            SampleRate = 30000.0;
            Mode = AIMode.Single;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            Advanced = new AIAdvanced();
            SignalExport = new AISignalExport(_devHandle);
            _disableCalibration = false;
            _threadException = new JYDriverThreadExceptionManager();
        }

        /// <summary>
        /// 获取AI通道对象集合
        /// </summary>
        public List<AIChannel> Channels { get; }

        /// <summary>
        /// AI任务类型
        /// </summary>
        public AIMode Mode { get; set; }


        /// <summary>
        /// 采样频率
        /// </summary>
        public double SampleRate
        {
            // Returns the rate the board clock can actually produce by dividing the clock by the
            // integer divider floor(clock / requested). For example, if BoardClockRate were
            // 10000000 and 30000 were requested, the divider would be 333 and the result about
            // 30030.03 Hz. Start sizes record buffers from this value, while the driver receives
            // the requested one.
            get
            {
                uint freqDiv = (uint)Math.Floor(_devHandle.BoardClockRate / _adjustedSampleRate);
                return _devHandle.BoardClockRate / freqDiv;
            }
            set
            {
                // Accepts rates above zero up to MaxSampleRateSingleChannel. Zero, negative or
                // larger values throw InvalidParameter.
                _adjustedSampleRate = value;
                if ((_adjustedSampleRate <= 0.0) || (_adjustedSampleRate > _devHandle.MaxSampleRateSingleChannel))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate invalid");
                }
            }
        }

        /// <summary>
        /// 配置要采集的点数，只对有限模式使用
        /// </summary>
        public int SamplesToAcquire
        {
            // Sent to the driver as uint by ConfigSampleToAcquire during Start.
            get => _samplesToAcquire;
            set => _samplesToAcquire = value;
        }

        /// <summary>
        /// 获取驱动上位机缓存区大小
        /// </summary>
        public int BufLenInSamples
        {
            // Splits a fixed total of 67108864 samples evenly over the channels; for example, 4
            // channels give 16777216 per channel. With no channels it throws NoChannelAdded.
            get
            {
                if ((uint)Channels.Count > 0)
                {
                    return 67108864 / Channels.Count;
                }

                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
            }
        }


        /// <summary>
        /// 获取可用的数据个数
        /// </summary>
        public ulong AvailableSamples
        {
            // Returns 0 before Start. In Record mode it counts the per-channel samples waiting in
            // the preview buffer. Otherwise it queries the driver and throws on an error code or
            // an overrun.
            get
            {
                if (_aiStarted)
                {
                    if (Mode == AIMode.Record)
                    {
                        // Element count divided by channel count gives samples per channel; for
                        // example, 12000 doubles over 4 channels gives 3000.
                        _availableSamples = (ulong)(_circularBuffer.NumOfElement / Channels.Count);
                    }
                    else
                    {
                        _result = JY5500Import.ZALLENOR_AI_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                        if (_result != 0)
                        {
                            throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                        }
                        if (_overrun)
                        {
                            throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "BufferDataOverflow");
                        }
                    }
                    return _availableSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// 循环模式查询偏移量
        /// </summary>
        public ulong TransferedSamples
        {
            // Refreshes all three status fields from the driver but returns only the transferred
            // count. It returns 0 before Start.
            get
            {
                if (_aiStarted)
                {
                    _result = JY5500Import.ZALLENOR_AI_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                return 0;
            }
        }

        /// <summary>
        /// 时钟属性对象
        /// </summary>
        public AISampleClock SampleClock { get; set; }

        /// <summary>
        /// 触发属性对象
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// 扩展属性对象
        /// </summary>
        public AIAdvanced Advanced { get; set; }

        /// <summary>
        /// 校准配置
        /// </summary>
        /// <remarks>true:硬件AD原始值 false：校准值 默认false</remarks>
        public bool DisableCalibration
        {
            get => _disableCalibration;
            set => _disableCalibration = value;
        }

        /// <summary>
        /// AI信号输出属性
        /// </summary>
        public AISignalExport SignalExport { get; set; }

        /// <summary>
        /// 获取设备对象
        /// </summary>
        public JY5500Device Device => _devHandle;

        /// <summary>
        /// 添加AI通道，添加全部通道时chnId为-1
        /// </summary>
        public void AddChannel(int chnId, double rangeLow = -10, double rangeHigh = 10, AITerminal terminalCfg = AITerminal.RSE)
        {
            // Channel configuration is locked while the task runs, because Start has already sent
            // the list to the driver.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                                                                            "TaskHasStartedCannotPerformTheSetOperation");
            }

            // -1 replaces the whole list with every channel for the chosen terminal configuration,
            // using the same range for each.
            if (chnId == -1)
            {
                Channels.Clear();
                switch (terminalCfg)
                {
                    case AITerminal.RSE:
                    case AITerminal.NRSE:
                        int maxChNum;
                        // For these device IDs the single-ended count is fixed at 16; other
                        // devices report it through SEChannelCount.
                        if (_devHandle.DeviceID == 21782 || _devHandle.DeviceID == 21782
                            || _devHandle.DeviceID == 14095 || _devHandle.DeviceID == 14096)
                        {
                            maxChNum = 16;
                        }
                        else
                        {
                            maxChNum = (int)_devHandle.SEChannelCount;
                        }

                        for (int i = 0; i < maxChNum; i++)
                        {
                            AIChannel channel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg);
                            Channels.Add(channel);
                        }

                        break;

                    // The differential case follows the same pattern, with 8 channels for the
                    // listed IDs and DiffChannelCount otherwise.
                    case AITerminal.Differential:
                        if (_devHandle.DeviceID == 21782 || _devHandle.DeviceID == 21782
                            || _devHandle.DeviceID == 14095 || _devHandle.DeviceID == 14096)
                        {
                            maxChNum = 8;
                        }
                        else
                        {
                            maxChNum = (int)_devHandle.DiffChannelCount;
                        }
                        for (int i = 0; i < maxChNum; i++)
                        {
                            AIChannel channel;
                            // Indices from 8 up are shifted by 8. With 16 differential channels
                            // the IDs become 0–7 and 16–23, the same set the single-ID check below
                            // accepts.
                            if (i < 8)
                            {
                                channel = new AIChannel(i, rangeLow,
                                   rangeHigh, terminalCfg);
                            }
                            else
                            {
                                channel = new AIChannel(i + 8, rangeLow, rangeHigh,
                                terminalCfg);
                            }

                            Channels.Add(channel);
                        }

                        break;
                }
            }
            else
            {
                // Rejects negative IDs, single-ended IDs at or above SEChannelCount, and
                // differential IDs of 24 or more or in 8–15. For example, differential 12 throws
                // and 18 passes. The list is not searched first, so adding one ID twice gives two
                // entries.
                if (chnId < 0 ||
                (terminalCfg != AITerminal.Differential && chnId >= _devHandle.SEChannelCount ||
                (terminalCfg == AITerminal.Differential && chnId >= 24 ||
                (terminalCfg == AITerminal.Differential && chnId >= 8 && chnId < 16))))

                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }

                AIChannel channelTmp = new AIChannel(chnId, rangeLow, rangeHigh, terminalCfg);
                Channels.Add(channelTmp);
            }
        }

        /// <summary>
        /// Each ID is checked and added in turn, so the IDs before an invalid one stay in the list
        /// when it throws.
        /// </summary>
        public void AddChannel(int[] chnsId, double rangeLow = -10, double rangeHigh = 10, AITerminal terminalCfg = AITerminal.RSE)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                                                                            "TaskHasStartedCannotPerformTheSetOperation");
            }

            foreach (int i in chnsId)
            {
                if (i < 0 || (terminalCfg != AITerminal.Differential && i >= _devHandle.SEChannelCount ||
                (terminalCfg == AITerminal.Differential && i >= 24 ||
                (terminalCfg == AITerminal.Differential && i >= 8 && i < 16))))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }
                AIChannel channel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// rangeLow and rangeHigh are indexed in step with chnsId and must have at least
        /// chnsId.Length elements. Channels already added stay in the list if a later ID fails.
        /// </summary>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh, AITerminal terminalCfg = AITerminal.RSE)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                                                                            "TaskHasStartedCannotPerformTheSetOperation");
            }

            for (int i = 0; i < chnsId.Length; i++)
            {
                if (chnsId[i] < 0 ||
                (terminalCfg != AITerminal.Differential && chnsId[i] >= _devHandle.SEChannelCount ||
                (terminalCfg == AITerminal.Differential && chnsId[i] >= 24 ||
                (terminalCfg == AITerminal.Differential && chnsId[i] >= 8 && chnsId[i] < 16))))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }

                AIChannel channel = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i], terminalCfg);
                Channels.Add(channel);
            }
        }

        /// <summary>
        /// 删除AI通道，ChanId为-1时，删除所有通道
        /// </summary>
        /// <param name="chnId"></param>
        public void RemoveChannel(int chnId)
        {
            // Removal is also locked while the task runs.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation,
                                                                            "TaskHasStartedCannotPerformTheSetOperation");
            }

            // -1 clears every channel; any other value removes the first channel with that
            // ChannelID, and an unknown ID throws.
            if (chnId == -1)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
            }
            else
            {
                int index = Channels.FindIndex(t => t.ChannelID == chnId);
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
                }
            }
        }

        /// <summary>
        /// 读取AI数据
        /// </summary>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // The 2-D overload reads into a flat temporary array through the 1-D overload, then
            // copies it into buf. Row-major order in buf follows the flat order of the temporary
            // array.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            double[] doubleBuf = new double[buf.Length];
            ReadData(ref doubleBuf, samplesPerChannel, timeout);

            // BlockCopy counts bytes, so buf.Length doubles take buf.Length × 8 bytes.
            Buffer.BlockCopy(doubleBuf, 0, buf, 0, buf.Length * 8);
            doubleBuf = null;
            // A collection is forced after each read to release the temporary array.
            GC.Collect();
        }

        /// <summary>
        /// Passes the caller's memory straight to the driver. No started check is made, and no
        /// buffer length is checked.
        /// </summary>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int ret = 0;
            uint realRdCount = 0;
            ret = JY5500Import.ZALLENOR_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out realRdCount);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Samples per channel come from buf.Length divided by the channel count; for example, 4000
        /// elements over 4 channels gives 1000. The inner read is made with a timeout of 10000.
        /// </summary>
        public void ReadData(ref double[,] buf, int timeout = -1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            double[] doubleBuf = new double[buf.Length];
            ReadData(ref doubleBuf, buf.Length / Channels.Count, 10000);
            Buffer.BlockCopy(doubleBuf, 0, buf, 0, buf.Length * 8);

            doubleBuf = null;
            GC.Collect();
        }

        /// <summary>
        /// Checks the buffer size before the started state, then asks the driver for
        /// samplesPerChannel samples on every enabled channel.
        /// </summary>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            int ret = 0;
            uint realRdCount = 0;

            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            ret = JY5500Import.ZALLENOR_AI_ReadData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out realRdCount);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads as many samples per channel as buf can hold, for example 1000 for a 4000-element
        /// buffer and 4 channels, with a timeout of 10000.
        /// </summary>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            ReadData(ref buf, buf.Length / Channels.Count, 10000);
        }

        /// <summary>
        /// Throws only when buf is too small in shape and also too small in total length, so a
        /// buffer with enough elements in another shape is accepted.
        /// </summary>
        public void ReadRawData(ref int[,] buf, int samplesPerChannel, int timeout)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < samplesPerChannel * Channels.Count)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
                }
            }

            int[] intBuf = new int[samplesPerChannel * Channels.Count];
            ReadRawData(ref intBuf, samplesPerChannel, timeout);
            // Raw values are 4-byte ints, so the copy length is intBuf.Length × 4 bytes.
            Buffer.BlockCopy(intBuf, 0, buf, 0, intBuf.Length * 4);

            intBuf = null;
            GC.Collect();
        }

        /// <summary>
        /// Samples per channel come from the first dimension of buf, and the read uses a timeout of
        /// 10000.
        /// </summary>
        public void ReadRawData(ref int[,] buf, int timeout = -1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            ReadRawData(ref buf, buf.GetLength(0), 10000);
        }

        /// <summary>
        /// Raw counterpart of the IntPtr read, with no started or size check.
        /// </summary>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int ret = 0;
            uint realRdCount = 0;
            ret = JY5500Import.ZALLENOR_AI_ReadRawData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out realRdCount);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Checks the buffer size, then the started state, then reads raw driver values for every
        /// enabled channel.
        /// </summary>
        public void ReadRawData(ref int[] buf, int samplesPerChannel, int timeout)
        {
            int ret = 0;
            uint realRdCount = 0;

            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            ret = JY5500Import.ZALLENOR_AI_ReadRawData(_devHandle.Handle, buf, (uint)samplesPerChannel, timeout, out realRdCount);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads as many raw samples per channel as buf can hold, with a timeout of 10000.
        /// </summary>
        public void ReadRawData(ref int[] buf, int timeout = -1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            ReadRawData(ref buf, buf.Length / Channels.Count, 10000);
        }

        /// <summary>
        /// 用于录制模式下，获取录制的数据预览
        /// </summary>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Writer-thread exceptions are rethrown first, so a failed recording surfaces on the
            // next preview call.
            _threadException.ReportThreadExceptions();

            if (Mode != AIMode.Record)
            {
                JYLog.JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode。");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid。");
            }

            // The first dimension holds samples and the second holds channels, so both must be at
            // least the requested sizes.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}",
                    buf.GetLength(0), buf.GetLength(1));

                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            // Dequeues buf.Length elements from the preview buffer, that is the whole user buffer,
            // not just samplesPerChannel × channels.
            _circularBuffer.Dequeue(ref buf, buf.Length);
        }

        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            // Samples per channel are derived from buf.Length divided by the channel count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            // Flat counterpart of the 2-D preview read; writer-thread exceptions are rethrown
            // first.
            _threadException.ReportThreadExceptions();

            if (Mode != AIMode.Record)
            {
                JYLog.JYLog.Print("Not Record Mode cannot call this Method...");
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode。");
            }

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }

            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid。");
            }

            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                JYLog.JYLog.Print("GetRecordPreviewData:参数buf长度不足");
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer。");
            }
            // As in the 2-D overload, the dequeue count is the full buffer length.
            _circularBuffer.Dequeue(ref buf, buf.Length);
        }

        public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
        {
            // Samples per channel are derived from buf.Length divided by the channel count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 获取单点采样数据
        /// </summary>
        public void ReadSinglePoint(ref double[] readValues)
        {
            int ret = 0;

            // readValues must hold at least one value per channel. The -1 channel argument is
            // used for the whole-array read.
            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            // Single-point reads are allowed only in Single mode.
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            // The first read in Single mode starts the task, which configures the hardware and
            // sets _aiStarted.
            if (!_aiStarted)
            {
                Start();
            }
            ret = JY5500Import.ZALLENOR_AI_ReadSinglePoint(_devHandle.Handle, readValues, -1);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// Reads one channel through a one-element array. The channel must already be in Channels,
        /// otherwise ChannelNumberParameterInvalid is thrown.
        /// </summary>
        public void ReadSinglePoint(ref double readValue, int channel)
        {
            int ret = 0;
            double[] value = new double[1];
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            if (!_aiStarted)
            {
                Start();
            }

            if (Channels.FindIndex(t => t.ChannelID == channel) >= 0)
            {
                ret = JY5500Import.ZALLENOR_AI_ReadSinglePoint(_devHandle.Handle, value, channel);
                readValue = value[0];
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
        }

        /// <summary>
        /// Raw counterpart of the whole-array single read, returning unscaled uint values with the
        /// same size, mode and auto-start rules.
        /// </summary>
        public void ReadRawSinglePoint(ref uint[] readValues)
        {
            int ret = 0;

            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            if (!_aiStarted)
            {
                Start();
            }
            ret = JY5500Import.ZALLENOR_AI_ReadRawSinglePoint(_devHandle.Handle, readValues, -1);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// 获取单点采样原码值
        /// </summary>
        public void ReadRawSinglePoint(ref uint readValue, int channel)
        {
            // Raw single-channel read with the same mode, auto-start and channel-membership rules
            // as the scaled version.
            int ret = 0;
            uint[] value = new uint[1];
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }

            if (!_aiStarted)
            {
                Start();
            }

            if (Channels.FindIndex(t => t.ChannelID == channel) >= 0)
            {
                ret = JY5500Import.ZALLENOR_AI_ReadRawSinglePoint(_devHandle.Handle, value, channel);
                readValue = value[0];
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
        }

        /// <summary>
        /// 获取录制状态，已经录制的时间及是否完成
        /// </summary>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            // Recording status exists only in Record mode.
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode,
                                                            "OnlySupportRecordMode");
            }

            // Seconds recorded are per-channel samples written divided by the requested rate; for
            // example, 60000 / 30000 gives 2.0 s.
            recordedLength = _WriteDateLength / _adjustedSampleRate;
            // Reports done as the inverse of the writer loop flag. It reads true once the flag has
            // been cleared by reaching the length, by Stop or by an error.
            recordDone = !RecordDone;
            // Thread exceptions are rethrown after the outputs are filled.
            _threadException.ReportThreadExceptions();
        }

        public bool WaitUntilDone(int timeout = -1)
        {
            return true;
        }

        /// <summary>
        /// 启动AI任务
        /// </summary>
        public void Start()
        {
            // Configuration order is channels, mode, clock, rate, convert rate, sample count and
            // trigger. The clock comes before the rate because an external clock overwrites the
            // requested rate, which ConfigSampleRate then sends.
            int ret = 0;

            ret = ConfigChannels();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigMode();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigClock();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigSampleRate();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigScanRate();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigSampleToAcquire();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            ret = ConfigTigger();
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // Tells the driver whether to return raw AD values or calibrated values, according to
            // DisableCalibration.
            ret = JY5500Import.ZALLENOR_DisableAICalibration(_devHandle.Handle, _disableCalibration);

            //DSA
            ret = JY5500Import.ZALLENOR_AI_SetDSMode(_devHandle.Handle, Advanced.DSMode.Enable,
                                                                    (int)Advanced.DSMode.PowerLineFrequency);

            // Each configuration step throws at its first nonzero code, so Start stops before the
            // hardware starts.
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // SignalExport is armed before the driver start; Stop resets it, and so does a failure
            // to create the record file.
            SignalExport.Arm();

            ret = JY5500Import.ZALLENOR_AI_Start(_devHandle.Handle);
            if (ret != 0)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // Record state is built after the hardware start, so it is sized from the final sample
            // rate.
            if (Mode == AIMode.Record)
            {
                // The preview buffer holds one second of data for all channels, from the rounded
                // SampleRate getter; for example, 30000 Hz × 4 channels gives 120000 doubles.
                _circularBuffer = new CircularBufferEx<double>((int)SampleRate * Channels.Count);
                // One block is a tenth of a second per channel, for example 3000 samples at 30000
                // Hz, and at least one sample, so a rate below 10 Hz still records.
                _recordBlockSize = Math.Max((int)Math.Floor(SampleRate / 10), 1);
                // For example, 30000 Hz with a Record.Length of 2 gives 60000 samples per channel
                // to write.
                _RecordDataLength = (ulong)(SampleRate * Record.Length);
                _WriteDateLength = 0;
                // Exceptions from an earlier recording are dropped so they are not reported for
                // this one.
                _threadException.ClearThreadExceptions();
                // The thread is created here but started only once the file exists and RecordDone
                // is true, so its loop runs at least once.
                _thdWriteDataFile = new Thread(this.WriteFileThread);
                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // A file that cannot be created fails Start, so the started hardware is stopped again.
                    SignalExport.Reset();
                    JY5500Import.ZALLENOR_AI_Stop(_devHandle.Handle);
                    throw;
                }
                RecordDone = true;
                _thdWriteDataFile.Start();
            }

            // The task is marked running, and registered with the device by hash code, only after
            // every step has succeeded.
            _aiStarted = true;
            Device.AddRuningTask(this.GetHashCode());
        }

        /// <summary>
        /// 发送软件触发
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int ret = 0;
            // Before Start no trigger is sent and no error is raised.
            if (_aiStarted)
            {
                ret = JY5500Import.ZALLENOR_AI_SendSoftTrigger(_devHandle.Handle, (int)Trigger.Mode);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
        }

        /// <summary>
        /// AI任务停止
        /// </summary>
        public void Stop()
        {
            // Stop can be called whether or not the task is running. It resets the signal export,
            // unregisters the task, ends the writer thread, and only then stops the hardware.
            int ret = 0;
            SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());

            // Clearing RecordDone ends the writer loop, which then closes the file. Stop waits up
            // to 30 s for that before aborting the thread. Before the first Start there is no
            // writer thread.
            if (Mode == AIMode.Record)
            {
                RecordDone = false;
                if (_thdWriteDataFile != null && _thdWriteDataFile.IsAlive)
                {
                    if (!_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.JYLog.Print(JYLog.JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }
            }

            if (_aiStarted)
            {
                // The flag is cleared before the native stop, so the task counts as stopped even
                // if that call fails and throws.
                _aiStarted = false;
                ret = JY5500Import.ZALLENOR_AI_Stop(_devHandle.Handle);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
        }

        ~JY5500AITask()
        {
        }

        #region 私有成员

        private int ConfigChannels()
        {
            int ret = 0;
            // Start fails here with NoChannelAdded when the list is empty.
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }

            if (channels == null || channels.Length != Channels.Count)
            {
                channels = new char[Channels.Count];
            }
            if (lowRegion == null || lowRegion.Length != Channels.Count)
            {
                lowRegion = new double[Channels.Count];
            }
            if (higiRegion == null || higiRegion.Length != Channels.Count)
            {
                higiRegion = new double[Channels.Count];
            }
            if (terminal == null || terminal.Length != Channels.Count)
            {
                terminal = new int[Channels.Count];
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                // Channel IDs travel to the driver as chars, one per channel; for example, ID 17
                // becomes (char)17.
                channels[i] = (char)Channels[i].ChannelID;
                lowRegion[i] = Channels[i].RangeLow;
                higiRegion[i] = Channels[i].RangeHigh;
                terminal[i] = (int)Channels[i].Terminal;
            }

            ret = JY5500Import.ZALLENOR_AI_EnableChannel(_devHandle.Handle, (uint)Channels.Count, channels,
                                                                    lowRegion, higiRegion, terminal);


            return ret;
        }

        private int ConfigMode()
        {
            // Record uses the same native code as Continuous; the file writing is done in managed
            // code by the writer thread.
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
                case AIMode.Single:
                    _mode = 2;
                    break;
            }
            return JY5500Import.ZALLENOR_AI_SetMode(_devHandle.Handle, (uint)_mode);
        }

        private int ConfigClock()
        {
            // With an external clock, SampleRate is replaced by ExpectedRate through the
            // validating setter, so an out-of-range expected rate makes Start throw.
            if (SampleClock.Source == AISampleClockSource.External)
            {
                SampleRate = SampleClock.External.ExpectedRate;
            }
            return JY5500Import.ZALLENOR_AI_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source,
                                                    (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
        }

        private int ConfigSampleRate()
        {
            // Sends the requested rate, not the rounded value from the getter.
            return JY5500Import.ZALLENOR_AI_SetSampleRate(_devHandle.Handle, _adjustedSampleRate, out _actualSampleRate);
        }

        private int ConfigScanRate()
        {
            int ret = 0;
            // A convert rate is set only when it is positive. The actual rate the driver reports
            // is not kept.
            if (Advanced.ConvertRate > 0)
            {
                double actualScanRate = 0.0;
                ret = JY5500Import.ZALLENOR_AI_SetConvertRate(_devHandle.Handle, Advanced.ConvertRate, out actualScanRate);
            }
            return ret;
        }

        private int ConfigSampleToAcquire()
        {
            // The count reaches the driver in every mode.
            return JY5500Import.ZALLENOR_AI_SetSamplesToAcquire(_devHandle.Handle, (uint)SamplesToAcquire);
        }

        private int ConfigTigger()
        {
            int ret = 0;
            ulong retriggerCount = 0;
            // A negative retrigger count becomes ulong.MaxValue; for example, -1 becomes
            // 18446744073709551615. Counts of zero or more are sent as they are.
            if (Trigger.ReTriggerCount < 0)
            {
                retriggerCount = ulong.MaxValue;
            }
            else
            {
                retriggerCount = (uint)Trigger.ReTriggerCount;
            }

            // Return codes are combined with bitwise OR. ret stays nonzero if any call fails, and
            // the combined value is what Start turns into an exception.
            ret |= JY5500Import.ZALLENOR_AI_SetReTriggerCount(_devHandle.Handle, retriggerCount);
            ret |= JY5500Import.ZALLENOR_AI_SetPreTriggerSamples(_devHandle.Handle, Trigger.PreTriggerSamples);

            // An immediate trigger needs only the retrigger and pretrigger settings.
            if (Trigger.Type == AITriggerType.Immediate)
            {
                return ret;
            }

            // Start and reference triggers take the same settings, sent through the start or
            // reference family of native calls.
            if (Trigger.Mode == AITriggerMode.Start)
            {
                ret |= JY5500Import.ZALLENOR_AI_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
                if (Trigger.Type == AITriggerType.Digital)
                {
                    ret |= JY5500Import.ZALLENOR_AI_SetDigitalStartTrigger(_devHandle.Handle,
                                                                (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    // The comparator selects which analog settings are sent: one threshold for
                    // Edge, a high and low pair for Hysteresis, and a high and low pair with a
                    // condition for Window.
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogEdgeStartTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope,
                                                                        Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogHysteresisStartTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope,
                                                        Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogWindowStartTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition,
                                                        Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                            break;
                    }
                }
            }
            else
            {
                // The reference branch mirrors the start branch: type first, then digital source
                // and edge, or the analog comparator settings.
                ret |= JY5500Import.ZALLENOR_AI_SetReferenceTriggerType(_devHandle.Handle, (int)Trigger.Type);
                if (Trigger.Type == AITriggerType.Digital)
                {
                    ret |= JY5500Import.ZALLENOR_AI_SetDigitalReferenceTrigger(_devHandle.Handle,
                                                                (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogEdgeReferenceTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source,
                                                                (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogHysteresisReferenceTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope,
                                                                Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            ret |= JY5500Import.ZALLENOR_AI_SetAnalogWindowReferenceTrigger(_devHandle.Handle,
                                                                (uint)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition,
                                                                Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps the full int range to ±10: a value is divided by 2147483647 and multiplied by 10.
        /// For example, 1073741824 gives about 5.0.
        /// </summary>
        private void ScaleData(int[] originalData, ref double[] scaleData)
        {
            for (int i = 0; i < originalData.Length; i++)
            {
                scaleData[i] = (originalData[i] / 2147483647.0) * 10.0;
            }
        }

        /// <summary>
        /// 2-D form of the same scaling, walking both dimensions of originalData.
        /// </summary>
        private void ScaleData(int[,] originalData, ref double[,] scaleData)
        {
            for (int i = 0; i < originalData.GetLength(0); i++)
            {
                for (int j = 0; j < originalData.GetLength(1); j++)
                {
                    scaleData[i, j] = (originalData[i, j] / 2147483647.0) * 10.0;
                }
            }
        }

        /// <summary>
        /// Body of the record writer thread. It allocates one block of doubles and a byte array of
        /// the same size, at 8 bytes per double.
        /// </summary>
        private void WriteFileThread()
        {
            double[] buf = new double[_recordBlockSize * Channels.Count];
            byte[] fileBuf = new byte[_recordBlockSize * Channels.Count * 8];
            int ret = 0;
            uint realRdCount = 0;
            int count = 0;
            ulong availableSamples = 0;
            bool overrun = false;
            try
            {
            try
            {
            // The loop polls the driver status each pass and runs until RecordDone is set false.
            while (RecordDone)
            {
                ret = JY5500Import.ZALLENOR_AI_CheckBufferStatusEx(_devHandle.Handle, out availableSamples, out _transferedSamples, out overrun);
                // A failed status, an overrun or a failed read ends the recording, so no lost or
                // stale block reaches the file.
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
                if (overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow, "BufferDataOverflow");
                }

                // Finite stops by itself at the record length, while the other mode writes
                // every block until Stop.
                if (Record.Mode == RecordMode.Finite)
                {
                    // A block is read only once a full block per channel is available; otherwise
                    // the thread sleeps 50 ms and polls again.
                    if (availableSamples >= (ulong)_recordBlockSize)
                    {
                        // The driver read uses a 100 ms timeout, because the status check has
                        // already shown that enough samples are available.
                        ret = JY5500Import.ZALLENOR_AI_ReadData(_devHandle.Handle, buf, (uint)_recordBlockSize, 100, out realRdCount);
                        if (ret != 0)
                        {
                            throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                        }
                        // The doubles are copied byte for byte, so the file holds raw 8-byte
                        // values in the order the driver returned them.
                        Buffer.BlockCopy(buf, 0, fileBuf, 0, fileBuf.Length);

                        // While at least one whole block remains, the whole block is written.
                        // Otherwise only the remaining samples are written; for example, 1000
                        // remaining samples on 4 channels give 32000 bytes. After that the loop
                        // ends.
                        if (_RecordDataLength - _WriteDateLength >= (ulong)_recordBlockSize)
                        {
                            // 写原始bin文件 Start
                            this.WriteDataToFile(fileBuf, 0, fileBuf.Length);
                            // 写原始bin文件 End
                            _WriteDateLength += (ulong)_recordBlockSize;
                        }
                        else
                        {
                            // 写原始bin文件 Start
                            this.WriteDataToFile(fileBuf, 0, (int)(_RecordDataLength - _WriteDateLength) * Channels.Count * 8);
                            // 写原始bin文件 End
                            RecordDone = false;
                            _WriteDateLength = _RecordDataLength;
                        }
                        count++;
                        // The full block goes to the preview buffer even when only part of it was
                        // written to the file.
                        _circularBuffer.Enqueue(buf);
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
                else        //full data
                {
                    if (availableSamples >= (ulong)_recordBlockSize)
                    {
                        ret = JY5500Import.ZALLENOR_AI_ReadData(_devHandle.Handle, buf, (uint)_recordBlockSize, 100, out realRdCount);
                        if (ret != 0)
                        {
                            throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                        }
                        Buffer.BlockCopy(buf, 0, fileBuf, 0, fileBuf.Length);
                        // In this mode every block is written in full, and the written count grows
                        // without bound until Stop.
                        this.WriteDataToFile(fileBuf, 0, fileBuf.Length);
                        _WriteDateLength += (ulong)_recordBlockSize;
                        count++;
                        _circularBuffer.Enqueue(buf);
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
                // After the eleventh block the preview buffer is emptied and the counter restarts.
                if (count > 10)
                {
                    count = 0;
                    _circularBuffer.Clear();
                }
            }
            }
            finally
            {
            // The file is closed on every exit from the loop: a normal end, Stop or an exception.
            CloseRecordFile();
            }
            }
            catch (Exception ex)
            {
                // A failed status, read, write or close ends the recording, and the error is kept
                // with the thread exceptions.
                RecordDone = false;
                // The original message is wrapped in an ErrorParam exception for the next
                // ReportThreadExceptions call.
                _threadException.AppendThreadException(new VALDERIX.JYDriverException(VALDERIX.JYDriverExceptionPublic.ErrorParam, ex.Message));
            }
            fileBuf = null;
            buf = null;
            // The block buffers are released and a collection is forced as the thread ends.
            GC.Collect();
        }

        /// <summary>
        /// 录制时，打开文件
        /// </summary>
        private int CreateRecordFile()
        {
            // Create empties an existing file before recording starts.
            _fs = new FileStream(Record.FilePath, FileMode.Create);
            // The binary writer wraps the stream, so writes go through _wt and both are closed
            // together.
            _wt = new BinaryWriter(_fs);
            return 0;
        }

        /// <summary>
        /// 录制数据写入到文件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            // A null array raises ArgumentException, which the writer thread records as a thread
            // exception.
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            // Writes count bytes starting at index.
            _wt.Write(data, index, count);
            return 0;
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        /// <returns></returns>
        private int CloseRecordFile()
        {
            // The writer is closed before its underlying stream.
            _wt.Close();
            _fs.Close();
            return 0;
        }
        #endregion
    }
}
