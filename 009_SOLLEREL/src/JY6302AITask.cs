using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SOLLEREL.Utility;

namespace SOLLEREL
{
	public sealed class JY6302AITask
	{
		#region Private fields
		private readonly JY6302Device _device;
		private AIMode _currentMode;
		private double _actualSampleRate;
		private int _actualSamplesToAcquire;
        private double _userRequiredSampleRate = 1;
        private int _userRequiredSamplesToAcquire = 1;
        private UInt32[] _chnsID = new UInt32[32];
        private ulong _availableSamples;
		private ulong _transferedSamples;
		private bool _isRunning;
		private int _result;
		private bool _overflow;
		private ulong _recordDataLength;
		private ulong _writeDateLength;
		private bool _recordRuning;
		private CircularBufferEx<double> _circularBuffer;
		private Thread _thdWriteDataFile;
		private FileStream _fs;
		private int _recordBlockSize;
		private double[] _tempRefJunctionData;
		private bool _rightTB68CJRequired;
		private bool _leftTB68CJRequired;
		private int _pwrRejOn = 0;
		#endregion

		private JYDriverThreadExceptionManager _threadException = new JYDriverThreadExceptionManager();

		#region Constructors & Destructors

		/// <summary>
		/// Constructs an AITask
		/// </summary>
		/// <param name="boardNum">Device number</param>
		public JY6302AITask(int boardNum)
		{
			// The device's AI reservation is marked here and cleared only by the finalizer.
			_device = JY6302Device.GetInstance(boardNum);

			_device.AIReserved = true;

			Channels = new List<AIChannel>();

			// Defaults are an immediate start trigger, and NonTCSignalMeasEnabled is false.
			Trigger = new AITrigger(AITriggerType.Immediately, AITriggerMode.Start, 0, 0);

			Record = new AIRecord();

			SampleClock = new AISampleClock();

			SignalExport = new AISignalExport(this.Device);

			BuildInCJC = new BuildInCJC(this.Device.Handle);

			Advanced = new AIAdvanced(this.Device.Handle);

			PowerLineRejection = new PowerLineRejection();

			NonTCSignalMeasEnabled = false;	
		}

		/// <summary>
		/// Constructs an AITask
		/// </summary>
		/// <param name="boardName">Device name</param>
		public JY6302AITask(string boardName)
		{
			_device = JY6302Device.GetInstance(boardName);

			_device.AIReserved = true;
			
			Channels = new List<AIChannel>();

			Trigger = new AITrigger(AITriggerType.Immediately, AITriggerMode.Start, 0, 0);

			Record = new AIRecord();
			
			SampleClock = new AISampleClock();

			SignalExport = new AISignalExport(this.Device);
			
			BuildInCJC = new BuildInCJC(this.Device.Handle);

			Advanced = new AIAdvanced(this.Device.Handle);
			
			PowerLineRejection = new PowerLineRejection();

			NonTCSignalMeasEnabled = false;
		}
		#endregion

		#region Public fields & Propertys
		/// <summary>
		/// Device Handle
		/// </summary>
		public JY6302Device Device
		{
			get { return _device; }
		}

		public PowerLineRejection PowerLineRejection
		{
			get;
			private set;
		}
		public BuildInCJC BuildInCJC
		{
			get;
			private set;
		}

		public AIMode Mode
		{
			get;
			set;
		}

		public double MaxSampleRate
		{
			get
			{
				uint[] dummyArg = new uint[1];// just for dummy, no meaning
				double maxSampleRate;
				// The maximum is found by asking for 800 S/s with a single dummy channel entry.
				JY6302Import.SOLLEREL_AI_GetActualSampleRate(
				800, //max sample rate 
				(int)this.PowerLineRejection.Frequency, dummyArg, 1, out maxSampleRate, out _pwrRejOn);
				return maxSampleRate;
			}
		}

		public double SampleRate
		{
			get
			{
				// Fills the shared 32-slot ID array in list order. Only the first Channels.Count
				// entries are passed on, so stale slots beyond that are ignored.
				for(int i = 0; i < this.Channels.Count; i++)
				{
					_chnsID[i] = (UInt32)this.Channels[i].ChannelID;
				}
				// This asks the driver what rate it would actually use for the requested rate,
				// line-frequency rejection and channel set. It also updates _pwrRejOn.
				JY6302Import.SOLLEREL_AI_GetActualSampleRate(
                    _userRequiredSampleRate, 
					(int)this.PowerLineRejection.Frequency, 
					_chnsID, 
					(UInt32)this.Channels.Count, 
					out _actualSampleRate, 
					out _pwrRejOn);
				return _actualSampleRate;
			}
			set
			{
				// The allowed rate is 0.275 to 800 S/s, and CheckParam checks the same bounds
				// again at Start.
				if (value > 800 || value < 0.275)
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Sample rate parameters invalid, the maximum is {0}, the minimum is {1}", (float)800, (float)0.275));
                else
                    _userRequiredSampleRate = value;
			}
		}

		public int SamplesToAcquire
		{
			get
			{
                // The same 64e6 total cap is applied as in ConfigSampleToAcquire, so the getter
                // reports the count that Start will program.
                if (_userRequiredSamplesToAcquire * Channels.Count > 64e6)
                {
                    _actualSamplesToAcquire = (int)Math.Floor((double)64e6 / Channels.Count);
                }
                else
                {
                    _actualSamplesToAcquire = _userRequiredSamplesToAcquire;
                }
				return _actualSamplesToAcquire;
			}
			set
			{
				// The stored value is clamped to 1..64e6 rather than rejected.
				if (value > 64e6)
                    _userRequiredSamplesToAcquire = (int)64e6;
				else if (value < 1)
					_userRequiredSamplesToAcquire = 1;
                else
                    _userRequiredSamplesToAcquire = value;
			}
		}
		/// <summary>
		/// Gets the number of samples currently available in the buffer and ready to be read.
		/// </summary>
		public ulong AvailableSamples
		{
			get
			{
                // Outside a running task this returns 0 and talks to no hardware. While running,
                // every read also raises overflow, cold-junction and diagnose errors, so polling
                // it doubles as a health check.
                if (_isRunning)
                {
                    if (Mode == AIMode.Single)
                        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The get_AvailableSamples can only be called when AITask is in finite or continuous sampling mode");

                    _result = JY6302Import.SOLLEREL_AI_CheckBufferStatusEx(_device.Handle, out _availableSamples, out _transferedSamples, out _overflow);
                    if (_result != 0)
                        throw new JYDriverException(JYDriverExceptionPublic.InterError, SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));

                    if (_overflow == true)
                        throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "An overflow error occurred on the onboard buffer");

                    //Build-in Cold Junction Compensation
                    if (BuildInCJC.IgnoreTimeoutException == false)
                    {
                        ReportBuildInCJException();
                    }

                    //Diagnose
                    Diagnose();
                    
                    return _availableSamples;
                }
                else
                    return 0;
			}
		}

		/// <summary>
		/// Gets the number of samples that currently transfered to the temporary storage area in the driver. 
		/// </summary>
		public ulong TransferedSamples
		{
			get
			{
				if (_isRunning)
				{
					// This result and the overflow flag are not checked here, unlike in
					// AvailableSamples.
					_result = JY6302Import.SOLLEREL_AI_CheckBufferStatusEx(_device.Handle, out _availableSamples, out _transferedSamples, out _overflow);
					return _transferedSamples;
				} 
				else return 0;
				
			}
		}

		public AISampleClock SampleClock
		{
			get;
			private set;
		}
		public AITrigger Trigger
		{
			get;
			private set;
		}
		public List<AIChannel> Channels
		{
			get;
			private set;
		}
		public AIRecord Record
		{
			get;
			private set;
		}
		public AISignalExport SignalExport
		{
			get;
			private set;
		}
        public AIAdvanced Advanced
        {
            get;
            private set;
        }
		public bool NonTCSignalMeasEnabled
		{
			get;
			set;
		}
		#endregion
		
		#region Public methods
		public void AddChannel(int chnID, ThermocoupleType thermocoupleType, double customizedCJTemperature = 0)
		{
			if(_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
            
            // An ID of -1 replaces the whole list with channels 0..31 of one type, discarding
            // earlier entries. Any other ID is added, and a duplicate throws.
            if (chnID == -1)
			{
				Channels.Clear();
				//add all channel, default selected 
				for (int i = 0; i < 32; i++)
				{
					AIChannel channel0 = new AIChannel(i, thermocoupleType, customizedCJTemperature);
					Channels.Add(channel0);
				}
			}
			else
			{
                if (chnID < 0 || chnID > 31)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 31));
				
                if (Channels.Exists(t=>t.ChannelID == chnID))
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chnID));
				
                AIChannel channel = new AIChannel(chnID, thermocoupleType, customizedCJTemperature);
				Channels.Add(channel);
			}
		}


		public void AddChannel(int chnID, ThermocoupleType thermocoupleType, double rangeLow, double rangeHigh, double customizedCJTemperature = 0)
		{
            if (_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");

            if (chnID == -1)
            {
                Channels.Clear();
                //add all channel, default selected 
                for (int i = 0; i < 32; i++)
                {
                    AIChannel channel0 = new AIChannel(i, thermocoupleType, rangeLow, rangeHigh, customizedCJTemperature);
                    Channels.Add(channel0);
                }
            }
            else
            {
                if (chnID < 0 || chnID > 31)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 31));

                if (Channels.Exists(t => t.ChannelID == chnID))
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chnID));

                AIChannel channel = new AIChannel(chnID, thermocoupleType, rangeLow, rangeHigh, customizedCJTemperature);
                Channels.Add(channel);
            }
		}

		public void AddChannel(int[] chnID, ThermocoupleType thermocoupleType, double customizedCJTemperature = 0)
		{
            if (_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");

			// Channels are added one at a time, so an invalid or duplicate ID partway through
			// leaves the earlier ones added.
			foreach(int id in chnID)
			{
                if (id < 0 || id > 31)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID.The valid channel ID is between {0} and {1}.", 0, 31));
                
                if (Channels.Exists(t=>t.ChannelID == id))
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", id));


                AIChannel channel = new AIChannel(id, thermocoupleType, customizedCJTemperature);
				Channels.Add(channel);
			}
		}

		public void AddChannel(int[] chnID, ThermocoupleType thermocoupleType, double rangeLow, double rangeHigh, double customizedCJTemperature = 0)
		{
            if (_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");

			foreach(int id in chnID)
			{
				if (id < 0 || id > 31)
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID.The valid channel ID is between {0} and {1}.", 0, 31));

				if(Channels.Exists(t=>t.ChannelID == id))
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", id));
					
				AIChannel channel = new AIChannel(id, thermocoupleType, rangeLow, rangeHigh, customizedCJTemperature);
				Channels.Add(channel);
			}	
		}

		public void AddChannel(int[] chnID, ThermocoupleType[] thermocoupleType, double[] customizedCJTemperature)
		{
			if(_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
            
			// Only chnID and thermocoupleType are compared by length. A shorter temperature array
			// fails with an index exception partway through the loop.
			if (chnID.Length != thermocoupleType.Length)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The length of array: chnId must be equal to the array: thermocoupleType.");

			for (int i = 0; i < chnID.Length; i++)
			{
				if (chnID[i] < 0 || chnID[i] > 31)
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID.The valid channel ID is between {0} and {1}.", 0, 31));

				if(Channels.Exists(t=>t.ChannelID == chnID[i]))
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chnID[i]));
					
				AIChannel channel = new AIChannel(chnID[i], thermocoupleType[i], customizedCJTemperature[i]);
				Channels.Add(channel);
			}
		}

		public void AddChannel(int[] chnID, ThermocoupleType[] thermocoupleType, double[] rangeLow, double[] rangeHigh, double[] customizedCJTemperature)
		{
            if (_isRunning == true)
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
            
			// Only two of the five array lengths are checked. A shorter range or temperature array
			// fails partway through, leaving earlier channels added.
			if (chnID.Length != thermocoupleType.Length)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The length of array: chnId, array: thermocoupleType and array: rangeHigh must be equal.");

			for (int i = 0; i < chnID.Length; i++)
			{
				if (chnID[i] < 0 || chnID[i] > 31)
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID.The valid channel ID is between {0} and {1}.", 0, 31));

				if (Channels.Exists(t => t.ChannelID == chnID[i]))
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chnID[i]));

				AIChannel channel = new AIChannel(chnID[i], thermocoupleType[i], rangeLow[i], rangeHigh[i], customizedCJTemperature[i]);
				Channels.Add(channel);
			}
		}

		public void RemoveChannel(int chnID)
		{
			if(_isRunning == true)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot delete channels while task is runing.");
			
			// An ID of -1 clears all channels. Any other ID must already be in the list.
			if (chnID == -1)
			{
				Channels.Clear();
			}
			else
			{
				int index = Channels.FindIndex(t=>t.ChannelID == chnID);
				if(index >= 0)
				{
					Channels.RemoveAt(index);
				}
				else
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel numbert or the channel has not been added.");
			}
		}
		public void SetCJTemperature(int chnID, double temperature)
		{
			if (Channels.Count == 0)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "There are no channels that have been added.");

			// An ID of -1 sets every channel. The driver is updated at once, by list position.
			if (chnID == -1)//all channels
			{
				foreach(AIChannel channel in this.Channels)
				{
					channel.CustomizedCJTemperature = temperature;
				}
			}
			else
			{
				int index = Channels.FindIndex(t=>t.ChannelID == chnID);
				if(index >= 0)
				{
					Channels[index].CustomizedCJTemperature = temperature;
				}
				else
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel numbert or the channel has not been added.");
			}
			ApplyUserCJTemperature();

		}

		public void SetCJTemperature(double[] temperature)
		{
			if(Channels.Count == 0)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "There are no channels that have been added");

            // Values are assigned by list position, not by channel ID.
            if (temperature.Length != Channels.Count)
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Parameter's length must be equal to number of channels.");

			for (int i = 0; i < Channels.Count; i++)
			{
				Channels[i].CustomizedCJTemperature = temperature[i];
			}
			ApplyUserCJTemperature();
		}
		private void ApplyUserCJTemperature()
		{
			int result = 0;
			for (int i = 0; i < this.Channels.Count; i++)
			{
				result = JY6302Import.SOLLEREL_AI_SetUserRJTemperature(this.Device.Handle, (uint)i, this.Channels[i].CustomizedCJTemperature);
				if (result != 0)
					throw new JYDriverException(JYDriverExceptionPublic.InterError, SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			}
		}

		// Build-in Cold Junction Compensation
		public void ReportBuildInCJException()
		{
            if (_isRunning == false)
                return;

			//check terminal block connection first
			bool rightTB68CJOffline = _rightTB68CJRequired && !this.Device.TerminalBlock.Connector0.Connected;
			bool leftTB68CJOffline = _leftTB68CJRequired && !this.Device.TerminalBlock.Connector1.Connected;

			if (rightTB68CJOffline || leftTB68CJOffline)
			{
				// Builds the connector list, for example "Connctor 0 and Connector 1" when both
				// are affected.
				string conn = (rightTB68CJOffline ? "Connctor 0" : "") + (rightTB68CJOffline & leftTB68CJOffline ? " and " : "")
					+ (leftTB68CJOffline ? "Connector 1" : "");
				throw new JYDriverException(JYDriverExceptionPublic.InterError, string.Format("The necessary TB68CJ(s) on {0} "+
					"has been offline for at least {1}ms, resulting in the inablity to update the cold-junction temperature.", conn, this.Device.TerminalBlock.UpdateTimeout));
			}

			// A required connector whose debouncing status reads false counts as faulted. The text
			// states 5000 ms as a fixed figure.
			if (this.BuildInCJC.Debouncing.Enabled)
			{
				bool rightTB68CJDebouncingEnabled;
				JY6302Import.SOLLEREL_GetCJDebouncingStatus(this.Device.Handle, 0, out rightTB68CJDebouncingEnabled);
				bool leftTB68CJDebouncingEnabled;
				JY6302Import.SOLLEREL_GetCJDebouncingStatus(this.Device.Handle, 1, out leftTB68CJDebouncingEnabled);

				bool rightTB68CJDebouncerFaulted = _rightTB68CJRequired & (!rightTB68CJDebouncingEnabled);
				bool leftTB68CJDebouncerFaulted = _leftTB68CJRequired & (!leftTB68CJDebouncingEnabled);

				if (rightTB68CJDebouncerFaulted || leftTB68CJDebouncerFaulted)
				{
					string conn = (rightTB68CJDebouncerFaulted ? "Connctor 0" : "") + (rightTB68CJDebouncerFaulted & leftTB68CJDebouncerFaulted ? " and " : "")
						+ (leftTB68CJDebouncerFaulted ? "Connector 1" : "");
					throw new JYDriverException(JYDriverExceptionPublic.InterError, string.Format("The debouncer for TB68CJ(s) on {0} has received invalid data for at least {1}"+
						"ms, resulting in the inablity to update the debounced cold-junction temperature. Please use "+
						"JY6302AITask.BuildInCJC.Debouncing.Reset() to reset the debouncer and remove the warning", conn, 5000));
				}
			}
		}

		/// <summary>
		/// Read raw data source. The number of samples returned is the number of samples per channel specified.
		/// </summary>
		/// <param name="EMFBuf">Store the measuring junction' EMF array returned.</param>
		/// <param name="coldJunctionTemperatureBuf">Store the EMF array corresponding to the accepted measuring junction's EMF,
		/// the array that returned is reference junction's temperature.</param>
		/// <param name="samplesPerChannel">Indicates the number of samples per channel to acquire. 
		/// This is also the number of samples returned by this call per channel.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadRawData method.</param>
		public void ReadRawData(ref double[] EMFBuf, ref double[] coldJunctionTemperatureBuf, int samplesPerChannel, int timeout)
		{
			int result = 0;
			UInt32 sampleRead1 = 0;
			// Both buffers must hold samplesPerChannel*N values. The measuring and reference reads
			// must return the same count, or the streams are treated as out of sync.
			if (EMFBuf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");
			if (coldJunctionTemperatureBuf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");
			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			result = JY6302Import.SOLLEREL_AI_ReadMeasuringJuctionData(_device.Handle, EMFBuf, (UInt32)samplesPerChannel, timeout, out sampleRead1);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			UInt32 sampleRead2 = 0;
			result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionData(_device.Handle, coldJunctionTemperatureBuf, (uint)samplesPerChannel, timeout, out sampleRead2);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			if (sampleRead1 != sampleRead2)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "The data stream at the hot(measuring) junction and the cold(reference) junction are out of sync.");
		}
		
		/// <summary>
		/// Read raw data source. The number of samples returned is the specified buffer length.
		/// </summary>
		/// <param name="EMFBuf">Store the measuring junction' EMF array returned.</param>
		/// <param name="coldJunctionTemperatureBuf">Store the EMF array corresponding to the accepted measuring junction's EMF,
		/// the array that returned is reference junction's temperature.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadRawData method.</param>
		public void ReadRawData(ref double[] EMFBuf, ref double[] coldJunctionTemperatureBuf, int timeout = -1)
		{
			// The per-channel count is the buffer length divided by the channel count, for example
			// 100 doubles with 3 channels gives 33. This throws if no channels are added.
			ReadRawData(ref EMFBuf, ref coldJunctionTemperatureBuf, EMFBuf.Length / Channels.Count, timeout);
		}
		
		/// <summary>
		/// Read raw data source. The return data is write to the two-dimensional data buffer.
		/// </summary>
		/// <param name="EMFBuf">Store the measuring junction' EMF array returned.</param>
		/// <param name="coldJunctionTemperatureBuf">Store the EMF array corresponding to the accepted measuring junction's EMF,
		/// the array that returned is reference junction's temperature.</param>
		/// <param name="samplesPerChannel">Indicates the number of samples per channel to acquire. 
		/// This is also the number of samples returned by this call per channel.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadRawData method.</param>
		public void ReadRawData(ref double[,] EMFBuf, ref double[,] coldJunctionTemperatureBuf, int samplesPerChannel, int timeout)
		{
			if(EMFBuf.Length < samplesPerChannel * Channels.Count || coldJunctionTemperatureBuf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");
			
			// The data is read into flat arrays and then copied bytewise in row-major (C) order. A
			// [samples, channels] shape gives one row per sample.
			double[] buf = new double[EMFBuf.Length];
			double[] temp = new double[coldJunctionTemperatureBuf.Length];
			ReadRawData(ref buf, ref temp, samplesPerChannel, timeout);
			Buffer.BlockCopy(buf,0,EMFBuf,0,buf.Length*8);
			Buffer.BlockCopy(temp,0,coldJunctionTemperatureBuf,0,coldJunctionTemperatureBuf.Length*8);
			buf = null;
			temp = null;
			GC.Collect();
		}
		
		/// <summary>
		/// Read raw data source. The return data is write to the two-dimensional data buffer.
		/// </summary>
		/// <param name="EMFBuf">Store the measuring junction' EMF array returned.</param>
		/// <param name="coldJunctionTemperatureBuf">Store the EMF array corresponding to the accepted measuring junction's EMF,
		/// the array that returned is reference junction's temperature.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadRawData method.</param>
		public void ReadRawData(ref double[,] EMFBuf, ref double[,] coldJunctionTemperatureBuf, int timeout)
		{
			ReadRawData(ref EMFBuf, ref coldJunctionTemperatureBuf, EMFBuf.Length / Channels.Count, timeout);
		}
		
		/// <summary>
		/// Read raw data source. Just for advanced users.It is suitable for high sampling rate situation. 
		/// </summary>
		/// <param name="EMFBuf">Specifies the array in which the read measuring junction' EMF data in will be stored.
		/// the buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="coldJunctionTemperatureBuf">Specifies the array in which the EMF array corresponding to the accepted measuring junction's EMF,
		/// the array that returned is reference junction's temperature.</param>
		/// <param name="samplesPerChannel">Indicates the number of samples per channel to acquire. 
		/// This is also the number of samples returned by this call per channel.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadRawData method.</param>
		public void ReadRawData(IntPtr EMFBuf, IntPtr coldJunctionTemperatureBuf, int samplesPerChannel, int timeout)
		{
			int result = 0;
			UInt32 sampleRead1 = 0;
			if(_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			result = JY6302Import.SOLLEREL_AI_ReadMeasuringJuctionData(_device.Handle, EMFBuf, (UInt32)samplesPerChannel, timeout, out sampleRead1);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			UInt32 sampleRead2 = 0;
			result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionData(_device.Handle, coldJunctionTemperatureBuf, (UInt32)samplesPerChannel, timeout, out sampleRead2);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			if (sampleRead1 != sampleRead2)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "The data stream at the hot(measuring) junction and the cold(reference) junction are out of sync.");
			
		}
		
		/// <summary>
		/// Read data from onboard buffer, the data is converted to temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">Specifies the array in which the returned temperatures will be stored. The buffer length should be 
		/// no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadData method.</param>
		public void ReadData(ref double[] buf, int samplesPerChannel, int timeout)
		{
			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			if (buf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");

			int result = 0;
			UInt32 sampleRead1 = 0;

			// The reference scratch buffer is reused across calls and reallocated only when
			// samplesPerChannel*N changes.
			if (_tempRefJunctionData == null)
				_tempRefJunctionData = new double[samplesPerChannel * Channels.Count];
			else if (_tempRefJunctionData.Length != samplesPerChannel * Channels.Count)
				_tempRefJunctionData = new double[samplesPerChannel * Channels.Count];

			result = JY6302Import.SOLLEREL_AI_ReadMeasuringJuctionData(_device.Handle, buf, (uint)samplesPerChannel, timeout, out sampleRead1);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			UInt32 sampleRead2 = 0;
			result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionData(_device.Handle, _tempRefJunctionData, (uint)samplesPerChannel, timeout, out sampleRead2);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			if (sampleRead1 != sampleRead2)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "The data stream at the measuring junction and the reference junction are out of sync.");
			
			// The buffer then holds compensated temperatures in place of EMF.
			ApplyColdJunctionCompensation(ref buf, _tempRefJunctionData, samplesPerChannel);
			
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			GC.Collect();
		}
		
		/// <summary>
		/// Read data from onboard buffer, the data is converted to temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">Specifies the array in which the returned temperatures will be stored. The buffer length should be no less than the product of 
		/// samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadData method.</param>
		public void ReadData(ref double[] buf, int timeout = -1)
		{
			ReadData(ref buf, buf.Length / Channels.Count, timeout);
		}
		
		/// <summary>
		/// Read data from onboard buffer, the data is converted to temperature with cold junction compensation.
		/// The two-dimensional buffer is mapped to a one-dimensional array according to the C-style.
		/// </summary>
		/// <param name="buf">Specifies the array in which the returned temperatures will be stored. 
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadData method.</param>
		public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout)
		{
			if(buf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");
			
			double[] temp = new double[buf.Length];
			ReadData(ref temp, samplesPerChannel, timeout);
			Buffer.BlockCopy(temp,0,buf,0,buf.Length*8);
			temp = null;
			GC.Collect();
		}
		
		/// <summary>
		/// Read data from onboard buffer, the data is converted to temperature with cold junction compensation.
		/// The two-dimensional buffer is mapped to a one-dimensional array according to the C-style.
		/// </summary>
		/// <param name="buf">Specifies the array in which the returned temperatures will be stored. 
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadData method.</param>
		public void ReadData(ref double[,] buf, int timeout = -1)
		{
			ReadData(ref buf, buf.Length / Channels.Count, timeout);
		}
		
		/// <summary>
		/// Read data from onboard buffer, the data is converted to temperature with cold junction compensation.Use for higher speed.
		/// </summary>
		/// <param name="buf">Specifies the array in which the returned temperatures will be stored. 
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of ReadData method.</param>
		public void ReadData(IntPtr buf, int samplesPerChannel, int timeout)
		{
			int result = 0;
			UInt32 sampleRead1 = 0;
			if(_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			// The IntPtr overload does not check the buffer size. The caller must provide
			// samplesPerChannel*N doubles.
			if (_tempRefJunctionData == null)
				_tempRefJunctionData = new double[samplesPerChannel * Channels.Count];
			else if (_tempRefJunctionData.Length != samplesPerChannel * Channels.Count)
				_tempRefJunctionData = new double[samplesPerChannel * Channels.Count];

			result = JY6302Import.SOLLEREL_AI_ReadMeasuringJuctionData(_device.Handle, buf, (UInt32)samplesPerChannel, timeout, out sampleRead1);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			UInt32 sampleRead2 = 0;
			result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionData(_device.Handle, _tempRefJunctionData, (UInt32)samplesPerChannel, timeout, out sampleRead2);
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			if (sampleRead1 != sampleRead2)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "The data stream at the measuring junction and the reference junction are out of sync.");
			
			ApplyColdJunctionCompensation(buf, _tempRefJunctionData, samplesPerChannel);
			
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			GC.Collect();
			
		}
		
		/// <summary>
		/// Read single point data, which without using the onboard buffer. 
		/// The number of returned data is equal to the number of channels in the channel list.
		/// </summary>
		/// <param name="buf">Specifies the array in which the temperature data point that was just collected will be stored.
		/// The buffer length should be no less than the number of channels.</param>
		public void ReadSinglePoint(ref double[] buf)
		{
			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");

			if (Mode != AIMode.Single)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method can only be called when AITask is in single point sampling mode");

			if (buf.Length < Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, "The buffer length must be no less than the product of the number of samples and the number of channels.");

			//build-in CJC 
			if (BuildInCJC.IgnoreTimeoutException == false)
			{
				ReportBuildInCJException();
			}
			
			_result = JY6302Import.SOLLEREL_AI_ReadMeasuringJunctionSinglePoint(_device.Handle, buf);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			// Single point mode returns one sample per channel, so samplesPerChannel is 1 and the
			// compensation indexes entry i directly.
			double[] refJunctionBuf = new double[this.Channels.Count];
			_result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionSinglePoint(_device.Handle, refJunctionBuf);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));

			ApplyColdJunctionCompensation(ref buf, refJunctionBuf, 1);
			
			refJunctionBuf = null;
			GC.Collect();
			
		}
		
		/// <summary>
		/// Read single point data, which without using the onboard buffer. 
		/// Advanced users use, The number of returned data is equal to the number of channels in the channel list.
		/// </summary>
		/// <param name="buf">Specifies the array in which the temperature data point that was just collected will be stored.
		/// The buffer length should be no less than the number of channels.</param>
		public void ReadSinglePoint(IntPtr buf)
		{
			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			if (Mode != AIMode.Single)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The ReadSinglePoint() method can only be called when AITask is in single point sampling mode");
			
			//build-in CJC 
			if (BuildInCJC.IgnoreTimeoutException == false)
			{
				ReportBuildInCJException();
			}
			
			_result = JY6302Import.SOLLEREL_AI_ReadMeasuringJunctionSinglePoint(_device.Handle, buf);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			// Scratch space holds N doubles at 8 bytes each.
			IntPtr tempBuff = Marshal.AllocHGlobal(Channels.Count*8);
			_result = JY6302Import.SOLLEREL_AI_ReadReferenceJunctionSinglePoint(_device.Handle, tempBuff);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			ApplyColdJunctionCompensation(buf, tempBuff, 1);
			Marshal.FreeHGlobal(tempBuff);
			GC.Collect();

		}
		
		/// <summary>
		/// Get record preview data.The preview data is temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">specifies the array in which the returned preview data will be stored.
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of GetRecordPreviewData method.</param>
		public void GetRecordPreviewData(ref double[,] buf, int samplesPerChannel, int timeout)
		{
			// Only valid in record mode while running. Any exception from the writer thread is
			// raised here first.
			if(_currentMode != AIMode.Record)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");

			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			_threadException.ReportThreadExceptions();
			
			if (samplesPerChannel <= 0)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesPerChannel cannot be less than or equal to 0.");

			// The 2-D buffer is shaped [samples, channels].
			if (buf.GetLength(0) < samplesPerChannel || buf.GetLength(1) < Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Invalid user data buffer. the number of rows should not less than {0}, the number of columns should equal to {1}", samplesPerChannel, Channels.Count);

			// A request can never exceed the preview buffer's size, which is about one second of
			// data, because it could never be filled.
			if(samplesPerChannel * Channels.Count > _circularBuffer.BufferSize)
				throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.", _circularBuffer.BufferSize);

            //loop to wait till requested size are acquired or streaming is done
            DateTime startTime = DateTime.Now;

            // A timeout of -1 waits with no limit. If the recording ends without enough data, this
            // throws instead of waiting.
            while ((DateTime.Now - startTime).TotalMilliseconds < timeout || timeout == -1)
            {
                if (_circularBuffer.NumOfElement >= samplesPerChannel * Channels.Count)//if available sample size is large enough, go ahead and dequeue
                {
                    _circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
                    return;
                }
                else if (_recordRuning == false)//if available sample size is not large enough but acqusition is done, throw error
                    throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Unable to obtain preview data of sufficient length because the streaming has ended.");
                else //sleep a bit to avoid hogging CPU
                    Thread.Sleep(10);
            }//time out, throw
            throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Get record preview data timeout.");
		}
		
		/// <summary>
		/// Get record preview data.The preview data is temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">specifies the array in which the returned preview data will be stored.
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of GetRecordPreviewData method.</param>
		public void GetRecordPreviewData(ref double[,] buf, int timeout = -1)
		{
			GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
		}
		
		/// <summary>
		/// Get record preview data.The preview data is temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">specifies the array in which the returned preview data will be stored.
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of GetRecordPreviewData method.</param>
		public void GetRecordPreviewData(ref double[] buf, int samplesPerChannel, int timeout)
		{
			if(_currentMode != AIMode.Record)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");

			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			_threadException.ReportThreadExceptions();
			
			if (samplesPerChannel <= 0)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "SamplesPerChannel cannot be less than or equal to 0.");

			if (buf.Length < samplesPerChannel * Channels.Count)
				throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "Invalid user data buffer. the length should not less than {0}", samplesPerChannel * Channels.Count);

			if (samplesPerChannel * Channels.Count > _circularBuffer.BufferSize)
				throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "The length of the data requested by the user is greater than the length limit of the preview buffer which is {0}.", _circularBuffer.BufferSize);

            //loop to wait till requested size are acquired or streaming is done
            DateTime startTime = DateTime.Now;
            while ((DateTime.Now - startTime).TotalMilliseconds < timeout || timeout == -1)
            {
                
                if (_circularBuffer.NumOfElement >= samplesPerChannel * Channels.Count)//if available sample size is large enough, go ahead and dequeue
                {
                    _circularBuffer.Dequeue(ref buf, samplesPerChannel * Channels.Count);
                    return;
                }
                else if (_recordRuning == false)//if available sample size is not large enough but acqusition is done, throw error
                    throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Unable to obtain preview data of sufficient length because the streaming has ended.");
                else //sleep a bit to avoid hogging CPU
                    Thread.Sleep(10);
            }//time out, throw
            throw new JYDriverException(JYDriverExceptionPublic.Timeout, "Get record preview data timeout.");
		}
		
		/// <summary>
		/// Get record preview data.The preview data is temperature with cold junction compensation.
		/// </summary>
		/// <param name="buf">specifies the array in which the returned preview data will be stored.
		/// The buffer length should be no less than the product of samplesPerChannel and number of channels.</param>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of GetRecordPreviewData method.</param>
		public void GetRecordPreviewData(ref double[] buf, int timeout = -1)
		{
			GetRecordPreviewData(ref buf, buf.Length / Channels.Count, timeout);
		}

		/// <summary>
		/// Get record status.
		/// </summary>
		/// <param name="recordedLength">Returns the length of data acquired at the time of being called.</param>
		/// <param name="recordDone">Returns whether the whole record is done.</param>
		public void GetRecordStatus(out ulong recordedLength, out bool recordDone)
		{
			if(_currentMode != AIMode.Record)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "This method can only be called when streaming is in progress.");

			if (_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");

			// This is the length written so far, in samples per channel.
			recordedLength = _writeDateLength;
			recordDone = !_recordRuning;
			
			_threadException.ReportThreadExceptions();
		}
		
		/// <summary>
		/// Wait until finite sample is done.
		/// </summary>
		/// <param name="timeout">Specifies the timeout in milliseconds to be applied to the
		/// execution of WaitUntilDone method.</param>
		/// <returns> Returns whether get data over or not ,return True means get data complete.</returns>
		public bool WaitUntilDone(int timeout = -1)
		{
			if(_isRunning == false)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			if(_currentMode != AIMode.Finite)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The WaitUntilDone() method can only be called when a finit mode task is runing.");

			bool result = false;
			// The returned bool is the driver's done flag. A timeout is reported through it rather
			// than thrown, unless the driver returns an error code.
			_result = JY6302Import.SOLLEREL_AI_WaitUntilDone(_device.Handle, timeout, out result);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));

			return result;
		}

		/// <summary>
		/// This function can be used to detect whether the channel has been disconnected or connected to the abnormal thermocouple.
		/// </summary>
		/// <param name="currentValue">Specifies the burn out current value that should be used in determining open/short channels.</param>
		/// <returns>Return channels connection states.</returns>
		public Dictionary<int, ThermocoupleConnectionStatus> DetectOpenThermocouple(BurnoutCurrentValue currentValue = BurnoutCurrentValue._0p5uA)
		{
			if (_isRunning)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while a task is runing.");

			// Channels are configured first so the detection runs on the current channel list.
			// This is why a running task is rejected above.
			ConfigChannels();
			int[] diagnoseRes = new int[this.Channels.Count];
			// Detection uses a single pass (1) and no time limit (-1).
			_result = JY6302Import.SOLLEREL_AI_DetectOpenThermocouple(this.Device.Handle, (int)currentValue, 1, diagnoseRes, -1);
			if (_result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(_result, System.Reflection.MethodBase.GetCurrentMethod()));

			Dictionary<int, ThermocoupleConnectionStatus> chnStatus = new Dictionary<int, ThermocoupleConnectionStatus>();
			for (int i = 0; i < Channels.Count; i++)
			{
				ThermocoupleConnectionStatus status = ThermocoupleConnectionStatus.Normal;
				// 0x00FFFFFF is reported as an open circuit and 0 as a short circuit. Any other
				// value is treated as normal. Results map to channels by list position and are
				// keyed by channel ID.
				if (diagnoseRes[i] == 0x00FFFFFF)
					status = ThermocoupleConnectionStatus.OpenCircuit;
				else if (diagnoseRes[i] == 0x00000000)
					status = ThermocoupleConnectionStatus.ShortCircuit;
				else
					status = ThermocoupleConnectionStatus.Normal;

				chnStatus.Add(Channels[i].ChannelID, status);
			}
			diagnoseRes = null;
			GC.Collect();
			return chnStatus;
		}
		#endregion
		
		#region Other Private methods
		/// <summary>
		/// Start task.
		/// </summary>
		public void Start()
		{
			if(_isRunning == true)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while a task is runing.");
			
			// Order matters here. Parameters are validated first, and Stop then releases any
			// terminals and clears the TB68CJ flags left by an earlier run before
			// ApplyOnboardItems registers the new ones. ConfigCJC must run after that, because it
			// sets the flags again.
			CheckParam();
			Stop();
			ApplyOnboardItems();

			int result = 0;
			ConfigCJC();

			result = ConfigChannels();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			result = ConfigMode();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			result = ConfigSampleRate();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			result = ConfigSampleToAcquire();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			result = ConfigTigger();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			
			SignalExport.Arm();
			if (result != 0)
				throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			// User cold-junction temperatures are written to the driver by channel-list position,
			// not channel ID. They are written again here so that values set before Start are
			// applied after the channel configuration.
			ApplyUserCJTemperature();

			result = JY6302Import.SOLLEREL_AI_Start(_device.Handle);
			if (result != 0)//Start task failed
			{
				// If starting fails, the I/O terminals registered by ApplyOnboardItems are
				// released so a later Start can register them again.
				ReleaseOnboardItems();
				throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
			}
			if (_currentMode == AIMode.Record) //if record function is needed
			{
				// Record mode only: the preview ring buffer holds about one second of data, for
				// example 100 S/s with 4 channels gives 400 doubles, and never less than one block
				// of 2 samples per channel, which rates below 2 S/s write. The block size is then
				// set so each write covers about 100 ms and is rounded up to a multiple of 2, for example
				// 35 S/s gives floor(3.5)=3, which rounds up to 4. SampleRate is read again here,
				// which recomputes the actual rate from the driver.
				_circularBuffer = new CircularBufferEx<double>(Math.Max((int)SampleRate, 2) * Channels.Count); //preview data define
				//to fit 100ms persample, configure 
				_recordBlockSize = (int)Math.Floor(SampleRate / 10);
				//make sure record persample cannot be 0
				if (_recordBlockSize < 1) 
					_recordBlockSize = 1;
				//make sure every time the record lower layer can get int persample
				_recordBlockSize = (int)GetNearestOfMBlocksize((uint)_recordBlockSize, 2);

				// The target length counts samples per channel: actual rate times Record.Length.
				// WriteFileThread compares it against _writeDateLength, which also counts samples
				// per channel.
				_recordDataLength = (ulong)(SampleRate * Record.Length);
				_writeDateLength = 0;
				//define a thread to save data
				_threadException.ClearThreadExceptions();
				// The file is created and _recordRuning is set before the thread starts, so the
				// thread's loop condition is already true and _fs already exists on its first
				// pass.
				_thdWriteDataFile = new Thread(new ThreadStart(WriteFileThread));
				try
				{
					CreateRecordFile();
				}
				catch
				{
					// A file that cannot be created fails Start, so the started hardware is stopped again.
					JY6302Import.SOLLEREL_AI_Stop(_device.Handle);
					ReleaseOnboardItems();
					throw;
				}
				_recordRuning = true;
				_thdWriteDataFile.Start();
				
			}
			// _isRunning is set only after everything has started. Until then, AvailableSamples
			// returns 0 and the writer thread skips reading.
			_isRunning = true;
		}
		
		internal void Diagnose()
		{
            int result = 0;
            int triggerErrornumber;
			result = JY6302Import.SOLLEREL_AI_Diagnose(_device.Handle, out triggerErrornumber);
			if (result != 0)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));

			if (triggerErrornumber == 1 && this.SampleClock.Source == AISampleClockSource.External)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "Cannot respond to the sampled signal at least once. If an external sampling clock is used, it may be because its actual frequency is higher than claimed.");
			if (triggerErrornumber == 1 && this.SampleClock.Source == AISampleClockSource.Internal)
				throw new JYDriverException(JYDriverExceptionPublic.InterError, "Internal timing error: unable to respond to sampling signal at least once.");
			
		}
		
		/// <summary>
		/// Stop task.
		/// </summary>
		public void Stop()
		{
			int result = 0;
			ReleaseOnboardItems();
			SignalExport.Reset();
			_leftTB68CJRequired = false;
			_rightTB68CJRequired = false;
			if (_isRunning == true)
			{
				// _isRunning is cleared first, so the writer thread's AvailableSamples calls
				// return 0 and it stops reading from the device.
				_isRunning = false;
				if (_currentMode == AIMode.Record)
				{
					_recordRuning = false;
					if (_thdWriteDataFile.IsAlive)
					{
						// The writer thread gets up to 30 s to finish its current block and close
						// the file before it is aborted.
						if (_thdWriteDataFile.Join(30 * 1000) == false) //wait 30s
						{
							_thdWriteDataFile.Abort();
						}
					}
				}

				// The device stop is sent only when a task was running. Stop called from Start on
				// an idle task therefore only releases resources.
				if (_device.Handle != null)
				{
					result = JY6302Import.SOLLEREL_AI_Stop(_device.Handle);
					if (result != 0)
						throw new JYDriverException(JYDriverExceptionPublic.StopTaskFailed, string.Format("Stop task failed. Error code = {0}", result));
				}
			}
		}
		
		/// <summary>
		/// Send a software trigger when trigger method enable software trigger.
		/// </summary>
		public void SendSoftwareTrigger()
		{
			int result = 0;
			int result1 = 0;
			if (!_isRunning)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
			
			if (Trigger.Type != AITriggerType.Soft)
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The current trigger mode is not SoftTrigger.");
			
			switch (Trigger.Mode)
			{
				case AITriggerMode.Start:
					// In start mode both the advance and the start soft triggers are sent. Only
					// when both report not-waiting is it a state mismatch. Otherwise a negative
					// code from either one throws.
					result1 = JY6302Import.SOLLEREL_AI_SendSoftTrigger(Device.Handle, JY6302Import.SOLLEREL_TriggerSel_Advance);
					result = JY6302Import.SOLLEREL_AI_SendSoftTrigger(Device.Handle, JY6302Import.SOLLEREL_TriggerSel_Start);
					if(result == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger && result1 == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
					{
						throw new JYDriverException(JYDriverExceptionPublic.TriggerStateNotMatch, "Trigger state not match. It may not cuurently wait for the soft trigger signal.");
					}
					else if ((result != 0 || result1 != SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
							&& (result != SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger || result1 != 0))
					{
						if (result < 0)
							throw new JYDriverException(result);
						else if (result1 < 0)
							throw new JYDriverException(result1);
					}
					break;
				case AITriggerMode.Reference:
					result = JY6302Import.SOLLEREL_AI_SendSoftTrigger(Device.Handle, JY6302Import.SOLLEREL_TriggerSel_Reference);
					if(result == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
					{
						throw new JYDriverException(JYDriverExceptionPublic.TriggerStateNotMatch, "Trigger state not match. It may not cuurently wait for the soft trigger signal.");
					}
					else if (result < 0)
					{
						throw new JYDriverException(result);
					}
					break;
				default:
					throw new NotImplementedException("Unkonwn Trigger Mode");
			}
		}
		
		/// <summary>
		/// Frees the device's AI reservation taken in the constructor, so another task can be
		/// created on the same board.
		/// </summary>
		~JY6302AITask()
		{
			if(_device != null)
				_device.AIReserved = false;
		}
		#endregion

		#region private methods
		private void ApplyOnboardItems()
		{
            foreach(SignalExportDestination destination in SignalExport.Destination.Keys)
            {
                // Export destinations are registered with the true flag. The external clock and
                // digital trigger terminals are registered with false. The owner is this task's
                // hash code, and ReleaseOnboardItems uses the same one.
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)destination, GetHashCode(), true);
            }

			if (SampleClock.Source == AISampleClockSource.External)
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, GetHashCode(), false);

            if (Trigger.Type == AITriggerType.Digital)
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, GetHashCode(), false);
		}
		
		/// <summary>
		/// This mirrors ApplyOnboardItems. It decides from the current settings, so changing
		/// SampleClock, Trigger or SignalExport while running changes which terminals get released.
		/// </summary>
		private void ReleaseOnboardItems()
		{
			if (Device == null)
				return;
			foreach (SignalExportDestination destination in SignalExport.Destination.Keys)
			{
				Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)destination, GetHashCode());
			}
			
			if (SampleClock.Source == AISampleClockSource.External)
				Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)SampleClock.External.Terminal, GetHashCode());

			if (Trigger.Type == AITriggerType.Digital)
				Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)Trigger.Digital.Source, GetHashCode());
		}
		
		private void CheckParam()
		{
			if (this.Channels.Count <= 0)
				throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of channels cannot be less than or equal to 0.");
			else if (this.Channels.Count > 32)
				throw new JYDriverException(SolbeNorCode.ErrorParam, string.Format("The number of channels cannot be greater than {0}", 32));
			else if (_userRequiredSampleRate < 0.275 || _userRequiredSampleRate > 800)
				throw new JYDriverException(SolbeNorCode.ErrorParam, string.Format("Sample rate parameters invalid, the maximum is {0}, the minimum is {1}", (float)800, (float)0.275));
			else if (Mode == AIMode.Finite)
			{
				if (this.SamplesToAcquire <= 0)
					throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of sampling points to be read per channel cannot be less than or equal to 0 in Finite mode.");
				else if (this.SamplesToAcquire * this.Channels.Count * 4 > 268435456L)
					throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of samples to acquire exceeds onboard memory capacity limit.");
				else if (Trigger.Mode == AITriggerMode.Reference && Trigger.PreTriggerSamples > (ulong)this.SamplesToAcquire)
					throw new JYDriverException(SolbeNorCode.ErrorParam, "The number of pre-trigger samples cannot exceed the total number of samples to acquire.");

			}
			else if (Mode == AIMode.Continuous || Mode == AIMode.Record)
			{
				// Continuous and record modes do not allow a reference trigger.
				if (Trigger.Mode == AITriggerMode.Reference)
					throw new JYDriverException(SolbeNorCode.ErrorParam, "Reference trigger does not match with continous/record sample mode.");
			}
			else if (Mode == AIMode.Single)
			{
				// Single point mode needs the immediate trigger type.
				if (Trigger.Type != AITriggerType.Immediately)
					throw new JYDriverException(SolbeNorCode.ErrorParam, "Single point sampling mode does not support any trigger function.");
			}

		}
		
		private int ConfigChannels()
		{
			int result = 0;
			if (Channels.Count <= 0)
				throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "At least one channel should be added before start.");
			
			UInt32[] chnIDs = new UInt32[Channels.Count];
			UInt32[] voltagesRange = new UInt32[Channels.Count];
			UInt32[] thermoTypes = new UInt32[Channels.Count];
			
			for (int i = 0; i < Channels.Count; i++)
			{
				// IDs are cast through UInt16 before being stored as UInt32. Valid IDs 0..31 are
				// unchanged by this.
				chnIDs[i] = (UInt16)Channels[i].ChannelID;
				
				// Each channel's maximum voltage is mapped to a range code. Above 39.062 mV and up
				// to 78.125 mV gives 0, down to 19.531 mV gives 1, and above 0 gives 2. Zero,
				// negative or larger values throw.
				if (Channels[i].MaxVoltageRange > 39.062e-3 && Channels[i].MaxVoltageRange <= 78.125e-3)
					voltagesRange[i] = 0x00;
				else if (Channels[i].MaxVoltageRange > 19.531e-3 && Channels[i].MaxVoltageRange <= 39.062e-3)
					voltagesRange[i] = 0x01;
				else if (Channels[i].MaxVoltageRange > 0 && Channels[i].MaxVoltageRange <= 19.531e-3)
					voltagesRange[i] = 0x02;
				else
					throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Voltage range setting is incorrect");
				
				thermoTypes[i] = (UInt32)Channels[i].ThermocoupleType;
			}
			
			result = JY6302Import.SOLLEREL_AI_EnableChannel(_device.Handle, (UInt32)this.Channels.Count, chnIDs, voltagesRange, thermoTypes);
			if (result != 0)
				return result;
		    
			// Non-TC mode is sent after the channels are enabled, and only if enabling succeeded.
			result = JY6302Import.SOLLEREL_AI_EnableNonTCMode(_device.Handle, NonTCSignalMeasEnabled);
			
			return result;
			
		}
		
		private int ConfigMode()
		{
			_currentMode = Mode;

			// Every AIMode value shown is mapped below, so the default of 1 applies only to a
			// value not listed. Record uses hardware continuous mode, and the file writing is done
			// on the host.
			UInt32 mode = 1;
			switch (_currentMode)
			{
				case AIMode.Continuous:
					mode = (UInt32)JY6302Import.SOLLEREL_AI_Continuous;
					break;
				case AIMode.Record:
					mode = (UInt32)JY6302Import.SOLLEREL_AI_Continuous;
					break;
				case AIMode.Finite:
					mode = (UInt32)JY6302Import.SOLLEREL_AI_Finite;
					break;
				case AIMode.Single:
					mode = (UInt32)JY6302Import.SOLLEREL_AI_Single;
					break;
			}
			return JY6302Import.SOLLEREL_AI_SetSampleMode(_device.Handle, mode);
		}
		
		private int ConfigSampleRate()
		{
			// Single mode and the internal clock both send the user's rate with clock source 0.
			// The external clock sends the expected rate instead, with the external source code.
			if(Mode == AIMode.Single)
			{
				_result = JY6302Import.SOLLEREL_AI_SetSampleRate(_device.Handle,
				    _userRequiredSampleRate,  
					(int)this.PowerLineRejection.Frequency, 0, out _actualSampleRate,out _pwrRejOn);
			}
			else if(SampleClock.Source == AISampleClockSource.Internal)
			{
				_result = JY6302Import.SOLLEREL_AI_SetSampleRate(_device.Handle,
					_userRequiredSampleRate,
					(int)this.PowerLineRejection.Frequency, 0, out _actualSampleRate,out _pwrRejOn);
			}
			else if (SampleClock.Source == AISampleClockSource.External)
			{
				_result = JY6302Import.SOLLEREL_AI_SetSampleRate(_device.Handle,
					SampleClock.External.ExpectedRate,
					(int)this.PowerLineRejection.Frequency, 
					(int)AISampleClockSource.External, out _actualSampleRate,out _pwrRejOn);
				
				// The result of SetSampleRate is overwritten here, so only the terminal call's
				// status is returned.
				_result = JY6302Import.SOLLEREL_AI_SetExternalSampleClockTerminal(_device.Handle, (int)SampleClock.External.Terminal);
			}
			return _result;
		}
		
		private int ConfigSampleToAcquire()
		{
			// The total sample count across channels is capped at 64e6. For example, 3,000,000
			// samples on 32 channels is reduced to 2,000,000.
			if (_userRequiredSamplesToAcquire * Channels.Count > 64e6)
			{
				_actualSamplesToAcquire = (int)Math.Floor((double)64e6 / Channels.Count);
			}
			else
			{
				_actualSamplesToAcquire = _userRequiredSamplesToAcquire;
			}

			return JY6302Import.SOLLEREL_AI_SetSamplesToAcquire(_device.Handle, (UInt32)_actualSamplesToAcquire);
		}
		
		private int ConfigTigger()
		{
			int result = 0;
			// PXI-STAR is refused on devices whose ID is 41730.
			if (Trigger.Type == AITriggerType.Digital && Trigger.Digital.Source == AIDigitalTriggerSource.PXI_Star && Device.DeviceID == 41730)
			{
				throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "PCIe devices cannot use PXI-STAR as a digital trigger source");
			}

			// An immediate trigger zeroes pre-trigger samples and retriggers, and sets every
			// trigger stage to immediate.
			if (Trigger.Type == AITriggerType.Immediately)
			{
				result = JY6302Import.SOLLEREL_AI_SetPreTriggerSamples(_device.Handle, 0);
				result = JY6302Import.SOLLEREL_AI_SetReTriggerCount(_device.Handle, 0);
				result = JY6302Import.SOLLEREL_AI_SetReferenceTriggerType(_device.Handle, (int)AITriggerType.Immediately);
				result = JY6302Import.SOLLEREL_AI_SetStartTriggerType(_device.Handle, (int)AITriggerType.Immediately);
				result = JY6302Import.SOLLEREL_AI_SetAdvanceTriggerType(_device.Handle, (int)AITriggerType.Immediately);

			}
			else
			{
				result = JY6302Import.SOLLEREL_AI_SetReTriggerCount(_device.Handle, (int)Trigger.ReTriggerCount);
				// Start mode arms both the start trigger and the advance trigger from the same
				// digital source and edge, and leaves the reference trigger immediate.
				if (Trigger.Mode == AITriggerMode.Start)
				{
					result = JY6302Import.SOLLEREL_AI_SetPreTriggerSamples(_device.Handle, 0);
					result = JY6302Import.SOLLEREL_AI_SetReferenceTriggerType(_device.Handle, (int)AITriggerType.Immediately);
					result = JY6302Import.SOLLEREL_AI_SetStartTriggerType(_device.Handle, (int)Trigger.Type);

					result = JY6302Import.SOLLEREL_AI_SetDigitalStartTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

					result = JY6302Import.SOLLEREL_AI_SetAdvanceTriggerType(_device.Handle, (int)Trigger.Type);
					result = JY6302Import.SOLLEREL_AI_SetDigitalAdvanceTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);

				}
				else if (Trigger.Mode == AITriggerMode.Reference)
				{
					result = JY6302Import.SOLLEREL_AI_SetPreTriggerSamples(_device.Handle, (uint)Trigger.PreTriggerSamples);
					result = JY6302Import.SOLLEREL_AI_SetStartTriggerType(_device.Handle, (int)AITriggerType.Immediately);
					result = JY6302Import.SOLLEREL_AI_SetReferenceTriggerType(_device.Handle, (int)Trigger.Type);

					result = JY6302Import.SOLLEREL_AI_SetDigitalReferenceTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
					
					result = JY6302Import.SOLLEREL_AI_SetAdvanceTriggerType(_device.Handle, (int)AITriggerType.Immediately);
				}
			}
			// Only the last driver call's status is returned. Failures in earlier calls of this
			// sequence are not seen.
			return result;
		}
		
		private void ConfigCJC()
		{
			int result = 0;
			_rightTB68CJRequired = false;
			_leftTB68CJRequired = false;
			// Channels 0..15 need the TB68CJ on connector 0 (right), and channels 16..31 need the
			// one on connector 1 (left). The flags are reset first so a smaller channel list does
			// not keep an old requirement.
			if (BuildInCJC.Enabled)
			{
				for (int i = 0; i < Channels.Count; i++)
				{
					if (Channels[i].ChannelID >= 0 && Channels[i].ChannelID < 16)
					{
						_rightTB68CJRequired = true;
					}
					if (Channels[i].ChannelID >= 16 && Channels[i].ChannelID < 32)
					{
						_leftTB68CJRequired = true;
					}
				}

				result = CheckTerminalBlockConnectionStatusBeforeStart();
				if (result != 0)
				{ 
					ReleaseOnboardItems();
					throw new Exception(SolbeNor.GetErrorCodeMessage(result, System.Reflection.MethodBase.GetCurrentMethod()));
				}
			}
			// Commit runs whether or not built-in compensation is enabled.
			BuildInCJC.Commit();

		}
		
		/// <summary>
		/// Both connectors are queried even if only one is needed, so the exception can report both
		/// states.
		/// </summary>
		private int CheckTerminalBlockConnectionStatusBeforeStart()
		{
			int result = 0;
			bool rightTB68CJConnected = false;
			bool leftTB68CJConnected = false;

			result = JY6302Import.SOLLEREL_GetTerminalBlockConnectionStatus(_device.Handle, 0, out rightTB68CJConnected);
			if (result != 0)
				return result;

			result = JY6302Import.SOLLEREL_GetTerminalBlockConnectionStatus(_device.Handle, 1, out leftTB68CJConnected);
			if (result != 0)
				return result;

			if (_rightTB68CJRequired && !rightTB68CJConnected)
				throw new JYDriverException(JYDriverExceptionPublic.InterError,
					string.Format("Required terminal block(s) TB68CJ is not connected. "+
					"Connection status: Connector0(right) - {0}, Connector1(left) - {1}", rightTB68CJConnected, leftTB68CJConnected), new bool[]{rightTB68CJConnected,leftTB68CJConnected});
			if (_leftTB68CJRequired && !leftTB68CJConnected)
				throw new JYDriverException(JYDriverExceptionPublic.InterError,
					string.Format("Required terminal block(s) TB68CJ is not connected. "+
					"Connection status: Connector0(right) - {0}, Connector1(left) - {1}", rightTB68CJConnected, leftTB68CJConnected), new bool[]{rightTB68CJConnected,leftTB68CJConnected});
			
			return result;
		}

		private void ApplyColdJunctionCompensation(ref double[] buf, double[] referenceJunctionData, int samplesPerChannel)
		{	
			for(int i= 0; i < this.Channels.Count; i++)
			{
				for(int j = 0; j < samplesPerChannel; j++)
				{
                    // The driver returns EMF in volts, and the conversion takes microvolts, hence
                    // the factor 1e6. The result overwrites the same element in place.
                    buf[i + j * Channels.Count] = Thermocouple.ConvertEMFToTemperature(
						this.Channels[i].ThermocoupleType,
						buf[i + j * Channels.Count] * 1e6,
						referenceJunctionData[i + j * Channels.Count]);
				}
			}
		}
		private unsafe void ApplyColdJunctionCompensation(IntPtr buf, double[] referenceJunctionData, 
		                                                  int samplesPerChannel)
		{	
			// The caller must supply at least samplesPerChannel*N doubles at this address, because
			// nothing checks the length.
			double* pbuf = (double*)buf;
			for(int i= 0; i < this.Channels.Count; i++)
			{
				for(int j = 0; j < samplesPerChannel; j++)
				{
					pbuf[i + j * Channels.Count] = Thermocouple.ConvertEMFToTemperature(
						this.Channels[i].ThermocoupleType,
						pbuf[i + j * Channels.Count] * 1e6,
						referenceJunctionData[i + j * Channels.Count]); 
				}
			}
		}
		private unsafe void ApplyColdJunctionCompensation(IntPtr buf, IntPtr referenceJunctionData, 
		                                                  int samplesPerChannel)
		{	
			double* pbuf = (double*)buf;
			double* pref = (double*)referenceJunctionData;
			for(int i= 0; i < this.Channels.Count; i++)
			{
				for(int j = 0; j < samplesPerChannel; j++)
				{
					pbuf[i + j * Channels.Count] = Thermocouple.ConvertEMFToTemperature(
						this.Channels[i].ThermocoupleType,
						pbuf[i + j * Channels.Count] * 1e6,
						pref[i + j * Channels.Count]); 
				}
			}
		}
		
		private void WriteFileThread()
		{
			double[] raw_emfBuf = new double[_recordBlockSize * Channels.Count];
			double[] raw_rjBuf = new double[_recordBlockSize * Channels.Count];
			byte[] temp_buf = new byte[_recordBlockSize * Channels.Count * 8];
			uint read_successed_num = 0, read_r_num = 0;
			int record_count = 0;
			
			try
			{
			try
			{
			while(_recordRuning == true)
			{
				// AvailableSamples also throws on overflow, cold-junction faults and diagnose
				// errors. Such an exception, like a failed write, ends the recording and is kept
				// with the thread exceptions.
				if (this.AvailableSamples >= (ulong)_recordBlockSize)
				{
					//check if preview size is 0, if yes then clear preview buffer
					if (_circularBuffer.CurrentCapacity <= 0)
						_circularBuffer.Clear();
					
					JY6302Import.SOLLEREL_AI_ReadMeasuringJuctionData(_device.Handle, raw_emfBuf, (uint)_recordBlockSize, 150, out read_successed_num);
					JY6302Import.SOLLEREL_AI_ReadReferenceJunctionData(_device.Handle, raw_rjBuf, (uint)_recordBlockSize, 150, out read_r_num);
					ApplyColdJunctionCompensation(ref raw_emfBuf, raw_rjBuf, _recordBlockSize);
					Buffer.BlockCopy(raw_emfBuf,0,temp_buf,0,temp_buf.Length);
					// In finite record mode the last block is cut short so the file holds exactly
					// _recordDataLength samples per channel. For example, with a target of 1000
					// and 996 already written at block size 10, only 4*channels*8 bytes are
					// written.
					if (Record.Mode == AIRecordMode.Finite && (_recordDataLength - _writeDateLength) < (ulong)_recordBlockSize)
					{
						WriteDataToFile(temp_buf, 0, (int)(_recordDataLength - _writeDateLength) * Channels.Count * 8);
						_writeDateLength = _recordDataLength;
					}
					else
					{
						WriteDataToFile(temp_buf, 0, temp_buf.Length);
						_writeDateLength += (ulong)_recordBlockSize;
					}
					record_count++;//record number

				    // update preview data
					_circularBuffer.Enqueue(raw_emfBuf);

					// Finite recording ends itself once the target length is reached. Continuous
					// recording ends only when Stop clears _recordRuning.
					if (Record.Mode == AIRecordMode.Finite && _recordDataLength == _writeDateLength)
					{
						_recordRuning = false;
					}
				}
				else
				{
					Thread.Sleep(50);
				}
			}//while
			}
			finally
			{
			// The file is closed and acquisition stopped on this thread whether the loop ended on
			// its own, because Stop cleared the flag, or on an error.
			CloseRecordFile();
			}
			}
			catch (Exception ex)
			{
				_recordRuning = false;
				_threadException.AppendThreadException(new VALDERIX.JYDriverException(VALDERIX.JYDriverExceptionPublic.ErrorParam, ex.Message));
			}
			JY6302Import.SOLLEREL_AI_Stop(_device.Handle);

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
				throw new ArgumentException("data parameter cannot be null!");
			_fs.Write(data, index, count);
			return 0;
		}
		
		private int CloseRecordFile()
		{
			_fs.Close();
			return 0;
		}
		/// <summary>
		/// Rounds requestSize up to the next multiple of blockSize, for example 5 becomes 6 when
		/// blockSize is 2. A blockSize of 0 returns the request unchanged.
		/// </summary>
		private uint GetNearestOfMBlocksize(uint requestSize, uint blockSize)
		{
			if(blockSize <= 0)
				return requestSize; //worst case
			uint temp = requestSize;
			
			while(true)
			{
				if(temp % blockSize == 0)
					break;
				else
					temp += 1;
			}
			return temp;
		}
		#endregion
	}
}
