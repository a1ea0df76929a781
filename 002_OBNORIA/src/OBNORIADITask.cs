using JYInterop;

namespace OBNORIA
{
    /// <summary>
    /// Digital input on the card's one DIO port (port 0). Lines are read as they stand, no Start
    /// is needed.
    /// </summary>
    public sealed class OBNORIADITask : OBNORIADIOTask
    {
        public OBNORIADITask(int boardNum) : base(boardNum)
        {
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
