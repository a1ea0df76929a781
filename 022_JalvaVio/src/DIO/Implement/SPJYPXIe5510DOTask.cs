using ZALLENOR;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps one ZALLENOR output task for the given board; the board number is converted to int.
    /// </summary>
    class SPJYPXIe5510DOTask: SPDOTaskBase {
        bool _isstart = false;
        public JY5500DOTask DORawTask { get; private set; }
        public SPJYPXIe5510DOTask(object boardNum) {
            DORawTask = new ZALLENOR.JY5500DOTask(Convert.ToInt32(boardNum));
            // On-demand mode is set before any port is added and before the first write starts the
            // task.
            DORawTask.Mode = DOMode.Single;
        }
        public override void AddChannel(int portNum, int[] lineNum) {
            DORawTask.AddChannel(portNum);
        }

        /// <summary>
        /// The first write loads the sample before Start runs once a run.
        /// </summary>
        public override void WriteSinglePoint(bool[] buf) {
            DORawTask.WriteSinglePoint(buf);
            if(!_isstart) {
                DORawTask.Start();
                _isstart = true;
            }
        }
        /// <summary>
        /// An empty bit list keeps the port. Any non-empty list removes the whole port.
        /// </summary>
        public override void RemoveChannel(int portNum, int[] bitNum) {
            if(bitNum.Length != 0) {
                DORawTask.RemoveChannel(portNum);
            }
        }
        public override void stop() { if(_isstart) DORawTask.Stop(); DORawTask.RemoveChannel(-1); _isstart = false; }
        public override void start() { }
    }
}
