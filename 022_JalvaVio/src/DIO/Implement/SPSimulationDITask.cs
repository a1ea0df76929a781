/*
 * Accepts every input call and does nothing with it. No driver is created, and ReadSinglePoint
 * leaves the caller's buffer as it was, so a read returns whatever the caller put there.
 */
using ZALLENOR;
using JalvaVio.DIO.Interface;

namespace JalvaVio.DIO.Implement {
    class SPSimulationDITask : SPDITaskBase {
        bool _isstart = false;
        public SPSimulationDITask(object boardNum) {
        }

        public override void AddChannel(int portNum, int[] lineNum) {

        }
        public override void ReadSinglePoint(ref bool[] buf) {

        }

        public override void RemoveChannel(int portNum, int[] bitNum) {

        }

        public override void stop() { }

        public override void start() {
        }
    }
}
