using JalvaVio.DIO.Interface;
using ELDETO;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps a ELDETO input task. This wrapper never calls Start.
    /// </summary>
    public class SPELDETODITask: SPDITaskBase {
        public ELDETO.ELDETODITask DIRawTask { get; private set; }

        public SPELDETODITask(object boardNum) {
            DIRawTask = new ELDETO.ELDETODITask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// Only the line numbers reach the driver; portNum is ignored.
        /// </summary>
        public override void AddChannel(int portNum, int[] lineNum) {
            DIRawTask.AddChannel(lineNum);
        }

        public override void ReadSinglePoint(ref bool[] buf) {
            DIRawTask.ReadSinglePoint(ref buf);
        }

        /// <summary>
        /// Both arguments are ignored. The driver is always asked to remove channel 0, even for an
        /// empty bit list.
        /// </summary>
        public override void RemoveChannel(int portNum, int[] bitNum) {
            DIRawTask.RemoveChannel(0);
        }

        /// <summary>
        /// Stop also drops the added lines: RemoveChannel takes out only line 0, and the driver
        /// skips lines it already holds, so the next Start adds the view's lines in its order.
        /// </summary>
        public override void stop() { DIRawTask.Stop(); DIRawTask.Channels.Clear(); }

        public override void start() { }
    }
}
