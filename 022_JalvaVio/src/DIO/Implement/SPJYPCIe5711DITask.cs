/*
 * Wraps a JY5710 input task for the shared input base. Unlike the port-based wrappers, AddChannel
 * passes the line list and ignores the port number, while RemoveChannel passes the port number
 * when the line list is non-empty.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    class SPJYPCIe5711DITask : SPDITaskBase
    {
        public JY5710.JY5710DITask DIRawTask { get; private set; }

        private bool _isstart;

        public SPJYPCIe5711DITask(object boardNum)
        {
            DIRawTask = new JY5710.JY5710DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DIRawTask.AddChannel(lineNum);
            // stop never resets _isstart, so Start runs only on the first AddChannel in this
            // object's life, not once per run.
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
            // Drops the added lines (the driver keeps lines added before), so the next run adds
            // the view's lines in its order.
            DIRawTask.RemoveChannel(0);
        }

        public override void start()
        {

        }
    }
}
