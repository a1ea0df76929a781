/*
 * Adapts a JY9516AITask to SPAITaskBase. It differs from the other adapters shown in two places.
 * WaitUntilDone skips the driver and returns true at once. Commit is forwarded to the driver
 * instead of being empty. The getters, the calibration flag, the block reads, the single-point
 * read, Start and Stop are passed through unchanged.
 */
using System;
using ZENDEREX;

namespace JalvaVio.AI.Implement
{

    class SPJYPCIe9516AITask : SPAITaskBase
    {
        public JY9516AITask AIRawTask { get; }
        public SPJYPCIe9516AITask(object boardNum)
        {
            AIRawTask = new JY9516AITask(Convert.ToInt32(boardNum));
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
            // This returns the driver's own calibration flag, not a constant.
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

        /// <summary>
        /// The timeout argument is ignored, and the driver is not asked about completion. A caller
        /// that waits here continues immediately, even if an acquisition is still running.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            // 由于JY9516AITask名称命名的不规范，导致返回值有所不同
            // JY9516AITask存在是将采集的数据先放到Buffer中，但是不清空Buffer,这与有些不同
            // 所以在这面始终返回Success
            return true;
        }

        /// <summary>
        /// This is the only adapter shown whose Commit reaches the driver, so callers that skip
        /// Commit skip the driver's commit step for this board.
        /// </summary>
        public override void Commit()
        {
            AIRawTask.Commit();
        }
    }
}
