/*
 * Wraps a JYPXI62206 input task with no start tracking. AddChannel passes the line list and
 * ignores the port number, and start and stop do nothing, so repeated runs keep adding to the same
 * raw task.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    public class SPJYPXI62206DITask : SPDITaskBase
    {
        public JYPXI62206.JYPXI62206DITask DIRawTask { get; private set; }

        public SPJYPXI62206DITask(Object boardNum)
        {
            DIRawTask = new JYPXI62206.JYPXI62206DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DIRawTask.AddChannel(lineNum);
        }

        public override void ReadSinglePoint(ref bool[] buf)
        {
            // Because buf is passed by ref, the raw task may replace the caller's array.
            DIRawTask.ReadSinglePoint(ref buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            // Only the first listed line is removed; an empty list removes nothing.
            if (bitNum.Length != 0)
            {
                DIRawTask.RemoveChannel(bitNum[0]);
            }
        }

        public override void stop()
        {

        }

        public override void start()
        {

        }
    }
}
