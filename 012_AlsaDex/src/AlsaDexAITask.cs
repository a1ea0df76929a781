/*
 * Wraps one analog-input task on a single device returned by AlsaDexDevice.GetInstance. Callers
 * add channels and set mode, rate, clock and trigger on this object. Start then checks them,
 * pushes each one to the native driver through AlsaDexImport in a fixed order, and starts the
 * hardware. In Finite, Continuous and Single modes, reads go straight to the driver. In Record
 * mode, Start also opens the output file and launches a writer thread that pulls fixed-size blocks
 * from the driver, appends them to the file as raw doubles, and queues them in a circular buffer
 * that the preview reads drain. Stop clears the flag that the writer loop polls, waits for the
 * thread, and then stops the hardware; errors caught on the writer thread are stored and reported
 * on the next status or preview call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaDex.Internal;
using AlsaDex;
using System.IO;
using System.Threading;
using VALDERIX;

namespace AlsaDex
{
    /// <summary>
    /// 模拟输入任务类型定义。
    /// </summary>
    public sealed class AlsaDexAITask
    {
        #region 字段
        /// <summary>
        /// 设备辅助类
        /// </summary>
        private readonly AlsaDexDevice _devHandle;
        /// <summary>
        /// 模拟输入是否已启动。启动前不能执行某些功能。
        /// </summary>
        private bool _aiStarted;
        /// <summary>
        /// 使用的采样模式
        /// </summary>
        private int _mode;
        /// <summary>
        /// 设置采样率
        /// </summary>
        private double _actualSampleRate;
        /// <summary>
        /// 设置的录制数据长度
        /// </summary>
        private ulong _RecordDataLength;

        /// <summary>
        /// 实际已经录制的数据长度
        /// </summary>
        private ulong _WriteDateLength;

        /// <summary>
        /// 录制是否正在进行
        /// </summary>
        private bool RecordDone;
        /// <summary>
        /// Record模式的循环队列，用于高速采集。
        /// </summary>
        private CircularBufferEx<double> _circularBuffer;
        /// <summary>
        /// Record模式下持续采集的线程
        /// </summary>
        private Thread _thdWriteDataFile = null;
        /// <summary>
        /// 将采集的数据写文件方法
        /// </summary>
        private FileStream _fs = null;

        /// <summary>
        /// Writes the record file through _fs. It is created by CreateRecordFile during Start and
        /// closed by CloseRecordFile when the writer thread leaves its loop.
        /// </summary>
        private BinaryWriter _wt = null;
        /// <summary>
        /// 写文件数据块大小
        /// </summary>
        private int _recordBlockSize;

        /// <summary>
        /// 线程异常管理
        /// </summary>
        private JYDriverThreadExceptionManager _threadException;

        /// <summary>
        /// 用户设置的采样率
        /// </summary>
        private double _adjustedSampleRate;

        #endregion

        #region 属性

        /// <summary>
        /// Record-mode settings used by Start and the writer thread. Record.Length multiplied by
        /// the sample rate gives the per-channel sample target, FilePath names the output file, and
        /// Mode decides whether recording stops at that target.
        /// </summary>
        public AIRecord Record { get; } = new AIRecord(); //声明一个恒定不变的AIRecord且只能被构造函数初始化。

        /// <summary>
        /// 为slotNum指定的设备创建一个AI任务的实例。
        /// </summary>
        /// <param name="slotNum">设备在机箱中的位置。从1开始。</param>
        public AlsaDexAITask(int slotNum)
        {
            // A null instance means no device could be opened for that slot, so construction fails
            // before any default is set.
            _devHandle = AlsaDexDevice.GetInstance((ushort)slotNum);
            if( _devHandle == null )
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            // Defaults: empty channel list, 1000 samples for Finite mode, 10000 Hz requested rate,
            // Single mode, immediate start trigger, and calibration enabled. The SampleRate setter
            // here already runs its own positive-value check.
            Channels = new List<AIChannel>();
            SamplesToAcquire = 1000;
            SampleRate = 10000;
            Mode = AIMode.Single;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            this.Advanced = new AIAdvanced();
            // The signal-export helper shares this device. Start arms it just before the hardware
            // starts, and Stop and the record-file failure path reset it.
            this.SignalExport = new AISignalExport(_devHandle);
            _disableCalibration = false;
            _threadException = new JYDriverThreadExceptionManager();
        }
        /// <summary>
        /// 为当前类实例化一个AI任务的实例。
        /// </summary>
        /// <param name="boardName">卡名称</param>
        public AlsaDexAITask(string boardName)
        {
            // Same set of defaults as the slot constructor, but the device is looked up by board
            // name; a null result aborts construction.
            _devHandle = AlsaDexDevice.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<AIChannel>();
            SamplesToAcquire = 1000;
            SampleRate = 10000;
            Mode = AIMode.Single;
            SampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);
            this.Advanced = new AIAdvanced();
            this.SignalExport = new AISignalExport(_devHandle);
            _disableCalibration = false;
            _threadException = new JYDriverThreadExceptionManager();
        }

        /// <summary>
        /// 任务中使用的通道的集合。通过此属性可以访问指定通道的参数。
        /// </summary>
        public List<AIChannel> Channels { get; }

        /// <summary>
        /// AI任务的Sample模式
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// 枚举和设置采样率。
        /// </summary>
        public double SampleRate
        {
            // Returns the rate the board clock can actually produce, not the value that was set.
            // The clock rate is divided by the requested rate and floored to a whole divisor, then
            // divided by that divisor again. For example, a 1000000 Hz clock and a 30000 Hz
            // request give divisor 33 and a reported 30303.03 Hz.
            get
            {
                UInt32 multiple = (UInt32)System.Math.Floor(_devHandle.BoardClockRate / _adjustedSampleRate);
                return _devHandle.BoardClockRate / multiple;
            }
            set
            {
                // The value is stored before it is checked, so a rejected value stays in
                // _adjustedSampleRate. CheckParameters rejects it again when Start is called.
                _adjustedSampleRate = value;
                if( _adjustedSampleRate <= 0 )
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate cannot less than or equal to 0");
                }
            }
        }

        /// <summary>
        /// 写入队列缓存大小，默认64M，保留用于以后扩展使用。
        /// </summary>
        public int BufLenInSamples
        {
            get 
            {
                // 67108864 elements are split evenly across channels. For example, 4 channels give
                // 16777216 samples each. With no channels the property throws instead of dividing
                // by zero.
                if (Channels.Count > 0)
                {
                    return 67108864 / Channels.Count;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
                }
            }
        }
        
        /// <summary>
        /// 设置和获取AI任务有限采样模式下的采样点数。
        /// </summary>
        private int _samplesToAcquire;
        /// <summary>
        /// No validation happens here. CheckParameters requires a positive count in Finite mode and
        /// requires the pretrigger count not to exceed this value in every mode.
        /// ConfigSampleToAcquire sends the value in every mode.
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
        /// Outputs of AlsaDex_AI_CheckBufferStatus, shared by AvailableSamples and
        /// TransferedSamples. Each property call overwrites all four fields.
        /// </summary>
        private UInt64 _availableSamples;
        private UInt64 _transferedSamples;
        private bool _overrun;
        private int _result;

        /// <summary>
        /// 获取本地缓冲中可用的样本数量。
        /// </summary>
        public UInt64 AvailableSamples
        {
            get
            {
                if (_aiStarted == true)
                {
                    // In Record mode the writer thread is the one draining the driver, so the
                    // count comes from the preview queue instead. Its element count is divided by
                    // the channel count, e.g. 3000 queued values across 3 channels give 1000.
                    if (this.Mode == AIMode.Record)
                    {
                        _availableSamples = (ulong)((_circularBuffer.NumOfElement)/Channels.Count);
                    }
                    else
                    {
                        // For the other modes the driver's buffer status is queried on every
                        // access. An overrun flag throws even when the call itself succeeded.
                        _result = AlsaDexImport.AlsaDex_AI_CheckBufferStatus(Device.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                        if (_result != (int)SolbeNorCode.None)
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
                else
                {
                    // Before Start, and after Stop clears the flag, the count is 0 and the driver
                    // is not touched.
                    return 0;
                }
            }
        }
        /// <summary>
        /// 获取已传输的样本数量。
        /// 硬件采集数量，与SamplesToAcquire有区别
        /// </summary>
        public UInt64 TransferedSamples
        {
            get
            {
                if (_aiStarted == true)
                {
                    // Runs the same status query as AvailableSamples and returns the hardware
                    // transfer count. That count is independent of SamplesToAcquire.
                    _result = AlsaDexImport.AlsaDex_AI_CheckBufferStatus(Device.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            } 
        }

        /// <summary>
        /// 存储任务配置时钟的相关参数
        /// 包括：Sample Clock source和它们对应的速率，
        ///       Sample Clock 和 Convert Clock信号在终端数据的输出
        /// </summary>
        public AISampleClock SampleClock
        {
            get;
            set;
        }

        /// <summary>
        /// 设置AI任务的触发方式等。可参见AITrigger类的定义。
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// 此类包含扫描速率，和具有时间要求的AI任务的配置选项。
        /// </summary>
        public AIAdvanced Advanced { get; set; }

        /// <summary>
        /// Sent to the driver on every Start, just before the signal exports are armed. Changing it
        /// on a running task has no effect until the next Start.
        /// </summary>
        private bool _disableCalibration;
        /// <summary>
        /// 禁用校准，默认校准开启（False）。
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
        /// 导出AI任务中使用的时钟/触发信号。
        /// </summary>
        public AISignalExport SignalExport { get; set; }

        /// <summary>
        /// 获取设备进程序
        /// </summary>
        public AlsaDexDevice Device
        {
            get
            {
                return _devHandle;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 添加一个模拟输入通道。
        /// </summary>
        /// <param name="chnId">通道号。如果是-1表示加载此板卡支持的全部模拟通道，
        /// 否则表示具体的通道号。</param>
        /// <param name="terminalCfg">模拟输入接线方式,他的定义与接线方式为：
        /// RSE，      单端，       AI_Pn+
        /// NRSE，     单端反向，   AI_Pn-
        /// Differential，差分，    AI_Pn+ AI_Rn-
        /// </param>
        /// <returns></returns>
        public void AddChannel(int chnId, double rangeLow=-10, double rangeHigh=10, AITerminal terminalCfg = AITerminal.RSE)
        {
            // Channel settings reach the driver only in ConfigChannels during Start, so every
            // AddChannel and RemoveChannel overload refuses changes while the task runs.
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }

            // -1 replaces the whole list with every channel of the chosen terminal type. It
            // ignores SEChannelCount and any channels added earlier.
            if (chnId == -1)
            {
                Channels.Clear();
                switch (terminalCfg)
                {
                case AITerminal.RSE:
                    {
                        // Both single-ended types add IDs 0 through 31, all with the same range.
                        int channels = 32;
                        for (int i = 0; i < channels; i++)
                        {
                            AIChannel tmpChannel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg);
                            Channels.Add(tmpChannel);
                        }
                    }
                    break;
                case AITerminal.NRSE:
                    {
                        int channels = 32;
                        for (int i = 0; i < channels; i++)
                        {
                            AIChannel tmpChannel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg);
                            Channels.Add(tmpChannel);
                        }
                    }
                    break;
                case AITerminal.Differential:
                    {
                        // Differential mode adds 16 channels with IDs 0–7 and 16–23: for i from 8
                        // to 15 the ID is i + 8. This is the same set that the single-channel
                        // validation below accepts.
                        int channels = 16;
                        for (int i = 0; i < channels; i++)
                        {
                            AIChannel tmpChannel;
                            if (i < 8)
                            {
                                tmpChannel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg);
                            }
                            else
                            {
                                tmpChannel = new AIChannel(i + 8, rangeLow, rangeHigh, terminalCfg);
                            }
                            Channels.Add(tmpChannel);
                        }
                    }
                    break;
                }
                return;
            }
            else if ((chnId < 0) || ((terminalCfg!= AITerminal.Differential)?(chnId >= _devHandle.SEChannelCount) :(chnId>=24 || (chnId >= 8 && chnId < 16))))
            {
                // Single-ended IDs must lie in [0, SEChannelCount). Differential IDs must be 0–7
                // or 16–23, so for example ID 10 or ID 24 is rejected. A duplicate ID is not
                // detected and is added again.
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // A new channel goes to the end of the list. ConfigChannels sends channels in list
            // order, so the order of adds is the order the driver receives.
            AIChannel chn = new AIChannel(chnId, rangeLow, rangeHigh, terminalCfg);
            Channels.Add(chn);
        }

        /// <summary>
        /// 添加一组相同量程，相同端口方式的模拟量输入通道。
        /// </summary>
        /// <param name="chnsId">通道号。</param>
        /// <param name="terminalCfg">模拟输入接线方式,他的定义与接线方式为：
        /// RSE，      单端，       AI_Pn+
        /// NRSE，     单端反向，   AI_Pn-
        /// Differential，差分，    AI_Pn+ AI_Rn-
        /// </param>
        /// <returns></returns>
        public void AddChannel(int[] chnsId, double rangeLow = -10, double rangeHigh = 10, AITerminal terminalCfg = AITerminal.RSE)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // Each ID is checked inside the loop, so a bad ID midway leaves the earlier ones
            // added. For example, [0, 1, 40] single-ended on a 32-channel board adds 0 and 1 and
            // then throws.
            for (int i = 0; i < chnsId.Length; i++)
            {
                if ((chnsId[i] < 0) || ((terminalCfg != AITerminal.Differential) ? (chnsId[i] >=( _devHandle.SEChannelCount)) : (chnsId[i] >= 24 ||(chnsId[i] >= 8 && chnsId[i] <16))))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }
                AIChannel chn = new AIChannel(chnsId[i], rangeLow, rangeHigh, terminalCfg);
                Channels.Add(chn);
            }
            return;
        }

        /// <summary>
        /// Same rules as the uniform-range overload, but the ranges are taken per index. rangeLow
        /// and rangeHigh must be at least as long as chnsId, or the indexing throws
        /// IndexOutOfRangeException after earlier channels were already added.
        /// </summary>
        public void AddChannel(int[] chnsId, double[] rangeLow,double[] rangeHigh, AITerminal terminalCfg = AITerminal.RSE)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            for (int i = 0; i < chnsId.Length; i++)
            {
                if ((chnsId[i] < 0) || ((terminalCfg != AITerminal.Differential) ? (chnsId[i] >= (_devHandle.SEChannelCount)) : (chnsId[i] >=24 || (chnsId[i] >= 8 && chnsId[i] < 16))))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }
                AIChannel chn = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i], terminalCfg);
                Channels.Add(chn);
            }
            return;
        }
        /// <summary>
        /// 从AI任务的通道列表中移除指定的通道。
        /// </summary>
        /// <param name="chnId">要移除的通道号。如果是-1，清除所有通道。
        /// </param>
        public void RemoveChannel(int chnId)
        {
            if (_aiStarted == true)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }

            // -1 empties the list. After that, Start and CheckParameters refuse to run until a
            // channel is added again.
            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }

            // FindIndex returns the first match, so when an ID was added twice only its first
            // entry is removed per call. An ID not in the list throws.
            int index = Channels.FindIndex(t => 
            {
                return t.ChannelID == chnId;
            });
            if (index >= 0)
            {
                Channels.RemoveAt(index);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
            }

        }
        /// <summary>
        /// 读取多通道块模拟输入数据。
        /// </summary>
        /// <param name="buf">数据缓冲数组。二维数组，其长度应相应要设置的采样率。</param>
        /// <param name="samplesPerChannel">每通道采集的样本数。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。如果是10000，则超时时间为10秒。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        /// <returns></returns>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
           // The size check counts total elements, so any shape holding samplesPerChannel ×
           // channel count values passes. Data is copied in row-major order into the
           // two-dimensional array.
           if (buf.Length < samplesPerChannel * Channels.Count)
           {
               throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
           }

           if (!_aiStarted)
           {
               throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
           }
           // The temporary one-dimensional buffer has the full length of buf, and the
           // one-dimensional overload repeats the length and started checks before calling the
           // driver.
           Double[] tmpbuf = new Double[buf.Length];
           ReadData(ref tmpbuf, samplesPerChannel, timeout);
           Buffer.BlockCopy(tmpbuf, 0, buf, 0, buf.Length * sizeof(double));
           tmpbuf = null;
           // The temporary array is dropped and a full collection is forced on every call, which
           // adds GC time to each read.
           GC.Collect();//强制垃圾回收
        }

        /// <summary>
        /// 读取多通道块模拟输入数据到非托管缓冲。
        /// </summary>
        /// <param name="buf">数据缓冲指针。</param>
        /// <param name="samplesPerChannel">每通道采集的样本数。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            UInt32 numOfReadData = 0;

            // No started or size check is made here. The caller owns the memory and must make it
            // large enough for what the driver writes for samplesPerChannel samples of every
            // channel.
            result = AlsaDexImport.AlsaDex_AI_ReadData(Device.Handle, buf, (UInt32)samplesPerChannel, timeout, out numOfReadData);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Reads multiple samples from each channel in a task as floating-point
        /// numbers. 
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void ReadData(ref double[,] buf, int timeout=-1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
           // Samples per channel come from integer division of the total length by the channel
           // count; e.g. a [1000, 4] buffer with 4 channels asks for 1000. The read always uses a
           // 10000 ms timeout.
           Double[] tmpbuf = new Double[buf.Length];
           ReadData(ref tmpbuf, buf.Length / this.Channels.Count, 10000);
           Buffer.BlockCopy(tmpbuf, 0, buf, 0, buf.Length * sizeof(double));
           tmpbuf = null;
           GC.Collect();//强制垃圾回收
        }

        /// <summary>
        /// 读取多通道块模拟输入数据。
        /// </summary>
        /// <param name="buf">数据缓冲数组。一维数组，其长度应相应要设置的采样率。</param>
        /// <param name="samplesPerChannel">每通道采集的样本数。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。如果是10000，则超时时间为10秒。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            UInt32 numOfReadData = 0;
            if ( buf.Length < samplesPerChannel*Channels.Count )
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            else
            {
                // The driver fills the managed array directly. Any nonzero code, including a
                // timeout reported by the driver, becomes a JYDriverException carrying that code
                // and its message.
                result = AlsaDexImport.AlsaDex_AI_ReadData(Device.Handle, buf, (UInt32)samplesPerChannel, timeout, out numOfReadData);
                if( result != 0 )
                {
                    throw new JYDriverException(result,SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// 从模拟输入通道读取多个采样。
        /// </summary>
        /// <param name="buf">存储读出数据的缓冲数组，其长度应相应。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        public void ReadData(ref double[] buf,int timeout=-1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            // A started task always has at least one channel, because channel changes are refused
            // while running and Start requires one, so this division cannot be by zero. The read
            // uses a fixed 10000 ms timeout.
            ReadData(ref buf, buf.Length / Channels.Count, 10000);
        }
        /// <summary>
        /// 读取块的无精度变换的模拟数据。
        /// </summary>
        /// <param name="buf">存储读出数据的缓冲数组，其长度应相应。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        public void ReadRawData(ref int[,] buf, int samplesPerChannel, int timeout)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            // A buffer whose dimensions do not match samples × channels is still accepted if its
            // total length is enough. For example, [4000, 1] passes for 1000 samples on 4
            // channels.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < samplesPerChannel * Channels.Count)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
                }
            }
            // The temporary buffer has exactly samples × channels entries. The copy length is in
            // bytes, 4 per int, so only that many leading elements of buf are overwritten.
            Int32[] tmpBuf = new int[samplesPerChannel*Channels.Count];
            ReadRawData(ref tmpBuf, samplesPerChannel, timeout);
            Buffer.BlockCopy(tmpBuf,0,buf,0,tmpBuf.Length * 4);
            tmpBuf = null;
            GC.Collect();//强制垃圾回收
        }

        /// <summary>
        /// 读取块的无精度变换的模拟数据。
        /// </summary>
        /// <param name="buf">存储读出数据的缓冲数组，其长度应相应。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        public void ReadRawData(ref int[,] buf, int timeout = -1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            // The first dimension is taken as the sample count, so buf is expected as [samples,
            // channels]. The timeout argument is replaced by 10000 ms.
            ReadRawData(ref buf, buf.GetLength(0), 10000);
        }

        /// <summary>
        /// Raw counterpart of the IntPtr ReadData: there is no started or length check, and the
        /// caller owns and sizes the memory.
        /// </summary>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            UInt32 numOfReadData = 0;

            result = AlsaDexImport.AlsaDex_AI_ReadRawData(Device.Handle, buf, (UInt32)samplesPerChannel, timeout, out numOfReadData);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取块的无精度变换的模拟数据。
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void ReadRawData(ref int[] buf, int samplesPerChannel, int timeout)
        {
            int result = 0;
            UInt32 numOfReadData = 0;
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            else
            {
                // Returns unscaled integer codes from the driver; any nonzero result throws with
                // the driver's message.
                result = AlsaDexImport.AlsaDex_AI_ReadRawData(Device.Handle, buf, (UInt32)samplesPerChannel, timeout, out numOfReadData);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// 从模拟输入通道读取多个采样。
        /// </summary>
        /// <param name="buf">存储读出数据的缓冲数组，其长度应相应。</param>
        /// <param name="timeout">以毫秒为单位的采集超时。
        /// 如果在此时间内不能采集完指定的样本，驱动将返回超时错误。</param>
        public void ReadRawData(ref int[] buf,int timeout=-1)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted, "TaskHasNotStarted!");
            }
            // Samples per channel are buf.Length divided by the channel count, and the read uses a
            // fixed 10000 ms timeout.
            ReadRawData(ref buf, buf.Length / Channels.Count, 10000);
        }

        /// <summary>
        /// 采集模式为record时，获取录制过程中写到磁盘的数据（在循环队列里的数据缓存）
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // Errors stored by WriteFileThread are reported first, so a failed file write surfaces
            // on the next preview call even before the mode and started checks.
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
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
            // Unlike ReadRawData, both dimensions must fit here: at least samplesPerChannel rows
            // and channel-count columns.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            // Asks the queue for buf.Length elements, the whole array, not samplesPerChannel ×
            // channels. The timeout argument is not passed on.
            _circularBuffer.Dequeue(ref buf, buf.Length);
        }
        /// <summary>
        /// 采集模式为record时，获取录制过程中写到磁盘的数据（在循环队列里的数据缓存）
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
        {
            // Samples per channel are derived by integer division. A buffer shorter than the
            // channel count gives 0 and is rejected as ReadPointInvalid.
            GetRecordPreviewData(ref buf, buf.Length / this.Channels.Count, timeout);
            
        }
        /// <summary>
        /// 采集模式为record时，获取录制过程中写到磁盘的数据（在循环队列里的数据缓存）
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                JYLog.Print("Not Record Mode cannot call this Method...");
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
                JYLog.Print("GetRecordPreviewData:参数buf长度不足");
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer。");
            }
            _circularBuffer.Dequeue(ref buf, buf.Length);
        }
        /// <summary>
        /// 采集模式为record时，获取录制过程中写到磁盘的数据（在循环队列里的数据缓存）
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void GetRecordPreviewData(ref double[] buf,int timeout=-1)
        {
            GetRecordPreviewData(ref buf, buf.Length/this.Channels.Count, timeout);
        }
        /// <summary>
        /// 读取多通道最新的模拟输入数据。用于单点采样读取。
        /// </summary>
        /// <param name="readValues">存放读到的数据的数组</param>
        public void ReadSinglePoint(ref double[] readValues)
        {
            // A single-point read needs Single mode. If the task is not yet started, the read
            // starts it with the current settings, so the first read also configures the hardware.
            int result = 0;
            // The buffer may be longer than the channel list but not shorter.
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
                this.Start();
            }
            // Passes -1 as the channel argument, where the one-channel overload passes a specific
            // channel ID; the driver fills readValues.
            result = AlsaDexImport.AlsaDex_AI_ReadSinglePoint(Device.Handle, readValues,-1);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            return ;
        }
        /// <summary>
        /// 读取单通道最新的模拟输入数据。用于单点采样读取。
        /// </summary>
        /// <param name="channel">要读取的通道</param>
        /// <param name="readValue">指定通道输AI数据</param>
        public void ReadSinglePoint(ref double readValue, int channel)
        {
            int result = 0;
            double[] tmpReadValue = new double[1];
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }
            if (!_aiStarted)
            {
                this.Start();
            }
            // The channel must be in the task's list. This check runs after the automatic Start,
            // so an unknown channel throws but leaves the task running.
            if(Channels.FindIndex(t => { return t.ChannelID == channel; }) >= 0)
            {
                result = AlsaDexImport.AlsaDex_AI_ReadSinglePoint(Device.Handle, tmpReadValue, channel);
                // readValue is assigned before the result is checked, so on a driver error it is
                // still overwritten with whatever the temporary slot holds.
                readValue = tmpReadValue[0];
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
            
        }
        /// <summary>
        /// 读取多通道原始数据
        /// </summary>
        /// <param name="readValues"></param>
        public void ReadRawSinglePoint(ref uint[] readValues)
        {
            int result = 0;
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
                this.Start();
            }
            // Raw multi-channel read: same mode, length and auto-start rules as ReadSinglePoint,
            // with unscaled values from the driver.
            result = AlsaDexImport.AlsaDex_AI_ReadRawSinglePoint(Device.Handle, readValues,-1);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// 读取指定通道原始数据
        /// </summary>
        /// <param name="channel">指定的通道</param>
        /// <param name="readValue">指定通道输出数据</param>
        public void ReadRawSinglePoint(ref uint readValue, int channel)
        {
            int result = 0;
            UInt32[] tmpreadValue = new UInt32[1];
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampeleModeParameterInvalid, "SampeleModeParameterInvalid!");
            }
            if (!_aiStarted)
            {
                this.Start();
            }
            if (Channels.FindIndex(t => { return t.ChannelID == channel; }) >= 0)
            {
                // Same membership check and order as the scaled version; readValue is written
                // before the result is tested.
                result = AlsaDexImport.AlsaDex_AI_ReadRawSinglePoint(Device.Handle, tmpreadValue, channel);
                readValue = tmpreadValue[0];
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid!");
            }
        }
        /// <summary>
        /// 当AI任务处于连续录制模式时，获取已经录制到文件的长度和录制状态。
        /// </summary>
        /// <param name="recordedLength">已录制的时长。</param>
        /// <param name="recordDone">是否完成录制。</param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OnlySupportRecordMode, "OnlySupportRecordMode");
            }
            // Written samples per channel are divided by the requested rate, not the clock-derived
            // SampleRate. For example, 25000 written at 10000 Hz reports 2.5.
            recordedLength = _WriteDateLength / this._adjustedSampleRate;
            // RecordDone is true while the writer loop runs. It is false after the target length
            // is reached, after a writer error, after Stop, or before any Record-mode Start. So
            // the reported flag is its inverse.
            recordDone = !RecordDone;
            // Called after both outputs are set; a stored writer error is reported even though the
            // status values were already produced.
            _threadException.ReportThreadExceptions();//释放异常
        }

        /// <summary>
        /// 等待AI完成指定量的点的采样
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout=-1)
        {
            return true;
        }
        /// <summary>
        /// 使AI任务开始执行。
        /// </summary>
        public void Start()
        {
            int result = (int)SolbeNorCode.None;

            // CheckParameters throws before any driver call. Each later step throws at the first
            // nonzero result, and steps already applied are not undone.
            this.CheckParameters();

            result = this.ConfigChannels();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigMode();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigClock();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigSampleRate();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigScanRate();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigSampleToAcquire();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = this.ConfigTigger();
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Calibration is sent after the trigger setup on every Start, so the current
            // DisableCalibration value always applies to the new run.
            result = AlsaDexImport.AlsaDex_DisableAICalibration(Device.Handle, _disableCalibration);

            // Exports are armed before the hardware starts. Stop resets them as its first action.
            SignalExport.Arm();

            result = AlsaDexImport.AlsaDex_AI_Start(_devHandle.Handle);
            if (result != (int)SolbeNorCode.None)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // Record mode setup happens only after the hardware has started. The circular buffer
            // holds one second of interleaved data (SampleRate * channel count). A write block is
            // a tenth of a second per channel, e.g. 10000 Hz gives 1000 samples, and at least one
            // sample, so a rate below 10 Hz still records.
            if (Mode == AIMode.Record)
            {
                _circularBuffer = new CircularBufferEx<double>((int)SampleRate * Channels.Count);
                _recordBlockSize = Math.Max((int)Math.Floor(SampleRate / 10), 1);
                // With an external clock the SampleRate getter does not describe the real rate, so
                // the record target uses the external expected rate instead. For example,
                // Record.Length 5 at 10000 Hz gives 50000 samples per channel.
                if (SampleClock.Source != AISampleClockSource.External)
                {
                    _RecordDataLength = (UInt64)(SampleRate * this.Record.Length);
                }
                else
                {
                    _RecordDataLength = (UInt64)(SampleClock.External.ExpectedRate * this.Record.Length);
                }

                this._WriteDateLength = 0;

                // Old writer errors are cleared before a new writer is created, so a previous
                // run's failure is not reported against this one.
                this._threadException.ClearThreadExceptions();
                _thdWriteDataFile = new Thread(WriteFileThread);
                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // The hardware is already running when the file fails to open, so it is
                    // stopped and exports reset. _aiStarted is still false and the task is not
                    // registered, so the object stays in the not-started state.
                    SignalExport.Reset();
                    AlsaDexImport.AlsaDex_AI_Stop(_devHandle.Handle);
                    throw;
                }
                // The flag must be true before the thread starts; otherwise the writer loop would
                // see false and exit at once.
                RecordDone = true;
                _thdWriteDataFile.Start();
            }

            _aiStarted = true;
            // The task is registered under its hash code, and Stop removes it using the same key.
            Device.AddRuningTask(GetHashCode());
        }

        /// <summary>
        /// 发送软件触发信号。
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = (int)SolbeNorCode.None;
            // Calling this before Start does nothing. Only negative results from the driver raise
            // an exception here.
            if (_aiStarted)
            {
                result = AlsaDexImport.AlsaDex_AI_SendSoftTrigger(_devHandle.Handle, (int)Trigger.Mode);
                if (result < (int)SolbeNorCode.None)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// 停止AI任务。
        /// </summary>
        public void Stop()
        {
            int result = (int)SolbeNorCode.None;

            // Order matters: exports are reset and the task unregistered first. In Record mode the
            // writer is then told to finish while the hardware is still running. AI_Stop comes
            // last.
            SignalExport.Reset();//禁用输出的时钟/触发信号
            this.Device.RemoveRuningTask(this.GetHashCode());//设备任务管理器移除当前实例，启动的时候会添加。
            if (Mode == AIMode.Record)
            {
                this.RecordDone = false;
                // If the writer already ended on its own, for example after reaching the target
                // length, there is nothing to join. Otherwise Stop waits up to 30000 ms before
                // aborting the thread.
                if ( _thdWriteDataFile.IsAlive)
                {
                    if (!_thdWriteDataFile.Join(30000))
                    {
                        _thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }
            }
            // Only a started task calls AI_Stop, so a second Stop skips the hardware call. The
            // flag is cleared before that call, so the task counts as stopped even if the driver
            // reports an error.
            if (_aiStarted)
            {
                _aiStarted = false;

                result = AlsaDexImport.AlsaDex_AI_Stop(_devHandle.Handle);
                if (result != (int)SolbeNorCode.None)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }
        ~AlsaDexAITask()
        {
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 配置之前检查配置合法性。
        /// </summary>
        private void CheckParameters()
        {
            // A task must have between 1 and 32 channels, matching the largest list that
            // AddChannel(-1) builds.
            if( Channels.Count <= 0 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid！");
            }

            if( Channels.Count > 32 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid！");
            }

            if( _adjustedSampleRate <= 0 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, "SampleRateParameterInvalid！");
            }
            // The checks on single and multiple channels together require requested rate × channel
            // count to be no more than MaxSampleRateSingleChannel. For example, 4 channels at
            // 100000 Hz need a limit of at least 400000.
            if( _adjustedSampleRate > _devHandle.MaxSampleRateSingleChannel && Channels.Count == 1 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, "SampleRateParameterInvalid！");
            }
            if( Channels.Count > 1 && _adjustedSampleRate * Channels.Count > _devHandle.MaxSampleRateSingleChannel )
            {
                throw new JYDriverException(JYDriverExceptionPublic.SampleRateParameterInvalid, "SampleRateParameterInvalid！");
            }

            // Only Finite mode needs a positive sample count. The pretrigger check below applies
            // in every mode, against the default of 1000 when the count was never set.
            if( Mode == AIMode.Finite && SamplesToAcquire <= 0 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.PointInvalidInFiniteMode, "PointInvalidInFiniteMode");
            }

            if (Trigger.PreTriggerSamples > this.SamplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint, "PretriggerPointCanNotBeLongerThanTheNumberOfFinitePoint");
            }
        }
        /// <summary>
        /// 更新通道参数
        /// </summary>
        /// <returns></returns>
        private char[] channels;
        /// <summary>
        /// Parallel arrays with one entry per channel in list order: ID, range low, range high,
        /// terminal. They are kept between Starts and rebuilt only when the channel count changes.
        /// </summary>
        private double[] lowRegion;
        private double[] higiRegion;
        private int[] terminal;
        private int ConfigChannels()
        {
            int result = (int)SolbeNorCode.None;

            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }
            //避免频繁的创建新的数组，影响性能
            if( channels == null || channels.Length != Channels.Count )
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
            for ( int i = 0; i < Channels.Count; ++i )
            {
                // IDs accepted by AddChannel are below 32, so the char cast keeps them exact. The
                // list is sent unsorted, in the order the channels were added.
                channels[i] = (char)Channels[i].ChannelID;
                lowRegion[i] = Channels[i].RangeLow;
                higiRegion[i] = Channels[i].RangeHigh;
                terminal[i] = (int)Channels[i].Terminal;

            }

            result = AlsaDexImport.AlsaDex_AI_EnableChannel(_devHandle.Handle, (UInt32)Channels.Count, channels, lowRegion, higiRegion, terminal);
            return result;
        }

        /// <summary>
        /// 更新采集模式参数
        /// </summary>
        /// <returns></returns>
        private int ConfigMode()
        {
            // Record mode runs the hardware as Continuous; the file writing and preview are
            // handled entirely by the writer thread in this class.
            switch (this.Mode)
            {
                case AIMode.Continuous:
                    _mode = (int)ProductMode.Continuous;
                    break;
                case AIMode.Record:
                    _mode = (int)ProductMode.Continuous;
                    break;
                case AIMode.Finite:
                    _mode = (int)ProductMode.Finite;
                    break;
                case AIMode.Single:
                    _mode = (int)ProductMode.Single;
                    break;
            }
            return AlsaDexImport.AlsaDex_AI_SetMode(_devHandle.Handle, (UInt32)_mode);
        }

        private int ConfigClock()
        {
            // The external terminal and expected rate are always sent, even when the source is
            // internal.
            return AlsaDexImport.AlsaDex_AI_SetSampleClock(_devHandle.Handle, (int)this.SampleClock.Source, (int)this.SampleClock.External.Terminal, this.SampleClock.External.ExpectedRate);
        }

        private int ConfigSampleRate()
        {
            // The driver returns its coerced rate in _actualSampleRate. The SampleRate getter does
            // not read that value and computes its own from the board clock.
            return AlsaDexImport.AlsaDex_AI_SetSampleRate(Device.Handle, _adjustedSampleRate, out _actualSampleRate);
        }
        /// <summary>
        /// 配置扫描段速率
        /// </summary>
        /// <returns></returns>
        private int ConfigScanRate()
        {
            int result = (int)SolbeNorCode.None;
            // A ConvertRate of zero or less leaves the driver's scan rate unchanged. When a rate
            // is sent, the actual rate the driver returns is discarded.
            if (Advanced.ConvertRate > 0)
            {
                double actualConvertRate;
                result = AlsaDexImport.AlsaDex_AI_SetScanRate(Device.Handle, Advanced.ConvertRate, out actualConvertRate);
            }
            return result;
        }
        /// <summary>
        /// 配置全段采样的设置
        /// </summary>
        /// <returns></returns>
        private int ConfigSampleToAcquire()
        {
            return AlsaDexImport.AlsaDex_AI_SetSamplesToAcquire(_devHandle.Handle, (UInt32)this.SamplesToAcquire);
        }

        /// <summary>
        /// 配置触发模式
        /// </summary>
        /// <returns></returns>
        private int ConfigTigger()
        {
            int result = (int)SolbeNorCode.None;

            //设置重触发参数
            UInt64 tmpReTriggerCount = 0;
            // A negative count, such as -1, becomes UInt64.MaxValue. Non-negative counts are cast
            // to UInt32 before widening.
            if (Trigger.ReTriggerCount < 0)
            {
                tmpReTriggerCount = UInt64.MaxValue;
            }
            else
            {
                tmpReTriggerCount = (UInt32)Trigger.ReTriggerCount;
            }
            // Results are OR-ed, so later calls still run after one fails. A nonzero total makes
            // Start throw, but it may combine several codes into one value.
            result |= AlsaDexImport.AlsaDex_AI_SetReTriggerCount(_devHandle.Handle, tmpReTriggerCount);

            //设置预触发点数
            result |= AlsaDexImport.AlsaDex_AI_SetPreTriggerSamples(_devHandle.Handle, Trigger.PreTriggerSamples);

            //如果立即触发则无需设置触发参数
            if (Trigger.Type == AITriggerType.Immediate)
            {
                // For an immediate trigger only the retrigger count and pretrigger samples are
                // sent.
                return result;
            }

            // Any mode other than Start goes to the reference-trigger branch, which has the same
            // structure but calls different driver functions.
            if (Trigger.Mode == AITriggerMode.Start)
            {
                //设置启动触发类型
                result |= AlsaDexImport.AlsaDex_AI_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
                if (Trigger.Type == AITriggerType.Digital)
                {
                    result |= AlsaDexImport.AlsaDex_AI_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogEdgeStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogHysteresisStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogWindowStartTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                            break;
                    }
                }
            }
            else
            {
                //设置参考触发类型
                result |= AlsaDexImport.AlsaDex_AI_SetReferenceTriggerType(_devHandle.Handle, (int)Trigger.Type);
                if (Trigger.Type == AITriggerType.Digital)
                {
                    result |= AlsaDexImport.AlsaDex_AI_SetDigitalReferenceTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    switch (Trigger.Analog.Comparator)
                    {
                        case AIAnalogTriggerComparator.Edge:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogEdgeReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                            break;
                        case AIAnalogTriggerComparator.Hysteresis:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogHysteresisReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                            break;
                        case AIAnalogTriggerComparator.Window:
                            result |= AlsaDexImport.AlsaDex_AI_SetAnalogWindowReferenceTrigger(_devHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 缩小数据到±10V
        /// </summary>
        /// <param name="originalData"></param>
        /// <param name="scaleData"></param>
        private void ScaleData(int[] originalData, ref double[] scaleData)
        {
            for (int i = 0; i < originalData.Length; i++)
            {
                scaleData[i] = (double)(originalData[i] / (Math.Pow(2, 31) - 1)) * 10;
            }
        }
        /// <summary>
        /// 缩小数据到±10V
        /// </summary>
        /// <param name="originalData"></param>
        /// <param name="scaleData"></param>
        private void ScaleData(int[,] originalData,ref double[,] scaleData)
        {
            for (int i = 0; i < originalData.GetLength(0); ++i)
            {
                for (int j = 0; j < originalData.GetLength(1); ++j)
                {
                    scaleData[i, j] = (double)(originalData[i, j] / (Math.Pow(2, 31) - 1)) *10;
                }
            }
        }

        /// <summary>
        /// Writer thread for Record mode. It runs while RecordDone is true. Each pass it reads one
        /// block (_recordBlockSize samples per channel), writes it to the file, and queues it for
        /// preview. It closes the file on exit, whether it stopped by itself, Stop cleared the
        /// flag or aborted it, or a read or write failed; a failure is kept with the thread
        /// exceptions.
        /// </summary>
        private void WriteFileThread()
        {
            // Both buffers hold exactly one block for all channels. The byte buffer takes 8 bytes
            // per double so the block can be written as-is.
            double[] buff = new double[_recordBlockSize * Channels.Count];
            byte[] buffbyte = new byte[_recordBlockSize * Channels.Count*8];
            UInt32 availableSamples = 0;
            UInt64 availables = 0, samples = 0;
            bool overrun = false;
            int i = 0;

            try
            {
            try
            {
            while (this.RecordDone)
            {
                // Each pass polls how many samples the driver holds. Fewer than one block makes
                // the thread sleep 50 ms and poll again.
                AlsaDexImport.AlsaDex_AI_CheckBufferStatus(Device.Handle, out availables, out samples, out overrun);
                // In CircularBuffer record mode writing stops once _RecordDataLength samples per
                // channel are in the file. In the other record mode it goes on until Stop clears
                // the flag.
                if (Record.Mode == AIRecordMode.CircularBuffer)
                {
                    if (availables >= (ulong)_recordBlockSize)
                    {
                        // Reads exactly one block with a 100 ms timeout, then reinterprets its
                        // doubles as bytes in the machine's byte order.
                        AlsaDexImport.AlsaDex_AI_ReadData(Device.Handle, buff, (UInt32)this._recordBlockSize, 100, out availableSamples);
                        Buffer.BlockCopy(buff, 0, buffbyte, 0, buffbyte.Length);
                        if (_RecordDataLength - _WriteDateLength >= (UInt64)this._recordBlockSize)
                        {
                            WriteDataToFile(buffbyte, 0, buffbyte.Length);
                            _WriteDateLength += (UInt64)this._recordBlockSize;
                        }
                        else
                        {
                            // Writes only the remainder. For example, a target of 50000 with 49500
                            // written and 1000-sample blocks writes 500 × channels × 8 bytes, then
                            // ends the loop. The whole block is still queued for preview.
                            WriteDataToFile(buffbyte, 0, (int)(_RecordDataLength - _WriteDateLength) * Channels.Count * 8);
                            RecordDone = false;
                            _WriteDateLength = _RecordDataLength;
                        }
                        i += 1;
                        //缓存到循环队列
                        _circularBuffer.Enqueue(buff);
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
                else
                {
                    if (availables >= (ulong)_recordBlockSize)
                    {
                        AlsaDexImport.AlsaDex_AI_ReadData(Device.Handle, buff, (UInt32)this._recordBlockSize, 100, out availableSamples);
                        Buffer.BlockCopy(buff, 0, buffbyte, 0, buffbyte.Length);
                        WriteDataToFile(buffbyte, 0, buffbyte.Length);
                        _WriteDateLength += (UInt64)this._recordBlockSize;
                        i += 1;
                        //缓存到循环队列
                        _circularBuffer.Enqueue(buff);
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
                //定期清空循环队列，保持预览数据的实时性
                if (i > 10)
                {
                    // Counts blocks queued since the last clear. The queue holds one second of
                    // data, about ten blocks, and is emptied after the eleventh so previews stay
                    // close to the newest samples.
                    i = 0;
                    _circularBuffer.Clear();
                }
            }
            }
            finally
            {
            // Runs when the loop ends for any reason, including an exception, so the file is
            // closed before the outer catch records the error.
            CloseRecordFile();
            }
            }
            catch (Exception ex)
            {
                // A failed write ends the recording, and the error is reported by the next
                // GetRecordStatus or GetRecordPreviewData.
                RecordDone = false;
                _threadException.AppendThreadException(new VALDERIX.JYDriverException(VALDERIX.JYDriverExceptionPublic.ErrorParam, ex.Message));
            }
        }
        /// <summary>
        /// 创建文件并初始化相关变量
        /// </summary>
        /// <returns></returns>
        private int CreateRecordFile()
        {
            // FileMode.Create truncates an existing file, so no bytes from an earlier recording
            // remain after the written data.
            _fs = new System.IO.FileStream(this.Record.FilePath, FileMode.Create);
            // The file is a flat sequence of 8-byte doubles in the order the driver returned each
            // block, with no header.
            _wt = new BinaryWriter(_fs);
            return (int)SolbeNorCode.None;
        }
        /// <summary>
        /// 写数据到文档
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new System.ArgumentException("data parameter cannot be null!");
            }
            // Writes count bytes starting at index. Every call from the writer thread starts at 0
            // and covers whole doubles.
            _wt.Write(data, index, count);
            return (int)SolbeNorCode.None;
        }
        /// <summary>
        /// 关闭文件
        /// </summary>
        /// <returns></returns>
        private int CloseRecordFile()
        {
            // The writer is closed first and flushes its data to the stream; the stream is closed
            // afterwards.
            _wt.Close();
            _fs.Close();
            return (int)SolbeNorCode.None;
        }
        /// <summary>
        /// Orders channels by ascending ChannelID.
        /// </summary>
        class ChannelComparer : IComparer<AIChannel>
        {
            public int Compare(AIChannel x, AIChannel y)
            {
                if (x.ChannelID <= y.ChannelID)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }


        #endregion
    }
}
