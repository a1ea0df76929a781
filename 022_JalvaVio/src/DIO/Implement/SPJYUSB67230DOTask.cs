/*
 * Writes digital output lines to a JYUSB67230 board. AddChannel and RemoveChannel pass line lists
 * straight to the driver, and portNum is not used.
 */
using JalvaVio.DIO.Interface;
using JYUSB67230;
using System;

namespace JalvaVio.DIO.Implement {
    public class SPJYUSB67230DOTask: SPDOTaskBase {
        public JYUSB67230.JYUSB67230DOTask DORawTask { get; private set; }
        public SPJYUSB67230DOTask(object boardNum) {
            DORawTask = new JYUSB67230.JYUSB67230DOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf) {
            DORawTask.WriteSinglePoint(buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum) {
            DORawTask.RemoveChannel(bitNum);
        }

        /// <summary>
        /// stop and start do nothing, so this wrapper never starts or stops the driver task.
        /// </summary>
        public override void stop() { }

        public override void start() { }
    }
}
