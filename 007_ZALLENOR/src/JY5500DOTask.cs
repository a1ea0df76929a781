/*
 * Drives a digital output task on one device: a constructor looks up the device by slot or board
 * name, the caller fills Channels with ports and sets mode, rate, trigger and completion state,
 * and Start pushes that configuration to the driver in a fixed order before starting output.
 * Output then takes one of two forms. Static values go through WriteSinglePoint, which caches them
 * per port and reaches the hardware only while the task runs. Buffered samples go through
 * WriteData, which packs each port's byte into its own 8-bit lane of a uint per sample. The order
 * of Channels decides where each port's values sit in the cache and in the input arrays. _isStart,
 * set by Start and cleared by Stop, gates the calls that need a running task.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALLENOR
{
    public sealed class JY5500DOTask
    {
        /// <summary>
        /// Obtained once in the constructor; every driver call in this class goes through its
        /// Handle.
        /// </summary>
        private JY5500Device _devHandle;
        /// <summary>
        /// Receives the rate the driver reports back from ZALLENOR_DO_SetUpdateRate during
        /// ConfigSampleRate.
        /// </summary>
        private double _actualUpdateRate;
        /// <summary>
        /// Result code, sample counts and overrun flag below are all refreshed together by
        /// ZALLENOR_DO_CheckBufferStatusEx in the two status properties.
        /// </summary>
        private int _result;
        private uint _availableSamples;
        private ulong _transferedSamples;
        private bool _overrun;
        /// <summary>
        /// True only after Start has finished every step; Stop clears it first. While false,
        /// TransferedSamples returns 0, SendSoftwareTrigger does nothing and WriteSinglePoint only
        /// updates the cache.
        /// </summary>
        private bool _isStart;
        /// <summary>
        /// Scratch buffer shared by the byte overloads of WriteData; it is reallocated only when
        /// its length differs from the requested sample count, so repeated writes of the same size
        /// reuse it.
        /// </summary>
        private uint[] orignalData;
        /// <summary>
        /// Requested rate, defaulting to 10000; it is sent to the driver as-is, while the
        /// UpdateRate getter derives the achievable rate from it.
        /// </summary>
        private double _adjustedUpdateRate;
        /// <summary>
        /// Holds one port's points for the per-port WriteSinglePoint call.
        /// </summary>
        byte[] _writeSinglePoint = new byte[ZALLENOR_DO_Define.PointNumPerPort];
        /// <summary>
        /// Cache of every configured port's points, indexed by position in Channels times
        /// PointNumPerPort plus line; it persists between calls, so values written before Start are
        /// what Start sends in Single mode.
        /// </summary>
        byte[] _writeAllPoint = new byte[48];

        /// <summary>
        /// Opens the device by slot number and applies defaults: 1000 samples, immediate trigger,
        /// Single mode and zero output on completion.
        /// </summary>
        public JY5500DOTask(int slotNum)
        {

            _devHandle = JY5500Device.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<DOChannel>();
            _adjustedUpdateRate = 10000;
            SamplesToUpdate = 1000;
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            // Bound to the same device; Start arms it and Stop resets it.
            SignalExport = new DOSignalExport(_devHandle);
            Mode = DOMode.Single;
            CompleteState = OutputCompleteState.Zero;
        }


        /// <summary>
        /// Same defaults as the slot constructor, but the device is found by board name.
        /// </summary>
        public JY5500DOTask(string boardName)
        {
            _devHandle = JY5500Device.GetInstance(boardName);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
            }
            Channels = new List<DOChannel>();
            _adjustedUpdateRate = 10000;
            SamplesToUpdate = 1000;
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            SignalExport = new DOSignalExport(_devHandle);
            Mode = DOMode.Single;
            CompleteState = OutputCompleteState.Zero;
        }

        public List<DOChannel> Channels { get; private set; }
        public DOMode Mode { get; set; }
        /// <summary>
        /// The getter returns the rate the board clock can actually divide down to, not the
        /// requested one: n = floor(BoardClockRate / requested), result = BoardClockRate / n. With
        /// a 100 MHz clock and 30000 requested, n = 3333 and about 30003.0 is returned.
        /// </summary>
        public double UpdateRate
        {
            get
            {
                uint n = (uint)System.Math.Floor(_devHandle.BoardClockRate / _adjustedUpdateRate);

                return _devHandle.BoardClockRate / n;
            }
            set
            {
                _adjustedUpdateRate = value;
                if (_adjustedUpdateRate <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "UpdateRate cannot less than or equal to 0");
                }
            }
        }
        /// <summary>
        /// Sent to the driver by ConfigSampleToAcquire during Start.
        /// </summary>
        public int SamplesToUpdate { get; set; }
        /// <summary>
        /// 用于设置和获取采样时钟采集数据属性。
        /// </summary>
        public DOSampleClock SampleClock { get; set; }

        /// <summary>
        /// 用于获取设备缓冲区大小属性。
        /// </summary>
        public int BufLenInSamples
        {
            // Computed from PointNumPerPort rather than queried from the driver.
            get { return ZALLENOR_DO_Define.PointNumPerPort * 2 * 1024 * 1024; }
        }

        /// <summary>
        /// 用于获取可用数据长度属性。
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // A non-zero driver result throws with the driver's message. An overrun throws
                // BufferDataDownflow even when the count itself was read successfully.
                _result = JY5500Import.ZALLENOR_DO_CheckBufferStatusEx(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                if (_result != 0)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
                if (_overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.BufferDataDownflow, "BufferDataDownflow");
                }
                return _availableSamples;
            }
        }

        /// <summary>
        /// 用于获取传输样本数属性。
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Before Start or after Stop this returns 0 without calling the driver. While
                // running, neither the result code nor the overrun flag raises an exception here,
                // unlike AvaliableLenInSamples.
                if (_isStart)
                {
                    _result = JY5500Import.ZALLENOR_DO_CheckBufferStatusEx(_devHandle.Handle,out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 获得和设置DO任务完成后的输出状态。
        /// </summary>
        public OutputCompleteState CompleteState { get; set; }
        /// <summary>
        /// 用于配置DO Task的触发属性，包括触发类型和触发参数。
        /// </summary>
        public DOTrigger Trigger { get; set; }
        /// <summary>
        /// 用于配置和获取DO Task信号发送属性。
        /// </summary>
        public DOSignalExport SignalExport { get; set; }

        /// <summary>
        /// 提供和设备底层交互的功能,非必须使用。
        /// </summary>
        public JY5500Device Device { get { return _devHandle; } }


        /// <summary>
        /// 添加Channel。
        /// 传入-1时，配置当前设备支持的所有通道
        /// </summary>
        public void AddChannel(int portNum)
        {
            // Accepts -1 or one of Port0 to Port5; anything else throws before the list is
            // touched.
            if (((portNum != -1) &&
                (portNum != ZALLENOR_DO_Define.Port0)) &&
                (portNum != ZALLENOR_DO_Define.Port1) &&
                (portNum != ZALLENOR_DO_Define.Port2) &&
                (portNum != ZALLENOR_DO_Define.Port3) &&
                (portNum != ZALLENOR_DO_Define.Port4) &&
                (portNum != ZALLENOR_DO_Define.Port5))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            // -1 discards any channels already added and replaces them with ports numbered from 0
            // up to the count the device model supports.
            if (portNum == -1)
            {
                Channels.Clear();
                int nPort = 0;
                // The listed device IDs get six ports or three; any unlisted ID falls back to
                // three.
                switch (_devHandle.DeviceID)
                {
                    case 14090:
                    case 14091:
                    case 21776:
                    case 21777:
                    case 46352:
                    case 46353:
                        nPort = 6;
                        break;
                    case 14095:
                    case 14096:
                    case 21781:
                    case 21782:
                    case 46357:
                    case 46358:
                        nPort = 3;
                        break;
                    default:
                        nPort = 3;
                        break;
                }
                for (int ii = 0; ii < nPort; ii++)
                {
                    Channels.Add(new DOChannel(ii));
                }
            }
            else
            {
                // Adding a port that is already present is silently ignored, so the list never
                // holds duplicates.
                if (Channels.FindIndex(t => t.PortNum == portNum) >= 0)
                    return;
                Channels.Add(new DOChannel(portNum));
            }
        }

        /// <summary>
        /// 添加Channel。
        /// </summary>
        public void AddChannel(int[] portsNum)
        {
            // Unlike the single-port overload, -1 is rejected here. Entries are checked one at a
            // time, so an invalid entry throws after the earlier valid ones have already been
            // added.
            for (int i = 0; i < portsNum.Length; i++)
            {
                if (((portsNum[i] != ZALLENOR_DO_Define.Port0) &&
                (portsNum[i] != ZALLENOR_DO_Define.Port1) &&
                (portsNum[i] != ZALLENOR_DO_Define.Port2) &&
                 (portsNum[i] != ZALLENOR_DO_Define.Port3) &&
                 (portsNum[i] != ZALLENOR_DO_Define.Port4) &&
                 (portsNum[i] != ZALLENOR_DO_Define.Port5)))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
                }
                if (Channels.FindIndex(t => t.PortNum == portsNum[i]) < 0)
                {
                    Channels.Add(new DOChannel(portsNum[i]));
                }
            }
        }


        /// <summary>
        /// 删除Channel。传入-1时，则删除添加的所有通道。
        /// </summary>
        public void RemoveChannel(int portNum)
        {
            // -1 clears every channel. A valid port that was never added is ignored without error.
            if (((portNum != -1) &&
                (portNum != ZALLENOR_DO_Define.Port0) &&
                (portNum != ZALLENOR_DO_Define.Port1) &&
                (portNum != ZALLENOR_DO_Define.Port2) &&
                (portNum != ZALLENOR_DO_Define.Port3) &&
                (portNum != ZALLENOR_DO_Define.Port4) &&
                (portNum != ZALLENOR_DO_Define.Port5)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            if (portNum == -1)
            {
                Channels.Clear();
            }
            else
            {
                int ii = Channels.FindIndex(t => t.PortNum == portNum);
                if (ii >= 0)
                {
                    Channels.RemoveAt(ii);
                }
            }
        }

        /// <summary>
        /// 调用驱动接口。
        /// </summary>
        public void Start()
        {
            // Configuration must precede ZALLENOR_DO_Start. Each step throws with the driver's error
            // code, so a failure stops the sequence at that step.
            int nResult = 0;
            nResult = ConfigChannels();
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            nResult = ConfigMode();
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            nResult = ConfigSampleRate();
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            nResult = ConfigSampleToAcquire();
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            nResult = ConfigTigger();
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            nResult = JY5500Import.ZALLENOR_DO_SetOutputCompleteState(_devHandle.Handle, (int)CompleteState);
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            // Export signals are armed before output starts so they are ready when the task
            // begins.
            SignalExport.Arm();
            // In Single mode the cached values for all configured ports are written with port -1,
            // so outputs start at whatever WriteSinglePoint stored before Start, or all zeros if
            // nothing was stored.
            if (Mode == DOMode.Single)
            {
                nResult = JY5500Import.ZALLENOR_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
                if (nResult != SolbeNor.Sucess)
                {
                    throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
                }
            }
            nResult = JY5500Import.ZALLENOR_DO_Start(_devHandle.Handle);
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
            // Registers this task with the device by hash code; Stop removes the same key.
            // _isStart is set last, so any earlier throw leaves the task marked as not running.
            Device.AddRuningTask(this.GetHashCode());
            _isStart = true;


        }

        /// <summary>
        /// 发送软件触发信号。
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int nResult = 0;
            // Before Start the trigger request is dropped without error.
            if (_isStart)
            {
                nResult = JY5500Import.ZALLENOR_DO_SendSoftTrigger(_devHandle.Handle);
                if (nResult != SolbeNor.Sucess)
                {
                    throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
                }

            }
        }

        /// <summary>
        /// 手动停止输出任务。
        /// </summary>
        public void Stop()
        {
            int nRetVal = 0;
            // The task is marked stopped, its export reset and its registration removed before the
            // driver stop, so these happen even if ZALLENOR_DO_Stop fails and throws.
            _isStart = false;
            SignalExport.Reset();
            Device.RemoveRuningTask(this.GetHashCode());
            nRetVal = JY5500Import.ZALLENOR_DO_Stop(_devHandle.Handle);
            if (nRetVal != SolbeNor.Sucess)
            {
                throw new JYDriverException(nRetVal, SolbeNor.GetErrorCodeMessage(nRetVal));
            }
        }
        /// <summary>
        /// 阻塞当前线程直到任务完成或超时。当任务完成返回值为true; 在指定的timeout之前没有完成，则返回值为false
        /// </summary>
        /// <param name="timeout">以毫秒为单位的超时时间。负数表示无超时时间。</param>
        /// <returns>任务结果</returns>
        public bool WaitUntilDone(int timeout = -1)
        {
            int nRetVal = 0;
            bool done = false;
            // A driver error throws; false is returned only when the task simply has not finished.
            nRetVal = JY5500Import.ZALLENOR_DO_WaitUntilDone(_devHandle.Handle, out done, timeout);
            if (nRetVal != SolbeNor.Sucess)
            {
                throw new JYDriverException(nRetVal, SolbeNor.GetErrorCodeMessage(nRetVal));
            }
            return done;
        }
        /// <summary>
        /// 调用驱动接口。
        /// </summary>
        public void WriteSinglePoint(bool[] writeValues, int port)
        {
            int nResult = 0;
            // At least PointNumPerPort values are required; any extra values are ignored.
            if (writeValues.Length < ZALLENOR_DO_Define.PointNumPerPort)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            // The slot in _writeAllPoint comes from the port's position in Channels, not from its
            // number. With Channels [2, 0] and port 0, nIndex is 1 and the values go to bytes
            // PointNumPerPort through 2 × PointNumPerPort − 1.
            int nIndex = Channels.FindIndex(t => t.PortNum == port);
            if (nIndex >= 0)
            {
                for (int ii = 0; ii < ZALLENOR_DO_Define.PointNumPerPort; ii++)
                {
                    _writeAllPoint[nIndex * ZALLENOR_DO_Define.PointNumPerPort + ii] = writeValues[ii] ? (byte)1 : (byte)0;
                    _writeSinglePoint[ii] = writeValues[ii] ? (byte)1 : (byte)0;
                }
                // Before Start only the cache changes; Start later sends the whole cache in Single
                // mode.
                if (_isStart)
                {
                    nResult = JY5500Import.ZALLENOR_DO_WriteSinglePoint(_devHandle.Handle, _writeSinglePoint, port);
                    if (nResult != SolbeNor.Sucess)
                    {
                        throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
                    }
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "PortIsNotAdd");
            }
        }

        /// <summary>
        /// 调用驱动接口,支持多个端口。
        /// </summary>
        public void WriteSinglePoint(bool[] writeValues)
        {
            int nResult = 0;
            // writeValues is laid out port after port in Channels order, PointNumPerPort values
            // each, so its length must be at least Channels.Count times PointNumPerPort.
            if (writeValues.Length < Channels.Count * ZALLENOR_DO_Define.PointNumPerPort)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            for (int ii = 0; ii < Channels.Count; ii++)
            {
                for (int jj = 0; jj < ZALLENOR_DO_Define.PointNumPerPort; jj++)
                {
                    _writeAllPoint[ii * ZALLENOR_DO_Define.PointNumPerPort + jj] = writeValues[ii * ZALLENOR_DO_Define.PointNumPerPort + jj] ? (byte)1 : (byte)0;
                }
            }
            if (_isStart)
            {
                // Port -1 writes every configured port in one call.
                nResult = JY5500Import.ZALLENOR_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
                if (nResult != SolbeNor.Sucess)
                {
                    throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
                }
            }
        }

        /// <summary>
        /// 调用驱动接口，当任务启动后使用支持连续输出功能。
        /// </summary>
        public void WriteData(uint[] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int nResult = 0;
            uint nSamplesActualUpdated = 0;
            // Each uint already packs all ports and is passed through unchanged. Because
            // samplesToUpdate is unsigned, the later check only rejects 0.
            if (dataBuffer.Length < samplesToUpdate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "WritePointInvalid");
            }
            nResult = JY5500Import.ZALLENOR_DO_WriteData(_devHandle.Handle, dataBuffer, samplesToUpdate, timeOut, out nSamplesActualUpdated);
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
        }
        /// <summary>
        /// 支持单路8位数据输出。
        /// </summary>
        public void WriteData(byte[] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int nResult = 0;
            uint nSamplesActualUpdated = 0;
            if (dataBuffer.Length < samplesToUpdate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "WritePointInvalid");
            }
            // Only Channels[0] is used; an empty channel list makes this index throw.
            if (orignalData == null || (orignalData.Length != samplesToUpdate))
            {
                orignalData = new uint[samplesToUpdate];
            }
            // Each byte is shifted into its port's 8-bit lane. For port 2, the byte 0xA5 becomes
            // 0x00A50000.
            for (int ii = 0; ii < samplesToUpdate; ii++)
            {
                orignalData[ii] = (uint)dataBuffer[ii] << (Channels[0].PortNum * 8);
            }
            nResult = JY5500Import.ZALLENOR_DO_WriteData(_devHandle.Handle, orignalData, samplesToUpdate, timeOut, out nSamplesActualUpdated);
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
        }
        /// <summary>
        /// 支持多路8位数据输出。
        /// </summary>
        public void WriteData(byte[,] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int nResult = 0;
            uint nSamplesActualUpdated = 0;
            // dataBuffer is indexed as [sample, channel position]; it needs at least
            // samplesToUpdate rows and one column per configured channel.
            if ((dataBuffer.GetLength(0) < samplesToUpdate) || (dataBuffer.GetLength(1) < Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "WritePointInvalid");
            }
            if (orignalData == null || (orignalData.Length != samplesToUpdate))
            {
                orignalData = new uint[samplesToUpdate];
            }
            // Each sample is cleared and then ORed with every channel's byte in its lane. With
            // Channels [0, 1] and a row {0x12, 0x34}, the sample becomes 0x3412.
            for (int ii = 0; ii < samplesToUpdate; ii++)
            {
                orignalData[ii] = 0;
                for (int jj = 0; jj < Channels.Count; jj++)
                {
                    orignalData[ii] = orignalData[ii] | ((uint)dataBuffer[ii, jj] << (8 * Channels[jj].PortNum));
                }
            }
            nResult = JY5500Import.ZALLENOR_DO_WriteData(_devHandle.Handle, orignalData, samplesToUpdate, timeOut, out nSamplesActualUpdated);
            if (nResult != SolbeNor.Sucess)
            {
                throw new JYDriverException(nResult, SolbeNor.GetErrorCodeMessage(nResult));
            }
        }
        /// <summary>
        /// An empty channel list throws directly instead of returning a code. The port numbers are
        /// sent in Channels order.
        /// </summary>
        private int ConfigChannels()
        {
            int retVal = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }

            retVal |= JY5500Import.ZALLENOR_DO_AddLines(_devHandle.Handle, Channels.Select(x => x.PortNum).ToArray(),
                  (uint)Channels.Count);
            return retVal;
        }
        private int ConfigMode()
        {
            return JY5500Import.ZALLENOR_DO_SetMode(_devHandle.Handle, (int)Mode);
        }
        private int ConfigSampleRate()
        {
            // Source, external terminal and expected rate are always sent together, whatever the
            // source.
            int ret = JY5500Import.ZALLENOR_DO_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal,
                 (double)SampleClock.External.ExpectedRate);
            // A failure setting the sample clock is returned before the rate is set.
            if (ret != SolbeNor.Sucess)
            {
                return ret;
            }
            // The requested rate is sent, not the UpdateRate getter value; the driver writes back
            // the rate it actually applied.
            return JY5500Import.ZALLENOR_DO_SetUpdateRate(_devHandle.Handle, _adjustedUpdateRate, out _actualUpdateRate);
        }
        private int ConfigSampleToAcquire()
        {
            // SamplesToUpdate is forwarded as the count to output.
            return JY5500Import.ZALLENOR_DO_SetSamplesToUpdate(_devHandle.Handle, SamplesToUpdate);
        }
        private int ConfigTigger()
        {
            int nRetVal = 0;
            nRetVal = JY5500Import.ZALLENOR_DO_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);
            // Immediate and software triggers need only their type. Every other type also sends
            // the digital source and edge, and the result of that second call is what gets
            // returned.
            if (Trigger.Type == DOTriggerType.Immediate || Trigger.Type == DOTriggerType.Soft)
            {
                return nRetVal;
            }
            else
            {
                nRetVal = JY5500Import.ZALLENOR_DO_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source,
                    (int)Trigger.Digital.Edge);

                return nRetVal;
            }
        }
        /// <summary>
        /// The finalizer does nothing, so garbage collection neither stops a running task nor
        /// unregisters it from the device; Stop must be called explicitly.
        /// </summary>
        ~JY5500DOTask()
        {

        }
    }
}
