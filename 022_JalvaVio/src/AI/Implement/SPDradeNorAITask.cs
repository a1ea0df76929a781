/*
 * Puts one DradeNorAITask behind the SPAITaskBase contract. The driver is created from the board
 * number when the adapter is built and is held for the adapter's whole life. Status getters and
 * the four ReadData overloads hand their arguments straight to it, as do Start, Stop and
 * WaitUntilDone. ReadSinglePoint and Commit stay empty, and calibration is never reported as
 * disabled.
 */
using System;
using DradeNor;

namespace JalvaVio.AI.Implement
{


    /// <summary>
    /// Adapter around DradeNorAITask. Block reads are passed through; single-point reads are
    /// not.
    /// </summary>
    class SPDradeNorAITask : SPAITaskBase
    {
        public DradeNorAITask AIRawTask { get; }
        public SPDradeNorAITask(object boardNum)
        {
            AIRawTask = new DradeNorAITask(Convert.ToInt32(boardNum));

        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        /// <summary>
        /// The driver's count goes through an explicit cast because the base contract returns int.
        /// </summary>
        public override int GetAvailableSamples()
        {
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

        /// <summary>
        /// The overloads that take samplesPerChannel let the caller fix the block size per channel.
        /// The other two leave that choice to the driver.
        /// </summary>
        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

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
            // The timeout, including the default of -1, reaches the driver unchanged, and its bool
            // result is returned as is.
            return  AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }

    }
}
