/*
 * Declares the USB62401Core.dll functions the ELDETO tasks use: card registration, AI setup with
 * per-channel input type and moving-average stages, single-point and buffered reads of 32-bit raw
 * values, conversion to physical units and thermocouple temperature, 16-line DIO port access and
 * the general-purpose counters. Every function after UD_Register_Card takes the card ID that call
 * returns. Temperature takes two steps: UD_AI_2401_Scale32 gives the thermocouple voltage, and
 * ADC_to_Thermo turns that voltage into °C using the cold-junction reading from
 * UD_Read_ColdJunc_Thermo.
 */
using System;
using System.Runtime.InteropServices;

namespace ELDETO
{
    /// <summary>
    /// USB62401Core.dll library import declarations (only the functions this part calls).
    /// Every call returns a status, 0 or more for success and negative for an error.
    /// </summary>
    internal class USB62401Import
    {
        /// <summary>
        /// Every DllImport in this class names this constant.
        /// </summary>
        public const string USB62401_DLL_FILE_NAME = "USB62401Core.dll";

        /// <summary>
        /// 注册板卡，返回后续调用使用的板卡ID，负数为错误
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_Register_Card(ushort cardType, ushort cardNum);

        /// <summary>
        /// 配置四个AI通道的输入类型(ChannelInType，0为不用)和触发控制字
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_2401_Config(ushort cardID, ushort chanCfg0, ushort chanCfg1, ushort chanCfg2, ushort chanCfg3, ushort trigCtrl);

        /// <summary>
        /// 配置单点采集的速率和四个通道的滑动平均级数
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_2401_PollConfig(ushort cardID, ushort pollSpeed, ushort mAvgStage0, ushort mAvgStage1, ushort mAvgStage2, ushort mAvgStage3);

        /// <summary>
        /// 把一个原始值按通道的量程和输入类型换算为物理值(V，RTD输入为Ω)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_2401_Scale32(ushort cardID, ushort adRange, ushort chanCfg, uint raw, out double value);

        /// <summary>
        /// 由热电偶电势(V)和冷端温度(℃)算出温度(℃)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short ADC_to_Thermo(ushort thermoType, double volt, double coldJuncTemp, out double temp);

        /// <summary>
        /// 读取冷端温度(℃)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_Read_ColdJunc_Thermo(ushort cardID, out double temp);

        /// <summary>
        /// 启动多通道缓冲采集：readCount个交错的原始值写入buffer(双缓冲模式下为两半循环)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_ContReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] adRanges, IntPtr buffer, uint readCount, int sampleRate, ushort syncMode);

        /// <summary>
        /// 各通道读一个原始值
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_ReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] adRanges, uint[] buffer);

        /// <summary>
        /// Chooses whether the next UD_AI_ContReadMultiChannels fills its buffer once, checked with
        /// UD_AI_AsyncCheck, or cycles through two halves polled with UD_AI_AsyncDblBufferHalfReady
        /// and copied with UD_AI_AsyncDblBufferTransfer32.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferMode(ushort cardID, bool enable);

        /// <summary>
        /// 查询有限点采集是否结束及已采集的点数
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncCheck(ushort cardID, out byte stopped, out uint accessCnt);

        /// <summary>
        /// 查询双缓冲的一半是否就绪
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferHalfReady(ushort cardID, out byte halfReady, out byte stopped);

        /// <summary>
        /// 把就绪的一半(readCount/2个原始值)拷贝到buffer
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncDblBufferTransfer32(ushort cardID, IntPtr buffer);

        /// <summary>
        /// 停止缓冲采集，返回已采集的点数
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncClear(ushort cardID, out uint accessCnt);

        /// <summary>
        /// Binds the same native entry point as the uint overload above, with a 64-bit count. C#
        /// picks the overload from the type of the out variable the caller passes.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_AsyncClear(ushort cardID, out ulong accessCnt);

        /// <summary>
        /// 驱动为有限点采集分配的内存(KB)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_AI_InitialMemoryAllocated(ushort cardID, out uint memSize);

        /// <summary>
        /// 配置16条DIO线的方向(DigitalIOChannelConfig)
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_DIO_2401_Config(ushort cardID, ushort partCfg);

        /// <summary>
        /// Reads a whole port in one call and returns it as a single value, unlike the per-line
        /// calls in the USB61210 import.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_DI_ReadPort(ushort cardID, ushort port, out uint value);

        /// <summary>
        /// Writes every line of a port at once, so a caller that changes one line must also supply
        /// the states of the others.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_DO_WritePort(ushort cardID, ushort port, uint value);

        /// <summary>
        /// 配置计数器的模式、时钟/门控源、极性、初值及两个脉冲寄存器
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_GPTC_Setup_N(ushort cardID, ushort ctr, ushort mode, ushort srcCtrl, ushort polCtrl, uint lReg1, uint lReg2, uint pulseCount);

        /// <summary>
        /// 计数器控制：paramID为GPTCCtrlCode(0门控，1计数方向)，value为其取值
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_GPTC_Control(ushort cardID, ushort ctr, ushort paramID, ushort value);

        /// <summary>
        /// Returns the counter's present count through value; ctr picks the counter with the same
        /// index used by UD_GPTC_Setup_N and UD_GPTC_Control.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_GPTC_Read(ushort cardID, ushort ctr, out uint value);

        /// <summary>
        /// Takes only the card ID and the ctr index, so it acts on one counter at a time.
        /// </summary>
        [DllImport(USB62401_DLL_FILE_NAME)]
        public static extern short UD_GPTC_Clear(ushort cardID, ushort ctr);
    }
}
