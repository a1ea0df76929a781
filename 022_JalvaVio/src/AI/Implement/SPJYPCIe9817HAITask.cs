/*
 * Puts a JY9810AITask behind SPAITaskBase, just as the 9815 and 9817 adapters do. Neither the
 * JYPCIe69814 nor the JalnoTia namespace imported here is referenced by the class. The board
 * number builds the driver once. Status getters, block reads, Start, Stop and WaitUntilDone
 * forward to it. Single-point reads and Commit do nothing.
 */
using System;
using JY9810;
using JYPCIe69814;
using JalnoTia;


namespace JalvaVio.AI.Implement
{
    class SPJYPCIe9817HAITask : SPAITaskBase
    {
        public JY9810AITask AIRawTask { get; }
        public SPJYPCIe9817HAITask(object boardNum)
        {
            AIRawTask = new JY9810AITask(Convert.ToInt32(boardNum));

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
            return (int)AIRawTask.AvailableSamples;
        }

        public override int GetSamplesToAcquire()
        {
            // The cast narrows the driver's planned sample count to the int that callers of the
            // base method receive.
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        /// <summary>
        /// In the overloads with samplesPerChannel, the caller sets how many samples each channel
        /// reads. The overloads without it leave that to the driver.
        /// </summary>
        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        /// <summary>
        /// No driver call is made, so the buffer passed in is left as it was.
        /// </summary>
        public override void ReadSinglePoint(ref double[] buffer)
        {
            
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

        public override void Commit()
        {

        }

    }
}
