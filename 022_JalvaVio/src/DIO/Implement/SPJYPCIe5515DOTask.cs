/*
 * Wraps a ZALLENOR JY5500 output task for the shared output base, putting it in Single mode. The
 * board object is converted to int, ports are added by number with the line list unused, and a
 * flag records whether Start has run.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-output wrapper. On-demand mode is set at construction, and adding ports never starts
    /// the task; it starts right after each run's first write.
    /// </summary>
    class SPJYPCIe5515DOTask : SPDOTaskBase
    {
        public ZALLENOR.JY5500DOTask DORawTask { get; private set; }

        private bool _isstart;

        public SPJYPCIe5515DOTask(Object boardNum)
        {
            DORawTask = new ZALLENOR.JY5500DOTask(Convert.ToInt32(boardNum));
            DORawTask.Mode = ZALLENOR.DOMode.Single;
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(portNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {
            // The first buffer is written before Start; later writes skip Start until stop clears
            // the flag.
            DORawTask.WriteSinglePoint(buf);
            if (!_isstart)
            {
                DORawTask.Start();
                _isstart = true;
            }
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            // An empty line list removes nothing.
            if (bitNum.Length != 0)
            {
                DORawTask.RemoveChannel(portNum);
            }
        }

        public override void stop()
        {
            // Stop runs only if Start did; RemoveChannel(-1) runs either way.
            if (_isstart) DORawTask.Stop();
            DORawTask.RemoveChannel(-1);
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
