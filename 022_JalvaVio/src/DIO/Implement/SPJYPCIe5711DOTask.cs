/*
 * Wraps a JY5710 output task for the shared output base. AddChannel passes the line list and
 * ignores the port number, and RemoveChannel passes the port number only when the line list is
 * non-empty.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    class SPJYPCIe5711DOTask : SPDOTaskBase
    {
        public JY5710.JY5710DOTask DORawTask { get; private set; }

        private bool _isstart;

        public SPJYPCIe5711DOTask(object boardNum)
        {            
            DORawTask = new JY5710.JY5710DOTask(Convert.ToInt32(boardNum));            
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {            
            DORawTask.WriteSinglePoint(buf);
            // The first write precedes Start, and because stop never clears _isstart, Start runs
            // once per object.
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
            // Drops the added lines (the driver keeps lines added before), so the next run adds
            // the view's lines in its order.
            DORawTask.RemoveChannel(0);
        }

        public override void start()
        {

        }
    }
}
