/*
 * Reads digital input lines from a JYUSB61903 board. AddChannel and RemoveChannel pass line lists
 * straight to the driver, and portNum is not used.
 */
using JalvaVio.DIO.Interface;
using JYUSB61903;
using System;

namespace JalvaVio.DIO.Implement {
    class SPJYUSB61903DITask: SPDITaskBase {
        public JYUSB61903.JYUSB61903DITask DIRawTask { get; private set; }

        public SPJYUSB61903DITask(object boardNum) {
            DIRawTask = new JYUSB61903.JYUSB61903DITask(Convert.ToInt32(boardNum));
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
