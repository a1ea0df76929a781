/*
 * Lets public callers drive a JalnoTiaAITask through SPAITaskBase. A single driver is created from
 * the board number and kept for the adapter's life. Mode, sample rate, sample counts, all four
 * ReadData overloads, Start, Stop and WaitUntilDone forward to it, with the available-sample count
 * cast to int. GetDisableCalibration is constant false, and Commit has no effect.
 */
using System;
using JalnoTia;

namespace JalvaVio.AI.Implement
{

    /// <summary>
    /// Public adapter around JalnoTiaAITask; single-point reads are not passed through.
    /// </summary>
    public class SPJalnoTiaAITask : SPAITaskBase
    {
        public JalnoTiaAITask AIRawTask { get; }
        public SPJalnoTiaAITask(object boardNum)
        {
            // The board number can be given as any convertible object: the int 1 and the string
            // "1" both select board 1, and null selects board 0.
            AIRawTask = new JalnoTiaAITask(Convert.ToInt32(boardNum));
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
            return false;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            // The buffer is passed by ref, so if the driver assigns a new array, the caller's
            // variable refers to it afterwards.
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
           // The default timeout of -1 reaches the driver unchanged, and its bool result is
           // returned as is.
           return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// No driver call is made, so invoking Commit before Start has no effect here.
        /// </summary>
        public override void Commit()
        {

        }

    }
}
