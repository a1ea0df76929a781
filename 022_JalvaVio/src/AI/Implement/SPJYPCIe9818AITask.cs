/*
 * Connects SPAITaskBase to a JY9818AITask created from the board number. The adapter keeps no
 * state beyond that driver reference. Each getter reads a driver property, the two sample counts
 * are cast to int, and the calibration flag is the driver's own. Every ReadData overload, Start,
 * Stop and WaitUntilDone forwards unchanged, while ReadSinglePoint and Commit are empty.
 */
using System;
using MELMETO;
using JYPCIe69814;
using JalnoTia;


namespace JalvaVio.AI.Implement
{
    class SPJYPCIe9818AITask : SPAITaskBase
    {
        public JY9818AITask AIRawTask { get; }
        public SPJYPCIe9818AITask(object boardNum)
        {
            // A null board number gives 0 under Convert.ToInt32, and a value outside the int range
            // throws an OverflowException.
            AIRawTask = new JY9818AITask(Convert.ToInt32(boardNum));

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
            // The calibration setting is forwarded from the driver rather than fixed at false.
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
            // The timeout goes through unchanged, and the driver's bool result decides whether the
            // caller sees the task as done.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }

    }
}
