/*
 * Gives a JY9810AITask the SPAITaskBase interface for the board number passed in. The forwarding
 * matches the 9815 and 9817H adapters line for line. Getters read driver properties, and both
 * sample counts are cast to int. Reads, Start, Stop and WaitUntilDone pass through unchanged,
 * while ReadSinglePoint and Commit make no driver call.
 */
using System;
using JY9810;


namespace JalvaVio.AI.Implement
{
    class SPJYPCIe9817AITask : SPAITaskBase
    {
        public JY9810AITask AIRawTask { get; }
        public SPJYPCIe9817AITask(object boardNum)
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
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            // The calibration flag is read from the driver on every call rather than being fixed.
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
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        /// <summary>
        /// The caller's buffer is returned as passed, because no driver call is made.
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
            // The driver's bool result is returned directly, with the timeout forwarded unchanged.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }

    }
}
