/*
 * Writes the levels of the added port-0 lines as one port value. Start only sets a flag, and once
 * it is set every later write is allowed.
 */
using JYInterop;

namespace OBNORIA
{
    /// <summary>
    /// Digital output on the card's one DIO port (port 0). Writes are refused until Start.
    /// </summary>
    public sealed class OBNORIADOTask : OBNORIADIOTask
    {
        /// <summary>
        /// False until Start, so a write made before it throws CannotCall.
        /// </summary>
        private bool _doStarted = false;

        public OBNORIADOTask(int boardNum) : base(boardNum)
        {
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
            // Only a negative return throws; zero or positive passes.
            if (ret < 0)
            {
                throw new JYDriverException(ret, "UD_DO_WritePort Error, code = {0}", ret);
            }
        }
    }
}
