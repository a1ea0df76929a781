/*
 * Reads digital input lines from a JYUSB61902 board. AddChannel and RemoveChannel pass line lists
 * straight to the driver, and portNum is not used.
 */
using TELTEZO;
using JalvaVio.DIO.Interface;
using JYUSB61902;
using System;

namespace JalvaVio.DIO.Implement {
    public class SPJYUSB61902DITask: SPDITaskBase {
        public JYUSB61902.JYUSB61902DITask DIRawTask { get; private set; }

        public SPJYUSB61902DITask(object boardNum) {
            DIRawTask = new JYUSB61902.JYUSB61902DITask(Convert.ToInt32(boardNum));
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
