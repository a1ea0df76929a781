/*
 * Wraps one digital-output board as a task: callers pick output lines, set mode, update rate,
 * sample count, trigger and end state, then call Start, which pushes all settings to the native
 * driver in a fixed order before starting output. Data reaches the board either as single-point
 * line states or as buffered samples packed into 16-bit words, one bit per line. The _isStart
 * flag, set by Start and cleared by Stop, decides whether single-point writes, software triggers
 * and transfer counts reach the driver. Settings changed after Start are only applied by the next
 * Start.
 */
using System;
using VALDERIX;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VALDERIX
{
    public sealed class JY5113DOTask
    {
        /// <summary>
        /// Both constructors look the board up, by slot number or by name, and throw if no device
        /// instance is returned. They then set the same defaults: no lines, a 10 kHz requested
        /// rate, 1000 samples, an immediate trigger, single-point mode and Zero as the end state.
        /// </summary>
        public JY5113DOTask(int slotNum)
        {

            _deviceHandle = JY5113Device.GetInstance((ushort)slotNum);

            if (_deviceHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new List<DOChannel>();
            _adjustedUpdateRate = 1e4;
            SamplesToUpdate = 1000;
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            SignalExport = new DOSignalExport(_deviceHandle);
            Mode = DOMode.Single;
            CompleteState = OutputCompleteState.Zero;
        }

        public JY5113DOTask(string boardName)
        {

            _deviceHandle = JY5113Device.GetInstance(boardName);

            if (_deviceHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new List<DOChannel>();
            _adjustedUpdateRate = 1e4;
            SamplesToUpdate = 1000;
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            SignalExport = new DOSignalExport(_deviceHandle);
            Mode = DOMode.Single;
            CompleteState = OutputCompleteState.Zero;
        }

        ~JY5113DOTask()
        {


        }

        public List<DOChannel> Channels
        {
            get;
        }


        public DOMode Mode { get; set; }

        /// <summary>
        /// The getter reports the rate the board clock can really divide down to, not the requested
        /// one. The divisor is the floored clock-to-request ratio. For example, with a 100 MHz
        /// clock and 30 kHz requested, the divisor is 3333 and the rate read back is about 30003
        /// Hz. The setter keeps the raw request, which ConfigSampleRate later hands to the driver.
        /// </summary>
        public double UpdateRate
        {
            get
            {
                uint rateDivisor = (uint)Math.Floor(_deviceHandle.BoardClockRate / _adjustedUpdateRate);

                return (_deviceHandle.BoardClockRate / rateDivisor);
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


        public int SamplesToUpdate { get; set; }

        public DOSampleClock SampleClock { get; set; }

        /// <summary>
        /// Fixed value, not read from the device.
        /// </summary>
        public int BufLenInSamples
        {
            get { return (33554432); }
        }

        /// <summary>
        /// Queries the driver each time it is read. It throws on a driver error code, and also
        /// throws when the driver reports an overrun, so a successful read means no overrun was
        /// flagged.
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {

                _result = JY5113Import.VALDERIX_DO_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                if (_result != 0)
                {
                    throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                }
                if (_overrun)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "lineNum Invalid");
                }
                return (_availableSamples);
            }
        }

        /// <summary>
        /// Reports zero without calling the driver while the task is not started.
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                if (_isStart)
                {
                    _result = JY5113Import.VALDERIX_DO_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);

                    return (_transferedSamples);
                }
                return (0);
            }
        }

        public OutputCompleteState CompleteState { get; set; }

        public DOTrigger Trigger { get; set; }

        public DOSignalExport SignalExport { get; set; }


        public JY5113Device Device
        {
            get { return (_deviceHandle); }
        }

        public void AddChannel(int lineNum)
        {
            if ((lineNum != -1) && ((lineNum < 0) || (lineNum > _line_MAX_Num)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "LineNum Invalid");

            }

            if (lineNum == -1)
            {
                Channels.Clear();
                for (int i = 0; i < _line_MAX_Num; i++)
                {
                    Channels.Add(new DOChannel(i));
                }

                return;
            }

            int index = Channels.FindIndex(t => t.LineNum == lineNum);

            if (index >= 0)
                return;

            Channels.Add(new DOChannel(lineNum));
        }

        /// <summary>
        /// Entries are checked one at a time, so if a later entry is out of range, the earlier
        /// valid ones have already been added when the exception is thrown. Duplicates, within the
        /// array or against the list, are skipped. Unlike the single-line overload, -1 is rejected
        /// here.
        /// </summary>
        public void AddChannel(int[] linesNum)
        {
            for (int i = 0; i < linesNum.Length; i++)
            {
                if ((linesNum[i] < 0) || (linesNum[i] > _line_MAX_Num))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "lineNum Invalid");
                }

                int index = Channels.FindIndex(t => t.LineNum == linesNum[i]);

                if (index >= 0)
                    continue;

                Channels.Add(new DOChannel((linesNum[i])));
            }
        }

        /// <summary>
        /// A line of -1 clears every channel. A line that was never added is ignored without error.
        /// </summary>
        public void RemoveChannel(int lineNum)
        {
            if ((lineNum != -1) && ((lineNum < 0) || (lineNum > 16)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "LineNum Invalid");
            }

            if (lineNum == -1)
            {
                Channels.Clear();
                return;
            }

            int index = Channels.FindIndex(t => t.LineNum == lineNum);

            if (index >= 0)
                Channels.RemoveAt(index);
        }

        /// <summary>
        /// Configuration runs in this order: lines, mode, clock and rate, sample count, trigger,
        /// end state. Each step throws on the first nonzero driver code, so a failure leaves the
        /// task unstarted and unregistered.
        /// </summary>
        public void Start()
        {

            int result = 0;

            result = ConfigChannels();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigMode();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigSampleRate();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigSampleToAcquire();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigTigger();
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = JY5113Import.VALDERIX_DO_SetOutputCompleteState(_deviceHandle.Handle, (int)CompleteState);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Export routing is armed before the driver starts, so the exported signals are in
            // place when output begins.
            SignalExport.Arm();

            // In single-point mode, the current contents of _writeAllLine are written to all
            // lines, with -1 as the line argument, before starting. Values set by WriteSinglePoint
            // before Start therefore become the initial outputs.
            if (Mode == DOMode.Single)
            {
                result = JY5113Import.VALDERIX_DO_WriteSinglePoint(_deviceHandle.Handle, _writeAllLine, -1);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }

            result = JY5113Import.VALDERIX_DO_Start(_deviceHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // The task registers with the device by its hash code, and Stop removes that same key.
            Device.AddRuningTask(GetHashCode());
            _isStart = true;
        }

        /// <summary>
        /// Does nothing, with no error, when the task has not been started.
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int result = 0;
            if (_isStart)
            {
                result = JY5113Import.VALDERIX_DO_SendSoftTrigger(_deviceHandle.Handle);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// The started flag, export reset and device registration are cleared before the driver
        /// stop call. If that call fails, the task already counts as stopped when the exception is
        /// raised.
        /// </summary>
        public void Stop()
        {
            int result = 0;

            _isStart = false;

            SignalExport.Reset();

            Device.RemoveRuningTask(GetHashCode());

            result = JY5113Import.VALDERIX_DO_Stop(_deviceHandle.Handle);

            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// The default timeout of -1 is passed straight to the driver. The return value is the
        /// driver's done flag, and only a nonzero driver code throws.
        /// </summary>
        public bool WaitUntilDone(int timeout = -1)
        {
            int result = 0;
            bool isDone = false;

            result = JY5113Import.VALDERIX_DO_WaitUntilDone(_deviceHandle.Handle, out isDone, timeout);

            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            return (isDone);
        }


        /// <summary>
        /// The value is stored at the channel's position in the list, not at the line number, while
        /// the line number itself is passed to the driver. Before Start, the value is only cached
        /// for the initial write in Start. A line that was never added throws.
        /// </summary>
        public void WriteSinglePoint(bool writeValues, int line)
        {
            int result = 0;

            int index = Channels.FindIndex(t => t.LineNum == line);

            if (index >= 0)
            {
                _writeAllLine[index] = writeValues ? (byte)1 : (byte)0;

                if (_isStart)
                {
                    result = JY5113Import.VALDERIX_DO_WriteSinglePoint(_deviceHandle.Handle, _writeAllLine, line);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "lineIsNotAdd");
            }
        }

        /// <summary>
        /// Fills _writeAllLine in channel-list order. Values beyond the channel count are ignored,
        /// and a shorter array throws. Once started, all lines are written at once using -1.
        /// </summary>
        public void WriteSinglePoint(bool[] writeValues)
        {
            int result = 0;

            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                _writeAllLine[i] = writeValues[i] ? (byte)1 : (byte)0;
            }

            if (_isStart)
            {
                result = JY5113Import.VALDERIX_DO_WriteSinglePoint(_deviceHandle.Handle, _writeAllLine, -1);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        /// <summary>
        /// Each ushort goes to the driver unchanged as one sample word. The buffer must hold at
        /// least samplesToUpdate elements, and a count of zero is rejected.
        /// </summary>
        public void WriteData(ushort[] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int result = 0;

            uint samplesWritten = 0;

            if (dataBuffer.Length < samplesToUpdate)
            {

                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (samplesToUpdate == 0)
            {

                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, " WritePointInvalid");
            }

            result = JY5113Import.VALDERIX_DO_WriteData(_deviceHandle.Handle, dataBuffer, samplesToUpdate, timeOut, out samplesWritten);

            if (result != 0)
            {

                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }



        }

        public void WriteData(byte[] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int result = 0;

            uint samplesWritten = 0;

            if (dataBuffer.Length < samplesToUpdate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            if (samplesToUpdate == 0)
            {

                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "WritePointInvalid");
            }

            // New array, so every word starts at zero before the OR.
            ushort[] originalData = new ushort[samplesToUpdate];

            for (int i = 0; i < samplesToUpdate; i++)
            {
                originalData[i] |= (ushort)((dataBuffer[i] & 0x01) << Channels[0].LineNum);
            }

            result = JY5113Import.VALDERIX_DO_WriteData(_deviceHandle.Handle, originalData, samplesToUpdate, timeOut, out samplesWritten);

            if (result != 0)
            {

                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }


        }

        public void WriteData(byte[,] dataBuffer, uint samplesToUpdate, int timeOut = 10000)
        {
            int result = 0;
            uint samplesWritten = 0;
            if (dataBuffer.GetLength(0) < samplesToUpdate || dataBuffer.GetLength(1) < Channels.Count)
            {

                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }

            if (samplesToUpdate == 0)
            {

                throw new JYDriverException(JYDriverExceptionPublic.WritePointInvalid, "WritePointInvalid");
            }

            var orignalData = new ushort[samplesToUpdate];
            var options = new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount };

            // Each iteration writes only its own element of orignalData, so parallel samples never
            // touch the same word.
            Parallel.For(0, orignalData.Length, options, (int sampleIndex) =>
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    orignalData[sampleIndex] |= (UInt16)((dataBuffer[sampleIndex, i] & 0x01) << Channels[i].LineNum);
                }
            });

            result = JY5113Import.VALDERIX_DO_WriteData(_deviceHandle.Handle, orignalData, samplesToUpdate, timeOut, out samplesWritten);

            if (result != 0)
            {

                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }


        ////////////////////////////////////////////私有函数///////////

        private int ConfigChannels()
        {
            // An empty channel list throws here instead of returning a code, and Start lets that
            // exception pass through.
            int result = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "NoChannelAdded!");
            }

            // Line numbers are sent in channel-list order, which matches the bit positions used by
            // the WriteData overloads.
            result |= JY5113Import.VALDERIX_DO_AddLines(_deviceHandle.Handle, Channels.Select((x) => x.LineNum).ToArray(), (uint)Channels.Count);

            return (result);
        }

        private int ConfigMode()
        {
            int result = 0;

            result = JY5113Import.VALDERIX_DO_SetMode(_deviceHandle.Handle, (int)Mode);

            return (result);
        }

        private int ConfigSampleRate()
        {
            int result = 0;
            // 配置时钟源和外时钟参数
            result |= JY5113Import.VALDERIX_DO_SetSampleClock(_deviceHandle.Handle, (int)SampleClock.Source,
                (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            // If the clock source cannot be set, the rate is never sent.
            if (result != 0)
            {
                return (result);
            }

            // The driver returns the rate it applied into _actualUpdateRate. The UpdateRate getter
            // computes its own value from the board clock instead of reading this field.
            result = JY5113Import.VALDERIX_DO_SetUpdateRate(_deviceHandle.Handle, _adjustedUpdateRate, out _actualUpdateRate);

            return (result);
        }

        private int ConfigSampleToAcquire()
        {
            int result = 0;

            result = JY5113Import.VALDERIX_DO_SetSamplesToUpdate(_deviceHandle.Handle, SamplesToUpdate);

            return (result);
        }

        private int ConfigTigger()
        {
            int result = 0;

            // Immediate and soft triggers need only the type. Every other type also sends the
            // digital source and edge.
            result = JY5113Import.VALDERIX_DO_SetStartTriggerType(_deviceHandle.Handle, (int)Trigger.Type);
            if (Trigger.Type == DOTriggerType.Immediate || Trigger.Type == DOTriggerType.Soft)
            {
                return (result);
            }
            result = JY5113Import.VALDERIX_DO_SetDigitalStartTrigger(_deviceHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

            return (result);
        }

        ////////////////////////私有变量/////////////
        JY5113Device _deviceHandle;
        /// <summary>
        /// Set only by ConfigSampleRate during Start.
        /// </summary>
        private double _actualUpdateRate;
        private double _adjustedUpdateRate;
        /// <summary>
        /// _result, _availableSamples, _transferedSamples and _overrun are shared scratch for the
        /// two buffer-status properties. Each read overwrites them.
        /// </summary>
        private int _result = 0;

        private uint _availableSamples = 0;

        private ulong _transferedSamples = 0;

        private bool _overrun = false;

        /// <summary>
        /// Set only after Start has fully succeeded and cleared first thing in Stop. It gates
        /// software triggers, single-point writes and transfer counts.
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        /// Upper bound used by AddChannel, and the count of lines added by AddChannel(-1).
        /// </summary>
        int _line_MAX_Num = 16;

        /// <summary>
        /// One byte per position (0 or 1), holding the last single-point values. It is sent whole
        /// to the driver on every single-point write.
        /// </summary>
        private byte[] _writeAllLine = new byte[16];
    }
}
