/*
 * Reads digital input lines from a JYUSB67230 board. AddChannel and RemoveChannel pass line lists
 * straight to the driver, and portNum is not used.
 */
using JalvaVio.DIO.Interface;
using JYUSB67230;
using System;

namespace JalvaVio.DIO.Implement {
    public class SPJYUSB67230DITask: SPDITaskBase {
        public JYUSB67230.JYUSB67230DITask DIRawTask { get; private set; }

        public SPJYUSB67230DITask(object boardNum) {
            DIRawTask = new JYUSB67230.JYUSB67230DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            DIRawTask.AddChannel(lineNum);
        }

        public override void ReadSinglePoint(ref bool[] buf) {
            DIRawTask.ReadSinglePoint(ref buf);
        }
        public override void RemoveChannel(int portNum, int[] bitNum) {
            DIRawTask.RemoveChannel(bitNum);
        }

        /// <summary>
        /// stop and start do nothing, so this wrapper never starts or stops the driver task.
        /// </summary>
        public override void stop() { }

        public override void start() { }
    }
}
