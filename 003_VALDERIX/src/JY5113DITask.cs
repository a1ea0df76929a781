/*
 * Wraps the VALDERIX digital-input calls for one board. It keeps line choices, mode, clock, sample
 * count and trigger in memory. Start pushes each setting to the driver in a fixed order, arms the
 * signal export, starts acquisition and registers the task with its device. While started, the
 * buffer-status properties and the software trigger reach the driver. The ReadData overloads turn
 * raw 16-bit samples into one bit, eight lines, or one column per channel. Stop clears the started
 * flag, resets the export and unregisters the task before the driver stop call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace VALDERIX
{
    /// <summary>
    /// One digital input task on a VALDERIX board. Settings are only sent to the driver in Start, so
    /// changes made while running take effect on the next Start.
    /// </summary>
    public sealed class JY5113DITask
    {
        /// <summary>
        /// Shared board object found by slot number or name. Every driver call in this class passes
        /// its Handle.
        /// </summary>
        private JY5113Device _deviceHandle;
        /// <summary>
        /// Rate the driver reports back from SetSampleRate in ConfigSampleRate. Nothing here reads
        /// it.
        /// </summary>
        private double _actualSampleRate;
        //adjustedSampleRate and sampleRate is different,sampleRate=deviceclockrate/n
        private double _adjustedSampleRate;
        /// <summary>
        /// Set only at the end of a Start that succeeded, and cleared first in Stop. It gates the
        /// buffer-status properties and SendSoftwareTrigger.
        /// </summary>
        private bool _isStart = false;
        private int _result = 0;
        /// <summary>
        /// Last outputs of CheckBufferStatus. Both AvailableSamples and TransferedSamples overwrite
        /// all three on each read.
        /// </summary>
        private ulong _availableSamples = 0;
        private ulong _transferedSamples = 0;
        private bool _overrun = false;
        private readonly int _line_MAX_Num = 16;
        /// <summary>
        /// Reused target for the all-lines single-point read. Entries are indexed by line number,
        /// not by channel position.
        /// </summary>
        private byte[] _allLineValues = new byte[16];

        public JY5113DITask(int slotNum)
        {
            // GetInstance gives the device object for the slot. A null result means no usable
            // board, so construction fails before any default is set.
            _deviceHandle = JY5113Device.GetInstance((ushort)slotNum);
            if (_deviceHandle == null)
            {
                throw new JYDriverException("Board number Invalid",
                     JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new List<DIChannel>();
            // Defaults used until the caller changes them: 10000 Hz requested rate, 1000 samples,
            // immediate start trigger, single mode. None of them reach the driver before Start.
            _adjustedSampleRate = 10000.0;
            SamplesToAcquire = 1000;
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0, DITriggerMode.Start);
            SampleClock = new DISampleClock();
            SignalExport = new DISignalExport(_deviceHandle);
            Mode = DIMode.Single;
        }
        public JY5113DITask(string boardName)
        {
            // Same setup as the slot-number constructor, but the board is looked up by name.
            _deviceHandle = JY5113Device.GetInstance(boardName);
            if (_deviceHandle == null)
            {
                throw new JYDriverException("Board number Invalid",
                     JYDriverExceptionPublic.InitializeFailed);
            }

            Channels = new List<DIChannel>();
            _adjustedSampleRate = 10000.0;
            SamplesToAcquire = 1000;
            Trigger = new DITrigger(DITriggerType.Immediate, 0, 0, DITriggerMode.Start);
            SampleClock = new DISampleClock();
            SignalExport = new DISignalExport(_deviceHandle);
            Mode = DIMode.Single;
        }

        public List<DIChannel> Channels
        {
            get;
            private set;
        }
        public DIMode Mode
        {
            get;
            set;
        }
        /// <summary>
        /// The board clock can only be divided by a whole number. The getter therefore reports the
        /// rate reachable at or above the requested one, not the stored request.
        /// </summary>
        public double SampleRate
        {
            get
            {
                // Example with a 100 MHz clock and 30000 Hz requested: 100e6/30000 = 3333.33 is
                // floored to 3333, so the getter returns about 30003.0 Hz.
                uint divId = (uint)Math.Floor(_deviceHandle.BoardClockRate / _adjustedSampleRate);
                return _deviceHandle.BoardClockRate / divId;
            }
            set
            {
                // Only the raw request is kept. Rounding to a divider happens in the getter and in
                // the driver at Start.
                _adjustedSampleRate = value;
                if (_adjustedSampleRate <= 0.0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter,
                        "SampleRate cannot less than or equal to 0");
                }
            }
        }
        public int SamplesToAcquire
        {
            get;
            set;
        }
        public DISampleClock SampleClock
        {
            get;
            set;
        }
        /// <summary>
        /// Fixed value returned without asking the driver.
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                return 0x02000000;
            }
        }
        public ulong AvailableSamples
        {
            get
            {
                // Before Start or after Stop, 0 is returned without touching the driver.
                if (_isStart)
                {
                    _result = JY5113Import.VALDERIX_DI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples,
                        out _transferedSamples, out _overrun);
                    if (_result != 0)
                    {
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result));
                    }
                    // An overrun flag from the driver is raised as an exception, so callers get no
                    // count once the buffer has overrun.
                    if (_overrun)
                    {
                        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "portNum Invalid");
                    }
                }
                else
                {
                    return 0;
                }
                return _availableSamples;
            }
        }
        public ulong TransferedSamples
        {
            get
            { 
                // Returns the driver's transfer count while started. Unlike AvailableSamples, this
                // getter does not check the status code or the overrun flag.
                if (_isStart)
                {
                    _result = JY5113Import.VALDERIX_DI_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples,
                        out _transferedSamples, out _overrun);
                   
                    return _transferedSamples;
                }
                else
                {
                    return 0;
                }
            }
        }

        public DITrigger Trigger
        {
            get;
            set;
        }
        public DISignalExport SignalExport
        {
            get;
            set;
        }
        public JY5113Device Device
        {
            get { return _deviceHandle; }
        }

        public void AddChannel(int lineNum)
        {
            // Accepts -1 or line numbers 0 through _line_MAX_Num inclusive. Anything else throws
            // before Channels changes.
            if ((lineNum != -1) && ((lineNum < 0) || (lineNum > _line_MAX_Num)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "LineNum Invalid");
            }
            if (-1 == lineNum)
            {
                Channels.Clear();
                for (int i = 0; i < _line_MAX_Num; i++)
                {
                    Channels.Add(new DIChannel(i));
                }
            }
            else
            {
                // Adding a line that is already present does nothing, so each line appears at most
                // once in Channels.
                int index = Channels.FindIndex(t => t.LineNum == lineNum);
                if (index >= 0)
                {
                    return;
                }
                else
                {
                    Channels.Add(new DIChannel(lineNum));
                }
            }

           
        }
        public void AddChannel(int[] linesNum)
        {
            for (int i = 0; i < linesNum.Length; i++)
            {
                // Each entry is checked as it is reached. If a later entry is out of range, the
                // lines added before it stay in Channels. -1 is rejected here.
                if ((linesNum[i] < 0) || (linesNum[i] > _line_MAX_Num))
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "lineNum Invalid");
                }

                int index = Channels.FindIndex(t => t.LineNum == linesNum[i]);
                if (index >= 0)
                {
                    continue;
                }
                else
                {
                    Channels.Add(new DIChannel(linesNum[i]));
                }
            }
        }

       
        public void RemoveChannel(int lineNum)
        {
            // -1 clears every channel. A valid line that is not in the list is ignored without
            // error.
            if ((lineNum != -1) && ((lineNum < 0) || (lineNum > 16)))
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "LineNum Invalid");
            }

            if (-1 == lineNum)
            {
                Channels.Clear();
            }
            else
            {
                int index = Channels.FindIndex(t => t.LineNum == lineNum);
                if (index >= 0)
                {
                    Channels.RemoveAt(index);
                }
            }
        }
      
        public void SendSoftwareTrigger()
        {
            int result = 0;
            // Before Start the call returns without effect and raises no error. Trigger.Mode
            // chooses which trigger the driver fires.
            if (_isStart)
            {
                result = JY5113Import.VALDERIX_DI_SendSoftTrigger(_deviceHandle.Handle, (int)Trigger.Mode);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }
        /// <summary>
        /// Order matters: lines, mode, clock and rate, sample count and trigger are all set before
        /// the driver start. The first failing step throws and skips the rest. _isStart then stays
        /// false, and the task is not registered with the device.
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
            //config sampleclock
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
            // The export is armed before the driver start so that exported signals are ready when
            // acquisition begins.
            SignalExport.Arm();
            result = JY5113Import.VALDERIX_DI_Start(_deviceHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // The task is registered under its hash code. Stop removes the same key, so both must
            // run on the same instance.
            Device.AddRuningTask(GetHashCode());
            _isStart = true;
        }

        public void Stop()
        {
            int result = 0;
            // The flag is cleared before the driver stop. The status properties return 0 even if
            // the stop call then throws.
            _isStart = false;
            SignalExport.Reset();
            Device.RemoveRuningTask(GetHashCode());
            result = JY5113Import.VALDERIX_DI_Stop(_deviceHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
        }

        /// <summary>
        /// Reads one line immediately, without Start. The line must already be in Channels. Only a
        /// driver byte of 1 gives true.
        /// </summary>
        public void ReadSinglePoint(ref bool readValue, int line)
        {
            //result
            int result = 0;
            byte[] value = new byte[1];
            int index = Channels.FindIndex(t => t.LineNum == line);
            if (index >= 0)
            {
                result = JY5113Import.VALDERIX_DI_ReadSinglePoint(_deviceHandle.Handle, value, line);
                if (result != 0)
                {
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
                readValue = (value[0] == 1) ? true : false;
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "lineIsNotAdd");
            }
        }
        public void ReadSinglePoint(ref bool[] readValues)
        {
            //result
            int result = 0;
            // The array must hold at least one entry per channel. Extra entries are left
            // untouched.
            if (readValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                   "InvalidUserDataBuffer!");
            }

            // Line argument -1 asks the driver for every line at once, filling _allLineValues by
            // line number.
            result = JY5113Import.VALDERIX_DI_ReadSinglePoint(_deviceHandle.Handle, _allLineValues,
                -1);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // The driver fills one byte per line, by line number; entry i is the byte of the
                // i-th channel's line, so the order is the position in Channels.
                readValues[i] = (_allLineValues[Channels[i].LineNum] == 1) ? true : false;
            }
        }
        /// <summary>
        /// Needs at least one channel, because Channels[0] is read after the driver call. Blocks in
        /// the driver for up to timeOut, 10000 by default.
        /// </summary>
        public void ReadData(ref short[] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            int result = 0;
            uint actualRead = 0;

            if (dataBuffer.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                   "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire == 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                    "ReadPointInvalid" );
            }
            ushort[] buffer = new ushort[samplesToAcquire];

            // Up to samplesToAcquire raw 16-bit words, one bit per line, are copied into buffer.
            // actualRead is not used to shorten the unpacking loop.
            result = JY5113Import.VALDERIX_DI_ReadData(_deviceHandle.Handle, buffer, samplesToAcquire, timeOut, out actualRead);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            for (var index1 = 0; index1 < samplesToAcquire; index1++)
            {
                dataBuffer[index1] = (short)((buffer[index1] >> Channels[0].LineNum) & 0xFF);
            }

            buffer = null;
        }
        /// <summary>
        /// Single-line form: each output byte is 0 or 1, taken from the first channel's line only.
        /// Other channels are ignored.
        /// </summary>
        public void ReadData(ref byte[] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            if (dataBuffer.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                   "InvalidUserDataBuffer!");
            }

            if (samplesToAcquire == 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                    "ReadPointInvalid" );
            }
            uint actualRead = 0;
            ushort[] buffer = new ushort[samplesToAcquire];
            int result = JY5113Import.VALDERIX_DI_ReadData(_deviceHandle.Handle, buffer,
                samplesToAcquire, timeOut, out actualRead);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            for (var index1 = 0; index1 < samplesToAcquire; index1++)
            {
                dataBuffer[index1] = (byte)((buffer[index1] >> (int)Channels[0].LineNum) & 0x01);
            }

            buffer = null;
        }
        /// <summary>
        /// Row per sample, column per channel. The buffer needs at least samplesToAcquire rows and
        /// Channels.Count columns.
        /// </summary>
        public void ReadData(ref byte[,] dataBuffer, uint samplesToAcquire, int timeOut = 10000)
        {
            //result
            int result = 0;
            uint actualRead = 0;

            if (dataBuffer.GetLength(0) < samplesToAcquire ||
                dataBuffer.GetLength(1) < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                   "InvalidUserDataBuffer!");
            }
            if (samplesToAcquire == 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                    "ReadPointInvalid");
            }
            ushort[] buffer = new ushort[samplesToAcquire];

            result = JY5113Import.VALDERIX_DI_ReadData(_deviceHandle.Handle, buffer,
                samplesToAcquire, timeOut, out actualRead);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            for (var index1 = 0; index1 < samplesToAcquire; index1++)
            {
                for (int i = 0; i < Channels.Count; i++)
                {
                    // Column i follows the position in Channels, not the line number. Example: raw
                    // 0x0005 with Channels [0, 2, 1] gives 1, 1, 0.
                    dataBuffer[index1, i] = (byte)((buffer[index1] >> Channels[i].LineNum) & 0x01);
                }

            }

            buffer = null;
        }

        /// <summary>
        /// An empty channel list throws here. It does not return a code, so Start never sends an
        /// empty line set.
        /// </summary>
        private int ConfigChannels()
        {
            int result = 0;

            if (Channels.Count <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded,
                    "NoChannelAdded!");
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // Each call sends the full list of line numbers in Channels order with its count.
                // OR-ing the results leaves a nonzero value if any call fails.
                result |= JY5113Import.VALDERIX_DI_AddLines(_deviceHandle.Handle,
                    Channels.Select(x => x.LineNum).ToArray<int>(), (uint)Channels.Count);
            }

            return result;
        }
        private int ConfigMode()
        {
            int result = 0;
            result = JY5113Import.VALDERIX_DI_SetMode(_deviceHandle.Handle, (int)Mode);
            return result;
        }
        private int ConfigSampleRate()
        {
            int result = 0;
            // The clock source and external terminal and rate are set before the rate.
            // SetSampleRate also writes the driver's achieved rate into _actualSampleRate.
            result = JY5113Import.VALDERIX_DI_SetSampleClock(_deviceHandle.Handle, (int)SampleClock.Source,
                    (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            result |= JY5113Import.VALDERIX_DI_SetSampleRate(_deviceHandle.Handle, _adjustedSampleRate, out _actualSampleRate);

            return result;
        }
        private int ConfigSampleToAcquire()
        {
            int result = 0;

            result = JY5113Import.VALDERIX_DI_SetSamplesToAcquire(_deviceHandle.Handle, SamplesToAcquire);

            return result;
        }
        private int ConfigTigger()
        {
            int result = 0;
            //pre-trigger
            result = JY5113Import.VALDERIX_DI_SetPreTriggerSamples(_deviceHandle.Handle, Trigger.PreTriggerSamples);
            // With an immediate trigger, no edge or trigger type is configured and acquisition
            // starts on the driver start call.
            if (Trigger.Type == DITriggerType.Immediate)
            {
                return result;
            }
            // Start mode programs the start trigger. Any other mode programs the reference trigger
            // with the same source and edge.
            if (Trigger.Mode == DITriggerMode.Start)
            {
                result |= JY5113Import.VALDERIX_DI_SetDigitalStartTrigger(_deviceHandle.Handle, (int)Trigger.Digital.Source,
                    (int)Trigger.Digital.Edge);
                result |= JY5113Import.VALDERIX_DI_SetStartTriggerType(_deviceHandle.Handle, (int)Trigger.Type);
            }
            else
            {
                result |= JY5113Import.VALDERIX_DI_SetDigitalReferenceTrigger(_deviceHandle.Handle,
                    (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
                result |= JY5113Import.VALDERIX_DI_SetReferenceTriggerType(_deviceHandle.Handle, (int)Trigger.Type);

            }
            return result;
        }
        /// <summary>
        /// Does no cleanup. A started task is neither stopped nor removed from the device's
        /// running-task list here, so Stop must be called explicitly.
        /// </summary>
        ~JY5113DITask()
        {
        }
    }
}
