/*
 * Wraps a JYPXI62022 output task with no start tracking. Lines are added and removed on port 0
 * whatever port number is passed, and start and stop do nothing, so writes go out without any
 * Start call from here.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    public class SPJYPXI62022DOTask:SPDOTaskBase
    {
        public JYPXI62022.JYPXI62022DOTask DORawTask { get; private set; }        

        public SPJYPXI62022DOTask(Object boardNum)
        {
            DORawTask = new JYPXI62022.JYPXI62022DOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DORawTask.AddChannel(0, lineNum);
        }

        public override void WriteSinglePoint(bool[] buf)
        {
            // Each write goes straight to the raw task.
            DORawTask.WriteSinglePoint(buf);            
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            DORawTask.RemoveChannel(0, bitNum);
        }

        public override void stop()
        {

        }

        public override void start()
        {

        }
    }
}
