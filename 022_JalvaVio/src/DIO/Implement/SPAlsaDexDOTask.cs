/*
 * Wraps an AlsaDex output task for the shared output base. The board object is converted to int,
 * and ports are added by number with the line list ignored. A flag records whether Start has run
 * since the last stop.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    /// <summary>
    /// Digital-output wrapper. On-demand mode is set at construction, and adding ports never starts
    /// the task; it starts right after each run's first write.
    /// </summary>
    class SPAlsaDexDOTask:SPDOTaskBase
    {
        public AlsaDex.AlsaDexDOTask DORawTask { get; private set; }

        private bool _isstart;

        public SPAlsaDexDOTask(Object boardNum)
        {
            DORawTask = new AlsaDex.AlsaDexDOTask(Convert.ToInt32(boardNum));
            DORawTask.Mode = AlsaDex.DOMode.OnDemand;
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(portNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {
            // The first buffer reaches the raw task before Start; stop clears the flag, so the
            // next run calls Start again.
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
            DORawTask.Channels.Clear();
            _isstart = false;
        }

        public override void start()
        {

        }
    }
}
