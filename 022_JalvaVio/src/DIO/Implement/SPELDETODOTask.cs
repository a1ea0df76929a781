using JalvaVio.DIO.Interface;
using ELDETO;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps a ELDETO output task. This wrapper never calls Start.
    /// </summary>
    public class SPELDETODOTask: SPDOTaskBase {
        public ELDETO.ELDETODOTask DORawTask { get; private set; }
        public SPELDETODOTask(object boardNum) {
            DORawTask = new ELDETO.ELDETODOTask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// Only the line numbers reach the driver; portNum is ignored.
        /// </summary>
        public override void AddChannel(int portNum, int[] lineNum) {
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf) {
            DORawTask.WriteSinglePoint(buf);
        }

        /// <summary>
        /// Both arguments are ignored. The driver is always asked to remove channel 0, even for an
        /// empty bit list.
        /// </summary>
        public override void RemoveChannel(int portNum, int[] bitNum) {
            DORawTask.RemoveChannel(0);
        }

        /// <summary>
        /// Stop also drops the added lines: RemoveChannel takes out only line 0, and the driver
        /// skips lines it already holds, so the next Start adds the view's lines in its order.
        /// </summary>
        public override void stop() { DORawTask.Stop(); DORawTask.Channels.Clear(); }

        public override void start() { }
    }
}
