using TELTEZO;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps one TELTEZO output task for the given board; the board number is converted to int, so
    /// it must be numeric.
    /// </summary>
    class SPJYPCIe5323DOTask: SPDOTaskBase {
        bool _isstart = false;
        public JY5320DOTask DORawTask { get; private set; }
        public SPJYPCIe5323DOTask(object boardNum) {
            DORawTask = new TELTEZO.JY5320DOTask(Convert.ToInt32(boardNum));
        }
        public override void AddChannel(int portNum, int[]lineNum) {
            DORawTask.AddChannel(portNum);
        }

        /// <summary>
        /// The first write loads the sample before the hardware starts, and Start runs once a run.
        /// Later calls only write.
        /// </summary>
        public override void WriteSinglePoint(bool[] buf) {
            DORawTask.WriteSinglePoint(buf);
            if(!_isstart) {
                DORawTask.Start();
                _isstart = true;
            }
        }
        /// <summary>
        /// An empty bit list keeps the port. Any non-empty list removes the whole port, whatever
        /// bits it names.
        /// </summary>
        public override void RemoveChannel(int portNum, int[] bitNum) {
            if(bitNum.Length != 0) {
                DORawTask.RemoveChannel(portNum);
            }
        }
        public override void stop(){ if(_isstart) DORawTask.Stop(); DORawTask.RemoveChannel(-1); _isstart = false; }
        public override void start(){ }
    }
}
