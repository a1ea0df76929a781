/*
 * Wraps a JYPXI62206AITask for SPAITaskBase. It forwards getters, block reads, single-point reads,
 * Start and WaitUntilDone unchanged. Stop is the exception: it also empties the driver's Channels
 * collection after stopping. A stopped adapter therefore needs its channels added again before the
 * next Start. Calibration is fixed at not disabled, and Commit is empty.
 */
using JYPXI62022;
using System;
using JYPXI62206;

namespace JalvaVio.AI.Implement
{

    class SPJYPXI62206AITask : SPAITaskBase
    {
        public JYPXI62206AITask AIRawTask { get; }
        public SPJYPXI62206AITask(object boardNum)
        {
            AIRawTask = new JYPXI62206AITask(Convert.ToInt32(boardNum));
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
            // The driver's count is returned without a cast.
            return AIRawTask.AvailableSamples;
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

        public override void ReadSinglePoint(ref double[] buffer)
        {
            // The array reference is passed by ref, so the driver may swap in a new array that the
            // caller then sees.
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            // The driver is stopped before its channels are removed, so the clear happens only
            // after the running task has stopped.
            AIRawTask.Stop();
            // This empties the channel list. A later Start on the same adapter sees no channels
            // unless they are configured again.
            AIRawTask.Channels.Clear();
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
