/*
 * Writes digital outputs by port, eight lines per port. Ports are chosen with AddChannel.
 * WriteSinglePoint turns the bool levels into a byte buffer of eight bytes per port and sends it
 * only once the task has started. Start sends the ports and mode to the driver. In Single mode
 * Start first writes the stored buffer, then starts the output and registers the task with the
 * device under its hash code.
 */
using System.Collections.Generic;

namespace AlsaDex
{
    /// <summary>
    /// 数字输出任务，按端口（每端口 8 条线）添加。Start 之前写入的电平在 Start 时输出。
    /// </summary>
    public sealed class AlsaDexDOTask
    {
        private readonly AlsaDexDevice _devHandle;
        private bool _isStart;
        /// <summary>
        /// Empty until the first WriteSinglePoint, so a Start before any write sends no levels.
        /// </summary>
        private byte[] _writeAllLine = new byte[0];

        public AlsaDexDOTask(int slotNum)
        {
            _devHandle = AlsaDexDevice.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            Channels = new List<int>();
            Mode = DOMode.Single;
        }

        /// <summary>
        /// 已添加的端口号
        /// </summary>
        public List<int> Channels { get; }

        public DOMode Mode { get; set; }

        public AlsaDexDevice Device
        {
            get { return _devHandle; }
        }

        /// <summary>
        /// 添加端口，已添加的端口不再重复添加。
        /// </summary>
        public void AddChannel(int portNum)
        {
            if (portNum < 0 || portNum >= _devHandle.DIOPortCount)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, "ChannelNumberParameterInvalid");
            }
            if (!Channels.Contains(portNum))
            {
                Channels.Add(portNum);
            }
        }

        public void RemoveChannel(int portNum)
        {
            Channels.Remove(portNum);
        }

        /// <summary>
        /// 输出各端口的线电平：writeValues 依次为每个端口的 8 条线，端口按添加顺序。
        /// </summary>
        public void WriteSinglePoint(bool[] writeValues)
        {
            // Arrays longer than eight entries per added port throw; shorter ones are allowed.
            if (writeValues.Length > Channels.Count * 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            _writeAllLine = new byte[Channels.Count * 8];
            for (int i = 0; i < writeValues.Length; i++)
            {
                _writeAllLine[i] = writeValues[i] ? (byte)1 : (byte)0;
            }
            if (_isStart)
            {
                // Before Start the levels are only stored, for Start to write.
                WritePorts();
            }
        }

        public void Start()
        {
            // The two results are ORed, and any nonzero value throws before any level is written.
            int result = AlsaDexImport.AlsaDex_DO_AddLines(_devHandle.Handle, Channels.ToArray(), (uint)Channels.Count);
            result |= AlsaDexImport.AlsaDex_DO_SetMode(_devHandle.Handle, (int)Mode);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            // In Single mode the levels written before Start go out first.
            if (Mode == DOMode.Single)
            {
                WritePorts();
            }
            result = AlsaDexImport.AlsaDex_DO_Start(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            _isStart = true;
            Device.AddRuningTask(GetHashCode());
        }

        private void WritePorts()
        {
            // Reused for each port; Array.Copy overwrites all eight bytes each time.
            byte[] portLines = new byte[8];
            // Block p of eight bytes goes to the p-th port in the list as it stands now. With
            // ports [2, 0], bytes 0 to 7 go to port 2 and bytes 8 to 15 to port 0.
            for (int p = 0; p * 8 < _writeAllLine.Length; p++)
            {
                System.Array.Copy(_writeAllLine, p * 8, portLines, 0, 8);
                int result = AlsaDexImport.AlsaDex_DO_WriteSinglePoint(_devHandle.Handle, portLines, Channels[p]);
                if (result != 0)
                {
                    // A failing port throws at once, so the ports after it keep their old levels.
                    throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                }
            }
        }
    }
}
