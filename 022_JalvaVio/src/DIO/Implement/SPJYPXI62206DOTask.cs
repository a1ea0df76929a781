/*
 * Wraps a JYPXI62206 output task with no start tracking. AddChannel passes the line list and
 * ignores the port number, and start and stop do nothing.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    public class SPJYPXI62206DOTask : SPDOTaskBase
    {
        public JYPXI62206.JYPXI62206DOTask DORawTask { get; private set; }

        public SPJYPXI62206DOTask(Object boardNum)
        {
            DORawTask = new JYPXI62206.JYPXI62206DOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {
            // Writes go straight to the raw task; nothing here calls Start.
            DORawTask.WriteSinglePoint(buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            // Only the first listed line is removed; an empty list removes nothing.
            if (bitNum.Length != 0)
            {
                DORawTask.RemoveChannel(bitNum[0]);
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
