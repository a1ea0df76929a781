/*
 * Binds SPAITaskBase to a JY9810AITask for one board. That is the same driver type the 9817 and
 * 9817H adapters wrap, with identical forwarding, so nothing in this adapter tells those boards
 * apart. Both sample counts are cast to int, and the calibration flag comes from the driver.
 * ReadSinglePoint and Commit do nothing.
 */
using System;
using JY9810;


namespace JalvaVio.AI.Implement
{
    class SPJYPCIe9815AITask : SPAITaskBase
    {
        public JY9810AITask AIRawTask { get; }
        public SPJYPCIe9815AITask(object boardNum)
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
            // Both counts are cast so that the values the driver holds fit the int return type of
            // the base methods.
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
        /// The buffer is passed by ref, so the caller's array variable may be replaced by the
        /// driver's result.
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
        /// No forwarding happens, so single-point callers get their buffer back untouched.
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
