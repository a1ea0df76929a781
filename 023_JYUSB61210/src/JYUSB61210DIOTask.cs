/*
 * Digital line tasks for one board. The base class opens the board through JYUSB61902Device and
 * keeps an ordered list of line numbers with no duplicates. The input and output subclasses walk
 * that list with one driver call per line. A line's position in the list, not its number, decides
 * which buffer slot it uses, so removing a line moves every later line down one slot. A negative
 * driver status stops the walk with a JYDriverException, and lines already read or written stay
 * that way.
 */
using System.Collections.Generic;

namespace JYUSB61210
{
    /// <summary>
    /// 数字量输入输出任务共用：打开板卡，按添加的顺序记下线号
    /// </summary>
    public abstract class JYUSB61210DIOTask
    {
        private protected readonly JYUSB61902Device _devHandle;
        private protected readonly List<int> _lines = new List<int>();

        protected JYUSB61210DIOTask(int boardNum)
        {
            _devHandle = JYUSB61902Device.GetInstance((ushort)boardNum);
            // A null handle means card registration failed; throwing here means no task is ever
            // built without a device.
            if (_devHandle == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "Initialization failed, please check board number or connection.");
            }
        }

        public void AddChannel(int[] lineNum)
        {
            foreach (int line in lineNum)
            {
                // Order of first addition is kept, e.g. adding {1,3} and then {3,0} gives slots
                // 1,3,0.
                if (!_lines.Contains(line))
                {
                    _lines.Add(line);
                }
            }
        }

        public void RemoveChannel(int[] lineNum)
        {
            foreach (int line in lineNum)
            {
                // List.Remove drops only the first match, which is enough because AddChannel never
                // stores a line twice; lines not in the list are ignored.
                _lines.Remove(line);
            }
        }
    }

    /// <summary>
    /// 数字量输入任务：按添加的顺序逐线读取(8条DI线)
    /// </summary>
    public sealed class JYUSB61210DITask : JYUSB61210DIOTask
    {
        public JYUSB61210DITask(int boardNum) : base(boardNum)
        {
        }

        /// <summary>
        /// buf[i]为第i条添加的线的状态
        /// </summary>
        public void ReadSinglePoint(ref bool[] buf)
        {
            // A buffer longer than the line count is allowed; slots past the count are left
            // untouched.
            if (buf.Length < _lines.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            for (int i = 0; i < _lines.Count; i++)
            {
                ushort state;
                // Port is always 0; only the line index changes.
                short ret = USB61210Import.UD_DI_ReadLine(_devHandle.CardID, 0, (ushort)_lines[i], out state);
                if (ret < 0)
                {
                    throw new JYDriverException(ret, "UD_DI_ReadLine error,code={0}", ret);
                }
                // Any nonzero driver state counts as high.
                buf[i] = state != 0;
            }
        }
    }

    /// <summary>
    /// 数字量输出任务：按添加的顺序逐线写(4条DO线)
    /// </summary>
    public sealed class JYUSB61210DOTask : JYUSB61210DIOTask
    {
        public JYUSB61210DOTask(int boardNum) : base(boardNum)
        {
        }

        /// <summary>
        /// buf[i]写到第i条添加的线
        /// </summary>
        public void WriteSinglePoint(bool[] buf)
        {
            if (buf.Length < _lines.Count)
            {
                throw new JYDriverException(JYDriverExceptionPublic.UserBufferError);
            }
            for (int i = 0; i < _lines.Count; i++)
            {
                // Slot i goes to the i-th added line, as 1 for true and 0 for false.
                short ret = USB61210Import.UD_DO_WriteLine(_devHandle.CardID, 0, (ushort)_lines[i], (ushort)(buf[i] ? 1 : 0));
                if (ret < 0)
                {
                    throw new JYDriverException(ret, "UD_DO_WriteLine error,code={0}", ret);
                }
            }
        }
    }
}
