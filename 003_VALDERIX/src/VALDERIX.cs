/*
 * Provides the configuration objects for an analog-input task (channels, trigger comparators,
 * sample clock, recording, sync and signal export) and the full analog-output task JY5113AOTask,
 * which drives the device through JY5113Import native calls. Any native call that returns nonzero
 * becomes a JYDriverException carrying the message from SolbeNor.GetErrorCodeMessage. AO channel,
 * mode, rate, sample count, trigger, calibration and complete-state settings live in managed
 * fields until Start pushes them to the device in a fixed order and then starts output. Scaled
 * writes turn volts into 16-bit codes against a fixed ±10 range before reaching WriteRawData.
 * Single-point values written before Start are cached and sent by Start in Single mode, and
 * SignalExport routes are armed just before the start call and reset on Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace VALDERIX
{
    #region Public Enum  模拟量输入枚举（探头类型，采样率/带宽，滤波器类型，采样触发方式,通道类型）

    #region AI Channel

    /// <summary>
    /// Holds one analog-input channel's settings. ChannelID can only be set by the constructor,
    /// while range, terminal and bandwidth stay writable afterwards. The constructor stores its
    /// arguments as given, with no range or bandwidth checks.
    /// </summary>
    public sealed class AIChannel
    {
        /// <summary>
        /// 获取通道的AIChannel.
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary> 
        /// 设定AIChannel所使用的信号输入量程下限
        /// </summary>
        public double RangeLow { get; set; }


        /// <summary> 
        /// 设定AIChannel所使用的信号输入量程的上限
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// 设定AIChannel所使用的信号输入模式
        /// </summary>
        public AITerminal Terminal { get; set; }

        /// <summary>
        /// 设定AIChannel所使用的信号带宽。
        /// 该属性必须保证和sampleRate对应，即BandWidth的大小一定要小于等于1/2的sampleRate，否则会导致数据采集失败。
        /// </summary>
        public AIBandWidth BandWidth { get; set; }

        /// <summary>
        /// AIChannel类的构造函数，设置AI通道的相关参数。
        /// </summary>
        public AIChannel(int channelId, double rangeLow, double rangeHigh, AITerminal terminalCfg, AIBandWidth bandWidth)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Terminal = terminalCfg;
            BandWidth = bandWidth;
        }
    }

    #endregion

    #region AI Trigger

    /// <summary>
    /// Settings for the hysteresis form of the analog trigger. Its constructor is internal, so
    /// outside code receives an instance through AIAnalogTrigger.Hysteresis. The thresholds are
    /// public fields, not properties. HighThresholdMultiChannels is a fixed 32-entry array that
    /// starts as all zeros.
    /// </summary>
    public class AIAnalogHysteresisComparator
    {
        /// <summary>
        /// 调节转换精调同步输入触发电平的上门限。当输入信号从下向上穿越该门限时，模拟量输入将触发调制并开始数据采集。
        /// </summary>
        public double HighThreshold;

        /// <summary>
        /// 调节转换精调同步输入触发电平的下门限。当输入信号从上向下穿越该门限时，表示完成一次调和结束当前数据采集。
        /// </summary>
        public double LowThreshold;
        /// <summary>
        /// 模拟量输入信号触发的边沿（上升或下降沿）。
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }

        /// <summary>
        /// 表示每个通道的上限
        /// </summary>
        public double[] HighThresholdMultiChannels = new double[32];

        /// <summary>
        /// Defaults to a rising slope with a 3.0 high threshold and a 0.0 low threshold. The
        /// per-channel array keeps its field-initializer zeros.
        /// </summary>
        internal AIAnalogHysteresisComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising) //默认上升
        {
            Slope = slope;
            HighThreshold = 3.0;
            LowThreshold = 0.0;
        }
    }

    /// <summary>
    /// Settings for the window form of the analog trigger. Like the hysteresis comparator, it
    /// exposes public threshold fields and a 32-entry per-channel array that starts at zero. It is
    /// only constructed inside this assembly.
    /// </summary>
    public class AIAnalogWindowComparator
    {
        /// <summary>
        /// 设定AIAnalogTrigger在窗口比较时的窗口上限电平。
        /// </summary>
        public double HighThreshold;

        /// <summary>
        /// 设定AIAnalogTrigger在窗口比较时的窗口下限电平
        /// </summary>
        public double LowThreshold;

        /// <summary>
        /// 设定AIAnalogTrigger在窗口比较模式下的触发方式（门限内部或门限外部）
        /// </summary>
        public AIAnalogWindowCondition Condition { get; set; }

        /// <summary>
        /// 表示每个通道的上限
        /// </summary>
        public double[] HighThresholdMultiChannels = new double[32];

        /// <summary>
        /// Defaults to the Entering condition with a window from 0.0 up to 3.0.
        /// </summary>
        internal AIAnalogWindowComparator(AIAnalogWindowCondition condition = AIAnalogWindowCondition.Entering)
        {
            Condition = condition;
            HighThreshold = 3.0;
            LowThreshold = 0.0;
        }
    }

    /// <summary>
    /// Settings for the single-level edge form of the analog trigger: one threshold field and the
    /// slope to match.
    /// </summary>
    public class AIAnalogEdgeComparator
    {
        /// <summary>
        /// 设定AIAnalogTrigger在边沿比较模式时的触发电平。
        /// </summary>
        public double Threshold;

        /// <summary>
        /// 设定AIAnalogTrigger在边沿比较模式时触发的边沿（上升或下降沿）。
        /// </summary>
        public AIAnalogTriggerEdge Slope { get; set; }
        /// <summary>
        /// Defaults to a rising slope at a 0.0 threshold.
        /// </summary>
        internal AIAnalogEdgeComparator(AIAnalogTriggerEdge slope = AIAnalogTriggerEdge.Rising)//默认上升
        {
            Slope = slope;
            Threshold = 0.0;
        }
    }
    #endregion

    #region AI Sample Clock
    /// <summary>
    /// [可选项]设定采样时钟，默认内部时钟
    /// </summary>
    public class AISampleClock
    {

        /// <summary>
        /// 设定模拟量输入采样时钟来源
        /// </summary>
        public AISampleClockSource Source { get; set; }

        /// <summary>
        /// 设定外部时钟参数
        /// </summary>
        public AIExternalSampleClock External { get; set; }

        /// <summary>
        /// Starts on the internal clock and already creates an External object. Callers can
        /// therefore set External.Terminal or ExpectedRate without first assigning a new instance.
        /// </summary>
        internal AISampleClock()
        {
            Source = AISampleClockSource.Internal;
            External = new AIExternalSampleClock();
        }
    }

    public class AIExternalSampleClock
    {
        /// <summary>
        /// 外部时钟作用源，用户不关心
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 预期的采样率。
        /// </summary>
        public double ExpectedRate { get; set; }

        /// <summary>
        /// Defaults to terminal PFI0 and an expected rate of 1e6 samples per second. The AO
        /// counterpart below defaults to 1e4.
        /// </summary>
        internal AIExternalSampleClock()
        {
            Terminal = ClockTerminal.PFI0;
            ExpectedRate = 1e+6;
        }
    }
    #endregion

    #region AI Trigger
    /// <summary>
    /// Groups every analog-input trigger setting. Type and Mode choose the behaviour, and Digital
    /// and Analog hold the parameters for each trigger source.
    /// </summary>
    public sealed class AITrigger
    {
        /// <summary>
        /// 设定模拟量输入触发类型。
        /// </summary>
        public AITriggerType Type { get; set; }

        /// <summary>
        /// 设定模拟量输入触发模式。
        /// </summary>
        public AITriggerMode Mode { get; set; }

        /// <summary>
        /// 模拟量输入数字量触发参数
        /// </summary>
        public AIDigitalTrigger Digital { get; set; }

        /// <summary>
        /// 模拟量输入模拟量触发参数
        /// </summary>
        public AIAnalogTrigger Analog { get; set; }

        /// <summary>
        /// 设置PFI触发器当前触发器后重触发的次数,小于0表示持续触发
        /// </summary>
        public int ReTriggerCount { get; set; }

        /// <summary>
        /// 设置数据采集时，有效数据起点距离触发点的采样点数，PreTriggerSamples必须小于BufferMemoryDeepInSample。
        /// </summary>
        public uint PreTriggerSamples { get; set; }

        /// <summary>
        /// Creates both the digital and analog parameter objects whatever Type is, so switching
        /// Type later never finds a null Digital or Analog. All arguments have defaults, giving an
        /// immediate start trigger with no retriggers and no pre-trigger samples.
        /// </summary>
        internal AITrigger(AITriggerType type = AITriggerType.Immediate, AITriggerMode mode = AITriggerMode.Start, int retriggerCount = 0, uint preTriggerSamples = 0)
        {
            Digital = new AIDigitalTrigger(AIDigitalTriggerEdge.Rising); //默认上升
            Analog = new AIAnalogTrigger();
            Type = type;
            Mode = mode;
            ReTriggerCount = retriggerCount;
            PreTriggerSamples = preTriggerSamples;
        }
    }

    /// <summary>
    /// Digital trigger parameters for analog input: the source line and the edge that fires.
    /// </summary>
    public sealed class AIDigitalTrigger
    {
        /// <summary>
        /// 设置模拟量输入数字量触发源。
        /// </summary>
        public AIDigitalTriggerSource Source { get; set; }

        /// <summary>
        /// 设置模拟量输入数字量信号触发的数字电平边沿类型。
        /// </summary>
        public AIDigitalTriggerEdge Edge { get; set; } //RISING 上升， FALLING 下降

        /// <summary>
        /// Defaults to source PFI0 with the edge given, which is rising unless the caller passes
        /// another.
        /// </summary>
        internal AIDigitalTrigger(AIDigitalTriggerEdge edge = AIDigitalTriggerEdge.Rising) //默认上升
        {
            Source = AIDigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }

    /// <summary>
    /// Holds all three comparator objects at once. Comparator picks which one applies, and the
    /// unused two keep their settings, so switching modes does not lose thresholds set earlier.
    /// </summary>
    public sealed class AIAnalogTrigger
    {
        /// <summary>
        /// 设置模拟量输入模拟量触发源。
        /// </summary>
        public AIAnalogTriggerSource Source { get; set; }

        /// <summary>
        /// 设定模拟量输入模拟量信号触发的比较模式。
        /// </summary>
        public AIAnalogTriggerComparator Comparator { get; set; }

        /// <summary>
        /// Parameters used when Comparator is Edge.
        /// </summary>
        public AIAnalogEdgeComparator Edge { get; set; }
        public AIAnalogHysteresisComparator Hysteresis { get; set; }
        public AIAnalogWindowComparator Window { get; set; }

        /// <summary>
        /// Unlike the other trigger classes, this constructor is public, so callers can build a
        /// fresh analog trigger and assign it to AITrigger.Analog.
        /// </summary>
        public AIAnalogTrigger()
        {
            // Defaults to channel 0 as the source and the edge comparator. Each comparator gets
            // its own default: rising for edge and hysteresis, Entering for window.
            Source = AIAnalogTriggerSource.Channel_0;
            Comparator = AIAnalogTriggerComparator.Edge;
            Edge = new AIAnalogEdgeComparator(AIAnalogTriggerEdge.Rising);
            Hysteresis = new AIAnalogHysteresisComparator(AIAnalogTriggerEdge.Rising);
            Window = new AIAnalogWindowComparator(AIAnalogWindowCondition.Entering);
        }
    }
    #endregion

    #region AI Record
    /// <summary>
    /// 设定存储数据到文件(连续动态流文件存储模式下该配置无效)
    /// </summary>
    public sealed class AIRecord
    {
        /// <summary> 
        /// 设定数据转储的文件存储路径。
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 只读属性，只能选择二进制格式
        /// </summary>
        public FileFormat FileFormat { get; }

        /// <summary>
        /// 设定存储模式
        /// </summary>
        public RecordMode Mode { get; set; }

        /// <summary>
        /// 设定存储数据长度。AIRecordLength单位为秒，当设定为0时，表示数据长度为无限。
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Builds a default target file from the current working directory and the local time at
        /// construction. Two AIRecord objects created within the same second therefore get the same
        /// path.
        /// </summary>
        public AIRecord()
        {
            // The name is the time formatted as yyyy-MM-dd_HHmmss followed by ".bin", joined to
            // the directory with a backslash. FileFormat is get-only and is set once below.
            FilePath = Environment.CurrentDirectory + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin";
            FileFormat = FileFormat.Bin;
            // Defaults to finite recording with Length 1.0. Per the Length summary, that is one
            // second of data.
            Mode = RecordMode.Finite;
            Length = 1.0;
        }
    }

    #endregion

    #region AI Advanced
    /// <summary>
    /// Holds advanced analog-input options. ConvertRate reads and writes the private _scanRate, and
    /// DSMode wraps the dual-storage switch.
    /// </summary>
    public sealed class AIAdvanced
    {
        /// <summary>
        /// 模拟量输入的采样率会受信号调理硬件特性的制约，在高采样率模式下ADC转换速率会降低，以满足调理硬件响应时间。
        /// </summary>
        private double _scanRate;
        /// <summary>
        /// Returns and stores _scanRate unchanged, with no range check on the value assigned.
        /// </summary>
        public double ConvertRate
        {
            get { return _scanRate; }
            set { _scanRate = value; }
        }
        private DSMode _dsMode;
        public DSMode DSMode
        {
            get { return _dsMode; }
            set { _dsMode = value; }
        }
        internal AIAdvanced()
        {
            // Starts ConvertRate at -1, a value no rate setter here would produce. DSMode starts
            // as a new instance with Enable false.
            _scanRate = -1;
            _dsMode = new DSMode();
        }
    }

    /// <summary>
    /// 双存储模式设置
    /// </summary>
    public sealed class DSMode
    {
        public bool Enable { get; set; }
        internal DSMode()
        {
            Enable = false;
        }
    }
    #endregion

    #region AI Sync
    /// <summary>
    /// 多板卡同步设置
    /// </summary>
    public sealed class AISync
    {
        /// <summary>
        /// Task this sync object was created for. It is stored once in the constructor and is
        /// readonly.
        /// </summary>
        private readonly JY5113AITask _taskHandle;
        /// <summary>
        /// 多板同步采集时的结构形式。
        /// </summary>
        public SyncTopology Topology { get; set; }

        /// <summary>
        /// 启动时PXI触发线topologyOfSync的相关设置，默认为PXI_Trig0。
        /// </summary>
        public SyncTriggerRouting TriggerRouting { get; set; }

        /// <summary>
        /// 启动时PXI触发线pulsePropertyOfSync的相关设置，默认为PXI_Trig1。
        /// </summary>
        public SyncPulseRouting PulseRouting { get; set; }

        /// <summary>
        /// Defaults to the independent topology, with the trigger on PXI_Trig0 and the pulse on
        /// PXI_Trig1.
        /// </summary>
        internal AISync(JY5113AITask task)
        {
            _taskHandle = task;
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.PXI_Trig0;
            PulseRouting = SyncPulseRouting.PXI_Trig1;
        }
    }
    #endregion

    #region AI Signal Export
    /// <summary>
    /// Records which source signal goes to each export destination and applies or removes those
    /// routes on the device. Add only updates the dictionary; the hardware route is made later in
    /// Arm, which the owning task calls on start. Clear, ClearAll and Reset disconnect on the
    /// device first and then drop the entries.
    /// </summary>
    public class AISignalExport
    {
        private readonly JY5113Device devHandle;
        /// <summary>
        /// Maps each destination to the name of its source. A destination can carry only one
        /// source, but the same source may appear under several destinations.
        /// </summary>
        internal Dictionary<SignalExportDestination, string> Destination { get; }
        /// <summary>
        /// Rejects a destination that already has a route, and names the source already assigned
        /// there in the message. Nothing is sent to the device here.
        /// </summary>
        public void Add(AISignalExportSource source, SignalExportDestination destination)
        {
            if (Destination.ContainsKey(destination))
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
                        Enum.GetName(typeof(SignalExportDestination), destination),
                        Destination[destination]),new object[0]);
            }

            // Stores the enum name from ToString. Arm parses this name back into
            // AISignalExportSource, so the two must stay in step.
            Destination.Add(destination, source.ToString());
        }

        /// <summary>
        /// Adds the same source to each listed destination in list order. The duplicate check runs
        /// per entry, so an exception on entry k leaves entries before k already recorded.
        /// </summary>
        public void Add(AISignalExportSource source, List<SignalExportDestination> destinations)
        {
            for (var i = 0; i < destinations.Count; ++i)
            {
                if (Destination.ContainsKey(destinations[i]))
                {
                    throw new JYDriverException(
                        JYDriverExceptionPublic.SignalExportDestinationInvalid,
                        string.Format(
                            "Set signal export failed because the {0} has already been set to export {1} signal",
                            Enum.GetName(typeof(SignalExportDestination), destinations[i]),
                            Destination[destinations[i]]),new object[0]);
                }

                Destination.Add(destinations[i], source.ToString());
            }
        }


        /// <summary>
        /// Removes one route. An unknown destination throws before any device call.
        /// </summary>
        public void Clear(SignalExportDestination destination)
        {
            if (!Destination.ContainsKey(destination))
            {
                throw new JYDriverException(
                    JYDriverExceptionPublic.SignalExportDestinationInvalid,
                    string.Format("Clear signal export failed because there is no signal route to {0}.",
                        Enum.GetName(typeof(SignalExportDestination), destination)),new object[0]);
            }

            // The dictionary entry is removed only after the device disconnect succeeds. If the
            // call fails, the exception leaves the entry in place.
            int res = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)destination);
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            Destination.Remove(destination);
        }

        /// <summary>
        /// Disconnects every recorded destination on the device and then empties the dictionary. If
        /// one disconnect fails, the exception skips the Clear call, so every entry stays recorded.
        /// </summary>
        public void ClearAll()
        {
            foreach (var dest in Destination.Keys)
            {
                var ret = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)dest);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret),new object[0]);
                }
            }

            Destination.Clear();
        }


        /// <summary>
        /// Connects each recorded route on the device. It is called from the task's Start before
        /// the start call.
        /// </summary>
        internal void Arm()
        {
            foreach (var dest in Destination.Keys)
            {
                AISignalExportSource src;
                // An entry whose stored name does not parse back into AISignalExportSource is
                // skipped without an error.
                if (Enum.TryParse(Destination[dest], out src))
                {
                    //连通信号路由
                    var ret = JY5113Import.VALDERIX_SignalRouting(devHandle.Handle, (int)src, (int)dest);
                    if (ret != 0)
                        throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret),new object[0]);
                }
            }
        }


        /// <summary>
        /// Same disconnect-then-clear sequence as ClearAll, reached internally from a task's Stop.
        /// </summary>
        internal void Reset()
        {
            foreach (var dest in Destination.Keys)
            {
                var ret = JY5113Import.VALDERIX_DisconnectSignalRouting(devHandle.Handle, (int)dest);
                if (ret != 0)
                {
                    throw new JYDriverException(ret, SolbeNor.GetErrorCodeMessage(ret),new object[0]);
                }
            }

            Destination.Clear();
        }

        /// <summary>
        /// Binds the exporter to one device handle, used by every routing call, and starts with no
        /// routes.
        /// </summary>
        internal AISignalExport(JY5113Device _deviceHandle)
        {
            devHandle = _deviceHandle;
            Destination = new Dictionary<SignalExportDestination, String>();
        }
    }


    #endregion

    #endregion

    #region JY5113AOTask
    /// <summary>
    /// Analog-output task for one device. Settings are kept in memory and applied by Start in a
    /// fixed order. The Write methods send samples to the device buffer, and Stop halts output and
    /// tears down signal routes. _aoStarted gates which operations talk to the device directly and
    /// which only change cached state.
    /// </summary>
    public sealed class JY5113AOTask
    {
        private JY5113Device _deviceHandle;

        /// <summary>
        /// Start reads Trigger.Type and Trigger.Digital. Any AOTrigger assigned here must therefore
        /// have Digital set when Type is neither value 0 nor Soft.
        /// </summary>
        public AOTrigger Trigger { get; set; } = new AOTrigger(AOTriggerType.Immediate);

        /// <summary>
        /// Fixed full-scale value. Every added channel gets the range -10 to +10, and all
        /// volt-to-code conversions divide by it. For example, 10.0 V maps to 10/10*32767 = 32767
        /// and 5.0 V maps to 16383.
        /// </summary>
        private double _AORangeValue = 10;
        private List<AOChannel> _channels;
        private double _adjustedUpdateRate;
        private int _samplesToUpdate;
        private AOSampleClock _sampleClock;
        private bool _disableCalibration;
        /// <summary>
        /// Set only after the device start call succeeds and cleared at the top of Stop.
        /// AddChannel, RemoveChannel and the single-point writes branch on it.
        /// </summary>
        private bool _aoStarted = false;

        /// <summary>
        /// Shared outputs of the buffer-status query. Both AvaliableLenInSamples and
        /// TransferedSamples overwrite them.
        /// </summary>
        private int _result = 0;
        uint _availableSamples = 0;
        ulong _transferedSamples = 0;
        bool _overrun = false;


        /// <summary>
        /// Cached single-point codes, indexed by a channel's position in Channels, not by its
        /// ChannelID. Start sends them in Single mode. The array has four slots, so a write with a
        /// fifth channel position falls outside it.
        /// </summary>
        ushort[] _aoWriteSinglePoint = new ushort[4]; //最多可输出4个点
        /// <summary>
        /// Scratch code buffer reused by the scaled and 2-D writes. It is reallocated only when the
        /// incoming element count changes, so repeated writes of the same size avoid allocation.
        /// </summary>
        private ushort[] tmpBuf = null;
        /// <summary>
        /// Reused channel-ID array passed to the enable call in ConfigChannel. It is resized when
        /// the channel count changes.
        /// </summary>
        private char[] channels=null;
        /// <summary>
        /// Opens the device by slot number. A null device throws InitializeFailed, so a constructed
        /// task always has a device handle.
        /// </summary>
        public JY5113AOTask(int slotNum)
        {
            _deviceHandle = JY5113Device.GetInstance((ushort)slotNum);
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "OpenDeviceFailed。",new object[0]);
            }
            // Defaults: 1e6 requested update rate, Single mode, 1000 samples per update, no
            // channels, internal clock, calibration on, and zero output when finished.
            _adjustedUpdateRate = 1e6;
            Mode = AOMode.Single;
            _samplesToUpdate = 1000;
            _channels = new List<AOChannel>();
            _sampleClock = new AOSampleClock();
            Trigger.Type = AOTriggerType.Immediate;
            _disableCalibration = false;
            CompleteState = OutputCompleteState.Zero;
            SignalExport=new AOSignalExport(_deviceHandle);
        }

        /// <summary>
        /// Same setup as the slot constructor, but the device is looked up by board name.
        /// </summary>
        public JY5113AOTask(string boardName)
        {
            _deviceHandle = JY5113Device.GetInstance(boardName);
            if (_deviceHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "OpenDeviceFailed。",new object[0]);
            }
            _adjustedUpdateRate = 1e6;
            Mode = AOMode.Single;
            _samplesToUpdate = 1000;
            _channels = new List<AOChannel>();
            _sampleClock = new AOSampleClock();
            Trigger.Type = AOTriggerType.Immediate;
            SignalExport = new AOSignalExport(_deviceHandle);
            _disableCalibration = false;
            CompleteState = OutputCompleteState.Zero;
        }
        #region AO Attributes
        /// <summary>
        /// 设定使用的模拟量输出通道相关信息。
        /// </summary>
        public List<AOChannel> Channels
        {
            get
            {
                return _channels;
            }
            set
            {
                _channels = value;
            }
        }

        /// <summary>
        /// 设定模拟量输出模式。
        /// </summary>
        public AOMode Mode { get; set; }

        /// <summary>
        /// 设定模拟量输出更新率，读取时返回按板卡时钟分频后的实际更新率。
        /// </summary>
        public double UpdateRate
        {
            get
            {
                // Returns the rate the board can actually produce: the board clock divided by the
                // whole-number divisor floor(clock / requested). For a 100e6 clock and a 3e6
                // request, the divisor is 33 and the result is about 3.0303e6.
                uint divisor = (uint)Math.Floor(_deviceHandle.BoardClockRate / _adjustedUpdateRate);
                return _deviceHandle.BoardClockRate / divisor;
            }
            set
            {
                // The rate is checked against the range above 0 up to the device's MaxUpdateRate.
                // It only takes effect on the device at the next Start.
                _adjustedUpdateRate = value;
                if (_adjustedUpdateRate <= 0 || _adjustedUpdateRate > _deviceHandle.MaxUpdateRate)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "UpdateRate invalid",new object[0]);
                }
            }
        }

        /// <summary>
        /// 设定模拟量输出一次所输出的数据量。
        /// </summary>
        public int SamplesToUpdate
        {
            get { return _samplesToUpdate; }
            set { _samplesToUpdate = value; }
        }
        /// <summary>
        /// 获取当前模拟量输出存储缓冲区每通道的长度。
        /// </summary>
        public int BufLenInSamples
        {
            get
            {
                if (Channels.Count > 0)
                {
                    // Splits a fixed total of 33554432 samples evenly over the added channels.
                    // With 4 channels, each gets 8388608. The division is integer division, so any
                    // remainder is dropped. With no channels, it throws instead of dividing by
                    // zero.
                    return 33554432 / Channels.Count;
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "NoChannelAdded",new object[0]);
                }
            }
        }


        /// <summary>
        /// 获取当前模拟量输出存储缓冲区内空闲采样点数
        /// </summary>
        public uint AvaliableLenInSamples
        {
            get
            {
                // While running, queries the device for free space. A non-zero status throws, and
                // an overrun flag throws BufferDownflow even when the query itself succeeded.
                if (_aoStarted)
                {
                    //检查缓冲区数据读取情况
                    _result = JY5113Import.VALDERIX_AO_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out _transferedSamples,out _overrun);
                    if (_result != 0)
                        throw new JYDriverException(_result, SolbeNor.GetErrorCodeMessage(_result),new object[0]);
                    if (_overrun)
                        throw new JYDriverException(JYDriverExceptionPublic.BufferDownflow, "BufferDataDownflow",new object[0]);
                }
                else
                    _availableSamples = (uint)BufLenInSamples;
                return _availableSamples;
            }
        }


        /// <summary>
        /// 设定数据输出完成时，模拟量输出模块应采用的休止状态，包括最后数值状态和零值状态两种。
        /// </summary>
        public OutputCompleteState CompleteState { get; set; }

        /// <summary>
        /// 获取数据产生过程中已经产生的数据量。
        /// </summary>
        public ulong TransferedSamples
        {
            get
            {
                // Refreshes the shared status fields and returns the transferred count. The
                // query's result code is not checked on this path.
                if (_aoStarted)
                {
                    //检查缓冲区数据读取情况
                    _result = JY5113Import.VALDERIX_AO_CheckBufferStatus(_deviceHandle.Handle, out _availableSamples, out _transferedSamples, out _overrun);
                    return _transferedSamples;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// 模拟量输出硬件相关信号设置
        /// </summary>
        public AOSampleClock SampleClock
        {
            get
            {
                return _sampleClock;
            }
            set
            {
                _sampleClock = value;
            }
        }

        /// <summary>
        /// Read by Start, which passes it to the device before output begins. Changing it while
        /// running has no effect until the next Start.
        /// </summary>
        public bool DisableCalibration
        {
            get
            {
                return _disableCalibration;
            }
            set
            {
                _disableCalibration = value;
            }
        }

        public AOSignalExport SignalExport { get; set; }

        public JY5113Device Device
        {
            get { return _deviceHandle; }
        }
        #endregion

        /// <summary>
        /// Adds one channel by ID, or every channel of the device when chnId is -1. Any change is
        /// refused once the task has started.
        /// </summary>
        public void AddChannel(int chnId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "TaskHasStartedCannotPerformTheSetOperation",new object[0]);
            }
            // For -1, the list is cleared first, so channels added earlier are replaced by the
            // full set 0..AOChannelCount-1, in order, each with the ±10 range.
            if (-1 == chnId)  //通道号==-1时表示该模块的所有AO通道数;
            {
                Channels.Clear();
                for (int i = 0; i < _deviceHandle.AOChannelCount; i++)
                {
                    AOChannel tmpch = new AOChannel(i, -1 * _AORangeValue, _AORangeValue);
                    Channels.Add(tmpch);
                }
            }
            else if (chnId >= 0 && chnId < _deviceHandle.AOChannelCount)
            {
                // The same ID cannot appear twice. The position in Channels also fixes the
                // interleave order of written samples and the slot used in _aoWriteSinglePoint.
                int index = Channels.FindIndex(t => t.ChannelID == chnId);
                if (index >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again",new object[0]);
                }
                AOChannel tmpch = new AOChannel(chnId, -1 * _AORangeValue, _AORangeValue);
                Channels.Add(tmpch);
            }
            else
            {
                // IDs outside 0..AOChannelCount-1 (other than -1) end up here.
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "TaskHasStartedCannotPerformTheSetOperation",new object[0]);
            }

        }

        /// <summary>
        /// Adds several channels in array order. An empty array makes Max throw
        /// InvalidOperationException before any of these checks.
        /// </summary>
        public void AddChannel(int[] chnsId)
        {
            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "TaskHasStartedCannotPerformTheSetOperation",new object[0]);
            }
            // Checks the whole array's bounds first, so an out-of-range ID adds nothing. The
            // duplicate check below runs per element, so IDs before a duplicate are already added
            // when it throws.
            if ((chnsId.Max() >= _deviceHandle.AOChannelCount) || chnsId.Min() < 0)
            {
                JYLog.Print(JYLogLevel.ERROR, "Add Channels Error.",new object[0]);
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            for (int i = 0; i < chnsId.Length; i++)
            {
                int index = Channels.FindIndex(t => t.ChannelID == chnsId[i]);
                if (index >= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "Channel has been added, cannot add again",new object[0]);
                }
                AOChannel tmpch = new AOChannel(chnsId[i], -1 * _AORangeValue, _AORangeValue);
                Channels.Add(tmpch);
            }
        }


        /// <summary>
        /// Removes one channel by ID, or all channels for -1. It is refused once the task has
        /// started, and throws for an ID that was never added.
        /// </summary>
        public void RemoveChannel(int chnId)
        {

            if (_aoStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "TaskHasStartedCannotPerformTheSetOperation",new object[0]);
            }
            if (-1 == chnId)
            {
                JYLog.Print(JYLogLevel.DEBUG, "Clear All AO Channels!",new object[0]);
                Channels.Clear();
            }
            else
            {
                int index = Channels.FindIndex(t => t.ChannelID == chnId);
                if (index >= 0)
                {
                    // Removing shifts later channels down one position. That changes their
                    // interleave order and their _aoWriteSinglePoint slot.
                    Channels.RemoveAt(index);
                }
                else
                {
                    throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
                }
            }
        }


        /// <summary>
        /// 利用这个跳槽写进模拟量输出驱动程序的FIFO
        /// </summary>
        public void WriteData(double[,] buf, int timeout = 10000)
        {
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            // Keeps the scratch buffer when the element count matches the previous write, to avoid
            // an allocation on each call.
            if (tmpBuf == null || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            // Copies in the array's own row-major order: element [i, j] goes to i*columns + j.
            // With rows as samples and columns as channels, this gives channel-interleaved data;
            // for 2 channels the order is s0c0, s0c1, s1c0 and so on.
            for (int j = 0; j < buf.GetLength(1); j++)
            {
                for (int i = 0; i < buf.GetLength(0); i++)
                {
                    // Scales volts by 32767/10, truncates through short, and reinterprets the
                    // result as ushort. So -5.0 V gives -16383, stored as 49153. Values beyond ±10
                    // V overflow the short cast without an error.
                    tmpBuf[i * buf.GetLength(1) + j] = (ushort)(short)(buf[i, j] / _AORangeValue * 32767.0);
                }
            }
            WriteRawData(tmpBuf, timeout);
        }

        /// <summary>
        /// Passes the caller's pointer to the native write unchanged. The caller owns the memory,
        /// which must hold samplesPerChannel × channel count values for the duration of the call.
        /// </summary>
        public void WriteData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            int res = 0;
            uint realSampWritten = 0;
            // Total sample count handed to the native call. For example, 1000 samples per channel
            // with 2 channels gives 2000.
            uint totalSampCounts = (uint)(samplesPerChannel * Channels.Count);
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            res = JY5113Import.VALDERIX_AO_WriteData(_deviceHandle.Handle, buf, totalSampCounts, timeout,out realSampWritten);
            if (res != 0)
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
        }


        /// <summary>
        /// 利用这个跳槽写进模拟量输出驱动程序的FIFO
        /// </summary>
        public void WriteData(double[] buf, int timeout = 10000)
        {
            // Expects a flat buffer already interleaved in Channels order: sample i of channel
            // position j sits at i*count + j.
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            if (tmpBuf == null || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            // Integer division. With 3 channels and 10 values, samplesPerChannel is 3, and the
            // loops below convert indices 0..8 only.
            var samplesPerChannel = buf.Length / Channels.Count;
            for (int j = 0; j < Channels.Count; j++)
            {
                for (int i = 0; i < samplesPerChannel; i++)
                {
                    tmpBuf[i * Channels.Count + j] = (ushort)(short)(buf[i * Channels.Count + j] / _AORangeValue * 32767.0);
                }
            }
            WriteRawData(tmpBuf, timeout);
        }


        /// <summary>
        /// Raw 2-D codes are flattened into the reusable scratch buffer and sent through the 1-D
        /// overload.
        /// </summary>
        public void WriteRawData(ushort[,] buf, int timeout = 10000)
        {
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            if (tmpBuf == null || tmpBuf.Length != buf.Length)
            {
                tmpBuf = new ushort[buf.Length];
            }
            // BlockCopy takes a byte count, so the element count is multiplied by 2. The copy
            // follows the array's row-major memory order.
            System.Buffer.BlockCopy(buf, 0, tmpBuf, 0, buf.Length * sizeof(ushort));
            WriteRawData(tmpBuf, timeout);
        }

        /// <summary>
        /// 将分离的写buffer指针指向的N个采样点数写进模拟量输出驱动程序的FIFO,N= SamplesPerChannel * ChannelCount
        /// </summary>
        public void WriteRawData(IntPtr buf, int samplesPerChannel, int timeout = 10000)
        {
            // Same as the pointer WriteData, but the native call takes codes instead of values to
            // be scaled.
            int res = 0;
            uint realSampWritten = 0;
            uint totalSampCounts = (uint)(samplesPerChannel * Channels.Count);
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            res = JY5113Import.VALDERIX_AO_WriteRawData(_deviceHandle.Handle, buf, totalSampCounts, timeout, out realSampWritten);
            if (res != 0)
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
        }

        /// <summary>
        /// 将分离的写buffer指针指向的N个采样点数写进模拟量输出驱动程序的FIFO
        /// </summary>
        public void WriteRawData(ushort[] buf, int timeout = 10000)
        {
            int res = 0;
            uint realSampWritten = 0;
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid",new object[0]);
            }
            // Sends the whole array as interleaved codes. The sample count is the array length,
            // not a multiple checked against the channel count.
            res = JY5113Import.VALDERIX_AO_WriteRawData(_deviceHandle.Handle, buf, (uint)buf.Length, timeout, out realSampWritten);
            if (res != 0)
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
        }
        

        /// <summary>
        /// 写每个通道的单点到脉冲缓存中 WriteAnalogScalarU16()
        /// </summary>
        public void WriteSinglePoint(double[] writeValues)
        {
            // Writes one value per channel. The array must have at least as many entries as
            // Channels; extra entries are ignored when the task has not started.
            int res = 0;
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "InvalidUserDataBuffer!",new object[0]);
            }
            if (_aoStarted == true)//任务启动
            {
                // While running, the volts go straight to the device, with -1 used for the
                // all-channels form of this call.
                res = JY5113Import.VALDERIX_AO_WriteSinglePoint(_deviceHandle.Handle, writeValues,-1);
                if (res != 0)
                    throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
            else
            {
                // Before Start, the values are scaled to codes and cached by channel position.
                // Start sends them only when Mode is Single.
                for (var i = 0; i < Channels.Count; i++)
                {
                    _aoWriteSinglePoint[i] = (ushort)(short)(writeValues[i] / _AORangeValue * 32767.0);
                }
            }
        }

        /// <summary>
        /// Writes one channel by ID. The ID must already be in Channels, otherwise it throws. The
        /// ID goes to the device when running, and the channel's position is used for the cache
        /// when not.
        /// </summary>
        public void WriteSinglePoint(double writeValue, int channel)
        {
            int res = 0;
            int chnOrder = Channels.FindIndex(t => t.ChannelID == channel);
            if (chnOrder >= 0)
            {
                if (_aoStarted == true)//任务启动
                {
                    double[] writedata=new double[1];
                    writedata[0] = writeValue;
                    // The native call takes an array, so the single value is wrapped in a
                    // one-element array.
                    res = JY5113Import.VALDERIX_AO_WriteSinglePoint(_deviceHandle.Handle, writedata, channel);
                    if (res != 0)
                        throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
                }
                else
                {
                    // Scaled the same way as the other writes: for example, 2.5 V gives 8191.
                    _aoWriteSinglePoint[chnOrder] = (ushort)(short)(writeValue / _AORangeValue * 32767.0);
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid。",new object[0]);
            }
        }

        /// <summary>
        /// 直接写N个AO通道的码值
        /// </summary>
        public void WriteRawSinglePoint(ushort[] writeValues)
        {
            // Raw-code counterpart of WriteSinglePoint(double[]). Codes go to the device when
            // running, or are cached without scaling before Start.
            int res =0;
            if (writeValues.Length < Channels.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "InvalidUserDataBuffer!",new object[0]);
            }
            if (_aoStarted == true)
            {
                res = JY5113Import.VALDERIX_AO_WriteRawSinglePoint(_deviceHandle.Handle, writeValues, -1);
                if (res != 0)
                    throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
            else
            {
                for (var i = 0; i < Channels.Count; i++)
                {
                    _aoWriteSinglePoint[i] = writeValues[i];
                }
            }
        }

        /// <summary>
        /// Raw-code counterpart of the per-channel WriteSinglePoint. It looks up the channel by ID
        /// and stores the code unchanged at that position when not running.
        /// </summary>
        public void WriteRawSinglePoint(ushort writeValue, int channel)
        {
            int res = 0;
            int chnOrder = Channels.FindIndex(t => t.ChannelID == channel);
            if (chnOrder >= 0)
            {
                if (_aoStarted == true)//任务启动
                {
                    ushort[] writedata = new ushort[1];
                    writedata[0] = writeValue;
                    res = JY5113Import.VALDERIX_AO_WriteRawSinglePoint(_deviceHandle.Handle, writedata, channel);
                    if (res != 0)
                        throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
                }
                else
                {
                    _aoWriteSinglePoint[chnOrder] = writeValue;
                }
            }
            else
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "ChannelNumberParameterInvalid。",new object[0]);
            }
            
        }

        /// <summary>
        /// 等待模拟量输出模块结束 AO_WaitUntilDone()
        /// </summary>
        public bool WaitUntilDone(int timeout = -1)
        {
            // Blocks in the native call until output finishes or the timeout runs out. The default
            // of -1 is passed through unchanged. The return value is the device's done flag, so
            // false can mean the wait ended before completion.
            int res = 0;
            bool isDone;
            res = JY5113Import.VALDERIX_AO_WaitUntilDone(_deviceHandle.Handle,out isDone, timeout);
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
            return isDone;
        }

        /// <summary>
        /// 配置模拟量输出的通道、模式、更新率、触发等参数后启动模拟量输出。
        /// </summary>
        public void Start()
        {
            int res;
            // A second Start on a running task is only logged and ignored. Settings changed since
            // the first Start are not applied until Stop and Start again.
            if (_aoStarted == true)
            {
                JYLog.Print(JYLogLevel.DEBUG, "AO已经启动，忽略Start的调用",new object[0]);
                return;
            }

            // 配置模拟量输出通道
            res = ConfigChannel();
            // Every configuration step stops Start at the first failure. _aoStarted stays false,
            // so the task can be reconfigured and started again.
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
           
            // 配置模拟量输出模式
            res = ConfigMode();
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            // 配置模拟量输出更新率
            res = ConfigUpdateRate();
            // ConfigUpdateRate sets the sample clock source before the rate.
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            // 配置有限个输出模式输出点数
            res = ConfigFiniteSamples();
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            // 配置模拟量输出启动触发
            res = ConfigTrigger();
            // The trigger is configured after mode, rate and sample count, and before calibration
            // and complete state. The device start call comes last of all.
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            //根据模拟量输出自动校正的设置
            res = JY5113Import.VALDERIX_DisableAOCalibration(_deviceHandle.Handle, _disableCalibration);
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }

            //设置模拟量输出多个点输出完成时产生模块休止状态
            res = JY5113Import.VALDERIX_AO_SetOutputCompleteState(_deviceHandle.Handle, (int)CompleteState);
            if (res != 0) throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);

            // Only Single mode sends the cached point. These codes are whatever the single-point
            // writes stored before Start, or zeros if none were written.
            if (Mode == AOMode.Single)
            {
                //写单点模拟量到输出FIFO
                res = JY5113Import.VALDERIX_AO_WriteRawSinglePoint(_deviceHandle.Handle,_aoWriteSinglePoint,-1);
                if (res != 0)
                    throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
            
            //设置输出数字量内部程控路由
            SignalExport.Arm();
            // Signal routes are armed first, so exported signals are connected before output
            // begins.
            res = JY5113Import.VALDERIX_AO_Start(_deviceHandle.Handle);
            if (res != 0)
            {
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
            }
            else
            {
                _aoStarted = true;
                // Registers this task with the device under its hash code. Stop removes the task
                // from the device by the same key.
                Device.AddRuningTask(base.GetHashCode());
            }
        }

        ///发送软触发信号
        public void SendSoftwareTrigger()
        {
            int res;
            // When the task has not started, the trigger request is silently dropped instead of
            // raising an error.
            if (_aoStarted)
            {
                res = JY5113Import.VALDERIX_AO_SendSoftTrigger(_deviceHandle.Handle);
                if (res != 0)
                {
                    throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
                }
            }

        }

        public void Stop()
        {
            int res = 0;
            // The task is marked stopped and deregistered before any device call. If a later call
            // throws, the task still counts as stopped.
            _aoStarted = false;
            Device.RemoveRuningTask(base.GetHashCode());

            // Signal routes are torn down before output stops. A failure here throws before the
            // stop call is reached.
            SignalExport.Reset();
            //停止模拟量输出
            res = JY5113Import.VALDERIX_AO_Stop(_deviceHandle.Handle);
            if (res != 0)
                throw new JYDriverException(res, SolbeNor.GetErrorCodeMessage(res),new object[0]);
        }

        /// <summary>
        /// Only logs. It releases nothing on the device and does not call Stop.
        /// </summary>
        ~JY5113AOTask()
        {
            JYLog.Print("deconstructror calling...",new object[0]);
        }

        /// <summary>
        /// 使能模拟量输出通道
        /// </summary>
        private int ConfigChannel()
        {
            int res = 0;
            // Start relies on this check, so starting with no channels throws AddChnIdError.
            if (Channels.Count < 1)
            {
                throw new JYDriverException(JYDriverExceptionPublic.AddChnIdError, "NoChannelAdded!",new object[0]);
            }
            if (channels == null || channels.Length != Channels.Count)
            {
                channels = new char[Channels.Count];
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                // Each channel ID is sent as a char code in Channels order. This order is the
                // interleave order expected by the Write methods.
                channels[i] = (char)(Channels[i].ChannelID);
            }
            res = JY5113Import.VALDERIX_AO_EnableChannel(_deviceHandle.Handle, (uint)Channels.Count, channels);
            return res;
        }

        /// <summary>
        /// 配置模拟量输出采样时钟
        /// </summary>
        private int ConfigClock()
        {
            int res = 0;
            res = JY5113Import.VALDERIX_AO_SetSampleClock(_deviceHandle.Handle,(int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            return res;
        }

        private int ConfigUpdateRate()
        {
            int res = 0;
            double tmpValue = 0;
            // The clock source is set before the rate so the rate is applied against the chosen
            // clock. A failure setting the clock is returned before the rate is set.
            res |= JY5113Import.VALDERIX_AO_SetSampleClock(_deviceHandle.Handle, (int)SampleClock.Source, (int)SampleClock.External.Terminal, SampleClock.External.ExpectedRate);
            if (res != 0)
                return res;
            // The rate the device reports back in tmpValue is discarded. The UpdateRate getter
            // computes its own figure from the board clock.
            res = JY5113Import.VALDERIX_AO_SetUpdateRate(_deviceHandle.Handle,_adjustedUpdateRate, out tmpValue);
            return res;
        }

        /// <summary>
        /// 设定模拟量输出的采样模式
        /// </summary>
        private int ConfigMode()
        {
            int res = 0;
            uint tmpMode = 0;
            // The enum's numeric value is sent as the mode code.
            tmpMode = (uint)Mode;
            res = JY5113Import.VALDERIX_AO_SetMode(_deviceHandle.Handle, tmpMode);
            return res;

        }

        /// <summary>
        /// 设置单次输出点数
        /// </summary>
        private int ConfigFiniteSamples()
        {
            int res = 0;
            // The int is cast to uint unchecked, so a negative SamplesToUpdate such as -1 reaches
            // the device as 4294967295.
            res = JY5113Import.VALDERIX_AO_SetSamplesToUpdate(_deviceHandle.Handle,(uint)SamplesToUpdate);
            return res;
        }

        /// <summary>
        /// 配置模拟量输出开始输出触发类型
        /// </summary>
        private int ConfigTrigger()
        {
            int res = 0;
            res = JY5113Import.VALDERIX_AO_SetStartTriggerType(_deviceHandle.Handle,(int)Trigger.Type);
            // Trigger type value 0 and Soft need no edge settings, so only the type call's result
            // is returned. Every other type also sets the digital source and edge.
            if ((int)Trigger.Type == 0 || Trigger.Type == AOTriggerType.Soft)
            {
                return res;
            }
            else
            {
                // The two result codes are ORed, so a failure in either call gives a nonzero
                // return and Start throws.
                res |= JY5113Import.VALDERIX_AO_SetDigitalStartTrigger(_deviceHandle.Handle,(int)Trigger.Digital.Source,(int)Trigger.Digital.Edge);
                return res;
            }
        }
    }
    #endregion


    #region AO Attributes
    #region AO Channel

    /// <summary>
    /// One analog-output channel. ChannelID is fixed at construction, and instances are created
    /// only inside the assembly, by AddChannel with the ±10 range.
    /// </summary>
    public sealed class AOChannel
    {
        /// <summary>
        /// 获取AO通道号.
        /// </summary>
        public int ChannelID { get; private set; }

        /// <summary> 
        /// 设定AOChannel所使用的信号量程下限
        /// </summary>
        public double RangeLow { get; set; }

        /// <summary>
        /// 设定AOChannel所使用的信号量程的上限
        /// </summary>
        public double RangeHigh { get; set; }

        /// <summary>
        /// AOChannel类的构造函数
        /// </summary>
        internal AOChannel(int channelId, double rangeLow, double rangeHigh)
        {
            ChannelID = channelId;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
        }
    }
    #endregion

    #region AO Regen

    #region AO Sample Clock

    /// <summary>
    /// Sample clock settings for analog output, read by ConfigUpdateRate at Start.
    /// </summary>
    public class AOSampleClock
    {

        /// <summary>
        /// 设定模拟量输出采样时钟来源
        /// </summary>
        public AOSampleClockSource Source { get; set; }

        /// <summary>
        /// 设定外部时钟参数
        /// </summary>
        public AOExternalSampleClock External { get; set; }

        /// <summary>
        /// Starts on the internal clock with an External object already created, so its fields can
        /// be set directly.
        /// </summary>
        internal AOSampleClock()
        {
            Source = AOSampleClockSource.Internal;
            External = new AOExternalSampleClock();
        }
    }

    public class AOExternalSampleClock
    {

        /// <summary>
        /// 外部时钟作用源，用户不关心
        /// </summary>
        public ClockTerminal Terminal { get; set; }

        /// <summary>
        /// 预期的采样率。
        /// </summary>
        public double ExpectedRate { get; set; }

        /// <summary>
        /// Defaults to terminal PFI0 and an expected rate of 1e4, which ConfigUpdateRate passes
        /// with the clock settings.
        /// </summary>
        internal AOExternalSampleClock()
        {
            Terminal = ClockTerminal.PFI0;
            ExpectedRate = 1e+4;
        }
    }
    #endregion

    #region AO Trigger

    /// <summary>
    /// 设定触发时刻，默认立即开始
    /// </summary>
    public sealed class AOTrigger
    {
        /// <summary>
        /// 设定模拟量输出触发类型。
        /// </summary>
        public AOTriggerType Type { get; set; }

        /// <summary>
        /// 模拟量输出数字量触发参数
        /// </summary>
        public AODigitalTrigger Digital { get; set; }

        /// <summary>
        /// Creates the digital parameters with a rising edge whatever the type, so Digital is never
        /// null for triggers built here.
        /// </summary>
        internal AOTrigger(AOTriggerType type = AOTriggerType.Immediate)
        {
            Digital = new AODigitalTrigger(AODigitalTriggerEdge.Rising); //默认上升
            Type = type;
        }

    }
    /// <summary>
    /// Digital start trigger parameters for analog output, sent by ConfigTrigger only for types
    /// other than value 0 and Soft.
    /// </summary>
    public sealed class AODigitalTrigger
    {

        /// <summary>
        /// 设置模拟量输出数字量触发源。
        /// </summary>
        public AODigitalTriggerSource Source { get; set; }

        /// <summary>
        /// 设置模拟量输出数字量信号触发的数字电平边沿类型。
        /// </summary>
        public AODigitalTriggerEdge Edge { get; set; } //RISING 上升， FALLING 下降

        /// <summary>
        /// Defaults to source PFI0 with the edge given, which is rising unless the caller passes
        /// another.
        /// </summary>
        internal AODigitalTrigger(AODigitalTriggerEdge edge = AODigitalTriggerEdge.Rising) //默认上升
        {
            Source = AODigitalTriggerSource.PFI0;
            Edge = edge;
        }
    }
    #endregion

    #endregion

    #endregion

}
