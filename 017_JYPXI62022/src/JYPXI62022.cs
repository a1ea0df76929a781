/*
 * Keeps a list of digital-output line selections for one board and writes boolean values to those
 * lines through a native driver, one line per call. The constructor gets a device object by board
 * number. AddChannel and RemoveChannel edit the channel list, and only port 0 is accepted.
 * WriteSinglePoint works on the first channel only: it checks and marks its lines in the device's
 * DIOLineReserved table, configures them, writes the buffer, and clears the marks in a finally
 * block. The file also declares option enums for other task types, driver error codes, log levels,
 * sync routing values and a memcpy import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace JYPXI62022
{
    /// <summary>
    /// Defines members that manage the settings for the exported digital lines of a task.
    /// </summary>
    public sealed class JYPXI62022DOTask
    {
        /// <summary>
        /// 设备句柄
        /// </summary>
        private JYPXI62022Device _deviceHandle;
        /// <summary>
        /// Holds at most one entry per port, because AddChannel removes or merges an existing entry
        /// before adding. Since only port 0 passes validation, index 0 is the only channel that
        /// reservation and writing use.
        /// </summary>
        private List<DOChannel> _channels;

        public JYPXI62022DOTask(int boardNum)
        {
            // The int board number is cast to ushort, so a negative value wraps, for example -1
            // becomes 65535.
            _deviceHandle = JYPXI62022Device.GetInstance((ushort)boardNum);
            if (_deviceHandle == null)
            {
                throw new Exception("初始化失败，请检查板卡号或硬件连接！");
            }
            _channels = new List<DOChannel>();
        }

        /// <summary>
        /// 缓存当前已添加的DO通道。
        /// </summary>
        public List<DOChannel> Channels
        {
            // Returns the internal list itself, not a copy, so entries added or changed through it
            // skip AddChannel's port and line checks.
            get { return _channels; }
        }

        public void AddChannel(int portNum, int[] bitNum)
        {
            int errCode = SolbeNorCode.NoError;
            //参数检查
            if (portNum != 0)
            {
                JYLog.Print("Error PortNumber, portNum={0}", portNum);
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "只有一个DIO端口，portNum只能是0。");
            }
            if (bitNum != null && bitNum.Length != 0)
            {
                // Every line index must lie in 0–3. The Max/Min check is guarded by the null and
                // length test because Max and Min throw on an empty array.
                if (bitNum.Max() >= 4 || bitNum.Min() < 0)
                {
                    JYLog.Print("Error LineNumber, Min lineNum={0}, Max LineNum={1}", bitNum.Min(), bitNum.Max());
                    throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "线号的索引是0-3。");
                }
            }

            //AddChannel
            if (bitNum == null || bitNum.Length == 0)    //资源由driver决定
            {
                int index = _channels.FindIndex(t => t.PortNum == portNum);
                if (index >= 0)
                {
                    // Removing first makes an all-lines request replace the previous channel
                    // rather than merge with it.
                    _channels.RemoveAt(index);  //移除原有channel
                }
                //给channel分配对应端口下的最大值资源
                int dopMaxLineCount = 4;
                int[] tempBitNum = new int[dopMaxLineCount];
                for (int i = 0; i < dopMaxLineCount; i++)
                {
                    tempBitNum[i] = i;
                }
                _channels.Add(new DOChannel(portNum, tempBitNum));
            }
            else
            {
                //判断当前channel集合中是否包含目的端口，若包含则先移除原有channel，后添加。不包含则直接添加。
                int index = _channels.FindIndex(t => t.PortNum == portNum);
                if (index >= 0)
                {
                    // The existing DOChannel object is reused and its BitNum replaced, so a
                    // reference obtained earlier from Channels sees the merged lines. Re-adding
                    // moves the entry to the end of the list.
                    DOChannel temp = _channels[index];
                    _channels.RemoveAt(index);  //移除原有channel
                    List<int> tempList = new List<int>(); //对资源重新赋值
                    tempList.AddRange(temp.BitNum);
                    tempList.AddRange(bitNum);
                    temp.BitNum = tempList.ToArray();
                    
                    _channels.Add(temp);
                }
                else
                {
                    // The caller's array is stored by reference, so later changes the caller makes
                    // to it change this channel's lines.
                    DOChannel temp = new DOChannel(portNum, bitNum);
                    _channels.Add(temp);
                }
            }
        }

        /// <summary>
        /// If the port has no channel, nothing happens. A null or empty bitNum drops the whole
        /// channel. Otherwise each listed line is removed, and lines not present are ignored.
        /// </summary>
        public void RemoveChannel(int portNum, int[] bitNum)
        {
            int errCode = SolbeNorCode.NoError;
            //参数检查
            if (portNum != 0)
            {
                JYLog.Print("Error PortNumber, portNum={0}", portNum);
                throw new JYDriverException((int)JYDriverExceptionPublic.ErrorParam, "只有一个DI端口，portNum只能是0。");
            }
            //RemoveChannel
            //通过特定的端口及线号，可以从集合中删除关联的通道。若线号为空，则删除关联的端口上面的所有线。
            int index = _channels.FindIndex(t => t.PortNum == portNum);
            if (index >= 0)
            {
                if (bitNum == null || bitNum.Length == 0)
                {
                    _channels.RemoveAt(index);
                }
                else
                {
                    DOChannel tempCha = _channels[index];
                    List<int> tempBits = new List<int>() ;
                    tempBits.AddRange(tempCha.BitNum);
                    foreach(int bit in bitNum)
                    {
                        if(tempBits .Contains(bit))
                        {
                            // List.Remove drops only the first match, so a line duplicated by
                            // merging loses one copy per request: {0,1,1,2} minus {1} gives
                            // {0,1,2}.
                            tempBits.Remove(bit);
                        }
                    }
                    // A channel whose lines are all removed stays in the list with an empty BitNum
                    // rather than being deleted.
                    tempCha.BitNum = tempBits.ToArray();
                }
                
            }
        }

        public void WriteSinglePoint(bool[] buf)
        {
            int errCode = SolbeNorCode.NoError;
            // Called before the try block, so if reservation fails the finally block does not
            // clear the marks.
            ReserveDIOCfg();
            try
            {
                int tempIndex = 0;
                ushort tempData = 0;
                //遍历代码，向物理端口相应的线写buf数据
                DOChannel channel = _channels[0];
                // A buffer shorter than the line count fails before any line is written.
                if (buf.Length < channel.BitNum.Length)
                {
                    JYLog.Print("User buffer error...bit count={0}, user buffer length={1}",
                        channel.BitNum.Length, buf.Length);
                    throw new JYDriverException((int)JYDriverExceptionPublic.UserBufferError, "用户缓冲区不足");
                }

                foreach (int bitNum in channel.BitNum)
                {
                    ushort cardId = (ushort)channel.PortNum;
                    ushort pin = (ushort)bitNum;
                    // Maps true to 1 and false to 0 as the value passed to the driver.
                    tempData = (ushort)(buf[tempIndex++] ? 1 : 0);
                    // Arguments are the device's CardID, the channel's port number, the line index
                    // and the 0/1 value.
                    errCode = PXI62022Import.D2K_DO_WriteLine(_deviceHandle.CardID, cardId, pin, tempData);
                    // A negative return value is treated as failure. It aborts the loop, so lines
                    // later in BitNum are not written, and the finally block still releases the
                    // reservations.
                    if (errCode < 0)
                    {
                        JYLog.Print("D2K_DO_WriteLine failed.Error code={0}", errCode);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }
            }
            finally
            {
                UnReserveDIO();
            }
        }

        /// <summary>
        /// Fails with IncorrectCallOrder if no channel was added. The method makes two passes:
        /// first it checks that none of the first channel's lines are marked, so a conflict leaves
        /// the table unchanged. Then it marks each line and configures it with D2K_DIO_LineConfig
        /// using port 0 and mode value 2.
        /// </summary>
        private void ReserveDIOCfg()
        {
            int errCode = SolbeNorCode.NoError;
            //预约资源，检查资源
            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder, "当前没有添加DI通道。");
            }
            DOChannel channel = _channels[0];
            foreach (int lineNum in channel.BitNum)
            {
                // lineNum indexes the device's DIOLineReserved table directly. AddChannel keeps
                // indices in 0–3.
                if (_deviceHandle.DIOLineReserved[lineNum])
                {
                    JYLog.Print("DI资源已被占用，DILineNumber={0}", lineNum);
                    throw new JYDriverException((int)JYDriverExceptionPublic.HardwareResourceReserved, "DI资源已被占用。");
                }
            }

            try
            {
                //配置DIO资源
                foreach (int lineNum in channel.BitNum)
                {
                    // Each line is marked before its configure call, so if configuration fails
                    // partway, UnReserveDIO clears the marks already set along with the rest.
                    _deviceHandle.DIOLineReserved[lineNum] = true;
                    errCode = PXI62022Import.D2K_DIO_LineConfig(_deviceHandle.CardID, 0, (uint)lineNum, 2);
                    if (errCode < 0)
                    {
                        JYLog.Print("DI Line配置失败，DILineNumber={0}, Error code={1}", lineNum, errCode);
                        throw new JYDriverException((int)JYDriverExceptionPublic.InterError, " API调用异常（内部错误）");
                    }
                }
            }
            catch (JYDriverException)
            {
                // Both catch clauses clear every line of the channel and rethrow the original
                // exception unchanged.
                UnReserveDIO();
                throw;
            }
            catch (Exception)
            {
                UnReserveDIO();
                throw;
            }
        }

        /// <summary>
        /// Clears the DIOLineReserved flag for every line of the first channel. It throws
        /// IncorrectCallOrder if the list is empty, which cannot occur after a successful
        /// ReserveDIOCfg unless the list was changed in between.
        /// </summary>
        private void UnReserveDIO()
        {
            if (_channels.Count <= 0)
            {
                JYLog.Print("当前没有添加DI通道");
                throw new JYDriverException((int)JYDriverExceptionPublic.IncorrectCallOrder, "当前没有添加DI通道。");
            }

            //资源释放
            DOChannel channel = _channels[0];
            foreach (int lineNum in channel.BitNum)
            {
                _deviceHandle.DIOLineReserved[lineNum] = false;
            }
        }
    }
    /// <summary>
    /// DO通道类型,定义DO通道与端口的对应关系
    /// </summary>
    public sealed class DOChannel
    {
        /// <summary>
        /// 缓存DO通道关联的端口号
        /// </summary>
        private int _portNum;
        /// <summary>
        /// 缓存DO通道关联的线号
        /// </summary>
        private int[] _bitNum;
        /// <summary>
        /// 获取或设置DO通道关联的端口号
        /// </summary>
        public int PortNum
        {
            get { return _portNum; }
            set { _portNum = value; }
        }
        /// <summary>
        /// 获取或设置DO通道关联的线号
        /// </summary>
        public int[] BitNum
        {
            get { return _bitNum; }
            set { _bitNum = value; }
        }
        /// <summary>
        /// Internal, so outside code gets DOChannel instances only through AddChannel. The array
        /// reference is stored as given.
        /// </summary>
        internal DOChannel(int portNum, int[] bitNum)
        {
            _portNum = portNum;
            _bitNum = bitNum;
        }
    }
	/// <summary>
    /// 指定用于AI任务的时钟采样的边沿
    /// </summary>
    public enum AIClockEdge
	{
        /// <summary>
        /// 跳变沿
        /// </summary>
        Rising,
        /// <summary>
        /// 下降沿
        /// </summary>
        Falling
	}
	/// <summary>
    /// 指定用于AI任务的时钟采样的源
    /// </summary>
    public enum AIClockSource
	{
        /// <summary>
        /// Values are set explicitly and are not sequential, so neighbouring names cannot be
        /// derived from one another by arithmetic.
        /// </summary>
        Internal = 0x0,
        SSISampling = 0x8,
        AFI0Sampling = 0x4,
        AFI1Sampling = 0xC,
        AFI2Sampling = 0x100,
        AFI3Sampling = 0x200,
        AFI4Sampling = 0x300,
        AFI5Sampling = 0x400,
        AFI6Sampling = 0x500,
        AFI7Sampling = 0x600
	}
	/// <summary>
    /// 指定用于AI采样的触发器通道
    /// </summary>
    public enum AIDigitalTriggerEdge
	{
        /// <summary>
        /// 跳变沿
        /// </summary>
        Rising,
        /// <summary>
        /// 下降沿
        /// </summary>
        Falling
	}
	/// <summary>
    /// 指定用于AI采样的触发器数字源
    /// </summary>
    public enum AIDigitalTriggerSource
	{
        /// <summary>
        /// The AFI sources use values from 0x00010000 upward. PXITrig5, PXIStar and Trig_IO use
        /// small values below 0x10.
        /// </summary>
        PXITrig5 = 0x3,
        AFI0 = 0x00010000,
        AFI1 = 0x00020000,
        AFI2 = 0x00030000,
        AFI3 = 0x00040000,
        AFI4 = 0x00050000,
        AFI5 = 0x00060000,
        AFI6 = 0x00070000,
        AFI7 = 0x00080000,
        /// <summary>
	    /// 本地板卡PXI_STAR触发线
	    /// </summary>
        PXIStar = 0x8,
        /// <summary>
	    /// 本地板卡TRIG_IN触发线
	    /// </summary>
        Trig_IO = 0x9
	}
    /// <summary>
    /// 指定AI任务的获取模式
    /// </summary>
    public enum AIMode
    {
        /// <summary>
        /// 单点捕获方式
        /// </summary>
        Single = 0,
        /// <summary>
        /// SinglePoint has the same value as Single, so the two names are interchangeable. ToString
        /// on a value of 0 may return either name.
        /// </summary>
        SinglePoint = 0,
        /// <summary>
        /// 获取指定样点数据，捕获后任务停止。
        /// </summary>
        Finite = 1,
        /// <summary>
        /// 获取指定数据，捕获后继续持续采样。
        /// </summary>
        Continuous = 2
    }
    /// <summary>
    /// Start is 0 and is therefore the default value of an AITriggerMode field.
    /// </summary>
    public enum AITriggerMode
    {
        Start=0,
        Reference=1
    }
	/// <summary>
    /// 指定AI任务采用的触发类型
    /// </summary>
    public enum AITriggerType
	{
        /// <summary>
        /// 立即启动，启动任务后立即获取信号
        /// </summary>
        Immediate = 0,
        /// <summary>
	    /// 软件触发：在未检测到软件触发之前，处于停顿状态。
	    /// </summary>
        SoftWare = 1,
        /// <summary>
	    /// 数字边沿触发：在检测到数字边沿触发之前，处于停顿状态。
	    /// </summary>
        Digital = 2
	}
	/// <summary>
    /// 指定计数器输入任务用于采样的时钟的边沿
    /// </summary>
    public enum CIClockEdge
	{
        /// <summary>
        /// 跳变沿
        /// </summary>
        Rising,
        /// <summary>
        /// 下降沿
        /// </summary>
        Falling
	}
    /// <summary>
    /// 指定用于计数器输入任务的时钟的源
    /// </summary>
    public enum CIClockSource
	{
        /// <summary>
        /// 内部时钟源
        /// </summary>
        Internal,
        /// <summary>
        /// 外部时钟源
        /// </summary>
        External
	}
	/// <summary>
    /// 指定用于CI任务的门控源
    /// </summary>
    public enum CIGateSource
    {
        /// <summary>
        /// No explicit values are given, so Internal is 0 and External is 1.
        /// </summary>
        Internal,
        External
    }
    /// <summary>
    /// 指定用于计数器输入任务的模
    /// </summary>
    public enum CIMode
    {
        /// <summary>
        /// Counter and Measure are 1 and 2, and neither is 0, so default(CIMode) matches no named
        /// member.
        /// </summary>
        Counter = 0x01,
        Measure = 0x02
    }
	/// <summary>
    /// 指定实际脉冲数据的极性
    /// </summary>
    public enum CIPolarity
	{
        /// <summary>
        /// 当脉冲信号处于低电平时，有效数据为1.
        /// </summary>
        LowActive,
        /// <summary>
        /// 当脉冲信号处于高电平时，有效数据为1.
        /// </summary>
        HighActive
	}

    /// <summary>
    /// 指定将采样时钟发送至计数器输出引脚的计数器的用途
    /// </summary>
    public enum COClockSource
    {
        Internal,
        External
    }
    /// <summary>
    /// 指定COUNTER计数器的门控源
    /// </summary>
    public enum COGateSource
    {
        /// <summary>
        /// Declared out of numeric order: Internal is 0 and is therefore the default, and External
        /// is 1.
        /// </summary>
        External = 1,
        Internal = 0
    }
    /// <summary>
    /// Values run from 0x04 to 0x08 with none at 0, so an uninitialised COMode field matches no
    /// named mode.
    /// </summary>
    public enum COMode
    {
        /// <summary>
        /// 按指定数量连续生成脉冲信号
        /// </summary>
        SingleGatedPulseGen = 0x04,
        /// <summary>
        /// 当启动触发有效时，开始产生计数长度的连续脉冲.
        /// </summary>
        SingleTrigPulseGen = 0x05,
        /// <summary>
        /// 当启动触发有效时，产生多个脉冲，当再次检测到有效触发后持续输出.
        /// </summary>
        RetrigSinglePulseGen = 0x06,
        /// <summary>
        /// 检测到启动触发有效时，产生连续脉冲输出.
        /// </summary>
        SingleTrigContPulseGen = 0x07,
        /// <summary>
        /// 当启动触发无效时，输出高电平，而启动触发有效时，将产生连续的脉冲信号.
        /// </summary>
        ContGatedPulseGen = 0x08
    }
    /// <summary>
    /// HighActive is 0 here, while in CIPolarity LowActive is 0, so casting a value between the two
    /// enums reverses its meaning.
    /// </summary>
    public enum COPolarity
    {
        /// <summary>
        /// 高有效
        /// </summary>
        HighActive,
        /// <summary>
        /// 低有效
        /// </summary>
        LowActive
    }
    /// <summary>
    /// Explicit values 0–2. DutyCycleFrequency, being 0, is the default.
    /// </summary>
    public enum COPulseType
    {
        DutyCycleFrequency = 0,
        HighLowTime = 1,
        HighLowTick = 2
    }
    public enum COSignalEdge
    {
        /// <summary>
        /// 计数器对上升沿进行增减计数
        /// </summary>
        Rising,
        /// <summary>
        /// 计数器对下落沿进行增减计数
        /// </summary>
        Falling
    }
    /// <summary>
    /// Low is 0 and High is 1 by declaration order.
    /// </summary>
    public enum COSignalLevel
    {
        /// <summary>
        /// 低电平增加计数
        /// </summary>
        Low,
        /// <summary>
        /// 高电平增加计数
        /// </summary>
        High
    }
    /// <summary>
    /// 指定计数器计数方向
    /// </summary>
    public enum CountDirection
    {
        /// <summary>
        /// 在控制增/减计数的TTL信号的上升沿，计数器增加计数．
        /// </summary>
        Up,
        /// <summary>
        /// 在控制增/减计数的TTL信号的下降沿，计数器减少计数．
        /// </summary>
        Down
    }
    /// <summary>
    /// Every failure code is negative, and this file casts them to int when building a
    /// JYDriverException. UnKnown is 0.
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// Zero is the only non-negative member.
        /// </summary>
        UnKnown = 0,
        /// <summary>
        /// 初始化失败、
        /// </summary>
        InitializeFailed = -10000,
        /// <summary>
        /// 超时
        /// </summary>
        TimeOut = -10001,
        /// <summary>
        /// 参数错误
        /// </summary>
        ErrorParam = -10002,
        /// <summary>
        /// 不正确的调用顺序
        /// </summary>
        IncorrectCallOrder = -10003,
        /// <summary>
        /// 在当前状态下函数不能被调用
        /// </summary>
        CannotCall = -10004,
        /// <summary>
        /// 未分配足够缓冲区
        /// </summary>
        UserBufferError = -10005,
        /// <summary>
        /// 数据上溢
        /// </summary>
        BufferOverflow = -10006,
        /// <summary>
        /// 数据下溢
        /// </summary>
        BufferDownflow = -10007,
        /// <summary>
	    /// 硬件资源已经被占用
	    /// </summary>
        HardwareResourceReserved = -10008,
        /// <summary>
	    /// 内部处理失败
	    /// </summary>
        InterError = -10009,
        /// <summary>
        /// 运行时异常
        /// </summary>
        RuntimeError = -10010
    }
    /// <summary>
	/// 日志级别
	/// </summary>
	public enum JYLogLevel
	{
		/// <summary>
		/// 只有JYLog.Debug()能打印
		/// </summary>
		DEBUG,
		/// <summary>
		/// JYLog.Debug()和JYLog.Info()能打印
		/// </summary>
		INFO,
		/// <summary>
		/// JYLog.Debug()、JYLog.Info()和JYLog.Warn()能打印
		/// </summary>
		WARN,
		/// <summary>
		/// JYLog.Debug()、JYLog.Info()、JYLog.Warn()和JYLog.Erro能打印
		/// </summary>
		ERROR,
		/// <summary>
        /// JYLog.Debug()、JYLog.Info()、JYLog.Warn()、JYLog.Erro和JYLog.Fatal均能打印
		/// </summary>
		FATAL
	}
    /// <summary>
    /// 0x003 is simply 3. Neither member is 0.
    /// </summary>
    public enum MeasureType
    {
        SinglePeriodMSR = 0x02,
        SinglePulseWidthMSR = 0x003
    }
    /// <summary>
    /// SyncDisable is 0, so an uninitialised setting means synchronisation is disabled.
    /// </summary>
    public enum SyncCardSetting
    {
        SyncDisable = 0,
        SyncMasterCard = 1,
        SyncSlaveCard = 2
    }
    public enum SyncTimeBaseRouting
    {
        /// <summary>
        /// 无机卡同步时基
        /// </summary>
        NONE=-1,
        /// <summary>
        /// Apart from NONE at -1, the values start at 0x0008, so the enum's default value 0 has no
        /// name.
        /// </summary>
        PXITrig1 = 0x0008,
        AFI0 = 0x0010,
        AFI1 = 0x0011,
        AFI2 = 0x0012,
        AFI3 = 0x0013,
        AFI4 = 0x0014,
        AFI5 = 0x0015,
        AFI6 = 0x0016,
        AFI7 = 0x0017
    }

    public enum SyncTopology
    {
        /// <summary>
        /// Values follow declaration order, so Independent is 0 and is the default.
        /// </summary>
        Independent,
        Master,
        Slave
    }

    public enum SyncTriggerRouting
    {
        /// <summary>
        /// 无机卡同步触发线
        /// </summary>
        NONE = -1,
        /// <summary>
        /// As in SyncTimeBaseRouting, 0 is not a named member. AFI0–AFI7 here use the same numbers,
        /// 0x10–0x17, as in that enum.
        /// </summary>
        PXITrig5 = 0x0005,
        AFI0 = 0x0010,
        AFI1 = 0x0011,
        AFI2 = 0x0012,
        AFI3 = 0x0013,
        AFI4 = 0x0014,
        AFI5 = 0x0015,
        AFI6 = 0x0016,
        AFI7 = 0x0017,
        /// <summary>
	    /// 本地板卡PXI_STAR触发线
	    /// </summary>
        PXIStar = 0x0008,
        /// <summary>
	    /// 本地板卡TRIG_IN触发线
	    /// </summary>
        TRG_IO = 0x0009
    }
    /// <summary>
    /// Win32 API用到的类
    /// </summary>
    internal static class WinAPI
    {
        /// <summary>
        /// Imported from the C runtime with cdecl calling. It copies length bytes from source to
        /// destination without any bounds checks, so both pointers must address at least that many
        /// bytes, and the regions must not overlap.
        /// </summary>
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
