/*
 * Drives a JY5500AITask through the SPAITaskBase contract, with the same forwarding as the 5510
 * adapter. Only the class name tells the two apart. The board number is converted to int once, and
 * the resulting driver is held for the adapter's whole life. Calibration state and single-point
 * reads come from the driver. Commit is empty, so everything else happens through Start, the
 * ReadData overloads and Stop.
 */
using ZALLENOR;
using System;

namespace JalvaVio.AI.Implement
{

    class SPJYPCIe5516AITask : SPAITaskBase
    {
        public JY5500AITask AIRawTask { get; }
        public SPJYPCIe5516AITask(object boardNum)
        {
            // Convert.ToInt32 turns a null board number into 0 and throws on text that is not an
            // integer.
            AIRawTask = new JY5500AITask(Convert.ToInt32(boardNum));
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
            // This value is read from the driver on each call rather than cached, so it reflects
            // the driver's current setting.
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
            
            // The sample count and timeout pass through untouched. Any check on them happens
            // inside the driver.
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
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
          return  AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {

        }
    }
}
