using System;
using System.Runtime.InteropServices;


namespace ZALLENOR
{
    /// <summary>
    /// Every import in this class binds to JY5500Core.dll with the Cdecl convention. Each
    /// declaration must match the native export exactly in name, argument order and argument
    /// widths, because the runtime cannot check any of them. Per the shown docs, a return value of
    /// 0 means success and any other value is an error code. The class has no access modifier, so
    /// it is internal to this assembly.
    /// </summary>
    class JY5500Import
    {
        /// <summary>
        /// This is a two-value selector, with 25M at 0 and 100M at 1.
        /// </summary>
        public const int JYPXIe5500_FPGA_CLK_25M = 0;
        public const int JYPXIe5500_FPGA_CLK_100M = 1;

        /// <summary>
        /// The AI modes are numbered 0 to 2. ZALLENOR_AI_SetMode takes uint. A constant converts
        /// implicitly because it is non-negative, but an int variable holding a mode needs an
        /// explicit cast.
        /// </summary>
        public const int ZALLENOR_AI_Finite = 0;
        public const int ZALLENOR_AI_Continuous = 1;
        public const int ZALLENOR_AI_Single = 2;
        /// <summary>
        /// The terminal configurations are 0 to 2. Per the docs of ZALLENOR_AI_EnableChannel, its
        /// terminal argument is a per-channel int array, alongside the channel and range arrays.
        /// </summary>
        public const int ZALLENOR_AI_RSE = 0;
        public const int ZALLENOR_AI_NRSE = 1;
        public const int ZALLENOR_AI_Diff = 2;
        /// <summary>
        /// Per the docs, these are the clockSource values for ZALLENOR_AI_SetSampleClock.
        /// </summary>
        public const int ZALLENOR_AI_InternalClock = 0;
        public const int ZALLENOR_AI_ExternalClock = 1;


        /// <summary>
        /// The AO modes are numbered differently from AI: single-point is 3 here but 2 for AI. Mode
        /// constants cannot be shared across subsystems. ZALLENOR_AO_SetMode takes uint, so an int
        /// variable needs a cast.
        /// </summary>
        public const int ZALLENOR_AO_Finite = 0;
        public const int ZALLENOR_AO_ContinuousWrapping = 1;
        public const int ZALLENOR_AO_ContinuousNoWrapping = 2;
        public const int ZALLENOR_AO_Single = 3;


        /// <summary>
        /// The DI modes use the same numbers as the AI modes. ZALLENOR_DI_SetMode takes int, so no
        /// cast is needed.
        /// </summary>
        public const int ZALLENOR_DI_Finite = 0;
        public const int ZALLENOR_DI_Continuous = 1;
        public const int ZALLENOR_DI_Single = 2;


        /// <summary>
        /// The DO modes use the same numbers as the AO modes, with single-point at 3.
        /// ZALLENOR_DO_SetMode takes int.
        /// </summary>
        public const int ZALLENOR_DO_Finite = 0;
        public const int ZALLENOR_DO_ContinuousWrapping = 1;
        public const int ZALLENOR_DO_ContinuousNoWrapping = 2;
        public const int ZALLENOR_DO_Single = 3;


        /// <summary>
        /// Per the shown docs, the DI, DO, AO and counter trigger-type setters list only
        /// Immediately, Digital and Soft. Only the AI start and reference setters also list Analog.
        /// </summary>
        public const int ZALLENOR_TriggerType_Immediately = 0;
        public const int ZALLENOR_TriggerType_Digital = 1;


        /// <summary>
        /// Analog is 2 and Soft is 3. Passing Analog to a subsystem whose docs list only
        /// Immediately, Digital and Soft is outside the documented values.
        /// </summary>
        public const int ZALLENOR_TriggerType_Analog = 2;
        public const int ZALLENOR_TriggerType_Soft = 3;

        /// <summary>
        /// The edge values 0 and 1 are what the triggerEdge argument of each digital trigger setter
        /// expects.
        /// </summary>
        public const int ZALLENOR_DigitalTriggerEdge_Rising = 0;
        public const int ZALLENOR_DigitalTriggerEdge_Falling = 1;


        /// <summary>
        /// Each trigger source value equals its PFI pin number. For pin n in 0 to 15,
        /// ZALLENOR_DigitalTriggerSource_PFI_0 + n gives the constant for that pin.
        /// </summary>
        public const int ZALLENOR_DigitalTriggerSource_PFI_0 = 0;
        public const int ZALLENOR_DigitalTriggerSource_PFI_1 = 1;
        public const int ZALLENOR_DigitalTriggerSource_PFI_2 = 2;
        public const int ZALLENOR_DigitalTriggerSource_PFI_3 = 3;
        public const int ZALLENOR_DigitalTriggerSource_PFI_4 = 4;
        public const int ZALLENOR_DigitalTriggerSource_PFI_5 = 5;
        public const int ZALLENOR_DigitalTriggerSource_PFI_6 = 6;
        public const int ZALLENOR_DigitalTriggerSource_PFI_7 = 7;
        public const int ZALLENOR_DigitalTriggerSource_PFI_8 = 8;
        public const int ZALLENOR_DigitalTriggerSource_PFI_9 = 9;
        public const int ZALLENOR_DigitalTriggerSource_PFI_10 = 10;
        public const int ZALLENOR_DigitalTriggerSource_PFI_11 = 11;
        public const int ZALLENOR_DigitalTriggerSource_PFI_12 = 12;
        public const int ZALLENOR_DigitalTriggerSource_PFI_13 = 13;
        public const int ZALLENOR_DigitalTriggerSource_PFI_14 = 14;
        public const int ZALLENOR_DigitalTriggerSource_PFI_15 = 15;

        /// <summary>
        /// The start and reference trigger IDs lie between 0x10 and 0x1D. That range is clear of
        /// the PFI values (0 to 15) and the PXI trigger output values (0x20 to 0x27), so these
        /// cannot be mistaken for a pin number.
        /// </summary>
        public const int ZALLENOR_AI_StartTrig = 0x10;
        public const int ZALLENOR_AI_ReferenceTrig = 0x11;
        public const int ZALLENOR_DI_StartTrig = 0x16;
        public const int ZALLENOR_DI_ReferenceTrig = 0x17;
        public const int ZALLENOR_AO_StartTrig = 0x1A;

        public const int ZALLENOR_DO_StartTrig = 0x1D;
        /// <summary>
        /// The counter start-trigger IDs are not evenly spaced either. CI1 minus CI0 is 5, but CI2
        /// minus CI1 is 3. Each CI value is directly followed by the matching CO value (0x44 and
        /// 0x45, 0x49 and 0x4A). Per the docs of ZALLENOR_CI_SetDigitalStartTrigger, both CI and CO
        /// values are accepted there as the trigger source, so choose by name, not by offset.
        /// </summary>
        public const int ZALLENOR_CI0_StartTrig = 0x44;
        public const int ZALLENOR_CI1_StartTrig = 0x49;
        public const int ZALLENOR_CI2_StartTrig = 0x4C;
        public const int ZALLENOR_CI3_StartTrig = 0x4F;

        /// <summary>
        /// These CO start-trigger IDs sit one above the CI IDs of the same counter, for example
        /// 0x45 versus 0x44 for counter 0. Swapping a CI and a CO constant still passes an in-range
        /// int, so the compiler cannot catch the mistake.
        /// </summary>
        public const int ZALLENOR_CO0_StartTrig = 0x45;
        public const int ZALLENOR_CO1_StartTrig = 0x4A;
        public const int ZALLENOR_CO2_StartTrig = 0x4D;
        public const int ZALLENOR_CO3_StartTrig = 0x50;


        /// <summary>
        /// The AI, AO, DI and DO sample clock IDs are 0x14, 0x1C, 0x35 and 0x36. They sit in the
        /// same numeric space as the trigger IDs above, so keep them apart by name.
        /// </summary>
        public const int ZALLENOR_AI_SampleClock = 0x14;
        public const int ZALLENOR_AO_SampleClock = 0x1C;
        public const int ZALLENOR_DI_SampleClock = 0x35;
        public const int ZALLENOR_DO_SampleClock = 0x36;
        /// <summary>
        /// The counter sample clock IDs are not evenly spaced (0x24, 0x32, 0x3B, 0x41). A channel
        /// number cannot be turned into its clock ID by arithmetic; pick the constant explicitly.
        /// </summary>
        public const int ZALLENOR_CI0_SampleClock = 0x24;
        public const int ZALLENOR_CI1_SampleClock = 0x32;
        public const int ZALLENOR_CI2_SampleClock = 0x3B;
        public const int ZALLENOR_CI3_SampleClock = 0x41;

        /// <summary>
        /// Each counter output value is one above the sample clock of the same counter. For
        /// example, 0x24 and 0x25 for counter 0, and 0x41 and 0x42 for counter 3. Two of these
        /// equal routing output values below: 0x24 is also ZALLENOR_PXITrig4_OUT and 0x25 is also
        /// ZALLENOR_PXITrig5_OUT. An int alone therefore does not say which group it came from.
        /// </summary>
        public const int ZALLENOR_CO_0_Output = 0x25;
        public const int ZALLENOR_CO_1_Output = 0x33;
        public const int ZALLENOR_CO_2_Output = 0x3C;
        public const int ZALLENOR_CO_3_Output = 0x42;


        /// <summary>
        /// These four condition codes are listed by every analog trigger setter: window, edge and
        /// hysteresis, for both start and reference triggers. Two of the names are spelled
        /// AnaloglTriggerCondition, and callers must use that exact spelling.
        /// </summary>
        public const int ZALLENOR_AnalogTriggerCondition_RisingHysteresis = 0;
        public const int ZALLENOR_AnaloglTriggerCondition_FallingHysteresis = 1;
        public const int ZALLENOR_AnalogTriggerCondition_EnteringWindow = 2;
        public const int ZALLENOR_AnaloglTriggerCondition_LeavingWindow = 3;


        /// <summary>
        /// These values 0 and 1 overlap the first two condition codes above, so an int does not
        /// show which of the two sets it belongs to.
        /// </summary>
        public const int ZALLENOR_AnalogTriggerType_Hysteresis = 0;
        public const int ZALLENOR_AnalogTriggerType_Window = 1;

        /// <summary>
        /// Per the docs of ZALLENOR_CI_SetCounterParament, these are the countDirection values. The
        /// External value (2) takes the direction from outside rather than from the call.
        /// </summary>
        public const int ZALLENOR_CI_Count_Up = 0;
        public const int ZALLENOR_CI_Count_Down = 1;
        public const int ZALLENOR_CI_Count_External = 2;

        /// <summary>
        /// Per the docs, these are the mode values for ZALLENOR_CI_SetMode. The encoder modes occupy
        /// 4 to 7 after the four measurement modes.
        /// </summary>
        public const int ZALLENOR_CI_EdgeCount = 0; //CI——EdgeCount
        public const int ZALLENOR_CI_Measure_FrequencyOrPeriod = 1; //CI——FrequencyOrPeriod
        public const int ZALLENOR_CI_Measure_Pulse = 2; //CI——Pulse
        public const int ZALLENOR_CI_Measure_EdgeSeparation = 3; //CI——EdgeSeparation
        public const int ZALLENOR_CI_EncoderX1 = 4; //CI——EncoderX1
        public const int ZALLENOR_CI_EncoderX2 = 5; //CI——EncoderX2
        public const int ZALLENOR_CI_EncoderX4 = 6; //CI——EncoderX4
        public const int ZALLENOR_CI_EncoderTwoPulse = 7; //CI——EncoderTwoPulse

        /// <summary>
        /// Per the docs, these values serve both the type argument of ZALLENOR_CI_SetCounterType and
        /// the clockType argument of ZALLENOR_CI_SetSampleClock.
        /// </summary>
        public const int ZALLENOR_CI_ImplicitClk = 0; //CI——ImplicitClk默认时钟
        public const int ZALLENOR_CI_Internal = 1; //CI_Internal内部时钟，时基选择（出厂默认值100MHz）
        public const int ZALLENOR_CI_External = 2; //CI_External外部时钟，外部时钟源由外部时钟端口选择

        /// <summary>
        /// These two levels are used in two places: the idle state after output in
        /// ZALLENOR_CO_SetCounterParament, and the active level in ZALLENOR_CI_SetPauseTriggerLevel.
        /// </summary>
        public const int ZALLENOR_CO_LowLevel = 0; //CO_LowLevel（低电平）
        public const int ZALLENOR_CO_HighLevel = 1; //CO_High Level（高电平）

        /// <summary>
        /// Per the docs, the counter terminal setters for source, gate, aux and out accept only
        /// these 16 values. They equal the pin numbers and carry no PXI trigger lines.
        /// </summary>
        public const int ZALLENOR_Counter_PFI_0 = 0;          //Counter_PFI_0
        public const int ZALLENOR_Counter_PFI_1 = 1;          //Counter_PFI_1
        public const int ZALLENOR_Counter_PFI_2 = 2;          //Counter_PFI_2
        public const int ZALLENOR_Counter_PFI_3 = 3;          //Counter_PFI_3
        public const int ZALLENOR_Counter_PFI_4 = 4;          //Counter_PFI_4
        public const int ZALLENOR_Counter_PFI_5 = 5;          //Counter_PFI_5
        public const int ZALLENOR_Counter_PFI_6 = 6;          //Counter_PFI_6
        public const int ZALLENOR_Counter_PFI_7 = 7;          //Counter_PFI_7
        public const int ZALLENOR_Counter_PFI_8 = 8;          //Counter_PFI_8
        public const int ZALLENOR_Counter_PFI_9 = 9;          //Counter_PFI_9
        public const int ZALLENOR_Counter_PFI_10 = 10;        //Counter_PFI_10
        public const int ZALLENOR_Counter_PFI_11 = 11;        //Counter_PFI_11
        public const int ZALLENOR_Counter_PFI_12 = 12;        //Counter_PFI_12
        public const int ZALLENOR_Counter_PFI_13 = 13;        //Counter_PFI_13
        public const int ZALLENOR_Counter_PFI_14 = 14;        //Counter_PFI_14
        public const int ZALLENOR_Counter_PFI_15 = 15;        //Counter_PFI_15

        /// <summary>
        /// A PFI output value equals the pin number, so PFI n is n for n in 0 to 15. The same
        /// values are used by ZALLENOR_DigitalTriggerSource_PFI_n and ZALLENOR_Counter_PFI_n.
        /// </summary>
        public const int ZALLENOR_PFI0_OUT = 0x00;
        public const int ZALLENOR_PFI1_OUT = 0x01;
        public const int ZALLENOR_PFI2_OUT = 0x02;
        public const int ZALLENOR_PFI3_OUT = 0x03;
        public const int ZALLENOR_PFI4_OUT = 0x04;
        public const int ZALLENOR_PFI5_OUT = 0x05;
        public const int ZALLENOR_PFI6_OUT = 0x06;
        public const int ZALLENOR_PFI7_OUT = 0x07;
        public const int ZALLENOR_PFI8_OUT = 0x08;
        public const int ZALLENOR_PFI9_OUT = 0x09;
        public const int ZALLENOR_PFI10_OUT = 0x0A;
        public const int ZALLENOR_PFI11_OUT = 0x0B;
        public const int ZALLENOR_PFI12_OUT = 0x0C;
        public const int ZALLENOR_PFI13_OUT = 0x0D;
        public const int ZALLENOR_PFI14_OUT = 0x0E;
        public const int ZALLENOR_PFI15_OUT = 0x0F;
        public const int ZALLENOR_PXITrig0_OUT = 0x20;
        public const int ZALLENOR_PXITrig1_OUT = 0x21;
        public const int ZALLENOR_PXITrig2_OUT = 0x22;
        public const int ZALLENOR_PXITrig3_OUT = 0x23;
        public const int ZALLENOR_PXITrig4_OUT = 0x24;
        public const int ZALLENOR_PXITrig5_OUT = 0x25;
        public const int ZALLENOR_PXITrig6_OUT = 0x26;
        public const int ZALLENOR_PXITrig7_OUT = 0x27;

        /// <summary>
        /// The time-base selectors are 0 to 2, with the fastest base at 0.
        /// </summary>
        public const int ZALLENOR_TimeBase_200M = 0;
        public const int ZALLENOR_TimeBase_5M = 1;
        public const int ZALLENOR_TimeBase_100K = 2;

        /// <summary>
        /// This is the file name the loader resolves for every import. The DLL is loaded on the
        /// first call to any of these methods, not when the class loads, so a missing file surfaces
        /// as DllNotFoundException at that first call. It must stay a compile-time constant because
        /// attribute arguments require one.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY5500Core.dll";

        //////////////////////////////////////////////////
        /// <summary>
        /// 打开设备
        /// </summary>
        /// <param name="slotNumber">板卡槽位号</param>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        ////////////////////////////////////////////////// 
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_Open(int slotNumber, out IntPtr hDevice);

        //////////////////////////////////////////////////
        /// <summary>
        /// 打开设备
        /// </summary>
        /// <param name="slotNumber">板卡槽位号为１６进制</param>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_OpenByName(string slotNumber, out IntPtr hDevice);

        //////////////////////////////////////////////////
        /// <summary>
        /// 信号路由
        /// </summary>
        /// <param name="hDevice"> 设备操作句柄</param>
        /// <param name="sourceSignal">信号源PFI_0、PFI_1、 PFI_2、PFI_3、PFI_4、PFI_5、PFI_6、PFI_7、PFI_8、 PFI_9、PFI_10、PFI_11、PFI_12、PFI_13、PFI_14、PFI_15、PXITrig0、PXITrig1、PXITrig2、PXITrig3、 PXITrig4、PXITrig5、PXITrig6、PXITrig7</param>
        /// <param name="terminal">出发端口 取值：参考（输出信号）参数sourceSignal</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_SignalRouting(IntPtr hDevice, int sourceSignal, int terminal);

        //////////////////////////////////////////////////
        /// <summary>
        /// 断开输入端口
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="terminal">模块输入端口  取值：PFI_0、PFI_1、 PFI_2、PFI_3、PFI_4、PFI_5、PFI_6、PFI_7、PFI_8、 PFI_9、PFI_10、PFI_11、PFI_12、PFI_13、PFI_14、PFI_15、PXITrig0、PXITrig1、PXITrig2、PXITrig3、 PXITrig4、PXITrig5、PXITrig6、PXITrig7等</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DisconnectSignalRouting(IntPtr hDevice, int terminal);

        //////////////////////////////////////////////////
        /// <summary>
        /// 设置设备参考时钟
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="clkSource">参考时钟 取值为：0:板载100MHz，; 1:外部参考时钟 默认: 0</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_SetDeviceReferenceClock(IntPtr hDevice, int clkSource);

        //////////////////////////////////////////////////
        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="deviceID">板卡设备ID</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_GetDeviceID(IntPtr hDevice, out int deviceID);

        //////////////////////////////////////////////////
        /// <summary>
        /// 获取设备序列号
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="serialNumber">序列号</param>
        /// <param name="length">数组指针长度 默认10</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);

        //////////////////////////////////////////////////
        /// <summary>
        /// 设置设备状态指示灯
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="enable">是否开启led灯的功能</param>
        /// <param name="frequency">开启的情况下设置的频率单位：Hz</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_SetDeviceStatusLed(IntPtr hDevice, bool enable, uint frequency);


        //////////////////////////////////////////////////
        /// <summary>
        /// 关闭设备
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_Close(IntPtr hDevice);

        //////////////////////////////////////////////////
        /// <summary>
        /// 选择想要采集的模拟输入通道
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channelCount">通道个数 取值：0~7</param>
        /// <param name="channels">通道序号 取值：0~7</param>
        /// <param name="lowRegion"></param>
        /// <param name="highRegion"></param>
        /// <param name="terminal"></param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion, int[] terminal);

        //////////////////////////////////////////////////
        /// <summary>
        /// 设置AI采样时钟
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="clockSource">时钟源 取值：
        ///  ZALLENOR_AI_InternalClock ZALLENOR_AI_ExternalClock</param>
        /// <param name="externalClockTerminal">外部时钟输入端口 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="expectedRate">预期的采样速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置采样速率
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="sampleRate">采样速率</param>
        /// <param name="actualSampleRate">实际采样速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置扫描速率
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="scanRate">扫描速率</param>
        /// <param name="actualScanRate">实际扫描速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetConvertRate(IntPtr hDevice, double scanRate, out double actualScanRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AI采集模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="mode">模式 取值：
        ///         AI_Finite	有限点采集
	   ///          AI_Continuous	连续采集
	   ///          AI_Single 单点采集</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetMode(IntPtr hDevice, uint mode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置需要采集的点数
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="sampleToAcquire">点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetSamplesToAcquire(IntPtr hDevice, uint sampleToAcquire);

        /////////////////////////////////////////////////
        /// <summary>
        /// 启动AI采集
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_Start(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 停止AI采集
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_Stop(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="dataLength">想要读取的点数</param>
        /// <param name="timeOut">超时时间默认10000</param>
        /// <param name="actualReadLength">实际读取的点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadData(IntPtr hDevice, double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// This overload binds to the same export as the double[] overload above, so the pointer
        /// must address double elements. dataLength counts points, not bytes. Reading 1000 points
        /// needs at least 8000 bytes. Unlike the array overload, nothing is pinned or
        /// length-checked here. The caller must keep the memory valid and unmoved until the call
        /// returns, for example with Marshal.AllocHGlobal or a pinned GCHandle.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取原始数据
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="dataLength">想要读取的点数</param>
        /// <param name="timeOut">超时时间</param>
        /// <param name="actualReadLength">实际读取的点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadRawData(IntPtr hDevice, int[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// This overload shares its export with the int[] overload, so the pointer must address
        /// 4-byte int elements. dataLength counts points: 1000 points need at least 4000 bytes. The
        /// caller owns the memory and must keep it valid and fixed for the whole call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取所有通道的单个采样值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="channelID">通道号 范围 0~7</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadSinglePoint(IntPtr hDevice, double[] dataBuffer, int channelID);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取一个原始单点
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="channelID">通道 范围 0~7</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_ReadRawSinglePoint(IntPtr hDevice, uint[] dataBuffer, int channelID);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 AI START 触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerTyp">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Analog	模拟触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetStartTriggerType(IntPtr hDevice, int triggerTyp);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI START 数字触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源	 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">触发边沿 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI START 窗口触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件 取值：
        /// ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="lowThreshold">低阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI START 边沿触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件
        /// ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="threshold">阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI START 滞回触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件
        ///  ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="lowThreshold">低阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 AI REF 触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerTyp">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Analog	模拟触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI Reference 触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：
        /// ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">上升沿或者下降沿 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI Reference 窗口触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件 取值：
        ///  ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="lowThreshold">低阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI Reference 边沿触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件 取值：
        ///  ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="threshold">阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AI reference 滞回触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：通道索引 0~7</param>
        /// <param name="triggerCondition">触发条件 取值
        ///  ZALLENOR_AnalogTriggerCondition_RisingHysteresis	电压升高到阈值，触发后，再回到低阈值才会产生新的触发
        /// ZALLENOR_AnaloglTriggerCondition_FallingHysteresis	电压从高阈值处下降，触发后，再回到高阈值才会产生新的触发
        /// ZALLENOR_AnalogTriggerCondition_EnteringWindow	在窗口内触发
        /// ZALLENOR_AnaloglTriggerCondition_LeavingWindow	在窗口外触发</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="lowThreshold">低阈值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置触发前点数（出发前数据）
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="preTriggerSamples">点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 AI 触发后继续采集点数（再触发次数）
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="reTriggerCount">再触发次数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetReTriggerCount(IntPtr hDevice, ulong reTriggerCount);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AI底层缓存大小 （调整这个值可以改变AI底层缓存大小，从而提高AI的效率）
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="bufferSize">设置的缓存大小</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetBufferSize(IntPtr hDevice, uint bufferSize);

        /////////////////////////////////////////////////
        /// <summary>
        /// 检查缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="avaliableSamples">数据缓存</param>
        /// <param name="overrun">指示是否产生了缓存溢出 true 表示缓存溢出  false表示缓存正常</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_CheckBufferStatus(IntPtr hDevice, out ulong avaliableSamples, out bool overrun);
        /// <summary>
        /// This adds a count of transferred samples to the plain status call. Both counts are
        /// 64-bit here. The out bool is marshalled by default as a 4-byte Win32 BOOL, where any
        /// nonzero value reads as true.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_CheckBufferStatusEx(IntPtr hDevice, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);
        /////////////////////////////////////////////////
        /// <summary>
        /// 模拟输入双采样模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="enable">是否开启双采样模式</param>
        /// <param name="powerFrequency">电源频率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SetDSMode(IntPtr hDevice, bool enable, int powerFrequency);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送AI软触发命令
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AI_SendSoftTrigger(IntPtr hDevice, int triggerMode);

        /////////////////////////////////////////////////
        /// <summary>
        ///  关闭外部校准
        /// </summary>
        /// <param name="DisableCalibration">AI是否关闭外部校准</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DisableAICalibration(IntPtr hDevice, bool DisableCalibration);

        /////////////////////////////////////////////////
        /// <summary>
        /// 添加数字采集通道
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="port">数组指针 存放想要添加的通道</param>
        /// <param name="portNum">port的长度</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_AddLines(IntPtr hDevice, int[] port, uint portNum);

        /////////////////////////////////////////////////
        /// <summary>
        /// 从缓存中读取数据
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">存放读取的数据</param>
        /// <param name="dataLength">想要读取的数据长度</param>
        /// <param name="timeOut">超时时间 机制等待时间 单位：ms 默认：10000</param>
        /// <param name="actualReadLength">读取到的数据点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_ReadData(IntPtr hDevice, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取单个采样值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="readValue">用来存放读取的采样值</param>
        /// <param name="portID">采集端口</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_ReadSinglePoint(IntPtr hDevice, byte[] readValue, int portID);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置采样速率
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="sampleRate">采样速率</param>
        /// <param name="actualSampleRate">实际采样率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置DI时钟源 取速率生效，则选择是时钟源
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="clockSource">时钟源 取值：
        ///  ZALLENOR_DI_Internal_Clock	板载时钟
        ///  ZALLENOR_DI_External_Clock	外部时钟
        ///  默认：板载时钟</param>
        /// <param name="externalClockTerminal">用作DI时钟的外部输入端口 外部时钟源取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="expectedRate">预期采样速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 启动采集
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_Start(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 停止采集
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_Stop(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置DI采集模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="mode">采集模式 取值：
        ///  ZALLENOR_DI_Finite	有限采样
        ///  ZALLENOR_DI_Continuous	连续采样
        ///  ZALLENOR_DI_Single	单点模式</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetMode(IntPtr hDevice, int mode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置有限采集点数
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="samplesToAcquire"></param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetSamplesToAcquire(IntPtr hDevice, int samplesToAcquire);

        /////////////////////////////////////////////////
        /// <summary>
        /// 查询双向缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="avaliableSamples">可用的数据点数</param>
        /// <param name="overrun">是否溢出 true 表示已经溢出，false表示没有溢出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_CheckBufferStatus(IntPtr hDevice, out ulong avaliableSamples, out bool overrun);
        /// <summary>
        /// This has the same layout as the AI variant, with 64-bit available and transferred
        /// counts. The widths must match the native export, or the out values land in the wrong
        /// bytes.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_CheckBufferStatusEx(IntPtr hDevice, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);

        /////////////////////////////////////////////////
        /// <summary>
        /// Start 触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerType">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 DI START 数字触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">起始触发信号源 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">上升沿或下降沿 只有 startTrigger时有效 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns></returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Analog	模拟触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerTyp">数字触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 Reference 数字触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">起始触发信号源 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">上升沿或下降沿 只有 startTrigger时有效 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送DI软触发命令
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SendSoftTrigger(IntPtr hDevice, int triggerMode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置触发前点数 （出发前数据）
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="preTriggerSamples">点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        /////////////////////////////////////////////////
        /// <summary>
        /// 添加数字输出通道
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="port">数组指针，存放想要添加的端口</param>
        /// <param name="portNum">port元素个数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_AddLines(IntPtr hDevice, int[] port, uint portNum);

        /////////////////////////////////////////////////
        /// <summary>
        /// 将数据写入缓存
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据数组指针</param>
        /// <param name="dataLength">想要写入的数据长度</param>
        /// <param name="timeOut">超时时间机制等待时间 单位：ms 默认：10000</param>
        /// <param name="actualReadLength">实际写入的数据个数</param>
        /// <returns></returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_WriteData(IntPtr hDevice, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 写入单个采样值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="writeValues">数据数组指针</param>
        /// <param name="portID">端口号</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_WriteSinglePoint(IntPtr hDevice, byte[] writeValues, int portID);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 DO 写入速率
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="updateRate">想要设置的更新速率</param>
        /// <param name="actualUpdateRate">实际的更新速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);


        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 DO 时钟
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="clockSource">时钟源 取值：
        ///  ZALLENOR_DO_Internal_Clock	板载时钟
        ///  ZALLENOR_DO_External_Clock	外部时钟
        ///  默认：板载时钟</param>
        /// <param name="externalClockTerminal">用作DO时钟的外部输入端口 外部时钟源取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="expectedRate">预期的采样速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 开始DO数据输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_Start(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 停止DO数据输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_Stop(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置DO采集模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="mode">采集模式 取值：
        ///  ZALLENOR_DO_Finite	有限输出
        ///  ZALLENOR_DO_ContinuousWrapping	连续环绕输出
        ///  ZALLENOR_DO_ContinuousNoWrapping	连续不环绕输出
        ///  ZALLENOR_DO_Single	单点输出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetMode(IntPtr hDevice, int mode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置输出点数
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="samplesToUpdate">输出点数</param>
        /// <returns></returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetSamplesToUpdate(IntPtr hDevice, int samplesToUpdate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 检查缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="availableSamples">可用的数据点数</param>
        /// <param name="overrun">是否溢出 true 已经溢出  false 没有溢出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_CheckBufferStatus(IntPtr hDevice, out uint availableSamples, out bool overrun);

        /// <summary>
        /// Here the available count is 32-bit (uint) while the transferred count is 64-bit. This
        /// differs from the AI and DI variants, so each declaration's widths must follow its own
        /// native export and must not be copied from another.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_CheckBufferStatusEx(IntPtr hDevice, out uint availableSamples, out ulong _transferedSamples, out bool overrun);
        /////////////////////////////////////////////////
        /// <summary>
        /// 设置 DO 触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerType">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 DO 数字触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">起始触发信号源 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">上升沿或下降沿 只有 startTrigger时有效 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 阻塞等待
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="done">true 表示完成  false表示未完成</param>
        /// <param name="timeOut">机制等待时间 传-1表示无限等待</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_WaitUntilDone(IntPtr hDevice, out bool done, int timeOut);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送DO软触发命令
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SendSoftTrigger(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置输出完成后的状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="state">输出完成后的状态 取值：
        /// ZALLENOR_OUT_HOLD_LAST  保持最后一个值
        /// ZALLENOR_DIGITAL_DEFAULT  数字默认值
        /// 默认值：数字默认值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DO_SetOutputCompleteState(IntPtr hDevice, int state);


        /////////////////////////////////////////////////
        /// <summary>
        /// 选择想要输出的模拟输出通道
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channelCount">通道个数 取值：0~7</param>
        /// <param name="channels">通道序号 数组 内存应该由用户分配 取值：0~7</param>
        /// <param name="lowRegion">输出低范围 数组指针 内存应由用户分配</param>
        /// <param name="highRegion">输出高范围 数组指针 内存应由用户分配</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AO时钟
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="clockSource">时钟源 取值：
        /// ZALLENOR_AO_Internal_Clock  板载时钟
        /// ZALLENOR_AO_External_Clock  外部时钟
        /// 默认：板载时钟</param>
        /// <param name="externalClockTerminal">用作AO时钟的外部输入端口 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="expectedRate">预期的采样速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AO输出速率
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="updateRate">输出速率</param>
        /// <param name="actualUpdateRate">实际输出速率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AO采集模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="mode">采集模式 取值：
        ///  ZALLENOR_AO_Finite	有限输出
        ///  ZALLENOR_AO_ContinuousWrapping	连续环绕输出
        ///  ZALLENOR_AO_ContinuousNoWrapping	连续不环绕输出
        ///  ZALLENOR_AO_Single	单点输出
        /// </param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetMode(IntPtr hDevice, uint mode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AO输出点数
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="sampleToUpdate">输出点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetSamplesToUpdate(IntPtr hDevice, uint sampleToUpdate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 启动AO数据输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_Start(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 停止AO数据输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_Stop(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 输出一个原始单点
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="writeValue">输出数据</param>
        /// <param name="channel">想要输出的AO通道索引 范围：0~7</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WriteRawSinglePoint(IntPtr hDevice, ushort[] writeValue, int channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 输出一个单点
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="writeValue">输出数据</param>
        /// <param name="channel">想要输出的AO通道索引 范围：0~7</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WriteSinglePoint(IntPtr hDevice, double[] writeValue, int channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 输出原始数据
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="dataLength">想要输出的数据点数</param>
        /// <param name="timeOut">超时时间机制等待时间 单位：ms 默认：10000</param>
        /// <param name="actualReadLength">实际输出的数据点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WriteRawData(IntPtr hDevice, ushort[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// This overload shares its export with the ushort[] overload, so the pointer must address
        /// 2-byte elements. dataLength counts points: 1000 points need at least 2000 bytes. The
        /// caller owns the memory and must keep it valid and fixed until the call returns.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WriteRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// This export has only a pointer form here, so callers must allocate unmanaged memory or
        /// pin a managed array themselves. The block must hold dataLength elements and stay valid
        /// and unmoved until the call returns.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WriteData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置AO Start 触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerType"> 取值：
        ///  ZALLENOR_TriggerType_Immediately立即触发
        /// ZALLENOR_TriggerType_Digital数字触发
        /// ZALLENOR_TriggerType_Soft软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetStartTriggerType(IntPtr hDevice, int triggerType);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 AO START 数字触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="triggerSource">触发源 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="triggerEdge">上升沿或者下降沿 只有 startTrigger时有效 取值：
        ///  ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 阻塞等待
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="done">true 表示完成  false表示未完成</param>
        /// <param name="timeOut">机制等待时间 默认传-1表示无限等待</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_WaitUntilDone(IntPtr hDevice, out bool done, int timeOut);

        /////////////////////////////////////////////////
        /// <summary>
        /// 查询缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="availableSamples">可用的数据点数</param>
        /// <param name="overrun">缓存溢出标识 true 表示缓存已经溢出  false表示缓存正常</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_CheckBufferStatus(IntPtr hDevice, out uint availableSamples, out bool overrun);

        /// <summary>
        /// As with the DO variant, the available count is 32-bit and the transferred count is
        /// 64-bit. The overrun flag is marshalled by default as a 4-byte BOOL.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_CheckBufferStatusEx(IntPtr hDevice, out uint availableSamples, out ulong _transferedSamples, out bool overrun);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置输出完成后的状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="state">输出完成后的状态 取值：
        ///  ZALLENOR_OUT_HOLD_LAST  保持最后一个值
        /// ZALLENOR_ZERO_VOLTAGE  输出零值电平
        /// 默认值：零值电平</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SetOutputCompleteState(IntPtr hDevice, int state);

        /////////////////////////////////////////////////
        /// <summary>
        /// 关闭外部校准
        /// </summary>
        /// <param name="DisableCalibration">AO是否关闭外部校准</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_DisableAOCalibration(IntPtr hDevice, bool DisableCalibration);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送AO软触发命令
        /// </summary>
        /// <param name="hDevice">设备句柄</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_AO_SendSoftTrigger(IntPtr hDevice);

        /////////////////////////////////////////////////
        /// <summary>
        /// 选择并启用一个计数器
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">需要配置的通道 取值：0~3 出厂默认第一个通道</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_EnableChannel(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器的初始脉冲数和计数方向
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="initCount">初始脉冲数</param>
        /// <param name="countDirection">计数方向 取值：
        ///  ZALLENOR_CI_Count_Up	向上计数
        ///  ZALLENOR_CI_Count_Down	向下计数
        ///  ZALLENOR_CI_Count_External	外部方向计数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetCounterParament(IntPtr hDevice, uint channel, int initCount, int countDirection);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置实际读取每个通道实际脉冲数的管脚
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="sourceTerminal">实际读取每个通道实际脉冲数的管脚 取值：
        ///  ZALLENOR_Counter_PFI_0	ZALLENOR_Counter_PFI_1
        ///  ZALLENOR_Counter_PFI_2	ZALLENOR_Counter_PFI_3
        ///  ZALLENOR_Counter_PFI_4	ZALLENOR_Counter_PFI_5
        ///  ZALLENOR_Counter_PFI_6	ZALLENOR_Counter_PFI_7
        ///  ZALLENOR_Counter_PFI_8	ZALLENOR_Counter_PFI_9
        ///  ZALLENOR_Counter_PFI_10	ZALLENOR_Counter_PFI_11
        ///  ZALLENOR_Counter_PFI_12	ZALLENOR_Counter_PFI_13
        ///  ZALLENOR_Counter_PFI_14	ZALLENOR_Counter_PFI_15</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetSourceTerminal(IntPtr hDevice, uint channel, int sourceTerminal);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置控制门的管脚
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="gateTerminal">控制门的管脚 取值：
        ///  ZALLENOR_Counter_PFI_0	ZALLENOR_Counter_PFI_1
        ///  ZALLENOR_Counter_PFI_2	ZALLENOR_Counter_PFI_3
        ///  ZALLENOR_Counter_PFI_4	ZALLENOR_Counter_PFI_5
        ///  ZALLENOR_Counter_PFI_6	ZALLENOR_Counter_PFI_7
        ///  ZALLENOR_Counter_PFI_8	ZALLENOR_Counter_PFI_9
        ///  ZALLENOR_Counter_PFI_10	ZALLENOR_Counter_PFI_11
        ///  ZALLENOR_Counter_PFI_12	ZALLENOR_Counter_PFI_13
        ///  ZALLENOR_Counter_PFI_14	ZALLENOR_Counter_PFI_15</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetGateTerminal(IntPtr hDevice, uint channel, int gateTerminal);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置辅助门的管脚
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="AUXTerminal">辅助门的管脚 取值：
        ///  ZALLENOR_Counter_PFI_0	ZALLENOR_Counter_PFI_1
        ///  ZALLENOR_Counter_PFI_2	ZALLENOR_Counter_PFI_3
        ///  ZALLENOR_Counter_PFI_4	ZALLENOR_Counter_PFI_5
        ///  ZALLENOR_Counter_PFI_6	ZALLENOR_Counter_PFI_7
        ///  ZALLENOR_Counter_PFI_8	ZALLENOR_Counter_PFI_9
        ///  ZALLENOR_Counter_PFI_10	ZALLENOR_Counter_PFI_11
        ///  ZALLENOR_Counter_PFI_12	ZALLENOR_Counter_PFI_13
        ///  ZALLENOR_Counter_PFI_14	ZALLENOR_Counter_PFI_15</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetAuxTerminal(IntPtr hDevice, uint channel, int AUXTerminal);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数输出管脚
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="OUTTerminal">计数输出的管脚 取值：
        /// ZALLENOR_Counter_PFI_0	ZALLENOR_Counter_PFI_1
        ///  ZALLENOR_Counter_PFI_2	ZALLENOR_Counter_PFI_3
        ///  ZALLENOR_Counter_PFI_4	ZALLENOR_Counter_PFI_5
        ///  ZALLENOR_Counter_PFI_6	ZALLENOR_Counter_PFI_7
        ///  ZALLENOR_Counter_PFI_8	ZALLENOR_Counter_PFI_9
        ///  ZALLENOR_Counter_PFI_10	ZALLENOR_Counter_PFI_11
        ///  ZALLENOR_Counter_PFI_12	ZALLENOR_Counter_PFI_13
        ///  ZALLENOR_Counter_PFI_14	ZALLENOR_Counter_PFI_15</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetOutTerminal(IntPtr hDevice, uint channel, int OUTTerminal);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置阈值荣登
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">通道 取值：0~3</param>
        /// <param name="idleState">电平 取值：
        /// ZALLENOR_NOT_A_TRANSITION
        ///  ZALLENOR_RISING_EDGE
        ///  ZALLENOR_FALLING_EDGE</param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetEdgeCountEvent(IntPtr hDevice, uint channel, int idleState, uint threshold);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器暂停触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="enable">true 为 启用  false为调研</param>
        /// <param name="pauseTriggerActiveLevel">高低电平 取值：
        ///  ZALLENOR_CO_LowLevel	
        ///  ZALLENOR_CO_HighLevel</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetPauseTriggerLevel(IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="mode">模式 取值：
        /// ZALLENOR_CI_EdgeCount	单个脉冲
        ///  ZALLENOR_CI_Measure_FrequencyOrPeriod	测量脉冲的频率&amp;周期 测量频率或周期
        ///  ZALLENOR_CI_Measure_Pulse	测量脉冲的脉宽
        ///  ZALLENOR_CI_Measure_EdgeSeparation	测量两个脉冲的边沿距离
        ///  ZALLENOR_CI_EncoderX1	开启x1编码
        ///  ZALLENOR_CI_EncoderX2	开启x2编码
        ///  ZALLENOR_CI_EncoderX4	开启x4编码
        ///  ZALLENOR_CI_EncoderTwoPulse	开启两路脉冲输入</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetMode(IntPtr hDevice, uint channel, int mode);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="type">计数类型 取值：
        ///  ZALLENOR_CI_ImplicitClk	默认时钟
        ///  ZALLENOR_CI_Internal	板载时钟
        ///  ZALLENOR_CI_External	外部时钟</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetCounterType(IntPtr hDevice, uint channel, int type);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置信号输出反向
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="SignalReverse">true 为 信号输出反向  false为正常</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetSignalReverse(IntPtr hDevice, uint channel, int SignalReverse);

        /////////////////////////////////////////////////
        /// <summary>
        /// 增量编码器计数方向
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="ZReloadEnabled">true 为 开启增量编码器计数方向  false为关闭</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetZReloadEnabled(IntPtr hDevice, uint channel, bool ZReloadEnabled);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器时钟
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="clockType">时钟类型 取值：
        ///  ZALLENOR_CI_ImplicitClk	默认时钟
        ///  ZALLENOR_CI_Internal	板载时钟
        ///  ZALLENOR_CI_External	外部时钟</param>
        /// <param name="externalTermninal">外部时钟管脚 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15
        ///  ZALLENOR_PXI_Trig_0	ZALLENOR_PXI_Trig_1
        ///  ZALLENOR_PXI_Trig_2	ZALLENOR_PXI_Trig_3
        ///  ZALLENOR_PXI_Trig_4	ZALLENOR_PXI_Trig_5
        ///  ZALLENOR_PXI_Trig_6	ZALLENOR_PXI_Trig_7</param>
        /// <param name="rate">外部时钟频率</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetSampleClock(IntPtr hDevice, uint channel, int clockType, int externalTermninal, double rate);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置需要读取的采样值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="samplesToAcquire">点数</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetSamplesToAcquire(IntPtr hDevice, uint channel, uint samplesToAcquire);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取单个采样值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="countValue">计数值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_ReadSingleCountValue(IntPtr hDevice, uint channel, out uint countValue);


        /////////////////////////////////////////////////
        /// <summary>
        /// 读取一组数据对
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="measureValue1">自动计算的频率、脉宽、脉间隔</param>
        /// <param name="measureValue2">边沿距离或占空比</param>
        /// <param name="timeOut">超时时间默认10000单位:ms</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_ReadSingleMeasureValue(IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeOut);

        /////////////////////////////////////////////////
        /// <summary>
        /// 读取一个计数值
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="countValuesunsigned">读取到计数</param>
        /// <param name="dataLength">计数数据长度</param>
        /// <param name="timeOut">超时时间默认10000单位:ms</param>
        /// <param name="actualReadLength">读取到几个有效计数值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_ReadCountValues(IntPtr hDevice, uint channel, uint[] countValuesunsigned, uint dataLength, int timeOut, out ulong actualReadLength);


        /////////////////////////////////////////////////
        /// <summary>
        /// 读取一组数据对
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="measureValues1">自动计算的频率、脉宽、脉间隔</param>
        /// <param name="measureValues2">边沿距离或占空比数据对</param>
        /// <param name="dataLength">数据长度</param>
        /// <param name="timeOut">超时时间默认10000单位:ms</param>
        /// <param name="actualReadLength">读取到的有效值</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_ReadMeasureValues(IntPtr hDevice, uint channel, double[] measureValues1, double[] measureValues2, uint dataLength, int timeOut, out ulong actualReadLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 启动计数器运行
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_Start(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 停止计数器运行
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_Stop(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 查询双向缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="avaliableSamples">可用的数据点数</param>
        /// <param name="overrun">是否溢出 true 表示已经溢出，false表示没有溢出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_CheckBufferStatus(IntPtr hDevice, uint channel, out ulong avaliableSamples, out bool overrun);
        /// <summary>
        /// This is the per-channel form, with the channel in 0 to 3 as for the other counter calls.
        /// Both counts are 64-bit, like the AI and DI variants.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_CheckBufferStatusEx(IntPtr hDevice, uint channel, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);
        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="triggerType">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 计数器 START 触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="triggerSource">触发源 取值：
        /// ZALLENOR_CI0_StartTrig	ZALLENOR_CO0_StartTrig
        ///  ZALLENOR_CI1_StartTrig	ZALLENOR_CO1_StartTrig
        ///  ZALLENOR_CI2_StartTrig	ZALLENOR_CO2_StartTrig
        ///  ZALLENOR_CI3_StartTrig	ZALLENOR_CO3_StartTrig</param>
        /// <param name="triggerEdge"> 上升沿或下降沿 只有 startTrigger时有效 取值：
        /// ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送CI软触发命令
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SendSoftTrigger(IntPtr hDevice, uint channel);

        /// <summary>
        /// The ZALLENOR_TimeBase_* constants are the only time-base values this class defines. The
        /// channel is a counter index, 0 to 3, as for the other counter calls.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CI_SetTimeBase(IntPtr hDevice, uint channel, int timeBase);




        /////////////////////////////////////////////////
        /// <summary>
        /// 开启计数器输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_EnableChannel(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器参数
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="pulseCount">输出脉冲数</param>
        /// <param name="IdleState">来完成输出脉冲数后的状态 取值：
        /// ZALLENOR_CO_LowLevel	低电平
        ///  ZALLENOR_CO_HighLevel	高电平</param>
        /// <param name="delay">延时输出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetCounterParament(IntPtr hDevice, uint channel, int pulseCount, int IdleState, double delay);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器输出管脚
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="OUTTerminal">输出管脚 取值：
        ///  ZALLENOR_Counter_PFI_0	ZALLENOR_Counter_PFI_1
        ///  ZALLENOR_Counter_PFI_2	ZALLENOR_Counter_PFI_3
        ///  ZALLENOR_Counter_PFI_4	ZALLENOR_Counter_PFI_5
        ///  ZALLENOR_Counter_PFI_6	ZALLENOR_Counter_PFI_7
        ///  ZALLENOR_Counter_PFI_8	ZALLENOR_Counter_PFI_9
        ///  ZALLENOR_Counter_PFI_10	ZALLENOR_Counter_PFI_11
        ///  ZALLENOR_Counter_PFI_12	ZALLENOR_Counter_PFI_13
       ///  ZALLENOR_Counter_PFI_14	ZALLENOR_Counter_PFI_15</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetOutTerminal(IntPtr hDevice, uint channel, int OUTTerminal);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器模式
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="mode">模式
        ///  ZALLENOR_CO_Mode_Finite	限模式
        /// ZALLENOR_CO_Mode_Continuous	连续模式
        /// 默认值：有限模式</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetMode(IntPtr hDevice, uint channel, int mode);

        /// <summary>
        /// The sample count is unsigned, 0 to 4294967295. A negative int must be cast explicitly
        /// and then wraps to a large count.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetSamplesToUpdate(IntPtr hDevice, uint channel, uint samplesToUpdate);

        /// <summary>
        /// The high and low tick counts set the two phases of one output period, so the period in
        /// ticks is highTicks + lowTicks. For example, 30 high and 70 low give a 100-tick period
        /// that is high 30% of the time.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetFrequency(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);


        /// <summary>
        /// This takes the same high and low tick pair as ZALLENOR_CO_SetFrequency, but binds to a
        /// separate export.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetFrequencyOnFly(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        /////////////////////////////////////////////////
        /// <summary>
        /// 开启计数器运行
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_Start(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 结束计数器输出
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_Stop(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="dataBuffer">数据数组地址</param>
        /// <param name="dataLength">数据长度</param>
        /// <param name="timeOut">超时时间默认10000单位:ms</param>
        /// <param name="actualWriteLength">实际写入到几个数据</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_WriteData(IntPtr hDevice, uint channel, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        /////////////////////////////////////////////////
        /// <summary>
        /// 查询双向缓存状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="avaliableSamples">可用的数据点数</param>
        /// <param name="overrun">是否溢出 true 表示已经溢出，false表示没有溢出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_CheckBufferStatus(IntPtr hDevice, uint channel, out uint avaliableSamples, out bool overrun);

        /// <summary>
        /// This is the per-channel form for counter output. The available count is 32-bit and the
        /// transferred count is 64-bit, matching the AO and DO variants rather than the CI one.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_CheckBufferStatusEx(IntPtr hDevice, uint channel, out uint avaliableSamples, out ulong _transferedSamples, out bool overrun);
        /////////////////////////////////////////////////
        /// <summary>
        /// 检查计数器状态
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="pulseTransfered">已经输出脉冲数</param>
        /// <param name="overrun">是否溢出 true 表示已经溢出，false表示没有溢出</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_CheckCounterStatus(IntPtr hDevice, uint channel, out uint pulseTransfered, out bool overrun);

        /////////////////////////////////////////////////
        /// <summary>
        /// 阻塞等待
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="done">true 表示完成  false表示未完成</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_WaitUntilDone(IntPtr hDevice, uint channel, out bool done);

        /// <summary>
        /// This is the output-side time-base setter. It has the same argument shape as
        /// ZALLENOR_CI_SetTimeBase but binds to a separate export.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetTimeBase(IntPtr hDevice, uint channel, int timeBase);


        /////////////////////////////////////////////////
        /// <summary>
        /// 设置计数器触发类型
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="triggerType">触发类型 取值：
        ///  JYPXIe5500_TriggerType_Immediately	立即触发
        ///  JYPXIe5500_TriggerType_Digital	数字触发
        ///  JYPXIe5500_TriggerType_Soft	软件触发</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        /////////////////////////////////////////////////
        /// <summary>
        /// 配置 计数器START 触发
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <param name="triggerSource">触发源 取值：
        /// ZALLENOR_C0_StartTrig、
        ///  ZALLENOR_C1_StartTrig、
        ///  ZALLENOR_C2_StartTrig、 
        ///  ZALLENOR_C3_StartTrig</param>
        /// <param name="triggerEdge">上升沿或下降沿 只有 startTrigger时有效 取值：
        /// ZALLENOR_Trigger_Edge_Rising	上升沿
        ///  ZALLENOR_Trigger_Edge_Falling	下降沿</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        /////////////////////////////////////////////////
        /// <summary>
        /// 发送COT软触发命令
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="channel">当前操作的计数器通道 取值：0~3</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_CO_SendSoftTrigger(IntPtr hDevice, uint channel);

        /////////////////////////////////////////////////
        /// <summary>
        /// 设置滤波器
        /// </summary>
        /// <param name="hDevice">设备操作句柄</param>
        /// <param name="line">PFI管脚 取值：
        ///  ZALLENOR_PFI_0	ZALLENOR_PFI_1
        ///  ZALLENOR_PFI_2	ZALLENOR_PFI_3
        ///  ZALLENOR_PFI_4	ZALLENOR_PFI_5
        ///  ZALLENOR_PFI_6	ZALLENOR_PFI_7
        ///  ZALLENOR_PFI_8	ZALLENOR_PFI_9
        ///  ZALLENOR_PFI_10	ZALLENOR_PFI_11
        ///  ZALLENOR_PFI_12	ZALLENOR_PFI_13
        ///  ZALLENOR_PFI_14	ZALLENOR_PFI_15</param>
        /// <param name="filterEnabled">开启或关闭滤波器</param>
        /// <param name="minPulseWidth">过滤掉的最小脉宽</param>
        /// <param name="actualMinPulseWidth">实际过滤掉的最小脉宽</param>
        /// <returns>取值：=0 成功  其余，参考【错误码】</returns>
        //////////////////////////////////////////////////
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ZALLENOR_SetPFIFilter(IntPtr hDevice, int line, bool filterEnabled, int minPulseWidth, out int actualMinPulseWidth);

    }
}
