/*
 * Runs one analog-input acquisition on a JY5113 device. Callers add channels and set mode, rate,
 * clock and trigger on an instance, then call Start, which validates the settings and pushes them
 * to the native driver in a fixed order before the hardware starts. While the task runs, the
 * ReadData and ReadRawData overloads pull scaled or raw samples through JY5113Import, and
 * ReadSinglePoint serves Single mode. In Record mode, Start also launches two threads that share
 * ring buffers: one moves blocks from the driver into a file queue and a preview ring, and the
 * other writes queued blocks to a file. GetRecordPreviewData and GetRecordStatus read that shared
 * state, and Stop ends the threads and the hardware task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;

namespace VALDERIX
{
    /// <summary>
    /// jy5113AI功能类,主要完成AI功能配置
    /// </summary>
    public sealed class JY5113AITask
    {
        /// <summary>
        /// 通过SlotNumber构造AITask对象
        /// </summary>
        /// <param name="slotNumber">卡槽号</param>
        public JY5113AITask(int slotNumber)
        {
            // A null result means no device answered for this slot, so construction throws before
            // any other field is set.
            _deviceHandle = JY5113Device.GetInstance((UInt16)slotNumber);
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }

            _channels = new List<AIChannel>();
            // These defaults stay in place until the caller changes them: 1000 samples per
            // channel, a requested rate of 100 kHz, and Finite mode.
            _samplesToAcquire = 1000;  //采样数目

            _adjustedSampleRate = 100e3;   //采样率

            Mode = AIMode.Finite;   //有限点采集模式

            _sampleClock = new AISampleClock();
            // The trigger starts as an immediate start trigger with both numeric arguments at 0.
            // For Immediate, ConfigTigger returns before any source-specific setup.
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start, 0, 0);

            Record = new AIRecord();

            // False means data is calibrated by default. Start passes this flag to the driver each
            // time it runs.
            _disableCalibration = false;

            // Holds exceptions raised on the record threads so that GetRecordPreviewData and
            // GetRecordStatus can report them on the caller's thread.
            _threadException = new JYDriverThreadExceptionManager();
            // Bound to the same device handle. Start arms it just before the hardware starts, and
            // Stop resets it first.
            SignalExport = new AISignalExport(_deviceHandle);
            Advanced = new AIAdvanced();

        }

        /// <summary>
        /// 通过AIBoardName构造AITask对象 ;别名方式推荐使用;s
        /// </summary>
        /// <param name="boardName">AI设备名</param>
        public JY5113AITask(string boardName)
        {
            //判断设备是否已经打开,如果没有打开,则先打开设备
            _deviceHandle = JY5113Device.GetInstance(boardName);
            // Same failure rule as the slot constructor; the rest of this constructor sets the
            // same defaults.
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Device Inital Failed,Please Check Device AliasName or Device Driver。");
            }

            _channels = new List<AIChannel>();
            _samplesToAcquire = 1000;  //采样数目

            _adjustedSampleRate = 100e3;   //采样率

            Mode = AIMode.Finite;   //有限点采集模式

            _sampleClock = new AISampleClock();
            Trigger = new AITrigger(AITriggerType.Immediate, AITriggerMode.Start,0,0);

            Record = new AIRecord();

            _disableCalibration = false;


            _threadException = new JYDriverThreadExceptionManager();
            SignalExport = new AISignalExport(_deviceHandle);
            Advanced = new AIAdvanced();
        }

        /// <summary>
        /// AIDevice对象
        /// </summary>
        public JY5113Device Device
        {
            get { return _deviceHandle; }
        }

        /// <summary>
        /// AI任务AI通道列表
        /// </summary>
        public List<AIChannel> Channels { get { return _channels; } set { _channels = value; } }

        /// <summary>
        /// AI任务采集模式
        /// </summary>
        public AIMode Mode { get; set; }

        /// <summary>
        /// AI任务间隔采样率;
        /// </summary>
        public double SampleRate
        {
            get
            {
                // Returns the rate the board clock can actually produce, not the requested one.
                // The requested rate is turned into a whole divider of BoardClockRate and then
                // divided back out. With a 1 MHz board clock and 300 kHz requested, the divider is
                // 3 and the result is about 333,333.3. If the request is above the board clock,
                // the divider is 0 and the double division gives positive infinity.
                uint multiple = (uint)Math.Floor(_deviceHandle.BoardClockRate / _adjustedSampleRate);
                return (_deviceHandle.BoardClockRate) / multiple;
            }
            set
            {
                // The value is stored before it is checked, so a rejected value stays in
                // _adjustedSampleRate. CheckParam rejects it again at Start.
                _adjustedSampleRate = value;
                if (_adjustedSampleRate <= 0.0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampleRate cannot less than or equal to 0");
                }
            }
        }

        /// <summary>
        /// AI任务有限采集模式下单通道采集点数
        /// </summary>
        public int SamplesToAcquire { get { return _samplesToAcquire; } set { _samplesToAcquire = value; } }

        /// <summary>
        /// AI任务用户缓存大小。
        /// </summary>
        public int BufLenInSamples
        {
            get 
            {
                if (Channels.Count > 0)
                {
                    // Divides the device buffer evenly among the configured channels, using
                    // integer division. A buffer of 1,000,000 values with 3 channels gives 333,333
                    // samples per channel.
                    return (int)_deviceHandle.AIBufferSize / (Channels.Count);
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "NoChannelAdded");
                }
            }
        }

        /// <summary>
        /// AI任务有缓存数据读取。
        /// </summary>
        public ulong AvailableSamples
        {
            get
            {
                // Returns 0 whenever the task is not started, in every mode.
                if (_aiStarted)
                {
                    if (Mode != AIMode.Record)
                    {
                        // The driver reports available samples, transferred samples and the
                        // overrun flag in one call. Only the first value is returned here.
                        _result = JY5113Import.VALDERIX_AI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out tranferSamples, out _overrun);
                        if (_result != 0)
                        {
                            throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                        }
                    }
                    else
                    {
                        // In Record mode the count comes from the preview ring instead of the
                        // driver. Its element count covers all channels, so it is divided down to
                        // samples per channel.
                        _availableSamples = (UInt64)(_circularBuffer.NumOfElement / Channels.Count);   //缓存列表数据
                    }

                    return _availableSamples;

                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 已经传送的数据
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                if (_aiStarted)
                {
                    // Same driver query as AvailableSamples, but its status code is stored and not
                    // checked.
                    _result = JY5113Import.VALDERIX_AI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// AI采集时钟
        /// </summary>
        public AISampleClock SampleClock { get { return _sampleClock; } set { _sampleClock = value; } }

        /// <summary>
        /// AI采集Trigger
        /// </summary>
        public AITrigger Trigger { get; set; }

        /// <summary>
        /// AI采集存盘设置
        /// </summary>
        public AIRecord Record { get;private set; }

        /// <summary>
        /// 禁用AI校准,此设置代表采集下来的模拟输入通道数据的值是否进行校准。
        /// 当禁用校准时，采集下来的数据将是最原始的数据，可以在模拟输入实验中用到
        /// </summary>
        public bool DisableCalibration { get { return _disableCalibration; } set { _disableCalibration = value; } }

        /// <summary>
        /// AI输出信号路由设置
        /// </summary>
        public AISignalExport SignalExport { get; set; }

        /// <summary>
        /// AI高级属性类。
        /// </summary>
        public AIAdvanced Advanced { get; set; }

        /// <summary>
        /// 向电压采样通道列表里添加一个采样通道。
        /// </summary>
        /// <param name="chnId">电压采样通道编号，范围0-31：单端输入选择,0-15：差分输入选择;
        ///                          比如该设备是32单端通道，16差分通道,如果按照RSE模式添加通道,那么chnId范围为0~31;
        ///                          如果按照Differential模式添加通道。那么chnId范围就是0到15;</param>
        /// <param name="rangeLow">电压量程下限,不输入参数采用默认量程。</param>
        /// <param name="rangeHigh">电压量程上限，不输入参数采用默认量程</param>
        /// <param name="terminalCfg">通道输入类型设置：RSE：单端输入；Differential：差分输入。不输入参数采用默认差分类型。</param>
        /// <param name="bandWidth">模拟量输入波形带宽。</param>
        public void AddChannel(int chnId, double rangeLow = -10, double rangeHigh = 10, AITerminal terminalCfg = AITerminal.RSE, AIBandWidth bandWidth = AIBandWidth._80KHz)
        {

            // The channel list is fixed once the task is started. Any change must come before
            // Start or after Stop.
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask Has Started ,can't add any more channels");
            }
            //如果通道号为-1，则表示全通道采集，通道数默认为最大通道数；否则就是任何通道采集；
            if (chnId == -1)
            {
                // An ID of -1 replaces the whole list with every channel the chosen terminal
                // supports. Any channels added earlier are discarded.
                Channels.Clear();
                int count;
                if (terminalCfg == AITerminal.RSE)
                {
                    count = (int)_deviceHandle.SEChannelCount;
                }
                else
                {
                    count = (int)_deviceHandle.DiffChannelCount;
                }
                AIChannel channel;
                for (int i = 0; i < count; i++)
                {
                   channel = new AIChannel(i, rangeLow, rangeHigh, terminalCfg,bandWidth);
                   Channels.Add(channel);
                }
                return;
            }
            // The upper bound depends on the terminal type: DiffChannelCount for Differential,
            // SEChannelCount for RSE. Negative IDs are rejected for both.
            if (chnId < 0 || terminalCfg == AITerminal.Differential && chnId >= _deviceHandle.DiffChannelCount ||
                terminalCfg == AITerminal.RSE && chnId >= _deviceHandle.SEChannelCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Number Parameter Invalid");
            }
            // Duplicates are detected by channel ID alone. The same ID with a different terminal
            // or range is still refused.
            int ch = Channels.FindIndex(delegate(AIChannel t)
            {
                return t.ChannelID == chnId;
            });
            if (ch >= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
            }

            AIChannel chn = new AIChannel(chnId, rangeLow, rangeHigh, terminalCfg,bandWidth);
            Channels.Add(chn);
        }

        /// <summary>
        /// 向电压采样通道列表里添加一组采样通道。
        /// </summary>
        /// <param name="chnsId">电压采样通道编号列表，范围0-31：单端输入选择,0-15：差分输入选择;</param>
        /// <param name="rangeLow">电压量程下限,不输入参数采用默认量程。</param>
        /// <param name="rangeHigh">电压量程上限，不输入参数采用默认量程</param>
        /// <param name="terminalCfg">通道输入类型设置：RSE：单端输入；Differential：差分输入。不输入参数采用默认差分类型。</param>
        /// <param name="bandWidth">模拟量输入波形带宽。</param>
        public void AddChannel(int[] chnsId, double rangeLow = -10, double rangeHigh = 10, AITerminal terminalCfg = AITerminal.RSE, AIBandWidth bandWidth = AIBandWidth._80KHz)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask has started. can't add any more channels");
            }


            // IDs are validated and added one at a time. If an invalid or duplicate ID appears
            // partway through, the channels before it stay in the list.
            foreach (int chnid in chnsId)
            {
                if (chnid < 0 || terminalCfg == AITerminal.Differential && chnid >= _deviceHandle.DiffChannelCount ||
                    terminalCfg == AITerminal.RSE && chnid >= _deviceHandle.SEChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel Number Parameter Invalid");
                }
                int ch = Channels.FindIndex(delegate(AIChannel t)
                {
                    return t.ChannelID == chnid;
                });
                if (ch >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel chn = new AIChannel(chnid, rangeLow, rangeHigh, terminalCfg, bandWidth);
                Channels.Add(chn);
            }
        }

        /// <summary>
        /// 向电压采样通道列表里添加一组采样通道。
        /// </summary>
        /// <param name="chnsId">电压采样通道编号列表，范围0-31：单端输入选择,0-15：差分输入选择;</param>
        /// <param name="rangeLow">电压量程下限列表,长度要与chnsId长度一致。</param>
        /// <param name="rangeHigh">电压量程上限列表，长度要与chnsId长度一致。</param>
        /// <param name="terminalCfg">通道输入类型设置：RSE：单端输入；Differential：差分输入。不输入参数采用默认差分类型。</param>
        /// <param name="bandWidth">模拟量输入波形带宽。</param>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh, AITerminal terminalCfg, AIBandWidth bandWidth)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "AITask has started. can't add any more channels");
            }

            // This overload checks only for duplicates, not the ID range; the driver sees each ID
            // at Start. The range arrays are read at the same index as chnsId, so they must be at
            // least as long.
            for (int i = 0; i < chnsId.Length; i++)
            {
                int ch = Channels.FindIndex(delegate(AIChannel t)
                {
                    return t.ChannelID == chnsId[i];
                });
                if (ch >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel has been added, cannot add again");
                }
                AIChannel chn = new AIChannel(chnsId[i], rangeLow[i], rangeHigh[i], terminalCfg, bandWidth);
                Channels.Add(chn);
            }
        }

        /// <summary>
        ///从AI任务采样通道列表中移除一个通道。
        /// </summary>
        /// <param name="chnId">电压采样通道编号，范围0-31：单端输入选择,0-15：差分输入选择;</param>
        public void RemoveChannel(int chnId)
        {
            if (_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.IncorrectCallOrder, "Aitask started, cannot delete channel");
            }

            // An ID of -1 empties the list instead of removing one channel.
            if (chnId == -1)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AI Channels!");
                Channels.Clear();
                return;
            }

            int i = Channels.FindIndex(delegate(AIChannel t)
            {
                return t.ChannelID == chnId;
            });
           
            // Only the first match is removed. The add methods refuse duplicate IDs, so there is
            // at most one match.
            if (i >= 0)
            {
                Channels.RemoveAt(i);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The input channel number range is incorrect");
            }
        }
        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为电压值。
        /// </summary>
        /// <param name="buf">读取到的电压数值数据</param>
        /// <param name="readDataCount">需要读取的样点数，单通道采样数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;

            // The check uses the total element count, so any shape with at least samplesPerChannel
            // × channel count elements passes. With 4 channels and 500 samples, a [500,4] or a
            // [2000,1] array both pass.
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // The flat staging array is reused between calls and reallocated only when buf's
            // element count changes.
            if (_pBufferDouble == null || _pBufferDouble.Length != buf.Length)
            {
                _pBufferDouble = new double[buf.Length];
            }

            // The driver blocks up to timeout milliseconds and fills the flat staging array. The
            // count it reports is not used here.
            stat = JY5113Import.VALDERIX_AI_ReadData(_deviceHandle.Handle, _pBufferDouble, (UInt32)samplesPerChannel, timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            // BlockCopy copies raw bytes, 8 per double, so the flat sequence fills buf row by row.
            // The whole of buf is overwritten, including any elements past the requested samples.
            System.Buffer.BlockCopy(_pBufferDouble, 0, buf, 0, buf.Length * 8);
           
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为电压值。
        /// 使用这个函数要注意：1、数据缓存一定要大！2、一定要及时读数。如果缓存数据最后会溢出
        /// 3、速度有过很多测试，原理那个字节对齐。具体看测试案例。
        /// </summary>
        /// <param name="buf">读取数据的缓存区指针</param>
        /// <param name="readDataCount">需要读取的样点数，单通道采样数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // No length check is made here. The memory behind buf must hold samplesPerChannel ×
            // channel count doubles.
            stat = JY5113Import.VALDERIX_AI_ReadData(_deviceHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
        }

         /// <summary>
        /// 连续采样模式下读取所有缓存数据，读取到的数据为电压值;主要用于从CircularBuffer读数。如果不主动设置_transferedSamples为0
         /// 那么在数据没有传输完毕的时候默认读取第一次运行数据
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        public void ReadData(ref double[,] buf, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            if (_pBufferDouble == null || _pBufferDouble.Length != buf.Length)
            {
                _pBufferDouble = new double[buf.Length];
            }

            // The per-channel count comes from buf itself. A [1000,4] array with 4 channels asks
            // the driver for 1000 samples per channel.
            stat = JY5113Import.VALDERIX_AI_ReadData(_deviceHandle.Handle, _pBufferDouble, (UInt32)(buf.Length / Channels.Count), timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
            System.Buffer.BlockCopy(_pBufferDouble, 0, buf, 0, buf.Length * 8);
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为电压值。扫描通道只能是1个
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        /// <param name="readDataCount">需要读取的样点数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;

            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid UserDataBuffer");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // The driver writes straight into the caller's array; there is no staging or copy.
            stat = JY5113Import.VALDERIX_AI_ReadData(_deviceHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
        }

        /// <summary>
        /// 连续采样模式下读取所有缓存数据，读取到的数据为电压值; 如果不主动设置_transferedSamples为0
        /// 那么在数据没有传输完毕的时候默认读取第一次运行数据
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        public void ReadData(ref double[] buf, int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // The integer division drops any remainder. A 1001-element buffer with 4 channels
            // reads 250 samples per channel and leaves the last element untouched.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为原始数值。
        /// </summary>
        /// <param name="buf">读取数据的缓存区指针</param>
        /// <param name="readDataCount">需要读取的样点数:单通道采样数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadRawData(ref Int16[,] buf, int samplesPerChannel, int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // The request is refused only when buf's shape is too small in some dimension and its
            // total element count is also short. A [1000,2] buffer with 4 channels and 500 samples
            // is accepted, because 2000 elements are enough.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < samplesPerChannel * Channels.Count)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
                }
            }

            // Raw data is read into a new flat array and then copied byte by byte into buf, in
            // row-major order.
            Int16[] temp = new Int16[samplesPerChannel * Channels.Count];

            ReadRawData(ref temp, samplesPerChannel, timeout);

            // Two bytes are copied per Int16. The copy length comes from temp, so any elements of
            // buf past samplesPerChannel × channel count keep their old values.
            System.Buffer.BlockCopy(temp, 0, buf, 0, temp.Length * sizeof(Int16));

            temp = null;
            System.GC.Collect();
            return;
        }

        /// <summary>
        /// 连续采样模式下读取所有缓存数据，读取到的数据为原始数值。扫描通道只能是1个
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        /// <param name="readDataCount">需要读取的样点数:单通道</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadRawData(ref Int16[,] buf, int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // The row count of buf is taken as the samples per channel, so rows are samples and
            // columns are channels.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为原始数值。
        /// </summary>
        /// <param name="buf">读取数据的缓存区指针</param>
        /// <param name="readDataCount">需要读取的样点数:单通道采样数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadRawData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;

            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }
            // Same rule as the double IntPtr overload: the caller's memory must hold
            // samplesPerChannel × channel count Int16 values.
            stat = JY5113Import.VALDERIX_AI_ReadRawData(_deviceHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为原始数值。扫描通道只能是1个
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        /// <param name="readDataCount">需要读取的样点数:单通道采样数;默认为Buf的长度除通道数。</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadRawData(ref Int16[] buf, int samplesPerChannel, int timeout = 10000)
        {
            int stat = 0;
            UInt32 rdPoints = 0;
            // Unlike the two-dimensional form, this check uses only the flat length.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Buffer Cannot Enough!");
            }
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            stat = JY5113Import.VALDERIX_AI_ReadRawData(_deviceHandle.Handle, buf, (UInt32)samplesPerChannel, timeout, out rdPoints);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
        }

        /// <summary>
        /// 连续采样模式下读取一定数量的样点数，读取到的数据为原始数值。扫描通道只能是1个
        /// </summary>
        /// <param name="buf">读取到的数据</param>
        /// <param name="readDataCount">需要读取的样点数;单通道采样数</param>
        /// <param name="timeout">超时时间，单位毫秒；输入-1时为无限等待</param>
        public void ReadRawData(ref Int16[] buf, int timeout = 10000)
        {
            if (!_aiStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CallError, "AITask Has Not Started");
            }

            // The same integer division applies as in the double convenience overload.
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 单点采样模式下读取指定通道
        /// </summary>
        /// <param name="readValue">读取到的数据</param>
        /// <param name="channel">指定的通道号; 单端16或32通道监测只能读取配置过的物理通道号，差分8或16通道监测可以读取全部通道，但是要转换成真实监测通道</param>
        public void ReadSinglePoint(ref double readValue, int channel)
        {
            int stat = 0;
            double[] pBuf = new double[1];

            // This method serves Single mode only. Other modes throw before the task is touched.
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampeleModeParameterInvalid!");
            }

            if (!_aiStarted)
            {
                // The first read starts the task implicitly, so Start's validation and its
                // exceptions can surface here.
                Start();
            }
            int ch = Channels.FindIndex(delegate(AIChannel t)
            {
                return t.ChannelID == channel;
            });
            // The channel must be in the configured list; otherwise nothing is read and the call
            // throws.
            if (ch >= 0)
            {
                stat = JY5113Import.VALDERIX_AI_ReadSinglePoint(_deviceHandle.Handle, pBuf,channel);
                // readValue is assigned from the buffer before the status is checked, so it
                // changes even when the driver call fails.
                readValue = pBuf[0];
                if (stat != 0)
                {
                    throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "ChannelNumberParameterInvalid!");
            }
           
        }

        /// <summary>
        /// 读取单点模式AI通道数据
        /// </summary>
        /// <param name="readValues">读取数据缓存区，长度为通道数</param>
        public void ReadSinglePoint(ref double[] readValues)
        {
            int stat = 0;
            // readValues must hold at least one value per channel.
            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }


            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SampeleModeParameterInvalid!");
            }

            if (!_aiStarted)
            {
                Start();
            }

            // Passing -1 asks the driver for every configured channel in one call, written into
            // readValues in list order.
            stat = JY5113Import.VALDERIX_AI_ReadSinglePoint(_deviceHandle.Handle, readValues,-1);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }
        }

        /// <summary>
        /// 获取流式存盘任务预览数据
        /// </summary>
        /// <param name="buf">预览获得的数据</param>
        /// <param name="samplesPerChannel">单通道预览数据点数。</param>
        /// <param name="timeout">超时时间;毫秒单位。</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout = 1000)
        {
            // Errors recorded by the record threads are raised here first, before any argument
            // checks.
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

            // Rows must cover the samples and columns the channels. Unlike the read methods, no
            // other shape is accepted.
            if ((buf.GetLength(0) < samplesPerChannel) || (buf.GetLength(1) < Channels.Count))
            {
                JYLog.Print(JYLogLevel.ERROR, "User Buffer Error!Buf.GetLength(0)={0}, Buf.GetLength(1)={1}", buf.GetLength(0), buf.GetLength(1));
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "User cache error! Buffer row = {0}, buffer column = {1}", buf.GetLength(0), buf.GetLength(1));
            }
            DateTime startTime = DateTime.Now;

            int time = timeout;
            while (true)
            {
                bool acquired;
                // The mutex is shared with ReadDataThread. On the first pass the wait gets the
                // full timeout, and later passes get only what is left.
                acquired = _previewBufferLock.WaitOne(time);

                //判断buff是否可以使用，能使用读取数据
                if (!(acquired))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }

                // The whole of buf must be available, not just samplesPerChannel rows. A [1000,4]
                // buffer needs 4000 raw values in the preview ring.
                if ((_circularBuffer.NumOfElement >= buf.Length))
                {
                    //取出原始数值
                    Int16[,] tempBuf = new Int16[buf.GetLength(0), buf.GetLength(1)];

                    _circularBuffer.Dequeue(ref tempBuf, tempBuf.Length);
                    // The lock is released straight after dequeuing, so scaling runs without
                    // blocking the read thread's preview writes.
                    _previewBufferLock.ReleaseMutex();

                    //转换
                    ScaleData(tempBuf, ref buf);
                    tempBuf = null;
                    System.GC.Collect();
                    return;
                }

                //解锁！
                _previewBufferLock.ReleaseMutex();

                //判断是否超时

                time = timeout - (int)(DateTime.Now - startTime).TotalMilliseconds;
                // Elapsed wall-clock time counts against the timeout. When too few samples are
                // ready, the loop releases the lock and retries at once with less time left.
                if (time <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
            }

        }

        /// <summary>
        /// 获取流式存盘任务预览数据的便捷方法，取出全部样点数
        /// </summary>
        /// <param name="buf">预览获得的数据</param>
        /// <param name="timeout">超时时间;毫秒单位。</param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout = 1000)
        {
            // Per-channel count is the element count divided by the number of channels. It is
            // forwarded only for the argument check, because the called method always fills all of
            // buf.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }


        /// <summary>
        /// 获取流式存盘任务预览数据
        /// </summary>
        /// <param name="buf">预览获得的数据</param>
        /// <param name="samplesPerChannel">单通道预览数据点数。</param>
        /// <param name="timeout">超时时间;毫秒单位。</param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout = 1000)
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

            // The flat form checks only the total length.
            if ((buf.Length < samplesPerChannel * Channels.Count))
            {
                JYLog.Print("GetRecordPreviewData:the length of buf is not enough");
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "the length of buf is not enough");
            }


            DateTime startTime = DateTime.Now;

            int time = timeout;
            while (true)
            {
                bool acquired;
                acquired = _previewBufferLock.WaitOne(time);

                //判断buff是否可以使用，能使用读取数据
                if (!(acquired))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }

                // As in the two-dimensional form, the ring must hold buf.Length values before
                // anything is taken.
                if ((_circularBuffer.NumOfElement >= buf.Length))
                {
                    //取出原始数值
                    Int16[] tempBuf = new Int16[buf.Length];

                    _circularBuffer.Dequeue(ref tempBuf, tempBuf.Length);
                    _previewBufferLock.ReleaseMutex();

                    //转换
                    ScaleData(tempBuf, ref buf);
                    tempBuf = null;
                    System.GC.Collect();
                    return;
                }

                //解锁！
                _previewBufferLock.ReleaseMutex();

                //判断是否超时

                time = timeout - (int)(DateTime.Now - startTime).TotalMilliseconds;
                if (time <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.TimeOut, "Number of samples not enough");
                }
            }

        }

        /// <summary>
        /// 获取流式存盘任务预览数据的便捷方法。
        /// </summary>
        /// <param name="buf">预览获得的数据</param>
        /// <param name="timeout">超时时间;毫秒单位。</param>
        public void GetRecordPreviewData(ref double[] buf, int timeout = 1000)
        {
            // Per-channel count is the flat length divided by the number of channels, integer
            // division.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// 流式存盘状态获取方法。
        /// </summary>
        /// <param name="recordedLength">已经写文件数据长度</param>
        /// <param name="recordDone">存盘是否完成，true为完成，false为没有完成</param>
        public void GetRecordStatus(out double recordedLength, out bool recordDone)
        {
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Getrecordstatus() method can only be called in streaming mode");
            }
            
            // Gives the recorded time in seconds: samples per channel written, divided by the
            // stored rate. Writing 250,000 samples at 100 kHz reports 2.5.
            recordedLength = _writeDateLength / (double)(this._adjustedSampleRate);
            // _recordDone is true while recording runs, so it is negated to report completion.
            recordDone = (!this._recordDone);

            // Errors from the record threads surface here, after the out values have been
            // computed.
            _threadException.ReportThreadExceptions();
        }

        /// <summary>
        /// 等待AI完成所有采样点数采样。
        /// </summary>
        /// <param name="timeout">等待完成超时时间;毫秒单位。</param>
        /// <returns>始终返回true</returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            // Returns at once, without waiting and without using timeout.
            return true;
        }

        /// <summary>
        /// AI采集任务启动,用户可在启动前进行AI相关配置。
        /// </summary>
        public void Start()
        {
            int stat = 0;

            // All validation runs before the first driver call, so a bad setting sends nothing to
            // the hardware.
            CheckParam();

            //先配置物理通道到逻辑通道关系
            stat = ConfigChannels();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            //获取通道放大倍数，先配置通道才能获取增益
            stat = GetChannelGain();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            // Each configuration step stops Start at its first nonzero status. The steps already
            // applied to the driver stay applied, and the task is not marked started.
            stat = ConfigMode();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            // Clock configuration must come before the rate step, because an external clock
            // replaces the requested rate that ConfigSampleRate sends.
            stat = ConfigClock();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            stat = ConfigSampleRate();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            stat = ConfigScanRate();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            // The sample count is sent in every mode, not only Finite.
            stat = ConfigSampleToAcquire();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            stat = ConfigTigger();
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            //使能双缓冲模式
            stat = JY5113Import.VALDERIX_AI_SetDSMode(_deviceHandle.Handle, Advanced.DSMode.Enable ? (byte)1 : (byte)0);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }

            // The calibration call's status is stored but not checked.
            stat = JY5113Import.VALDERIX_DisableAICalibration(_deviceHandle.Handle, DisableCalibration);

            // Signal routing is armed before the hardware starts.
            SignalExport.Arm();

            stat = JY5113Import.VALDERIX_AI_Start(_deviceHandle.Handle);
            if (stat != 0)
            {
                throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
            }


            // Record-mode setup happens after the hardware has started. A failure in it must
            // therefore stop the hardware, as the catch below does.
            if (Mode == AIMode.Record)
            {
                _threadException.ClearThreadExceptions();

                // A new mutex is created on each Start. It guards only the preview ring.
                _previewBufferLock = new System.Threading.Mutex();

                // Record buffers are sized from the divided-down SampleRate, not the requested
                // rate. A block is 0.1 s per channel: at 100 kHz that is 10000 samples, so
                // _blockBuffer holds 40000 Int16 values for 4 channels. It is at least one
                // sample, so a rate below 10 Hz still records.
                _recordBlockSize = Math.Max((int)Math.Floor(SampleRate / 10), 1);
                // The preview ring is created for 0.1 s of all channels, and at least one block
                // (40000 values in the example above).
                _circularBuffer = new CircularBufferEx<Int16>(Math.Max((int)(SampleRate * Channels.Count * 0.1), _recordBlockSize * Channels.Count));
                _blockBuffer = new Int16[_recordBlockSize * Channels.Count];

                // The file queue is sized for two seconds of all channels at the divided-down
                // rate. At 100 kHz and 4 channels that is 800,000 values.
                _dataBuffer = new CircularBufferEx<Int16>((int)(SampleRate) * Channels.Count * 2);
                // The record target is in samples per channel, for example 250,000 for 2.5 seconds
                // at 100 kHz. Both threads compare their counts against it in Finite record mode.
                _recordDataLength = (ulong)(SampleRate * Record.Length);
                _writeDateLength = 0;

                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // A file that cannot be created fails Start, so the started hardware is stopped again.
                    SignalExport.Reset();
                    JY5113Import.VALDERIX_AI_Stop(_deviceHandle.Handle);
                    throw;
                }

                this._thdReadData = new Thread(ReadDataThread);
                this._thdWriteDataFile = new Thread(WriteFileThread);

                // Both thread loops run only while this flag is true, so it must be set before
                // either thread starts.
                _recordDone = true;

                // The writer thread starts before the reader, so it is already polling when the
                // first block is queued.
                this._thdWriteDataFile.Start();
                this._thdReadData.Start();
            }


            // The task is marked started only after every step has succeeded. Any exception above
            // leaves the read methods rejecting calls.
            _aiStarted = true;
            // The task is registered with the device under its hash code. Stop removes it under
            // the same key.
            Device.AddRuningTask(this.GetHashCode());
        }

        /// <summary>
        /// 发送软件触发事件
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int stat = 0;
            //如果AI开始后，发送一个软件触发脉冲
            if (_aiStarted)
            {
                // The trigger mode is sent as the argument, so the pulse goes to the start or the
                // reference trigger. Only negative statuses throw, and nothing is sent while the
                // task is stopped.
                stat = JY5113Import.VALDERIX_AI_SendSoftTrigger(_deviceHandle.Handle, (int)Trigger.Mode);
                if (stat < 0)
                {
                    throw new JYDriverException(stat);
                }
            }
        }

        /// <summary>
        /// AI采集任务停止并释放内部资源。
        /// </summary>
        public void Stop()
        {
            int stat = 0;

            // Stop does its work even when the task was never started. The hardware stop call is
            // the only step that depends on _aiStarted.
            SignalExport.Reset();

            Device.RemoveRuningTask(this.GetHashCode());
            if (Mode == AIMode.Record)
            {
                // Clearing the shared flag ends both record loops on their next check.
                this._recordDone = false;
                if (this._thdWriteDataFile != null && this._thdWriteDataFile.IsAlive)
                {
                    // The writer gets up to 30 seconds to drain and close the file before it is
                    // aborted.
                    if (!this._thdWriteDataFile.Join(30000))
                    {
                        //写文件线程为挂起情况下，强制性中断写文件线程。
                        this._thdWriteDataFile.Abort();
                        JYLog.Print(JYLogLevel.DEBUG, "WriteDataFile Thread Exit Abnormally...");
                    }
                }
                if (this._thdReadData != null && this._thdReadData.IsAlive)
                {
                    // The reader is joined with no timeout. Its loop exits on the cleared flag,
                    // and a blocking driver read inside it waits up to its own 10-second timeout.
                    this._thdReadData.Join();
                }
                this._blockBuffer = null;
                this._dataBuffer = null;
                if (this._circularBuffer != null)
                {
                    // The preview ring is emptied but kept, so AvailableSamples in Record mode
                    // reads 0 from it until the next Start replaces it.
                    this._circularBuffer.Clear();
                }
            }
            if (_aiStarted)
            {
                // The flag is cleared before the driver call, so a failing stop still leaves the
                // task marked stopped.
                _aiStarted = false;
                stat = JY5113Import.VALDERIX_AI_Stop(_deviceHandle.Handle);
                if (stat!=0)
                {
                    throw new JYDriverException(stat, SolbeNor.GetErrorCodeMessage(stat));
                }
            }
            // Staging buffers are dropped; ReadData allocates them again when needed.
            _pBufferDouble = null;
            _pBufferShort = null;
            System.GC.Collect();
        }
        /// <summary>
        /// The finalizer is empty; no resources are released on collection.
        /// </summary>
        ~JY5113AITask() 
        {
        }

        #region  Private members 主要供内部调用。


        //动态库声明AnalogInput,记录设备对象。
        private JY5113Device _deviceHandle;

        //AI是否开始
        private bool _aiStarted = false;

        //AI采样开始前获取一次用户缓存
        private double[] _pBufferDouble = null;
        private Int16[] _pBufferShort = null;

        //AI采样开始前获取一次通道增益
        private double[] _channelGain = null;
        //私有变量保存与驱动匹配的参数，供开始任务和更新属性使用
        private char[] channels = null;
        /// <summary>
        /// These arrays hold, at matching indices, the values ConfigChannels passes to the driver.
        /// Each is reused while the channel count is unchanged.
        /// </summary>
        private double[] lowRegion = null;
        private double[] higiRegion = null;
        private int terminal = 0;
        private int bandWidth = 0;
        private List<AIChannel> _channels;

        /// <summary>
        /// The numeric mode code ConfigMode sends to the driver.
        /// </summary>
        private int _mode;

        /// <summary>
        /// Holds the rate last requested, or the external clock's expected rate after ConfigClock.
        /// The SampleRate getter derives the board's achievable rate from it.
        /// </summary>
        private double _adjustedSampleRate;

        /// <summary>
        /// Receives the rate the driver reports back from ConfigSampleRate.
        /// </summary>
        private double _actualSampleRate;
        private Int32 _result = 0;

        private ulong _availableSamples = 0;
        private ulong _transferedSamples = 0;
        private bool _overrun = false;
        /// <summary>
        /// Takes the transferred-sample count when AvailableSamples queries the driver.
        /// </summary>
        private ulong tranferSamples = 0;

        private int _samplesToAcquire;      //设置MODE：PERIODMODE时所需设置的采集点数；
        private AISampleClock _sampleClock;
        /// <summary>
        /// Record target and progress, both in samples per channel. The writer thread updates the
        /// second, and GetRecordStatus reads it.
        /// </summary>
        private ulong _recordDataLength;
        private ulong _writeDateLength;
        private bool _disableCalibration;

        /// <summary>
        /// The preview ring: the read thread fills it and GetRecordPreviewData drains it, both
        /// under _previewBufferLock.
        /// </summary>
        private CircularBufferEx<Int16> _circularBuffer;
        /// <summary>
        /// The file queue between the read thread and the writer thread.
        /// </summary>
        private CircularBufferEx<Int16> _dataBuffer;
        /// <summary>
        /// Holds one block of interleaved raw samples, _recordBlockSize per channel, for each
        /// driver read.
        /// </summary>
        private Int16[] _blockBuffer;

        //异步IO变量;
        private Thread _thdWriteDataFile;
        private Thread _thdReadData;

        private System.Threading.Mutex _previewBufferLock;

        /// <summary>
        /// True while recording runs. Stop, the writer thread at the record target, or a writer
        /// error sets it false, and that ends both threads.
        /// </summary>
        private bool _recordDone = false;
        private FileStream _fs;

        /// <summary>
        /// Samples per channel in one block, fixed at Start to a tenth of a second and at least 1.
        /// </summary>
        private int _recordBlockSize;

        //异步异常管理器
        private JYDriverThreadExceptionManager _threadException;
#endregion


        /// <summary>
        /// Win32 CreateFile import. It returns a SafeFileHandle, which CreateRecordFile wraps in a
        /// FileStream.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern SafeFileHandle CreateFile(
          string fileName, // 文件名
          [MarshalAs(UnmanagedType.U4)] FileAccess fileAccess, // 访问模式（写/读）
          [MarshalAs(UnmanagedType.U4)] FileShare fileShare,  // 共享模式
          IntPtr securityAttributes, // 4.File security or inherit
          [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, // 创建方式
          int flags, // 6.possibilities
          IntPtr template // 7.    
        ); // 8.

        /// <summary>
        /// Handle of the record file. CloseRecordFile closes it after the stream.
        /// </summary>
        SafeFileHandle recordFileHandle;
        #region jy5113AI采集状态自检查。
        private void CheckParam()
        {
            // The channel count must be between 1 and 64.
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The number of channels cannot be less than or equal to 0");
            }
            if (Channels.Count > 64)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The number of channels cannot be greater than 64");
            }
            // The requested rate must be positive and no higher than the device's MaxSampleRate.
            if (_adjustedSampleRate <= 0.0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sampling rate cannot be less than 0");
            }
            if (_adjustedSampleRate > _deviceHandle.MaxSampleRate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Sampling rate exceeds limit");
            }

            if (Mode == AIMode.Finite)
            {
                if (SamplesToAcquire <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Finite mode sampleToAcquire cannot be zero");
                }
                // Finite mode must fit in the device buffer. 1000 samples with 4 channels needs
                // 4000 ≤ AIBufferSize.
                if (SamplesToAcquire * Channels.Count > (long)_deviceHandle.AIBufferSize)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Finite mode sampleToAcquire exceeds limit");
                }
            }

            // An analog trigger source must be one of the configured channels.
            if (Trigger.Type == AITriggerType.Analog)
            {
                int ch = Channels.FindIndex(delegate(AIChannel t)
                {
                    return t.ChannelID == (int)Trigger.Analog.Source;
                });
                if (ch < 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Channel not added, cannot as analog trigger source");
                }
            }

            // Pre-trigger samples are compared with SamplesToAcquire in every mode, not only
            // Finite.
            if ((long)(ulong)(Trigger.PreTriggerSamples) > SamplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The number of pre trigger points cannot be greater than the limited number of acquisition points");
            }
        }
 
        /// <summary>
        /// 配置acquisition的功能参数包括：全局通道量程，差分/单端；逻辑通道；逻辑通道到物理通道的映射；
        /// </summary>
        /// <returns></returns>
        private int ConfigChannels()
        {
            int err = 0;
            // An empty list gives -1 rather than an exception. Start reaches this only after
            // CheckParam has rejected an empty list.
            if (Channels.Count <= 0)
            {
                return -1;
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

            // Bandwidth and terminal are taken from the first channel and sent once for the whole
            // task. Other channels' settings for these two are not sent.
            bandWidth = (int)Channels[0].BandWidth;
            terminal = (int)Channels[0].Terminal;

            for (int i = 0; i < Channels.Count; i++)
            {
                // Each ID is cast to char for the native channel array, in list order, which sets
                // the logical channel order.
                channels[i] = (char)Channels[i].ChannelID;
                lowRegion[i] = Channels[i].RangeLow;
                higiRegion[i] = Channels[i].RangeHigh;

            }

            // The driver gets the count and the three per-channel arrays at matching indices.
            err = JY5113Import.VALDERIX_AI_EnableChannel(_deviceHandle.Handle, (UInt32)Channels.Count, channels, lowRegion, higiRegion, terminal, bandWidth);
            return err;
            
        }

        /// <summary>
        /// 获取物理通道的增益信息
        /// </summary>
        /// <returns></returns>
        private int GetChannelGain()
        {
            if (_channelGain == null || _channelGain.Length != Channels.Count)
            {
                _channelGain = new double[Channels.Count];
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                // The smallest full scale that contains both range ends is chosen. -2..2 gives
                // 2.5, -3..3 gives 5, and -10..8 gives 10. Always returns 0.
                if (Channels[i].RangeLow>=-2.5 && Channels[i].RangeHigh<=2.5)
                {
                     _channelGain[i] = 2.5;
                }
                else if(Channels[i].RangeLow>=-5 && Channels[i].RangeHigh<=5)
                {
                    _channelGain[i] = 5;
                }
                else
                {
                    _channelGain[i] = 10;
                }
            }
            return 0;
        }


        /// <summary>
        /// 配置AnalogInput的Acquisition模式，包括连续采集A，循环采集，有限点数采集，单点采集。
        /// </summary>
        /// <returns></returns>
        private int ConfigMode()
        {
            int err = 0;

            // Continuous and Record both map to driver mode 1. Record differs only in the threads
            // Start adds. Finite is 0 and Single is 2.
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

            err = JY5113Import.VALDERIX_AI_SetMode(_deviceHandle.Handle, (UInt32)_mode);
            return err;
        }

        /// <summary>
        /// 配置AI的intervalaInput，clock依据时钟矩阵路由，当前设备只有取样时钟驱动
        /// </summary>
        /// <returns></returns>
        private int ConfigClock()
        {
            int err = 0;
            // With an external clock, the expected external rate becomes the requested rate. This
            // runs after CheckParam, so the maximum-rate check is not applied to it.
            if (SampleClock.Source == AISampleClockSource.External)
            {
                SampleRate = SampleClock.External.ExpectedRate;
            }
            // The external terminal and expected rate are sent even when the clock source is
            // internal.
            err = JY5113Import.VALDERIX_AI_SetSampleClock(_deviceHandle.Handle,(int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            return err;
        }

        /// <summary>
        /// 配置AI Sample的频率
        /// </summary>
        /// <returns></returns>
        private int ConfigSampleRate()
        {
            int err = 0;

            // The requested rate, not the divided-down getter value, is sent. The driver returns
            // its own actual rate.
            err = JY5113Import.VALDERIX_AI_SetSampleRate(_deviceHandle.Handle, this._adjustedSampleRate, out _actualSampleRate);
            return err;
        }

        /// <summary>
        /// 配置AI Convert clock的频率
        /// </summary>
        /// <returns></returns>
        private int ConfigScanRate()
        {
            int err = 0;
            // The convert rate is set only when it is positive; otherwise nothing is sent and 0 is
            // returned.
            if (Advanced.ConvertRate > 0)
            {
                double actialScanRate;
                err = JY5113Import.VALDERIX_AI_SetScanRate(_deviceHandle.Handle, Advanced.ConvertRate, out actialScanRate);
            }

            return err;
        }
       

        /// <summary>
        /// 配置AI需要采集的数据点数
        /// </summary>
        /// <returns></returns>
        private int ConfigSampleToAcquire()
        {
            int err = 0;
            err = JY5113Import.VALDERIX_AI_SetSamplesToAcquire(_deviceHandle.Handle, (UInt32)SamplesToAcquire);
            return err;
        }

        /// <summary>
        /// 配置AI采集启动触发条件。
        /// </summary>
        /// <returns></returns>
        private int ConfigTigger()
        {
            int err = 0;
            UInt64 tmpTrigNum = (ulong)0;

            // A negative retrigger count is sent as the largest UInt64 value.
            if (Trigger.ReTriggerCount < 0)
            {
                tmpTrigNum = 0xFFFFFFFFFFFFFFFF;
            }
            else
            {
                tmpTrigNum = (UInt64)Trigger.ReTriggerCount;
            }
            // Statuses are combined with OR. Any failure leaves the result nonzero, but two
            // failures can merge into a code that matches neither.
            err |= JY5113Import.VALDERIX_AI_SetReTriggerCount(_deviceHandle.Handle,tmpTrigNum);
            err |= JY5113Import.VALDERIX_AI_SetPreTriggerSamples(_deviceHandle.Handle,Trigger.PreTriggerSamples);

            //设置Start触发和RF触发
            if (Trigger.Mode == AITriggerMode.Start)
            {
                err |= JY5113Import.VALDERIX_AI_SetReferenceTriggerType(_deviceHandle.Handle, 0);
                err |= JY5113Import.VALDERIX_AI_SetStartTriggerType(_deviceHandle.Handle, (int)Trigger.Type);
            }
            else
            {
                err |= JY5113Import.VALDERIX_AI_SetStartTriggerType(_deviceHandle.Handle,0);
                err |= JY5113Import.VALDERIX_AI_SetReferenceTriggerType(_deviceHandle.Handle, (int)Trigger.Type);
            }


            // Immediate triggering needs no source, edge or threshold settings.
            if (Trigger.Type == AITriggerType.Immediate)
            {
                return err;
            }

            //只有硬件触发才能配置其它参数。
            if (Trigger.Mode == AITriggerMode.Start)
            {
                //设置为int开始数字触发
                if (Trigger.Type == AITriggerType.Digital)
                {
                    err |= JY5113Import.VALDERIX_AI_SetDigitalStartTrigger(_deviceHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    //设置模拟边沿触发功能
                    if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogEdgeStartTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                    }

                    //设置模拟迟滞触发功能。
                    else if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogHysteresisStartTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                    }


                    //设置模拟窗口触发功能。
                    else if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Window)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogWindowStartTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                    }
                }
            }
            else
            {
                if (Trigger.Type == AITriggerType.Digital)
                {
                    err |= JY5113Import.VALDERIX_AI_SetDigitalReferenceTrigger(_deviceHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if (Trigger.Type == AITriggerType.Analog)
                {
                    //设置模拟边沿触发功能
                    if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogEdgeReferenceTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Edge.Slope, Trigger.Analog.Edge.Threshold);
                    }

                    //设置模拟迟滞触发功能。
                    else if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogHysteresisReferenceTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Hysteresis.Slope, Trigger.Analog.Hysteresis.HighThreshold, Trigger.Analog.Hysteresis.LowThreshold);
                    }


                    //设置模拟窗口触发功能。
                    else if (Trigger.Analog.Comparator == AIAnalogTriggerComparator.Window)
                    {
                        err |= JY5113Import.VALDERIX_AI_SetAnalogWindowReferenceTrigger(_deviceHandle.Handle, (UInt32)Trigger.Analog.Source, (int)Trigger.Analog.Window.Condition, Trigger.Analog.Window.HighThreshold, Trigger.Analog.Window.LowThreshold);
                    }
                }
            }


            return err;
        }



        /// <summary>
        /// 底层获取采集数据均为原始数据，根据JY5113板卡的电压量程通过公式转化为电压值
        /// </summary>
        /// <param name="originalData"> 原始数据值</param>
        /// <param name="scaleData"> 经过单值数据转化的数值</param>
        private void ScaleData(int[] originalData, ref double[] scaleData)
        {
            // Maps raw values to volts as value / Int32.MaxValue × full scale. The scale comes
            // from the first channel's range and applies to every element.
            if (Channels[0].RangeHigh <= 2.5 && Channels[0].RangeLow >= -2.5)
            { 
                //+2.5V~-2.5V
                for (int i = 0; i < originalData.Length; i++)
                {
                    scaleData[i] = ((double)originalData[i] / Int32.MaxValue) * 2.5;
                }
            }
            else if (Channels[0].RangeHigh <= 5 && Channels[0].RangeLow >= -5)
            {
                //+5V~-5V
                for (int i = 0; i < originalData.Length; i++)
                {
                    scaleData[i] = ((double)originalData[i] / Int32.MaxValue) * 5;
                }
            }
            else
            {
                //+10V~-10V
                for (int i = 0; i < originalData.Length; i++)
                {
                    scaleData[i] = ((double)originalData[i] / Int32.MaxValue) * 10;
                }
            }
        }

        private void ScaleData(int[,] originalData, ref double[,] scaleData)
        {
            for (int i = 0; i < originalData.GetLength(1);i++ )
            {
                // Column i is scaled with the range of channel i, so the column count must not
                // exceed the channel count.
                if (Channels[i].RangeHigh <= 2.5 && Channels[i].RangeLow >= -2.5)
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+2.5V~-2.5V
                        scaleData[j, i] = ((double)originalData[j, i] / Int32.MaxValue) * 2.5;
                    }
                }
                else if (Channels[i].RangeHigh <= 5 && Channels[i].RangeLow >= -5)
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+5V~-5V

                        scaleData[j, i] = ((double)originalData[j, i] / Int32.MaxValue) * 5;
                    }
                }
                else
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+10V~-10V
                        scaleData[j, i] = ((double)originalData[j, i] / Int32.MaxValue) * 10;
                    }
                }
            }

        }

        private void ScaleData(Int16[] originalData, ref double[] scaleData)
        {
            if (Channels[0].RangeHigh <= 2.5 && Channels[0].RangeLow >= -2.5)
            {
                //+2.5V~-2.5V
                for (int i = 0; i < originalData.Length; i++)
                {
                    // Each value becomes value / 32767 × full scale. 16384 in a ±5 V range gives
                    // about 2.5 V.
                    scaleData[i] = ((double)originalData[i] / Int16.MaxValue) * 2.5;
                }
            }
            else if (Channels[0].RangeHigh <= 5 && Channels[0].RangeLow >= -5)
            {
                //+5V~-5V
                for (int i = 0; i < originalData.Length; i++)
                {
                    scaleData[i] = ((double)originalData[i] / Int16.MaxValue) * 5;
                }
            }
            else
            {
                //+10V~-10V
                for (int i = 0; i < originalData.Length; i++)
                {
                    scaleData[i] = ((double)originalData[i] / Int16.MaxValue) * 10;
                }
            }
        }

        private void ScaleData(Int16[,] originalData, ref double[,] scaleData)
        {
            for (int i = 0; i < originalData.GetLength(1); i++)
            {
                // The Int16 two-dimensional form picks a full scale for each column as the Int32
                // one does; GetRecordPreviewData uses this form.
                if (Channels[i].RangeHigh <= 2.5 && Channels[i].RangeLow >= -2.5)
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+2.5V~-2.5V
                        scaleData[j, i] = ((double)originalData[j, i] / Int16.MaxValue) * 2.5;
                    }
                }
                else if (Channels[i].RangeHigh <= 5 && Channels[i].RangeLow >= -5)
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+5V~-5V

                        scaleData[j, i] = ((double)originalData[j, i] / Int16.MaxValue) * 5;
                    }
                }
                else
                {
                    for (int j = 0; j < originalData.GetLength(0); j++)
                    {
                        //+10V~-10V
                        scaleData[j, i] = ((double)originalData[j, i] / Int16.MaxValue) * 10;
                    }
                }
            }

        }

        void rawDataScale(int[] rawData, double[,] scaleData)
        {
            //这个函数设计，将是增益，还有设置缓存去掉Marshal拷贝Extend问题。
            int channelCount = Channels.Count;
            // rawData is interleaved by sample: the value for row s and channel c sits at s ×
            // channelCount + c. Gains come from _channelGain, which GetChannelGain fills at Start.
            int sampleCount = scaleData.GetLength(0);

      
            ParallelOptions parallelOptions = new ParallelOptions(){MaxDegreeOfParallelism= System.Environment.ProcessorCount};

            // Each row is written by one iteration only, so rows can be filled in parallel without
            // locking.
            Parallel.For(0, sampleCount, parallelOptions,
                 sampleIndex => 
                 {
                     int dataIndex = sampleIndex * channelCount;
                     for (int channelIndex = 0; channelIndex < channelCount;channelIndex++ )
                     {
                         scaleData[sampleIndex, channelIndex] = rawData[dataIndex++] / (double)Int32.MaxValue * this._channelGain[channelIndex];
                     }
                 } );


         }

         void rawDataScale(Int16[] rawData, double[,] scaleData)
         {
             //这个函数设计，将是增益，还有设置缓存去掉Marshal拷贝Extend问题。
             int channelCount = Channels.Count;
             int sampleCount = scaleData.GetLength(0);


             ParallelOptions parallelOptions = new ParallelOptions() { MaxDegreeOfParallelism = System.Environment.ProcessorCount };

             // Same interleaved layout and per-channel gain as the Int32 form, with 32767 as the
             // raw full scale.
             Parallel.For(0, sampleCount, parallelOptions,
                  sampleIndex =>
                  {
                      int dataIndex = sampleIndex * channelCount;
                      for (int channelIndex = 0; channelIndex < channelCount; channelIndex++)
                      {
                          scaleData[sampleIndex, channelIndex] = rawData[dataIndex++] / (double)Int16.MaxValue * this._channelGain[channelIndex];
                      }
                  });


         }
         /// <summary>
         /// Reads rawData with the same interleaved index, using the gains GetChannelGain set for
         /// each channel.
         /// </summary>
         void rawDataScale(int[] rawData, double[] scaleData)
         {
             //这个函数设计，将是增益，还有设置缓存去掉Marshal拷贝Extend问题。
             int channelCount = Channels.Count;
             int sampleCount = scaleData.GetLength(0);


             ParallelOptions parallelOptions = new ParallelOptions() { MaxDegreeOfParallelism = System.Environment.ProcessorCount };

             Parallel.For(0, sampleCount, parallelOptions,
                  sampleIndex =>
                  {
                      int dataIndex = sampleIndex * channelCount;
                      for (int channelIndex = 0; channelIndex < channelCount; channelIndex++)
                      {
                          scaleData[sampleIndex] = rawData[dataIndex++] / (double)Int32.MaxValue * this._channelGain[channelIndex];
                      }
                  });


         }

         /// <summary>
         /// Same loop as the Int32 one-dimensional form, with 32767 as the raw full scale.
         /// </summary>
         void rawDataScale(Int16[] rawData, double[] scaleData)
         {
             //这个函数设计，将是增益，还有设置缓存去掉Marshal拷贝Extend问题。
             int channelCount = Channels.Count;
             int sampleCount = scaleData.GetLength(0);


             ParallelOptions parallelOptions = new ParallelOptions() { MaxDegreeOfParallelism = System.Environment.ProcessorCount };

             Parallel.For(0, sampleCount, parallelOptions,
                  sampleIndex =>
                  {
                      int dataIndex = sampleIndex * channelCount;
                      for (int channelIndex = 0; channelIndex < channelCount; channelIndex++)
                      {
                          scaleData[sampleIndex] = rawData[dataIndex++] / (double)Int16.MaxValue * this._channelGain[channelIndex];
                      }
                  });


         }
        #endregion

        #region 用于流式存盘功能调用的线程函数。
        /// <summary>
        /// 读取数据线程函数，主要负责三部分功能：读数、缓存、读文件线程同步。
        /// </summary>
        private void ReadDataThread()
        {
            int stat = 0;
            UInt32 rdPoints = 0;
            UInt64 totalPoints = 0;
            bool exitFlag = true;
            UInt64 availableSamples = 0;
            UInt64 transferedSamples = 0;
            bool overrum = false;

            // The loop ends on its own read error, on reaching the finite target, or when Stop or
            // the writer clears _recordDone.
            while (exitFlag && _recordDone)
            {
                try
                {
                    // The driver status is stored but not checked; only the available count
                    // decides whether to read.
                    stat = JY5113Import.VALDERIX_AI_CheckBufferStatus(_deviceHandle.Handle, out availableSamples, out transferedSamples, out overrum);
                    // A read happens only when at least one full block per channel is available.
                    // Otherwise the thread sleeps 1 ms and polls again.
                    if (availableSamples >= (UInt64)this._recordBlockSize)
                    {
                        // Each read takes exactly one block, with a 10-second timeout, into the
                        // shared block buffer.
                        stat = JY5113Import.VALDERIX_AI_ReadRawData(_deviceHandle.Handle, this._blockBuffer, (UInt32)this._recordBlockSize, 10000, out rdPoints);
                        if (stat != 0)
                        {
                            exitFlag = false;
                            _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "read overrun"));
                        }
                        else if ((ulong)(_dataBuffer.NumOfElement + _recordBlockSize * Channels.Count) < (ulong)(50000000 * Channels.Count))
                        {
                            // The block is queued for the file only if the read succeeded and the
                            // queue stays under 50,000,000 values per channel with it added;
                            // otherwise it is not written.
                            _dataBuffer.Enqueue(this._blockBuffer);
                        }


                        //循环缓存列表有足够空间时才存入预览数据。
                        if (_circularBuffer.CurrentCapacity >= this._blockBuffer.Length)
                        {
                            // Preview data goes in only when the ring has room and the lock is
                            // free within 1 ms. Otherwise this block is skipped for preview, and
                            // recording is unaffected.
                            if (_previewBufferLock.WaitOne(1))
                            {
                                //出列数据存到缓冲区中，供前面GetRecordPreviewData函数调用。
                                _circularBuffer.Enqueue(this._blockBuffer, 0, this._recordBlockSize * Channels.Count);

                                _previewBufferLock.ReleaseMutex();
                            }
                        }

                        // Counts samples per channel read, one block per pass, whether or not the
                        // block was queued.
                        totalPoints = totalPoints + (UInt64)this._recordBlockSize;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1);
                    }

                    // In Finite record mode, reading stops once the count reaches the target. A
                    // 255,000-sample target with 10,000-sample blocks takes 26 reads.
                    if ((int)(Record.Mode) == (int)RecordMode.Finite && totalPoints >= this._recordDataLength)
                    {
                        exitFlag = false;
                    }
                }
                catch (Exception)
                {
                    // Any exception ends the thread. It is stored for the caller to see through
                    // ReportThreadExceptions.
                    exitFlag = false;
                    _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, "wirte overflow, please improve wirte file speed!"));
                }
            }
        }

        /// <summary>
        /// 写文件线程函数，主要负责三部分功能：将数据写文件，判断记录存盘是否完成，更新写入文件的数据点数。
        /// </summary>
        private void WriteFileThread()
        {
            // Holds one block of all channels as bytes: _recordBlockSize × 2 × channel count.
            byte[] tempByteArrayToWriteFile = new byte[this._recordBlockSize * sizeof(Int16) * Channels.Count];


            // The array is pinned so its address stays fixed while _dataBuffer dequeues into it by
            // pointer. The pin is freed after the loop.
            GCHandle pinnedArray = GCHandle.Alloc(tempByteArrayToWriteFile, GCHandleType.Pinned);
            IntPtr pointerToWriteArray = pinnedArray.AddrOfPinnedObject();

            try
            {
            // Both record modes move one block at a time from the queue to the file. Only Finite
            // mode checks the target.
            while (this._recordDone)
            {
                if (Record.Mode == RecordMode.Finite)
                {
                    // In Finite mode, when too few values are queued, the loop checks again
                    // straight away without sleeping.
                    if (this._dataBuffer.NumOfElement >= (this._recordBlockSize * Channels.Count))
                    {
                        _dataBuffer.Dequeue(pointerToWriteArray, 0, this._recordBlockSize * Channels.Count);
                        WriteDataToFile(tempByteArrayToWriteFile, 0, this._recordBlockSize * sizeof(Int16) * Channels.Count);
                        _writeDateLength += (UInt64)this._recordBlockSize;

                        // Reaching the target ends recording for both threads. The count is
                        // clamped to the target, so 26 blocks of 10,000 written for a 255,000
                        // target report 255,000, while the file holds 260,000 samples per channel.
                        if (this._writeDateLength >= this._recordDataLength)
                        {
                            this._recordDone = false;
                            this._writeDateLength = this._recordDataLength;
                        }
                    }
                }
                else
                {
                    if (this._dataBuffer.NumOfElement >= (this._recordBlockSize * Channels.Count))
                    {
                        _dataBuffer.Dequeue(pointerToWriteArray, 0, this._recordBlockSize * Channels.Count);
                        WriteDataToFile(tempByteArrayToWriteFile, 0, this._recordBlockSize * sizeof(Int16) * Channels.Count);
                        _writeDateLength += (UInt64)this._recordBlockSize;
                    }
                    else
                    {
                        // In Continuous record mode, an empty queue makes the writer sleep 10 ms
                        // between checks.
                        System.Threading.Thread.Sleep(10);
                    }
                }

            }
            }
            catch (Exception ex)
            {
                // A write error ends recording for both threads, and the error is passed on to the
                // caller.
                this._recordDone = false;
                _threadException.AppendThreadException(new JYDriverException(JYDriverExceptionPublic.ErrorParam, ex.Message));
            }
            // The file is closed on every exit path from the loop, before the pinned array is
            // released.
            CloseRecordFile();
            pinnedArray.Free();
            tempByteArrayToWriteFile = null;
            System.GC.Collect(2);
        }

        private int CreateRecordFile()
        {
            // Create empties an existing file before recording starts. The share flags let other
            // processes open the file while it is being recorded.
            recordFileHandle = CreateFile(
               Record.FilePath, // 文件名
               FileAccess.Write, // 访问模式（写/读）
               FileShare.Read |
               FileShare.Write |
               FileShare.Delete,  // 共享模式
               IntPtr.Zero, // 4.File security or inherit
               FileMode.Create, // 创建方式
               0, // 6.possibilities
               IntPtr.Zero // 7.    
            ); // 8.

            // The stream takes over the native handle for writing; WriteDataToFile writes through
            // it.
            _fs = new FileStream(recordFileHandle, FileAccess.Write);

            return 0;
        }

        private int WriteDataToFile(byte[] data, int index, int count)
        {
            // A null array is rejected before anything is written.
            if (data == null) throw new ArgumentException("data parameter cannot be null!");

            _fs.Write(data, index, count);

            return 0;
        }

        private int CloseRecordFile()
        {
            // Errors during close are swallowed, so the writer thread always reaches its cleanup.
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

    }

}
