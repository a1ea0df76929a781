/*
 * Presents a JY6302AITask, built from the given board number, as an SPAITaskBase. Every getter
 * except GetDisableCalibration reads the matching driver property, and that one is fixed at false.
 * All the read methods, including the single-point read, forward their buffers by ref. Start, Stop
 * and WaitUntilDone call straight through, while Commit makes no driver call.
 */
using System;
using SOLLEREL;

namespace JalvaVio.AI.Implement
{


    class SPJYPCIe6302AITask : SPAITaskBase
    {
        public JY6302AITask AIRawTask { get; }
        public SPJYPCIe6302AITask(object boardNum)
        {
            AIRawTask = new JY6302AITask(Convert.ToInt32(boardNum));

        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            // The explicit cast narrows the driver's available-sample count to int for the base
            // contract.
            return (int)AIRawTask.AvailableSamples;
        }

        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            return false;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            // Both buffer shapes are supported: a two-dimensional array for multi-channel data and
            // a flat array. The choice of overload decides which driver overload runs.
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
           return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// No driver call is made here, unlike the 9516 adapter, whose Commit is forwarded.
        /// </summary>
        public override void Commit()
        {

        }

    }
}
