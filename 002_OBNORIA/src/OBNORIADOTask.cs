using System.Collections.Generic;
using JYInterop;

namespace OBNORIA
{
    /// <summary>
    /// Digital output on the card's one DIO port (port 0). Writes are refused until Start.
    /// </summary>
    public sealed class OBNORIADOTask
    {
        private OBNORIADevice _devHandle;       //设备句柄
        private readonly List<int> _lines = new List<int>();
        private bool _doStarted = false;

        public OBNORIADOTask(int boardNum)
        {
            _devHandle = OBNORIADevice.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }
        }

        /// <summary>
        /// 添加要输出的线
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

        public void Start()
        {
            _doStarted = true;
        }

        /// <summary>
        /// 输出各线的电平，buf[i] 对应第 i 条添加的线；其余线输出低电平
        /// </summary>
        public void WriteSinglePoint(bool[] buf)
        {
            if (!_doStarted)
            {
                throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "CannotCall");
            }
            if (buf.Length < _lines.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError, "UserBufferError");
            }
            uint value = 0;
            for (int i = 0; i < _lines.Count; i++)
            {
                if (buf[i])
                {
                    value |= 1u << _lines[i];
                }
            }
            int ret = USB62405Import.UD_DO_WritePort(_devHandle.CardID, 0, value);
            if (ret < 0)
            {
                throw new JYDriverException(ret, "UD_DO_WritePort Error, code = {0}", ret);
            }
        }
    }
}
