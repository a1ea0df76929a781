using System;

namespace TELTEZO
{
	/// <summary>
	/// AiAnalogTriggerComparator
	/// </summary>
	public enum AIAnalogTriggerComparator
	{

		/// <summary>
		/// Edge
		/// </summary>
		Edge = 0x0000,

		/// <summary>
		/// Hysteresis
		/// </summary>
		Hysteresis = 0x0001,

		/// <summary>
		/// Window
		/// </summary>
		Window = 0x0002,
	};

	/// <summary>
	/// AiAnalogTriggerEdge
	/// </summary>
	public enum AIAnalogTriggerEdge
	{

		/// <summary>
		/// Rising
		/// </summary>
		Rising = 0x0000,

		/// <summary>
		/// Falling
		/// </summary>
		Falling = 0x0001,
	};

	/// <summary>
	/// AIAnalogTriggerSource
	/// </summary>
	public enum AIAnalogTriggerSource
	{
		/// <summary>
		/// 通道Channel_0
		/// </summary>
		Channel_0 = 0x0000,
		/// <summary>
		/// 通道Channel_1
		/// </summary>
		Channel_1 = 0x0001,
		/// <summary>
		/// 通道Channel_2
		/// </summary>
		Channel_2 = 0x0002,
		/// <summary>
		/// 通道Channel_3
		/// </summary>
		Channel_3 = 0x0003,
		/// <summary>
		/// 通道Channel_4
		/// </summary>
		Channel_4 = 0x0004,
		/// <summary>
		/// 通道Channel_5
		/// </summary>
		Channel_5 = 0x0005,
		/// <summary>
		/// 通道Channel_6
		/// </summary>
		Channel_6 = 0x0006,
		/// <summary>
		/// 通道Channel_7
		/// </summary>
		Channel_7 = 0x0007,
		/// <summary>
		/// 通道Channel_8
		/// </summary>
		Channel_8 = 0x0008,
		/// <summary>
		/// 通道Channel_9
		/// </summary>
		Channel_9 = 0x0009,
		/// <summary>
		/// 通道Channel_10
		/// </summary>
		Channel_10 = 0x000a,
		/// <summary>
		/// 通道Channel_11
		/// </summary>
		Channel_11 = 0x000b,
		/// <summary>
		/// 通道Channel_12
		/// </summary>
		Channel_12 = 0x000c,
		/// <summary>
		/// 通道Channel_13
		/// </summary>
		Channel_13 = 0x000d,
		/// <summary>
		/// 通道Channel_14
		/// </summary>
		Channel_14 = 0x000e,
		/// <summary>
		/// 通道Channel_15
		/// </summary>
		Channel_15 = 0x000f,
		/// <summary>
		/// 通道Channel_16
		/// </summary>
		Channel_16 = 0x0010,
		/// <summary>
		/// 通道Channel_17
		/// </summary>
		Channel_17 = 0x0011,
		/// <summary>
		/// 通道Channel_18
		/// </summary>
		Channel_18 = 0x0012,
		/// <summary>
		/// 通道Channel_19
		/// </summary>
		Channel_19 = 0x0013,
		/// <summary>
		/// 通道Channel_20
		/// </summary>
		Channel_20 = 0x0014,
		/// <summary>
		/// 通道Channel_21
		/// </summary>
		Channel_21 = 0x0015,
		/// <summary>
		/// 通道Channel_22
		/// </summary>
		Channel_22 = 0x0016,
		/// <summary>
		/// 通道Channel_23
		/// </summary>
		Channel_23 = 0x0017,
		/// <summary>
		/// 通道Channel_24
		/// </summary>
		Channel_24 = 0x0018,
		/// <summary>
		/// 通道Channel_25
		/// </summary>
		Channel_25 = 0x0019,
		/// <summary>
		/// 通道Channel_26
		/// </summary>
		Channel_26 = 0x001a,
		/// <summary>
		/// 通道Channel_27
		/// </summary>
		Channel_27 = 0x001b,
		/// <summary>
		/// 通道Channel_28
		/// </summary>
		Channel_28 = 0x001c,
		/// <summary>
		/// 通道Channel_29
		/// </summary>
		Channel_29 = 0x001d,
		/// <summary>
		/// 通道Channel_30
		/// </summary>
		Channel_30 = 0x001e,
		/// <summary>
		/// 通道Channel_31
		/// </summary>
		Channel_31 = 0x001f,
    };

    /// <summary>
    /// AiAnalogWindowCondition
    /// </summary>
    public enum AIAnalogWindowCondition
	{
		/// <summary>
		/// Entering
		/// </summary>
		Entering = 0x0000,

		/// <summary>
		/// Leaving
		/// </summary>
		Leaving = 0x0001,
	};

	/// <summary>
	/// AIBandwidth
	/// </summary>
	public enum AIBandWidth	
	{
		/// <summary>
		/// _25KHz
		/// </summary>
		_25KHz = 0x0000,

		/// <summary>
		/// _220KHz
		/// </summary>
		_220KHz = 0x0001,
	};

	/// <summary>
	/// AIDigitalTriggerEdge
	/// </summary>
	public enum AIDigitalTriggerEdge
	{

		/// <summary>
		/// Rising
		/// </summary>
		Rising = 0x0000,

		/// <summary>
		/// Falling
		/// </summary>
		Falling = 0x0001,
	};

	/// <summary>
	/// AIDigitalTriggerSource
	/// </summary>
	public enum AIDigitalTriggerSource
    {
		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0010,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0011,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x0012,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x0013,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x0014,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x0015,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x0016,

		/// <summary>
		/// PFI 7
		/// </summary>
		PFI7 = 0x0017,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0018,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0019,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x001a,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x001b,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x001c,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x001d,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x001e,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x001f,

		/// <summary>
		/// PXITrig0
		/// </summary>
		PXI_Trig0 = 0x0008,

		/// <summary>
		/// PXITrig1
		/// </summary>
		PXI_Trig1 = 0x0009,

		/// <summary>
		/// PXITrig2
		/// </summary>
		PXI_Trig2 = 0x000A,

		/// <summary>
		/// PXITrig3
		/// </summary>
		PXI_Trig3 = 0x000B,

		/// <summary>
		/// PXITrig4
		/// </summary>
		PXI_Trig4 = 0x000C,

		/// <summary>
		/// PXITrig5
		/// </summary>
		PXI_Trig5 = 0x000D,

		/// <summary>
		/// PXITrig6
		/// </summary>
		PXI_Trig6 = 0x000E,
		
        /// <summary>
        /// PXITrig7
        /// </summary>
        PXI_Trig7 = 0x000F,

		/// <summary>
		/// CI0_Start
		/// </summary>
		CI_0_StartTrig = 0x0027,

        /// <summary>
        /// CI1_Start
        /// </summary>
        CI_1_StartTrig = 0x002B,

        /// <summary>
        /// CO0_Start
        /// </summary>
        CO_0_StartTrig = 0x0027,

        /// <summary>
        /// CO1_Start
        /// </summary>
        CO_1_StartTrig = 0x002B,

        /// <summary>
        /// CI0_Output
        /// </summary>
        CI_0_OutPut = 0x0026,

        /// <summary>
        /// CI1_Output
        /// </summary>
        CI_1_OutPut = 0x002A,
    };
                                           
	/// <summary>
	/// Values do not follow declaration order. Single is 2, Finite is 0, Continuous is 1 and Record
	/// is 3, so cast by name and never by position.
	/// </summary>
	public enum AIMode
	{
		/// <summary>
		/// 单次AD采样
		/// </summary>
		Single = 0x0002,

		/// <summary>
		/// 有限点AD采样
		/// </summary>
		Finite = 0x0000,

		/// <summary>
		/// 连续AD采样
		/// </summary>
		Continuous = 0x0001,

		/// <summary>
		/// 循环缓存AD采样
		/// </summary>
		Record = 0x0003,


	};

	/// <summary>
	/// AISampleClockSource
	/// </summary>
	public enum AISampleClockSource
	{

		/// <summary>
		/// 内部采样时钟
		/// </summary>
		Internal = 0x0000,

		/// <summary>
		/// 外部采样时钟
		/// </summary>
		External = 0x0001,
	};

	/// <summary>
	/// AISignalExportSource
	/// </summary>
	public enum AISignalExportSource
	{
		/// <summary>
		/// Export source codes for the analog task. SampleClock has the same value, 1, as
		/// ClockTerminal.AI_SampleClock.
		/// </summary>
		StartTrig = 0x0004,

		/// <summary>
		/// Reference trigger code. It matches CIDigitalTriggerSource.AI_ReferenceTrig, which is 6.
		/// </summary>
		ReferenceTrig = 0x0006,

		/// <summary>
		/// Sample clock export code.
		/// </summary>
		SampleClock = 0x0001,
	};

	/// <summary>
	/// AITriggerMode
	/// </summary>
	public enum AITriggerMode
	{

		/// <summary>
		/// Selects the start trigger.
		/// </summary>
		Start = 0x0000,

		/// <summary>
		/// Selects the reference trigger.
		/// </summary>
		Reference = 0x0001,
	};

	/// <summary>
	/// AITriggerType
	/// </summary>
	public enum AITriggerType
	{
		/// <summary>
		/// 软件触发
		/// </summary>
		Immediate = 0x0000,

		/// <summary>
		/// Numbering differs from CITriggerType and COTriggerType. Here Digital is 1 and Soft is 3,
		/// while there Soft is 1 and Digital is 2, so values cannot be cast between these enums.
		/// </summary>
		Digital = 0x0001,

        /// <summary>
        /// Analog trigger. The counter trigger enums have no equivalent.
        /// </summary>
        Analog = 0x0002,

        /// <summary>
        /// Software trigger. It is 3 here and 1 in the counter trigger enums.
        /// </summary>
        Soft = 0x0003,
	};

	/// <summary>
	/// CIDigitalEdgeTriggerEdge
	/// </summary>
	public enum CIDigitalTriggerEdge
	{

		/// <summary>
		/// Rising
		/// </summary>
		Rising = 0x0000,

		/// <summary>
		/// Falling
		/// </summary>
		Falling = 0x0001,
	};

	/// <summary>
	/// CIDigitalEdgeTriggerSource
	/// </summary>
	public enum CIDigitalTriggerSource
	{
		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0010,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0011,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x0012,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x0013,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x0014,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x0015,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x0016,

		/// <summary>
		/// PFI 7. In this enum, PFI lines run from 0x10 to 0x1F and PXI trigger lines from 0x08 to
		/// 0x0F.
		/// </summary>
		PFI7 = 0x0017,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0018,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0019,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x001a,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x001b,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x001c,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x001d,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x001e,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x001f,

		/// <summary>
		/// PXITrig0
		/// </summary>
		PXI_Trig0 = 0x0008,

		/// <summary>
		/// PXITrig1
		/// </summary>
		PXI_Trig1 = 0x0009,

		/// <summary>
		/// PXITrig2
		/// </summary>
		PXI_Trig2 = 0x000A,

		/// <summary>
		/// PXITrig3
		/// </summary>
		PXI_Trig3 = 0x000B,

		/// <summary>
		/// PXITrig4
		/// </summary>
		PXI_Trig4 = 0x000C,

		/// <summary>
		/// PXITrig5
		/// </summary>
		PXI_Trig5 = 0x000D,

		/// <summary>
		/// PXITrig6
		/// </summary>
		PXI_Trig6 = 0x000E,

		/// <summary>
		/// PXITrig7
		/// </summary>
		PXI_Trig7 = 0x000F,

		/// <summary>
		/// AI_START
		/// </summary>
		AI_StartTrig = 0x0004,

		/// <summary>
		/// AI_REF
		/// </summary>
		AI_ReferenceTrig = 0x0006,

		/// <summary>
		/// CI0_START
		/// </summary>
		CI_0_StartTrig = 0x0027,

        /// <summary>
        /// CI1_START
        /// </summary>
        CI_1_StartTrig = 0x002B,

        /// <summary>
        /// CO0_START
        /// </summary>
        CO_0_StartTrig = 0x0027,

        /// <summary>
        /// CO1_START
        /// </summary>
        CO_1_StartTrig = 0x002B,

        /// <summary>
        /// CI0_Output
        /// </summary>
        CI_0_OutPut = 0x0026,

        /// <summary>
        /// CI1_Output
        /// </summary>
        CI_1_OutPut = 0x002A,
	};

	/// <summary>
	/// CIMode
	/// </summary>
	public enum CIMode
	{

		/// <summary>
		/// 单点计数
		/// </summary>
		Single = 0x0002,

		/// <summary>
		/// 有限点AD采样
		/// </summary>
		Finite = 0x0000,

		/// <summary>
		/// 连续AD采样
		/// </summary>
		Continuous = 0x0001,


	};

	/// <summary>
	/// CISampleClockSource
	/// </summary>
	public enum CISampleClockSource
	{

		/// <summary>
		/// Sample clock source codes for counter input. Implicit is 0 here, while Internal is 0 in
		/// AISampleClockSource.
		/// </summary>
		Implicit = 0x0000,

		/// <summary>
		/// Internal clock. Its value is 1, unlike AISampleClockSource.Internal, which is 0.
		/// </summary>
		Internal = 0x0001,

		/// <summary>
		/// External clock.
		/// </summary>
		External = 0x0002,
	};

	/// <summary>
	/// CISignalExportSource
	/// </summary>
	public enum CISignalExportSource
	{
		/// <summary>
		/// Export source codes for counter input.
		/// </summary>
		StartTrig = 0x0000,

		/// <summary>
		/// Sample clock export.
		/// </summary>
		SampleClock = 0x0001,
	};

	/// <summary> 
	/// CITimebase
	/// </summary>
	public enum CITimebaseSource
	{

		/// <summary>
		/// Timebase codes. They match COTimebaseSource value for value.
		/// </summary>
		Internal100MHz = 0x0000,

		/// <summary>
		/// 5 MHz timebase.
		/// </summary>
		Internal5MHz = 0x0001,

		/// <summary>
		/// 100 kHz timebase.
		/// </summary>
		Internal100kHz = 0x0002,

		/// <summary>
		/// External timebase.
		/// </summary>
		External = 0x0003,
	};

	/// <summary>
	/// CITriggerType
	/// </summary>
	public enum CITriggerType
	{

		/// <summary>
		/// Trigger codes for counter input. Soft is 1 and Digital is 2, the reverse of
		/// AITriggerType's order.
		/// </summary>
		Immediate = 0x0000,

		/// <summary>
		/// Digital trigger.
		/// </summary>
		Digital = 0x0002,

		/// <summary>
		/// Software trigger.
		/// </summary>
		Soft = 0x0001,
	};

	/// <summary>
	/// CIType
	/// special
	/// </summary>
	public enum CIType
	{

		/// <summary>
		/// 便捷计数
		/// </summary>
		EdgeCounting = 0x0000,

		/// <summary>
		/// Period measurement.
		/// </summary>
		Period = 0x0001,

		/// <summary>
		/// 频率测量
		/// </summary>
		Frequency = 0x0002,

		/// <summary>
		/// 脉宽测量
		/// </summary>
		Pulse = 0x0003,

		/// <summary>
		/// 脉冲间隔
		/// </summary>
		SemiPeriod = 0x0004,

		/// <summary>
		/// 双脉冲分离
		/// </summary>
		TwoEdgeSeparation = 0x0005,

		/// <summary>
		/// 正交编码器计数
		/// </summary>
		QuadEncoder = 0x0006,
        /// <summary>
        /// 双脉冲编码器计数
        /// </summary>
        TwoPulseEncoder = 0x0007,
	};

	/// <summary>
	/// CODigitalEdgeTriggerEdge
	/// </summary>
	public enum CODigitalTriggerEdge
	{

		/// <summary>
		/// Edge codes for counter output triggers. They match the other edge enums.
		/// </summary>
		Rising = 0x0000,

		/// <summary>
		/// Falling edge.
		/// </summary>
		Falling = 0x0001,
	};

	/// <summary>
	/// CODigitalTriggerSource
	/// </summary>
	public enum CODigitalTriggerSource
	{
		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0010,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0011,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x0012,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x0013,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x0014,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x0015,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x0016,

		/// <summary>
		/// PFI 7. The PFI and PXI codes are the same as in the other trigger source enums. The CO
		/// start entries reuse the CI start values, so ToString on those values may return either
		/// name.
		/// </summary>
		PFI7 = 0x0017,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0018,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0019,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x001a,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x001b,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x001c,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x001d,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x001e,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x001f,

		/// <summary>
		/// PXITrig0
		/// </summary>
		PXI_Trig0 = 0x0008,

		/// <summary>
		/// PXITrig1
		/// </summary>
		PXI_Trig1 = 0x0009,

		/// <summary>
		/// PXITrig2
		/// </summary>
		PXI_Trig2 = 0x000A,

		/// <summary>
		/// PXITrig3
		/// </summary>
		PXI_Trig3 = 0x000B,

		/// <summary>
		/// PXITrig4
		/// </summary>
		PXI_Trig4 = 0x000C,

		/// <summary>
		/// PXITrig5
		/// </summary>
		PXI_Trig5 = 0x000D,

		/// <summary>
		/// PXITrig6
		/// </summary>
		PXI_Trig6 = 0x000E,

		/// <summary>
		/// PXITrig7
		/// </summary>
		PXI_Trig7 = 0x000F,

		/// <summary>
		/// AI_START
		/// </summary>
		AI_StartTrig = 0x0004,

		/// <summary>
		/// AI_REF
		/// </summary>
		AI_ReferenceTrig = 0x0006,

		/// <summary>
		/// CI0_START
		/// </summary>
		CI_0_StartTrig = 0x0027,

        /// <summary>
        /// CI1_START
        /// </summary>
        CI_1_StartTrig = 0x002B,

        /// <summary>
        /// CO0_START
        /// </summary>
        CO_0_StartTrig = 0x0027,

        /// <summary>
        /// CO1_START
        /// </summary>
        CO_1_StartTrig = 0x002B,

        /// <summary>
        /// CI0_Output
        /// </summary>
        CI_0_OutPut = 0x0026,

        /// <summary>
        /// CI1_Output
        /// </summary>
        CI_1_OutPut = 0x002A,
	};

	/// <summary>
	/// CIIdelState
	/// </summary>
	public enum COIdleState
	{

		/// <summary>
		/// HighLevel is 1 and LowLevel is 0, which is the same numbering as LevelPolarity and
		/// EdgeCntOunEvtIdleState.
		/// </summary>
		HighLevel = 0x0001,

		/// <summary>
		/// Low idle level.
		/// </summary>
		LowLevel = 0x0000,
	};

	/// <summary>
	/// COMode
	/// </summary>
	public enum COMode
	{

		/// <summary>
		/// 单点输出
		/// </summary>
		Single = 0x0003,

		/// <summary>
		/// 有限点AD采样
		/// </summary>
		Finite = 0x0000,

		/// <summary>
		/// Values do not follow declaration order. Single is 3, so cast by name.
		/// </summary>
		ContinuousNoWrapping = 0x0002,

		/// <summary>
		/// 连续AD采样
		/// </summary>
		ContinuousWrapping = 0x0001,


	};

	/// <summary>
	/// COPulseType
	/// </summary>
	public enum COPulseType
	{

		/// <summary>
		/// Pulse type codes for counter output.
		/// </summary>
		DutyCycleFrequency = 0x0000,

		/// <summary>
		/// High and low time.
		/// </summary>
		HighLowTime = 0x0001,

		/// <summary>
		/// High and low tick counts.
		/// </summary>
		HighLowTick = 0x0002,
	};

	/// <summary>
	/// COSignalExportSource
	/// </summary>
	public enum COSignalExportSource
	{
		/// <summary>
		/// Export source codes for counter output.
		/// </summary>
		StartTrig = 0x0000,

		/// <summary>
		/// Output export.
		/// </summary>
		Output = 0x0001,
	};

	/// <summary>
	/// COTimebaseSource
	/// </summary>
	public enum COTimebaseSource
	{

		/// <summary>
		/// Timebase codes. They match CITimebaseSource.
		/// </summary>
		Internal100MHz = 0x0000,

		/// <summary>
		/// 5 MHz timebase.
		/// </summary>
		Internal5MHz = 0x0001,

		/// <summary>
		/// 100 kHz timebase.
		/// </summary>
		Internal100kHz = 0x0002,

		/// <summary>
		/// External timebase.
		/// </summary>
		External = 0x0003,
	};

	/// <summary>
	/// COTriggerType
	/// </summary>
	public enum COTriggerType
	{

		/// <summary>
		/// Soft is 1 and Digital is 2, the same as CITriggerType.
		/// </summary>
		Immediate = 0x0000,

		/// <summary>
		/// Digital trigger.
		/// </summary>
		Digital = 0x0002,

		/// <summary>
		/// Software trigger.
		/// </summary>
		Soft = 0x0001,
	};

	/// <summary>
	/// ClockTerminal
	/// </summary>

	public enum ClockTerminal
    {

		/// <summary> 
		/// PFI 0
		/// </summary>
		PFI0 = 0x0010,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0011,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x0012,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x0013,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x0014,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x0015,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x0016,

		/// <summary>
		/// PFI 7
		/// </summary>
		PFI7 = 0x0017,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0018,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0019,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x001A,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x001B,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x001C,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x001d,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x001e,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x001f,

		/// <summary>
		/// PXI_Trig_0
		/// </summary>
		PXI_Trig0 = 0x0008,

		/// <summary>
		/// PXI_Trig_1
		/// </summary>
		PXI_Trig1 = 0x0009,

		/// <summary>
		/// PXI_Trig_2
		/// </summary>
		PXI_Trig2 = 0x000A,

		/// <summary>
		/// PXI_Trig_3
		/// </summary>
		PXI_Trig3 = 0x000B,

		/// <summary>
		/// PXI_Trig_4
		/// </summary>
		PXI_Trig4 = 0x000C,

		/// <summary>
		/// PXI_Trig_5
		/// </summary>
		PXI_Trig5 = 0x000D,

		/// <summary>
		/// PXI_Trig_6
		/// </summary>
		PXI_Trig6 = 0x000E,

		/// <summary>
		/// PXI_Trig_7
		/// </summary>
		PXI_Trig7 = 0x000F,

        /// <summary>
        /// AI内部时钟
        /// </summary>
        AI_SampleClock = 0x0001,

		/// <summary>
		/// CI0采样时钟
		/// </summary>
		CI0_SampleClock = 0x0025,

        /// <summary>
        /// CI1采样时钟
        /// </summary>
        CI1_SampleClock = 0x0029,

        /// <summary>
        /// CO0输出时钟
        /// </summary>
        CO0_Output = 0x0026,

        /// <summary>
        /// CO1输出时钟
        /// </summary>
        CO1_Output = 0x002A,

    };

	/// <summary>
	/// 计数方向类型
	/// </summary>	
	public enum CountDirection
	{
		/// <summary>
		/// 向上计数
		/// </summary>
		Up = 0,

		/// <summary>
		/// 向下计数
		/// </summary>
		Down = 1,

		/// <summary>
		/// 由外部设置确定计数方向
		/// </summary>
		External = 2,
	}

	/// <summary>
	/// 计数通道附带属性
	/// </summary>
	internal enum CounterInterface
	{
		/// <summary>
		/// 计数源
		/// </summary>
		Source = 0,

		/// <summary>
		/// 门控
		/// </summary>
		Gate,

		/// <summary>
		/// 辅助信号
		/// </summary>
		Aux,

		/// <summary>
		/// 采样时钟
		/// </summary>
		SampleClock,

		/// <summary>
		/// 计数输出端
		/// </summary>
		Out
	}

	/// <summary>
	/// EdgeCntOunEvtIdleState 枚举类型定义
	/// </summary>

	public enum EdgeCntOunEvtIdleState
	{
		/// <summary>
		/// 低电平
		/// </summary>
		LowLevel = 0,

		/// <summary>
		/// 高电平
		/// </summary>
		HighLevel				
	};
	/// <summary>
	/// EdgeType
	/// </summary>
	public enum EdgeType
	{

		/// <summary>
		/// 上升沿
		/// </summary>
		Rising = 0x00000000,

		/// <summary>
		/// 下降沿
		/// </summary>
		Falling = 0x00000001,

		/// <summary>
		/// 任意边沿
		/// </summary>
		Any = 0x00000002,
	};

    /// <summary>
    /// This enum has a single member, with the value 1.
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        /// <summary>
        /// PXIe Clk100 
        /// </summary>
        PXIe_Clk100 = 0x00000001,
    }

	/// <summary>
	/// FileFormat
	/// </summary>
	public enum FileFormat
	{
		/// <summary> 
		/// 仅保存数据二进制文件
		/// </summary>
		Bin = 0x00000000,
	};

	/// <summary>
	/// SPOInputTerminal
	/// </summary>
	public enum IOTerminal
	{

		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0008,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0009,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x000A,

        /// <summary>
        /// PFI 3
        /// </summary>
        PFI3 = 0x000B,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x000C,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x000D,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x000E,
		
        /// <summary>
        /// PFI 7
        /// </summary>
        PFI7 = 0x000F,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0010,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0011,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x0012,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x0013,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x0014,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x0015,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x0016,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x0017,

		/// <summary>
		/// PXI_Trig0
		/// </summary>
		PXI_Trig0 = 0x0000,

		/// <summary>
		/// PXI_Trig1
		/// </summary>
		PXI_Trig1 = 0x0001,

		/// <summary>
		/// PXI_Trig2
		/// </summary>
		PXI_Trig2 = 0x0002,

		/// <summary>
		/// PXI_Trig3
		/// </summary>
		PXI_Trig3 = 0x0003,

		/// <summary>
		/// PXI_Trig4
		/// </summary>
		PXI_Trig4 = 0x0004,

		/// <summary>
		/// PXI_Trig5
		/// </summary>
		PXI_Trig5 = 0x0005,

		/// <summary>
		/// PXI_Trig6
		/// </summary>
		PXI_Trig6 = 0x0006,

		/// <summary>
		/// PXI_Trig7
		/// </summary>
		PXI_Trig7 = 0x0007,
	};

    /// <summary> 
    /// InputTerminal
    /// </summary>
    public enum InputTerminal
    {
		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0010,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0011,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x0012,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x0013,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x0014,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x0015,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x0016,

		/// <summary>
		/// PFI 7
		/// </summary>
		PFI7 = 0x0017,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0018,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0019,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x001A,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x001B,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x001C,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x001d,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x001e,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x001f,

		/// <summary>
		/// PXI_Trig0
		/// </summary>
		PXI_Trig0 = 0x0008,

		/// <summary>
		/// PXI_Trig1
		/// </summary>
		PXI_Trig1 = 0x0009,

		/// <summary>
		/// PXI_Trig2
		/// </summary>
		PXI_Trig2 = 0x000A,

		/// <summary>
		/// PXI_Trig3
		/// </summary>
		PXI_Trig3 = 0x000B,

		/// <summary>
		/// PXI_Trig4
		/// </summary>
		PXI_Trig4 = 0x000C,

		/// <summary>
		/// PXI_Trig5
		/// </summary>
		PXI_Trig5 = 0x000D,

		/// <summary>
		/// PXI_Trig6
		/// </summary>
		PXI_Trig6 = 0x000E,

		/// <summary>
		/// PXI_Trig7
		/// </summary>
		PXI_Trig7 = 0x000F,

		/// <summary>
		/// CI0_OUTPUT
		/// </summary>
		CI_0_OutPut = 0x0026,

		/// <summary>
		/// CI1_OUTPUT
		/// </summary>
		CI_1_OutPut = 0x002A,

		/// <summary>
		/// 100M时基
		/// </summary>
		Timebase_100MHz = 0x002e,

		/// <summary>
		/// 5M时基
		/// </summary>
		Timebase_5MHz = 0x002f,

		/// <summary>
		/// 100K时基
		/// </summary>
		Timebase_100kHz = 0x0030,
    };

	/// <summary>
	/// Exception handling enumeration definitions, compatible with all modules
	/// </summary>
	public enum JYDriverExceptionPublic
	{
		/// <summary>
		/// 未知错误
		/// </summary>
		UnKnown = 0,

		/// <summary>
		/// 初始化错误
		/// </summary>
		InitializeFailed = -10000,

		/// <summary>
		/// 超时
		/// </summary>
		TimeOut = -10001,

		/// <summary>
		/// 参数错误
		/// </summary>
		ErrorParam = -10002,

		/// <summary>
		/// All codes here are negative, except UnKnown, which is 0. Note that NoError is -10037,
		/// not 0, so it is a different value from the native NoError code that the task classes
		/// compare against.
		/// </summary>
		IncorrectCallOrder = -10003,


		/// <summary>
		/// 不能调用该方法
		/// </summary>
		CannotCall = -10004,

		/// <summary>
		/// 用户数据缓冲区发生错误
		/// </summary>
		UserBufferError = -10005,

		/// <summary>
		/// 数据向上溢出
		/// </summary>
		BufferOverflow = -10006,

        /// <summary>
        /// 数据向下溢出
        /// </summary>
		BufferDownflow = -10007,

        /// <summary>
        /// 任务资源被占用
        /// </summary>
		HardwareResourceReserved = -10008,

        /// <summary>
        /// AI任务已经启动
        /// </summary>
		aiIsStart = -10009,

        /// <summary>
        /// 量程选择错误
        /// </summary>
		RangeError = -10010,

        /// <summary>
        /// 配置接线方式有误
        /// </summary>
		terminalCfgError = -10011,

        /// <summary>
        /// 通道添加失败
        /// </summary>
		AddChnIdError = -10012,

        /// <summary>
        /// 连续通道添加失败
        /// </summary>
		AddChnIdsError = -10013,

        /// <summary>
        /// 模式选择错误
        /// </summary>
		IncorrectModeChoose = -10014,

        /// <summary>
        /// 数据缓冲区大小错误
        /// </summary>
		RawDataLenError = -10015,

        /// <summary>
        /// 采样个数错误
        /// </summary>
		ErrorSamplesperChannel = -10016,

        /// <summary>
        /// 用户数据缓冲区大小错误
        /// </summary>
		UserBufferLenError = -10017,

        /// <summary>
        /// 底层错误
        /// </summary>
		adlinkErr = -10018,

        /// <summary>
        /// 配置双缓冲错误
        /// </summary>
		ConfigDoubleBufferError = -10019,

        /// <summary>
        /// 采样个数错误
        /// </summary>
		samplesPerChannelError = -10020,

        /// <summary>
        /// 采样溢出
        /// </summary>
		SampleOver = -10021,

		/// <summary>
		/// Call order error for the analog output task.
		/// </summary>
		AOIncorrectCallOrder = -10022,

		/// <summary>
		/// AO任务已经启动
		/// </summary>
		AOIsStart = -10023,

        /// <summary>
        /// 更新速率错误
        /// </summary>
		ErrorSampleToUpdate = -10024,


		/// <summary>
		/// AO用户缓冲区错误
		/// </summary>
		AOUserBufferError = -10025,


		/// <summary>
		/// Call order error for writes.
		/// </summary>
		IncorrectWriteCallOrder = -10026,

        /// <summary>
        ///写 方式不一致
        /// </summary>
		IncorrectWriteUseBuff = -10027,

        /// <summary>
        /// 计数通道选择错误
        /// </summary>
		CountChanlIdError = -10028,

        /// <summary>
        /// CI任务未启动
        /// </summary>
		CINotStart = -10029,

        /// <summary>
        /// 实时测量发生在单盲模式中
        /// </summary>
		CannotCallReadMeasure = -10030,

        /// <summary>
        /// 时基速率和外部时钟不一致
        /// </summary>
		ExternalClockRateError = -10031,

        /// <summary>
        /// 配置数字线错误
        /// </summary>
		DIOConfigError = -10032,

        /// <summary>
        /// CO任务未启动
        /// </summary>
		CONotStart = -10033,



        /// <summary>
        /// DIO添加线序号错误
        /// </summary>
		LineNumError = -10034,
		
        /// <summary>
        /// DI数据缓冲区大小错误
        /// </summary>
		DIBitLenError = -10035,

        /// <summary>
        /// DO输出线序号错误
        /// </summary>
		DOLineNumError = -10036,

        /// <summary>
        /// 没有错误
        /// </summary>
		NoError = -10037,

        /// <summary>
        /// 连续采集配置失败
        /// </summary>
		ConfigContAcqError = -10038,

        /// <summary>
        /// 内部通信错误
        /// </summary>
		InterError = -10039,

        /// <summary>
        /// 库函数错误
        /// </summary>
		CallError = -10040,

		/// <summary>
		/// Invalid signal export destination.
		/// </summary>
		SignalExportDestinationInvalid = -10041,

		/// <summary>
		/// Invalid parameter. This is a separate code from ErrorParam.
		/// </summary>
		InvalidParameter = -10042,

    };

   /// <summary>
   /// 日志输出级别
   /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// DEBUG级别
        /// </summary>
        DEBUG = 0,

        /// <summary>
        /// INFO级别
        /// </summary>
        INFO = 1,

        /// <summary>
        /// WARN级别
        /// </summary>
        WARN = 2,

        /// <summary>
        /// ERROR级别
        /// </summary>
        ERROR=3,

        /// <summary>
        /// FATAL级别
        /// </summary>
        FATAL=4
    }

	/// <summary>
	/// LevelPolarity
	/// </summary>
	public enum LevelPolarity
	{

		/// <summary>
		/// Level codes. None is 2.
		/// </summary>
		LowLevel = 0x0000,

		/// <summary>
		/// High level.
		/// </summary>
		HighLevel = 0x0001,

		/// <summary>
		/// No polarity.
		/// </summary>
		None = 0x0002,
	};

	/// <summary>
	/// QuadEncodingType
	/// </summary>
	public enum QuadEncodingType
	{

		/// <summary>
		/// Quadrature encoding codes. X1 is 0, X2 is 1 and X4 is 2, so the value is not the
		/// multiplier.
		/// </summary>
		X1 = 0x0000,

		/// <summary>
		/// X2 decoding.
		/// </summary>
		X2 = 0x0001,

		/// <summary>
		/// X4 decoding.
		/// </summary>
		X4 = 0x0002,
	};

	/// <summary>
	/// RecordMode
	/// </summary>
	public enum RecordMode	
	{

		/// <summary>
		/// Record mode codes.
		/// </summary>
		Finite = 0x0000,

		/// <summary>
		/// Infinite recording.
		/// </summary>
		Infinite = 0x0001,
	};

	/// <summary>
	/// ReferenceClockSource
	/// </summary>
	public enum ReferenceClockSource
	{

		/// <summary>
		/// Reference clock source codes.
		/// </summary>
		Internal = 0x0000,

		/// <summary>
		/// External reference clock.
		/// </summary>
		External = 0x0001,
	};

	/// <summary>
	/// 数字信号导出目的地址
	/// </summary>
	public enum SignalExportDestination
	{
		/// <summary>
		/// PFI 0
		/// </summary>
		PFI0 = 0x0008,

		/// <summary>
		/// PFI 1
		/// </summary>
		PFI1 = 0x0009,

		/// <summary>
		/// PFI 2
		/// </summary>
		PFI2 = 0x000A,

		/// <summary>
		/// PFI 3
		/// </summary>
		PFI3 = 0x000B,

		/// <summary>
		/// PFI 4
		/// </summary>
		PFI4 = 0x000C,

		/// <summary>
		/// PFI 5
		/// </summary>
		PFI5 = 0x000D,

		/// <summary>
		/// PFI 6
		/// </summary>
		PFI6 = 0x000E,

		/// <summary>
		/// PFI 7
		/// </summary>
		PFI7 = 0x000F,

		/// <summary>
		/// PFI 8
		/// </summary>
		PFI8 = 0x0010,

		/// <summary>
		/// PFI 9
		/// </summary>
		PFI9 = 0x0011,

		/// <summary>
		/// PFI 10
		/// </summary>
		PFI10 = 0x0012,

		/// <summary>
		/// PFI 11
		/// </summary>
		PFI11 = 0x0013,

		/// <summary>
		/// PFI 12
		/// </summary>
		PFI12 = 0x0014,

		/// <summary>
		/// PFI 13
		/// </summary>
		PFI13 = 0x0015,

		/// <summary>
		/// PFI 14
		/// </summary>
		PFI14 = 0x0016,

		/// <summary>
		/// PFI 15
		/// </summary>
		PFI15 = 0x0017,

		/// <summary>
		/// PXITrig0
		/// </summary>
		PXI_Trig0 = 0x0000,

		/// <summary>
		/// PXITrig1
		/// </summary>
		PXI_Trig1 = 0x0001,

		/// <summary>
		/// PXITrig2
		/// </summary>
		PXI_Trig2 = 0x0002,

		/// <summary>
		/// PXITrig3
		/// </summary>
		PXI_Trig3 = 0x0003,

		/// <summary>
		/// PXITrig4
		/// </summary>
		PXI_Trig4 = 0x0004,

		/// <summary>
		/// PXITrig5
		/// </summary>
		PXI_Trig5 = 0x0005,

		/// <summary>
		/// PXITrig6
		/// </summary>
		PXI_Trig6 = 0x0006,

		/// <summary>
		/// PXITrig7
		/// </summary>
		PXI_Trig7 = 0x0007,
	};

	/// <summary>
	/// 同步脉冲布线开关选择
	/// </summary>
	public enum SyncPulseRouting
	{
		/// <summary>
		/// -1 means no routing. The PXI codes are 8 to 15, matching the PXI codes in the trigger
		/// source enums but not in IOTerminal or SignalExportDestination, where PXI trigger lines
		/// are 0 to 7.
		/// </summary>
		NONE = -1, 
		PXI_Trig0 =8,
		PXI_Trig1 =9,
		PXI_Trig2 =10,
		PXI_Trig3 =11,
		PXI_Trig4 =12,
		PXI_Trig5 =13,
		PXI_Trig6 =14,
		PXI_Trig7 =15,
	};
	
	/// <summary>
	/// SyncTopology
	/// </summary>
	public enum SyncTopology
	{

		/// <summary>
		/// 独立模式
		/// </summary>
		Independent = 0x0000,

		/// <summary>
		/// Sync topology codes.
		/// </summary>
		Master = 0x0001,

		/// <summary>
		/// Slave topology.
		/// </summary>
		Slave = 0x0002,
	};

	/// <summary>
	/// Same values as SyncPulseRouting, with -1 for no routing and 8 to 15 for the PXI trigger
	/// lines.
	/// </summary>
	public enum SyncTriggerRouting
	{
		NONE = -1,
		PXI_Trig0 = 8,
		PXI_Trig1 = 9,
		PXI_Trig2 = 10,
		PXI_Trig3 = 11,
		PXI_Trig4 = 12,
		PXI_Trig5 = 13,
		PXI_Trig6 = 14,
		PXI_Trig7 = 15,
	}
}
