using System;
using System.Runtime.InteropServices;

namespace VALDERIX {

    /// <summary>
    /// JY5113Core.dll library import declarations
    /// </summary>
    internal class JY5113Import {


        /// <summary>
        /// Bandwidth codes are the order the native call expects, not ordered by frequency: 0 is
        /// 39K, 1 is 15K, 2 is 80K. Pick one by name, never by sorting or comparing the numbers.
        /// </summary>
        public const int VALDERIX_AI_BandWidth_39K = 0;   // 39K带宽
        public const int VALDERIX_AI_BandWidth_15K = 1;   // 15K带宽
        public const int VALDERIX_AI_BandWidth_80K = 2;   // 80K带宽

        
        /// <summary>
        /// Terminal configuration code for the terminal argument of VALDERIX_AI_EnableChannel. It
        /// shares the values 0 and 1 with many other groups here, so the compiler cannot catch a
        /// constant from the wrong group.
        /// </summary>
        public const int VALDERIX_AI_RSE = 0;             // AI采集时，端子连接方式为RES
        public const int VALDERIX_AI_Diff = 1;            // AI采集时，端子连接方式为Diff

        /// <summary>
        /// AI run modes for VALDERIX_AI_SetMode, which takes a uint. Single is 2 here, while the AO
        /// and DO groups put Single at 3. Mode values cannot be copied between subsystems.
        /// </summary>
        public const int VALDERIX_AI_Finite = 0;          // AI运行模式：有限点模式
        public const int VALDERIX_AI_Continuous = 1;      // AI运行模式：连续有限缓存模式
        public const int VALDERIX_AI_Single = 2;          // AI运行模式：单点模式

        /// <summary>
        /// AO run modes. Value 1 wraps the buffer and value 2 does not, so code that streams fresh
        /// data must pass 2. Single point is 3, unlike the AI and DI groups where it is 2.
        /// </summary>
        public const int VALDERIX_AO_Finite = 0;                  // AO运行模式：有限输出模式
        public const int VALDERIX_AO_ContinuousWrapping = 1;      // AO运行模式：有限回绕缓存模式
        public const int VALDERIX_AO_ContinuousNoWrapping = 2;    // AO运行模式：不回绕缓存模式
        public const int VALDERIX_AO_Single = 3;                  // AO运行模式：单点模式

        /// <summary>
        /// DI run modes use the same numbering as AI: 0 finite, 1 continuous, 2 single.
        /// VALDERIX_DI_SetMode takes an int while the AI variant takes a uint.
        /// </summary>
        public const int VALDERIX_DI_Finite = 0;          // DI运行模式：有限点模式
        public const int VALDERIX_DI_Continuous = 1;      // DI运行模式：连续模式
        public const int VALDERIX_DI_Single = 2;          // DI运行模式：单点模式

        /// <summary>
        /// DO run modes use the same numbering as AO: 0 finite, 1 wrapping, 2 no wrapping, 3
        /// single.
        /// </summary>
        public const int VALDERIX_DO_Finite = 0;                  // DO运行模式：有限点模式
        public const int VALDERIX_DO_ContinuousWrapping = 1;      // DO运行模式：连续回绕模式
        public const int VALDERIX_DO_ContinuousNoWrapping = 2;    // DO运行模式：连续不回绕模式
        public const int VALDERIX_DO_Single = 3;                  // DO运行模式：单点模式 

        /// <summary>
        /// Counter time base codes for the timeBase argument of the CI and CO SetTimeBase calls.
        /// The codes run from the fastest base to the slowest, so a larger code means a coarser
        /// tick. A tick on the 100M base lasts 10 ns; on the 5M base it lasts 200 ns.
        /// </summary>
        public const int VALDERIX_TimeBase_100M = 0;      // 计数器时间基准：100M   
        public const int VALDERIX_TimeBase_5M = 1;        // 计数器时间基准：5M   
        public const int VALDERIX_TimeBase_100K = 2;      // 计数器时间基准：100K   

        /// <summary>
        /// Counter measurement types for VALDERIX_CI_SetCounterType. Edge counting is 0 and the
        /// measurement types follow from 1 to 4.
        /// </summary>
        public const int VALDERIX_CI_EdgeCount = 0;                   // 计数器测量类型：边沿计数
       
        /// <summary>
        /// Frequency and period share one code. Which quantity comes back depends on how the read
        /// values are interpreted, not on a separate type.
        /// </summary>
        public const int VALDERIX_CI_Measure_FrequencyOrPeriod = 1;   // 计数器测量类型：频率或周期测量
        public const int VALDERIX_CI_Measure_PulseWidth = 2;          // 计数器测量类型：满脉冲宽度测量   
        public const int VALDERIX_CI_Measure_SemiPeriod = 3;          // 计数器测量类型：高脉冲周期测量   
        public const int VALDERIX_CI_Measure_EdgeSeparation = 4;      //计数器测量类型：上升沿间隔测量
        /// <summary>
        /// Encoder modes take codes 5 to 7 for X1, X2 and X4, and 8 for two-pulse. The X number is
        /// the count of edges per encoder cycle. For example, a 1000-line encoder gives 1000 counts
        /// per revolution in X1 and 4000 in X4.
        /// </summary>
        public const int VALDERIX_CI_EncoderX1 = 5;                   // 计数器测量类型：编码器X1模式   
        public const int VALDERIX_CI_EncoderX2 = 6;                   // 计数器测量类型：编码器X2模式  
        public const int VALDERIX_CI_EncoderX4 = 7;                   // 计数器测量类型：编码器X4模式  
        public const int VALDERIX_CI_EncoderTwoPulse = 8;             // 计数器测量类型：编码器双脉冲模式 

        /// <summary>
        /// Count direction codes for the countDirection argument of VALDERIX_CI_SetCounterParament.
        /// With 2, direction comes from an external signal, so the shown constant alone does not
        /// fix it.
        /// </summary>
        public const int VALDERIX_CI_Count_Up = 0;                    //计数器测量计数方向：向上计数
        public const int VALDERIX_CI_Count_Down = 1;                  // 计数器测量计数方向：向下计数   
        public const int VALDERIX_CI_Count_External = 2;              // 计数器测量计数方向：外部控制计数 

        /// <summary>
        /// Counter sample clock types for the clockType argument of VALDERIX_CI_SetSampleClock. Per
        /// its own comment, the implicit clock is the one used for edge counting.
        /// </summary>
        public const int VALDERIX_CI_ImplicitClock = 0;         // 计数器测量时钟类型：自动，边沿计数模式下使用  
        public const int VALDERIX_CI_InternalClock= 1;          // 计数器测量时钟类型：内部时钟

        /// <summary>
        /// With the external clock, the externalTermninal argument of VALDERIX_CI_SetSampleClock
        /// selects the input. The rate argument is then only the expected rate.
        /// </summary>
        public const int VALDERIX_CI_ExternalClock = 2;         // 计数器测量时钟类型：外部时钟

       

        /// <summary>
        /// Level codes used for pause trigger active level and for the output complete state
        /// arguments: 0 is low, 1 is high.
        /// </summary>
        public const int VALDERIX_LowLevel = 0;                   // 触发电平类型：低电平
        public const int VALDERIX_HighLevel = 1;                  // 触发电平类型：高电平

        /// <summary>
        /// Counter output start types. Soft is 3 and digital is 1, which matches the TriggerType
        /// group below, where 1 is digital and 3 is soft. That keeps the two groups interchangeable
        /// for those values, but this group has no code 2 for analog.
        /// </summary>
        public const int VALDERIX_CIO_Immediately = 0;            // 计数器输出类型：立即输出 
        public const int VALDERIX_CIO_Soft= 3;                    //计数器输出类型：软件触发输出
        public const int VALDERIX_CIO_Digital = 1;                // 计数器输出类型：数字脉冲触发输出 


        /// <summary>
        /// Reference clock selections for VALDERIX_SetDeviceReferenceClock. Per its own comment, code
        /// 0 gives 25M or 100M depending on the chassis, so derived rates cannot assume a single
        /// value.
        /// </summary>
        public const int VALDERIX_Internal_25M = 0;   // 内部参考时钟：25M或者100M，取决于PXI的后援规范
        public const int VALDERIX_PXIe_Clk100_100M = 1;   // 外部参考时钟：PXIe Clk100信号100M
        
        /// <summary>
        /// AI sample clock source for the clockSource argument of VALDERIX_AI_SetSampleClock. When
        /// this is 0, the externalClockTerminal argument is passed but not the selected source.
        /// </summary>
        public const int VALDERIX_AI_InternalClock = 0;   //AI采样时钟源类型：内部时钟
        public const int VALDERIX_AI_ExternalClock = 1;   //AI采样时钟源类型：外部时钟

        /// <summary>
        /// Trigger port codes for the triggerMode argument of the AI and DI SendSoftTrigger calls:
        /// 0 fires the start trigger, 1 the reference trigger.
        /// </summary>
        public const int VALDERIX_StartTrigger = 0;   // 触发端口类型：开始触发
        public const int VALDERIX_ReferenceTrigger = 1;   // 触发端口类型：参考触发
        

        /// <summary>
        /// Digital edge codes for every SetDigitalStartTrigger and SetDigitalReferenceTrigger call:
        /// 0 is rising, 1 is falling.
        /// </summary>
        public const int VALDERIX_DigitalTriggerEdge_Rising = 0;  // 数字触发边沿类型：上升沿
        public const int VALDERIX_DigitalTriggerEdge_Falling = 1; // 数字触发边沿类型：下降沿

        /// <summary>
        /// Analog edge codes share 0 and 1 with the digital edge codes, though they belong to a
        /// separate group.
        /// </summary>
        public const int VALDERIX_AnalogTriggerEdge_Rising = 0;   // 模拟触发边沿类型：上升沿
        public const int VALDERIX_AnalogTriggerEdge_Falling = 1;  // 模拟触发边沿类型：下降沿

        /// <summary>
        /// Window conditions numbered 0 and 1. The AnalogTriggerCondition group below numbers the
        /// same window conditions 2 and 3, so check which numbering the called function takes
        /// before passing one.
        /// </summary>
        public const int VALDERIX_AnalogWindowCondition_Entering = 0; // 模拟相窗口触发条件：进入
        public const int VALDERIX_AnalogWindowCondition_Leaving = 1;  // 模拟相窗口触发条件：离开


        /// <summary>
        /// Trigger type codes for the SetStartTriggerType and SetReferenceTriggerType calls. Analog
        /// (2) appears only with the AI trigger calls. The DI, DO, AO and counter calls are
        /// documented with digital, immediate and soft only.
        /// </summary>
        public const int VALDERIX_TriggerType_Immediately = 0;   // 触发类型：立即触发
        public const int VALDERIX_TriggerType_Digital = 1; // 触发类型：数字触发
        public const int VALDERIX_TriggerType_Analog = 2;  // 触发类型：模拟触发
        public const int VALDERIX_TriggerType_Soft = 3;  // 触发类型：软件触发

        /// <summary>
        /// Analog trigger type selects between hysteresis (0) and window (1). The level or edge
        /// detail is chosen separately by the condition codes.
        /// </summary>
        public const int VALDERIX_AnalogTriggerType_Hysteresis = 0;   // 模拟触发类型：边沿触发
        public const int VALDERIX_AnalogTriggerType_Window = 1; // 模拟触发类型：窗触发

        /// <summary>
        /// Hysteresis conditions take 0 and 1, and window conditions continue at 2 and 3 in the
        /// same group. A single condition argument can therefore tell all four apart.
        /// </summary>
        public const int VALDERIX_AnalogTriggerCondition_RisingHysteresis = 0;  // 模拟触发条件：上升迟滞
        public const int VALDERIX_AnaloglTriggerCondition_FallingHysteresis = 1; // 模拟触发条件：下降迟滞

        /// <summary>
        /// Window conditions in this group start at 2, unlike the AnalogWindowCondition group above
        /// that starts at 0.
        /// </summary>
        public const int VALDERIX_AnalogTriggerCondition_EnteringWindow = 2;  // 模拟触发条件：窗口进入
        public const int VALDERIX_AnaloglTriggerCondition_LeavingWindow= 3; // 模拟触发条件：窗口离开

        /// <summary>
        /// Digital trigger sources: codes 0 to 15 are PFI lines 0 to 15, so PFI n is code n. Codes
        /// 16 to 23 follow for the PXI trigger lines.
        /// </summary>
        public const int VALDERIX_DigitalTriggerSource_PFI_0 = 0;   // 数字触发源：PFI_0
        public const int VALDERIX_DigitalTriggerSource_PFI_1 = 1;  // 数字触发源：PFI_1
        public const int VALDERIX_DigitalTriggerSource_PFI_2 = 2;  // 数字触发源：PFI_2
        public const int VALDERIX_DigitalTriggerSource_PFI_3 = 3;   // 数字触发源：PFI_3
        public const int VALDERIX_DigitalTriggerSource_PFI_4 = 4;  // 数字触发源：PFI_4
        public const int VALDERIX_DigitalTriggerSource_PFI_5 = 5;  // 数字触发源：PFI_5
        public const int VALDERIX_DigitalTriggerSource_PFI_6 = 6;   // 数字触发源：PFI_6
        public const int VALDERIX_DigitalTriggerSource_PFI_7 = 7;  // 数字触发源：PFI_7
        public const int VALDERIX_DigitalTriggerSource_PFI_8 = 8;  // 数字触发源：PFI_8
        public const int VALDERIX_DigitalTriggerSource_PFI_9 = 9;   // 数字触发源：PFI_9
        public const int VALDERIX_DigitalTriggerSource_PFI_10 = 10;  // 数字触发源：PFI_10
        public const int VALDERIX_DigitalTriggerSource_PFI_11 = 11;  // 数字触发源：PFI_11
        public const int VALDERIX_DigitalTriggerSource_PFI_12 = 12;   // 数字触发源：PFI_12
        public const int VALDERIX_DigitalTriggerSource_PFI_13 = 13;  // 数字触发源：PFI_13
        public const int VALDERIX_DigitalTriggerSource_PFI_14 = 14;  // 数字触发源：PFI_14
        public const int VALDERIX_DigitalTriggerSource_PFI_15 = 15;   // 数字触发源：PFI_15
        /// <summary>
        /// PXI trigger line n is code 16 + n. For example, PXI_5 is 21.
        /// </summary>
        public const int VALDERIX_DigitalTriggerSource_PXI_0 = 16;  // 数字触发源：PXI_0
        public const int VALDERIX_DigitalTriggerSource_PXI_1 = 17;  // 数字触发源：PXI_1
        public const int VALDERIX_DigitalTriggerSource_PXI_2 = 18;   // 数字触发源：PXI_2
        public const int VALDERIX_DigitalTriggerSource_PXI_3 = 19;  // 数字触发源：PXI_3
        public const int VALDERIX_DigitalTriggerSource_PXI_4 = 20;  // 数字触发源：PXI_4
        public const int VALDERIX_DigitalTriggerSource_PXI_5 = 21;   // 数字触发源：PXI_5
        public const int VALDERIX_DigitalTriggerSource_PXI_6 = 22;  // 数字触发源：PXI_6
        public const int VALDERIX_DigitalTriggerSource_PXI_7 = 23;  // 数字触发源：PXI_7

        /// <summary>
        /// Internal trigger signals continue the same numbering after the PXI lines, from 24 to 37.
        /// These codes are valid only as digital trigger sources and collide with clock route codes
        /// of the same value in other groups.
        /// </summary>
        public const int VALDERIX_AI_StartTrig = 24;   // AI开始触发器
        public const int VALDERIX_AI_ReferenceTrig = 25;  // AI参考触发器
        public const int VALDERIX_DI_StartTrig = 26;  // DI开始触发器
        public const int VALDERIX_DI_ReferenceTrig = 27;  // DI参考触发器
        public const int VALDERIX_AO_StartTrig = 28;   // AO开始触发器
        public const int VALDERIX_DO_StartTrig = 29;  // DO开始触发器
        public const int VALDERIX_CIO0_StartTrig = 30;  // 计数器0开始触发器
        public const int VALDERIX_CIO1_StartTrig = 31; // 计数器1开始触发器
        public const int VALDERIX_CIO2_StartTrig = 32;   // 计数器2开始触发器
        public const int VALDERIX_CIO3_StartTrig = 33;  // 计数器3开始触发器
        /// <summary>
        /// Counter n internal output is code 34 + n here. The clock route group numbers the same
        /// outputs 32 + n, the routing input group 28 + n, and SignalSource 42 + n. Always take the
        /// constant from the group that matches the call.
        /// </summary>
        public const int VALDERIX_CO_0_Out = 34;  // 计数器0内部路由输出路由
        public const int VALDERIX_CO_1_Out = 35;  // 计数器1内部路由输出路由
        public const int VALDERIX_CO_2_Out = 36; // 计数器2内部路由输出路由
        public const int VALDERIX_CO_3_Out = 37;   // 计数器3内部路由输出路由



        /// <summary>
        /// Clock route codes for the externalClockTerminal argument of the SetSampleClock calls and
        /// the timebase and terminal setters. PFI n is code n, and PXI trigger n is 16 + n.
        /// </summary>
        public const int VALDERIX_Clock_PFI_0 = 0;    //构建时钟路由PFI0
        public const int VALDERIX_Clock_PFI_1 = 1;   //构建时钟路由PFI1
        public const int VALDERIX_Clock_PFI_2 = 2;    //构建时钟路由PFI2
        public const int VALDERIX_Clock_PFI_3 = 3;   //构建时钟路由PFI3
        public const int VALDERIX_Clock_PFI_4 = 4;    //构建时钟路由PFI4
        public const int VALDERIX_Clock_PFI_5 = 5;   //构建时钟路由PFI5
        public const int VALDERIX_Clock_PFI_6 = 6;    //构建时钟路由PFI6
        public const int VALDERIX_Clock_PFI_7 = 7;   //构建时钟路由PFI7
        public const int VALDERIX_Clock_PFI_8 = 8;    //构建时钟路由PFI8
        public const int VALDERIX_Clock_PFI_9 = 9;   //构建时钟路由PFI9
        public const int VALDERIX_Clock_PFI_10 = 10;      //构建时钟路由PFI10
        public const int VALDERIX_Clock_PFI_11 = 11;     //构建时钟路由PFI11
        public const int VALDERIX_Clock_PFI_12 = 12;      //构建时钟路由PFI12
        public const int VALDERIX_Clock_PFI_13 = 13;     //构建时钟路由PFI13
        public const int VALDERIX_Clock_PFI_14 = 14;      //构建时钟路由PFI14
        public const int VALDERIX_Clock_PFI_15 = 15;     //构建时钟路由PFI15
        public const int VALDERIX_Clock_PXI_Trig_0 = 16;      //构建时钟路由PXI_Trig0
        public const int VALDERIX_Clock_PXI_Trig_1 = 17;     //构建时钟路由PXI_Trig1
        public const int VALDERIX_Clock_PXI_Trig_2 = 18;      //构建时钟路由PXI_Trig2
        public const int VALDERIX_Clock_PXI_Trig_3 = 19;     //构建时钟路由PXI_Trig3
        public const int VALDERIX_Clock_PXI_Trig_4 = 20;      //构建时钟路由PXI_Trig4
        public const int VALDERIX_Clock_PXI_Trig_5 = 21;     //构建时钟路由PXI_Trig5
        public const int VALDERIX_Clock_PXI_Trig_6 = 22;      //构建时钟路由PXI_Trig6
        public const int VALDERIX_Clock_PXI_Trig_7 = 23;     //构建时钟路由PXI_Trig7
        /// <summary>
        /// Internal sample clocks take codes 24 to 31 in this group. The AI sample clock is 24 here
        /// but 34 in the SignalSource group.
        /// </summary>
        public const int VALDERIX_Inter_AI_SampleClock = 24;  //构建时钟路由Inter_AI_SampleClock
        public const int VALDERIX_Inter_AO_SampleClock = 25; //构建时钟路由Inter_AO_SampleClock
        public const int VALDERIX_Inter_DI_SampleClock = 26;  //构建时钟路由Inter_DI_SampleClock
        public const int VALDERIX_Inter_DO_SampleClock = 27; //构建时钟路由Inter_DO_SampleClock
        public const int VALDERIX_Inter_CI_0_SampleClock = 28;    //构建时钟路由Inter_CI_0_SampleClock
        public const int VALDERIX_Inter_CI_1_SampleClock = 29;   //构建时钟路由Inter_CI_1_SampleClock
        public const int VALDERIX_Inter_CI_2_SampleClock = 30;    //构建时钟路由Inter_CI_2_SampleClock
        public const int VALDERIX_Inter_CI_3_SampleClock = 31;   //构建时钟路由Inter_CI_3_SampleClock
        /// <summary>
        /// Counter n output is 32 + n in this group. For example, counter 2 is 34, the same value
        /// that means AI sample clock in the SignalSource group.
        /// </summary>
        public const int VALDERIX_Inter_CO_0_Output = 32;     //构建时钟路由Inter_CO_0_Output
        public const int VALDERIX_Inter_CO_1_Output = 33;   // 构建时钟路由Inter_CO_1_Output
        public const int VALDERIX_Inter_CO_2_Output = 34;      // 构建时钟路由Inter_CO_2_Output
        public const int VALDERIX_Inter_CO_3_Output = 35;     // 构建时钟路由Inter_CO_3_Output



        /// <summary>
        /// Digital trigger output terminals, PFI n as code n. The PXI entries drop the Digital
        /// prefix in their names but continue the numbering at 16.
        /// </summary>
        public const int VALDERIX_DigitalTriggerOut_PFI_0 = 0;   // 数字触发路由：PFI0
        public const int VALDERIX_DigitalTriggerOut_PFI_1 = 1;  // 数字触发路由：PFI1
        public const int VALDERIX_DigitalTriggerOut_PFI_2 = 2;  // 数字触发路由：PFI2
        public const int VALDERIX_DigitalTriggerOut_PFI_3 = 3;   // 数字触发路由：PFI3
        public const int VALDERIX_DigitalTriggerOut_PFI_4 = 4;  // 数字触发路由：PFI4
        public const int VALDERIX_DigitalTriggerOut_PFI_5 = 5;  // 数字触发路由：PFI5
        public const int VALDERIX_DigitalTriggerOut_PFI_6 = 6;   // 数字触发路由：PFI6
        public const int VALDERIX_DigitalTriggerOut_PFI_7 = 7;  // 数字触发路由：PFI7
        public const int VALDERIX_DigitalTriggerOut_PFI_8 = 8;  // 数字触发路由：PFI8
        public const int VALDERIX_DigitalTriggerOut_PFI_9 = 9;   // 数字触发路由：PFI9
        public const int VALDERIX_DigitalTriggerOut_PFI_10 = 10;  // 数字触发路由：PFI10
        public const int VALDERIX_DigitalTriggerOut_PFI_11 = 11;  // 数字触发路由：PFI11
        public const int VALDERIX_DigitalTriggerOut_PFI_12 = 12;   // 数字触发路由：PFI12
        public const int VALDERIX_DigitalTriggerOut_PFI_13 = 13;  // 数字触发路由：PFI13
        public const int VALDERIX_DigitalTriggerOut_PFI_14 = 14;  // 数字触发路由：PFI14
        public const int VALDERIX_DigitalTriggerOut_PFI_15 = 15;   // 数字触发路由：PFI15
        /// <summary>
        /// PXI trigger output n is 16 + n, the same values as the SignalDestination PXITrig group.
        /// </summary>
        public const int VALDERIX_TriggerOut_PXI_0 = 16;  // 数字触发路由：PXI_0
        public const int VALDERIX_TriggerOut_PXI_1 = 17;  // 数字触发路由：PXI_1
        public const int VALDERIX_TriggerOut_PXI_2 = 18;   // 数字触发路由：PXI_2
        public const int VALDERIX_TriggerOut_PXI_3 = 19;  // 数字触发路由：PXI_3
        public const int VALDERIX_TriggerOut_PXI_4 = 20;  // 数字触发路由：PXI_4
        public const int VALDERIX_TriggerOut_PXI_5 = 21;   // 数字触发路由：PXI_5
        public const int VALDERIX_TriggerOut_PXI_6 = 22;  // 数字触发路由：PXI_6
        public const int VALDERIX_TriggerOut_PXI_7 = 23;  // 数字触发路由：PXI_7

        /// <summary>
        /// Routing input terminals for counter source, gate and aux settings: PFI n is n and PXI
        /// trigger n is 16 + n, matching the other groups up to 23.
        /// </summary>
        public const int VALDERIX_PFI0_Input = 0;     //路由输入端子：PFI0
        public const int VALDERIX_PFI1_Input = 1;    //路由输入端子：PFI1
        public const int VALDERIX_PFI2_Input = 2;     //路由输入端子：PFI2
        public const int VALDERIX_PFI3_Input = 3;    //路由输入端子：PFI3
        public const int VALDERIX_PFI4_Input = 4;     //路由输入端子：PFI4
        public const int VALDERIX_PFI5_Input = 5;    //路由输入端子：PFI5
        public const int VALDERIX_PFI6_Input = 6;     //路由输入端子：PFI6
        public const int VALDERIX_PFI7_Input = 7;    //路由输入端子：PFI7
        public const int VALDERIX_PFI8_Input = 8;     //路由输入端子：PFI8
        public const int VALDERIX_PFI9_Input = 9;    //路由输入端子：PFI9
        public const int VALDERIX_PFI10_Input = 10;       //路由输入端子：PFI10
        public const int VALDERIX_PFI11_Input = 11;      //路由输入端子：PFI11
        public const int VALDERIX_PFI12_Input = 12;       //路由输入端子：PFI12
        public const int VALDERIX_PFI13_Input = 13;      //路由输入端子：PFI13
        public const int VALDERIX_PFI14_Input = 14;       //路由输入端子：PFI14
        public const int VALDERIX_PFI15_Input = 15;      //路由输入端子：PFI15
        public const int VALDERIX_PXI_Trig0_Input = 16;       //路由输入端子：PXI_Trig0
        public const int VALDERIX_PXI_Trig1_Input = 17;      //路由输入端子：PXI_Trig1
        public const int VALDERIX_PXI_Trig2_Input = 18;       //路由输入端子：PXI_Trig2
        public const int VALDERIX_PXI_Trig3_Input = 19;      //路由输入端子：PXI_Trig3
        public const int VALDERIX_PXI_Trig4_Input = 20;       //路由输入端子：PXI_Trig4
        public const int VALDERIX_PXI_Trig5_Input = 21;      //路由输入端子：PXI_Trig5
        public const int VALDERIX_PXI_Trig6_Input = 22;       //路由输入端子：PXI_Trig6
        public const int VALDERIX_PXI_Trig7_Input = 23;      //路由输入端子：PXI_Trig7
        /// <summary>
        /// From 24 on, this group diverges from SignalSource: the AI sample clock is 24 here but 34
        /// there, and counter 0 output is 28 here but 42 there.
        /// </summary>
        public const int VALDERIX_IN_AI_SampleClock = 24;     //路由输入端子：AI采样时钟
        public const int VALDERIX_IN_AO_SampleClock = 25;     //路由输入端子：AO输出时钟
        public const int VALDERIX_IN_DI_SampleClock = 26;     //路由输入端子：DI采样时钟
        public const int VALDERIX_IN_DO_SampleClock = 27;     //路由输入端子：DO输出时钟
        public const int VALDERIX_IN_CO_0_Output = 28;    //路由输入端子：计数器通道0内部输出
        public const int VALDERIX_IN_CO_1_Output = 29;   //路由输入端子：计数器通道1内部输出
        public const int VALDERIX_IN_CO_2_Output = 30;    //路由输入端子：计数器通道2内部输出
        public const int VALDERIX_IN_CO_3_Output = 31;   //路由输入端子：计数器通道3内部输出
        /// <summary>
        /// Internal timebase inputs end the group at 32 to 34, ordered 100M, 5M, 100K like the
        /// TimeBase group, but offset by 32. For example, 5M is 33 here and 1 in TimeBase.
        /// </summary>
        public const int VALDERIX_IN_CIO_100MHz = 32;     //路由输入端子：内部100M时钟
        public const int VALDERIX_IN_CIO_5MHz= 33;            // 路由输入端子：内部5M时钟 
        public const int VALDERIX_IN_CIO_100kHz= 34;          // 路由输入端子：内部100K时钟 

        /// <summary>
        /// Source codes for the sourceSignal argument of VALDERIX_SignalRouting. This group has the
        /// widest range, 0 to 48, because it lists triggers, sample clocks, counter outputs and
        /// timebases together.
        /// </summary>
        public const int SignalSource_VALDERIX_PFI0 = 0;   // 路由输入端子：PFI0
        public const int SignalSource_VALDERIX_PFI1 = 1;  // 路由输入端子：PFI1
        public const int SignalSource_VALDERIX_PFI2 = 2;  // 路由输入端子：PFI2
        public const int SignalSource_VALDERIX_PFI3 = 3;   // 路由输入端子：PFI3
        public const int SignalSource_VALDERIX_PFI4 = 4;  // 路由输入端子：PFI4
        public const int SignalSource_VALDERIX_PFI5 = 5;  // 路由输入端子：PFI5
        public const int SignalSource_VALDERIX_PFI6 = 6;   // 路由输入端子：PFI6
        public const int SignalSource_VALDERIX_PFI7 = 7;  // 路由输入端子：PFI7
        public const int SignalSource_VALDERIX_PFI8 = 8;  // 路由输入端子：PFI8
        public const int SignalSource_VALDERIX_PFI9 = 9;   // 路由输入端子：PFI9
        public const int SignalSource_VALDERIX_PFI10 = 10;  // 路由输入端子：PFI10
        public const int SignalSource_VALDERIX_PFI11 = 11;  // 路由输入端子：PFI11
        public const int SignalSource_VALDERIX_PFI12 = 12;   // 路由输入端子：PFI12
        public const int SignalSource_VALDERIX_PFI13 = 13;  // 路由输入端子：PFI13
        public const int SignalSource_VALDERIX_PFI14 = 14;  // 路由输入端子：PFI14
        public const int SignalSource_VALDERIX_PFI15 = 15;   // 路由输入端子：PFI15
        public const int SignalSource_VALDERIX_PXITrig0 = 16;  // 路由输入端子：PXI_Trig0
        public const int SignalSource_VALDERIX_PXITrig1 = 17;  // 路由输入端子：PXI_Trig1
        public const int SignalSource_VALDERIX_PXITrig2 = 18;   // 路由输入端子：PXI_Trig2
        public const int SignalSource_VALDERIX_PXITrig3 = 19;  // 路由输入端子：PXI_Trig3
        public const int SignalSource_VALDERIX_PXITrig4 = 20;  // 路由输入端子：PXI_Trig4
        public const int SignalSource_VALDERIX_PXITrig5 = 21;   // 路由输入端子：PXI_Trig5
        public const int SignalSource_VALDERIX_PXITrig6 = 22;  // 路由输入端子：PXI_Trig6
        public const int SignalSource_VALDERIX_PXITrig7 = 23;  // 路由输入端子：PXI_Trig7
        /// <summary>
        /// Start and reference trigger signals take 24 to 33 here, the same values as the trigger
        /// group above (24 to 33). So up to 33, those constants match this group one to one.
        /// </summary>
        public const int SignalSource_VALDERIX_AI_StartTrig= 24;    // 路由输入端子:AI开始触发器
        public const int SignalSource_VALDERIX_AI_ReferenceTrig= 25;   // 路由输入端子:AI参考触发器
        public const int SignalSource_VALDERIX_DI_StartTrig= 26;    // 路由输入端子:DI开始触发器
        public const int SignalSource_VALDERIX_DI_ReferenceTrig= 27;   // 路由输入端子:DI参考触发器
        public const int SignalSource_VALDERIX_AO_StartTrig= 28;    // 路由输入端子:AO开始触发器
        public const int SignalSource_VALDERIX_DO_StartTrig= 29;   // 路由输入端子:DO开始触发器
        public const int SignalSource_VALDERIX_CIO_0_StartTrig = 30;  // 路由输入端子:计数器0开始触发器
        public const int SignalSource_VALDERIX_CIO_1_StartTrig = 31;  // 路由输入端子:计数器1开始触发器
        public const int SignalSource_VALDERIX_CIO_2_StartTrig = 32;   // 路由输入端子:计数器2开始触发器
        public const int SignalSource_VALDERIX_CIO_3_StartTrig = 33;  // 路由输入端子:计数器3开始触发器
        /// <summary>
        /// Sample clocks follow at 34 to 41, with AI, AO, DI, DO, then counters 0 to 3. Counter n
        /// sample clock is 38 + n.
        /// </summary>
        public const int SignalSource_VALDERIX_AI_SampleClock = 34;   // 路由输入端子:AI采样时钟
        public const int SignalSource_VALDERIX_AO_SampleClock = 35;  // 路由输入端子:AO输出时钟
        public const int SignalSource_VALDERIX_DI_SampleClock = 36;  // 路由输入端子:DI采样时钟
        public const int SignalSource_VALDERIX_DO_SampleClock = 37;   // 路由输入端子:DO输出时钟
        public const int SignalSource_VALDERIX_CI_0_SampleClock = 38;  // 路由输入端子:CI_0采样时钟
        public const int SignalSource_VALDERIX_CI_1_SampleClock = 39;  // 路由输入端子:CI_1采样时钟
        public const int SignalSource_VALDERIX_CI_2_SampleClock = 40;   // 路由输入端子:CI_2采样时钟
        public const int SignalSource_VALDERIX_CI_3_SampleClock = 41;  // 路由输入端子:CI_3采样时钟
        /// <summary>
        /// Counter n output is 42 + n in this group. For example, counter 3 is 45.
        /// </summary>
        public const int SignalSource_VALDERIX_CO_0_Output = 42;   // 路由输入端子:计数器通道0内部输出
        public const int SignalSource_VALDERIX_CO_1_Output = 43;  // 路由输入端子:计数器通道1内部输出
        public const int SignalSource_VALDERIX_CO_2_Output = 44;   // 路由输入端子:计数器通道2内部输出
        public const int SignalSource_VALDERIX_CO_3_Output = 45;  // 路由输入端子:计数器通道3内部输出
        /// <summary>
        /// Internal timebases close the group at 46, 47 and 48. These are the highest source codes
        /// defined.
        /// </summary>
        public const int SignalSource_VALDERIX_CIO_100MHz = 46;   // 路由输入端子：内部100M时钟
        public const int SignalSource_VALDERIX_CIO_5MHz = 47;  // 路由输入端子：内部5M时钟
        public const int SignalSource_VALDERIX_CIO_100kHz= 48;  // 路由输入端子：内部100K时钟


        /// <summary>
        /// Destination terminals for VALDERIX_SignalRouting and VALDERIX_DisconnectSignalRouting. Only
        /// PFI and PXI trigger lines, 0 to 23, are defined as destinations, so internal signals can
        /// be routed out but not routed in through this call.
        /// </summary>
        public const int SignalDestination_VALDERIX_PFI0 = 0;     // 数字触发路由：PFI0
        public const int SignalDestination_VALDERIX_PFI1 = 1;    // 数字触发路由：PFI1
        public const int SignalDestination_VALDERIX_PFI2 = 2;     // 数字触发路由：PFI2
        public const int SignalDestination_VALDERIX_PFI3 = 3;    // 数字触发路由：PFI3
        public const int SignalDestination_VALDERIX_PFI4 = 4;     // 数字触发路由：PFI4
        public const int SignalDestination_VALDERIX_PFI5 = 5;    // 数字触发路由：PFI5
        public const int SignalDestination_VALDERIX_PFI6 = 6;     // 数字触发路由：PFI6
        public const int SignalDestination_VALDERIX_PFI7 = 7;    // 数字触发路由：PFI7
        public const int SignalDestination_VALDERIX_PFI8 = 8;     // 数字触发路由：PFI8
        public const int SignalDestination_VALDERIX_PFI9 = 9;    // 数字触发路由：PFI9
        public const int SignalDestination_VALDERIX_PFI10 = 10;   // 数字触发路由：PFI10
        public const int SignalDestination_VALDERIX_PFI11 = 11;  // 数字触发路由：PFI11
        public const int SignalDestination_VALDERIX_PFI12 = 12;   // 数字触发路由：PFI12
        public const int SignalDestination_VALDERIX_PFI13 = 13;  // 数字触发路由：PFI13
        public const int SignalDestination_VALDERIX_PFI14 = 14;   // 数字触发路由：PFI14
        public const int SignalDestination_VALDERIX_PFI15 = 15;  // 数字触发路由：PFI15
        /// <summary>
        /// PXI trigger n is 16 + n, the same values as the TriggerOut PXI constants.
        /// </summary>
        public const int SignalDestination_VALDERIX_PXITrig0 = 16;    // 数字触发路由：PXI_0
        public const int SignalDestination_VALDERIX_PXITrig1 = 17;   // 数字触发路由：PXI_1
        public const int SignalDestination_VALDERIX_PXITrig2 = 18;    // 数字触发路由：PXI_2
        public const int SignalDestination_VALDERIX_PXITrig3 = 19;   // 数字触发路由：PXI_3
        public const int SignalDestination_VALDERIX_PXITrig4 = 20;    // 数字触发路由：PXI_4
        public const int SignalDestination_VALDERIX_PXITrig5 = 21;   // 数字触发路由：PXI_5
        public const int SignalDestination_VALDERIX_PXITrig6 = 22;    // 数字触发路由：PXI_6
        public const int SignalDestination_VALDERIX_PXITrig7 = 23;   // 数字触发路由：PXI_7






        /// <summary>
        /// Every DllImport in this class names this constant, so renaming the file or moving it off
        /// the DLL search path breaks all entry points at once. The failure comes at the first call
        /// that uses an entry point, not when the assembly loads.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "JY5113Core.dll";


      


        /// <summary>
        /// 根据槽位号打开对应的JY5113板卡
        /// VALDERIX_Open
        /// </summary>
        /// <param name="slotNumber">参数 in，板卡的槽位序号 </param>
        /// <param name="hDevice">参数 out, 返回控制卡的句柄 </param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_Open(int slotNumber, out System.IntPtr hDevice);


        /// <summary>
        /// 根据槽位号打开对应的JY5113板卡
        /// VALDERIX_OpenByName
        /// </summary>
        /// <param name="slotNumber">参数 in，板卡的槽位序号, 格式为"槽位号-卡类型"例如"2-JY5112" </param>
        /// <param name="hDevice">参数 out, 返回控制卡的句柄 </param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_OpenByName(string slotNumber, out System.IntPtr hDevice);




        /// <summary>
        /// Connect a signal to a terminal
        /// </summary>
        /// <param name="hDevice">参数 in，Device handle</param>
        /// <param name="sourceSignal">the signal to be routed</param>
        /// <param name="terminal">the terminal</param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_SignalRouting(System.IntPtr hDevice, int sourceSignal, int terminal);

        /// <summary>
        /// Disconnect the signal routed to a terminal
        /// </summary>
        /// <param name="hDevice">参数 in，Device handle</param>
        /// <param name="terminal">the terminal</param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DisconnectSignalRouting(System.IntPtr hDevice, int terminal);

        /// <summary>
        /// Select the reference clock source
        /// </summary>
        /// <param name="hDevice">参数 in，设备句柄</param>
        /// <param name="clkSource">时钟源类型</param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_SetDeviceReferenceClock(System.IntPtr hDevice, int clkSource);

        /// <summary>
        /// Get device ID
        /// </summary>
        /// <param name="hDevice">in, device handle</param>
        /// <param name="deviceID">out, return device ID</param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_GetDeviceID(System.IntPtr hDevice, out int deviceID);


        /// <summary>
        /// Get device SerialNumber
        /// </summary>
        /// <param name="hDevice">in, device handle</param>
        /// <param name="serialNumber">out, return device SerialNumber</param>
        /// <param name="length">in, SerialNumber buffer length</param>
        /// <returns> 函数执行状态, 0 为成功执行, 其余为错误 </returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_GetDeviceSerialNumber(System.IntPtr hDevice, byte[] serialNumber, int length = 10);


        /// <summary>
        /// SetDeviceStatusLed
        /// </summary>
        /// <param name="hDevice">参数 in，设备句柄</param>
        /// <param name="enable">参数 in，开启离苏</param>
        /// <param name="frequency">参数 in, 闪烁频率</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_SetDeviceStatusLed(System.IntPtr hDevice, bool enable, uint frequency);




        /// <summary>
        /// 关闭指定的JY5113板卡
        /// VALDERIX_Close
        /// </summary>
        /// <param name="hDevice">参数 int，关闭的板卡的句柄</param>
        /// <returns>函数执行状态, 0 为成功执行, 其余为错误</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_Close(System.IntPtr hDevice);



        /// <summary>
        /// Enables the specified AI channels
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="channelCount">Number of channels</param>
        /// <param name="channels">Channel IDs to enable</param>
        /// <param name="lowRegion">Lower range limits for each channel</param>
        /// <param name="highRegion">Upper range limits for each channel</param>
        /// <param name="terminal">Terminal configuration mode</param>
        /// <param name="bandwidth">Channel bandwidth setting</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_EnableChannel(System.IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion, int terminal, int bandwidth);

        
        /// <summary>
        /// 选择AI采样时钟类型
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄。</param>
        /// <param name="clockSource">AI采样时钟类型</param>
        /// <param name="externalClockTerminal">时钟源</param>
        /// <param name="expectedRate">AI预期速度</param>
        /// <returns>函数执行状态, 0 为成功执行, 其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /// <summary>
        /// Sets the expected sample rate
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="sampleRate">Expected sample rate</param>
        /// <param name="actualSampleRate">Receives the actual sample rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetSampleRate(System.IntPtr hDevice, double sampleRate, out double actualSampleRate);



        /// <summary>
        /// Sets the expected convert (scan) rate
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="scanRate">Expected convert rate</param>
        /// <param name="actualScanRate">Receives the actual convert rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "VALDERIX_AI_SetConvertRate")]
        public static extern int VALDERIX_AI_SetScanRate(System.IntPtr hDevice, double scanRate, out double actualScanRate);
        /// <summary>
        /// Selects the AI acquisition mode
        /// </summary>
        /// <param name="hDevice">Device handle</param>
        /// <param name="mode">Desired acquisition mode</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetMode(System.IntPtr hDevice, uint mode);
        /// <summary>
        /// Sets the number of samples to acquire in finite mode
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="sampleToAcquire">Number of samples to acquire</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetSamplesToAcquire(System.IntPtr hDevice, uint sampleToAcquire);

        /// <summary>
        /// Starts the configured AI acquisition
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_Start(System.IntPtr hDevice);

        /// <summary>
        /// Stops the current AI acquisition
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_Stop(System.IntPtr hDevice);

        /// <summary>
        /// Reads analog input data (double)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Buffer to store acquired data</param>
        /// <param name="dataLength">Target number of samples to read</param>
        /// <param name="timeOut">Timeout for the read operation</param>
        /// <param name="actualReadLength">Receives the actual number of samples read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_ReadData(System.IntPtr hDevice, double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);



        /// <summary>
        /// Reads analog input data (pointer to unmanaged memory)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Unmanaged memory pointer to store acquired data</param>
        /// <param name="dataLength">Target number of samples to read</param>
        /// <param name="timeOut">Timeout for the read operation</param>
        /// <param name="actualReadLength">Receives the actual number of samples read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_ReadData(System.IntPtr hDevice, System.IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Reads analog input raw data (short)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Buffer to store acquired raw data</param>
        /// <param name="dataLength">Target number of samples to read</param>
        /// <param name="timeOut">Timeout for the read operation</param>
        /// <param name="actualReadLength">Receives the actual number of samples read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_ReadRawData(System.IntPtr hDevice, short[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// Reads analog input raw data (unmanaged)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Unmanaged buffer to store acquired raw data</param>
        /// <param name="dataLength">Target number of samples to read</param>
        /// <param name="timeOut">Timeout for the read operation</param>
        /// <param name="actualReadLength">Receives the actual number of samples read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_ReadRawData(System.IntPtr hDevice, System.IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        /// <summary>
        /// Reads a single analog input sample
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Buffer for the acquired sample</param>
        /// <param name="channelID">Channel index to read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_ReadSinglePoint(System.IntPtr hDevice, double[] dataBuffer, int channelID);

        /// <summary>
        /// Sets the trigger type for AI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerTyp">Desired trigger type (e.g., digital, analog, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetStartTriggerType(System.IntPtr hDevice, int triggerTyp);


        /// <summary>
        /// Configures digital trigger for AI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetDigitalStartTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// Configures analog window trigger for AI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Window trigger condition (enter/leave)</param>
        /// <param name="highThreshold">Upper threshold in volts</param>
        /// <param name="lowThreshold">Lower threshold in volts</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogWindowStartTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);


        /// <summary>
        /// Configures analog edge trigger for AI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Edge trigger condition (rising/falling)</param>
        /// <param name="threshold">Threshold voltage in volts</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogEdgeStartTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);


        /// <summary>
        /// Configures analog hysteresis trigger for AI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Hysteresis trigger condition (rising/falling)</param>
        /// <param name="highThreshold">Upper threshold in volts</param>
        /// <param name="lowThreshold">Lower threshold in volts</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogHysteresisStartTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);


        /// <summary>
        /// Sets the trigger type for AI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerTyp">Desired trigger type (e.g., digital, analog, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetReferenceTriggerType(System.IntPtr hDevice, int triggerTyp);


        /// <summary>
        /// Configures digital trigger for AI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetDigitalReferenceTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// Configures analog window trigger for AI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Window trigger condition (enter/leave)</param>
        /// <param name="highThreshold">Upper threshold in volts</param>
        /// <param name="lowThreshold">Lower threshold in volts</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogWindowReferenceTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);


        /// <summary>
        /// Configures analog edge trigger for AI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Edge trigger condition (rising/falling)</param>
        /// <param name="threshold">Threshold voltage in volts</param>
        /// <returns></returns>  
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogEdgeReferenceTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);


        /// <summary>
        /// Configures analog hysteresis trigger for AI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Analog trigger channel</param>
        /// <param name="triggerCondition">Hysteresis trigger condition (rising/falling)</param>
        /// <param name="highThreshold">Upper threshold in volts</param>
        /// <param name="lowThreshold">Lower threshold in volts</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogHysteresisReferenceTrigger(System.IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// Sets the number of pre-trigger samples for AI
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="preTriggerSamples">Number of pre-trigger samples</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetPreTriggerSamples(System.IntPtr hDevice, uint preTriggerSamples);
        /// <summary>
        /// Sets the number of retriggers for AI operations
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="reTriggerCount">Number of retriggers</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetReTriggerCount(System.IntPtr hDevice, ulong reTriggerCount);


        /// <summary>
        /// Sets the device internal FIFO cache depth for AI
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="bufferSize">Buffer size in samples</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetBufferSize(System.IntPtr hDevice, uint bufferSize);


        /// <summary>
        /// Queries the AI buffer status
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="avaliableSamples">Number of available samples</param>
        /// <param name="_transferedSamples">Total samples acquired</param>
        /// <param name="overrun">Overrun flag</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_CheckBufferStatus(System.IntPtr hDevice, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);

        /// <summary>
        /// Enables or disables DSA synchronous
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="enable">1 to enable DSA synchronous, 0 to disable DSA synchronous</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetDSMode(System.IntPtr hDevice, byte enable);

        /// <summary>
        /// Sends a software trigger for AI
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerMode">Trigger mode (start or reference)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SendSoftTrigger(System.IntPtr hDevice, int triggerMode);





      

        /// <summary>
        /// Enables or disables digital trigger delay
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="enable">True to enable, false to disable</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DisableDigitalTriggerDelay(System.IntPtr hDevice, bool enable);

        /// <summary>
        /// Enables or disables AI calibration
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="DisableCalibration">True to disable calibration, false to enable</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DisableAICalibration(System.IntPtr hDevice, bool DisableCalibration);
                


        /// <summary>
        /// Adds digital input lines
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="line">Line array</param>
        /// <param name="lineNum">Number of lines</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_AddLines(System.IntPtr hDevice, int[] line, uint lineNum);

        /// <summary>
        /// Reads digital input data
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Buffer to store read data</param>
        /// <param name="dataLength">Number of samples to read</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <param name="actualReadLength">Actual number of samples read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_ReadData(System.IntPtr hDevice, ushort[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);


        /// <summary>
        /// Reads a single digital input point
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="readValue">Buffer to store read data</param>
        /// <param name="portID">Port ID to read</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_ReadSinglePoint(System.IntPtr hDevice, byte[] readValue, int portID);

        /// <summary>
        /// Sets the expected sampling rate for the digital input channels
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="sampleRate">Expected sample rate</param>
        /// <param name="actualSampleRate">Actual sample rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetSampleRate(System.IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /// <summary>
        /// Sets the DI sampling clock
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="clockSource">Clock source type</param>
        /// <param name="externalClockTerminal">External clock terminal</param>
        /// <param name="expectedRate">Expected sampling rate</param>
        /// <returns></returns>
         [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetSampleClock(System.IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /// <summary>
        /// Starts the digital input acquisition
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_Start(System.IntPtr hDevice);

        /// <summary>
        /// Stops the digital input acquisition
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_Stop(System.IntPtr hDevice);



        /// <summary>
        /// Sets the acquisition mode for digital input
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="mode">Desired acquisition mode</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetMode(System.IntPtr hDevice, int mode);

        /// <summary>
        /// Sets the number of log samples to acquire
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="samplesToAcquire">Number of log samples</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetSamplesToAcquire(System.IntPtr hDevice, int samplesToAcquire);

        /// <summary>
        /// Queries the DI buffer status
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="avaliableSamples">Number of available samples</param>
        /// <param name="_transferedSamples">Total samples acquired</param>
        /// <param name="overrun">Overrun flag</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_CheckBufferStatus(System.IntPtr hDevice, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);

        /// <summary>
        /// Sets the trigger type for DI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerType">Desired trigger type (e.g., digital, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetStartTriggerType(System.IntPtr hDevice, int triggerType);


        /// <summary>
        /// Configures digital trigger for DI start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>        
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetDigitalStartTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// Sets the trigger type for DI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerTyp">Desired trigger type (e.g., digital, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetReferenceTriggerType(System.IntPtr hDevice, int triggerTyp);

        /// <summary>
        /// Configures digital trigger for DI Reference
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetDigitalReferenceTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);
        

        /// <summary>
        /// 发送软件触发信号
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="triggerMode">触发模式，包括DI的开始触发、参考触发</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SendSoftTrigger(System.IntPtr hDevice, int triggerMode);


        /// <summary>
        /// Sets the number of pre-trigger samples for DI
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="preTriggerSamples">Number of pre-trigger samples</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DI_SetPreTriggerSamples(System.IntPtr hDevice, uint preTriggerSamples);


        /// <summary>
        /// Adds digital output lines
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="line">Line array</param>
        /// <param name="LineNum">Number of lines</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_AddLines(System.IntPtr hDevice, int[] line, uint LineNum);

        /// <summary>
        /// Writes digital output data
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Data buffer to write</param>
        /// <param name="dataLength">Number of samples to write</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <param name="actualReadLength">Actual number of samples written</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_WriteData(System.IntPtr hDevice, ushort[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Writes a single digital output point
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="writeValues">Data to write</param>
        /// <param name="lineID">Line ID to write</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_WriteSinglePoint(System.IntPtr hDevice, byte[] writeValues, int lineID);

        /// <summary>
        /// Sets the update rate for DO operations
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="updateRate">Desired update rate</param>
        /// <param name="actualUpdateRate">Actual update rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetUpdateRate(System.IntPtr hDevice, double updateRate, out double actualUpdateRate);
        

        /// <summary>
        /// Selects the DO output clock type
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="clockSource">Clock source type (internal or external)</param>
        /// <param name="externalClockTerminal">External clock terminal number</param>
        /// <param name="expectedRate">Expected output rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetSampleClock(System.IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /// <summary>
        /// Starts the configured DO operation
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_Start(System.IntPtr hDevice);

        /// <summary>
        /// Stops the ongoing DO operation
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_Stop(System.IntPtr hDevice);


        /// <summary>
        /// Configures the operational mode for DO
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="mode">Desired mode (e.g., continuous, finite)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetMode(System.IntPtr hDevice, int mode);

        /// <summary>
        /// Sets the number of samples to update in DO
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="samplesToUpdate">Number of samples to update</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetSamplesToUpdate(System.IntPtr hDevice, int samplesToUpdate);

        /// <summary>
        /// Checks the status of the DO internal buffer
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="availableSamples">Number of writable data points</param>
        /// <param name="_transferedSamples">Total number of samples sent</param>
        /// <param name="overrun">Output boundary flag</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_CheckBufferStatus(System.IntPtr hDevice, out uint availableSamples, out ulong _transferedSamples, out bool overrun);


        /// <summary>
        /// Sets the trigger configuration for DO start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerType">Desired trigger type (e.g., digital, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetStartTriggerType(System.IntPtr hDevice, int triggerType);


        /// <summary>
        /// Configures digital trigger for DO start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetDigitalStartTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);


        /// <summary>
        /// Waits until the DO operation is completed
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="done">Indicates if the acquisition is done</param>
        /// <param name="timeOut">Timeout duration in milliseconds</param>
        /// <returns></returns>
         [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_WaitUntilDone(System.IntPtr hDevice, out bool done, int timeOut);


        /// <summary>
        /// Sends a software trigger to initiate DO operation
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SendSoftTrigger(System.IntPtr hDevice);

        /// <summary>
        /// Sets the output complete state for DO
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="state">Desired output complete state (e.g., high, low)</param>
        /// <returns></returns>
         [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DO_SetOutputCompleteState(System.IntPtr hDevice, int state);





        /// <summary>
        /// Sets the specified AO channels
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="channelCount">Number of channels</param>
        /// <param name="channels">Channel IDs to enable</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_EnableChannel(System.IntPtr hDevice, uint channelCount, char[] channels);


        /// <summary>
        /// 设置AO时钟触发类型
        /// </summary>
        /// <param name="hDevice">in, 设备句柄</param>
        /// <param name="clockSource">AO采样时钟源类型</param>
        /// <param name="externalClockTerminal">外部时钟路径</param>
        /// <param name="expectedRate">期望采样速度</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetSampleClock(System.IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);


        /// <summary>
        /// Sets the expected update rate for AO operations
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="updateRate">Desired update rate</param>
        /// <param name="actualUpdateRate">Actual update rate</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetUpdateRate(System.IntPtr hDevice, double updateRate, out double actualUpdateRate);

        /// <summary>
        /// Configures the operational mode for AO
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="mode">Desired acquisition mode</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetMode(System.IntPtr hDevice, uint mode);

        /// <summary>
        /// Sets the number of samples to update in AO mode
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="sampleToUpdate">Number of target update points</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetSamplesToUpdate(System.IntPtr hDevice, uint sampleToUpdate);

        /// <summary>
        /// Starts the configured AO operation
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_Start(System.IntPtr hDevice);

        /// <summary>
        /// Stops the ongoing AO operation
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_Stop(System.IntPtr hDevice);

        /// <summary>
        /// Writes a single analog output point (raw data)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="writeValue">Single output data</param>
        /// <param name="channel">Output channel</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WriteRawSinglePoint(System.IntPtr hDevice, ushort[] writeValue, int channel);

        /// <summary>
        /// Writes a single analog output point (double)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="writeValue">Single output data</param>
        /// <param name="channel">Output channel</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WriteSinglePoint(System.IntPtr hDevice, double[] writeValue, int channel);

        /// <summary>
        /// Writes analog output raw data (managed)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Data buffer to write</param>
        /// <param name="dataLength">Number of samples to write</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <param name="actualReadLength">Actual number of samples written</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WriteRawData(System.IntPtr hDevice, ushort[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);


        /// <summary>
        /// Writes analog output raw data (unmanaged)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Unmanaged buffer to write</param>
        /// <param name="dataLength">Number of samples to write</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <param name="actualReadLength">Actual number of samples written</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WriteRawData(System.IntPtr hDevice, System.IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Writes analog output data (double)
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="dataBuffer">Unmanaged buffer to write</param>
        /// <param name="dataLength">Number of samples to write</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <param name="actualReadLength">Actual number of samples written</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WriteData(System.IntPtr hDevice, System.IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        

        /// <summary>
        /// Sets the trigger configuration for AO start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerType">Desired trigger type (e.g., digital, immediate, soft)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetStartTriggerType(System.IntPtr hDevice, int triggerType);


        /// <summary>
        /// Configures digital trigger for AO start
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="triggerSource">Digital trigger source</param>
        /// <param name="triggerEdge">Trigger edge (rising or falling)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetDigitalStartTrigger(System.IntPtr hDevice, int triggerSource, int triggerEdge);


        /// <summary>
        /// Waits until the AO operation is completed
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="done">Indicates if the acquisition is done</param>
        /// <param name="timeOut">Timeout duration</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_WaitUntilDone(System.IntPtr hDevice, out bool done, int timeOut);


        /// <summary>
        /// Checks the status of the AO internal buffer
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="availableSamples">Number of writable data points</param>
        /// <param name="_transferedSamples">Total number of written samples</param>
        /// <param name="overrun">Indicates if data has overwritten</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_CheckBufferStatus(System.IntPtr hDevice, out uint availableSamples, out ulong _transferedSamples, out bool overrun);

        /// <summary>
        /// Sets the output complete state for AO
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="state">Desired output complete state (e.g., high, low)</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SetOutputCompleteState(System.IntPtr hDevice, int state);



     

        /// <summary>
        /// Enables or disables AO calibration
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="DisableCalibration">True to disable calibration, false to enable</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_DisableAOCalibration(IntPtr hDevice, bool DisableCalibration);
                



        /// <summary>
        /// 发送软件触发信号
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AO_SendSoftTrigger(System.IntPtr hDevice );

        /// <summary>
        /// 打开指定的计数器通道
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_EnableChannel(System.IntPtr hDevice, uint channel);

        /// <summary>
        /// 设置计数器的参数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="initCount">参量 in, 初试计数器的计数值</param>
        /// <param name="countDirection">参量 in, 初试计数器的方向</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetCounterParament(System.IntPtr hDevice, uint channel, int initCount, int countDirection);


        /// <summary>
        /// 设置计数器源端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="sourceTerminal">参量 in, 计数器通道的源端端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetSourceTerminal(System.IntPtr hDevice, uint channel, int sourceTerminal);


        /// <summary>
        /// 设置计数器门端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="gateTerminal">参量 in, 计数器通道的门端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetGateTerminal(System.IntPtr hDevice, uint channel, int gateTerminal);


        /// <summary>
        /// 设置计数器AUX端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="AUXTerminal">参量 in, 计数器通道的AUX端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetAuxTerminal(System.IntPtr hDevice, uint channel, int AUXTerminal);


        /// <summary>
        /// 设置计数器OUT端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="OUTTerminal">参量 in, 计数器通道的OUT端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetOutTerminal(System.IntPtr hDevice, uint channel, int OUTTerminal);

        /// <summary>
        /// 设置边沿计数事件信号
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="idleState">参量 in, 闲置状态</param>
        /// <param name="threshold">参量 in, 阈值</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetEdgeCountEvent(System.IntPtr hDevice, uint channel, int idleState, uint threshold);



        /// <summary>
        /// 设置计数器是否开启门控，且选择门控电平
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="enable">参量 in, 起使能作用</param>
        /// <param name="pauseTriggerActiveLevel">参量 in, 计数器通道的暂定触发器高低电平</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetPauseTriggerLevel(System.IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);


        /// <summary>
        /// 设置计数器值返回模式
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="Mode">参量 in, 模式类型</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetValueReturnMode(System.IntPtr hDevice, uint channel, int Mode);


        /// <summary>
        /// 设置计数模式
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="mode">参量 in, 通道模式</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetMode(System.IntPtr hDevice, uint channel, int mode);


        /// <summary>
        /// 设置计数器类型
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="type">参量 in, 通道类型</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetCounterType(System.IntPtr hDevice, uint channel, int type);


        /// <summary>
        /// 设置计数器信号反转
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="SignalReverse">参量 in, 是否反转</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetSignalReverse(System.IntPtr hDevice, uint channel, int SignalReverse);


        /// <summary>
        /// 设置计数器起始沿
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="StartingEdge">参量 in, 起始沿</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetStartingEdge(System.IntPtr hDevice, uint channel, int StartingEdge);


        /// <summary>
        /// 设置是否忽略任务第一个采样时钟
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="ignore">参量 in, 是否忽略任务第一个采样时钟</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetFirstSampleClock(System.IntPtr hDevice, uint channel, bool ignore);

        /// <summary>
        /// 设置是否重置计数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="ZReloadEnabled">参量 in, 是否重置计数</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetZReloadEnabled(System.IntPtr hDevice, uint channel, bool ZReloadEnabled);


        /// <summary>
        /// 选择CI采样时钟类型
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="clockType">参量 in, CI采样时钟类型</param>
        /// <param name="externalTermninal">参量 in, 外接时钟源端子</param>
        /// <param name="rate">参量 in, 预期时钟频率</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetSampleClock(IntPtr hDevice, uint channel, int clockType, int externalTermninal, double rate);

        /// <summary>
        /// 设置需要采样的数量
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="samplesToAcquire">参量 in, 采样数量</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetSamplesToAcquire(System.IntPtr hDevice, uint channel, uint samplesToAcquire);

        /// <summary>
        /// 读取单个计数器采集数据
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="countValue">参量 out, 计数器计数值</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_ReadSingleCountValue(System.IntPtr hDevice, uint channel, out uint countValue);


        /// <summary>
        /// 读取单个测量采集数据
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="measureValue1">参量 out, 测量值1</param>
        /// <param name="measureValue2">参量 out, 测量值2</param>
        /// <param name="timeOut">参量 in, 超时时间</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_ReadSingleMeasureValue(System.IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeOut);

        /// <summary>
        /// 读取计数器值
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="countValuesunsigned">参量 out, 计数器计数值</param>
        /// <param name="dataLength">参量 in, 目标采样数</param>
        /// <param name="timeOut">参量 in, 超时时间</param>
        /// <param name="actualReadLength">参量 out, 实际采样数</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_ReadCountValues(IntPtr hDevice, uint channel, uint[] countValuesunsigned, uint dataLength, int timeOut, out ulong actualReadLength);

        /// <summary>
        /// 读取测量值
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="measureValues1">参量 out, 周期计数器中，水平高脉冲；频率计数器中，频率值</param>
        /// <param name="measureValues2">参量 out, 周期计数器中，水平高脉冲；频率计数器中，无效的</param>
        /// <param name="dataLength">参量 in, 目标采样数</param>
        /// <param name="timeOut">参量 in, 超时时间</param>
        /// <param name="actualReadLength">参量 out, 实际采样数</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_ReadMeasureValues(IntPtr hDevice, uint channel, double[] measureValues1, double[] measureValues2, uint dataLength, int timeOut, out ulong actualReadLength);


        /// <summary>
        /// 启动输出过程
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 通道号</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_Start(System.IntPtr hDevice, uint channel);



        /// <summary>
        /// 停止输出任务
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 通道号</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_Stop(System.IntPtr hDevice, uint channel);


        /// <summary>
        /// 查询计数值采集任务的状态
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="avaliableSamples">参量 out, 已采集采样点数</param>
        /// <param name="_transferedSamples">参量 out, 主机累计采样总数，若采集已经停止，则主机累计采样总数设置为-1</param>
        /// <param name="overrun">参量 out, 缓冲区溢出标志，true，FIFO已被写过；false，FIFO未被写过</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_CheckBufferStatus(System.IntPtr hDevice, uint channel, out ulong avaliableSamples, out ulong _transferedSamples, out bool overrun);


        /// <summary>
        /// 设置开始触发器的类型 
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="triggerType">预期触发类型</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetStartTriggerType(System.IntPtr hDevice, uint channel, int triggerType);

        /// <summary>
        /// 设置开始触发器信号的数字端口和边沿
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="triggerSource">参量 in, 开始触发器信号的数字端口</param>
        /// <param name="triggerEdge">参量 in, 开始触发器信号的边沿触发类型</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetDigitalStartTrigger(System.IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        /// <summary>
        /// 发送软件触发信号
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SendSoftTrigger(System.IntPtr hDevice, uint channel);



        /// <summary>
        /// 设置计时器子系统的时间基数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="timeBase">参量 in, 时间基数类型</param>
        /// <param name="externalTimebaseFre">参量 in, 外置时基频率</param>
        /// <param name="actualTimebaseFre">参量 out, 实际时基频率</param>
        /// <returns> 函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CI_SetTimeBase(System.IntPtr hDevice, uint channel, int timeBase, double externalTimebaseFre, out double actualTimebaseFre);






        /// <summary>
        /// 打开指定的计数器通道
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_EnableChannel(System.IntPtr hDevice, uint channel);

        /// <summary>
        /// 设置计计数器的参数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="pulseCount">参量 in, 预期脉冲数</param>
        /// <param name="IdleState">参量 in, 闲置状态</param>
        /// <param name="delay">参量 in, 预期脉冲延时</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetCounterParament(System.IntPtr hDevice, uint channel, int pulseCount, int IdleState, double delay);


        /// <summary>
        /// 设置计数器源端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="sourceTerminal">参量 in, 计数器通道的源端端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetSourceTerminal(System.IntPtr hDevice, uint channel, int sourceTerminal);


        /// <summary>
        /// 设置计数器门端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="gateTerminal">参量 in, 计数器通道的门端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetGateTerminal(System.IntPtr hDevice, uint channel, int gateTerminal);

        /// <summary>
        /// 设置计数器OUT端子
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="OUTTerminal">参量 in, 计数器通道的OUT端子</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetOutTerminal(System.IntPtr hDevice, uint channel, int OUTTerminal);


        /// <summary>
        /// 设置计数器是否开启门控，且选择门控电平
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 下发通道号</param>
        /// <param name="enable">参量 in, 起使能作用</param>
        /// <param name="pauseTriggerActiveLevel">参量 in, 计数器通道的暂定触发器高低电平</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetPauseTriggerLevel(System.IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);



        /// <summary>
        /// 设置计数模式
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="mode">参量 in, 通道模式</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetMode(System.IntPtr hDevice, uint channel, int mode);


        /// <summary>
        /// 设置预期更新样本的数量
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="samplesToUpdate">参量 in, 预期更新样本的数量</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetSamplesToUpdate(System.IntPtr hDevice, uint channel, uint samplesToUpdate);


        /// <summary>
        /// 设置脉冲时间
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="highTicks">参量 in, 高电平脉冲时间</param>
        /// <param name="lowTicks">参量 in, 低电平脉冲时间</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetFrequency(System.IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);


        /// <summary>
        /// 实时更新输出频率
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="highTicks">参量 in, 高电平脉冲时间</param>
        /// <param name="lowTicks">参量 in, 低电平脉冲时间</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetFrequencyOnFly(System.IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);


        /// <summary>
        /// 启动输出过程
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_Start(System.IntPtr hDevice, uint channel);

        /// <summary>
        /// 停止输出任务
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_Stop(System.IntPtr hDevice, uint channel);


        /// <summary>
        /// 写入周期脉冲控制数据
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="dataBuffer">参量 in, 脉冲控制数据</param>
        /// <param name="dataLength">参量 in, 数据长度</param>
        /// <param name="timeOut">参量 in, 超时时间</param>
        /// <param name="actualWriteLength">参量 out, 实际采样数</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_WriteData(System.IntPtr hDevice, uint channel, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        /// <summary>
        /// 查询计数器输出任务缓冲区状态
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="avaliableSamples">参量 out, 可写点数</param>
        /// <param name="_transferedSamples">参量 out, 主机累计采样总数，若采集已经停止，则主机累计采样总数设置为-1</param>
        /// <param name="overrun">参量 out, 缓冲区溢出标志，true，FIFO已被写过；false，FIFO未被写过</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_CheckBufferStatus(System.IntPtr hDevice, uint channel, out uint avaliableSamples, out ulong _transferedSamples, out bool overrun);

        /// <summary>
        /// 查询计数器输出任务计数器状态
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 通道号</param>
        /// <param name="pulseTransfered">参量 out, 计数器已输出脉冲宽度信号的个数</param>
        /// <param name="overrun">参量 out, 缓冲区溢出标志，true，FIFO已被写过；false，FIFO未被写过</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_CheckCounterStatus(System.IntPtr hDevice, uint channel, out uint pulseTransfered, out bool overrun);

        /// <summary>
        /// 等待计数器输出任务完成
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="done">计数器操作是否已经完成</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_WaitUntilDone(System.IntPtr hDevice, uint channel, out bool done);

        /// <summary>
        /// 设置计时器子系统的时间基数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="timeBase">参量 in, 时间基数类型</param>
        /// <param name="externalTimebaseFre">参量 in, 外置时基频率</param>
        /// <param name="actualTimebaseFre">参量 out, 实际时基频率</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetTimeBase(System.IntPtr hDevice, uint channel, int timeBase, double externalTimebaseFre, out double actualTimebaseFre);

        /// <summary>
        /// 设置开始触发器的类型
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="triggerType">参量 in, 预期触发类型</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetStartTriggerType(System.IntPtr hDevice, uint channel, int triggerType);

        /// <summary>
        /// 设置开始触发器信号的数字端口和边沿
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <param name="triggerSource">参量 in, 开始触发器信号的数字端口</param>
        /// <param name="triggerEdge">参量 in, 开始触发器信号的边沿触发类型</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SetDigitalStartTrigger(System.IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);


        /// <summary>
        /// 瞬间发送软件触发信号
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄</param>
        /// <param name="channel">参量 in, 设置通道号</param>
        /// <returns>函数执行状态，0为成功执行，其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_CO_SendSoftTrigger(System.IntPtr hDevice, uint channel);




        /// <summary>
        /// Enable/disable the PFI Filter
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="line">Line to disable/enable</param>
        /// <param name="filterEnabled">True to enable, false to disbale</param>
        /// <param name="minPulseWidth">Minimum pulse width to filter</param>
        /// <param name="actualMinPulseWidth">Actual minimum pulse width</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_SetPFIFilter(System.IntPtr hDevice, int line, bool filterEnabled, int minPulseWidth, out int actualMinPulseWidth);

        /// <summary>
        /// Sets device properties
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="devicePrepety">Property type</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_SetDeviceProperty(System.IntPtr hDevice, int devicePrepety);



        /// <summary>
        /// Configures whether to enable multi-channel settings for analog trigger
        /// </summary>
        /// <param name="hDevice">Board handle</param>
        /// <param name="isEnableMultichannelConfig">Enable multi-channel configuration</param>
        /// <param name="isResultAnd">Result type: 0 for OR, 1 for AND</param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_AI_SetAnalogTriggerMultiChannelMode(System.IntPtr hDevice, bool isEnableMultichannelConfig, int isResultAnd);


        /// <summary>
        /// 热插拔之后，设置更新板卡校准参数
        /// </summary>
        /// <param name="hDevice">参量 in, 设备句柄。</param>
        /// <returns>函数执行状态, 0 为成功执行, 其余为错误。</returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME)]
        public static extern int VALDERIX_UpdateCalibrationInfo(System.IntPtr hDevice);

    }


    
}
