/*
 * Declares the PXI62022Core native calls used by the JYPXI62022 code. They cover card
 * registration, analog input configuration, buffered acquisition with its polling and clearing,
 * one-shot reads with voltage scaling, triggers and signal routing, digital I/O lines, and general
 * counters. D2K_Register_Card takes a card type and number; every other call takes the card ID it
 * returns as its first argument.
 */
using System;
using System.Runtime.InteropServices;

namespace JYPXI62022
{
    /// <summary>
    /// PXI62022Core.dll library import declarations (only the functions this part calls).
    /// Every call returns a status, 0 or more for success and negative for an error.
    /// </summary>
    internal class PXI62022Import
    {
        /// <summary>
        /// Every DllImport in this class names this constant.
        /// </summary>
        public const string PXI62022_DLL_FILE_NAME = "PXI62022Core.dll";

        /// <summary>
        /// 注册板卡，返回后续调用使用的板卡ID，负数为错误
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_Register_Card(ushort cardType, ushort cardNum);

        /// <summary>
        /// Takes the ID returned by D2K_Register_Card, not the card number passed to it.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_Release_Card(ushort cardID);

        /// <summary>
        /// 设置一个AI通道的量程代码(1为±10V，3为±2.5V)
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_CH_Config(ushort cardID, short channel, ushort adRange);

        /// <summary>
        /// 配置AI时钟源、触发控制字、延时/预触发点数、触发后点数、重触发次数
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_ConfigEx(ushort cardID, ushort clkSrc, uint trigCtrl, uint midOrDlyScans, uint mCnt, uint reTrgCnt, bool autoResetBuf);

        /// <summary>
        /// The matching poll for double-buffered acquisition is D2K_AI_AsyncDblBufferHalfReady,
        /// because D2K_AI_AsyncCheck covers the non-double-buffered case.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_AsyncDblBufferMode(ushort cardID, bool enable);

        /// <summary>
        /// 登记采集缓冲区(count个值)，返回其ID
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_ContBufferSetup(ushort cardID, IntPtr buffer, uint count, out ushort bufferId);

        /// <summary>
        /// Takes only the card ID, so it acts on all buffers registered for the card.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_ContBufferReset(ushort cardID);

        /// <summary>
        /// 启动多通道采集：每个缓冲区readCount次扫描，扫描间隔和通道间隔以板卡时钟tick计
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_ContReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort bufferId, uint readCount, uint scanInterval, uint sampleInterval, ushort syncMode);

        /// <summary>
        /// 查询非双缓冲采集是否结束
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_AsyncCheck(ushort cardID, out byte stopped, out uint accessCnt);

        /// <summary>
        /// Both flags come back as bytes rather than bool, so callers compare them with numbers.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_AsyncDblBufferHalfReady(ushort cardID, out byte halfReady, out byte stopFlag);

        /// <summary>
        /// 查询重触发采集：ready为1时rdyTrigCnt为已完成的触发次数(双缓冲时为就绪缓冲区号)
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_AsyncReTrigNextReadyEx(ushort cardID, out byte ready, out byte stopFlag, out uint rdyTrigCnt);

        /// <summary>
        /// Returns the start position and the access count through out parameters when the
        /// acquisition is cleared.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_AsyncClear(ushort cardID, out uint startPos, out uint accessCnt);

        /// <summary>
        /// 各通道同时读一个原始值
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_SimuReadChannel(ushort cardID, ushort numChans, ushort[] chans, ushort[] buffer);

        /// <summary>
        /// 按量程代码把一个原始值换算为电压
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AI_VoltScale(ushort cardID, ushort adRange, short reading, out double voltage);

        /// <summary>
        /// This is the analog output counterpart of D2K_AI_AsyncClear. It takes a stopMode and
        /// returns only the access count.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_AO_AsyncClear(ushort cardID, out uint accessCnt, ushort stopMode);

        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_SoftTrigGen(ushort cardID, byte op);

        /// <summary>
        /// Routing a signal needs a signal, polarity, route and direction.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_Route_Signal(ushort cardID, ushort signal, ushort polarity, ushort route, ushort direction);

        /// <summary>
        /// Disconnecting takes the same signal, polarity and route values as routing it, but no
        /// direction.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_Signal_DisConn(ushort cardID, ushort signal, ushort polarity, ushort route);

        /// <summary>
        /// Takes only the card ID, so it clears SSI sources for the whole card.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_SSI_SourceClear(ushort cardID);

        /// <summary>
        /// 设置一条DIO线的方向：1为输入，2为输出
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_DIO_LineConfig(ushort cardID, ushort port, uint line, ushort inOut);

        /// <summary>
        /// The line state comes back as a ushort through out.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_DI_ReadLine(ushort cardID, ushort port, ushort line, out ushort state);

        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_DO_WriteLine(ushort cardID, ushort port, ushort line, ushort state);

        /// <summary>
        /// 配置计数器：模式(1计数，2、3测量，其余为COMode)、两个配置字、两个初值寄存器
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_GCTR_SetupEx(ushort cardID, ushort ctr, ushort mode, byte srcCtrl, byte polCtrl, uint lReg1, uint lReg2);

        /// <summary>
        /// 计数器控制：paramID 0为内部门控，1为计数方向，2为使能
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_GCTR_Control(ushort cardID, ushort ctr, ushort paramID, ushort value);

        /// <summary>
        /// The counter value is returned through out as a uint.
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_GCTR_Read(ushort cardID, ushort ctr, out uint value);

        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_GCTR_Reset(ushort cardID, ushort ctr);

        /// <summary>
        /// 计数器状态，0x08位为输出结束
        /// </summary>
        [DllImport(PXI62022_DLL_FILE_NAME)]
        public static extern short D2K_GCTR_Status(ushort cardID, ushort ctr, out ushort status);
    }
}
