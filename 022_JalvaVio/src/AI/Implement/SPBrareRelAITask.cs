/*
 * Exposes one BrareRelAITask through the SPAITaskBase contract so callers can start, poll, read
 * and stop it without touching the driver type. The constructor builds the driver from a board
 * number. Every status query, all four block-read overloads, Start, Stop and WaitUntilDone are
 * forwarded unchanged. GetDisableCalibration is fixed at false, and Commit has no effect.
 */
using System;
using BrareRel;

namespace JalvaVio.AI.Implement
{


    /// <summary>
    /// Adapter around BrareRelAITask. Single-point reads are not passed to this driver.
    /// </summary>
    class SPBrareRelAITask : SPAITaskBase
    {
        public BrareRelAITask AIRawTask { get; }
        /// <summary>
        /// Convert.ToInt32 accepts the board number as any convertible object, so the int 2 and the
        /// string "2" both select board 2. A null argument gives board 0, and non-numeric text
        /// throws before any driver exists.
        /// </summary>
        public SPBrareRelAITask(object boardNum)
        {
            AIRawTask = new BrareRelAITask(Convert.ToInt32(boardNum));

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
            return AIRawTask.AvailableSamples;
        }

        public override bool GetDisableCalibration()
        {
            return false;
        }

        /// <summary>
        /// The buffer is passed by ref, so if the driver assigns a new array, the caller's variable
        /// refers to that array afterwards.
        /// </summary>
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
          return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// No driver call is made, so calling Commit before Start changes nothing in this adapter.
        /// </summary>
        public override void Commit()
        {

        }

    }
}
