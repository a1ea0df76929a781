/*
 * Connects SPAITaskBase to a JY6301AITask. The driver is constructed with the board number and a
 * terminal setting taken from JYPXIe6301AIConfigForm. Queries, block reads, single-point reads,
 * Start, Stop and WaitUntilDone are forwarded unchanged. Calibration is fixed at not disabled, and
 * Commit does nothing.
 */
using System;
using SOLLAREX;
using JalvaVio.AI.Config;

namespace JalvaVio.AI.Implement
{


    class SPJYPCIe6301AITask : SPAITaskBase
    {
        public JY6301AITask AIRawTask { get; }
        public SPJYPCIe6301AITask(object boardNum)
        {
            // The terminal argument is read from the config form's static field at the moment of
            // construction. Whatever that field holds when the adapter is built is what the driver
            // receives, and later changes to the field are not passed on by this adapter.
            AIRawTask = new JY6301AITask(Convert.ToInt32(boardNum), JYPXIe6301AIConfigForm.terminal);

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
            // This adapter reports false regardless of the driver's setup.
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
            // The array reference is passed by ref, so a replacement array made by the driver
            // reaches the caller.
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
