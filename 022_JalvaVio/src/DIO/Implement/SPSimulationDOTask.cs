namespace JalvaVio.DIO.Implement
{
    class SPSimulationDOTask
    {
        bool _isstart = false;
        public SPSimulationDOTask(object boardNum) {
        }

        public void AddChannel(int portNum, int[] lineNum) {

        }

        /// <summary>
        /// Written values are discarded.
        /// </summary>
        public void WriteSinglePoint(bool[] buf) {

        }

        public void RemoveChannel(int portNum, int[] bitNum) {

        }

        public void stop() { }

        public void start() {
        }
    }
}
