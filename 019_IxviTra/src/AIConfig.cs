/*
 * Defines the settings objects an analog-input task carries: per-channel range, impedance,
 * coupling and filter; a trigger setup with nested digital and analog parts; multi-card sync; and
 * a class whose fields receive the results of a square-wave measurement. The constructors that set
 * values are internal, so code outside the assembly gets these objects already made and changes
 * them through their setters. The enums supply the choices for clock source, impedance, filter,
 * trigger mode and source, and sync routing.
 */
using System.Runtime.InteropServices;
using VALDERIX;

namespace IxviTra
{
    /// <summary>
    /// 一个AI通道的配置
    /// </summary>
    public sealed class AIChannel
    {
        public int ChannelID { get; }
        public double RangeLow { get; set; }
        public double RangeHigh { get; set; }
        public AIImpedance Impedance { get; set; }
        public AICoupling Coupling { get; set; }
        public AIFilter Filter { get; set; }

        /// <summary>
        /// Values are stored as passed, with no ordering enforced between RangeLow and RangeHigh;
        /// only ChannelID is fixed once the object exists.
        /// </summary>
        internal AIChannel(int channelID, double rangeLow, double rangeHigh, AIImpedance impedance, AICoupling coupling, AIFilter filter)
        {
            ChannelID = channelID;
            RangeLow = rangeLow;
            RangeHigh = rangeHigh;
            Impedance = impedance;
            Coupling = coupling;
            Filter = filter;
        }
    }

    /// <summary>
    /// 触发配置：Delay为延时触发的延时(微秒)，ReTriggerFrequency为重触发的频率(Hz，0为不指定)
    /// </summary>
    public sealed class AITrigger
    {
        public AITriggerType Type { get; set; }
        public AITriggerMode Mode { get; set; }
        public AIDigitalTrigger Digital { get; set; }
        public AIAnalogTrigger Analog { get; set; }
        public int ReTriggerCount { get; set; }
        public double ReTriggerFrequency { get; set; }
        public uint PreTriggerSamples { get; set; }
        public double Delay { get; set; }

        /// <summary>
        /// Starts as an immediate trigger in Delay mode with both nested trigger objects already
        /// created, so Digital and Analog can be set field by field; ReTriggerCount,
        /// ReTriggerFrequency, PreTriggerSamples and Delay start at 0.
        /// </summary>
        internal AITrigger()
        {
            Type = AITriggerType.Immediate;
            Mode = AITriggerMode.Delay;
            Digital = new AIDigitalTrigger();
            Analog = new AIAnalogTrigger();
        }
    }

    public sealed class AIDigitalTrigger
    {
        public AIDigitalTriggerSource Source { get; set; }
        public AIDigitalTriggerEdge Edge { get; set; }
    }

    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        public double Level { get; set; }
    }

    /// <summary>
    /// 多卡同步配置
    /// </summary>
    public sealed class AISync
    {
        public SyncTopology Topology { get; set; }
        public SyncTriggerRouting TriggerRouting { get; set; }

        /// <summary>
        /// Defaults to a card working alone with no trigger line routed, NONE being 0.
        /// </summary>
        internal AISync(IxviTraAITask task)
        {
            Topology = SyncTopology.Independent;
            TriggerRouting = SyncTriggerRouting.NONE;
        }
    }

    /// <summary>
    /// 方波测量结果，与驱动返回的wd_record开头的各项一一对应
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public sealed class SquareWaveResult
    {
        /// <summary>
        /// Under the sequential layout these twelve doubles sit in declaration order, so adding,
        /// removing or reordering one shifts every value after it.
        /// </summary>
        public double Max;
        public double Min;
        public double Mean;
        public double PeakToPeak;
        public double Std;
        public double Rms;
        public double Period;
        public double Frequency;
        public double NegativeWidth;
        public double PositiveWidth;
        public double NegativeDutyCycle;
        public double PositiveDutyCycle;
    }

    public enum AIClockSource
    {
        Internal,
        ExternalSampling,
        External_Clk10MHzRef,
        PXI_StarSampling,
        PXI_Clk10MHzRef,
        PXIe_Clk100MHzSampling
    }

    public enum AIImpedance
    {
        Impedance50 = 0,
        ImpedanceHigh = 1
    }

    public enum AIFilter
    {
        None = 0
    }

    public enum AITriggerMode
    {
        Delay,
        Reference
    }

    public enum AIDigitalTriggerSource
    {
        TRGIN,
        SSI,
        PXIStar,
        PXIeStar
    }

    public enum AIAnalogTriggerSource
    {
        CH0,
        CH1,
        CH2,
        CH3
    }

    public enum SyncTriggerRouting
    {
        NONE = 0,
        TRG_IN_OUT = 1
    }
}
