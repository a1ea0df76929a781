/*
 * Accepts every output call and does nothing with it. No driver is created, and written samples
 * are dropped.
 */
namespace JalvaVio.DIO.Implement
{
    class SPSimulationDOTask : SPDOTaskBase
    {
        bool _isstart = false;
        public SPSimulationDOTask(object boardNum) {
        }

        public override void AddChannel(int portNum, int[] lineNum) {

        }

        /// <summary>
        /// buf is neither read nor kept.
        /// </summary>
        public override void WriteSinglePoint(bool[] buf) {

        }

        public override void RemoveChannel(int portNum, int[] bitNum) {

        }

        public override void stop() { }

        public override void start() {
        }
    }
}
