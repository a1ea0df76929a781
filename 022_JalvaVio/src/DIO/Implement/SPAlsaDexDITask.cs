using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-input wrapper. Edge mode is set at construction, and the raw task starts on each
    /// run's first AddChannel; later ports join the running task.
    /// </summary>
    class SPAlsaDexDITask:SPDITaskBase
    {
        public AlsaDex.AlsaDexDITask DIRawTask { get; private set; }

        private bool _isstart;

        public SPAlsaDexDITask(Object boardNum)
        {
            DIRawTask = new AlsaDex.AlsaDexDITask(Convert.ToInt32(boardNum));
            DIRawTask.Mode = AlsaDex.DIMode.Edge;
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DIRawTask.AddChannel(portNum);
            if (!_isstart)
            {
                DIRawTask.Start();
                _isstart = true;
            }
        }

        public override void ReadSinglePoint(ref bool[] buf)
        {
            DIRawTask.ReadSinglePoint(ref buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            // An empty line list removes nothing; any other list drops the whole port, whichever
            // lines it names.
            if (bitNum.Length != 0)
            {
                DIRawTask.RemoveChannel(portNum);
            }
        }

        public override void stop()
        {
            DIRawTask.Channels.Clear();
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
