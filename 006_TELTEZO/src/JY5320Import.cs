/*
 * Declares managed bindings for a native data-acquisition driver. Integer constants name the
 * modes, trigger sources, routing signals and terminals. Static extern entry points all load from
 * the one library file named below and use the Cdecl calling convention. A caller gets a device
 * handle from an Open call, passes that IntPtr as the first argument of each later call, and gives
 * it back through TELTEZO_Close. Calls are grouped by subsystem: AI, DI, DO, CI and CO. The CI and
 * CO calls also take a channel number. Each extern returns an int status. Data comes back through
 * out parameters or through arrays the caller allocates, whose lengths are passed as separate
 * arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace TELTEZO
{
    /// <summary>
    /// Holds only constants and static extern declarations and has no instance state, so everything
    /// is used through the class name. It has no access modifier, so it is internal and only this
    /// assembly can reach the driver through it.
    /// </summary>
    class JY5320Import
    {
        //AI
        public const int TELTEZO_AI_BandWidth_25K = 0;//25KHz带宽,校准普通模式下可选择单通道采样频率的最大值为5MHz
        /// <summary>
        /// The bandwidth values are passed per channel through the bandwidth array of
        /// TELTEZO_AI_EnableChannel, one entry for each enabled channel.
        /// </summary>
        public const int TELTEZO_AI_BandWidth_220K = 1;//220KHz带宽,但采样率一直保持为1MHz,双通道DS模式为200kHz,模式调节有效
        ////AI相关
        public const int TELTEZO_AI_Finite = 0; //Task为有限模式
        /// <summary>
        /// These are the task mode values for TELTEZO_AI_SetMode, which takes a uint. The int
        /// constants pass without a cast because C# implicitly converts an in-range constant int to
        /// uint. TELTEZO_SetDeviceReferenceClock relies on the same rule.
        /// </summary>
        public const int TELTEZO_AI_Continuous = 1; //Task为连续模式
        public const int TELTEZO_AI_Single = 2; //只采一点
        //时钟源
        public const int TELTEZO_AI_InternalClock = 0; //采样时钟源为本地时钟
        /// <summary>
        /// Choosing the external clock goes with the externalClockRate argument of
        /// TELTEZO_AI_SetSampleClock.
        /// </summary>
        public const int TELTEZO_AI_ExternalClock = 1; //采样时钟源为外部时钟

        //DI
        ////DI相关
        public const int TELTEZO_DI_Finite = 0; //Task为有限模式
        /// <summary>
        /// The DI task modes use the same 0, 1, 2 numbering as the AI set.
        /// </summary>
        public const int TELTEZO_DI_Continuous = 1; //Task为连续模式
        public const int TELTEZO_DI_Single = 2; //只采一点

        //DO
        ////DO相关
        public const int TELTEZO_DO_Finite = 0; //Task为有限模式
        /// <summary>
        /// The DO set splits continuous output into wrapping (1) and non-wrapping (2), which pushes
        /// single-point output to 3. Code that reuses the AI or DI single value 2 here selects
        /// non-wrapping continuous output instead.
        /// </summary>
        public const int TELTEZO_DO_ContinuousWrapping = 1; //Task为循环回绕连续模式
        public const int TELTEZO_DO_ContinuousNoWrapping = 2; //Task为不循环回绕模式
        public const int TELTEZO_DO_Single = 3;	//只输出一点



        ////AI有关 双通道DS
        public const int TELTEZO_1M_18Bit = 0; //1MS/s 18Bit
        public const int TELTEZO_1M_16Bit = 1; //1MS/s 16Bit
        public const int TELTEZO_200K_16Bit = 2; //200KS/s 16Bit

        ////AI有关  单通道
        public const int TELTEZO_32CH = 0; //32路模拟量输入
        public const int TELTEZO_16CH = 1; //16路模拟量输入


        ////TELTEZO_SetDeviceReferenceClock相关 时基
        public const int ReferenceOnboard_25M = 0;//25M时基
        /// <summary>
        /// Passed as the uint timeBaseSource of TELTEZO_SetDeviceReferenceClock.
        /// </summary>
        public const int ReferencePXIeCLK_100M = 1;//100M时基

        ////////AI触发方式
        public const int TELTEZO_TriggerType_Immediately = 0; //立即采样
        /// <summary>
        /// These are the AI trigger-type codes passed as the int triggerType of
        /// TELTEZO_AI_SetStartTriggerType. TELTEZO_AI_SetReferenceTriggerType takes an int of the
        /// same shape. Digital is 1 in this set, which differs from the counter set further down.
        /// </summary>
        public const int TELTEZO_TriggerType_Digital = 1; //数字触发方式
        public const int TELTEZO_TriggerType_Analog = 2;//模拟触发方式
        public const int TELTEZO_TriggerType_Soft = 3;//软触发方式

        //数字触发沿有关
        public const int TELTEZO_DigitalTriggerEdge_Rising = 0; //上升沿有效
        /// <summary>
        /// Passed as triggerEdge to the SetDigitalStartTrigger calls of AI, CI and CO, and to
        /// TELTEZO_AI_SetDigitalReferenceTrigger.
        /// </summary>
        public const int TELTEZO_DigitalTriggerEdge_Falling = 1; //下降沿有效

        //数字触发源有关
        public const int TELTEZO_DigitalTriggerSource_PXI_0 = 0x0008; //AI/DI/DO/CIO 的PXI_TRIGGER0
        /// <summary>
        /// The eight PXI trigger lines occupy 0x08 to 0x0F, so PXI line n is 0x08 + n. For example,
        /// PXI_5 is 0x0D, which is 13 in decimal.
        /// </summary>
        public const int TELTEZO_DigitalTriggerSource_PXI_1 = 0x0009; //AI/DI/DO/CIO 的PXI_TRIGGER1
        public const int TELTEZO_DigitalTriggerSource_PXI_2 = 0x000A; //AI/DI/DO/CIO 的PXI_TRIGGER2
        public const int TELTEZO_DigitalTriggerSource_PXI_3 = 0x000B; //AI/DI/DO/CIO 的PXI_TRIGGER3
        public const int TELTEZO_DigitalTriggerSource_PXI_4 = 0x000C; //AI/DI/DO/CIO 的PXI_TRIGGER4
        public const int TELTEZO_DigitalTriggerSource_PXI_5 = 0x000D; //AI/DI/DO/CIO 的PXI_TRIGGER5
        public const int TELTEZO_DigitalTriggerSource_PXI_6 = 0x000E; //AI/DI/DO/CIO 的PXI_TRIGGER6
        public const int TELTEZO_DigitalTriggerSource_PXI_7 = 0x000F; //AI/DI/DO/CIO 的PXI_TRIGGER7

        /// <summary>
        /// The sixteen PFI lines follow at 0x10 to 0x1F, so PFI n is 0x10 + n. For example, PFI_10
        /// is 0x1A, which is 26 in decimal, and the whole source range is 8 to 31.
        /// </summary>
        public const int TELTEZO_DigitalTriggerSource_PFI_0 = 0x0010; //AI/DI/DO/CIO 的PFI_0
        public const int TELTEZO_DigitalTriggerSource_PFI_1 = 0x0011; //AI/DI/DO/CIO 的PFI_1
        public const int TELTEZO_DigitalTriggerSource_PFI_2 = 0x0012; //AI/DI/DO/CIO 的PFI_2
        public const int TELTEZO_DigitalTriggerSource_PFI_3 = 0x0013; //AI/DI/DO/CIO 的PFI_3
        public const int TELTEZO_DigitalTriggerSource_PFI_4 = 0x0014; //AI/DI/DO/CIO 的PFI_4
        public const int TELTEZO_DigitalTriggerSource_PFI_5 = 0x0015; //AI/DI/DO/CIO 的PFI_5
        public const int TELTEZO_DigitalTriggerSource_PFI_6 = 0x0016; //AI/DI/DO/CIO 的PFI_6
        public const int TELTEZO_DigitalTriggerSource_PFI_7 = 0x0017; //AI/DI/DO/CIO 的PFI_7
        public const int TELTEZO_DigitalTriggerSource_PFI_8 = 0x0018; //AI/DI/DO/CIO 的PFI_8
        public const int TELTEZO_DigitalTriggerSource_PFI_9 = 0x0019; //AI/DI/DO/CIO 的PFI_9
        public const int TELTEZO_DigitalTriggerSource_PFI_10 = 0x001A; //AI/DI/DO/CIO 的PFI_10
        public const int TELTEZO_DigitalTriggerSource_PFI_11 = 0x001B; //AI/DI/DO/CIO 的PFI_11
        public const int TELTEZO_DigitalTriggerSource_PFI_12 = 0x001C; //AI/DI/DO/CIO 的PFI_12
        public const int TELTEZO_DigitalTriggerSource_PFI_13 = 0x001D; //AI/DI/DO/CIO 的PFI_13
        public const int TELTEZO_DigitalTriggerSource_PFI_14 = 0x001E; //AI/DI/DO/CIO 的PFI_14
        public const int TELTEZO_DigitalTriggerSource_PFI_15 = 0x001F; //AI/DI/DO/CIO 的PFI_15

        //模拟触发类型 和模拟触发模式有关
        public const int TELTEZO_AnalogTriggerCondition_RisingHysteresis = 0;
        /// <summary>
        /// These values go to the triggerCondition argument of the SetAnalog...Trigger calls.
        /// Conditions 0 and 1 are the hysteresis pair and 2 and 3 are the window pair.
        /// </summary>
        public const int TELTEZO_AnaloglTriggerCondition_FallingHysteresis = 1;
        public const int TELTEZO_AnalogTriggerCondition_EnteringWindow = 2;
        public const int TELTEZO_AnaloglTriggerCondition_LeavingWindow = 3;

        public const int TELTEZO_AnalogTriggerType_Hysteresis = 0;
        public const int TELTEZO_AnalogTriggerType_Window = 1;

        //触发输出
        public const int TELTEZO_TriggerOut_PXI_0 = 0;
        /// <summary>
        /// Trigger-output codes are numbered separately from the digital trigger sources above. PXI
        /// line n is n and PFI n is 8 + n, so PFI_5 is 13 here but 0x15 (21) as a source. Value 8
        /// means PFI_0 here but PXI_0 as a source, so a value must not be carried from one set to
        /// the other.
        /// </summary>
        public const int TELTEZO_TriggerOut_PXI_1 = 1;
        public const int TELTEZO_TriggerOut_PXI_2 = 2;
        public const int TELTEZO_TriggerOut_PXI_3 = 3;
        public const int TELTEZO_TriggerOut_PXI_4 = 4;
        public const int TELTEZO_TriggerOut_PXI_5 = 5;
        public const int TELTEZO_TriggerOut_PXI_6 = 6;
        public const int TELTEZO_TriggerOut_PXI_7 = 7;
        public const int TELTEZO_DigitalTriggerOut_PFI_0 = 8;
        public const int TELTEZO_DigitalTriggerOut_PFI_1 = 9;
        public const int TELTEZO_DigitalTriggerOut_PFI_2 = 10;
        public const int TELTEZO_DigitalTriggerOut_PFI_3 = 11;
        public const int TELTEZO_DigitalTriggerOut_PFI_4 = 12;
        public const int TELTEZO_DigitalTriggerOut_PFI_5 = 13;
        public const int TELTEZO_DigitalTriggerOut_PFI_6 = 14;
        public const int TELTEZO_DigitalTriggerOut_PFI_7 = 15;
        public const int TELTEZO_DigitalTriggerOut_PFI_8 = 16;
        public const int TELTEZO_DigitalTriggerOut_PFI_9 = 17;
        public const int TELTEZO_DigitalTriggerOut_PFI_10 = 18;
        public const int TELTEZO_DigitalTriggerOut_PFI_11 = 19;
        public const int TELTEZO_DigitalTriggerOut_PFI_12 = 20;
        public const int TELTEZO_DigitalTriggerOut_PFI_13 = 21;
        public const int TELTEZO_DigitalTriggerOut_PFI_14 = 22;
        public const int TELTEZO_DigitalTriggerOut_PFI_15 = 23;

        //触发路由有关  源和目的应指示信号
        public const int TELTEZO_RM_IN_RX_AI_START_TRIGGER_OUT = 4;
        /// <summary>
        /// These are the routing signal codes for TELTEZO_SignalRouting. The RM_IN names are
        /// written for its sourceSignal argument and the RM_OUT names for its distination argument.
        /// </summary>
        public const int TELTEZO_RM_IN_RX_AI_REF_TRIGGER_OUT = 6;
        public const int TELTEZO_RM_IN_RX_AI_AD_TRIGGER_OUT = 36;
        public const int TELTEZO_RM_IN_RX_AI_END_OF_RECORD = 14;
        public const int TELTEZO_RM_IN_RX_AI_END_OF_ACQUISITION = 15;
        public const int TELTEZO_RM_IN_RX_DI_START_TRIGGER_OUT = 48;
        public const int TELTEZO_RM_IN_RX_DI_REF_TRIGGER_OUT = 49;
        public const int TELTEZO_RM_IN_RX_DI_AD_TRIGGER_OUT = 50;
        public const int TELTEZO_RM_IN_TX_DO_START_TRIGGER_OUT = 51;
        public const int TELTEZO_RM_IN_TX_DO_GENERATION_DONE = 52;
        public const int TELTEZO_RM_IN_ANALOG_TRIGGER_OUT = 55;
        /// <summary>
        /// This shares the value 36 with TELTEZO_RM_IN_RX_AI_AD_TRIGGER_OUT, so the driver cannot
        /// tell them apart by value.
        /// </summary>
        public const int TELTEZO_RM_IN_CLOCK_MANAGER_MASTER_TRIGGER_OUT = 36;
        /// <summary>
        /// Destination numbers overlap the source numbers above, so a code's meaning depends on the
        /// argument position it is passed in. For example, 14 is AI end-of-record as a source but
        /// the DI reference trigger input as a destination, and 13 and 15 overlap the same way.
        /// </summary>
        public const int TELTEZO_RM_OUT_RX_AI_START_TRIGGER_IN = 25;
        public const int TELTEZO_RM_OUT_RX_AI_REF_TRIGGER_IN = 26;
        public const int TELTEZO_RM_OUT_RX_AI_AD_TRIGGER_IN = 10;
        public const int TELTEZO_RM_OUT_RX_DI_START_TRIGGER_IN = 13;
        public const int TELTEZO_RM_OUT_RX_DI_REF_TRIGGER_IN = 14;
        public const int TELTEZO_RM_OUT_RX_DI_AD_TRIGGER_IN = 15;
        public const int TELTEZO_RM_IN_TX_DO_START_TRIGGER_IN = 32;
        public const int TELTEZO_RM_IN_PARALLEL_DI_EXT_CLK = 33;
        public const int TELTEZO_RM_OUT_PARALLEL_DO_EXT_CLK = 34;
        public const int TELTEZO_RM_OUT_CLOCK_MANAGER_TRIGGER_IN = 28;
        public const int JT5310_AI_CONTROL_EXT_CLK = 24;


        //CIO有关 共用
        //时钟类型
        public const int TELTEZO_CIO_100MHz = 46;
        public const int TELTEZO_CIO_5MHz = 47;
        public const int TELTEZO_CIO_100kHz = 48;
        //5368 CIO 端口
        //触发及时钟
        public const int TELTEZO_AI_StartTrig = 4;
        /// <summary>
        /// TELTEZO_AI_StartTrig (4) has the same value as TELTEZO_RM_IN_RX_AI_START_TRIGGER_OUT.
        /// TELTEZO_AI_ReferenceTrig (6) has the same value as TELTEZO_RM_IN_RX_AI_REF_TRIGGER_OUT.
        /// </summary>
        public const int TELTEZO_AI_ReferenceTrig = 6;
        public const int TELTEZO_CIO0_StartTrig = 39;
        public const int TELTEZO_CIO1_StartTrig = 43;
        public const int TELTEZO_AI_SampleClock = 1;
        /// <summary>
        /// Each counter 1 code is the matching counter 0 code plus 4: sample clock 37 becomes 41,
        /// output 38 becomes 42 and start trigger 39 becomes 43. Code that handles both channels
        /// can therefore derive one from the other.
        /// </summary>
        public const int TELTEZO_CI0_SampleClock = 37;
        public const int TELTEZO_CI1_SampleClock = 41;

        //输出结果
        public const int TELTEZO_CO_0_Output = 38;
        public const int TELTEZO_CO_1_Output = 42;


        //CIO相关 五种工作模式
        public const int TELTEZO_CI_EdgeCount = 0;
        /// <summary>
        /// These are values 0 to 8 for the int mode argument of TELTEZO_CI_SetMode: edge counting,
        /// four measurement kinds and four encoder forms.
        /// </summary>
        public const int TELTEZO_CI_Measure_FrequencyOrPeriod = 1;
        public const int TELTEZO_CI_Measure_PulseWidth = 2;
        public const int TELTEZO_CI_Measure_SemiPeriod = 3;
        public const int TELTEZO_CI_Measure_EdgeSeparation = 4;
        public const int TELTEZO_CI_EncoderX1 = 5;
        public const int TELTEZO_CI_EncoderX2 = 6;
        public const int TELTEZO_CI_EncoderX4 = 7;
        public const int TELTEZO_CI_EncoderTwoPulse = 8;

        //TELTEZO_CIO_SetStartTriggerType相关 触发方式
        public const int TELTEZO_CIO_Immediately = 0;//立即启动
        /// <summary>
        /// Soft is 1 in this set but 3 in the AI trigger-type set. Immediately is 0 in both, which
        /// is the only code the two sets share.
        /// </summary>
        public const int TELTEZO_CIO_Soft = 1;//软件触发启动
        /// <summary>
        /// Used for TELTEZO_CIO_SetStartTriggerType style calls on CI and CO channels; digital
        /// here is 2, unlike the AI set where it is 1.
        /// </summary>
        public const int TELTEZO_CIO_Digital = 2;//数字触发启动

        //TELTEZO_CI_SetCounterParament 上限和下限计数方式
        public const int TELTEZO_CI_Count_Up = 0; //加上限方式
        public const int TELTEZO_CI_Count_Down = 1; //加下限方式
        /// <summary>
        /// Passed as countDirection to TELTEZO_CI_SetCounterParament.
        /// </summary>
        public const int TELTEZO_CI_Count_External = 2; //加外部输入

        //TELTEZO_CI_SetTimeBase 时基源
        public const int TELTEZO_CI_ImplicitClock = 0; //隐式定时
        /// <summary>
        /// These are the choices for the int timeBase argument of TELTEZO_CI_SetTimeBase, and
        /// TELTEZO_CO_SetTimeBase takes the same parameter shape. Both calls always take
        /// externalTimebaseFre and return actualTimebaseFre, whichever source is chosen.
        /// </summary>
        public const int TELTEZO_CI_InternalClock = 1; //内部时基
        public const int TELTEZO_CI_ExternalClock = 2; //外部输入

        //TELTEZO_CI_SetPauseTriggerLevel 暂停触发有效电平
        public const int TELTEZO_LowLevel = 0; //低电平有效
        /// <summary>
        /// These are the values for pauseTriggerActiveLevel in TELTEZO_CI_SetPauseTriggerLevel.
        /// That call also takes a separate bool enable.
        /// </summary>
        public const int TELTEZO_HighLevel = 1; //高电平有效
        
        //主从模式相关
        public const int TELTEZO_Independent = 0;//独立卡
        public const int TELTEZO_MASTER = 1;//主卡
        /// <summary>
        /// Slave is 3, not 2; pass these exact values to TELTEZO_SetDeviceProperty.
        /// </summary>
        public const int TELTEZO_SLAVE = 3;//从卡

        /// <summary>
        /// Every DllImport below names this constant, so the runtime loads this one file through
        /// its normal native library search the first time any of these calls runs. A missing file
        /// then surfaces as DllNotFoundException, and a missing export as
        /// EntryPointNotFoundException, at that first call rather than when the class loads.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY5320Core.dll";

        /************************General Functions Begin***************************/
        //returns the error type
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_Open(int slotNumber, out IntPtr hDevice);
        /// <summary>
        /// On success hDevice holds the native handle; every other call needs it, and it stays open
        /// until TELTEZO_Close.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_OpenByAliasName(string cardNumber, out IntPtr hDevice);

        /// <summary>
        /// Takes the handle that TELTEZO_Open or TELTEZO_OpenByAliasName wrote to hDevice. The
        /// IntPtr is an opaque value held by the caller, so any copies of it must not be passed to
        /// later calls once this returns.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_Close(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_SetDeviceProperty(IntPtr hDevice, int devicePrepety);

        //信号共享
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_SignalRouting(IntPtr hDevice, int sourceSignal, int distination);

        /// <summary>
        /// Takes only a destination, so a route is undone by passing the same distination value
        /// that was given to TELTEZO_SignalRouting; the source is not needed.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DisconnectSignalRouting(IntPtr hDevice, int distination);

        //返回设备ID
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_GetDeviceID(IntPtr hDevice, out int deviceID);

        /// <summary>
        /// The caller allocates serialNumber. A byte array is blittable, so it is pinned and passed
        /// as a bare pointer with no size, and it must hold at least length bytes. The C# compiler
        /// inserts the default of 10 at each call site that omits the argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);

        //设备运行时时钟源选择
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_SetDeviceReferenceClock(IntPtr hDevice, uint timeBaseSource);

        //设置LED
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_SetDeviceStatusLed(IntPtr hDevice, bool enable, uint frequency);
        /*************************General Functions End****************************/


        /************************AI Functions Begin********************************/
        //enable the AI channel
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion, int[] bandwidth);
        /// <summary>
        /// C# requires all four arguments, so terminal and externalClockRate are passed even when
        /// clockSource is TELTEZO_AI_InternalClock.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetSampleClock(IntPtr hDevice, int clockSource, int terminal, double externalClockRate);
        /// <summary>
        /// The rate reported in actualSampleRate can differ from the requested sampleRate. Timing
        /// and buffer sizes computed afterwards should use the reported value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);
        /// <summary>
        /// The enable flag is declared as a single byte rather than a bool, so pass 0 or 1
        /// explicitly. The bool parameters elsewhere in this class cross as 4-byte values under
        /// default marshaling.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetDSMode(IntPtr hDevice, byte enable);
        /// <summary>
        /// Uses the same requested and reported pair as TELTEZO_AI_SetSampleRate, with the reported
        /// scan rate returned in actualScanRate.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetScanRate(IntPtr hDevice, double scanRate, out double actualScanRate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetMode(IntPtr hDevice, uint mode);
        /// <summary>
        /// The count is a 32-bit unsigned value, so one call can request at most 4,294,967,295
        /// samples.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetSamplesToAcquire(IntPtr hDevice, uint sampleToAcquire);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_Start(IntPtr hDevice);

        //filling these functions and stopping the AI task
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_Stop(IntPtr hDevice);
        /// <summary>
        /// Reads into a caller-allocated double array that is pinned and passed without its length.
        /// dataLength must therefore not exceed dataBuffer.Length, and only the first
        /// actualReadLength entries should be used afterwards.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadData(IntPtr hDevice, double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// This overload binds to the same export but takes unmanaged memory the caller already
        /// holds, such as a block from Marshal.AllocHGlobal or a pinned GCHandle. The block needs
        /// dataLength doubles of 8 bytes each, so 1000 samples need 8000 bytes.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// The buffer is typed Int16[], so any 16-bit pattern with the top bit set reads back
        /// negative in C#; for example, bits 0xFFFF read as -1. If the values are meant as
        /// unsigned, reinterpret each element as ushort.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadRawData_U16(IntPtr hDevice, Int16[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// This is the 32-bit variant with the same length rule as the 16-bit one, four bytes per
        /// element.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadRawData_U32(IntPtr hDevice, Int32[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// The signature fixes no element width, so the byte size the buffer needs cannot be worked
        /// out from dataLength alone. It has to match the raw element size the caller expects to
        /// receive.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_ReadSinglePoint(IntPtr hDevice, double[] dataBuffer,int channelID);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetStartTriggerType(IntPtr hDevice, int triggerType);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        /// <summary>
        /// highThreshold comes before lowThreshold, and both are doubles, so swapped arguments
        /// still compile. triggerSource is a uint here, while the digital trigger call takes an
        /// int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        /// <summary>
        /// The edge variant takes one threshold instead of a high and low pair.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);
        /// <summary>
        /// This takes the same argument order as the window call: source, condition, then high
        /// threshold before low.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// This is the reference-trigger counterpart of TELTEZO_AI_SetStartTriggerType. The four
        /// reference calls after it match the four start-trigger calls argument for argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        //设置要引擎前的触发数
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SetReTriggerCount(IntPtr hDevice, ulong reTriggerCount);

        //检查FIFO状态
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_CheckBufferStatus(IntPtr hDevice, out ulong avaliableSamples, out ulong tranferSamples, out bool overrun);

        //软触发
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_AI_SendSoftTrigger(IntPtr hDevice, int triggerMode);
        /// <summary>
        /// The bool crosses as a 4-byte Win32 BOOL under default marshaling, so true reaches native
        /// code as 1 and false as 0.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DisableDigitalTriggerDelay(IntPtr hDevice, bool enable);

        //设置关闭AI校准，默认开启（该函数只用一次）
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DisableAICalibration(IntPtr hDevice, bool DisableCalibration);
        /***************************AI Functions End*********************************/

        /******************************DI Functions Begin***************************/
        //enable the DI channel 并行DI不需要使能
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DI_AddLines(IntPtr hDevice, int[] port, uint portNum);
        /// <summary>
        /// This attribute applies to the extern three lines down; the comment between them does not
        /// separate an attribute from its target. readValue is a byte array, so it is pinned and
        /// the callee writes into the caller's array directly.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //write the DI if the DI task type is single point. 单点读数
        public static extern int TELTEZO_DI_ReadSinglePoint(IntPtr hDevice, Byte[] readValue, int portID);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DI_Start(IntPtr hDevice);
        /// <summary>
        /// As with the read call above, this attribute binds to TELTEZO_DI_Stop past the comment.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //filling the DI and stop the DI task
        public static extern int TELTEZO_DI_Stop(IntPtr hDevice);
        /*******************************DI Functions End*****************************/

        /*****************************DO Functions Begin*****************************/
        //enable the DO channel 并行AO不需要调用
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DO_AddLines(IntPtr hDevice, int[] port, uint portNum);
        /// <summary>
        /// This attribute binds to TELTEZO_DO_WriteSinglePoint. Its byte array is pinned rather
        /// than copied, so the bytes it holds at call time are what the native side reads for
        /// portID.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //write the DO if the DO task type is single point. 单点输出
        public static extern int TELTEZO_DO_WriteSinglePoint(IntPtr hDevice, Byte[] readValue, int portID);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_DO_Start(IntPtr hDevice);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //filling the DO and stop the DO task
        public static extern int TELTEZO_DO_Stop(IntPtr hDevice);
        /******************************DO Functions End****************************/

        /****************************CI Function Begin*****************************/

        //CI 使能 必须先调用这个函数，然后再调用其他参数设置
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_EnableChannel(IntPtr hDevice, uint channel);
        /// <summary>
        /// initCount is a signed int, while TELTEZO_CI_ReadSingleCountValue and
        /// TELTEZO_CI_ReadCountValues return uint counts. countDirection takes TELTEZO_CI_Count_Up,
        /// TELTEZO_CI_Count_Down or TELTEZO_CI_Count_External.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetCounterParament(IntPtr hDevice, uint channel, int initCount, int countDirection);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetSourceTerminal(IntPtr hDevice, uint channel, int sourceTerminal);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetGateTerminal(IntPtr hDevice, uint channel, int gateTerminal);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetAuxTerminal(IntPtr hDevice, uint channel, int auxTerminal);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetOutTerminal(IntPtr hDevice, uint channel, int outTerminal);

        //不一定用
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetEdgeCountEvent(IntPtr hDevice, uint channel, int idleState, uint threshold);
        /// <summary>
        /// enable crosses as a 4-byte BOOL. pauseTriggerActiveLevel takes TELTEZO_LowLevel (0) or
        /// TELTEZO_HighLevel (1).
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetPauseTriggerLevel(IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);

        //开辟五种工作模式
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetMode(IntPtr hDevice, uint channel, int mode);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetCounterType(IntPtr hDevice, uint channel, int type);
        //不一定用
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetSignalReverse(IntPtr hDevice, uint channel, int SignalReverse);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetStartingEdge(IntPtr hDevice, uint channel, int StartingEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetFirstSampleClock(IntPtr hDevice, uint channel, bool ignore);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetZReloadEnabled(IntPtr hDevice, uint channel, bool ZReloadEnabled);

        /// <summary>
        /// Unlike TELTEZO_CI_SetTimeBase, this call has no out value for an actual rate, so it
        /// reports nothing back beyond the status.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetSampleClock(IntPtr hDevice, uint channel, int clockType, int externalTermninal, double rate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetSamplesToAcquire(IntPtr hDevice, uint channel, uint samplesToAcquire);
        /// <summary>
        /// countValue is a 32-bit unsigned out value, so the range this binding can deliver is 0 to
        /// 4,294,967,295.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_ReadSingleCountValue(IntPtr hDevice, uint channel, out uint countValue);
        /// <summary>
        /// Each reading gives two doubles, matching the two parallel arrays that
        /// TELTEZO_CI_ReadMeasureValues fills for many readings.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_ReadSingleMeasureValue(IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeOut);
        /// <summary>
        /// countValuesunsigned is pinned and must hold at least dataLength elements.
        /// actualReadLength is a ulong here, wider than the uint of TELTEZO_AI_ReadData, so the
        /// caller's variable must be declared as ulong.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_ReadCountValues(IntPtr hDevice, uint channel, uint[] countValuesunsigned, uint dataLength, int timeOut, out ulong actualReadLength);
        /// <summary>
        /// Both arrays are pinned and passed without their lengths, so each must hold at least
        /// dataLength entries.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_ReadMeasureValues(IntPtr hDevice, uint channel, double[] measureValues1, double[] measureValues2, uint dataLength, int timeOut, out ulong actualReadLength);
        /// <summary>
        /// This attribute binds to TELTEZO_CI_Start past the comment. Start and stop both take a
        /// channel, so each counter channel is started and stopped by its own call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //start
        public static extern int TELTEZO_CI_Start(IntPtr hDevice, uint channel);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //stop
        public static extern int TELTEZO_CI_Stop(IntPtr hDevice, uint channel);
        /// <summary>
        /// The available count here is a ulong, while TELTEZO_CO_CheckBufferStatus returns it as a
        /// uint. Otherwise the out parameters of the two calls come in the same order.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_CheckBufferStatus(IntPtr hDevice, uint channel, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);

        /// <summary>
        /// triggerType takes the TELTEZO_CIO_ codes, where Digital is 2. Passing the AI
        /// TELTEZO_TriggerType_Digital (1) here would select TELTEZO_CIO_Soft instead.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);
        /// <summary>
        /// The soft trigger is addressed per channel, unlike the AI version, which takes a
        /// device-wide triggerMode.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SendSoftTrigger(IntPtr hDevice, uint channel);

        // 5320
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CI_SetTimeBase(IntPtr hDevice, uint channel, int timeBase, double externalTimebaseFre, out double actualTimebaseFre);
        /****************************CI Function End****************************/

        /*******************************CO Functions Begin*********************************/
        //CO 使能 必须先调用这个函数
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_EnableChannel(IntPtr hDevice, uint channel);
        /// <summary>
        /// pulseCount is a signed int, and delay is a double, unlike the uint tick counts of
        /// TELTEZO_CO_SetFrequency.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetCounterParament(IntPtr hDevice, uint channel, int pulseCount, int IdleState, double delay);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetSourceTerminal(IntPtr hDevice, uint channel, int sourceTerminal);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetOutTerminal(IntPtr hDevice, uint channel, int OutTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetMode(IntPtr hDevice, uint channel, int mode);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetSamplesToUpdate(IntPtr hDevice, uint channel, uint samplesToUpdate);

        /// <summary>
        /// The output frequency is given as two separate uint tick counts, highTicks and lowTicks,
        /// not as a rate in hertz.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetFrequency(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);
        /// <summary>
        /// Takes the same highTicks and lowTicks pair as TELTEZO_CO_SetFrequency, under its own
        /// entry point.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetFrequencyOnFly(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        /// <summary>
        /// This attribute binds to TELTEZO_CO_Start past the comment, and the one two lines down
        /// binds to TELTEZO_CO_Stop. Like the CI pair, both take a channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //start
        public static extern int TELTEZO_CO_Start(IntPtr hDevice, uint channel);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]

        //stop
        public static extern int TELTEZO_CO_Stop(IntPtr hDevice, uint channel);
        /// <summary>
        /// dataBuffer is pinned and must hold at least dataLength uint values. actualWriteLength
        /// reports how many of them the call took.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_WriteData(IntPtr hDevice, uint channel, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_CheckBufferStatus(IntPtr hDevice, uint channel, out uint avaliableSamples, out ulong _transferedSamples, out bool overrun);
        /// <summary>
        /// Both results come back through out parameters. pulseTransfered is a 32-bit unsigned
        /// count, and overrun crosses as a 4-byte BOOL.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_CheckCounterStatus(IntPtr hDevice, uint channel, out uint pulseTransfered, out bool overrun);
        /// <summary>
        /// The call returns its status and the done flag separately. done is an out bool marshaled
        /// as a 4-byte BOOL.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_WaitUntilDone(IntPtr hDevice, uint channel, out bool done);

        // 5320
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetTimeBase(IntPtr hDevice, uint channel, int timeBase, double externalTimebaseFre, out double actualTimebaseFre);
        /// <summary>
        /// Takes the same TELTEZO_CIO_ trigger-type codes as TELTEZO_CI_SetStartTriggerType, so
        /// Digital is 2 here as well.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);
        /// <summary>
        /// Like the CI version, this soft trigger is addressed by channel. It goes with
        /// TELTEZO_CIO_Soft (1) set through TELTEZO_CO_SetStartTriggerType.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TELTEZO_CO_SendSoftTrigger(IntPtr hDevice, uint channel);

        /****************************CO Functions End****************************/
    }
}
