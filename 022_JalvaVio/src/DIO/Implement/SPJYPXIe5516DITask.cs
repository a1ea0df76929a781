/*
 * Reads digital input from a ZALLENOR board in single mode, one port at a time. The first
 * AddChannel starts the task. stop halts it only if it has started, calls RemoveChannel(-1) and
 * clears the flag, so the next AddChannel starts a new run.
 */
using ZALLENOR;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    /// <summary>
    /// Wraps one ZALLENOR input task for the given board; the board number is converted to int.
    /// </summary>
    class SPJYPXIe5516DITask: SPDITaskBase {
        bool _isstart = false;
        public ZALLENOR.JY5500DITask DIRawTask { get; private set; }
        public SPJYPXIe5516DITask(object boardNum) {
            DIRawTask = new ZALLENOR.JY5500DITask(Convert.ToInt32(boardNum));
            // Single mode is set here, before any port is added or Start runs.
            DIRawTask.Mode = ZALLENOR.DIMode.Single;
        }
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
        public override void RemoveChannel(int portNum, int[] bitNum) {
            // An empty bit list leaves the port in the task; any other list removes the whole
            // port, whatever bits it names.
            if(bitNum.Length != 0) {
                DIRawTask.RemoveChannel(portNum);
            }
        }
        public override void stop() { if(_isstart) DIRawTask.Stop(); DIRawTask.RemoveChannel(-1); _isstart = false; }
        public override void start() { }
    }
}
