/*
 * Drives a board's analog output. JY5500AOTask gathers channels, mode, rate, trigger, completion
 * state and routing in memory; Start pushes them to the driver in a fixed order and starts output,
 * and Stop undoes it. Scaled values pass through ScaleValue and a reused buffer to become raw
 * 16-bit codes, while raw codes go straight to the driver. Single-point writes made before Start
 * are staged in a small array that Start sends in Single mode; after Start they reach the driver
 * at once. The _aoStarted flag gates channel edits, status queries and the software trigger, and
 * any driver failure becomes a JYDriverException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JYLog;

namespace ZALLENOR
{
    public sealed class JY5500AOTask
    {
        /// <summary>
        /// Found by slot number or board name; its Handle goes into every driver call, and its
        /// clock rate, maximum rate and channel count drive the rate and channel checks.
        /// </summary>
        private JY5500Device _devHandle;
        /// <summary>
        /// Becomes true only after the driver start succeeds and is cleared at the top of Stop;
        /// while it is true, channel edits throw and single-point writes go straight to the driver.
        /// </summary>
        private bool _aoStarted;
        /// <summary>
        /// Raw codes staged by single-point writes made before Start, indexed by position in
        /// Channels rather than by channel ID; Start sends the whole array in Single mode, and
        /// untouched slots stay 0.
        /// </summary>
        private ushort[] _aoWriteSinglePoint = new ushort[4];
        private int _result;
        /// <summary>
        /// These three hold the outputs of the buffer-status query and are overwritten by every
        /// read of AvaliableLenInSamples or TransferedSamples.
        /// </summary>
        private uint _availableSamples;  // uint32
        private UInt64 _transferedSamples;// uint64
        private bool _overrun;
        /// <summary>
        /// Conversion buffer shared by WriteData and WriteRawData(ushort[,]); it is reallocated
        /// only when the incoming length differs, so same-size writes reuse it.
        /// </summary>
        private ushort[] tmpBuf;
        /// <summary>
        /// Arrays that ConfigChannel hands to the driver, reused across Starts as long as the
        /// channel count stays the same.
        /// </summary>
        private char[] channels;
        private double[] lowRegion;
        private double[] highRegion;
        /// <summary>
        /// The rate last given to UpdateRate; ConfigUpdateRate sends this exact value to the
        /// driver, and the getter derives the achievable rate from it.
        /// </summary>
        private double _adjustedUpdateRate;
        private bool _disableCalibration;

        /// <summary>
        /// 获取触发设置
        /// </summary>
        public AOTrigger Trigger { get; set; } = new AOTrigger(AOTriggerType.Immediate);

        /// <summary>
        ///  根据输入的板卡号创建AO对象
        /// </summary>
        /// <param name="slotNum">板卡号</param>
        public JY5500AOTask(int slotNum)
        {
            // A null device means the device could not be opened, so the constructor throws and no
            // task exists without a device.
            _devHandle = JY5500Device.GetInstance((UInt16)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }

            // Defaults are a requested rate of 1,000,000, Single mode, 1000 finite samples, no
            // channels, an immediate trigger, calibration left on and zero output once output
            // completes.
            _adjustedUpdateRate = 1000000;
            Mode = AOMode.Single;
            SamplesToUpdate = 1000;
            Channels = new List<AOChannel>();
            SampleClock = new AOSampleClock();
            Trigger.Type = AOTriggerType.Immediate;
            _disableCalibration = false;
            CompleteState = OutputCompleteState.Zero;
            SignalExport = new AOSignalExport(_devHandle);
        }

        /// <summary>
        /// 根据输入的板卡位置创建AO对象
        /// </summary>
        /// <param name="boardName">板卡位置</param>
        public JY5500AOTask(string boardName)
        {
            // Same defaults as the slot constructor; only the device lookup differs.
            _devHandle = JY5500Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new ZALLENOR.JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }

            _adjustedUpdateRate = 1000000;
            Mode = AOMode.Single;
            SamplesToUpdate = 1000;
            Channels = new List<AOChannel>();
            SampleClock = new AOSampleClock();
            Trigger.Type = AOTriggerType.Immediate;
            SignalExport = new AOSignalExport(_devHandle);
            _disableCalibration = false;
            CompleteState = OutputCompleteState.Zero;
        }

        /// <summary>
        /// 获取通道配置
        /// </summary>
        public List<AOChannel> Channels { get; }

        /// <summary>
        /// 输出模式
        /// </summary>
        public AOMode Mode { get; set; }

        /// <summary>
        /// 输出频率，范围为1 ~ 1000 000 Hz	
        /// </summary>
        public double UpdateRate
        {
            get
            {
                // The rate is quantised to a whole divider of the board clock, with a minimum
                // divider of 35. For example, with a 100,000,000 board clock, a request of 300,000
                // gives div 333 and a result of about 300,300.3, and any request above about
                // 2,857,142.86 is clamped to div 35.
                UInt32 div = (UInt32)Math.Floor(_devHandle.BoardClockRate / _adjustedUpdateRate);
                div = div < 35 ? 35 : div;
                return _devHandle.BoardClockRate / div;
            }

            set
            {
                _adjustedUpdateRate = value;
                // Zero, negative values and anything above the device's single-channel maximum
                // throw InvalidParameter.
                if (_adjustedUpdateRate <= 0 || _adjustedUpdateRate > _devHandle.MaxUpdateRateSingleChannel)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "UpdateRate invalid");
                }
            }
        }

        /// <summary>
        /// 有限采样模式下需要输出的点数
        /// </summary>
        public int SamplesToUpdate { get; set; }

        public int BufLenInSamples
        {
            get
            {
                if (Channels.Count > 0)
                {
                    // The buffer size in samples is split evenly across channels; 0x2000000 is
                    // 33,554,432, so two channels give 16,777,216 each, and with no channels the
                    // property throws.
                    return 0x2000000 / Channels.Count;
                }
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
            }
        }
        public UInt32 AvaliableLenInSamples
        {
            get
            {
                // Before Start there is nothing to query, so 0 is returned without calling the
                // driver.
                if (!_aoStarted)
                {
                    return 0;
                }
                else
                {
                    _result = JY5500Import.ZALLENOR_AO_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    if ((int)TER.ZALLENOR_SUCCESS != _result)
                    {
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                    }
                    // Even when the query itself succeeds, an overrun flag from the driver is
                    // raised as BufferDataDownflow.
                    if (_overrun)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.BufferDataDownflow, "BufferDataDownflow");
                    }
                    return (UInt32)_availableSamples;
                }
            }
        }

        /// <summary>
        /// 停止输出后AO静态保持的输出。	
        /// </summary>
        public OutputCompleteState CompleteState { get; set; }

        /// <summary>
        /// 获取当前转移到FIFO的采样点数
        /// </summary>
        public UInt64 TransferedSamples
        {
            get
            {
                if (_aoStarted)
                {
                    // Runs the same status query as AvaliableLenInSamples but returns only the
                    // transferred count; before Start it returns 0 with no driver call.
                    _result = JY5500Import.ZALLENOR_AO_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 采样时钟配置,只包括同步采集模式下预留的时钟信号作为AO采样时钟的配置
        /// </summary>
        public AOSampleClock SampleClock { get; set; }

        /// <summary>
        /// 禁用自校准操作，每次开始输出前会执行一次自校准，如果不想执行则将此属性设置为true。
        /// </summary>
        public bool DisableCalibration { get { return _disableCalibration; } set { _disableCalibration = value; } }

        /// <summary>
        /// 路由配置
        /// </summary>
        public AOSignalExport SignalExport { get; set; }

        /// <summary>
        /// 获取设备
        /// </summary>
        public JY5500Device Device { get { return _devHandle; } }

        /// <summary>
        /// 添加通道,值得注意的是，连续输出模式下支持的最高频率与单通道和多通道有关。
        /// 输出通道设置成-1代表设备上的AO全部添加到通道里面
        /// </summary>
        /// <param name="chnId">通道号</param>
        /// <param name="rangeLow">量程下限，需匹配物理量程</param>
        /// <param name="rangeHigh">量程上限，需匹配物理量程</param>
        public void AddChannel(int chnId, double rangeLow = -10, double rangeHigh = 10)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // An ID of -1 replaces the whole list with every output channel, each given the same
            // range.
            if (-1 == chnId)
            {
                Channels.Clear();
                int channelCount = 0;
                // For the device IDs listed here the count is fixed at 2; for every other device
                // it comes from AOChannelCount.
                if (21782 == _devHandle.DeviceID || 21782 == _devHandle.DeviceID || 14095 == _devHandle.DeviceID || 14096 == _devHandle.DeviceID)
                {
                    channelCount = 2;
                }
                else
                {
                    channelCount = (int)_devHandle.AOChannelCount;
                }
                for (int i = 0; i < channelCount; i++)
                {
                    AOChannel tmpChannel = new AOChannel(i, rangeLow, rangeHigh);
                    Channels.Add(tmpChannel);
                }
            }
            else
            {
                // A single ID must lie in 0 to AOChannelCount-1, and an ID already in the list is
                // refused rather than updated.
                if (chnId < 0 || chnId >= _devHandle.AOChannelCount)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }
                else
                {
                    int ret = Channels.FindIndex(t => t.ChannelID == chnId);
                    if (ret >= 0)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again");
                    }
                    else
                    {
                        AOChannel tmp = new AOChannel(chnId, rangeLow, rangeHigh);
                        Channels.Add(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// 添加多个的通道
        /// </summary>
        /// <param name="chnsId">通道号</param>
        /// <param name="rangeLow">量程上限，需要匹配物理量程</param>
        /// <param name="rangeHigh">量程上限，需要匹配物理量程</param>
        public void AddChannel(int[] chnsId, double rangeLow = -10, double rangeHigh = 10)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // The whole array is range-checked before anything is added; an empty array makes LINQ
            // Max throw InvalidOperationException.
            if (chnsId.Max() >= _devHandle.AOChannelCount || chnsId.Min() < 0)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            else
            {
                for (int i = 0; i < chnsId.Length; ++i)
                {
                    // Channels are added one by one, so a duplicate found part way leaves the
                    // earlier ones added; an ID repeated inside chnsId also fails, on its second
                    // occurrence.
                    int ret = Channels.FindIndex(t => t.ChannelID == chnsId[i]);
                    if (ret >= 0)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again");
                    }
                    AOChannel tmp = new AOChannel(chnsId[i], rangeLow, rangeHigh);
                    Channels.Add(tmp);
                }
            }
        }

        /// <summary>
        /// 添加多个的通道
        /// </summary>
        /// <param name="chnsId">通道号</param>
        /// <param name="rangeLow">量程下限</param>
        /// <param name="rangeHigh">量程上限</param>
        public void AddChannel(int[] chnsId, double[] rangeLow, double[] rangeHigh)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            if (chnsId.Max() >= _devHandle.AOChannelCount || chnsId.Min() < 0)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.ERROR, "Add Channels Error.");
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            else
            {
                for (int i = 0; i < chnsId.Length; ++i)
                {
                    int ret = Channels.FindIndex(t => t.ChannelID == chnsId[i]);
                    if (ret >= 0)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again");
                    }
                    // Ranges are taken by the same index as the IDs, so both range arrays must be
                    // at least as long as chnsId.
                    AOChannel tmp = new AOChannel(chnsId[i], rangeLow[i], rangeHigh[i]);
                    Channels.Add(tmp);
                }
            }
        }
        /// <summary>
        /// 移除通道
        /// </summary>
        /// <param name="chnId"></param>
        public void RemoveChannel(int chnId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }

            // An ID of -1 empties the list instead of removing one channel.
            if (-1 == chnId)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.DEBUG, "Clear All AO Channels!");
                Channels.Clear();
                return;
            }

            // Removal is by ChannelID, not by list position; an ID that is not present throws.
            int ret = Channels.FindIndex(t => t.ChannelID == chnId);
            if (ret >= 0)
            {
                Channels.RemoveAt(ret);
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
        }

        /// <summary>
        /// 输出数据,已缩放后的二维数组
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void WriteData(double[,] buf, int timeout = 10000)
        {
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // The buffer keeps its size when the sample count repeats, so steady streaming
            // allocates nothing after the first call.
            if (null == tmpBuf || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            for (int j = 0; j < buf.GetLength(1); ++j)
            {
                // Row i is a sample and column j a channel, so tmpBuf comes out sample by sample
                // with channels interleaved, and each column uses its own channel's ScaleValue.
                // For example, 5.0 on a ±10 channel gives 5/10×32767 = 16383.5, which the cast
                // turns into 16383.
                for (int i = 0; i < buf.GetLength(0); ++i)
                {
                    //将double数据变成ushort类型的数据
                    tmpBuf[i * buf.GetLength(1) + j] = (ushort)(1.0 * buf[i, j] / ScaleValue(Channels[j].RangeLow, Channels[j].RangeHigh) * 32767);
                }
            }
            // The converted codes go through the raw ushort[] overload, which sends the whole
            // buffer length.
            WriteRawData(tmpBuf, timeout);
        }

        /// <summary>
        /// 输出数据,已缩放后的数组
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="samplesPerChannel"></param>
        /// <param name="timeout"></param>
        public void WriteData(nint buf, int samplesPerChannel, int timeout = 10000)
        {
            int ret = 0;
            uint writeSamplesPerCh = 0;
            // len counts values across all channels; for example, 500 samples per channel with 2
            // channels gives 1000. The pointer is passed on without any conversion here.
            uint len = (uint)(samplesPerChannel * Channels.Count);
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // Uses the driver's non-raw write entry, unlike the WriteRawData overloads.
            ret = JY5500Import.ZALLENOR_AO_WriteData(_devHandle.Handle, buf, len, timeout, out writeSamplesPerCh);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }
        /// <summary>
        ///输出数据，将double类型的数值已进行缩放的数组 
        /// 输出的数组len长度，需要与通道数combine.cs*sampestowrite，
        /// 当设置时钟频率为100时，相当于10ms传输一次，
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void WriteData(double[] buf, int timeout = 10000)
        {
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            if (null == tmpBuf || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            // The input must already be interleaved (ch0, ch1, … per sample); integer division
            // gives the points per channel, so 9 values over 3 channels give 3 each.
            int pointCountPerCh = buf.Length / Channels.Count;
            for (int i = 0; i < Channels.Count; i++)
            {
                for (int j = 0; j < pointCountPerCh; j++)
                {
                    //数据重组 1 2 3 1 2 3 1 2 3
                    //将double数据变成ushort类型的数据
                    tmpBuf[j * Channels.Count + i] = (ushort)(1.0 * buf[j * Channels.Count + i] / ScaleValue(Channels[i].RangeLow, Channels[i].RangeHigh) * 32767);
                }
            }
            WriteRawData(tmpBuf, timeout);
        }

        /// <summary>
        /// 输出数据原始格式的二维数组
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void WriteRawData(ushort[,] buf, int timeout = 10000)
        {
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            if (null == tmpBuf || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            // BlockCopy copies the bytes in row-major order, so a [samples, channels] array comes
            // out interleaved; the byte count is Length × 2.
            Buffer.BlockCopy(buf, 0, tmpBuf, 0, buf.Length * sizeof(ushort));
            WriteRawData(tmpBuf, timeout);
        }

        /// <summary>
        /// 输出数据,如果为多通道，则为交织存储，依次为ch0 ch1 ch0 ch1 , 输出原数据的数组
        /// 输出的数组len长度，需要与通道数combine.cs*sampestowrite，
        /// </summary>
        /// <param name="buf">传进来多通道的数据，打平的数组</param>
        /// <param name="samplesPerChannel">一条数据代表有多少点，点乘上通道数就是长度</param>
        /// <param name="timeout"></param>
        public void WriteRawData(nint buf, int samplesPerChannel, int timeout = 10000)
        {
            int ret = 0;
            uint writeSamplesPerCh = 0;
            // The driver length is samples per channel times channel count, so the memory behind
            // buf must hold that many ushort values.
            uint len = (uint)(samplesPerChannel * Channels.Count);
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            ret = JY5500Import.ZALLENOR_AO_WriteRawData(_devHandle.Handle, buf, len, timeout, out writeSamplesPerCh);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// ushort类型输出原始数据，len 占据了sampestowrite1 的时间
        /// 输出的数组len长度，需要与通道数combine.cs*sampestowrite，
        /// 当设置时钟频率为100时，相当于10ms传输一次，
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="timeout"></param>
        public void WriteRawData(ushort[] buf, int timeout = 10000)
        {
            int ret = 0;
            uint writeSamplesPerCh = 0;
            // The entire array is sent, so its length must be a whole number of samples times the
            // channel count.
            uint len = (uint)buf.Length;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            ret = JY5500Import.ZALLENOR_AO_WriteRawData(_devHandle.Handle, buf, len, timeout, out writeSamplesPerCh);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// 输出单点数据，所有已添加的通道，输出单点，单位是缩放量
        /// </summary>
        /// <param name="writeValues"></param>
        public void WriteSinglePoint(double[] writeValues)
        {
            int ret = 0;
            // An array shorter than the channel list is refused; extra trailing values are ignored
            // while staging.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (_aoStarted)
            {
                // Passes -1 as the channel, the same value Start uses when it sends the staged
                // point set.
                ret = JY5500Import.ZALLENOR_AO_WriteSinglePoint(_devHandle.Handle, writeValues, -1);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            else
            {
                // Before Start, values are only converted and staged; nothing reaches the hardware
                // until Start in Single mode.
                for (int i = 0; i < Channels.Count; i++)
                {
                    _aoWriteSinglePoint[i] = (ushort)(1.0 * writeValues[i] / ScaleValue(Channels[i].RangeLow, Channels[i].RangeHigh) * 32767);
                }
            }
        }

        /// <summary>
        ///输出单点数据，指定通道的单点输出，单位是缩放量
        /// </summary>
        /// <param name="writeValue"></param>
        /// <param name="channel"></param>
        public void WriteSinglePoint(double writeValue, int channel)
        {
            int ret = 0;
            // The channel is looked up by ID. Before Start the value is staged at its list
            // position; after Start the ID itself goes to the driver.
            int chIndex = Channels.FindIndex(t => t.ChannelID == channel);
            if (chIndex >= 0)
            {
                double[] arg = { writeValue };
                if (_aoStarted)
                {
                    ret = JY5500Import.ZALLENOR_AO_WriteSinglePoint(_devHandle.Handle, arg, channel);
                    if ((int)TER.ZALLENOR_SUCCESS != ret)
                    {
                        throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                    }
                }
                else
                {
                    _aoWriteSinglePoint[chIndex] = (ushort)(1.0 * writeValue / ScaleValue(Channels[chIndex].RangeLow, Channels[chIndex].RangeHigh) * 32767);

                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
            }
        }

        /// <summary>
        /// 输出原始数据的单点数据
        /// </summary>
        /// <param name="writeValues"></param>
        public void WriteRawSinglePoint(ushort[] writeValues)
        {
            int ret = 0;
            // Same length rule as WriteSinglePoint, but the codes are stored or sent without
            // scaling.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (_aoStarted)
            {
                ret = JY5500Import.ZALLENOR_AO_WriteRawSinglePoint(_devHandle.Handle, writeValues, -1);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
            else
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    // Raw codes are staged as given, by position in Channels.
                    _aoWriteSinglePoint[i] = writeValues[i];
                }
            }
        }

        /// <summary>
        /// 输出原始数据的单点数据
        /// </summary>
        /// <param name="writeValue"></param>
        /// <param name="channel"></param>
        public void WriteRawSinglePoint(ushort writeValue, int channel)
        {
            int ret = 0;
            int chIndex = Channels.FindIndex(t => t.ChannelID == channel);
            if (chIndex >= 0)
            {
                ushort[] arg = { writeValue };
                if (_aoStarted)
                {
                    ret = JY5500Import.ZALLENOR_AO_WriteRawSinglePoint(_devHandle.Handle, arg, channel);
                    if ((int)TER.ZALLENOR_SUCCESS != ret)
                    {
                        throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                    }
                }
                else
                {
                    // Staged at the channel's list position, so it pairs with the channel order
                    // Start sends in ConfigChannel.
                    _aoWriteSinglePoint[chIndex] = writeValue;
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid。");
            }
        }

        /// <summary>
        /// 等待buffer里数据送出。
        /// </summary>
        /// <param name="timeout">-1代表一直等待</param>
        /// <returns>箱子里为空则返回ture, 否则返回false</returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            int ret = 0;
            bool isEmpty = false;
            // The driver reports through isEmpty whether the buffer drained; a failing call throws
            // instead of returning false.
            ret = JY5500Import.ZALLENOR_AO_WaitUntilDone(_devHandle.Handle, out isEmpty, timeout);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            return isEmpty;
        }

        /// <summary>
        /// 启动AO任务
        /// </summary>
        public void Start()
        {
            int ret = 0;
            // A second Start while running only logs, leaving the running configuration untouched.
            if (_aoStarted)
            {
                JYLog.JYLog.Print(JYLog.JYLogLevel.DEBUG, "AO已经启动，忽略Start的调用");
                return;
            }

            // Configuration runs in a fixed order before output starts: channels, mode, clock and
            // rate, finite samples, trigger, calibration, complete state, first point. Any step
            // that fails throws before ZALLENOR_AO_Start is reached, so _aoStarted stays false.
            ret = ConfigChannel();
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            ret = ConfigMode();
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            ret = ConfigUpdateRate();  //内部时钟的设置以经在里面初始化
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            ret = ConfigFiniteSamples();
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            ret = ConfigTrigger();
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // The DisableCalibration flag is passed as is, so true turns calibration off for this
            // start.
            ret = JY5500Import.ZALLENOR_DisableAOCalibration(_devHandle.Handle, _disableCalibration);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // The completion state is sent as its enum's integer value.
            ret = JY5500Import.ZALLENOR_AO_SetOutputCompleteState(_devHandle.Handle, (int)CompleteState);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }

            // In Single mode the staged codes, including zeros for channels never written, go out
            // before output starts.
            if (AOMode.Single == Mode)
            {
                ret = JY5500Import.ZALLENOR_AO_WriteRawSinglePoint(_devHandle.Handle, _aoWriteSinglePoint, -1);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }

            // Routes are armed after every setting is applied; a failure here throws before the
            // driver start.
            SignalExport.Arm();

            ret = JY5500Import.ZALLENOR_AO_Start(_devHandle.Handle);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
            else
            {
                _aoStarted = true;
                // The task is registered with the device under its hash code, and Stop removes it
                // with the same key.
                Device.AddRuningTask(this.GetHashCode());
            }
        }

        /// <summary>
        ///软件触发 ZALLENOR_SUCCESS代表软件触发成功，否则失败
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int ret = 0;
            // Before Start the call does nothing and raises no error.
            if (_aoStarted)
            {
                ret = JY5500Import.ZALLENOR_AO_SendSoftTrigger(_devHandle.Handle);
                if ((int)TER.ZALLENOR_SUCCESS != ret)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
                }
            }
        }

        /// <summary>
        /// 停止AO
        /// </summary>
        public void Stop()
        {
            int ret = 0;
            // The task is marked stopped and unregistered before the hardware stop. If
            // ZALLENOR_AO_Stop fails, the task still counts as stopped.
            _aoStarted = false;
            Device.RemoveRuningTask(this.GetHashCode());
            // If Reset throws, ZALLENOR_AO_Stop is never reached, even though the flag and
            // registration are already cleared.
            SignalExport.Reset();

            ret = JY5500Import.ZALLENOR_AO_Stop(_devHandle.Handle);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret));
            }
        }

        /// <summary>
        /// The finalizer only writes a log line.
        /// </summary>
        ~JY5500AOTask()
        {
            JYLog.JYLog.Print("deconstructror calling...");
        }
        /// <summary>
        /// Sends the channel list to the driver as three parallel arrays in Channels order; with no
        /// channels it throws instead of returning a code.
        /// </summary>
        private int ConfigChannel()
        {
            int ret = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }
            // Each array is reallocated only when the channel count changes.
            if (channels == null || channels.Length != Channels.Count)
            {
                channels = new char[Channels.Count];
            }
            if (lowRegion == null || lowRegion.Length != Channels.Count)
            {
                lowRegion = new double[Channels.Count];
            }
            if (highRegion == null || highRegion.Length != Channels.Count)
            {
                highRegion = new double[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; ++i)
            {
                // Each channel ID is carried as a char in the array passed to the driver.
                channels[i] = (char)Channels[i].ChannelID;
                lowRegion[i] = Channels[i].RangeLow;
                highRegion[i] = Channels[i].RangeHigh;
            }

            // The count and all three arrays describe the same channels in the same order.
            ret = JY5500Import.ZALLENOR_AO_EnableChannel(_devHandle.Handle, (uint)Channels.Count, channels, lowRegion, highRegion);
            return ret;
        }

        private int ConfigClock()
        {
            return JY5500Import.ZALLENOR_AO_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
        }

        private int ConfigUpdateRate()
        {
            int ret = 0;
            double actualRate = 0;
            // A failure setting the sample clock is returned before the rate is set. The achieved
            // rate is discarded here; UpdateRate works it out on its own.
            ret = JY5500Import.ZALLENOR_AO_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            if ((int)TER.ZALLENOR_SUCCESS != ret)
            {
                return ret;
            }
            return JY5500Import.ZALLENOR_AO_SetUpdateRate(_devHandle.Handle, _adjustedUpdateRate, out actualRate);
        }

        private int ConfigMode()
        {
            uint tmpMode = 0;
            // The mode enum is cast to int and then to uint for the driver.
            tmpMode = (uint)(int)Mode;
            return JY5500Import.ZALLENOR_AO_SetMode(_devHandle.Handle, tmpMode);
        }

        private int ConfigFiniteSamples()
        {
            return JY5500Import.ZALLENOR_AO_SetSamplesToUpdate(_devHandle.Handle, (uint)SamplesToUpdate);
        }

        private int ConfigTrigger()
        {
            int ret = 0;
            // The start trigger type is always set first.
            ret = JY5500Import.ZALLENOR_AO_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
            // Immediate and software triggers need no digital source, so the type result is
            // returned alone.
            if ((AOTriggerType.Immediate == Trigger.Type) || (AOTriggerType.Soft == Trigger.Type))
            {
                return ret;
            }
            // The two results are ORed, so a failure from either call gives a nonzero result,
            // which Start treats as an error.
            ret |= JY5500Import.ZALLENOR_AO_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
            return ret;
        }

        /// <summary>
        /// Picks the full-scale value used to turn volts into codes. For example, -5..5 or 0..5
        /// give 5, while -10..10 or -5..10 give 10.
        /// </summary>
        private double ScaleValue(double lowRegion, double highRegion)
        {
            double scale = 10.0;
            // Only when both bounds fit within ±5 is the 5 V scale chosen; every other range falls
            // back to 10.
            if (lowRegion >= -5.00 && highRegion <= 5.0)
            {
                scale = 5.0;
            }
            else
            {
                scale = 10.0;
            }
            return scale;
        }

    }

    /// <summary>
    /// Plain holder for one output channel's ID and range; ConfigChannel reads it at each Start, so
    /// range changes made before Start take effect.
    /// </summary>
    public sealed class AOChannel
    {
        /// <summary>
        /// 通道号
        /// </summary>
        public int ChannelID { get; private set; }
        /// <summary>
        /// 量程下限
        /// </summary>
        public double RangeLow { get; set; }
        /// <summary>
        /// 量程上限
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// Internal, so channels are created only through AddChannel.
        /// </summary>
        internal AOChannel(int channelId, double rangeLow, double rangeHigh)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
        }
    }


}
