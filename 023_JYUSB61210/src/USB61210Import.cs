/*
 * Declares the USB61210Core.dll functions the USB61210 classes call through P/Invoke: card
 * registration, AI channel and trigger setup, single-point and buffered AI reads, conversion of
 * raw values to volts, and single-line digital I/O. Every function after UD_Register_Card takes
 * the card ID that call returns. A buffered read starts with UD_AI_ContReadMultiChannels. It is
 * then polled with the Async functions, which copy finished data out, and UD_AI_AsyncClear ends
 * it. No CallingConvention is given, so the platform default applies.
 */
using System;
using System.Runtime.InteropServices;

namespace JYUSB61210
{
    /// <summary>
    /// USB61210Core.dll library import declarations (only the functions this part calls).
    /// Every call returns a status, 0 or more for success and negative for an error.
    /// </summary>
    internal class USB61210Import
    {
        /// <summary>
        /// Every DllImport in this class names this constant.
        /// </summary>
        public const string USB61210_DLL_FILE_NAME = "USB61210Core.dll";

        /// <summary>
        /// 注册板卡，返回后续调用使用的板卡ID，负数为错误
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_Register_Card(ushort cardType, ushort cardNum);

        /// <summary>
        /// 配置4个AI通道的输入方式
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_Channel_Config(ushort cardID, ushort chan0Config, ushort chan1Config, ushort chan2Config, ushort chan3Config);

        /// <summary>
        /// 配置时钟(abaMode)、触发事件、触发条件、重触发次数、预触发点数、触发后点数及模拟触发比较值
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_Trigger_Config(ushort cardID, ushort abaMode, ushort trigEvtCfg, ushort trigCfg, uint reTrigCount, uint preTrigCount, uint acqCount, uint adCmpValue);

        /// <summary>
        /// Chooses whether the next UD_AI_ContReadMultiChannels fills its buffer once, checked with
        /// UD_AI_AsyncCheck, or cycles through two halves fetched with
        /// UD_AI_AsyncDblBufferHalfReady and UD_AI_AsyncDblBufferTransfer.
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferMode(ushort cardID, bool enable);

        /// <summary>
        /// 启动多通道采集：readCount个交错的原始值写入buffer(双缓冲模式下为两半循环)
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_ContReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] adRanges, IntPtr buffer, uint readCount, double sampleRate, ushort syncMode);

        /// <summary>
        /// 查询非双缓冲采集是否结束
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncCheck(ushort cardID, out byte stopped, out uint accessCnt);

        /// <summary>
        /// A nonzero halfReady means a half can be copied out with UD_AI_AsyncDblBufferTransfer.
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferHalfReady(ushort cardID, out byte halfReady, out byte stopFlag);

        /// <summary>
        /// 把就绪的一半(readCount/2个原始值)拷贝到buffer
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferTransfer(ushort cardID, IntPtr buffer);

        /// <summary>
        /// 查询重触发采集：ready为1时readyCount为已完成的原始值个数
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncReTrigNextReady(ushort cardID, out byte ready, out byte stopFlag, out uint readyCount);

        /// <summary>
        /// 把从startPos起的count个原始值拷贝到buffer的相同位置
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncBufferTransfer(ushort cardID, IntPtr buffer, uint startPos, uint count);

        /// <summary>
        /// Closes the buffered acquisition started by UD_AI_ContReadMultiChannels; accessCnt comes
        /// back through the out parameter.
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncClear(ushort cardID, out uint accessCnt);

        /// <summary>
        /// 各通道读一个原始值
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_ReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] adRanges, ushort[] buffer);

        /// <summary>
        /// 按量程代码(1为±10V，23为±2V)把一个原始值换算为电压
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_AI_VoltScale(ushort cardID, ushort adRange, ushort reading, out double voltage);

        /// <summary>
        /// JYUSB61210DITask treats any nonzero state as high.
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_DI_ReadLine(ushort cardID, ushort port, ushort line, out ushort state);

        /// <summary>
        /// JYUSB61210DOTask passes 1 for high and 0 for low.
        /// </summary>
        [DllImport(USB61210_DLL_FILE_NAME)]
        public static extern short UD_DO_WriteLine(ushort cardID, ushort port, ushort line, ushort state);
    }
}
