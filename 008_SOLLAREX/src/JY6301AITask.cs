using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using VALDERIX;
namespace SOLLAREX
{
    /// <summary>
    /// Owns one acquisition task on one board. Every setting is held here and pushed to the driver
    /// only by Start(), so changes made while idle take effect at the next Start().
    /// </summary>
    public sealed class JY6301AITask
    {
        private readonly JY6301Device _device;
        public JY6301AITask(int boardNum, RTDTerminal rtdTerminal)
        {
            // Both constructors get the device through GetInstance, so several tasks built for the
            // same board number share one device object and its resource manager.
            _device = JY6301Device.GetInstance(boardNum);
            RTDTerminal = rtdTerminal;
            RTDType = RTDType.TCR3851;
            Channels = new List<AIChannel>();
            Trigger = new AITrigger(AITriggerType.Immediately, AITriggerMode.Start, 0u, 0u);
            Record = new AIRecord();
            SampleClock = new AISampleClock();
            // SignalExport and Advanced are built from Device, so _device has to be assigned
            // before these two lines.
            SignalExport = new AISignalExport(Device);
            this.Advanced = new AIAdvanced(Device.Handle);
            this.PowerLineRejection = new PowerLineRejection();
        }
        public JY6301AITask(string boardName, RTDTerminal rtdTerminal)
        {
            _device = JY6301Device.GetInstance(boardName);
            RTDTerminal = rtdTerminal;
            RTDType = RTDType.TCR3851;
            Channels = new List<AIChannel>();
            Trigger = new AITrigger(AITriggerType.Immediately, AITriggerMode.Start, 0u, 0u);
            Record = new AIRecord();
            SampleClock = new AISampleClock();
            SignalExport = new AISignalExport(Device);
            this.Advanced = new AIAdvanced(Device.Handle);
            this.PowerLineRejection = new PowerLineRejection();
        }
        public JY6301Device Device { get { return _device; } }

        /// <summary>
        /// Defaults to four-wire, but both constructors overwrite it with the caller's terminal, so
        /// the default only holds until construction ends.
        /// </summary>
        private RTDTerminal _rtdTerminal = RTDTerminal.FourWire;
        public RTDTerminal RTDTerminal
        {
            get 
            { 
                return _rtdTerminal;
            }
            set 
            {
                _rtdTerminal = value; 
            }
        }

        private RTDType _rtdType;
        public RTDType RTDType
        {
            get
            {
                return _rtdType;
            }
            set
            {
                _rtdType = value;
            }
        }
        public PowerLineRejection PowerLineRejection { get; }

        private AIMode _aiMode;

        /// <summary>
        /// The mode can change only while the task is idle, because Start() reads it to choose the
        /// driver sample mode and to decide whether to start the record thread.
        /// </summary>
        public AIMode Mode
        {
            get
            {
                return _aiMode;
            }
            set
            {
                if (!_isRuning)
                {
                    _aiMode = value;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot config task while task is runing.");
                }
            }
        }

        /// <summary>
        /// This asks the driver for the rate it can reach at 800 S/s with one channel entry, under
        /// the current power-line rejection and terminal settings. That single entry stays 0
        /// because the array is freshly allocated, so the result does not depend on the Channels
        /// list.
        /// </summary>
        public double MaxSampleRate 
        { 
            get 
            {
                //Pass in the device's maximum sampling rate to obtain the maximum sampling rate that can actually be achieved.
                uint[] data = new uint[1];
                double actSampleRate;
                JY6301Import.SOLLAREX_AI_GetActualSampleRate(800, (int)this.PowerLineRejection.Frequency, (int)this.RTDTerminal, data, (uint)1,
                                          out actSampleRate, out _pwrRejOn);
                return actSampleRate;
            } 
        }

        private double _sampleRate = 1;
        private double _actualSampleRate;
        /// <summary>
        /// Sampling rate, single unit: S/s.
        /// </summary>
        public double SampleRate 
        { 
            // The getter returns the rate the driver says it will actually run, which can differ
            // from the value that was set. The value depends on the current channel list, the
            // terminal type and the power-line rejection frequency.
            get 
            {
                // _chnsID has a fixed length of 32, and that matches the largest channel count
                // AddChannel allows for two-wire and three-wire terminals.
                for (int i = 0; i < Channels.Count; ++i)
                {
                    _chnsID[i] = (uint)Channels[i].ChannelID;
                }
                JY6301Import.SOLLAREX_AI_GetActualSampleRate(_sampleRate, (int)this.PowerLineRejection.Frequency, (int)this.RTDTerminal, _chnsID, (uint)Channels.Count,
                                          out _actualSampleRate, out _pwrRejOn);
                return _actualSampleRate;
            } 
            set 
            {
                // The accepted range is 0.275 to 800 S/s inclusive. Values outside it throw
                // instead of being clamped, which differs from SamplesToAcquire.
                if (value <= 800 && value >= 0.275)
                {
                    _sampleRate = value;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Sample rate parameters invalid, the maximum is {0}, the minimum is {1}",800, 0.275));
                }
            }
        }
        int _samplesToAcquire= 1;
        int _actualSamplesToAcquire;
        /// <summary>
        /// The number of sampling points to be read for a single channel in finite sampling mode.
        /// </summary>
        public int SamplesToAcquire 
        { 
            get 
            {
                // The per-channel count is cut down so that the total across all channels stays
                // within 128,000,000 samples. For example, 10,000,000 per channel with 20 channels
                // is 200,000,000, so 6,400,000 per channel is used instead.
                if ((long)_samplesToAcquire * Channels.Count > 128000000)
                {
                    // The integer division happens before the cast to double, so Math.Floor has
                    // nothing left to round. With 3 channels, 128000000/3 gives 42,666,666.
                    _actualSamplesToAcquire = (int)Math.Floor((double)(128000000 / Channels.Count));
                }
                else 
                {
                    _actualSamplesToAcquire = _samplesToAcquire;
                }
                return _actualSamplesToAcquire;
            } 
            set 
            {
                // Values outside the range are clamped rather than rejected. Anything below 1
                // becomes 1 and anything above 128,000,000 becomes 128,000,000.
                if (value <= 128000000 && value >= 1)
                {
                    _samplesToAcquire = value;
                }
                else if(value < 1)
                {
                    _samplesToAcquire = 1;
                }
                else 
                {
                    _samplesToAcquire = 128000000;
                }
            } 
        }

        ulong _availableSamples;
        /// <summary>
        /// Returns the number of AI samples in  the acquisition buffer that are available to be read. 
        /// </summary>
        public ulong AvailableSamples
        {
            get 
            {
                // The hardware is queried only while running. When idle, this returns 0 without
                // calling the driver. The same call also refreshes _transferedSamples and
                // _overflow.
                if (_isRuning)
                {
                    _result = JY6301Import.SOLLAREX_AI_CheckBufferStatusEx(_device.Handle, out _availableSamples,out _transferedSamples, out _overflow);
                    if (_result != 0)
                    {
                        throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
                    }
                    return _availableSamples;
                }
                else
                {
                    return 0;
                }
            } 
        }
        ulong _transferedSamples;
        /// <summary>
        /// Returns the number of AI samples has been transfered.
        /// </summary>
        public ulong TransferedSamples 
        { 
            get 
            {
                if (_isRuning)
                {
                    // Unlike AvailableSamples, this path does not check the driver's return code.
                    _result = JY6301Import.SOLLAREX_AI_CheckBufferStatusEx(_device.Handle, out _availableSamples, out _transferedSamples, out _overflow);
                    return _transferedSamples;
                }
                else 
                {
                    return 0;
                }                
            }
        } 

        public AISampleClock SampleClock{get;}
        public AITrigger Trigger { get; }
        /// <summary>
        /// Get the channel list of the AI task.
        /// </summary>
        public List<AIChannel> Channels { get; }
        public AIRecord Record { get; }
        public AISignalExport SignalExport { get; }
        public AIAdvanced Advanced {get;} 

        /// <summary>
        /// This is the single flag that separates configuration from running. Setters and
        /// AddChannel/RemoveChannel check it, and Stop() and Start() toggle it.
        /// </summary>
        bool _isRuning;
        /// <summary>
        /// Set up all acquisition attributes to be used during the next acquisition.
        /// </summary>
        public void Start()
        {
            if (_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is runing.");
            }

            int errStatus = 0;
            // Parameters are checked before anything touches the hardware, so invalid settings
            // throw with the device left untouched.
            CheckParam();
            //Stop Current Task
            this.Stop();
            //AI OnboardItems Register (IOTerminal)
            ApplyOnboardItems();
            // The configuration steps run in this order: topology, channels, mode, rate, sample
            // count, trigger, export. Each step depends on the terminal and RTD type already being
            // set, and each nonzero status aborts Start().
            errStatus = ConfigChannelTopology();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            errStatus = ConfigChannels();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            errStatus =ConfigMode();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            errStatus = ConfigSampleRate();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            errStatus = ConfigSampleToAcquire();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            errStatus = ConfigTigger();
            if (errStatus != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            // Signal export is armed after all configuration steps and before the hardware start,
            // so exported signals are in place when acquisition begins.
            SignalExport.Arm();
            errStatus = JY6301Import.SOLLAREX_AI_Start(_device.Handle);
            if (errStatus != 0)
            {
                ReleaseOnboardItems();
                throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
            }
            // In Record mode the file writer thread and the preview buffer are set up only after
            // the hardware has started successfully.
            if (Mode  == AIMode.Record) 
            {
                // The preview buffer holds about one second of data across all channels. For
                // example, 10 S/s with 4 channels gives 40 elements. Requests for preview data
                // larger than this are rejected.
                _circularBuffer = new CircularBufferEx<double>((int)SampleRate * Channels.Count);
                // Each file write block is one tenth of a second of samples per channel, with a
                // minimum of 1. At 5 S/s, Floor(0.5) is 0, which is raised to 1.
                _recordBlockSize = (int)Math.Floor(SampleRate / 10);
                if (_recordBlockSize < 1) 
                {
                    _recordBlockSize = 1;
                }
                // The record length in samples per channel is the actual rate times Record.Length.
                // For example, 100 S/s with a Record.Length of 60 gives 6000.
                _recordDataLength = (ulong)(SampleRate * Record.Length);
                _writeDateLength = 0;
                _threadException = new JYDriverThreadExceptionManager();
                _threadException.ClearThreadExceptions();
                _thdWriteDataFile = new Thread(WriteFileThread);
                try
                {
                    CreateRecordFile();
                }
                catch
                {
                    // A file that cannot be created fails Start, so the started hardware is stopped again.
                    JY6301Import.SOLLAREX_AI_Stop(_device.Handle);
                    ReleaseOnboardItems();
                    throw;
                }
                // _recordRuning must be true before the thread starts, because the thread loop
                // exits as soon as it sees the flag false.
                _recordRuning = true;
                _thdWriteDataFile.Start();
            }
            // _isRuning is set last, so if any earlier step throws, the task stays idle and read
            // calls keep rejecting it.
            _isRuning = true;
        }
        /// <summary>
        /// Stop the current task.
        /// </summary>
        public void Stop()
        {
            // Stop can be called safely while idle. It then only releases terminals and resets
            // export, and never calls the driver's stop.
            int errStatus = 0;
            //Onboard Items Logout
            ReleaseOnboardItems();
            SignalExport.Reset();
            if (_isRuning)
            {
                if (Mode == AIMode.Record)
                {
                    // Clearing the flag makes the writer thread leave its loop, close the file and
                    // stop the hardware on its own.
                    _recordRuning = false;
                    if (_thdWriteDataFile.IsAlive) 
                    {
                        // The writer gets up to 30 seconds to finish its current block and close
                        // the file. After that the thread is aborted, and the file may then be
                        // left open.
                        if(!_thdWriteDataFile.Join(30*1000)) 
                        {
                            _thdWriteDataFile.Abort();
                        }
                    }
                }
                // In Record mode the writer thread has normally already called the driver's stop,
                // so the stop is issued twice in that case.
                errStatus = JY6301Import.SOLLAREX_AI_Stop(_device.Handle);
                if (errStatus != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.StopTaskFailed, SolbeNor.GetErrorCodeMessage(errStatus, MethodBase.GetCurrentMethod()));
                }
            }
            // The flag is cleared even when the task was already idle. If the driver stop throws,
            // this line is not reached and the task still reports running.
            _isRuning = false;
        }

        /// <summary>
        /// Wait until the task is done.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitUntilDone(int timeout=-1)
        {
            // This is valid only for a running Finite task, since it is the only mode with a
            // defined end. The call blocks for up to timeout milliseconds, and -1 waits without
            // limit.
            if (_isRuning == false)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is idle.");
            }
            if (Mode != AIMode.Finite)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when a finit mode task is runing.");
            }
            bool isDone = false;
            _result = JY6301Import.SOLLAREX_AI_WaitUntilDone(_device.Handle, timeout, out isDone);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
            return isDone;
        }

        /// <summary>
        /// Add channel into the channel array. 
        /// </summary>
        /// <param name="chID">-1 represent all channels</param>
        public void AddChannel(int chID) 
        {
            if (_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot config task while task is runing.");
            }
            // Passing -1 replaces the whole list with every channel the terminal type allows: 0 to
            // 31 for two-wire or three-wire, and 0 to 19 for four-wire and any other value.
            if(chID == -1)
            {
                Channels.Clear();
                int len;
                switch (_rtdTerminal)
                {
                    case RTDTerminal.TwoWire:
                        len = 32;
                        break;
                    case RTDTerminal.ThreeWire:
                        len = 32;
                        break;
                    case RTDTerminal.FourWire:
                        len = 20;
                        break;
                    default:
                        len = 20;
                        break;
                }
                for (int i = 0; i < len; i++) 
                {
                    AIChannel aIChannel = new AIChannel(i);
                    Channels.Add(aIChannel);
                }
                return;
            }
            // Channel IDs must be in range for the current terminal type. If the terminal type is
            // changed later, CheckParam checks only the count, not the IDs.
            if ((chID < 0) || 
                    (_rtdTerminal == RTDTerminal.FourWire && chID>19) ||
                    (_rtdTerminal == RTDTerminal.ThreeWire && chID > 31) ||
                    (_rtdTerminal == RTDTerminal.TwoWire && chID > 31))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The valid value of the channel ID is 0-19 when the RTD terminal type is 4-wire, 0-31 when the RTD terminal type is 2-wire or 3-wire.");
            }
            //The new channel should not be already existed in the channels list.
            if (Channels.Exists(t=>t.ChannelID == chID))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added and cannot been added again", chID));
            }
            AIChannel newChannel = new AIChannel(chID);
            Channels.Add(newChannel);
        }

        /// <summary>
        /// Add channel into the channel array. 
        /// </summary>
        /// <param name="chID">array of channel ID.</param>
        public void AddChannel(int[] chID)
        {
            if (_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has started, Cannot perform the set operation.");
            }
            int index;

            // Channels are added one at a time. If an invalid or duplicate ID appears partway
            // through, the earlier entries in the array stay added.
            for (int i = 0; i < chID.Length; ++i)
            {
                index = chID[i];
                if((index < 0) || 
                   (_rtdTerminal == RTDTerminal.FourWire && index > 19) ||
                   (_rtdTerminal == RTDTerminal.ThreeWire && index > 31) ||
                   (_rtdTerminal == RTDTerminal.TwoWire && index > 31))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The valid value of the channel ID is 0-19 when the RTD terminal type is 4-wire, 0-31 when the RTD terminal type is 2-wire or 3-wire.");
                }
                //Check If the new channel is already exist in the list
                if (Channels.Exists(t => t.ChannelID == index))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel number. This channel has already been added.");
                }
                AIChannel newChannel = new AIChannel(index);
                Channels.Add(newChannel);
            }
        }

        /// <summary>
        /// Remove a channel from the channel array. 
        /// </summary>
        /// <param name="chID">-1 represent all channels</param>
        public void RemoveChannel(int chID)
        {
            if (_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot remove channel while task is runnig.");
            }
            // Passing -1 clears all channels. Any other ID that is not in the list throws instead
            // of being ignored.
            if (chID == -1)
            {
                Channels.Clear();
            }
            else 
            {
                int index = Channels.FindIndex(t => t.ChannelID == chID);
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel numbert or the channel has not been added.");
                }
            }
        }

        /// <summary>
        /// Read raw data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data.. The length andN of buf is N=samplesPerChannel × EnabledChannelN. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration for data read operation, in milliseconds. Setting it to -1 indicates an infinite timeout duration.</param>
        public void ReadRawData(ref double[]buf, int samplesPerChannel, int timeout) 
        {
            int errStatus = 0;
            uint actualRead = 0;
            // The buffer must hold samplesPerChannel times the channel count, laid out as one
            // block for all channels. Larger buffers are allowed.
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The actual length of the buffer is less than the declared length.");
            }
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            // Read type 0 selects raw values and 1 selects scaled values. The type is set before
            // every read because other read methods share the same device setting.
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 0);
            errStatus = JY6301Import.SOLLAREX_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, out actualRead);
            if (errStatus != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(errStatus));
            }
        }
        /// <summary>
        /// Read raw data from AI buffer. The formated data will be return in buf. 
        /// </summary>
        /// <param name="buf">An array for storing the acquired data.</param>
        /// <param name="timeout">Timeout duration for data read operation, in milliseconds. Setting it to -1 indicates an infinite timeout duration.</param>
        public void ReadRawData(ref double[] buf, int timeout)
        {
            // The samples per channel come from integer division, so any leftover elements at the
            // end of buf are not filled. With no channels, this divides by zero.
            ReadRawData(ref buf, buf.Length / Channels.Count, timeout);
        }
        /// <summary>
        /// Read raw data from AI buffer. The formated data will be return in buf. 
        /// </summary>
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data.</param>
        /// <param name="samplesPerChannelt">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadRawData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            // The shape check throws only when the total element count is also too small. So a
            // buffer whose dimensions do not match, but which is large enough overall, is accepted
            // and filled in row-major order.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
            {
                if (buf.Length < samplesPerChannel * Channels.Count)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The size of the user buffer is smaller than the specified data length to be read.");
                }
            }
            double[] tempData = new double[samplesPerChannel * Channels.Count];
            ReadRawData(ref tempData, samplesPerChannel, timeout);
            // The copy is a flat byte copy of 8 bytes per double, so the interleaved order from
            // the driver is written into buf row by row.
            Buffer.BlockCopy(tempData, 0, buf, 0, tempData.Length * 8);
            tempData = null;
            GC.Collect(); //Directive release memory
        }
        /// <summary>
        /// Read raw data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadRawData(ref double[,] buf, int timeout)
        {
            // Dimension 0 is taken as samples per channel, so buf should be shaped as samples by
            // channels for the counts to agree.
            ReadRawData(ref buf, buf.GetLength(0), timeout);
        }
        /// <summary>
        /// Read raw data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">A pointer to a buffer to receive the formated data. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadRawData(nint buf, int samplesPerChannel, int timeout)
        {
            int errStatus = 0;
            uint actualRead = 0;
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 0);
            errStatus = JY6301Import.SOLLAREX_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, out actualRead);
            if (errStatus != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(errStatus));
            }
        }
        /// <summary>
        /// Read data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data. The length andN of buf is N=samplesPerChannel × EnabledChannelN. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            int errStatus = 0;
            uint actualRead = 0;
            // Unlike the raw array read, the running state is checked before the buffer length
            // here.
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The size of the user buffer is smaller than the specified data length to be read.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            errStatus = JY6301Import.SOLLAREX_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, out actualRead);
            if (errStatus != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(errStatus));
            }
        }
        /// <summary>
        /// Read data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data. The length andN of buf is N=samplesPerChannel × EnabledChannelN. </param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadData(ref double[] buf, int timeout = -1)
        {
            // A temporary array the same size as buf is passed down, so its length check always
            // passes, and any leftover elements of buf are overwritten with zeros.
            double[] tempData = new double[buf.Length];
            ReadData(ref tempData,buf.Length/Channels.Count, timeout);
            Buffer.BlockCopy(tempData, 0, buf, 0, buf.Length * 8);
            tempData = null;
            GC.Collect(); //Directive release memory
        }
        /// <summary>
        /// Read data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            if (buf.Length < samplesPerChannel * Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "Invalid user data buffer.");
            }
            // The temporary array has buf's full length, so elements past samplesPerChannel times
            // the channel count are copied in as zeros.
            double[] tempData = new double[buf.Length];
            ReadData(ref tempData, samplesPerChannel, timeout);
            Buffer.BlockCopy(tempData, 0, buf, 0, buf.Length * 8);
            tempData = null;
            GC.Collect(); //Directive release memory
        }
        /// <summary>
        /// Read data from AI buffer. The formated data will be return in buf.
        /// </summary>       
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data. </param>
        /// <param name="timeout">Wait time, in milliseconds.Setting it to -1 indicates an infinite time.</param>
        public void ReadData(ref double[,] buf, int timeout)
        {
            // For a 2D buffer, the total element count divided by the channel count gives samples
            // per channel.
            ReadData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Read data from AI buffer. The formated data will be return in buf.
        /// </summary>
        /// <param name="buf">A pointer to a buffer to receive the formated data. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void ReadData(nint buf, int samplesPerChannel, int timeout)
        {
            int errStatus = 0;
            uint actualRead = 0;
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }

            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            errStatus = JY6301Import.SOLLAREX_AI_ReadData(_device.Handle, buf, (uint)samplesPerChannel, timeout, out actualRead);
            if (errStatus != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(errStatus));
            }
        }

        /// <summary>
        /// Read a single acquired sample point from all channels of the task in single point sampling mode.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data.</param>
        public void ReadSinglePoint(ref double[]buf)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }
            // The buffer must hold exactly one value per channel, in the same order as Channels.
            if (buf.Length != Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length should be equal to the number of channels.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            // The -1 timeout makes this wait without limit for the next point.
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePoint(_device.Handle, buf, -1);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }
        /// <summary>
        /// Read a single acquired sample point from all channels of the task in single point sampling mode.
        /// </summary>
        /// <param name="buf">A pointer to a buffer to receive the formated data. </param>
        public void ReadSinglePoint(nint buf)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePoint(_device.Handle, buf, -1);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }
        /// <summary>
        /// Read a single acquired sample point from the specific channel of the task in single point sampling mode.
        /// </summary>
        /// <param name="readValue"></param>
        /// <param name="channelID">Channel ID.</param>
        public void ReadSinglePoint(ref double readValue, int channelID)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }

            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            // channelID is passed straight to the driver, with no check that it is in Channels.
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePointOfSpecifiedChannel(_device.Handle, channelID, out readValue);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }
        /// <summary>
        /// Read a single acquired sample point from all channels of the task in single point sampling mode.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data.</param>
        public void ReadSingleRawPoint(ref double[] buf)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }
            if (buf.Length != Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length should be equal to the number of channels.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 0);
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePoint(_device.Handle, buf, -1);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }
        /// <summary>
        /// Read a single acquired sample point from all channels of the task in single point sampling mode.
        /// </summary>
        /// <param name="buf">A pointer to a buffer to receive the formated data.</param>
        public void ReadSingleRawPoint(nint buf)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 0);
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePoint(_device.Handle, buf, -1);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }
        /// <summary>
        /// Read a single acquired sample point from the specific channel of the task in single point sampling mode.
        /// </summary>
        /// <param name="readValue"></param>
        /// <param name="channelID">Channel ID.</param>
        public void ReadSingleRawPoint(ref double readValue, int channelID)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
            }
            if (Mode != AIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method cannot be called when the sample mode is not single point mode.");
            }

            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 0);
            _result = JY6301Import.SOLLAREX_AI_ReadSinglePointOfSpecifiedChannel(_device.Handle, channelID, out readValue);
            if (_result != 0)
            {
                throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
            }
        }

        /// <summary>
        /// Send a software trigger.
        /// </summary>
        public void SendSoftwareTrigger()
        {
            int errCode;
            int errCodeRef = 0;
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is idle.");
            }
            if (Trigger.Type != AITriggerType.Soft)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while trigger type is not software trigger.");
            }
            // In Start mode, both soft trigger codes 2 and 0 are sent. The call fails as not
            // waiting only when neither one was awaited. A not-waiting result from just one of
            // them is accepted, and any other negative code is thrown.
            switch (Trigger.Mode)
            {
                case AITriggerMode.Start:
                    errCodeRef = JY6301Import.SOLLAREX_AI_SendSoftTrigger(_device.Handle, 2);

                    errCode = JY6301Import.SOLLAREX_AI_SendSoftTrigger(_device.Handle, 0);
                    if (errCode == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger && errCodeRef == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.TriggerStateNotMatch, "Trigger state not match. It may not cuurently wait for the soft trigger signal.");
                    }
                    if (errCode != 0 || errCodeRef != SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
                    {
                        if (errCode != SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger || errCodeRef != 0)
                        {
                            if (errCode < 0)
                            {
                                throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode, MethodBase.GetCurrentMethod()));
                            }
                            else if (errCodeRef < 0)
                            {
                                throw new JYDriverException(errCodeRef, SolbeNor.GetErrorCodeMessage(errCodeRef, MethodBase.GetCurrentMethod()));
                            }
                        }
                    }
                    break;
                case AITriggerMode.Reference:
                    // Reference mode sends only code 1.
                    errCode = JY6301Import.SOLLAREX_AI_SendSoftTrigger(_device.Handle, 1);
                    if (errCode == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.TriggerStateNotMatch, "Trigger state not match. It may not cuurently wait fir the soft trigger signal.");
                    }
                    if (errCode < 0) 
                    {
                        throw new JYDriverException(errCode, SolbeNor.GetErrorCodeMessage(errCode));
                    }
                    break;
                default:
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall);
            }
        }

        /// <summary>
        /// Reads record preview data. Call this method repeatedly to stream a continuous set of data from the buffer.
        /// </summary>
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is idle.");
            }
            // Any exception raised on the writer thread is rethrown here on the caller's thread
            // before the preview data is returned.
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");
            }
            if (samplesPerChannel <= 0) 
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "samplesPerChannel cannot be less than or equal to 0.");

            }
            // Dimension 0 must hold at least samplesPerChannel rows and dimension 1 at least the
            // channel count.
            if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count) 
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Invalid user data buffer. " +
                    "the number of rows should not less than {0}, the number of columns should equal to {1}",
                    samplesPerChannel, Channels.Count);
            }

            // More than the preview buffer's capacity can never be waited for, so such a request
            // fails at once instead of timing out.
            if ((samplesPerChannel * Channels.Count) > _circularBuffer.BufferSize)
            {
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow,
                "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.",
                _circularBuffer.BufferSize);
            }
            DateTime dtStartTime = DateTime.Now;
            // The loop polls every 10 ms until enough elements are queued, the recording ends, or
            // the timeout runs out. A timeout of -1 waits without limit.
            while ((DateTime.Now - dtStartTime).TotalMilliseconds < timeout || timeout == -1) 
            {
                if (_circularBuffer.NumOfElement >= (samplesPerChannel * Channels.Count))
                {
                    _circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
                    return;
                }
                else if (!_recordRuning) 
                {
                    throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Unable to obtain preview data of sufficient length because the streaming has ended.");
                }
                else 
                {
                    Thread.Sleep(10);
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Get record preview data timeout.");
        }
        /// <summary>
        /// Reads record preview data. Call this method repeatedly to stream a continuous set of data from the buffer.
        /// </summary>
        /// <param name="buf">An 2D array which "EnabledChannelN" is rows and "samplesPerChannelt" is columns  for storing the acquired data. </param>
        /// <param name="timeout">Wait time, in milliseconds.Setting it to -1 indicates an infinite time.</param>
        public void GetRecordPreviewData(ref double[,] buf, int timeout=-1)
        {
            // Samples per channel is the total element count divided by the channel count.
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Reads record preview data. Call this method repeatedly to stream a continuous set of data from the buffer.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data. The length andN of buf is N=samplesPerChannel × EnabledChannelN. </param>
        /// <param name="samplesPerChannel">Specifies the number of samples per channel to acquire.</param>
        /// <param name="timeout">Timeout duration in milliseconds.</param>
        public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is idle.");
            }
            _threadException.ReportThreadExceptions();
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");
            }
            if (samplesPerChannel <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "samplesPerChannel cannot be less than or equal to 0.");

            }
            if (buf.Length < (samplesPerChannel * Channels.Count))
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Invalid user data buffer. " +
                    "the length should not less than {0}",
                    samplesPerChannel * Channels.Count);
            }
            if ((samplesPerChannel * Channels.Count) > _circularBuffer.BufferSize) 
            {
                throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow,
                "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.",
                 _circularBuffer.BufferSize);
            }
            DateTime dtStartTime = DateTime.Now;
            while ((DateTime.Now - dtStartTime).TotalMilliseconds < timeout || timeout == -1) 
            {
                if (_circularBuffer.NumOfElement >= (samplesPerChannel * Channels.Count))
                {
                    _circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
                    return;
                }
                else if (!_recordRuning)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Unable to obtain preview data of sufficient length because the streaming has ended.");
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Get record preview data timeout.");

        }

        /// <summary>
        /// Reads record preview data. Call this method repeatedly to stream a continuous set of data from the buffer.
        /// </summary>
        /// <param name="buf">An array for storing the acquired data. The length andN of buf is N=samplesPerChannel × EnabledChannelN. </param>
        /// <param name="timeout">Wait time, in milliseconds.Setting it to -1 indicates an infinite time.</param>
        public void GetRecordPreviewData(ref double[] buf, int timeout=-1)
        {
            GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
        }

        /// <summary>
        /// Reads record status.
        /// </summary>
        /// <param name="recordedLength">The number of sampling points that have already been recording.</param>
        /// <param name="recordDone">Whether the recording has been completed.</param>

        public void GetRecordStatus(out ulong recordedLength, out bool recordDone)
        {
            if (!_isRuning)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while task is idle.");
            }
            if (Mode != AIMode.Record)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");
            }
            // The recorded length is counted in samples per channel and only changes in whole
            // blocks, except for the final partial block in SpecificLength mode.
            recordedLength = (ulong)_writeDateLength;
            recordDone = !_recordRuning;
            // Thread exceptions are reported after the out values are set, but they still throw
            // before the caller can use those values.
            _threadException.ReportThreadExceptions();
        }

        private void ApplyOnboardItems() 
        {
            foreach (SignalExportDestination index in SignalExport.Destination.Keys)
            {
                // Export destinations are registered with the flag set to true, while the sample
                // clock and trigger inputs use false. The task's hash code identifies the owner,
                // so the same object must both register and log out.
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)index, this.GetHashCode(), true);
            }
            if (SampleClock.Source == AISampleClockSource.External)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, this.GetHashCode(), false);
            }
            if (Trigger.Type == AITriggerType.Digital)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, this.GetHashCode(), false);
            }
        }
        private void ReleaseOnboardItems()
        {
            // Stop() calls this even when the task never started, so the method must be able to
            // run without any prior registration.
            if (this.Device == null)
            {
                return;
            }
            foreach (SignalExportDestination index in SignalExport.Destination.Keys)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)index, this.GetHashCode());
            }
            if (SampleClock.Source == AISampleClockSource.External)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, this.GetHashCode());
            }
            if (Trigger.Type == AITriggerType.Digital)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, this.GetHashCode());
            }
        }

        private void CheckParam()
        {
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be less than or equal to 0.");
            }
            // The channel count is checked against the terminal limit again here, since the
            // terminal type can be changed after channels are added.
            if (Channels.Count > 20 && _rtdTerminal == RTDTerminal.FourWire)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Only up to 20 channels can be added when using a 4-wire RTD.");
            }
            if (Channels.Count > 32 && _rtdTerminal == RTDTerminal.ThreeWire)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Only up to 32 channels can be added when using a 3-wire RTD.");
            }
            if (Channels.Count > 32 && _rtdTerminal == RTDTerminal.TwoWire)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, "Only up to 32 channels can be added when using a 2-wire RTD.");
            }
            if (_sampleRate < 0.275 || _sampleRate > 800)
            {
                throw new JYDriverException(SolbeNorCode.ErrorParam, string.Format("Sample rate parameters invalid, the maximum is {0}, the minimum is {1}", 800, 0.275));
            }
            switch (Mode)
            {
                case AIMode.Finite:
                    if (SamplesToAcquire <= 0)
                    {
                        throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of sampling points to be read per channel cannot be less than or equal to 0 in Finite mode.");
                    }
                    else if (SamplesToAcquire * Channels.Count * 4 > 536870912L)
                    {
                        throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of sampling points to be read exceeds onboard memory capacity limit.");
                    }
                    // In reference mode the pre-trigger count has to fit within the finite sample
                    // count.
                    if (Trigger.Mode == AITriggerMode.Reference 
                        && (ulong)Trigger.PreTriggerSamples > (ulong)SamplesToAcquire)
                    {
                        throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of pre-trigger samples cannot exceed the total number of samples to acquire.");
                    }
                    break;
                case AIMode.Continuous:
                case AIMode.Record:
                    // Continuous and Record modes have no end point, so a reference trigger is not
                    // allowed.
                    if (Trigger.Mode == AITriggerMode.Reference)
                    {
                        throw new JYDriverException(SolbeNorCode.ErrorParam, "Reference trigger does not match with continous/record sample mode.");
                    }
                    break;
                case AIMode.Single:
                    if (Trigger.Type != AITriggerType.Immediately)
                    {
                        throw new JYDriverException(SolbeNorCode.ErrorParam, "Single point sampling mode does not support any trigger function.");
                    }
                    break;
                default:
                    break;
            }
        }

        private int ConfigChannelTopology()
        {
            // The terminal type is sent before the RTD type; a refused terminal type is returned
            // to Start() before the RTD type is sent.
            int errStatus = JY6301Import.SOLLAREX_AI_SetTerminalType(_device.Handle, (int)_rtdTerminal);
            if (errStatus != 0)
            {
                return errStatus;
            }
            return JY6301Import.SOLLAREX_AI_SetRTDType(_device.Handle, (int)_rtdType);
        }
        private int ConfigChannels()
        {
            int errStatus = 0;
            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "At least one channel must be added.");
            }
            UInt32[] t_chnsID = new uint[Channels.Count];
            double[] t_maxTempRange = new double[Channels.Count];
            for (int i = 0; i < Channels.Count; ++i)
            {
                // The IDs are truncated to 16 bits. Valid IDs only go up to 31, so nothing is
                // lost.
                t_chnsID[i] = (ushort)Channels[i].ChannelID;
                t_maxTempRange[i] = Channels[i].MaxResistanceRange;
            }
            errStatus = JY6301Import.SOLLAREX_AI_EnableChannel(_device.Handle, (uint)Channels.Count, t_chnsID, t_maxTempRange);

            return errStatus;
        }
        private int ConfigMode()
        {
            // Continuous and Record both map to driver mode 1. Record differs only in the
            // host-side writer thread.
            uint sampleMode = 1;
            switch (Mode)
            {
                case AIMode.Continuous:
                    sampleMode = 1;
                    break;
                case AIMode.Record:
                    sampleMode = 1;
                    break;
                case AIMode.Finite:
                    sampleMode = 0;
                    break;
                case AIMode.Single:
                    sampleMode = 2;
                    break;
                default:
                    break;
            }
            return JY6301Import.SOLLAREX_AI_SetSampleMode(_device.Handle, sampleMode);
        }
        private int ConfigSampleRate()
        {
            int errStatus = 0;
            // Single and onboard-clock modes send the set rate with a clock flag of 0, and the
            // driver status is returned.
            if (Mode == AIMode.Single)
            {
                errStatus = JY6301Import.SOLLAREX_AI_SetSampleRate(_device.Handle, _sampleRate, (int)PowerLineRejection.Frequency, 0, out _actualSampleRate, out _pwrRejOn);
                return errStatus;
            }
            else
            {
                if (SampleClock.Source == AISampleClockSource.Internal)
                {
                    errStatus = JY6301Import.SOLLAREX_AI_SetSampleRate(_device.Handle, _sampleRate, (int)PowerLineRejection.Frequency, 0, out _actualSampleRate, out _pwrRejOn);
                    return errStatus;
                }
                else
                {
                    // An external clock sends the expected rate with a clock flag of 1 and then
                    // selects the terminal. A refused rate is returned before the terminal is set.
                    errStatus = JY6301Import.SOLLAREX_AI_SetSampleRate(_device.Handle, SampleClock.External.ExpectedRate, (int)PowerLineRejection.Frequency, 1, out _actualSampleRate, out _pwrRejOn);
                    if (errStatus != 0)
                    {
                        return errStatus;
                    }
                    errStatus = JY6301Import.SOLLAREX_AI_SetExternalSampleClockTerminal(_device.Handle, (int)SampleClock.External.Terminal);
                }
            }
            return errStatus;
        }
        private int ConfigSampleToAcquire()
        {
            // The same 128,000,000 total cap is used as in the SamplesToAcquire getter, so the
            // value sent matches what the getter reports.
            if ((long)_samplesToAcquire * Channels.Count > 128000000)
            {
                _actualSamplesToAcquire = (int)Math.Floor((double)(128000000 / Channels.Count));
            }
            else
            {
                _actualSamplesToAcquire = _samplesToAcquire;
            }

            return JY6301Import.SOLLAREX_AI_SetSamplesToAcquire(_device.Handle, (uint)_actualSamplesToAcquire);
        }
        int ConfigTigger()
        {
            int errCode = 0;
            if (Trigger.Type == AITriggerType.Digital && Trigger.Digital.Source == AIDigitalTriggerSource.PXI_Star)
            {

                int did = 0;
                errCode = JY6301Import.SOLLAREX_GetDeviceID(_device.Handle, out did);
                // This device ID is refused as a PXI-STAR trigger source, as the error message
                // explains.
                if (did == 41729)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "PCIe devices cannot use PXI-STAR as a digital trigger source");
                }

            }
            // An immediate trigger clears pre-trigger samples, retriggers and all three trigger
            // types. Once a call fails, the later calls are skipped and its status is returned.
            if (Trigger.Type == AITriggerType.Immediately)
            {
                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetPreTriggerSamples(_device.Handle, 0);
                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetReTriggerCount(_device.Handle, 0);

                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetReferenceTriggerType(_device.Handle, 0);
                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetStartTriggerType(_device.Handle, 0);
                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetAdvanceTriggerType(_device.Handle, 0);
            }
            else
            {
                if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetReTriggerCount(_device.Handle, Trigger.ReTriggerCount);
                // In Start mode the trigger type is applied to both the start trigger and the
                // advance trigger, using the same digital source and edge. The reference trigger
                // is cleared.
                if (Trigger.Mode == AITriggerMode.Start)
                {
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetPreTriggerSamples(_device.Handle, 0);

                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetReferenceTriggerType(_device.Handle, 0);
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetStartTriggerType(_device.Handle, (int)Trigger.Type);
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetDigitalStartTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetAdvanceTriggerType(_device.Handle, (int)Trigger.Type);
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetDigitalAdvanceTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                }
                else if(Trigger.Mode == AITriggerMode.Reference)
                {
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetPreTriggerSamples(_device.Handle, Trigger.PreTriggerSamples);

                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetStartTriggerType(_device.Handle, 0);
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetReferenceTriggerType(_device.Handle, (int)(Trigger.Type));
                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetDigitalReferenceTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

                    if (errCode == 0) errCode = JY6301Import.SOLLAREX_AI_SetAdvanceTriggerType(_device.Handle, 0);
                }
            }
            // Each call runs only while errCode is 0, so the first failing driver call's status
            // reaches Start().
            return errCode;
        }

        private int _result;
        private bool _overflow;
        private ulong _recordDataLength;
        private ulong  _writeDateLength;
        private bool _recordRuning;
        private CircularBufferEx<double> _circularBuffer;
        private Thread _thdWriteDataFile;
        private FileStream _fs;
        private int _recordBlockSize;
        private int _pwrRejOn;
        /// <summary>
        /// This runs on the writer thread in Record mode. It reads blocks of scaled data, appends
        /// them to the file, and feeds the preview buffer until _recordRuning is cleared.
        /// </summary>
        private void WriteFileThread()
        {
            int errCode = 0;
            double[] t_data = new double[_recordBlockSize * Channels.Count];
            byte[] t_writeData = new byte[_recordBlockSize * Channels.Count * Marshal.SizeOf(typeof(double))];
            uint actualRead = 0;
            int counter = 0;
            // The read type is set once at thread start. A user read issued during recording could
            // switch it to raw.
            JY6301Import.SOLLAREX_AI_SetReadDataType(_device.Handle, 1);
            try
            {
            try
            {
            while (_recordRuning)
            {
                // The block-size threshold is compared with the per-channel sample count reported
                // by the driver.
                if (AvailableSamples >= (ulong)_recordBlockSize)
                {
                    // When the preview buffer is full it is emptied completely, so a reader that
                    // falls behind loses up to a second of preview data instead of blocking the
                    // writer.
                    if (_circularBuffer.CurrentCapacity <= 0)
                    {
                        _circularBuffer.Clear();
                    }
                    // The 150 ms timeout is short because data already available was checked
                    // first. An error ends the writer, which closes the file and keeps the error
                    // with the thread exceptions.
                    errCode = JY6301Import.SOLLAREX_AI_ReadData(_device.Handle, t_data, (uint)_recordBlockSize, 150, out actualRead);
                    if (errCode != 0)
                    {
                        throw new Exception(SolbeNor.GetErrorCodeMessage(errCode));
                    }
                    Buffer.BlockCopy(t_data, 0, t_writeData, 0, t_writeData.Length);
                    // On the last partial block in SpecificLength mode, only the remaining samples
                    // for each channel are written. For example, 7 remaining samples with 4
                    // channels is 7×4×8 = 224 bytes.
                    if (Record.Mode == AIRecordMode.Finite && (_recordDataLength - _writeDateLength) < (ulong)_recordBlockSize)
                    {
                        WriteDataToFile(t_writeData, 0, (int)(_recordDataLength - _writeDateLength) * Channels.Count * Marshal.SizeOf(typeof(double)));
                        _writeDateLength = _recordDataLength;
                    }
                    else
                    {
                        WriteDataToFile(t_writeData, 0, t_writeData.Length);
                        _writeDateLength += (ulong)_recordBlockSize;
                    }

                    counter++;
                    // The full block goes into the preview buffer even when only part of it was
                    // written to the file.
                    _circularBuffer.Enqueue(t_data);
                    //Verify if record is completed.
                    if (Record.Mode == AIRecordMode.Finite && _recordDataLength == _writeDateLength)
                    {
                        _recordRuning = false;
                    }
                }
                else
                {
                    Thread.Sleep(50);
                }
            }
            }
            finally
            {
            // Once the loop ends, the file is closed and the hardware stopped here, so a
            // SpecificLength recording finishes without waiting for Stop().
            CloseRecordFile();
            }
            }
            catch (Exception ex)
            {
                // A failed read, write or close ends the recording, and the error is kept with
                // the thread exceptions.
                _recordRuning = false;
                _threadException.AppendThreadException(new VALDERIX.JYDriverException(VALDERIX.JYDriverExceptionPublic.ErrorParam, ex.Message));
            }
            errCode = JY6301Import.SOLLAREX_AI_Stop(_device.Handle);
        }
        private int CreateRecordFile()
        {
            // Create empties an existing file before recording starts.
            _fs = new FileStream(Record.FilePath, FileMode.Create);
            return 0;
        }
        private int WriteDataToFile(byte[] data, int index, int count)
        {
            if (data == null)
            {
                throw new ArgumentException("data parameter cannot be null!");
            }
            _fs.Write(data, index, count);
            return 0;
        }

        private int CloseRecordFile()
        {
            _fs.Close();
            return 0;
        }

        //Destructor of AITask.It will automatically release resources
        ~JY6301AITask()
        {
            // The finalizer stops the task only if it is still running. It calls Stop(), which can
            // throw and which calls into the driver from the finalizer thread.
            if (_isRuning)
            {
                //Stop task 
                Stop();
            }
        }

        private JYDriverThreadExceptionManager _threadException = new JYDriverThreadExceptionManager();

        /// <summary>
        /// The array is sized for 32 channels, the largest two-wire or three-wire count, and is
        /// refilled by the SampleRate getter on each read.
        /// </summary>
        private uint[] _chnsID = new uint[32];

    }
}
