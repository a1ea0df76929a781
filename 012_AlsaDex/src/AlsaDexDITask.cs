/*
 * Reads digital inputs by port, eight lines per port. Ports are chosen with AddChannel and sent to
 * the driver with the mode in Start, which then registers the task with the device under its hash
 * code. ReadSinglePoint reads the ports in list order into one flat bool array, eight entries per
 * port.
 */
using System.Collections.Generic;

namespace AlsaDex
{
    /// <summary>
    /// 数字输入任务，按端口（每端口 8 条线）添加。
    /// </summary>
    public sealed class AlsaDexDITask
    {
        private readonly AlsaDexDevice _devHandle;
        private bool _isStart;
        /// <summary>
        /// Reused by every read; holds one port's eight line bytes at a time.
        /// </summary>
        private readonly byte[] _portLineValues = new byte[8];

        public AlsaDexDITask(int slotNum)
        {
            _devHandle = AlsaDexDevice.GetInstance((ushort)slotNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Device Inital Failed,Please Check Device SlotNum or Device Driver");
            }
            Channels = new List<int>();
            Mode = DIMode.Single;
        }

        /// <summary>
        /// 已添加的端口号
        /// </summary>
        public List<int> Channels { get; }

        public DIMode Mode { get; set; }

        /// <summary>
        /// 添加端口，已添加的端口不再重复添加。
        /// </summary>
        public void AddChannel(int portNum)
        {
            // Ports must lie in [0, DIOPortCount); adding a port that is already in the list is
            // ignored without error.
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
            // Removing a port that is not in the list does nothing and does not throw.
            Channels.Remove(portNum);
        }

        public void Start()
        {
            // Ports go to the driver in the order they were added. Both results are ORed, and any
            // nonzero value throws before DI_Start.
            int result = AlsaDexImport.AlsaDex_DI_AddLines(_devHandle.Handle, Channels.ToArray(), (uint)Channels.Count);
            result |= AlsaDexImport.AlsaDex_DI_SetMode(_devHandle.Handle, (int)Mode);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            result = AlsaDexImport.AlsaDex_DI_Start(_devHandle.Handle);
            if (result != 0)
            {
                throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
            }
            _isStart = true;
            Device.AddRuningTask(GetHashCode());
        }

        public AlsaDexDevice Device
        {
            get { return _devHandle; }
        }

        /// <summary>
        /// 读取各端口的线电平：readValues 依次为每个端口的 8 条线，端口按添加顺序。
        /// </summary>
        public void ReadSinglePoint(ref bool[] readValues)
        {
            if (readValues.Length > Channels.Count * 8)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, "InvalidUserDataBuffer!");
            }
            for (int i = 0; i < readValues.Length; i++)
            {
                // A port is read when its first line is reached; the driver gives one byte per line.
                if (i % 8 == 0)
                {
                    int result = AlsaDexImport.AlsaDex_DI_ReadSinglePoint(_devHandle.Handle, _portLineValues, Channels[i / 8]);
                    if (result != 0)
                    {
                        throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
                    }
                }
                // A line counts as high only when its byte is exactly 1.
                readValues[i] = _portLineValues[i % 8] == 1;
            }
        }
    }
}
