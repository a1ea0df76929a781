using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-input wrapper. No mode is set here; the raw task starts on each run's
    /// first AddChannel, stop stops it and drops its ports, and start does nothing.
    /// </summary>
    class SPJYPCIe5315DITask : SPDITaskBase
    {
        public PRITATIX.JY5310DITask DIRawTask { get; private set; }

        private bool _isstart;

        public SPJYPCIe5315DITask(Object boardNum)
        {
            DIRawTask = new PRITATIX.JY5310DITask(Convert.ToInt32(boardNum));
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
            // An empty line list removes nothing; any other list drops the whole port.
            if (bitNum.Length != 0)
            {
                DIRawTask.RemoveChannel(portNum);
            }
        }

        public override void stop()
        {
            if (_isstart) DIRawTask.Stop();
            DIRawTask.RemoveChannel(-1);
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
