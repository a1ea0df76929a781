/*
 * Wraps the counter functions of a channel as subclasses of one base class: edge counting,
 * frequency, period, pulse width and quadrature encoding. The base class carries the device,
 * channel number and task hash code. Each subclass fills in default terminals in its constructor
 * from JY5211Device.GetDefautTerminal and lets the caller change its public properties. It then
 * reserves its terminals with the device's ResourceManager in ApplyOnboardItems, writes every
 * setting to the driver through JY5211Import in Commit, and reads results with its ReadData
 * overloads. ReleaseOnboardItems logs out the same terminals under the same task hash code. Each
 * driver call that returns nonzero becomes a JYDriverException, and the measurement classes turn
 * the driver's two values per sample into a frequency, period or level duration.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace MELDALIA
{
    /// <summary>
    /// Base for one counter function bound to a device, a channel and an owning task. All three
    /// values are fixed at construction and read by subclasses when they register terminals and
    /// call the driver. Subclasses supply Commit, ApplyOnboardItems and ReleaseOnboardItems.
    /// </summary>
    public abstract class FunctionBase
    {
        #region Constructor

        /// <summary>
        /// Stores the arguments without checks. Only the subclasses' ReleaseOnboardItems guard
        /// against a null device; every other member dereferences Device directly.
        /// </summary>
        internal FunctionBase(JY5211Device device, uint channelID, Int32 taskHashCode)
        {
            _device = device;
            _channelID = channelID;
            _taskHashCode = taskHashCode;
        }

        #endregion Constructor

        #region Property

        protected internal JY5211Device Device
        {
            get
            {
                return _device;
            }
        }

        protected internal UInt32 ChannelID
        {
            get
            {
                return _channelID;
            }
        }

        /// <summary>
        /// Key under which every subclass registers and logs out terminals with
        /// Device.ResourceManager, so registration and logout must use the same value.
        /// </summary>
        protected internal Int32 TaskHashCode
        {
            get
            {
                return _taskHashCode;
            }
        }

        #endregion Property

        #region Override Methods

        /// <summary>
        /// Each subclass writes its settings to the driver here and throws JYDriverException at the
        /// first nonzero return, which leaves the settings written before it in place.
        /// </summary>
        internal abstract void Commit();

        /// <summary>
        /// Each subclass reserves the terminals its function uses with the device resource manager.
        /// </summary>
        internal abstract void ApplyOnboardItems();

        /// <summary>
        /// Undoes ApplyOnboardItems. The subclasses read the current property values at this point,
        /// so a terminal changed after registration is logged out under its new value.
        /// </summary>
        internal abstract void ReleaseOnboardItems();

        #endregion Override Methods

        #region Data

        private JY5211Device _device;
        private UInt32 _channelID;
        private Int32 _taskHashCode;
        #endregion Data
    }

    /// <summary>
    /// Counts edges on InputTerminal. Direction, a level pause on Pause.Terminal, a direction
    /// terminal, and an output event with an idle state and a threshold are all sent to the driver
    /// in Commit.
    /// </summary>
    public class EdgeCounting : FunctionBase
    {
        #region Constructor

        /// <summary>
        /// Defaults are a count starting at 0 that counts up, a pause that is disabled because
        /// PauseTrigger starts at polarity None, and an output event threshold of UInt32.MaxValue.
        /// The four terminals come from the channel's default Source, Gate, Aux and Out terminals.
        /// </summary>
        internal EdgeCounting(JY5211Device device, UInt32 channelID, Int32 taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            InitialCount = 0;
            Direction = CountDirection.CountUp;
            Pause = new PauseTrigger();
            OutEvent = new EdgeCountingOutEvent();

            InputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, ChannelID);
            Pause.Terminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, ChannelID);
            DirTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Aux, ChannelID);
            OutEvent.Terminal = (IOTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Out, ChannelID);
        }
        #endregion Constructor

        #region Property

        public InputTerminal InputTerminal { get; set; }

        /// <summary>
        /// Has no default set in the constructor, so it starts at the enum's default value. Commit
        /// sends 0 only for Rising and 1 for any other value.
        /// </summary>
        public EdgeType ActiveEdge { get; set; }

        public UInt32 InitialCount { get; set; }

        public CountDirection Direction { get; set; }

        public EdgeCountingOutEvent OutEvent { get; set; }

        /// <summary>
        /// Sent to the driver as the Aux terminal in Commit.
        /// </summary>
        public InputTerminal DirTerminal { get; set; }
        
        public PauseTrigger Pause { get; set; }

        #endregion Property

        #region Override Methods
            
        /// <summary>
        /// Registers all four terminals under TaskHashCode, passing true as the last argument only
        /// for the output event terminal and false for the three inputs. Pause.Terminal is
        /// registered even when the pause is disabled, although Commit then sends a fixed gate code
        /// instead of it.
        /// </summary>
        internal override void ApplyOnboardItems()
        {
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode, false);
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)DirTerminal, TaskHashCode, false);
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)Pause.Terminal, TaskHashCode, false);
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)OutEvent.Terminal, TaskHashCode, true);
        }

        /// <summary>
        /// Logs out the same four terminals that ApplyOnboardItems registered, and does nothing
        /// when Device is null.
        /// </summary>
        internal override void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode);
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)DirTerminal, TaskHashCode);
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)Pause.Terminal, TaskHashCode);
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)OutEvent.Terminal, TaskHashCode);
        }

        /// <summary>
        /// Sends settings in a fixed order: counter type code 0, the edge, the initial count and
        /// direction, the pause, the Source, Gate and Aux terminals, and finally the output event
        /// terminal with its idle state and threshold. Each nonzero return throws
        /// CounterParametersInvalid, so a failure part way leaves the earlier settings written.
        /// </summary>
        internal override void Commit()
        { 
            if (JY5211Import.MELDALIA_CI_SetCounterType(Device.Handle, ChannelID, (Int32)0 ) != 0 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            // Example: Rising gives 0, and Falling or any other value gives 1; the result is
            // passed to SetSignalReverse.
            Int32 iEdge =  (ActiveEdge == EdgeType.Rising) ? 0 : 1 ;

            if (JY5211Import.MELDALIA_CI_SetSignalReverse(Device.Handle, ChannelID, iEdge) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Avtive Edge Failed.");
            }

            // Direction is cast directly to Int32, so the driver receives the enum's underlying
            // value.
            if (JY5211Import.MELDALIA_CI_SetCounterParament(Device.Handle, ChannelID, InitialCount, 
                        (Int32)Direction) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            // The pause is enabled exactly when ActivePolarity is anything other than None. The
            // polarity itself is still passed as its integer value.
            bool pauseEnabled = (Pause.ActivePolarity == LevelPolarity.None) ? false : true;

            if(JY5211Import.MELDALIA_CI_SetPauseTriggerLevel(Device.Handle, ChannelID, pauseEnabled, 
                (Int32)Pause.ActivePolarity) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Pause Trigger Failed.");
            }

            // The counted signal goes to the Source terminal setting.
            if (JY5211Import.MELDALIA_CI_SetSourceTermianl(Device.Handle, ChannelID, (Int32)InputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            // With the pause disabled, the gate terminal setting receives the fixed code 60
            // instead of Pause.Terminal. With the pause enabled, Pause.Terminal is cast and sent.
            Int32 iGateTerminal = (Pause.ActivePolarity == LevelPolarity.None)
                               ? (Int32)60 : (int)(Pause.Terminal);

            if (JY5211Import.MELDALIA_CI_SetGateTermianl(Device.Handle, ChannelID, (Int32)iGateTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            if (JY5211Import.MELDALIA_CI_SetAuxTermianl(Device.Handle, ChannelID, (Int32)DirTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            if (JY5211Import.MELDALIA_CI_SetEdgeCountEventTerminal(Device.Handle, ChannelID, (Int32)OutEvent.Terminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
            // IdleState is sent as its integer value together with Threshold; with the defaults
            // these are LowLevel and UInt32.MaxValue.
            if (JY5211Import.MELDALIA_CI_SetEdgeCountEvent(Device.Handle, ChannelID, (Int32)OutEvent.IdleState, OutEvent.Threshold) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
                
        }

        #endregion Override Methods

        #region ReadData

        /// <summary>
        /// Reads the current count once, with no timeout. A nonzero driver code becomes
        /// ReadDataFailed with the code in the message.
        /// </summary>
        internal void ReadData(out UInt32 count)
        {
            Int32 erro = 0;

            erro = JY5211Import.MELDALIA_CI_ReadSingleCountValue(Device.Handle, ChannelID, out count);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        /// <summary>
        /// Fills the first samplesToAcquire entries of buf. The buffer length is checked before the
        /// count, and since a length is never below 0, a request of 0 always fails as
        /// ReadPointInvalid. A null buf throws at the Length access. timeout is passed unchanged to
        /// the driver and defaults to 10000.
        /// </summary>
        internal void ReadData(ref UInt32[] buf, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            Int32 erro = 0;
            UInt64 relSamps = 0;

            if (buf.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                        "Invalid User Data Buffer!");
            }
            else if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                        "ReadPointInvalid!");
            }
            erro = JY5211Import.MELDALIA_CI_ReadCountValues(Device.Handle, ChannelID, buf,
                                            (UInt32)samplesToAcquire, timeout, out relSamps);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        #endregion ReadData
    }

    /// <summary>
    /// Level pause setting for EdgeCounting. When ActivePolarity is None, which is the constructor
    /// default, Commit disables the pause and sends a fixed gate code in place of Terminal.
    /// </summary>
    public sealed class PauseTrigger
    {
        internal PauseTrigger()
        {
            ActivePolarity = LevelPolarity.None;
        }

        public LevelPolarity ActivePolarity { get; set; }

        public InputTerminal Terminal { get; set; }
    }

    /// <summary>
    /// Output event for EdgeCounting. Commit sends Terminal through SetEdgeCountEventTerminal, then
    /// IdleState and Threshold through SetEdgeCountEvent. Terminal is assigned by the EdgeCounting
    /// constructor.
    /// </summary>
    public class EdgeCountingOutEvent
    {
        internal EdgeCountingOutEvent()
        {
            IdleState = EdgeCntOunEvtIdleState.LowLevel;
            Threshold = UInt32.MaxValue;
        }

        public EdgeCntOunEvtIdleState IdleState { get; set; }

        public UInt32 Threshold { get; set; }

        public IOTerminal Terminal { get; set; }
    }

    /// <summary>
    /// Measures frequency on InputTerminal, which is sent as the gate terminal, against a timebase
    /// that can come from an external clock on Timebase.External.Terminal. The driver returns two
    /// values per sample, and ReadData combines them or passes them on depending on Mode and
    /// SampleClkSource.
    /// </summary>
    public class FrequencyMeas : FunctionBase
    {
        #region Constructor

        internal FrequencyMeas(JY5211Device device, UInt32 channelID, Int32 taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            Timebase = new CITimebase();

            // The measured signal defaults to the channel's Gate terminal and the external clock
            // to its Source terminal. The external terminal is only registered and sent to the
            // driver when Timebase.Source is External.
            InputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, ChannelID);
            Timebase.External.Terminal = (ClockTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, ChannelID);
        }
        #endregion Constructor

        #region Property

        public InputTerminal InputTerminal { get; set; }

        public CITimebase Timebase { get; set; }

        /// <summary>
        /// Mode and SampleClkSource get no value in the constructor, yet Commit and both ReadData
        /// overloads branch on them. They must hold the intended values before Commit and keep them
        /// until reading is done.
        /// </summary>
        internal CIMode Mode { get; set; }

        internal CISampleClockSource SampleClkSource { get; set; }

        #endregion Property

        #region Override Methods

        /// <summary>
        /// Always registers the input terminal, and registers the external clock terminal only if
        /// Timebase.Source is External at the time of this call.
        /// </summary>
        internal override void ApplyOnboardItems()
        {
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode, false);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode, false);
            }
        }

        /// <summary>
        /// Mirrors ApplyOnboardItems. If Timebase.Source changed between the two calls, the
        /// external terminal logout does not match what was registered.
        /// </summary>
        internal override void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode);
            }
        }

        internal override void Commit()
        {

            // Counter type code is 2 for Single mode or for an Implicit sample clock, and 1
            // otherwise. Example: a non-Single mode with a sample clock other than Implicit gives
            // 1, and the same mode with Implicit gives 2.
            Int32 iSampleMode = 0;

            if (Mode == CIMode.Single)
            {
                iSampleMode = 2;    //独立计数
            }
            else if (SampleClkSource == CISampleClockSource.Implicit)
            {
                iSampleMode = 2;    //独立计数
            }
            else
            {
                iSampleMode = 1;    //连续计数
            }

            if (JY5211Import.MELDALIA_CI_SetCounterType(Device.Handle, ChannelID, iSampleMode) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
            
            //设置信号不反向
            if (JY5211Import.MELDALIA_CI_SetSignalReverse(Device.Handle, ChannelID, (Int32)0) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Signal Reverse Failed.");
            }

            //设置时基
            double dActureFreq = 0;
            // Timebase.External.Frequency is passed whatever Timebase.Source is; the driver
            // decides how to use it.
            if (JY5211Import.MELDALIA_CI_SetTimebase(Device.Handle, ChannelID, (Int32)Timebase.Source,
                                        Timebase.External.Frequency, out dActureFreq) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Timebase Failed.");
            }

            //设置时钟输入端子
            if (Timebase.Source == CITimebaseSource.External)
            {
                if (JY5211Import.MELDALIA_CI_SetSourceTermianl(Device.Handle, ChannelID, (Int32)Timebase.External.Terminal) != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                      "Config Counter Parameters Failed.");
                }
            }

            // The measured signal is sent to the gate terminal last, after the timebase and its
            // clock terminal.
            if (JY5211Import.MELDALIA_CI_SetGateTermianl(Device.Handle, ChannelID, (Int32)InputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
        }

        #endregion Override Methods

        #region ReadData

        /// <summary>
        /// Reads one pair of values with a timeout. A pair of zeros gives frequency 0, which avoids
        /// dividing by zero. In Single mode or with an Implicit clock, the two values are summed
        /// and inverted: 0.002 and 0.003 give 1 / 0.005 = 200. Otherwise the first value is
        /// returned as is.
        /// </summary>
        internal void ReadData(out double frequency, Int32 timeout = 10000)
        {
            Int32 erro = 0;

            double highPeriod;
            double lowPeriod;

            erro = JY5211Import.MELDALIA_CI_ReadSingleMeasureValue(Device.Handle, ChannelID, 
                    out highPeriod, out lowPeriod, timeout);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }

            if (highPeriod == 0 && lowPeriod == 0)
            {
                frequency = 0;
            }
            else if (Mode == CIMode.Single || (Mode != CIMode.Single && SampleClkSource == CISampleClockSource.Implicit))
            {
                frequency = 1 / (highPeriod + lowPeriod);
            }
            else
            {
                frequency = highPeriod;
            }
        }

        /// <summary>
        /// Buffered read, refused with MethodNotPermitedToCallWhenCurrentStatus in Single mode. The
        /// checks run in the order mode, buffer length, count, so a short buffer is reported before
        /// a nonpositive count.
        /// </summary>
        internal void ReadData(ref double[] bufFrequency, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus);
            }
            else if (bufFrequency.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                        "Invalid User Data Buffer!");
            }
            else if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                        "ReadPointInvalid!");
            }

            Int32 erro = 0;
            UInt64 relSamps = 0;
            // Holds the driver's second value for each sample. It is allocated only after the
            // checks, so its size is always positive.
            double[] lowPeriod = new Double[samplesToAcquire];

            erro = JY5211Import.MELDALIA_CI_ReadMeasureValues(Device.Handle, ChannelID, bufFrequency,
                                            lowPeriod, (UInt32)samplesToAcquire, timeout, out relSamps);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }

            // With an Implicit clock, each pair is combined in place into 1 / (first + second).
            // With any other clock, bufFrequency keeps the driver's first values. There is no zero
            // check here, so a pair of zeros gives infinity under double division.
            if (SampleClkSource == CISampleClockSource.Implicit)
            {
                for (int item = 0; item < samplesToAcquire; item++)
                {
                    bufFrequency[item] = 1 / (bufFrequency[item] + lowPeriod[item]);
                }
            }
        }
        #endregion ReadData
    }

    /// <summary>
    /// Same constructor defaults, registration and Commit as FrequencyMeas. ReadData reports a
    /// period instead: the sum of the two driver values, or a single driver value, depending on
    /// Mode and SampleClkSource.
    /// </summary>
    public class PeriodMeas : FunctionBase
    {
        #region Constructor

        internal PeriodMeas(JY5211Device device, UInt32 channelID, Int32 taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            Timebase = new CITimebase();

            InputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, ChannelID);
            
            Timebase.External.Terminal = (ClockTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, ChannelID);
        }
        #endregion Constructor

        #region Property

        public InputTerminal InputTerminal { get; set; }

        public CITimebase Timebase { get; set; }

        internal CIMode Mode { get; set; }

        internal CISampleClockSource SampleClkSource { get; set; }

        #endregion Property

        #region Override Methods

        /// <summary>
        /// Registers, and ReleaseOnboardItems logs out, the same terminals under the same
        /// conditions as FrequencyMeas.
        /// </summary>
        internal override void ApplyOnboardItems()
        {
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode, false);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode, false);
            }
        }

        internal override void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode);
            }
        }

        /// <summary>
        /// Counter type code follows the same rule as FrequencyMeas: 2 for Single mode or an
        /// Implicit clock, otherwise 1.
        /// </summary>
        internal override void Commit()
        {
            Int32 iSampleMode = 0;

            if (Mode == CIMode.Single)
            {
                iSampleMode = 2;    //独立计数
            }
            else if(SampleClkSource == CISampleClockSource.Implicit)
            {
                iSampleMode = 2;    //独立计数
            }
            else
            {
                iSampleMode = 1;    //连续计数
            }

            if (JY5211Import.MELDALIA_CI_SetCounterType(Device.Handle, ChannelID, iSampleMode) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            //设置信号不反向
            if (JY5211Import.MELDALIA_CI_SetSignalReverse(Device.Handle, ChannelID, (Int32)0) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Signal Reverse Failed.");
            }
            
            //设置时基
            double dActureFreq = 0;
            if (JY5211Import.MELDALIA_CI_SetTimebase(Device.Handle, ChannelID, (Int32)Timebase.Source,
                                        Timebase.External.Frequency, out dActureFreq) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Timebase Failed.");
            }

            //设置时钟输入端子
            if (Timebase.Source == CITimebaseSource.External)
            {
                if (JY5211Import.MELDALIA_CI_SetSourceTermianl(Device.Handle, ChannelID, (Int32)Timebase.External.Terminal) != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                      "Config Counter Parameters Failed.");
                }
            }

            if (JY5211Import.MELDALIA_CI_SetGateTermianl(Device.Handle, ChannelID, (Int32)InputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
        }

        #endregion Override Methods

        #region ReadData

        /// <summary>
        /// The out parameter is named frequency but holds a period. In Single mode or with an
        /// Implicit clock it is the sum of both values, so 0.002 and 0.003 give 0.005. Otherwise it
        /// is the driver's second value. No zero check is needed because nothing is divided.
        /// </summary>
        internal void ReadData(out double frequency, Int32 timeout = 10000)
        {
            Int32 erro = 0;

            double highPeriod;
            double lowPeriod;

            erro = JY5211Import.MELDALIA_CI_ReadSingleMeasureValue(Device.Handle, ChannelID, 
                    out highPeriod, out lowPeriod, timeout);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }

            if (Mode == CIMode.Single || (Mode != CIMode.Single && SampleClkSource == CISampleClockSource.Implicit))
            {
                frequency = (highPeriod + lowPeriod);
                
            }
            else
            {
                frequency = lowPeriod;
            }
        }

        /// <summary>
        /// Refused in Single mode, after which the buffer length and the count are checked in that
        /// order, as in FrequencyMeas.
        /// </summary>
        internal void ReadData(ref double[] bufPeriod, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (Mode == CIMode.Single)
            {
                throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus);
            }
            else if (bufPeriod.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                        "InvalidUserDataBuffer!");
            }
            else if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                        "ReadPointInvalid!");
            }

            Int32 erro = 0;
            UInt64 relSamps = 0;
            double[] lowPeriod = new Double[samplesToAcquire];

            // The argument order differs from FrequencyMeas: the scratch array takes the driver's
            // first value for each sample and bufPeriod the second.
            erro = JY5211Import.MELDALIA_CI_ReadMeasureValues(Device.Handle, ChannelID, lowPeriod, bufPeriod,
                                            (UInt32)samplesToAcquire, timeout, out relSamps);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }

            // With an Implicit clock, each entry becomes the sum of both values. Otherwise
            // bufPeriod holds only the driver's second values.
            if (SampleClkSource == CISampleClockSource.Implicit)
            {
                for (int item = 0; item < samplesToAcquire; item++)
                {
                    bufPeriod[item] = bufPeriod[item] + lowPeriod[item];
                }
            }
        }
        #endregion ReadData
    }

    /// <summary>
    /// Measures the high and low level durations of the signal on InputTerminal. It always uses
    /// counter type code 2, so it has no Mode or SampleClkSource. Registration and terminal setup
    /// follow the frequency and period classes.
    /// </summary>
    public class PulseMeas : FunctionBase
    {
        #region Constructor

        internal PulseMeas(JY5211Device device, UInt32 channelID, Int32 taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            Timebase = new CITimebase();

            InputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, ChannelID);
            
            Timebase.External.Terminal = (ClockTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, ChannelID);
        }
        #endregion Constructor

        #region Property

        public InputTerminal InputTerminal { get; set; }

        public CITimebase Timebase { get; set; }

        #endregion Property

        #region Override Methods

        internal override void ApplyOnboardItems()
        {
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode, false);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode, false);
            }
        }

        internal override void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)InputTerminal, TaskHashCode);
            if (Timebase.Source == CITimebaseSource.External)
            {
                Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)Timebase.External.Terminal, TaskHashCode);
            }
        }

        /// <summary>
        /// Same steps as the other measurement classes, except that the counter type code is fixed
        /// at 2.
        /// </summary>
        internal override void Commit()
        {
            if (JY5211Import.MELDALIA_CI_SetCounterType(Device.Handle, ChannelID, (Int32)2 ) != 0 )
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
            
            //设置信号不反向
            if (JY5211Import.MELDALIA_CI_SetSignalReverse(Device.Handle, ChannelID, (Int32)0) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Signal Reverse Failed.");
            }
            
            //设置时基
            double dActureFreq = 0;
            if (JY5211Import.MELDALIA_CI_SetTimebase(Device.Handle, ChannelID, (Int32)Timebase.Source,
                                        Timebase.External.Frequency, out dActureFreq) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Timebase Failed.");
            }

            //设置时钟输入端子
            if (Timebase.Source == CITimebaseSource.External)
            {
                if (JY5211Import.MELDALIA_CI_SetSourceTermianl(Device.Handle, ChannelID, (Int32)Timebase.External.Terminal) != 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                      "Config Counter Parameters Failed.");
                }
            }

            if (JY5211Import.MELDALIA_CI_SetGateTermianl(Device.Handle, ChannelID, (Int32)InputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }
        }

        #endregion Override Methods

        #region ReadData

        /// <summary>
        /// The driver's first value goes to lowLevelDuration and its second to highLevelDuration,
        /// the reverse of the parameter order.
        /// </summary>
        internal void ReadData(out double highLevelDuration, out double lowLevelDuration, 
                                               Int32 timeout = 10000)
        {
            Int32 erro = 0;
            erro = JY5211Import.MELDALIA_CI_ReadSingleMeasureValue(Device.Handle, ChannelID, 
                    out lowLevelDuration, out highLevelDuration, timeout);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        /// <summary>
        /// Returns one level from a single read. LowLevel selects the low duration; HighLevel and
        /// any other value select the high duration.
        /// </summary>
        internal void ReadData(out double duration, PulseLevelType type, Int32 timeout = 10000)
        {
            double highLevelDuration;
            double lowLevelDuration;

            ReadData(out highLevelDuration, out lowLevelDuration, timeout);

            switch (type)
            {
                case PulseLevelType.HighLevel :
                    duration = highLevelDuration;
                    break;
                case PulseLevelType.LowLevel:
                    duration = lowLevelDuration;
                    break;
                default:
                    duration = highLevelDuration;
                    break;
            }
        }

        /// <summary>
        /// Both buffers must hold at least samplesToAcquire entries. The driver fills
        /// bufLowDuration with its first values and bufHighDuration with its second. Unlike the
        /// frequency and period buffered reads, this one is not refused in any mode.
        /// </summary>
        internal void ReadData(ref double[] bufHighDuration, ref double[] bufLowDuration, 
                                            Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            if (bufHighDuration.Length < samplesToAcquire || bufLowDuration.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                        "InvalidUserDataBuffer!");
            }
            else if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                        "ReadPointInvalid!");
            }

            Int32 erro = 0;
            UInt64 relSamps = 0;

            erro = JY5211Import.MELDALIA_CI_ReadMeasureValues(Device.Handle, ChannelID, bufLowDuration, 
                                bufHighDuration, (UInt32)samplesToAcquire, timeout, out relSamps);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        /// <summary>
        /// Reads both levels and keeps the requested one in buf, while tmpBuf receives the other.
        /// Any type other than HighLevel is treated as low here, whereas the single-value overload
        /// falls back to high.
        /// </summary>
        internal void ReadData(ref double[] buf, PulseLevelType type, Int32 samplesToAcquire,
                                    Int32 timeout = 10000)
        {
            // Allocated before the called overload runs its checks. A negative samplesToAcquire
            // therefore fails here with the runtime's overflow exception rather than
            // ReadPointInvalid, while zero reaches the check and throws ReadPointInvalid.
            double[] tmpBuf = new Double[samplesToAcquire];

            if (type == PulseLevelType.HighLevel)
            {
                ReadData(ref buf, ref tmpBuf, samplesToAcquire, timeout);
            }
            else
            {
                ReadData(ref tmpBuf, ref buf, samplesToAcquire, timeout);
            }

            tmpBuf = null;
            GC.Collect();
        }

        #endregion ReadData
    }

    /// <summary>
    /// Counts a quadrature encoder. AInputTerminal is sent as the Source terminal, ZInputTerminal
    /// as Gate and BInputTerminal as Aux, along with an encoding multiple, an initial count and the
    /// ZReloadEnabled flag.
    /// </summary>
    public class QuadEncoder : FunctionBase
    {
        #region Constructor

        /// <summary>
        /// Defaults are X1 encoding, the channel's default Source, Gate and Aux terminals for A, Z
        /// and B, and ZReloadEnabled set to true; InitialCount stays 0.
        /// </summary>
        internal QuadEncoder(JY5211Device device, UInt32 channelID, Int32 taskHashCode)
            : base(device, channelID, taskHashCode)
        {
            EncodingType = QuadEncodingType.X1;
            AInputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Source, ChannelID);
            ZInputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Gate, ChannelID);
            BInputTerminal = (InputTerminal)JY5211Device.GetDefautTerminal(CounterInterface.Aux, ChannelID);
            ZReloadEnabled = true;
        }

        #region Property
        public InputTerminal AInputTerminal { get; set; }

        public InputTerminal BInputTerminal { get; set; }

        public InputTerminal ZInputTerminal { get; set; }

        public QuadEncodingType EncodingType { get; set; }

        public bool ZReloadEnabled { get; set; }

        public UInt32 InitialCount { get; set; }

        #endregion Property

        #endregion Constructor 

        #region Override Methods

        /// <summary>
        /// Registers the three inputs under TaskHashCode, each with false as the last argument;
        /// this class registers no output terminal.
        /// </summary>
        internal override void ApplyOnboardItems()
        {
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)AInputTerminal, TaskHashCode, false);
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)ZInputTerminal, TaskHashCode, false);
            Device.ResourceManager.Register(OnboardItemType.IOTerminal, (Int32)BInputTerminal, TaskHashCode, false);
        }

        internal override void ReleaseOnboardItems()
        {
            if (Device == null)
            {
                return;
            }
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)AInputTerminal, TaskHashCode);
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)ZInputTerminal, TaskHashCode);
            Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (Int32)BInputTerminal, TaskHashCode);
        }

        /// <summary>
        /// Maps X1, X2 and X4 to counter type codes 4, 5 and 6. Any other value falls back to 4,
        /// the same as X1.
        /// </summary>
        internal override void Commit()
        {
            Int32 iEncodingType = 0;

            switch(EncodingType)
            {
                case QuadEncodingType.X1:
                    iEncodingType = 4;
                    break;
                case QuadEncodingType.X2:
                    iEncodingType = 5;
                    break;
                case QuadEncodingType.X4:
                    iEncodingType = 6;
                    break;
                default :
                    iEncodingType = 4;
                    break;
            }

            if (JY5211Import.MELDALIA_CI_SetCounterType(Device.Handle, ChannelID, iEncodingType) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                   "Config Counter Parameters Failed.");
            }

            // The initial count is sent with a fixed direction argument of 0 rather than a
            // property value.
            if (JY5211Import.MELDALIA_CI_SetCounterParament(Device.Handle, ChannelID, InitialCount,
                        (Int32)0) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            //设置信号不反向
            if (JY5211Import.MELDALIA_CI_SetSignalReverse(Device.Handle, ChannelID, (Int32)0) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Signal Reverse Failed.");
            }

            // A, Z reload, Z and B are then sent in that order, and any nonzero return throws
            // CounterParametersInvalid.
            if (JY5211Import.MELDALIA_CI_SetSourceTermianl(Device.Handle, ChannelID, (Int32)AInputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            if (JY5211Import.MELDALIA_CI_SetZReloadEnabled(Device.Handle, ChannelID, ZReloadEnabled) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            if (JY5211Import.MELDALIA_CI_SetGateTermianl(Device.Handle, ChannelID, (Int32)ZInputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

            if (JY5211Import.MELDALIA_CI_SetAuxTermianl(Device.Handle, ChannelID, (Int32)BInputTerminal) != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CounterParametersInvalid,
                  "Config Counter Parameters Failed.");
            }

        }

        #endregion Override Methods

        #region ReadData

        /// <summary>
        /// Same single count read as EdgeCounting: no timeout, and a nonzero driver code becomes
        /// ReadDataFailed.
        /// </summary>
        internal void ReadData(out UInt32 count)
        {
            Int32 erro = 0;

            erro = JY5211Import.MELDALIA_CI_ReadSingleCountValue(Device.Handle, ChannelID, out count);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        /// <summary>
        /// Same checks and buffered read as EdgeCounting. A short buffer fails first, then a
        /// nonpositive count, and the driver fills the first samplesToAcquire entries of buf.
        /// </summary>
        internal void ReadData(ref UInt32[] buf, Int32 samplesToAcquire, Int32 timeout = 10000)
        {
            Int32 erro = 0;
            UInt64 relSamps = 0;

            if (buf.Length < samplesToAcquire)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer,
                        "Invalid User Data Buffer!");
            }
            else if (samplesToAcquire <= 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadPointInvalid,
                        "Parameter: samplesToAcuiqre invalid.");
            }

            erro = JY5211Import.MELDALIA_CI_ReadCountValues(Device.Handle, ChannelID, buf, 
                                                (UInt32)samplesToAcquire, timeout, out relSamps);

            if (erro != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed,
                        string.Format("Read data failed, error code: {0}.", erro));
            }
        }

        #endregion ReadData
    }
}
