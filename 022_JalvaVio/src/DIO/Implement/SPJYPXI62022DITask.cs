/*
 * Wraps a JYPXI62022 input task with no start tracking. Lines are added and removed on port 0
 * whatever port number is passed, and start and stop do nothing, so no Start call is made from
 * this wrapper.
 */
using SeeSharpTools.JY.DSP.Fundamental;
using System;

namespace JalvaVio.DIO.Implement
{
    public class SPJYPXI62022DITask:SPDITaskBase
    {
        public JYPXI62022.JYPXI62022DITask DIRawTask { get; private set; }        

        public SPJYPXI62022DITask(Object boardNum)
        {
            DIRawTask = new JYPXI62022.JYPXI62022DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum)
        {
            DIRawTask.AddChannel(0, lineNum);
        }

        public override void ReadSinglePoint(ref bool[] buf)
        {
            // Because buf is passed by ref, the raw task may replace the caller's array.
            DIRawTask.ReadSinglePoint(ref buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum)
        {
            DIRawTask.RemoveChannel(0, bitNum);
        }

        public override void stop()
        {

        }

        public override void start()
        {

        }
    }
}
