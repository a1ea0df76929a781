/*
 * Declares the numeric codes and P/Invoke signatures for the native driver library named by
 * ZALBERIO_DLL_FILE_NAME, grouped by the driver parameter each set of codes belongs to. Every
 * import uses the stdcall convention and returns an Int32 status. JY9818Device and ReferenceClock
 * treat 0 as success, except for MELMETO_Open, where only a negative value means failure. Every
 * import other than the two open calls takes the IntPtr handle that those open calls return as its
 * first argument.
 */
using System;
using System.Runtime.InteropServices;

namespace MELMETO
{
    /// <summary>
    /// Holds only constants and static extern declarations and keeps no state.
    /// </summary>
    internal class JY9818Import
    {
        #region

        // 9818
        public const double MELMETO_MAX_SampleRate = 125000000.0;
        /// <summary>
        /// With the constant above, these bound the sample-rate range at 2000 to 125000000.
        /// </summary>
        public const double MELMETO_MIN_SampleRate = 2000.0;

        // MELMETO_DAQ_P_AI_StreamType
        public const int MELMETO_Finite = 0;
        /// <summary>
        /// Stream type codes: 0 for finite and 1 for continuous acquisition.
        /// </summary>
        public const int MELMETO_Continuous = 1;

        // MELMETO_DAQ_P_AI_ClkSrc
        public const int MELMETO_InternalClock = 0;
        /// <summary>
        /// Sample clock source codes, 0 internal and 1 external; MELMETO_AI_SetSampleClock takes an
        /// Int32 clockSource together with a separate externalSampleRate double.
        /// </summary>
        public const int MELMETO_ExternalClock = 1;

        // MELMETO_DAQ_P_AI_StartTrigType
        public const int MELMETO_TriggerType_Immediately = 0;
        /// <summary>
        /// The start trigger type codes are not declared in value order: immediate 0, soft 1,
        /// digital 2, analog 3.
        /// </summary>
        public const int MELMETO_TriggerType_Digital = 2;
        public const int MELMETO_TriggerType_Analog = 3;
        public const int MELMETO_TriggerType_Soft = 1;

        /// <summary>
        /// A separate 0 and 1 pair for start and reference in soft-trigger use; it is a different
        /// numbering from MELMETO_StartTrigger and MELMETO_RefTrigger further down, which are 3 and
        /// 4.
        /// </summary>
        public const int MELMETO_Soft_Start_Trigger = 0;
        public const int MELMETO_Soft_Ref_Trigger = 1;

        // MELMETO_DAQ_P_AI_StartTrigDg_Dir
        public const int MELMETO_DigitalTriggerEdge_Rising = 0;
        /// <summary>
        /// Edge codes, 0 rising and 1 falling, match the triggerEdge parameter of the digital start
        /// and reference trigger setters.
        /// </summary>
        public const int MELMETO_DigitalTriggerEdge_Falling = 1;

        // MELMETO_DAQ_P_AI_StartTrigDg_Src
        public const int MELMETO_DigitalTriggerSource_PXI_0 = 8;
        /// <summary>
        /// PXI_0 through PXI_7 run consecutively from 8 to 15, so line n has code 8 + n; for
        /// example PXI_5 is 13. TRIG_IN follows at 16.
        /// </summary>
        public const int MELMETO_DigitalTriggerSource_PXI_1 = 9;
        public const int MELMETO_DigitalTriggerSource_PXI_2 = 10;
        public const int MELMETO_DigitalTriggerSource_PXI_3 = 11;
        public const int MELMETO_DigitalTriggerSource_PXI_4 = 12;
        public const int MELMETO_DigitalTriggerSource_PXI_5 = 13;
        public const int MELMETO_DigitalTriggerSource_PXI_6 = 14;
        public const int MELMETO_DigitalTriggerSource_PXI_7 = 15;
        public const int MELMETO_DigitalTriggerSource_TRIG_IN = 16;
        // PXIe only
        public const int MELMETO_DigitalTriggerSource_PXIe_DStarB = 17;
        /// <summary>
        /// These two continue the sequence after TRIG_IN at 17 and 18.
        /// </summary>
        public const int MELMETO_DigitalTriggerSource_PXIe_DStarC = 18;

        // Source of the trigger signal that is sent by the onboard clock engine of the device when it generates a startTrigger
        // 信号源
        public const int MELMETO_TriggerOut_PXI_0 = 8;
        /// <summary>
        /// The trigger output codes reuse 8 to 15 for PXI_0 to PXI_7 and 16 for TRG_OUT, the same
        /// values as the digital trigger sources, so a code alone does not tell a source from a
        /// destination.
        /// </summary>
        public const int MELMETO_TriggerOut_PXI_1 = 9;
        public const int MELMETO_TriggerOut_PXI_2 = 10;
        public const int MELMETO_TriggerOut_PXI_3 = 11;
        public const int MELMETO_TriggerOut_PXI_4 = 12;
        public const int MELMETO_TriggerOut_PXI_5 = 13;
        public const int MELMETO_TriggerOut_PXI_6 = 14;
        public const int MELMETO_TriggerOut_PXI_7 = 15;
        public const int MELMETO_TriggerOut_TRG_OUT = 16;

        /// <summary>
        /// 定义设备通过Sample Clock同步时的信号
        /// </summary>
        public const int MELMETO_SyncSignal_PXI_0 = 8;
        /// <summary>
        /// The sync signal lines again map PXI_n to 8 + n, from 8 to 15, and this group has no code
        /// 16.
        /// </summary>
        public const int MELMETO_SyncSignal_PXI_1 = 9;
        public const int MELMETO_SyncSignal_PXI_2 = 10;
        public const int MELMETO_SyncSignal_PXI_3 = 11;
        public const int MELMETO_SyncSignal_PXI_4 = 12;
        public const int MELMETO_SyncSignal_PXI_5 = 13;
        public const int MELMETO_SyncSignal_PXI_6 = 14;
        public const int MELMETO_SyncSignal_PXI_7 = 15;

        /// <summary>
        /// Start and reference trigger signal codes, 3 and 4, which lie below the 8-based PXI line
        /// codes.
        /// </summary>
        public const int MELMETO_StartTrigger = 3;
        public const int MELMETO_RefTrigger = 4;

        // The device operates independently for reading and conversion operations.
        public const int MELMETO_Independent = 0;

        /// <summary>
        /// 
        /// 信号路由通道定义
        /// 
        /// 定义PXI触发backplane上是一个控制设备
        /// </summary>
        public const int MELMETO_MASTER = 1;

        /// <summary>
        /// 在master/slave模式下，PXI触发backplane同步信号将会被Slave设备忽略
        /// </summary>
        public const int MELMETO_SLAVE = 3;


        // MELMETO_DAQ_P_SyncSignal
        public const int SyncSignal_IN = 22;
        /// <summary>
        /// Sync signal codes are not contiguous: IN is 22 and OUT is 0, and PLL_SYNC_OUT follows IN
        /// at 23.
        /// </summary>
        public const int SyncSignal_OUT = 0;
        public const int MELMETO_PLL_SYNC_OUT = 23;

        // 9818 added ExternalReferenceClockSource

        public const int MELMETO_Onboard_10M = 0;
        /// <summary>
        /// ReferenceClock.Commit sends MELMETO_Onboard_10M for the internal source. For an external
        /// source it sends the ExternalReferenceClockTerminal value cast to int, so that enum's
        /// values have to equal these driver codes.
        /// </summary>
        public const int MELMETO_Extenal_Ref_10M = 1;

        /// <summary>
        /// ReferenceClock.Commit pairs the PXIe_Clk100 terminal with a fixed 100e6 frequency and
        /// ignores External.Frequency for it; the onboard code 0 is always sent with 10e6.
        /// </summary>
        public const int MELMETO_CB_100M = 2;        // PXIe CLK100

        // 开始触发 和 参考触发 触发类型

        /// <summary>
        /// 进入上升窗
        /// </summary>
        public const int MELMETO_AnalogTriggerCondition_RisingHysteresis = 2;
        /// <summary>
        /// 离开上升窗
        /// </summary>
        public const int MELMETO_AnaloglTriggerCondition_FallingHysteresis = 3;

        /// <summary>
        /// 进入下降窗
        /// </summary>
        public const int MELMETO_AnalogTriggerCondition_EnteringWindow = 0;
        /// <summary>
        /// 离开下降窗
        /// </summary>
        public const int MELMETO_AnaloglTriggerCondition_LeavingWindow = 1;

        /// <summary>
        /// 迟滞窗
        /// </summary>
        public const int MELMETO_AnalogTriggerType_Hysteresis = 1;
        /// <summary>
        /// 分离窗
        /// </summary>
        public const int MELMETO_AnalogTriggerType_Window = 0;

        /// <summary>
        /// Coupling codes, 1 for AC and 0 for DC; MELMETO_AI_EnableChannel takes one Int32 per
        /// channel in its coupling array.
        /// </summary>
        public const int MELMETO_AI_AC_Couple = 1;
        public const int MELMETO_AI_DC_Couple = 0;

        /// <summary>
        /// Input impedance codes, 1 for 50 ohm and 0 for 1 Mohm, given per channel in the impedance
        /// array of MELMETO_AI_EnableChannel.
        /// </summary>
        public const int MELMETO_AI_OHM_50 = 1;
        public const int MELMETO_AI_OHM_1M = 0;

        #endregion

        // dll 名称
        public const string ZALBERIO_DLL_FILE_NAME = "JY9818Core.dll";

        #region import

        /// <summary>
        /// 9818 一般API | 32-Bit Specific
        /// </summary>
        /// <param name="slotNumber"></param>
        /// <param name="hDevice"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_Open(Int32 slotNumber, out IntPtr hDevice);
        /// <summary>
        /// Opens by a string instead of a slot number; the string is marshalled with the default
        /// ANSI character set, and JY9818Device treats a negative return as failure.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_OpenByName(string slotNumber, out IntPtr hDevice);
        /// <summary>
        /// Frees the handle; JY9818Device calls it from Release and then zeroes its own copy so
        /// that the handle is not passed on again.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_Close(IntPtr hDevice);
        /// <summary>
        /// 禁用出厂矫正
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="disable"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_DisableCalibration(IntPtr hDevice, bool disable);
        /// <summary>
        /// 设置设备状态灯，用以指示同步状态
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="enable"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_SetDeviceStatusLed(IntPtr hDevice, bool enable, uint frequency);
        /// <summary>
        /// 获取设备唯一的ID号
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_GetDeviceID(IntPtr hDevice, out int deviceID);
        /// <summary>
        /// 获取设备的序列号
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="serialNumber"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, Int32 length = 10);
        /// <summary>
        /// 外部10MHz设置（支持无线PXIe）
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="clkSource"></param>
        /// <param name="frequnecy"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_SetDeviceReferenceClock(IntPtr hDevice, Int32 clkSource, double frequnecy);

        /// <summary>
        /// 设置采集卡通道并使能
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="channelCount"></param>
        /// <param name="channelNum"></param>
        /// <param name="lowrange"></param>
        /// <param name="highrange"></param>
        /// <param name="coupling"></param>
        /// <param name="impedance"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_EnableChannel(IntPtr hDevice, Int32 channelCount, Byte[] channelNum, double[] lowrange, double[] highrange, Int32[] coupling, Int32[] impedance);
        /// <summary>
        /// 设置采样时钟源
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="clockSource"></param>
        /// <param name="externalSampleRate"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetSampleClock(IntPtr hDevice, Int32 clockSource, double externalSampleRate);
        /// <summary>
        /// 锁定时钟PLL配置参数生效
        /// </summary>
        /// <param name="hDevice"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_CommitPLLConfiguration(IntPtr hDevice);
        /// <summary>
        /// 设置采集卡采样频率
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="sampleRate"></param>
        /// <param name="actualSampleRate"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);
        /// <summary>
        /// 设置采集卡任务类型
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetMode(IntPtr hDevice, Int32 mode);
        /// <summary>
        /// 设置采集卡采样数量
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="sampleToAcquire"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetSamplesToAcquire(IntPtr hDevice, UInt64 sampleToAcquire);
        /// <summary>
        /// 使采集卡开始等待接收触发信号
        /// </summary>
        /// <param name="hDevice"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_Start(IntPtr hDevice);
        /// <summary>
        /// 停止采集
        /// </summary>
        /// <param name="hDevice"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_Stop(IntPtr hDevice);

        /// <summary>
        /// Reads scaled samples into a managed double array, which is pinned for the call;
        /// actualReadLength carries the count the driver reports.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ReadData(IntPtr hDevice, double[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Binds the same native entry point as the double[] overload, because the entry name comes
        /// from the method name; the caller must supply an unmanaged or pinned buffer that stays
        /// valid for the whole call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Raw 16-bit samples; MELMETO_AI_ScaleData converts a buffer of this type into doubles for
        /// a given channel count.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ReadRawData(IntPtr hDevice, Int16[] dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// A streaming read into a caller-owned pointer buffer, with the same length, timeout and
        /// count parameters as the other read calls.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ReadStreamData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Pointer form of the raw read; the buffer must hold dataLength Int16 values and stay
        /// valid until the call returns.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, UInt32 dataLength, int timeOut, out UInt32 actualReadLength);
        /// <summary>
        /// Converts dataLength raw Int16 values into scaleData; both arrays are passed pinned, so
        /// scaleData must already be allocated at full length.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_ScaleData(IntPtr hDevice, Int32 channelCount, Int16[] rawData, double[] scaleData, Int32 dataLength);
        /// <summary>
        /// 设置采集卡启动触发类型
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="triggerTyp"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetStartTriggerType(IntPtr hDevice, Int32 triggerTyp);
        /// <summary>
        /// A C# bool parameter is marshalled by default as a 4-byte Win32 BOOL, which is the form
        /// the native side receives for disable.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_DisableTriggerDelay(IntPtr hDevice, bool disable);
        /// <summary>
        /// This call also takes a bool flag, marshalled in the same way as the call above.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_DisableMultiCardTriggerSync(IntPtr hDevice, bool disable);
        /// <summary>
        /// Takes the edge first and then the source, using the DigitalTriggerEdge codes 0 and 1 and
        /// the DigitalTriggerSource codes 8 to 18 declared above.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetDigitalStartTrigger(IntPtr hDevice, Int32 triggerEdge, Int32 triggerSource);
        /// <summary>
        /// The analog start triggers take the source as UInt32 rather than Int32; the window form
        /// takes both a high and a low threshold.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double highThreshold, Double lowThreshold);
        /// <summary>
        /// The edge form takes a single threshold.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double threshold);
        /// <summary>
        /// The hysteresis form takes a high and a low threshold, as the window form does.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double highThreshold, Double lowThreshold);
        /// <summary>
        /// The reference trigger setters below match the start trigger setters parameter for
        /// parameter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetReferenceTriggerType(IntPtr hDevice, Int32 triggerTyp);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetDigitalReferenceTrigger(IntPtr hDevice, Int32 triggerEdge, Int32 triggerSource);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double highThreshold, Double lowThreshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double threshold);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, UInt32 triggerSource, Int32 triggerCondition, Double highThreshold, Double lowThreshold);
        /// <summary>
        /// The pre-trigger count is a UInt32, while the retrigger count below is a UInt64.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetPreTriggerSamples(IntPtr hDevice, UInt32 preTriggerSamples);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SetReTriggerCount(IntPtr hDevice, UInt64 reTriggerCount);
        /// <summary>
        /// Reports through three out values: the available and transferred sample counts as 64-bit
        /// unsigned numbers, and an overrun flag marshalled as a 4-byte BOOL.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_CheckBufferStatus(IntPtr hDevice, out ulong avaliableSamples, out ulong transferedSamples, out bool overrun);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_AI_SendSoftTrigger(IntPtr hDevice, Int32 triggerMode);
        /// <summary>
        /// The sample clock topology and the start point topology are set by two separate calls,
        /// each taking an Int32 device role such as MELMETO_MASTER 1 or MELMETO_SLAVE 3.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_SetAISampleClkSyncTopology(IntPtr hDevice, Int32 devicePrepety);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_SetAIStartPointSyncTopology(IntPtr hDevice, Int32 devicePrepety);
        /// <summary>
        /// 信号路由
        /// </summary>
        /// <param name="hDevice"></param>
        /// <param name="sourceSignal"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_SignalRouting(IntPtr hDevice, Int32 sourceSignal, Int32 destination);
        /// <summary>
        /// Counterpart of MELMETO_SignalRouting, taking the same source and destination arguments.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_DisconnectSignalRouting(IntPtr hDevice, Int32 sourceSignal, Int32 distination);
        /// <summary>
        /// Called by JY9818Device.UpdateCalibrationInfo, which throws on any nonzero result.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern Int32 MELMETO_UpdateCalibrationInfo(IntPtr hDevice);
        #endregion
    }
}
