using System;
using System.Runtime.InteropServices;

namespace PRITATIX
{
    /// <summary>
    /// Declares the constants and native entry points of JY5310Core.dll. The mode numbers differ
    /// per subsystem: AI and DI use 0 finite, 1 continuous and 2 single, while DO puts single at 3
    /// and splits continuous into wrapping (1) and no wrapping (2). Trigger source codes are not
    /// interchangeable with trigger output codes. A source on PXI line n is 0x40+n, but the
    /// matching TriggerOut value is plain n. For example, PXI line 3 is 0x43 as a trigger source
    /// and 0x3 as a trigger output. PFI n is 0x10+n in both sets, so PFI 12 is 0x1C. The routing
    /// numbers overlap between the RM_IN and RM_OUT groups, since 13, 14 and 15 appear in both, so
    /// a value's meaning depends on which argument of the routing call it is passed in. The short
    /// names such as PRITATIX_AI_StartTrig reuse the RM_IN values (11, 12, 48, 49, 51). Every
    /// native call here returns an int status that the caller must check, because no exception is
    /// raised on failure.
    /// </summary>
    class JY5310Import
    { 
        /// <summary>
        /// 采集模式：有限次数
        /// AI acquisition mode: Finite number of times
        /// </summary>
        public const int PRITATIX_AI_Finite = 0;
        /// <summary>
        /// 采集模式：连续次数
        /// AI acquisition mode: Continuous number of times
        /// </summary>
        public const int PRITATIX_AI_Continuous = 1;
        /// <summary>
        /// AI采集模式：单次
        /// AI acquisition mode: Single
        /// </summary>
        public const int PRITATIX_AI_Single = 2;

        /// <summary>
        /// AI内部时钟：AI SampleClock Internal Clock
        /// </summary>
        public const int PRITATIX_AI_InternalClock = 0;
        /// <summary>
        /// AI外部时钟：AI SampleClock External Clock
        /// </summary>
        public const int PRITATIX_AI_ExternalClock = 1;

        /// <summary>
        /// 采集模式：有限次数
        /// </summary>
        public const int PRITATIX_DI_Finite = 0;
        /// <summary>
        /// 采集模式：连续次数
        /// </summary>
        public const int PRITATIX_DI_Continuous = 1;
        /// <summary>
        /// 采集模式：单次
        /// </summary>
        public const int PRITATIX_DI_Single = 2;
        /// <summary>
        /// 采集次数使用有限次数模式
        /// </summary>
        public const int PRITATIX_DO_Finite = 0;
        /// <summary>
        /// 采集次数使用连续循环模式
        /// Continuous generating wrapping mode.
        /// </summary>
        public const int PRITATIX_DO_ContinuousWrapping = 1;
        /// <summary>
        /// 采集次数使用连续不循环模式
        /// Continuous generating no wrapping mode.
        /// </summary>
        public const int PRITATIX_DO_ContinuousNoWrapping = 2;
        /// <summary>
        /// 采集次数使用单次模式
        /// </summary>
        public const int PRITATIX_DO_Single = 3;

        /// <summary>
        /// Trigger type:
        /// Immediately
        /// </summary>
        public const int PRITATIX_TriggerType_Immediately = 0;         
        /// <summary>
        /// Trigger type:
        /// Digital Edge Start Trigger
        /// </summary>
        public const int PRITATIX_TriggerType_Digital = 1;
        /// <summary>
        /// Trigger type:
        /// Analog Edge Start Trigger
        /// Analog Window Start Trigger
        /// Analog Hysteresis Start Trigger
        /// </summary>
        public const int PRITATIX_TriggerType_Analog = 2;
        /// <summary>
        /// Trigger type:
        /// soft
        /// </summary>
        public const int PRITATIX_TriggerType_Soft = 3;
        /// <summary>
        /// 数字触发信号触发类型：上升沿出发
        /// Digital Trigger Signal Trigger Type: Rising Edge Trigger
        /// </summary>
        public const int PRITATIX_DigitalTriggerEdge_Rising = 0;
        /// <summary>
        /// 数字触发信号触发类型：下降沿到触发
        /// Digital trigger signal trigger type: falling edge to trigger
        /// </summary>
        public const int PRITATIX_DigitalTriggerEdge_Falling = 1;

        /// <summary>
        /// Digital Trigger: 
        /// 数字触发信号来源：PXI总线信号
        /// PXI_DSTARC(0)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_0 = 0x40;

        /// <summary>
        ///  Digital Trigger: 
        ///  数字触发信号来源：PXI总线信号
        ///  PXI_DSTARC(1)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_1 = 0x41;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号 
        /// PXI_DSTARC(2)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_2 = 0x42;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号 
        /// PXI_DSTARC(3)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_3 = 0x43;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号
        /// PXI_DSTARC(4)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_4 = 0x44;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号 
        /// PXI_DSTARC(5)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_5 = 0x45;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号 
        /// PXI_DSTARC(6)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_6 = 0x46;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：PXI总线信号
        /// PXI_DSTARC(7)
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PXI_7 = 0x47;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI0
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_0 = 0x10;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI1
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_1 = 0x11;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI2
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_2 = 0x12;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI3
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_3 = 0x13;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI4
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_4 = 0x14;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI5
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_5 = 0x15;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI6
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_6 = 0x16;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI7
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_7 = 0x17;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI8
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_8 = 0x18;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI9
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_9 = 0x19;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI10
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_10 = 0x1A;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI11
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_11 = 0x1B;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI12
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_12 = 0x1C;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI13
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_13 = 0x1D;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI14
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_14 = 0x1E;
        /// <summary>
        /// Digital Trigger:
        /// 数字触发信号来源：前面板PFI15
        /// </summary>
        public const int PRITATIX_DigitalTriggerSource_PFI_15 = 0x1F;

        /// <summary>
        /// 模拟触发条件类型
        /// Analog trigger condition type
        /// </summary>
        public const int PRITATIX_AnalogTriggerCondition_RisingHysteresis = 0;
        /// <summary>
        /// 模拟触发条件类型
        /// Analog trigger condition type
        /// </summary>
        public const int PRITATIX_AnaloglTriggerCondition_FallingHysteresis = 1;
        /// <summary>
        /// 模拟触发条件类型
        /// Analog trigger condition type
        /// </summary>
        public const int PRITATIX_AnalogTriggerCondition_EnteringWindow = 2;
        /// <summary>
        /// 模拟触发条件类型
        /// Analog trigger condition type
        /// </summary>
        public const int PRITATIX_AnaloglTriggerCondition_LeavingWindow = 3;
        /// <summary>
        /// 模拟触发类型
        /// Analog trigger type
        /// </summary>
        public const int PRITATIX_AnalogTriggerType_Hysteresis = 0;
        /// <summary>
        /// 模拟触发类型
        /// Analog trigger type
        /// </summary>
        public const int PRITATIX_AnalogTriggerType_Window = 1;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_0 = 0x0;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_1 = 0x1;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_2 = 0x2;
        /// <summary>
        /// 数字触发端子
        /// </summary>

        public const int PRITATIX_TriggerOut_PXI_3 = 0x3;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_4 = 0x4;

        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_5 = 0x5;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_6 = 0x6;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_TriggerOut_PXI_7 = 0x7;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_0 = 0x10;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_1 = 0x11;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_2 = 0x12;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_3 = 0x13;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_4 = 0x14;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_5 = 0x15;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_6 = 0x16;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_7 = 0x17;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_8 = 0x18;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_9 = 0x19;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_10 = 0x1A;
        /// <summary>
        /// 数字触发端子
        /// </summary> 
        public const int PRITATIX_DigitalTriggerOut_PFI_11 = 0x1B;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_12 = 0x1C;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_13 = 0x1D;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_14 = 0x1E;
        /// <summary>
        /// 数字触发端子
        /// </summary>
        public const int PRITATIX_DigitalTriggerOut_PFI_15 = 0x1F;

        /// <summary>
        /// AI起始触发信号
        /// AI start trigger signal.
        /// </summary>
        public const int PRITATIX_RM_IN_RX_AI_START_TRIGGER_OUT = 11;    
        /// <summary>
        /// AI参考触发输出
        /// AI reference trigger output.
        /// </summary>
        public const int PRITATIX_RM_IN_RX_AI_REF_TRIGGER_OUT = 12;  
        /// <summary>
        /// AD启动触发信号
        /// AD start trigger signal.
        /// </summary>
        public const int PRITATIX_RM_IN_RX_AI_AD_TRIGGER_OUT = 13;  
        /// <summary>
        /// AI记录结束信号
        /// AI end of record signal.
        /// </summary>
        public const int PRITATIX_RM_IN_RX_AI_END_OF_RECORD = 14;        

        /// <summary>
        /// AI采集结束信号
        /// AI end of acquisition signal.
        /// </summary>
        public const int PRITATIX_RM_IN_RX_AI_END_OF_ACQUISITION = 15;    

        /// <summary>
        /// DI起始触发信号
        /// </summary>
        public const int PRITATIX_RM_IN_RX_DI_START_TRIGGER_OUT = 48;      
        /// <summary>
        /// DI参考触发信号
        /// </summary>
        public const int PRITATIX_RM_IN_RX_DI_REF_TRIGGER_OUT = 49;        
        /// <summary>
        /// DI采样触发信号
        /// </summary>
        public const int PRITATIX_RM_IN_RX_DI_AD_TRIGGER_OUT = 50;         

        /// <summary>
        /// DO起始触发信号
        /// </summary>
        public const int PRITATIX_RM_IN_TX_DO_START_TRIGGER_OUT = 51;    
        /// <summary>
        /// DO产生完成信号
        /// </summary>
        public const int PRITATIX_RM_IN_TX_DO_GENERATION_DONE = 52;        

        /// <summary>
        /// 模拟触发输出
        /// </summary>
        public const int PRITATIX_RM_IN_ANALOG_TRIGGER_OUT = 55;        
        /// <summary>
        /// 时钟管理器输出
        /// </summary>
        public const int PRITATIX_RM_IN_CLOCK_MANAGER_MASTER_TRIGGER_OUT = 56;      
          
        /// <summary>
        /// AI起始触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_AI_START_TRIGGER_IN = 8;       
        /// <summary>
        /// AI参考触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_AI_REF_TRIGGER_IN = 9;          
        /// <summary>
        /// AI采样触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_AI_AD_TRIGGER_IN = 10;        

        /// <summary>
        /// DI起始触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_DI_START_TRIGGER_IN = 13;       
        /// <summary>
        /// DI参考触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_DI_REF_TRIGGER_IN = 14;       
        /// <summary>
        /// DI采样触发信号
        /// </summary>
        public const int PRITATIX_RM_OUT_RX_DI_AD_TRIGGER_IN = 15;          

        /// <summary>
        /// DO起始触发信号
        /// </summary>
        public const int PRITATIX_RM_IN_TX_DO_START_TRIGGER_IN = 32;       
        /// <summary>
        /// DI外部时钟参考源
        /// </summary>
        public const int PRITATIX_RM_IN_PARALLEL_DI_EXT_CLK = 33;          
        /// <summary>
        /// DO外部时钟参考源
        /// </summary>
        public const int PRITATIX_RM_OUT_PARALLEL_DO_EXT_CLK = 34;            
        /// <summary>
        /// 时钟管理器输入
        /// </summary>
        public const int PRITATIX_RM_OUT_CLOCK_MANAGER_TRIGGER_IN = 35;    
        /// <summary>
        /// AI 控制外部时钟参考源
        /// </summary>
        public const int OBDATEC_AI_CONTROL_EXT_CLK = 36;                    
 
        /// <summary>
        /// 时钟管理器模式
        /// </summary>
        public const int PRITATIX_Independent = 0;
        /// <summary>
        /// 主卡
        /// </summary>
        public const int PRITATIX_MASTER = 1;
        /// <summary>
        /// 从卡
        /// </summary>
        public const int PRITATIX_SLAVE = 3;
        /// <summary>
        /// 局部时钟参考源
        /// </summary>
        public const int ReferenceOnboard_25M = 0;
        /// <summary>
        /// PXIe时钟参考源
        /// </summary>
        public const int ReferencePXIeCLK_100M = 1;

        /// <summary>
        /// DO起始触发信号
        /// DO start trigger signal
        /// </summary>
        public const int PRITATIX_DO_StartTrig = 51;
        /// <summary>
        /// DO采样时钟
        /// DO sample clock
        /// </summary>
        public const int PRITATIX_DO_SampleClock = 54;
        /// <summary>
        /// DI起始触发信号
        /// DI start trigger signal
        /// </summary>
        public const int PRITATIX_DI_StartTrig = 48;
        /// <summary>
        /// DI参考触发信号
        /// DI reference trigger signal
        /// </summary>
        public const int PRITATIX_DI_ReferenceTrig = 49;
        /// <summary>
        /// DI采样时钟
        /// DI sample clock
        /// </summary>
        public const int PRITATIX_DI_SampleClock = 53;
        /// <summary>
        /// AI起始触发信号
        /// AI start trigger signal
        /// </summary>
        public const int PRITATIX_AI_StartTrig = 11;
        /// <summary>
        /// AI参考触发信号
        /// AI reference trigger signal
        /// </summary>
        public const int PRITATIX_AI_ReferenceTrig = 12;
        /// <summary>
        /// AI采样时钟
        /// AI sample clock
        /// </summary>
        public const int PRITATIX_AI_SampleClock = 59;

        /// <summary>
        /// DLL文件名
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY5310Core.dll";
        /// <summary>
        /// Opens the card in the given slot and writes a handle that every other call takes as its
        /// first argument. All imports use Cdecl, so the caller clears the stack, and changing the
        /// convention would unbalance it on 32-bit processes. The handle is only meaningful if the
        /// return status reports success, and it should be released once with PRITATIX_Close.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_Open(int slotNumber, out IntPtr hDevice);
        /// <summary>
        /// The alias string uses the default ANSI marshalling of DllImport, so characters outside
        /// the system code page do not reach the card name intact.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_OpenByAliasName(string cardNumber, out IntPtr hDevice);
        /// <summary>
        /// Call this once per opened handle. After it returns, the handle must not be passed to any
        /// other call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_Close(IntPtr hDevice);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_SetDeviceProperty(IntPtr hDevice, int devicePrepety);
        /// <summary>
        /// The source comes from an RM_IN value and the destination from an RM_OUT value, or from a
        /// trigger output terminal. Because the two groups share numbers, swapping the arguments
        /// still compiles but routes a different signal.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_SignalRouting(IntPtr hDevice, int sourceSignal, int distination);
        /// <summary>
        /// Only the destination is given, so this removes whatever route currently feeds that
        /// destination.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DisconnectSignalRouting(IntPtr hDevice, int distination);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_GetDeviceID(IntPtr hDevice, out int deviceID);
        /// <summary>
        /// The native side fills a caller-allocated byte array. The array must be at least length
        /// bytes long, and length defaults to 10 when omitted. Passing a shorter array with the
        /// default length lets the native code write past its end.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_GetDeviceSerialNumber(IntPtr hDevice, [Out] Byte[] serialNumber, int length = 10);
        /// <summary>
        /// Takes ReferenceOnboard_25M (0) or ReferencePXIeCLK_100M (1). Rates set afterwards are
        /// derived from whichever reference is active.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_SetDeviceReferenceClock(IntPtr hDevice, UInt32 timeBaseSource);
        /// <summary>
        /// The bool is marshalled as a 4-byte Win32 BOOL by default, which is what the native side
        /// receives as its enable argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_SetDeviceStatusLed(IntPtr hDevice, bool enable, UInt32 frequency);
        /// <summary>
        /// channels is a char array, but under the default ANSI marshalling each element travels as
        /// one byte, so channel numbers must fit in a byte. channelCount must not exceed the length
        /// of channels, lowRegion or highRegion. The range arrays are matched to channels by index.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_EnableChannel(IntPtr hDevice, UInt32 channelCount, char[] channels, double[] lowRegion, double[] highRegion);
        /// <summary>
        /// externalClockRate is meaningful only when clockSource is PRITATIX_AI_ExternalClock. The
        /// terminal argument selects which input carries that clock.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetSampleClock(IntPtr hDevice, int clockSource, int terminal, double externalClockRate);
        /// <summary>
        /// The card may not reach the requested rate exactly. The out value is the rate actually
        /// applied, and timing calculations should use it rather than the requested figure.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);
        /// <summary>
        /// As with the sample rate, read back actualScanRate and use it instead of the requested
        /// value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetScanRate(IntPtr hDevice, double scanRate, out double actualScanRate);
        /// <summary>
        /// Takes PRITATIX_AI_Finite, PRITATIX_AI_Continuous or PRITATIX_AI_Single, as unsigned
        /// values. The AI mode is UInt32 here, while the DI and DO mode setters take int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetMode(IntPtr hDevice, UInt32 mode);
        /// <summary>
        /// This count applies to finite acquisition, so set the mode before relying on it.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetSamplesToAcquire(IntPtr hDevice, UInt32 sampleToAcquire);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_Start(IntPtr hDevice);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_Stop(IntPtr hDevice);
        /// <summary>
        /// dataBuffer must hold at least dataLength doubles. timeOut bounds the wait, and
        /// actualReadLength reports how many values were written, which can be fewer than
        /// requested. Only that many leading elements are valid.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_ReadData(IntPtr hDevice, [Out] double[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// This overload writes to unmanaged memory that the caller owns. The memory must stay
        /// valid and hold dataLength doubles (8 bytes each) for the whole call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_ReadData(IntPtr hDevice, [Out] IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Returns the unscaled 16-bit samples. The length and timeout rules are the same as for
        /// ReadData.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_ReadRawData(IntPtr hDevice, [Out] Int16[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// The caller-owned block must hold dataLength Int16 values, which is 2 bytes each. For
        /// example, 1000 samples need 2000 bytes.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_ReadRawData(IntPtr hDevice, [Out] IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Takes one of the PRITATIX_TriggerType values. The matching Set...StartTrigger call
        /// configures the details of the chosen type.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetStartTriggerType(IntPtr hDevice, int triggerTyp);
        /// <summary>
        /// triggerSource is a DigitalTriggerSource code (0x10-0x1F or 0x40-0x47). triggerEdge is
        /// DigitalTriggerEdge_Rising (0) or _Falling (1).
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        /// <summary>
        /// triggerCondition is EnteringWindow (2) or LeavingWindow (3). The window is the range
        /// between lowThreshold and highThreshold. Note that the high threshold comes before the
        /// low threshold in the argument list.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double threshold);
        /// <summary>
        /// triggerCondition is RisingHysteresis (0) or FallingHysteresis (1). highThreshold comes
        /// before lowThreshold in the argument list, as in the window call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double threshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, int triggerCondition, double highThreshold, double lowThreshold);
        /// <summary>
        /// Sets how many samples before the reference trigger are kept.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetPreTriggerSamples(IntPtr hDevice, UInt32 preTriggerSamples);
        /// <summary>
        /// The count is passed as a 64-bit value. Narrowing this parameter would misalign every
        /// argument that follows it on the native stack.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SetReTriggerCount(IntPtr hDevice, UInt64 reTriggerCount);
        /// <summary>
        /// overrun comes back as a 4-byte BOOL. availableSamples is the number of samples that can
        /// be read without waiting.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_CheckBufferStatus(IntPtr hDevice, out UInt64 avaliableSamples, out bool overrun);
        /// <summary>
        /// This variant also reports transferedSamples, the running total already moved, alongside
        /// the count still available.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_CheckBufferStatusEx(IntPtr hDevice, out UInt64 avaliableSamples, out UInt64 transferedSamples, out bool overrun);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_AI_SendSoftTrigger(IntPtr hDevice, int triggerMode);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DisableDigitalTriggerDelay(IntPtr hDevice, bool enable);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DisableAICalibration(IntPtr hDevice, bool DisableCalibration);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_GetAICalibration(IntPtr hDevice);
        /// <summary>
        /// portNum must not exceed the length of port, because the native side reads that many
        /// entries.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_AddLines(IntPtr hDevice, int[] port, UInt32 portNum);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_ReadSinglePoint(IntPtr hDevice, [Out]byte[] readValue, int portID);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_Start(IntPtr hDevice);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_Stop(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_AddLines(IntPtr hDevice, int[] port, UInt32 portNum);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_WriteSinglePoint(IntPtr hDevice, [Out]byte[] readValue, int portID);
        /// <summary>
        /// This call takes the port value as a plain UInt32 rather than a byte buffer.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_WriteSinglePortPoint(IntPtr hDevice, UInt32 dataBuffer, int port);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_Start(IntPtr hDevice);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_Stop(IntPtr hDevice);
        /// <summary>
        /// The outputs follow AI_CheckBufferStatusEx, but the available count for DI is 64-bit.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_CheckBufferStatus(IntPtr hDevice, out UInt64 avaliableSamples, out UInt64 _transferedSamples, out bool overrun);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SendSoftTrigger(IntPtr hDevice, int triggerMode);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetMode(IntPtr hDevice, int mode);
        /// <summary>
        /// expectedRate applies to an external clock, which arrives on externalClockTerminal.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetSamplesToAcquire(IntPtr hDevice, int samplesToAcquire);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetStartTriggerType(IntPtr hDevice, int triggerType);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetPreTriggerSamples(IntPtr hDevice, UInt32 preTriggerSamples);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        /// <summary>
        /// DI samples are read as 16-bit words, one per sample. The length and timeout rules are
        /// the same as for the AI reads.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DI_ReadData(IntPtr hDevice, [Out]UInt16[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);

        /// <summary>
        /// For DO, the available count is a 32-bit value, while the transferred count is 64-bit.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_CheckBufferStatus(IntPtr hDevice, out UInt32 availableSamples, out UInt64 _transferedSamples, out bool overrun);
        /// <summary>
        /// Takes a DO mode value from 0 to 3. Do not pass the DI or AI constants here, because they
        /// number single mode as 2.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetMode(IntPtr hDevice, int mode);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);
        /// <summary>
        /// Use actualUpdateRate, not the requested rate, when working out how long the output will
        /// take.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetSamplesToUpdate(IntPtr hDevice, int samplesToUpdate);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SetStartTriggerType(IntPtr hDevice, int triggerType);
        /// <summary>
        /// Unlike the AI and DI versions, this call takes no trigger mode argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_SendSoftTrigger(IntPtr hDevice);
        /// <summary>
        /// done reports whether generation finished within timeOut. Check it as well as the return
        /// status.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_WaitUntilDone(IntPtr hDevice, out bool done, int timeOut);
        /// <summary>
        /// dataBuffer must hold at least dataLength 16-bit words. actualReadLength reports how many
        /// were accepted within timeOut.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PRITATIX_DO_WriteData(IntPtr hDevice, UInt16[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);

    }
}
