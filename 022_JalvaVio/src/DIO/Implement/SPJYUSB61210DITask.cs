/*
 * Reads digital input lines from a JYUSB61210 board. AddChannel and RemoveChannel pass line lists
 * straight to the driver, and portNum is not used.
 */
using JalvaVio.DIO.Interface;
using JYUSB61210;
using System;

namespace JalvaVio.DIO.Implement {
    public class SPJYUSB61210DITask: SPDITaskBase {
        public JYUSB61210.JYUSB61210DITask DIRawTask { get; private set; }

        public SPJYUSB61210DITask(object boardNum) {
            DIRawTask = new JYUSB61210.JYUSB61210DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            DIRawTask.AddChannel(lineNum);
        }

        public override void ReadSinglePoint(ref bool[] buf) {
            DIRawTask.ReadSinglePoint(ref buf);
        }
        public override void RemoveChannel(int portNum,int[]bitNum) {
            DIRawTask.RemoveChannel(bitNum);
        }

        /// <summary>
        /// stop and start do nothing, so this wrapper never starts or stops the driver task.
        /// </summary>
        public override void stop() { }

        public override void start() { }
    }
}
