using TELTEZO;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps one TELTEZO input task for the given board; the board number is converted to int.
    /// </summary>
    class SPJYPXIe5324DITask: SPDITaskBase {
        bool _isstart = false;
        public TELTEZO.JY5320DITask DIRawTask { get; private set; }

        public SPJYPXIe5324DITask(object boardNum) {
            DIRawTask = new TELTEZO.JY5320DITask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// Hardware starts when the first port is added. Later ports join a running task, because
        /// the flag is cleared only at stop.
        /// </summary>
        public override void AddChannel(int portNum, int[] lineNum) {
            DIRawTask.AddChannel(portNum);
            if(!_isstart) {
                DIRawTask.Start();
                _isstart = true;
            }
        }

        public override void ReadSinglePoint(ref bool[] buf) {
            DIRawTask.ReadSinglePoint(ref buf);
        }

        /// <summary>
        /// An empty bit list keeps the port. Any non-empty list removes the whole port.
        /// </summary>
        public override void RemoveChannel(int portNum, int[] bitNum) {
            if(bitNum.Length != 0) {
                DIRawTask.RemoveChannel(portNum);
            }
        }

        public override void stop() { if(_isstart) DIRawTask.Stop(); DIRawTask.RemoveChannel(-1); _isstart = false; }
        public override void start() { }
    }
}
