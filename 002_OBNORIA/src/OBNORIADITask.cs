using System.Collections.Generic;
using JYInterop;

namespace OBNORIA
{
    /// <summary>
    /// Digital input on the card's one DIO port (port 0). Lines are read as they stand, no Start
    /// is needed.
    /// </summary>
    public sealed class OBNORIADITask
    {
        private OBNORIADevice _devHandle;       //设备句柄
        private readonly List<int> _lines = new List<int>();

        public OBNORIADITask(int boardNum)
        {
            _devHandle = OBNORIADevice.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }
        }

        /// <summary>
        /// 添加要读取的线
        /// </summary>
        /// <param name="lines">线号，0 或 1</param>
        public void AddChannel(int[] lines)
        {
            foreach (var t in lines)
            {
                if (t < 0 || t >= _devHandle.DIOLineReserved.Length)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Line Check Error.");
                }
            }
            _lines.AddRange(lines);
        }

        /// <summary>
        /// 删除端口的所有线，本卡只有端口 0
        /// </summary>
        public void RemoveChannel(int portNum)
        {
            if (portNum != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Port Check Error.");
            }
            _lines.Clear();
        }

        /// <summary>
        /// 读取各线的电平，buf[i] 对应第 i 条添加的线
        /// </summary>
        public void ReadSinglePoint(ref bool[] buf)
        {
            if (buf.Length < _lines.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            uint value;
            int ret = USB62405Import.UD_DI_ReadPort(_devHandle.CardID, 0, out value);
            if (ret < 0)
            {
                throw new JYDriverException(ret, "UD_DI_ReadPort Error, code = {0}", ret);
            }
            for (int i = 0; i < _lines.Count; i++)
            {
                buf[i] = ((value >> _lines[i]) & 1) == 1;
            }
        }
    }
}
