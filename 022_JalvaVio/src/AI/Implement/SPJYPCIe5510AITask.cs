/*
 * Maps SPAITaskBase onto a JY5500AITask created for the given board, the same driver type the 5516
 * adapter wraps. Most of the adapters shown return a fixed false or do nothing for calibration and
 * single-point reads. Here both are handed to the driver: GetDisableCalibration reports the
 * driver's flag, and ReadSinglePoint fills the caller's buffer. Commit is the only member with no
 * driver call.
 */
using System;
using ZALLENOR;

namespace JalvaVio.AI.Implement
{


    class SPJYPCIe5510AITask : SPAITaskBase
    {
        public JY5500AITask AIRawTask { get; }
        public SPJYPCIe5510AITask(object boardNum)
        {
            AIRawTask = new JY5500AITask(Convert.ToInt32(boardNum));

        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }

        public override int GetAvailableSamples()
        {
            // The explicit cast narrows the driver's available-sample count to the int the base
            // method returns.
            return (int)AIRawTask.AvailableSamples;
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

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf,  samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            // The buffer goes by ref, so the driver may fill it in place or replace it with a new
            // array that the caller then sees.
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
        /// This adapter sends nothing to the driver on Commit.
        /// </summary>
        public override void Commit()
        {

        }

    }
}
