/*
 * Wraps a VALDERIX 5113 input task for the shared input base. The board object is converted to
 * int, ports are added by number with the line list unused, and a flag records whether Start has
 * run, linking AddChannel and stop.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-input wrapper. Single mode is set at construction, and the raw task starts on each
    /// run's first AddChannel; later ports join the running task.
    /// </summary>
    class SPJYPCIe5113DITask : SPDITaskBase
    {
        public VALDERIX.JY5113DITask DIRawTask { get; private set; }

        private bool _isstart;

        public SPJYPCIe5113DITask(Object boardNum)
        {
            DIRawTask = new VALDERIX.JY5113DITask(Convert.ToInt32(boardNum));
            DIRawTask.Mode = VALDERIX.DIMode.Single;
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
            if (bitNum.Length != 0)
            {
                DIRawTask.RemoveChannel(portNum);
            }
        }

        public override void stop()
        {
            // Stop is called only when Start ran, so stopping an idle wrapper skips it.
            // RemoveChannel(-1) still runs, and the flag is cleared for the next run.
            if (_isstart) DIRawTask.Stop();
            DIRawTask.RemoveChannel(-1);
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
