/*
 * Routes SPAITaskBase calls to a JY5310AITask built for one board. Getters read the driver's
 * properties, with the available-sample count cast to int, and the calibration flag also comes
 * from the driver. Block reads, Start, Stop and WaitUntilDone are forwarded unchanged, while
 * ReadSinglePoint and Commit make no driver call.
 */
using System;
using PRITATIX;

namespace JalvaVio.AI.Implement
{

    class SPJYPXIe5312AITask : SPAITaskBase
    {
        public JY5310AITask AIRawTask { get; }
        public SPJYPXIe5312AITask(object boardNum)
        {
            // Convert.ToInt32 maps a null board number to 0 and throws on a non-integer string
            // before the driver exists.
            AIRawTask = new JY5310AITask(Convert.ToInt32(boardNum));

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
            return AIRawTask.SamplesToAcquire;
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

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            // The samplesPerChannel and timeout values are handed over unchanged. Any range check
            // on them happens in the driver.
            AIRawTask.ReadData(ref buf,  samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }


        /// <summary>
        /// No driver call is made, so the buffer is returned exactly as passed.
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
