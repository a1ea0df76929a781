/*
 * Drives a board's digital output task through native calls in JY5310Import, opened by slot number
 * or alias. Channel ports and settings are only stored in properties until Start sends them to the
 * driver in a fixed order: lines, mode, clock and rate, sample count, then trigger, followed by
 * export arming, an initial static write in Single mode, and the native start. Static levels go
 * out through WriteSinglePoint, and buffered samples go out through WriteData, where port p
 * occupies bits 2p and 2p+1 of each 16-bit word. Every nonzero native status is raised as a
 * JYDriverException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRITATIX
{
    public sealed class JY5310DOTask
    {
        /// <summary>
        /// Shared device object returned by GetInstance; a null result means the slot or alias
        /// could not be opened, and the constructors throw.
        /// </summary>
        private JY5310Device _devHandle;
        /// <summary>
        /// Set only after the native start succeeds and Stop clears it; it decides whether
        /// TransferedSamples queries the driver and whether software triggers and static writes
        /// reach hardware.
        /// </summary>
        private bool _isStart = false;

        /// <summary>
        /// Receives the rate the driver reports back from SetUpdateRate in ConfigSampleRate.
        /// </summary>
        private double _actualUpdateRate = 0;

        /// <summary>
        /// The result and the three buffer-status fields below hold the outputs of the last
        /// CheckBufferStatus call, shared by AvaliableLenInSamples and TransferedSamples.
        /// </summary>
        private int _result = 0;
        private uint _availableSamples = 0;
        private ulong _transferedSamples = 0;
        private bool _overrun = false;

        /// <summary>
        /// Scratch word buffer reused by the byte overloads of WriteData; it is reallocated only
        /// when the sample count changes and is released in Stop.
        /// </summary>
        private ushort[] _orignalData;

        /// <summary>
        /// Requested rate, which is sent to the driver at Start; the UpdateRate getter derives the
        /// achievable rate from it.
        /// </summary>
        private double _adjustedUpdateRate;

        private byte[] _writeSinglePoint = new byte[2];
        /// <summary>
        /// Two bytes per channel, laid out by position in Channels rather than by port number, so
        /// up to 8 channels fit; it keeps levels while stopped so Start can write them in Single
        /// mode.
        /// </summary>
        private byte[] _writeAllPoint = new byte[16];

        public JY5310DOTask(int slotNum)
        {
            // The slot number is narrowed to UInt16 before the lookup.
            _devHandle = JY5310Device.GetInstance((UInt16)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new System.Collections.Generic.List<DOChannel>();


            //default value

            _adjustedUpdateRate = 10000;   //10k by default
            SamplesToUpdate = 1000;  //1000 by default
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            SignalExport = new DOSignalExport(_devHandle);
            Mode = DOMode.Single;

        }

        public JY5310DOTask(string aliasName)
        {
            _devHandle = JY5310Device.GetInstance(aliasName);
            if (_devHandle == null)
            {
                throw new JYDriverException("Board number Invalid", JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new System.Collections.Generic.List<DOChannel>();

            //default value
            _adjustedUpdateRate = 10000;   //10k by default
            SamplesToUpdate = 1000;  //1000 by default
            Trigger = new DOTrigger(DOTriggerType.Immediate, 0);
            SampleClock = new DOSampleClock();
            SignalExport = new DOSignalExport(_devHandle);
            Mode = DOMode.Single;
        }

        public JY5310Device Device
        {
            get { return _devHandle; }
        }

        #region 通过加法器添加的通道

        public List<DOChannel> Channels
        {
            get;
        }

        #endregion

        #region For JDFlux

        public double UpdateRate
        {
            get
            {
                // The rate is quantized to an integer divider of the board clock, for example a
                // 1,000,000 Hz clock and a 3000 Hz request give floor(333.33) = 333 and a reported
                // rate of about 3003.0 Hz.
                UInt32 rateDivider = (UInt32)(Math.Floor(_devHandle.BoardClockRate / (double)_adjustedUpdateRate));
                return (_devHandle.BoardClockRate / (double)rateDivider);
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
        /// Not validated here; the value is passed to the driver unchanged when Start runs.
        /// </summary>
        public int SamplesToUpdate
        {
            get;
            set;
        }

        public DOTrigger Trigger
        {
            get;
            set;
        }

        public DOSampleClock SampleClock
        {
            get;
            set;
        }

        public DOSignalExport SignalExport
        {
            get;
            set;
        }

        /// <summary>
        /// Read at Start both for SetMode and to decide whether the cached static levels are
        /// written before starting.
        /// </summary>
        public DOMode Mode
        {
            get;
            set;
        }

        public int BufLenInSamples
        {
            get
            {
                // Fixed capacity of 16 × 1024 × 1024 = 16,777,216 samples.
                return (1024 * 1024 * 16);
            }
        }

        public uint AvaliableLenInSamples
        {
            get
            {
                    // Each read queries the driver and throws on a nonzero status or when the
                    // driver reports an overrun.
                    _result =JY5310Import.PRITATIX_DO_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);

                    if (_result != (int)SolbeNorCode.NoError)
                    {
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                    }

                    if (_overrun)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
                    }

                    return _availableSamples;
                
            }
        }

        public ulong TransferedSamples
        {
            get
            {
                // Returns 0 without querying while the task is not started, and the status of the
                // query itself is not checked.
                if (_isStart)
                {
                    _result = JY5310Import.PRITATIX_DO_CheckBufferStatus(_devHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        //***********************functions*****************************//

        public void AddChannel(int portNum)
        {
            // Ports 0 to 8 are accepted, and -1 stands for all ports.
            if (portNum < -1 || portNum > 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            if (portNum == -1)
            {
                // -1 replaces the whole list with ports 0 through 7 in ascending order.
                Channels.Clear();
                for (int i = 0; i < 8; i++)
                {
                    Channels.Add(new DOChannel(i));
                }
                return;
            }

            // Adding a port that is already listed does nothing, so duplicates never enter the
            // list.
            int index = Channels.FindIndex(t => t.PortNum == portNum);
            if (index >= 0)
            {
                return;  //该端口已经添加
            }

            Channels.Add(new DOChannel(portNum));


        }

        /// <summary>
        /// Array form: -1 is rejected here, and since checks run per element, ports added before an
        /// invalid element stay in the list.
        /// </summary>
        public void AddChannel(int[] portsNum)
        {
            for (int i = 0; i < portsNum.Length; i++)
            {
                if (portsNum[i] < 0 || portsNum[i] > 8)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
                }

                int index = Channels.FindIndex(t => t.PortNum == portsNum[i]);
                if (index < 0)
                {
                    Channels.Add(new DOChannel(portsNum[i]));  //如果该端口未被添加
                }

            }
        }

        public void RemoveChannel(int portNum)
        {
            // Same range rule as AddChannel; -1 clears every channel, and a port not in the list
            // is ignored.
            if (portNum < -1 || portNum > 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam);
            }

            if (portNum == -1)
            {
                Channels.Clear();
                return;
            }

            int index = Channels.FindIndex(t => t.PortNum == portNum);
            if (index >= 0)
            {
                Channels.RemoveAt(index);

            }
        }

        /// <summary>
        /// Each configuration step must succeed before the next runs; the first failing status is
        /// thrown and the task is not started.
        /// </summary>
        public void Start()
        {

            int result = (int)SolbeNorCode.NoError;

            // With an empty Channels list ConfigChannels returns -1, so Start throws with that
            // code.
            result = ConfigChannels();
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigMode();
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigSampleRate();
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigSampleToAcquire();
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            result = ConfigTigger();
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            //先导出，再启动（不然（导出可能会失败）
            SignalExport.Arm();

            if (Mode == DOMode.Single)
            {
                // In Single mode the levels cached by earlier WriteSinglePoint calls are written
                // for all channels (port -1) before the native start.
                result = JY5310Import.PRITATIX_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
                if (result != (int)SolbeNorCode.NoError)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
                
            result = JY5310Import.PRITATIX_DO_Start(_devHandle.Handle);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // The task is registered with the device by its hash code, the same key Stop removes.
            Device.AddRuningTask(this.GetHashCode());
            _isStart = true;
        }

        public void Stop()
        {
            int result = (int)SolbeNorCode.NoError;

            // Cleared before the native stop, so status queries return 0 even if the stop call
            // throws.
            _isStart = false;

            // Exports are reset and the task unregistered before the driver stop call.
            SignalExport.Reset();

            Device.RemoveRuningTask(GetHashCode());

            result = JY5310Import.PRITATIX_DO_Stop(_devHandle.Handle);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            // Drops the scratch buffer so the next byte WriteData allocates a fresh one.
            _orignalData = null;
            GC.Collect();
        }

        public void WriteSinglePoint(bool[] writeValues, int port)
        {
            int errCode = (int)SolbeNorCode.NoError;
            // Only the first two values are used; any further elements are ignored.
            if (writeValues.Length < 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "InvalidUserDataBuffer!");
            }
            // The port's position in Channels selects its two bytes in _writeAllPoint, for example
            // the second listed channel uses bytes 2 and 3.
            int index = Channels.FindIndex(t => t.PortNum == port);
            if (index >= 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    _writeAllPoint[index * 2 + i] = writeValues[i] ? (byte)1 : (byte)0;
                    _writeSinglePoint[i] = writeValues[i] ? (byte)1 : (byte)0;
                }

                // While stopped the values are only cached; they reach the board at the next Start
                // in Single mode or the next write while running.
                if (_isStart)
                {
                    errCode = JY5310Import.PRITATIX_DO_WriteSinglePoint(_devHandle.Handle, _writeSinglePoint, port);
                    if (errCode != (int)SolbeNorCode.NoError)
                    {
                        throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
                    }
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PortIsNotAdd");
            }
        }

        public void WriteSinglePoint(bool[] writeValues)
        {
            int errCode = (int)SolbeNorCode.NoError;
            // Needs two values per channel, taken in Channels order; extra values are ignored.
            if (writeValues.Length < Channels.Count * 2)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Array size does not match the number of enabled channels");
            }

            for (int i = 0; i < Channels.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    _writeAllPoint[i * 2 + j] = writeValues[i * 2 + j] ? (byte)1 : (byte)0;
                }
            }


            if (_isStart)
            {
                errCode = JY5310Import.PRITATIX_DO_WriteSinglePoint(_devHandle.Handle, _writeAllPoint, -1);
                if (errCode != (int)SolbeNorCode.NoError)
                {
                    throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
                }
            }
        }

        public void SendSoftwareTrigger()
        {
            int result = (int)SolbeNorCode.NoError;
            

            // Does nothing when the task is not started.
            if (_isStart)
            {
                result = JY5310Import.PRITATIX_DO_SendSoftTrigger(_devHandle.Handle);
                if (result != (int)SolbeNorCode.NoError)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }

        public bool WaitUntilDone(int timeout = -1)
        {
            int result = (int)SolbeNorCode.NoError;
            bool done = false;

            // The default timeout of -1 is passed to the driver as is; the returned flag reports
            // whether generation finished.
            result = JY5310Import.PRITATIX_DO_WaitUntilDone(_devHandle.Handle, out done, timeout);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

            return done;

        }

        /// <summary>
        /// Passes the caller's words unchanged, so the caller must already have packed two bits per
        /// port.
        /// </summary>
        public void WriteData(ushort[] dataBuffer, UInt32 samplesToUpdate, int timeOut = 10000)
        {
            int result = (int)SolbeNorCode.NoError;

            UInt32 actualSamples = 0;
            // The length is checked before the zero check; since the count is unsigned, the <= 0
            // test only rejects 0.
            if (dataBuffer.Length < samplesToUpdate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError!");
            }

            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel, "ErrorSamplesperChannel");
            }

            result = JY5310Import.PRITATIX_DO_WriteData(_devHandle.Handle, dataBuffer, samplesToUpdate, timeOut, out actualSamples);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }

        }

        /// <summary>
        /// Single-channel form: each byte is shifted into the first listed channel's bit pair, for
        /// example port 3 and value 2 give 2 &lt;&lt; 6 = 128; an empty Channels list fails at
        /// Channels[0].
        /// </summary>
        public void WriteData(byte[] dataBuffer, UInt32 samplesToUpdate, int timeOut = 10000)
        {
            int result = (int)SolbeNorCode.NoError;

            UInt32 actualSamples = 0;
            if (dataBuffer.Length < samplesToUpdate)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError!");
            }

            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel, "ErrorSamplesperChannel");
            }

            if (_orignalData == null || _orignalData.Length != samplesToUpdate)
            {
                _orignalData = new UInt16[samplesToUpdate];

            }

            for (int j = 0; j < samplesToUpdate; j++)
            {
                _orignalData[j] = (ushort)(dataBuffer[j] << (Channels[0].PortNum * 2));
            }

            result = JY5310Import.PRITATIX_DO_WriteData(_devHandle.Handle, _orignalData, samplesToUpdate, timeOut, out actualSamples);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Rows are samples and columns are channels in Channels order; each row is ORed into one
        /// word.
        /// </summary>
        public void WriteData(byte[,] dataBuffer, UInt32 samplesToUpdate, int timeOut = 10000)
        {
            int result = (int)SolbeNorCode.NoError;

            UInt32 actualSamples = 0;
            if ((dataBuffer.GetLength(0) < samplesToUpdate) || (dataBuffer.GetLength(1) < Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError!");
            }

            if (samplesToUpdate <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorSamplesperChannel, "ErrorSamplesperChannel");
            }

            if (_orignalData == null || _orignalData.Length != samplesToUpdate)
            {
                _orignalData = new UInt16[samplesToUpdate];

            }


            for (int j = 0; j < samplesToUpdate; j++)
            {
                // The reused buffer is zeroed per sample, because the loop only sets bits.
                _orignalData[j] = 0;
                for (int i = 0; i < Channels.Count; i++)
                {
                    // For example, with ports 0 and 2 listed, the row {1, 3} gives (1 << 0) | (3
                    // << 4) = 1 | 48 = 49.
                    _orignalData[j] |= (ushort)(dataBuffer[j, i] << (Channels[i].PortNum * 2));
                }
            }

            result = JY5310Import.PRITATIX_DO_WriteData(_devHandle.Handle, _orignalData, samplesToUpdate, timeOut, out actualSamples);
            if (result != (int)SolbeNorCode.NoError)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        #endregion


        //****************************private method************************//

        private int ConfigChannels()
        {
            int result = (int)SolbeNorCode.NoError;
            // -1 signals that no channels were added, and no native call is made.
            if (Channels.Count <= 0)
            {
                return -1;
            }

            // result starts at NoError, so the OR yields the AddLines status unchanged.
            result |= JY5310Import.PRITATIX_DO_AddLines(_devHandle.Handle, Channels.Select(x => x.PortNum).ToArray(), (uint)Channels.Count);


            return result;
        }

        private int ConfigMode()
        {
            int result = 0;

            result = JY5310Import.PRITATIX_DO_SetMode(_devHandle.Handle, (int)Mode);

            return result;
        }

        private int ConfigSampleRate()
        {
            int result = (int)SolbeNorCode.NoError;

            // Clock source, external terminal and expected external rate are sent in one call; on
            // failure the update rate is never set.
            result = JY5310Import.PRITATIX_DO_SetSampleClock(_devHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            if (result != (int)SolbeNorCode.NoError)
            {
                return result;
            }
            // The requested rate is sent, not the quantized value from the UpdateRate getter; the
            // driver's own result lands in _actualUpdateRate.
            result = JY5310Import.PRITATIX_DO_SetUpdateRate(_devHandle.Handle, _adjustedUpdateRate, out _actualUpdateRate);

            return result;
        }

        private int ConfigSampleToAcquire()
        {
            int result = (int)SolbeNorCode.NoError;

            result = JY5310Import.PRITATIX_DO_SetSamplesToUpdate(_devHandle.Handle, SamplesToUpdate);

            return result;
        }

        private int ConfigTigger()
        {
            int result = (int)SolbeNorCode.NoError;

            result = JY5310Import.PRITATIX_DO_SetStartTriggerType(_devHandle.Handle, (int)Trigger.Type);

            // Immediate and software triggers need no source or edge; every other type also
            // configures the digital start trigger.
            if ((Trigger.Type == DOTriggerType.Immediate) || (Trigger.Type == DOTriggerType.Soft))
            {
                return result;
            }
            result = JY5310Import.PRITATIX_DO_SetDigitalStartTrigger(_devHandle.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

            return result;
        }

        /// <summary>
        /// The finalizer has no body, so it neither stops the task nor removes it from the device's
        /// running list; Stop must be called for that.
        /// </summary>
        ~JY5310DOTask()
        {
        }

    }
}
