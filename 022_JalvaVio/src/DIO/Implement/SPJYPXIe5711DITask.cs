/*
 * Reads digital input lines from a JY5710 board. AddChannel passes line numbers on and starts the
 * task on its first call, while RemoveChannel passes a port number.
 */
using JY5710;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    class SPJYPXIe5711DITask: SPDITaskBase {
        /// <summary>
        /// Set on the first AddChannel and never cleared, because stop does not reset it. Start
        /// therefore runs at most once in this object's life.
        /// </summary>
        bool _diisstart = false;
        public JY5710DITask DIRawTask { get; private set; }
        public SPJYPXIe5711DITask(object boardNum) {
            DIRawTask = new JY5710.JY5710DITask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            DIRawTask.AddChannel(lineNum);
            if(!_diisstart) {
                DIRawTask.Start();
                _diisstart = true;
            }
        }

        public override void ReadSinglePoint(ref bool[] buf) {
            DIRawTask.ReadSinglePoint(ref buf);
        }

        public override void RemoveChannel(int portNum, int[] bitNum) {
            // An empty bit list removes nothing; any other list sends the port number to the
            // driver.
            if(bitNum.Length != 0) {
                DIRawTask.RemoveChannel(portNum);
            }
        }

        public override void stop() {
            // Drops the added lines (the driver keeps lines added before), so the next run adds
            // the view's lines in its order.
            DIRawTask.RemoveChannel(0);
        }
        public override void start() { }
    }
}
