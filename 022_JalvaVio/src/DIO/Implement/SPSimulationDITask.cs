using ZALLENOR;
using JalvaVio.DIO.Interface;

namespace JalvaVio.DIO.Implement {
    class SPSimulationDITask {
        bool _isstart = false;
        public SPSimulationDITask(object boardNum) {
        }

        public void AddChannel(int portNum, int[] lineNum) {

        }
        /// <summary>
        /// The buffer is left exactly as the caller passed it.
        /// </summary>
        public void ReadSinglePoint(ref bool[] buf) {

        }

        public void RemoveChannel(int portNum, int[] bitNum) {

        }

        public void stop() { }

        public void start() {
        }
    }
}
