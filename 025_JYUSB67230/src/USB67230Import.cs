using System;
using System.Runtime.InteropServices;

namespace JYUSB67230 {
	/// <summary>
	/// USB67230Core.dll library import declarations (only the functions this part calls).
	/// Every call returns a status, 0 or more for success and negative for an error.
	/// </summary>
	internal class USB67230Import {
		/// <summary>
		/// Every DllImport in this class names this constant.
		/// </summary>
		public const string USB67230_DLL_FILE_NAME = "USB67230Core.dll";

		/// <summary>
		/// 注册板卡，返回后续调用使用的板卡ID，负数为错误
		/// </summary>
		/// <param name="cardType">参数 in，卡类型</param>
		/// <param name="cardNum">参数 in，板卡序号</param>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_Register_Card(ushort cardType, ushort cardNum);

		/// <summary>
		/// 读取计数器的上升沿计数值
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_CTR_ReadRisingEdgeCounter(ushort cardID, ushort ctr, out uint value);

		/// <summary>
		/// 读取计数器测得的频率(Hz)
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_CTR_ReadFrequency(ushort cardID, ushort ctr, out double value);

		/// <summary>
		/// 写计数器控制字(USB_7250_7230_CTR的标志组合)
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_CTR_Control(ushort cardID, ushort ctr, uint ctrlWord);

		/// <summary>
		/// 设置计数器输入的最小脉宽(tick)
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_CTR_SetupMinPulseWidth(ushort cardID, ushort ctr, ushort ticks);

		/// <summary>
		/// 读取一条DI线的状态
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DI_ReadLine(ushort cardID, ushort port, ushort line, out ushort state);

		/// <summary>
		/// 按位使能DI线的去抖动(DebounceEnable的标志组合)
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DI_Control(ushort cardID, ushort port, uint debounceMask);

		/// <summary>
		/// 设置DI去抖动的最小脉宽(tick)
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DI_SetupMinPulseWidth(ushort cardID, ushort ticks);

		/// <summary>
		/// 设置DI状态变化(COS)中断的线掩码，返回中断事件句柄；掩码为0时关闭
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DI_SetCOSInterrupt32(ushort cardID, ushort port, uint mask, out IntPtr hEvent, bool bReset);

		/// <summary>
		/// 读取COS中断锁存的DI状态
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DI_GetCOSLatchData32(ushort cardID, ushort port, out uint data);

		/// <summary>
		/// 注册(mode为1)或注销(mode为0)中断事件的回调，回调在事件到来时调用一次
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DIO_INT_EventMessage(ushort cardID, short mode, IntPtr hEvent, IntPtr windowHandle, uint message, JYUSB67230DITask.COSCallbackDelegate callback);

		/// <summary>
		/// 写一条DO线的状态
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DO_WriteLine(ushort cardID, ushort port, ushort line, ushort state);

		/// <summary>
		/// 设置DO上电初始状态
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DO_SetInitPattern(ushort cardID, ushort port, ref uint pattern);

		/// <summary>
		/// 读取DO上电初始状态
		/// </summary>
		[DllImport(USB67230_DLL_FILE_NAME)]
		public static extern short UD_DO_GetInitPattern(ushort cardID, ushort port, out uint pattern);
	}
}
