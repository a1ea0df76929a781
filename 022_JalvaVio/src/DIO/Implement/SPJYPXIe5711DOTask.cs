/*
 * Writes digital output lines to a JY5710 board. AddChannel empties the driver's channel list and
 * then adds the given lines. The first write loads the sample and then starts the task.
 */
using JY5710;
using JalvaVio.DIO.Interface;
using System;

namespace JalvaVio.DIO.Implement {
    class SPJYPXIe5711DOTask: SPDOTaskBase {
        /// <summary>
        /// Set on the first write and never cleared, because stop does nothing. Every later write
        /// only writes.
        /// </summary>
        bool _doisstart = false;
        public JY5710DOTask DORawTask { get; private set; }
        public SPJYPXIe5711DOTask(object boardNum) {
            DORawTask = new JY5710.JY5710DOTask(Convert.ToInt32(boardNum));
        }

        public override void AddChannel(int portNum, int[] lineNum) {
            //若再次调用，存在异常，因此先在JY5710DOTask内移除channel
            DORawTask.Channels.Clear();
            DORawTask.AddChannel(lineNum);
        }

        public override void WriteSinglePoint(bool[] buf) {
            DORawTask.WriteSinglePoint(buf);
            if(!_doisstart) {
                DORawTask.Start();
                _doisstart = true;
            }
        }

        public override void RemoveChannel(int portNum, int[] bitNum) {
            // An empty bit list removes nothing; any other list sends the port number to the
            // driver.
            if(bitNum.Length != 0) {
                DORawTask.RemoveChannel(portNum);
            }
        }

        public override void stop() { }
        public override void start() { }
    }
}
