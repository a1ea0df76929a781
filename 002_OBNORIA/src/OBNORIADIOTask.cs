using System.Collections.Generic;

namespace OBNORIA
{
    /// <summary>
    /// DI and DO tasks alike: open the card and keep the added lines of port 0 in their order.
    /// </summary>
    public abstract class OBNORIADIOTask
    {
        private protected OBNORIADevice _devHandle;       //设备句柄
        private protected readonly List<int> _lines = new List<int>();

        protected OBNORIADIOTask(int boardNum)
        {
            _devHandle = OBNORIADevice.GetInstance((ushort)boardNum);
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查board number或硬件连接！");
            }
        }

        /// <summary>
        /// 添加要读写的线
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
    }
}
