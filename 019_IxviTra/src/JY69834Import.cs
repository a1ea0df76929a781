/*
 * Declares the native entry points of WD-Dask64.dll used to drive the card: registration and
 * release, native buffer allocation, channel, timing and trigger setup, signal routing, continuous
 * and DMA acquisition with status polling, and waveform measurement. The ID returned by a register
 * call is the cardNumber the other calls take, and the bufferId handed back by
 * WD_AI_ContBufferSetup is the bufId the read and transfer calls name. The internal enums below
 * hold the numeric codes for the range, channel parameter, clock, trigger and mode arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace IxviTra
{
    /// <summary>
    /// WD-Dask64.dll library import declarations of the 69834 cards (only the functions the
    /// drivers call; 015 JalnoTia opens its card through this class too).
    /// Every call returns a status, 0 or more for success and negative for an error.
    /// </summary>
    public class JY69834Import
    {
        /// <summary>
        /// Every DllImport in this class names this constant.
        /// </summary>
        public const string WD_DLL_FILE_NAME = "WD-Dask64.dll";

        /// <summary>
        /// 注册板卡，返回后续调用使用的板卡ID，负数为错误
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Register_Card(ushort cardType, ushort cardNum);

        /// <summary>
        /// 按PXI槽位地址注册板卡
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Register_Card_By_PXISlot_GA(ushort cardType, ushort slot);

        /// <summary>
        /// Takes the ID returned by either register call.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Release_Card(ushort cardNumber);

        /// <summary>
        /// Returns native memory that nothing in .NET reclaims; it has to go back through
        /// WD_Buffer_Free on the same card.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern IntPtr WD_Buffer_Alloc(ushort cardNumber, uint size);

        /// <summary>
        /// Takes a pointer from WD_Buffer_Alloc on the same card; the caller's IntPtr is left
        /// unchanged, so it should not be used again after this call.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_Buffer_Free(ushort cardNumber, IntPtr buffer);

        /// <summary>
        /// 设置一个通道的量程(SignalRange)
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_CH_Config(ushort cardNumber, short channel, ushort adRange);

        /// <summary>
        /// 设置一个通道的参数(AnalogInputParam)
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_CH_ChangeParam(ushort cardNumber, short channel, ushort param, ushort value);

        /// <summary>
        /// With no MarshalAs attribute, each bool crosses as a four-byte Win32 BOOL holding 0 or 1.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_Config(ushort cardNumber, ushort timeBase, bool adDutyRestore, ushort convSrc, bool doubleEdged, bool bufAutoReset);

        /// <summary>
        /// 触发配置：方式(TriggerType)、源(TriggerSource)、边沿(TriggerSlope)、模拟触发通道和电平、触发后/前点数、延时及重触发次数
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_Trig_Config(ushort cardNumber, ushort trigType, ushort trigSrc, ushort trigSlope, ushort anaTrigChan, double anaTrigLevel,
            uint postTrigScans, uint preTrigScans, uint trigDelayTicks, uint reTrigCount);

        /// <summary>
        /// modeCtrl is a bit word; flags such as AD_TRIG_MODE.AD_TRIG_BY_SOFTWARE (0x1) are
        /// combined into it with OR.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_Set_Mode(ushort cardNumber, ushort modeCtrl, ushort iterCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_SoftTriggerGen(ushort cardNumber, byte op);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_Route_Signal(ushort cardNumber, ushort signal, ushort route, ushort direction);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_Signal_DisConn(ushort cardNumber, ushort signal, ushort route);

        /// <summary>
        /// enable also crosses as a four-byte BOOL.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_AsyncDblBufferMode(ushort cardNumber, bool enable);

        /// <summary>
        /// 登记采集缓冲区(count个值)，返回其ID
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_ContBufferSetup(ushort cardNumber, IntPtr buffer, uint count, out ushort bufferId);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_ContBufferReset(ushort cardNumber);

        /// <summary>
        /// 启动多通道采集：每通道readCount点，扫描与采样间隔以时基tick计
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_ContReadMultiChannels(ushort cardNumber, ushort numChans, ushort[] chans, ushort bufId, uint readCount,
            uint scanIntrv, uint sampIntrv, ushort syncMode);

        /// <summary>
        /// stopped and accessCnt are set through out parameters, while the return value carries
        /// only the status.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_AsyncCheck(ushort cardNumber, out byte stopped, out uint accessCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_AsyncDblBufferHalfReady(ushort cardNumber, out byte halfReady, out byte stopFlag);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_AsyncReTrigNextReady(ushort cardNumber, out byte ready, out byte stopFlag, out uint rdyTrigCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_ConvertCheck(ushort cardNumber, out byte stopped);

        /// <summary>
        /// 从板载内存取最多size个值到缓冲区bufId
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_DMA_TransferBySize(ushort cardNumber, float timeout, ushort bufId, uint size,
            out uint transferCount, out uint remainCount, out byte stopped);

        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_AI_AsyncClear(ushort cardNumber, out uint startPos, out uint accessCnt);

        /// <summary>
        /// 量程代码(SignalRange)的满量程(V，峰峰值)
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern double WD_GetADFullRange(ushort adRange);

        /// <summary>
        /// 对一段波形(采样率单位kS/s)做幅度与时间测量，结果写入record[0]
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        internal static extern short WD_MeasureStatistic(ushort cardNumber, double sampleRateKS, double fullRange, double[] data, uint count,
            [In, Out] wd_record[] record, [In, Out] wd_histogram[] histogram);
    }

    /// <summary>
    /// Range codes start at 1, so 0, the default of an unset SignalRange, names no range here.
    /// </summary>
    internal enum SignalRange
    {
        AD_B_10_V = 1,
        AD_B_5_V = 2,
        AD_B_1_V = 3,
        AD_B_0_5_V = 4,
        AD_B_0_1_V = 5
    }

    /// <summary>
    /// A zero value of this enum is CH_PARAM_IMPEDANCE, so an unset parameter field selects
    /// impedance.
    /// </summary>
    internal enum AnalogInputParam
    {
        CH_PARAM_IMPEDANCE = 0,
        CH_PARAM_COUPLING = 1,
        CH_PARAM_SIGNAL_FIR = 2
    }

    /// <summary>
    /// CLK_IMM is 0, so an unset clock value chooses it.
    /// </summary>
    internal enum ClockSrcType
    {
        CLK_IMM = 0,
        CLK_ExtOutNeg = 1,
        CLK_ExtRef = 2,
        CLK_ExtTBC = 3,
        CLK_ExtPxiRef = 4,
        CLK_ExtPxiClk = 5
    }

    /// <summary>
    /// TRIG_POST is 0, so a zeroed trigger type means post-trigger.
    /// </summary>
    internal enum TriggerType
    {
        TRIG_POST = 0,
        TRIG_PRE = 1,
        TRIG_MIDDLE = 2,
        TRIG_DELAY = 3
    }

    /// <summary>
    /// TRIG_IMM is 0, so an unset source selects it.
    /// </summary>
    internal enum TriggerSource
    {
        TRIG_IMM = 0,
        TRIG_EXT = 1,
        TRIG_ANALOG = 2,
        TRIG_SYN_SSI = 3,
        TRIG_DIFF = 4,
        TRIG_DIFF_PXIE = 5
    }

    internal enum TriggerSlope
    {
        TRIG_POS_EDGE = 0,
        TRIG_NEG_EDGE = 1
    }

    // Bits of the WD_AI_Set_Mode control word.
    internal enum AD_TRIG_MODE
    {
        AD_TRIG_BY_SOFTWARE = 0x1
    }

    internal enum AD_ConvMode
    {
        AD_CHIP_ACQ = 0x2
    }

    internal enum SignalFunction
    {
        FUNCTION_TRIGGER = 0
    }
}
