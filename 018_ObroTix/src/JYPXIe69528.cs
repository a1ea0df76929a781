/*
 * Defines the settings objects and enums for analog input acquisition: per-channel range,
 * coupling, terminal and IEPE settings, start-trigger settings, chassis synchronization routing
 * over PXI trigger lines, and record-to-file settings. The classes hold only properties, with
 * defaults set in their constructors. AITrigger creates its own digital and analog sub-objects,
 * whose constructors are internal, so code outside the assembly reaches them through an AITrigger
 * instance. Some enums declare aliases, such as NoSync and None, that share a value with another
 * member.
 */
using System;

namespace ObroTix
{
    /// <summary>
    /// Members take consecutive values from DEBUG = 0 to FATAL = 4, in order of severity.
    /// </summary>
    public enum JYLogLevel
    {
        DEBUG = 0,
        INFO,
        WARN,
        ERROR,
        FATAL,

    }

    #region 枚举
    public sealed class AIChannel
    {
        /// <summary>
        /// Get-only and set only by the constructor, so giving a channel a different index needs a
        /// new AIChannel, while the other settings can be changed in place.
        /// </summary>
        public int ChannelID { get;  }  // 这里是JY标准Index，设置NI通道名称时要｛nix｝
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public Coupling Coupling { get; set; }
        public AITerminal Terminal { get; set; }
        public bool IEPEEnable
        {
            get;
            set;
        }
        /// <summary>
        /// Copies all six arguments as given, with no checks, so a rangeLow above rangeHi is stored
        /// unchanged.
        /// </summary>
        public AIChannel(int chnID, double rangeLow, double rangeHi, Coupling coupling, AITerminal terminalCfg, bool _IEPEEnable)
        {
            this.ChannelID = chnID;
            this.RangeLow = rangeLow;
            this.RangeHigh = rangeHi;
            this.Coupling = coupling;
            this.Terminal = terminalCfg;
            this.IEPEEnable = _IEPEEnable;//IEPE是否使能
        }
    }
    public enum Coupling
    {
        AC = 0,
        DC,
    }

    public enum AITerminal
    {
        Differential = 0,
        Pseudodifferential,

    }

    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }      // 同步拓扑结构选项卡
        public SyncSignalTernimal SyncPulseRouting { get; set; }    // 插箱间同步选项卡，各个模块间同步触发信号
        public SyncSignalTernimal TriggerExport { get; set; }       // SMC-1 子卡上面的TRIGEXP 触发互联
        public SyncSignalTernimal TimeBaseExport { get; set; }      // SMC-2 子卡上面的TBEXP 时钟互联
        public AISync()
        {
            this.Topology = SyncTopology.Independent;   // 拓扑结构选项卡
            this.SyncPulseRouting = SyncSignalTernimal.NONE;    // 插箱间同步选项卡，各个模块间同步触发信号
            this.TriggerExport = SyncSignalTernimal.NONE;       // SMC-1子卡上面的TRIGEXP 触发互联
            this.TimeBaseExport = SyncSignalTernimal.NONE;      // SMC-2子卡上面的TBEXP 时钟互联
        }
    }

    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }
        /// <summary>
        /// Get-only and fixed to Start in the constructor, which is the only member AITriggerMode
        /// declares.
        /// </summary>
        public AITriggerMode Mode { get; }
        public AIDigitalTrigger Digital { get; set; }
        public AIAnalogTrigger Analog { get; set; }
        public int ReTriggerCount { get; set; }
        public int ReTriggerFrequency { get; set; }
        public double Delay { get; set; }

        /// <summary>
        /// Defaults to an immediate start with no retrigger and zero delay. ReTriggerFrequency is
        /// not assigned, so it keeps the int default of 0.
        /// </summary>
        public AITrigger()
        {
            this.Digital = new AIDigitalTrigger();
            this.Analog = new AIAnalogTrigger();
            this.Type = AITriggerType.Immediate;
            this.Mode = AITriggerMode.Start;
            this.ReTriggerCount = 0;
            this.Delay = 0;
        }
    }
    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }
        
        /// <summary>
        /// Internal, so callers outside the assembly get an instance only through
        /// AITrigger.Digital, which the AITrigger constructor fills with TRGIN and a rising edge.
        /// </summary>
        internal AIDigitalTrigger()
        {
            this.Source = AIDigitalTriggerSource.TRGIN;
            this.Edge = AIDigitalTriggerEdge.Rising;
        }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        public double Level { get; set; }

        internal AIAnalogTrigger()
        {
            this.Source = AIAnalogTriggerSource.CH0;
            this.Condition = AIAnalogTriggerCondition.Rising;
            this.Level = 0.0;
        }
    }

    public enum SyncTopology
    {
        Independent = 0,    // 选择硬件自动生成同步信号
        /// <summary>
        /// Alias of Independent with value 0, so the two cannot be told apart at run time or used
        /// as separate switch cases.
        /// </summary>
        NoSync = Independent,
        Master,     // 选择本机为主机，
        Slave,      // 选择扩展机为从机
    }
    public enum SyncSignalTernimal
    {
        NONE = 0,
        /// <summary>
        /// Alias of NONE with the same value 0, so the pair behaves as one member.
        /// </summary>
        None = NONE,
        PXITrig0 = 1,   // PXI trigger线0
        PXITrig1 ,  // PXI trigger线1
        PXITrig2 ,  // PXI trigger线2
        PXITrig3 ,  // PXI trigger线3
        PXITrig4 ,  // PXI trigger线4
        PXITrig5 ,  // PXI trigger线5
        PXITrig6 ,  // PXI trigger线6
        PXITrig7 ,  // PXI trigger线7
    }



    public sealed class AIRecord
    {
        public string FilePath { get; set; }    // 录制文件路径
        public RecordMode Mode { get; set; }    // 录制模式
        /// <summary>
        /// Defaults to 1.0 in the constructor.
        /// </summary>
        public double Length { get; set; }      // 录制时长，单位秒

        public AIRecord()
        {
            // Joins the current directory and a time stamp with a backslash. A construction at
            // 14:05:09 gives a name ending in _140509.bin. Two instances created within the same
            // second get the same path.
            this.FilePath = Environment.CurrentDirectory + "\\" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bin";
            this.Mode = RecordMode.Finite;
            this.Length = 1.0;
        }
    }

    public enum RecordMode
    {
        Finite = 0,
        Infinite,
    }

    public enum AIMode
    {
        Finite = 0,
        Continuous,
        Record,
    }

    public enum AIClockEdge
    {
        Rising = 0,
        Falling,
    }

    public enum TimeBaseSource
    {
        Internal = 0,
        /// <summary>
        /// The explicit values pin PXIE100M to 2 and PXITrig0 to 3, so PXITrig7 is 10. Because
        /// SyncSignalTernimal numbers its PXITrig0 as 1, same-named members of the two enums are
        /// not equal as integers.
        /// </summary>
        PXI10M = 1, // 10MHz PXItrig[0..7]
        PXIE100M,   // 100MHz的eBus
        PXITrig0 = 3,   // PXI trigger线0
        PXITrig1,   // PXI trigger线1
        PXITrig2,   // PXI trigger线2
        PXITrig3,   // PXI trigger线3
        PXITrig4,   // PXI trigger线4
        PXITrig5,   // PXI trigger线5
        PXITrig6,   // PXI trigger线6
        PXITrig7,   // PXI trigger线7
    }

    public enum AITriggerMode
    {
        Start = 0,
    }

    public enum AITriggerType
    {
        Immediate = 0,
        SoftWare,
        Digital,
        Analog,
    }
    public enum AIDigitalTriggerSource
    {
        TRGIN = 0,  // 前面板trg触发
        SSI,        // 整机内部SSI触发线
        PXIStar,    // PXI trigger star触发线
        /// <summary>
        /// The implicit numbering makes PXITrig0 equal 3 here and PXIeStar equal 11.
        /// </summary>
        PXITrig0,   // PXI trigger线0
        PXITrig1,   // PXI trigger线1
        PXITrig2,   // PXI trigger线2
        PXITrig3,   // PXI trigger线3
        PXITrig4,   // PXI trigger线4
        PXITrig5,   // PXI trigger线5
        PXITrig6,   // PXI trigger线6
        PXITrig7,   // PXI trigger线7
        PXIeStar,   // PXIe star trigger线
    }
    public enum AIDigitalTriggerEdge
    {
        Rising = 0,
        Falling,
    }

    public enum AIAnalogTriggerSource
    {
        /// <summary>
        /// Each member's value equals its digit, from CH0 = 0 to CH7 = 7.
        /// </summary>
        CH0 = 0,
        CH1,
        CH2,
        CH3,
        CH4,
        CH5,
        CH6,
        CH7,
    }

    public enum AIAnalogTriggerCondition
    {
        Rising = 0,
        Falling,
    }
    public enum FileFormat
    {
        Bin = 0,

    }

    #endregion
}
