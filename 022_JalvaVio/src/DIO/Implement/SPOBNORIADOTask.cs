/*
 * Writes digital output lines to an OBNORIA board. Lines arrive as a list, and RemoveChannel
 * always passes 0 to the driver, whatever its arguments are.
 */
using JalvaVio.DIO.Interface;
using OBNORIA;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps a OBNORIA output task. It starts the hardware once, on the first write.
    /// </summary>
    public class SPOBNORIADOTask: SPDOTaskBase {
        /// <summary>
        /// Never cleared, because stop does nothing, so Start runs only once in this object's life.
        /// </summary>
        bool _isstart = false;
        public OBNORIA.OBNORIADOTask DORawTask { get; private set; }
        public SPOBNORIADOTask(object boardNum) {
            DORawTask = new OBNORIA.OBNORIADOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf) {
            // Start runs before the first sample is written here, while the TELTEZO and ZALLENOR
            // output wrappers write first and start after.
            if(!_isstart) {
                DORawTask.Start();
                _isstart = true;
            }
            DORawTask.WriteSinglePoint(buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum) {
            DORawTask.RemoveChannel(0);
        }

        public override void stop() { }

        public override void start() { }
    }
}
