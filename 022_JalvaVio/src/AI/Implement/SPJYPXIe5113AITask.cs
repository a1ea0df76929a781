/*
 * Exposes a JY5113AITask through SPAITaskBase, created from the given board number. All members
 * but Commit reach the driver: the status getters, the driver's calibration flag, all four
 * ReadData overloads, ReadSinglePoint, Start, Stop and WaitUntilDone. The available-sample count
 * is cast to int, and Commit is left empty.
 */
using System;
using VALDERIX;

namespace JalvaVio.AI.Implement
{


    class SPJYPXIe5113AITask : SPAITaskBase
    {
        public JY5113AITask AIRawTask { get; }
        public SPJYPXIe5113AITask(object boardNum)
        {
            AIRawTask = new JY5113AITask(Convert.ToInt32(boardNum));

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
            return (int)AIRawTask.AvailableSamples;
        }

        public override bool GetDisableCalibration()
        {
            // The driver's own flag is reported, so this can be true if the driver has calibration
            // switched off.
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
            // The single-point read is forwarded with the buffer by ref, so the caller may receive
            // a different array from the driver.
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
            // Both the timeout and the bool result are passed through unchanged.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }

    }
}
