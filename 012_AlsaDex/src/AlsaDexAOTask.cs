/*
 * Runs analog output on the card in the given slot. Channels, mode, update rate, sample count and
 * trigger are kept in the task and sent to the driver together in Start. Start then starts the
 * output and registers the task with the device under its hash code; Stop clears both. Channel
 * changes throw once started. WriteData passes sample buffers through a pinned pointer.
 * WriteSinglePoint writes at once while running, and otherwise keeps a copy that Start writes in
 * Single mode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlsaDex
{
    /// <summary>
    /// 模拟输出任务. Properties go to the card in Start; Single mode writes each point at once while
    /// running, and before Start keeps the values for Start to write.
    /// </summary>
    public sealed class AlsaDexAOTask
    {
        #region 字段
        private readonly AlsaDexDevice _devHandle;
        /// <summary>
        /// Set only after AO_Start succeeds and cleared by Stop. It blocks channel changes and
        /// decides whether WriteSinglePoint and SendSoftwareTrigger reach the driver.
        /// </summary>
        private bool _aoStarted;
        private double _updateRate;
        /// <summary>
        /// Null until WriteSinglePoint is called before Start, and never cleared afterwards. A
        /// later Start in Single mode writes these values again.
        /// </summary>
        private double[] _singlePointValues;
        /// <summary>
        /// Parallel arrays handed to AO_EnableChannel, one entry per channel in list order.
        /// </summary>
        private char[] _channels;
        private double[] _lowRegion;
        private double[] _highRegion;
        #endregion

        #region 属性
        /// <summary>
        /// The slot number is cast to ushort. UpdateRate goes through its setter here, so a device
        /// whose MaxUpdateRate is below 1e6 makes the constructor throw.
        /// </summary>
        public AlsaDexAOTask(int slotNum)
        {
            _devHandle = AlsaDexDevice.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            Channels = new List<AOChannel>();
            Mode = AOMode.Single;
            UpdateRate = 1e6;
            SamplesToUpdate = 1000;
            Trigger = new AOTrigger();
        }

        public List<AOChannel> Channels { get; }

        public AOMode Mode { get; set; }

        public double UpdateRate
        {
            get { return _updateRate; }
            set
            {
                // Accepts rates in (0, MaxUpdateRate]: 0 or a negative value throws, while exactly
                // MaxUpdateRate is kept.
                if (value <= 0 || value > _devHandle.MaxUpdateRate)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UpdateRateParameterInvalid, "UpdateRateParameterInvalid");
                }
                _updateRate = value;
            }
        }

        /// <summary>
        /// 有限输出模式下每通道的输出点数
        /// </summary>
        public int SamplesToUpdate { get; set; }

        public AOTrigger Trigger { get; set; }

        public AlsaDexDevice Device
        {
            get { return _devHandle; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 添加一个模拟输出通道。
        /// </summary>
        /// <param name="chnId">通道号，-1 表示全部通道</param>
        public void AddChannel(int chnId, double rangeLow = -10, double rangeHigh = 10)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            // -1 replaces the whole list with channels 0 to AOChannelCount-1, all with the given
            // range. Channels added before, and their ranges, are dropped.
            if (chnId == -1)
            {
                Channels.Clear();
                for (int i = 0; i < _devHandle.AOChannelCount; i++)
                {
                    Channels.Add(new AOChannel(i, rangeLow, rangeHigh));
                }
                return;
            }
            // A single id must lie in [0, AOChannelCount) and not be in the list yet. With 4
            // channels, ids 4 and -2 throw, and so does adding channel 1 twice.
            if (chnId < 0 || chnId >= _devHandle.AOChannelCount || Channels.Exists(t => t.ChannelID == chnId))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            Channels.Add(new AOChannel(chnId, rangeLow, rangeHigh));
        }

        /// <summary>
        /// 移除通道，-1 表示全部通道。
        /// </summary>
        public void RemoveChannel(int chnId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.TaskHasStartedCannotPerformTheSetOperation, "TaskHasStartedCannotPerformTheSetOperation");
            }
            if (chnId == -1)
            {
                Channels.Clear();
                return;
            }
            // Unlike the digital tasks, removing an id that is not in the list throws.
            int index = Channels.FindIndex(t => t.ChannelID == chnId);
            if (index < 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            Channels.RemoveAt(index);
        }

        /// <summary>
        /// 写入多通道输出数据，buf 的行为采样点、列为通道。
        /// </summary>
        public void WriteData(double[,] buf, int timeout = 10000)
        {
            // Length of a 2D array counts every element: 1000 rows by 2 channels passes 2000, the
            // total number of values over all channels.
            WritePinned(buf, buf.Length, timeout);
        }

        /// <summary>
        /// 写入按通道交错存放的输出数据。
        /// </summary>
        public void WriteData(double[] buf, int timeout = 10000)
        {
            WritePinned(buf, buf.Length, timeout);
        }

        private void WritePinned(Array buf, int length, int timeout)
        {
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
            }
            uint written;
            // The driver takes scaled writes only through a pointer, so the array is pinned for
            // the call.
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                int result = AlsaDexImport.AlsaDex_AO_WriteData(_devHandle.Handle, handle.AddrOfPinnedObject(), (uint)length, timeout, out written);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            finally
            {
                // Freed in finally so the array is unpinned even when the driver call fails or the
                // error exception is thrown.
                handle.Free();
            }
        }

        /// <summary>
        /// 单点输出，每个通道一个值，按通道列表顺序。
        /// </summary>
        public void WriteSinglePoint(double[] writeValues)
        {
            // A shorter array throws. A longer one is accepted and passed or stored whole.
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (_aoStarted)
            {
                int result = AlsaDexImport.AlsaDex_AO_WriteSinglePoint(_devHandle.Handle, writeValues, -1);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
            else
            {
                // Cloned so that later changes the caller makes to its own array do not change
                // what Start writes.
                _singlePointValues = (double[])writeValues.Clone();
            }
        }

        public bool WaitUntilDone(int timeout = -1)
        {
            bool isDone;
            // Returns the driver's done flag; the timeout, -1 by default, is passed through
            // unchanged.
            int result = AlsaDexImport.AlsaDex_AO_WaitUntilDone(_devHandle.Handle, out isDone, timeout);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            return isDone;
        }

        /// <summary>
        /// 使AO任务开始执行：依次配置通道、模式、更新率、点数、触发，然后启动。
        /// </summary>
        public void Start()
        {
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded");
            }
            // New arrays only when the channel count changed; otherwise the old ones are
            // overwritten in place.
            if (_channels == null || _channels.Length != Channels.Count)
            {
                _channels = new char[Channels.Count];
                _lowRegion = new double[Channels.Count];
                _highRegion = new double[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // Each channel id is narrowed to a char, the element type of the driver's channel
                // array.
                _channels[i] = (char)Channels[i].ChannelID;
                _lowRegion[i] = Channels[i].RangeLow;
                _highRegion[i] = Channels[i].RangeHigh;
            }
            double actualUpdateRate;
            // Every setup call runs even after one fails, and their results are ORed. Any nonzero
            // result throws before AO_Start, with the combined bits as the code, so the card is
            // never started on a failed setup.
            int result = AlsaDexImport.AlsaDex_AO_EnableChannel(_devHandle.Handle, (uint)Channels.Count, _channels, _lowRegion, _highRegion);
            result |= AlsaDexImport.AlsaDex_AO_SetMode(_devHandle.Handle, (uint)Mode);
            result |= AlsaDexImport.AlsaDex_AO_SetUpdateRate(_devHandle.Handle, _updateRate, out actualUpdateRate);
            result |= AlsaDexImport.AlsaDex_AO_SetSamplesToUpdate(_devHandle.Handle, (uint)SamplesToUpdate);
            result |= AlsaDexImport.AlsaDex_AO_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
            // Source and edge are sent only for a digital trigger; other trigger types use just
            // the type.
            if (Trigger.Type == AOTriggerType.DigitalTrigger)
            {
                result |= AlsaDexImport.AlsaDex_AO_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
            }
            // Values given to WriteSinglePoint before Start are written before the output starts.
            if (Mode == AOMode.Single && _singlePointValues != null)
            {
                result |= AlsaDexImport.AlsaDex_AO_WriteSinglePoint(_devHandle.Handle, _singlePointValues, -1);
            }
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = AlsaDexImport.AlsaDex_AO_Start(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // The flag and the device registration happen only after a successful start, so a
            // Start that throws leaves the task not started.
            _aoStarted = true;
            // The task's hash code is its key with the device; Stop removes the same key.
            Device.AddRuningTask(GetHashCode());
        }

        public void SendSoftwareTrigger()
        {
            // Does nothing on a task that is not started.
            if (_aoStarted)
            {
                int result = AlsaDexImport.AlsaDex_AO_SendSoftTrigger(_devHandle.Handle);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        public void Stop()
        {
            // The flag and the registration are cleared before the driver stop. If AO_Stop returns
            // an error and this throws, the task already counts as stopped. A task that was never
            // started still calls the driver.
            _aoStarted = false;
            Device.RemoveRuningTask(GetHashCode());
            int result = AlsaDexImport.AlsaDex_AO_Stop(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }
        #endregion
    }

    public sealed class AOChannel
    {
        public int ChannelID { get; private set; }

        public double RangeLow { get; set; }

        public double RangeHigh { get; set; }

        public AOChannel(int channelId, double rangeLow, double rangeHigh)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
        }
    }

    public sealed class AOTrigger
    {
        /// <summary>
        /// Defaults to starting immediately, with a digital settings object already in place.
        /// </summary>
        public AOTriggerType Type { get; set; } = AOTriggerType.NoneTrigger;

        public AODigitalTrigger Digital { get; set; } = new AODigitalTrigger();
    }

    public sealed class AODigitalTrigger
    {
        public AODigitalTriggerSource Source { get; set; }

        public AODigitalTriggerEdge Edge { get; set; }
    }
}
