/*
 * Wraps a JY9813AITask behind SPAITaskBase, building it from the board number in the constructor.
 * Both sample-count getters cast the driver's values to int, and the rest of the members forward
 * unchanged. ReadSinglePoint and Commit make no driver call, and GetDisableCalibration always
 * returns false.
 */
using System;
using ZALDARIX;

namespace JalvaVio.AI.Implement
{

    class SPJYPCIe9813AITask : SPAITaskBase
    {
        public JY9813AITask AIRawTask { get; }
        public SPJYPCIe9813AITask(object boardNum)
        {
            AIRawTask = new JY9813AITask(Convert.ToInt32(boardNum));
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
            // Unlike most adapters shown, SamplesToAcquire is cast here as well as
            // AvailableSamples, because the base contract needs an int for both counts.
            return (int)AIRawTask.SamplesToAcquire;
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
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        /// <summary>
        /// No driver call is made, so the caller's buffer comes back exactly as it was passed in.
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
            // The timeout is forwarded unchanged, including the default of -1, and the driver's
            // bool decides the result.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }

    }
}
