/*
 * Adapts a JYPXI62022AITask to SPAITaskBase and, unlike most adapters shown, is declared public.
 * The driver is created from the board number and held for the adapter's life. Getters, all block
 * reads, the single-point read, Start, Stop and WaitUntilDone call straight through to it.
 * Calibration is reported as never disabled, and Commit does nothing.
 */
using System;
using JYPXI62022;

namespace JalvaVio.AI.Implement
{


    public class SPJYPXI62022AITask : SPAITaskBase
    {
        public JYPXI62022AITask AIRawTask { get; }
        public SPJYPXI62022AITask(object boardNum)
        {
            AIRawTask = new JYPXI62022AITask(Convert.ToInt32(boardNum));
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
            // No cast is applied, because the driver's count is returned directly as the int the
            // base method needs.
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
            // The buffer goes by ref, so a new array the driver creates replaces the caller's
            // reference.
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
        /// This adapter makes no driver call on Commit.
        /// </summary>
        public override void Commit()
        {

        }

    }
}
