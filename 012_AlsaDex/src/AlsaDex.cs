/*
 * Drives one counter-input channel of a device looked up by slot number or board name. The task
 * holds one settings object per measurement kind, plus sample clock, trigger and signal-export
 * settings. Start reads only the objects that match Type and Mode, turns them into integer codes
 * and terminals, and sends them to the native driver in a fixed order before starting the channel.
 * Single mode reads through ReadSinglePoint and other modes through the buffered ReadData
 * overloads, and each overload accepts only certain Types. The _isStart flag, set by Start and
 * cleared by Stop, gates buffer queries and most reads.
 */
namespace AlsaDex
{
	using System;
	using System.Runtime.InteropServices;
	public sealed class AlsaDexCITask
	{
		#region // Private propertities
		private CIType _type;
		private int _result;
		private ulong _availableSamples, _transferedSamples;
		private bool _overrun;
		private CIMode _mode;
		private uint _samplesToAcquire;
		/// <summary>
		/// Shared device instance from AlsaDexDevice.GetInstance; its Handle goes into every native
		/// call, and Start and Stop register and unregister this task on it.
		/// </summary>
		private readonly AlsaDexDevice _devHandle;
		private uint _channelID;
		/// <summary>
		/// True only after a Start has passed the native start call, until the next Stop; a Start
		/// that throws part way leaves it false.
		/// </summary>
		private bool _isStart;
		#endregion

		#region // Public propertities
		/// <summary>
		/// Immediate by default; the Digital source and edge are sent to the driver only when Type
		/// is set to Digital.
		/// </summary>
		public CITrigger Trigger { get; set; } = new CITrigger(CITriggerType.Immediate);
		#endregion

		#region // Class Constructor
		/// <summary>
		/// A null device lookup is reported as OpenDeviceFailed. A new task starts as single-point
		/// edge counting, with every settings object created and 100 samples per buffered
		/// acquisition. The board-name constructor repeats these defaults, so a change to one
		/// belongs in both.
		/// </summary>
		public AlsaDexCITask(Int32 slotNum, Int32 channel)
		{
			_devHandle = AlsaDexDevice.GetInstance((ushort)slotNum);
			if (_devHandle == null)
			{
				throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
			}

			this._channelID = (uint)channel;
			this._type = CIType.EdgeCounting;
			this._mode = CIMode.Single;
			this.SampleClock = new CISampleClock();
			this.EdgeCounting = new EdgeCounting();
			this.QuadEncoder = new QuadEncoder();
			this.TwoPulseEncoder = new TwoPulseEncoder();
			this.FrequencyMeas = new FrequencyMeas();
			this.PeriodMeas = new PeriodMeas();
			this.PulseMeas = new PulseMeas();
			this.TwoEdgeSeparation = new TwoEdgeSeparation();
			this.SignalExport = new CISignalExport(_devHandle, channel);
			this._samplesToAcquire = 100;

		}

		public AlsaDexCITask(String boardName, Int32 channel)
		{
			_devHandle = AlsaDexDevice.GetInstance(boardName);
			if (_devHandle == null)
			{
				throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
			}

			this._channelID = (uint)channel;
			this._type = CIType.EdgeCounting;
			this._mode = CIMode.Single;
			this.SampleClock = new CISampleClock();
			this.EdgeCounting = new EdgeCounting();
			this.QuadEncoder = new QuadEncoder();
			this.TwoPulseEncoder = new TwoPulseEncoder();
			this.FrequencyMeas = new FrequencyMeas();
			this.PeriodMeas = new PeriodMeas();
			this.PulseMeas = new PulseMeas();
			this.TwoEdgeSeparation = new TwoEdgeSeparation();
			this.SignalExport = new CISignalExport(_devHandle, channel);
			this._samplesToAcquire = 100;
		}
		#endregion

		#region // Class Property
		public CIType Type
		{
			get
			{
				return this._type;
			}

			set
			{
				this._type = value;
			}  
		}

		/// <summary>
		/// Before Start this returns 0 without asking the driver. After Start each read queries the
		/// channel buffer and throws on a nonzero driver result or a set overrun flag, so polling
		/// this property is where a buffer overflow shows up.
		/// </summary>
		public ulong AvailableSamples
		{
			get
			{
				if (!_isStart)
					return 0;

				// The same query also refreshes _transferedSamples and _overrun.
				this._result = AlsaDexImport.AlsaDex_CI_CheckBufferStatus(this._devHandle.Handle,this._channelID, out _availableSamples, out _transferedSamples, out _overrun);
				
				if(this._result != 0)
				{
					throw new JYDriverException(this._result, SolbeNor.GetErrorCodeMessage(this._result));
				}
				if (_overrun == true)
				{
					throw new JYDriverException(JYDriverExceptionPublic.BufferDataOverflow,"BufferDataOverflow");
				}
				return this._availableSamples;
			}
		}

		/// <summary>
		/// Returns 0 before Start; otherwise it queries the buffer status and returns the
		/// transferred count from that query.
		/// </summary>
		public ulong TransferedSamples
		{
			get
			{
				if (this._isStart)
				{
					this._result = AlsaDexImport.AlsaDex_CI_CheckBufferStatus(this._devHandle.Handle, this._channelID, out _availableSamples, out _transferedSamples, out _overrun);
					return this._transferedSamples;
				}
				else
					return 0;
				
			}
		}

		public CIMode Mode
		{
			get
			{
				return this._mode;
			}

			set
			{
				this._mode = value;
			}
		}

		public CISampleClock SampleClock { get; set; }

		/// <summary>
		/// Only Start sends this to the driver, and only in non-Single modes, so a change takes
		/// effect at the next Start.
		/// </summary>
		public uint SamplesToAcquire
		{	
			get
			{
				return this._samplesToAcquire;
			}

			set
			{
				this._samplesToAcquire = value;
			}
		}

		public EdgeCounting EdgeCounting
		{
			get;
			set;
		}

		public FrequencyMeas FrequencyMeas
		{
			get;
			set;
		}

		public PeriodMeas PeriodMeas
		{
			get;
			set;
		}

		public PulseMeas PulseMeas
		{
			get;
			set;
		}

		public TwoEdgeSeparation TwoEdgeSeparation
		{
			get;
			set;
		}

		public QuadEncoder QuadEncoder
		{
			get;
			set;
		}

		public TwoPulseEncoder TwoPulseEncoder
		{
			get;
			set;
		}

		public CISignalExport SignalExport
		{
			get;
			set;
		}

		public AlsaDexDevice Device
		{
			get { return _devHandle; }
		}

		#endregion

		/// <summary>
		/// Steps run in order: enable the channel, derive codes and terminals from Type, then send
		/// terminals, counter type, edge polarity, Z reload, initial count and direction,
		/// edge-counting extras, mode and timebase. Buffered modes then get the sample clock and
		/// sample count, followed by the start trigger, export routes and the native start. The
		/// first nonzero result throws and skips every later step, so the channel can be left
		/// enabled and partly configured with _isStart still false.
		/// </summary>
		public void Start()
		{
			int rlt = 0;
			rlt = AlsaDexImport.AlsaDex_CI_EnableChannel(this._devHandle.Handle, this._channelID);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}

			//// Private variable
			int countType = 0, direction = 0, counterType = 0, timeBase = 0, signalReverse = 0;
			// Zero means "not set": terminals still 0 after the switch are replaced by device
			// defaults below, and countType carries the initial count for the counting types.
			int terminalA = 0, terminalZ = 0, terminalB = 0, terminalOut = 0;

			// Counter type codes: edge counting 0, frequency and period both 1, pulse 2, two-edge
			// separation 3, quadrature X1/X2/X4 4/5/6, two-pulse encoder 7. Frequency and period
			// share a code, and the read methods choose which of the two driver outputs to return.
			// Direction is set only for edge counting, and timeBase is 0 in every case.
			switch (Type)
			{
				case CIType.EdgeCounting:
					counterType = 0;
					countType = EdgeCounting.InitialCount;
					direction = (int)EdgeCounting.Direction;
					// Any active edge other than Rising requests a reversed input (1).
					signalReverse = (EdgeCounting.ActiveEdge == EdgeType.Rising) ? 0 : 1;
					terminalA = (int)EdgeCounting.InputTerminal;
					terminalZ = (int)EdgeCounting.Pause.Terminal;
					terminalB = (int)EdgeCounting.DirTerminal;
					terminalOut = (int)EdgeCounting.OutEvent.Terminal;
					break;
				case CIType.Frequency:
					counterType = 1;
					terminalZ = (int)FrequencyMeas.InputTerminal;
					timeBase = 0;
					break;
				case CIType.Period:
					counterType = 1;
					terminalZ = (int)PeriodMeas.InputTerminal;
					timeBase = 0;
					break;
				case CIType.Pulse:
					counterType = 2;
					terminalZ = (int)PulseMeas.InputTerminal;
					timeBase = 0;
					break;
				case CIType.TwoEdgeSeparation:
					counterType = 3;
					timeBase = 0;
					terminalZ = (int)TwoEdgeSeparation.FirstInputTerminal;
					terminalB = (int)TwoEdgeSeparation.SecondInputTerminal;
					break;
				case CIType.TwoPulseEncoder:
					counterType = 7;
					countType = TwoPulseEncoder.InitialCount;
					terminalA = (int)TwoPulseEncoder.AInputTerminal;
					terminalB = (int)TwoPulseEncoder.BInputTerminal;
					break;
				case CIType.QuadEncoder:
					switch(QuadEncoder.EncodingType)
					{
						case QuadEncodingType.X1:
							counterType = 4;
							break;
						case QuadEncodingType.X2:
							counterType = 5;
							break;
						case QuadEncodingType.X4:
							counterType = 6;
							break;
						// An encoding type outside X1, X2 and X4 is sent as X1.
						default:
							counterType = 4;
							break;
					}
					countType = QuadEncoder.InitialCount;
					terminalA = (int)QuadEncoder.AInputTerminal;
					terminalZ = (int)QuadEncoder.ZInputTerminal;
					terminalB = (int)QuadEncoder.BInputTerminal;
					break;
				// An unrecognised Type is configured as edge counting, with all values zero and
				// default terminals.
				default:
					counterType = 0;
					break;
			}
			// For example, Frequency sets only terminalZ, so the source, aux and out terminals all
			// fall back to this channel's defaults. A terminal set to an enum value that casts to
			// 0 is treated the same as an unset one.
			if (terminalA == 0)
			{
				terminalA = (int)AlsaDexDevice.GetDefautTerminal(CounterInterface.Source, _channelID);
			}
			if (terminalZ == 0)
			{
				terminalZ = (int)AlsaDexDevice.GetDefautTerminal(CounterInterface.Gate, _channelID);
			}
			if (terminalB == 0)
			{
				terminalB = (int)AlsaDexDevice.GetDefautTerminal(CounterInterface.Aux, _channelID);
			}
			if (terminalOut == 0)
			{
				terminalOut = (int)AlsaDexDevice.GetDefautTerminal(CounterInterface.Out, _channelID);
			}

			// Set signal attribute
			rlt = AlsaDexImport.AlsaDex_CI_SetSourceTerminal(this._devHandle.Handle, this._channelID, terminalA);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			rlt = AlsaDexImport.AlsaDex_CI_SetGateTerminal(this._devHandle.Handle, this._channelID, terminalZ);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			rlt = AlsaDexImport.AlsaDex_CI_SetAuxTerminal(this._devHandle.Handle, this._channelID, terminalB);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			rlt = AlsaDexImport.AlsaDex_CI_SetOutTerminal(this._devHandle.Handle, this._channelID, terminalOut);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			rlt = AlsaDexImport.AlsaDex_CI_SetCounterType(this._devHandle.Handle, this._channelID, counterType);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			rlt = AlsaDexImport.AlsaDex_CI_SetSignalReverse(this._devHandle.Handle, this._channelID, signalReverse);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			// ZReloadEnabled is taken from the QuadEncoder settings for every counter type, not
			// only quadrature encoding.
			rlt = AlsaDexImport.AlsaDex_CI_SetZReloadEnabled(this._devHandle.Handle, this._channelID, QuadEncoder.ZReloadEnabled);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			// Set the CI parameters.
			rlt = AlsaDexImport.AlsaDex_CI_SetCounterParament(
				this._devHandle.Handle, this._channelID, 
				countType,
				direction);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			// Code 0 covers edge counting and the unrecognised-Type fallback. The pause level is
			// enabled whenever a polarity other than None is chosen, and the out event's idle
			// state and threshold are sent after it.
			if (counterType == 0)
			{
				bool isLevelEnable = (EdgeCounting.Pause.ActivePolarity != LevelPolarity.None) ? true : false;
				rlt = AlsaDexImport.AlsaDex_CI_SetPauseTriggerLevel(this._devHandle.Handle, this._channelID, isLevelEnable, (int)EdgeCounting.Pause.ActivePolarity);
				if (rlt != 0)
				{
					throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
				}
				rlt = AlsaDexImport.AlsaDex_CI_SetEdgeCountEvent(this._devHandle.Handle, this._channelID, (int)EdgeCounting.OutEvent.IdleState, EdgeCounting.OutEvent.Threshold);
				if (rlt != 0)
				{
					throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
				}
			}
			
			// Set Mode 
			rlt = AlsaDexImport.AlsaDex_CI_SetMode(this._devHandle.Handle, this._channelID, (int)this._mode);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			// Set Timebbase
			rlt = AlsaDexImport.AlsaDex_CI_SetTimeBase(this._devHandle.Handle, this._channelID, timeBase);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}

			//Set Sample Clock
			if (_mode != CIMode.Single)
			{
				// The rate comes from the settings object named by Source: Implicit and external
				// sources use their expected rates, and Internal uses its quantised Rate. The
				// External terminal is passed whichever source is selected. With Internal at 3000,
				// the value sent is about 3000.03.
				double expectedRate = 0;
				if (SampleClock.Source == CISampleClockSource.Implicit)
				{
					expectedRate = SampleClock.Implicit.ExpectedRate;
				}
				else if (SampleClock.Source == CISampleClockSource.Internal)
				{
					expectedRate = SampleClock.Internal.Rate;
				}
				else
				{
					expectedRate = SampleClock.External.ExpectedRate;
				}
				rlt = AlsaDexImport.AlsaDex_CI_SetSampleClock(this._devHandle.Handle, this._channelID, (int)SampleClock.Source,
					(int)SampleClock.External.Terminal,
					expectedRate);
				if (rlt != 0)
				{
					throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
				}


				rlt = AlsaDexImport.AlsaDex_CI_SetSamplesToAcquire(this._devHandle.Handle, this._channelID, _samplesToAcquire);
				if (rlt != 0)
				{
					throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
				}
			}



			// Set Start Trigger
			rlt = AlsaDexImport.AlsaDex_CI_SetStartTriggerType(this._devHandle.Handle, this._channelID, (int)this.Trigger.Type);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}

			// Digital trigger details are sent only for a Digital trigger; other types send only
			// the type code above.
			if (Trigger.Type == CITriggerType.Digital)
			{
				rlt = AlsaDexImport.AlsaDex_CI_SetDigitalStartTrigger(this._devHandle.Handle, this._channelID, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
				if (rlt != 0)
				{
					throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
				}
			}
			// Export routes are connected before the native start call, and a routing failure
			// throws before the counter starts.
			SignalExport.Arm();

			rlt = AlsaDexImport.AlsaDex_CI_Start(this._devHandle.Handle, this._channelID);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
			_isStart = true;

			// The task is registered on the device under its hash code; Stop removes it with the
			// same key.
			Device.AddRuningTask(GetHashCode());
		}

		/// <summary>
		/// Only negative driver results throw here, so positive codes pass without error; the other
		/// calls reject any nonzero result.
		/// </summary>
		public void SendSoftwareTrigger()
		{
			int rlt = 0;
			rlt = AlsaDexImport.AlsaDex_CI_SendSoftTrigger(this._devHandle.Handle, this._channelID);
			if (rlt < 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
		}

		public void Stop()
		{
			// The flag is cleared before anything that can throw, so after a failed Stop the task
			// still reads as stopped. Export routes are disconnected first, then the task is
			// unregistered, then the channel is stopped. An exception from Reset skips the last
			// two steps.
			_isStart = false;
			int rlt = 0;

			this.SignalExport.Reset();
			Device.RemoveRuningTask(GetHashCode());
			rlt = AlsaDexImport.AlsaDex_CI_Stop(this._devHandle.Handle, this._channelID);
			if (rlt != 0)
			{
				throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
			}
		}

		/// <summary>
		/// Valid only in Single mode and only for the count types (edge counting and both
		/// encoders); the count is written into the caller's variable.
		/// </summary>
		public void ReadSinglePoint(ref uint count)
		{
			int rlt = 0;
			if (Mode != CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "AlsaDexCITask.ReadSinglePoint() can only be called when the task is in Single mode.");
			}
			switch (Type)
			{
				case CIType.EdgeCounting:
				case CIType.TwoPulseEncoder:
				case CIType.QuadEncoder:
					rlt = AlsaDexImport.AlsaDex_CI_ReadSingleCountValue(_devHandle.Handle, _channelID, out count);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
			}
		}

		/// <summary>
		/// Checks run in this order: task started, a buffered mode, buffer at least
		/// samplesToAcquire long, then a positive count. Only the count types are then read, and
		/// timeout is passed to the driver along with the first samplesToAcquire elements of the
		/// buffer.
		/// </summary>
		public void ReadData(ref uint[] bufCount, Int32 samplesToAcquire, Int32 timeout = 10000)
		{
			Int32 rlt = 0;
			ulong availableSamples = 0;
			if (!_isStart)
			{
				throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
			}
			if (Mode == CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
			}
			if (bufCount.Length < samplesToAcquire)
			{
				throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
			}
			if (samplesToAcquire <= 0)
			{
				throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
			}
			switch (Type)
			{
				case CIType.EdgeCounting:
				case CIType.TwoPulseEncoder:
				case CIType.QuadEncoder:
					rlt = AlsaDexImport.AlsaDex_CI_ReadCountValues(_devHandle.Handle, _channelID, bufCount, (uint)samplesToAcquire, timeout, out availableSamples);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
			}
		}

		/// <summary>
		/// Reads a whole buffer. An empty array gives a count of 0, which passes the length check
		/// (0 &lt; 0 is false) and then fails as ReadPointInvalid.
		/// </summary>
		public void ReadData(ref uint[] bufCount, Int32 timeout = 10000)
		{
			this.ReadData(ref bufCount, bufCount.Length, timeout);
		}

		public void ReadData(ref double[] bufMeasurement, Int32 samplesToAcquire, Int32 timeout = 10000)
		{
			Int32 rlt = 0;
			ulong availableSamples = 0;
			// Scratch array for the driver output that this overload does not return. It is
			// allocated before the checks, so a negative samplesToAcquire fails here with the
			// runtime's overflow exception rather than ReadPointInvalid.
			double[] measurement2 = new double[samplesToAcquire];
			if (!_isStart)
			{
				throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
			}
			if (Mode == CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
			}
			if (bufMeasurement.Length < samplesToAcquire)
			{
				throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
			}
			if (samplesToAcquire <= 0)
			{
				throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
			}
			switch (Type)
			{
				// The driver fills two arrays. Period returns the second one in bufMeasurement and
				// frequency (below) the first, and the other array goes into the scratch buffer.
				case CIType.Period:
					rlt = AlsaDexImport.AlsaDex_CI_ReadMeasureValues(
						_devHandle.Handle, _channelID,
						measurement2, bufMeasurement,
						(uint)samplesToAcquire, timeout,
						out availableSamples);

					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				case CIType.Frequency:
					rlt = AlsaDexImport.AlsaDex_CI_ReadMeasureValues(
						_devHandle.Handle, _channelID,
						bufMeasurement, measurement2,
						(uint)samplesToAcquire, timeout,
						out availableSamples);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
			}
			// After a successful read, the scratch array is dropped and a blocking full garbage
			// collection is forced on every call; a throw above skips both.
			measurement2 = null;
			GC.Collect();
		}

		public void ReadData(ref double[] bufMeasurement, Int32 timeout = 10000)
		{
			this.ReadData(ref bufMeasurement, bufMeasurement.Length, timeout);
		}

		public void ReadSinglePoint(ref double measurement, Int32 timeout = 10000)
		{
			Int32 rlt = 0;
			double measurement2 = 0;

			if (!_isStart)
			{
				throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
			}
			if (Mode != CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
			}
			switch (Type)
			{
				case CIType.Period:
					// Same split as the buffered read: period is the driver's second output and
					// frequency its first, with the unused one landing in measurement2.
					rlt = AlsaDexImport.AlsaDex_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement2, out measurement, timeout);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				case CIType.Frequency:
					rlt = AlsaDexImport.AlsaDex_CI_ReadSingleMeasureValue(_devHandle.Handle, _channelID, out measurement, out measurement2, timeout);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current application type is not applicable to this method overload.");
			}
		}

		/// <summary>
		/// For pulse and two-edge separation, both driver outputs are returned in driver order to
		/// measurement1 and measurement2.
		/// </summary>
		public void ReadSinglePoint(ref double measurement1, ref double measurement2, Int32 timeout = 10000)
		{
			Int32 rlt = 0;

			if (!_isStart)
			{
				throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
			}
			if (Mode != CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "JY5211CITask.ReadSinglePoint() can only be called when the task is in Single mode.");
			}
			switch (Type)
			{
				case CIType.Pulse:
				case CIType.TwoEdgeSeparation:
					rlt = AlsaDexImport.AlsaDex_CI_ReadSingleMeasureValue(
						_devHandle.Handle, _channelID, out measurement1, out measurement2, timeout);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus,
						"The current application type is not applicable to this method overload.");
			}
		}

		/// <summary>
		/// Both buffers must hold at least samplesToAcquire points; the overload without a
		/// count requires both buffers to be the same length.
		/// </summary>
		public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, Int32 samplesToAcquire, Int32 timeout = 10000)
		{
			Int32 rlt = 0;
			ulong availableSamples = 0;

			if (!_isStart)
			{
				throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
			}
			if (Mode == CIMode.Single)
			{
				throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "The current sample mode is not applicable to this method overload.");
			}

			if (bufMeasurement1.Length < samplesToAcquire || bufMeasurement2.Length < samplesToAcquire)
			{
				throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
			}
			if (samplesToAcquire < 0)
			{
				throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid, "ReadPointInvalid!");
			}
			switch (Type)
			{
				case CIType.Pulse:
					// For pulse measurement, the driver's first array goes to bufMeasurement1 and
					// the second to bufMeasurement2, as for two-edge separation and the single read.
					rlt = AlsaDexImport.AlsaDex_CI_ReadMeasureValues(
						_devHandle.Handle, _channelID,
						bufMeasurement1, bufMeasurement2,
						(uint)samplesToAcquire, timeout,
						out availableSamples);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				case CIType.TwoEdgeSeparation:
					rlt = AlsaDexImport.AlsaDex_CI_ReadMeasureValues(
						_devHandle.Handle, _channelID,
						bufMeasurement1, bufMeasurement2,
						(uint)samplesToAcquire, timeout,
						out availableSamples);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
					break;
				default:
					throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, 
						"The current application type is not applicable to this method overload.");
			}
		}

		public void ReadData(ref double[] bufMeasurement1, ref double[] bufMeasurement2, Int32 timeout = 10000)
		{
			// After the equal-length check, the full length is used as the count, so each call
			// fills both buffers entirely.
			if (bufMeasurement1.Length != bufMeasurement2.Length)
			{
				throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "The size of the two buffers must be equal.");
			}
			ReadData(ref bufMeasurement1,ref bufMeasurement2, bufMeasurement1.Length, timeout);
		}
	}

	/// <summary>
	/// All three clock settings exist at once, and Start reads only the one named by Source, which
	/// defaults to Internal. Internal has no setter, so its rate is changed through the existing
	/// object.
	/// </summary>
	public class CISampleClock
	{
		public CISampleClockSource Source { get; set; }

		public CIImplicitSampleClock Implicit { get; set; }

		public CIExternalSampleClock External { get; set; }

		public CIInternalSampleClock Internal { get; }
		
		internal CISampleClock()
		{
			Source = CISampleClockSource.Internal;
			Implicit = new CIImplicitSampleClock();
			Internal = new CIInternalSampleClock();
			External = new CIExternalSampleClock();
		}
	}

	public class CIInternalSampleClock
	{
		private double _rate;

		public double Rate
		{
			get
			{
				// Rate is snapped to 200000000 divided by a whole divisor. A requested 3000 gives
				// 200000000 / 3000 = 66666.67, floored to 66666, which returns about 3000.03; the
				// default 1000 divides exactly and returns 1000.
				UInt32 DIV = (UInt32)Math.Floor(200000000 / _rate);
				return 200000000.0 / DIV;
			}
			set
			{
				_rate = value;
				if (_rate <= 0)
				{
					throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate cannot less than or equal to 0");
				}
			}
		}
		internal CIInternalSampleClock()
		{
			Rate = 1000;
		}
	}

	public class CIImplicitSampleClock
	{
		public double ExpectedRate { get; set; }

		internal CIImplicitSampleClock()
		{
			ExpectedRate = 1000;
		}
	}

	public class CIExternalSampleClock
	{
		public ClockTerminal Terminal { get; set; }

		public double ExpectedRate { get; set; }

		internal CIExternalSampleClock() 
		{
			ExpectedRate = 1000;
		}
	}

	/// <summary>
	/// Start reads this only for edge counting (or an unrecognised Type). Pause and OutEvent are
	/// created before their terminals are assigned, which the terminal lines below depend on.
	/// </summary>
	public sealed class EdgeCounting
	{
		public Int32 InitialCount { get; set; }

		public CountDirection Direction { get; set; }

		public EdgeType ActiveEdge { get; set; }

		public PauseTrigger Pause { get; set; }

		public EdgeCountingOutEvent OutEvent { get; set; }

		public InputTerminal InputTerminal { get; set; }

		public InputTerminal DirTerminal { get; set; }


		internal EdgeCounting()
		{
			this.InitialCount = 0;
			this.Direction = CountDirection.Up;
			this.Pause = new PauseTrigger();
			this.OutEvent = new EdgeCountingOutEvent();
			InputTerminal = AlsaDex.InputTerminal.Default;
			Pause.Terminal = AlsaDex.InputTerminal.Default;
			DirTerminal = AlsaDex.InputTerminal.Default;
			OutEvent.Terminal = IOTerminal.Default;
		}
	}

	/// <summary>
	/// When Type is Frequency, Start sends InputTerminal as the gate terminal.
	/// </summary>
	public sealed class FrequencyMeas
	{
		public CITimebase Timebase { get; set; }

		public InputTerminal InputTerminal { get; set; }

		internal FrequencyMeas()
		{
			Timebase = new CITimebase();
			Timebase.Source = CITimebaseSource.Internal200MHz;
			this.InputTerminal = InputTerminal.Default;
		}
	}

	public sealed class PeriodMeas
	{
		public CITimebase Timebase { get; set; }

		public InputTerminal InputTerminal { get; set; }

		internal PeriodMeas()
		{
			Timebase = new CITimebase();
			Timebase.Source = CITimebaseSource.Internal200MHz;
			InputTerminal = AlsaDex.InputTerminal.Default;
		}
	}

	public sealed class PulseMeas
	{
		public CITimebase Timebase { get; set; }

		public InputTerminal InputTerminal { get; set; }

		internal PulseMeas()
		{
			Timebase = new CITimebase();
			Timebase.Source = CITimebaseSource.Internal200MHz;
			this.InputTerminal = InputTerminal.Default;
		}
	}

	/// <summary>
	/// Start sends FirstInputTerminal as the gate terminal and SecondInputTerminal as the aux
	/// terminal.
	/// </summary>
	public sealed class TwoEdgeSeparation
	{
		public CITimebase Timebase { get; set; }

		public InputTerminal FirstInputTerminal { get; set; }

		public InputTerminal SecondInputTerminal { get; set; }


		internal TwoEdgeSeparation()
		{
			Timebase = new CITimebase();
			Timebase.Source = CITimebaseSource.Internal200MHz;
			this.FirstInputTerminal = InputTerminal.Default;
			this.SecondInputTerminal = InputTerminal.Default;
		}
	}

	/// <summary>
	/// Defaults to X1 with Z reload on; Start sends ZReloadEnabled for every Type, so this default
	/// also reaches non-encoder tasks.
	/// </summary>
	public sealed class QuadEncoder
	{
		public QuadEncodingType EncodingType { get; set; }

		public bool ZReloadEnabled { get; set; }

		public Int32 InitialCount { get; set; }

		public InputTerminal AInputTerminal { get; set; }

		public InputTerminal BInputTerminal { get; set; }

		public InputTerminal ZInputTerminal { get; set; }


		internal QuadEncoder()
		{
			ZReloadEnabled = true;
			EncodingType = QuadEncodingType.X1;
			InitialCount = 0;
			AInputTerminal = InputTerminal.Default;
			ZInputTerminal = InputTerminal.Default;
			BInputTerminal = InputTerminal.Default;
		}
	}


	/// <summary>
	/// Start sends A as the source terminal and B as the aux terminal, with InitialCount as the
	/// starting count.
	/// </summary>
	public sealed class TwoPulseEncoder
	{
		public Int32 InitialCount { get; set; }

		public InputTerminal AInputTerminal { get; set; }

		public InputTerminal BInputTerminal { get; set; }
		
		internal TwoPulseEncoder()
		{
			InitialCount = 0;
			AInputTerminal = InputTerminal.Default;
			BInputTerminal = InputTerminal.Default;
		}
	}

	/// <summary>
	/// Digital settings always exist, with a rising edge by default, so Type can be switched to
	/// Digital without creating them.
	/// </summary>
	public sealed class CITrigger
	{
		public CITriggerType Type { get; set; }

		public CIDigitalTrigger Digital { get; set; }

		internal CITrigger(CITriggerType type = CITriggerType.Immediate)
		{
			this.Digital = new CIDigitalTrigger(CIDigitalTriggerEdge.Rising);
			this.Type = type;
		}
	}

	public sealed class CIDigitalTrigger
	{
		public CIDigitalTriggerSource Source { get; set; }

		public CIDigitalTriggerEdge Edge { get; set; }

		/// <summary>
		/// Defaults to PFI0 with the given edge.
		/// </summary>
		internal CIDigitalTrigger(CIDigitalTriggerEdge edge = CIDigitalTriggerEdge.Rising)
		{
			Source = CIDigitalTriggerSource.PFI0;
			Edge = edge;
		}
	}
}
