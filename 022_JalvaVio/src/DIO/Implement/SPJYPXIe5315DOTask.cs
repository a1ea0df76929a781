using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-output wrapper. Adding ports never starts the raw task; it starts right after each
    /// run's first write, stop stops it and drops its ports, and start does nothing.
    /// </summary>
    class SPJYPXIe5315DOTask : SPDOTaskBase
    {
        public PRITATIX.JY5310DOTask DORawTask { get; private set; }

        private bool _isstart;

        public SPJYPXIe5315DOTask(Object boardNum)
        {
            DORawTask = new PRITATIX.JY5310DOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(portNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {
            DORawTask.WriteSinglePoint(buf);
            if (!_isstart)
            {
                DORawTask.Start();
                _isstart = true;
            }
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            // An empty line list removes nothing; any other list drops the whole port.
            if (bitNum.Length != 0)
            {
                DORawTask.RemoveChannel(portNum);
            }
        }

        public override void stop()
        {
            if (_isstart) DORawTask.Stop();
            DORawTask.RemoveChannel(-1);
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
