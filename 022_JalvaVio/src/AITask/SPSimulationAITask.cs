/*
 * Stands in for a real acquisition card. Every read first sleeps for as long as SamplesToAcquire
 * samples take at SampleRate, then fills the whole buffer with random values. Start, Stop and
 * Commit do nothing, and WaitUntilDone always throws. The public fields start at 0, so callers
 * must set them before reading.
 */
using JalvaVio.AI;
using System;

namespace JalvaVio.AITask
{
    /// <summary>
    /// 模拟AI卡的接口实现
    /// </summary>
    public class SPSimulationAITask : SPAITaskBase
    {
        //采样率
        public double SampleRate;
        //需要采集的数据个数
        public int SamplesToAcquire;
        //当前可以读取的数据个数
        public int AvailableSamples;

        /// <summary>
        /// boardNum is ignored.
        /// </summary>
        public SPSimulationAITask(object boardNum)
        {
        }

        /// <summary>
        /// Always reports continuous mode, whatever the fields hold.
        /// </summary>
        public override string GetMode()
        {
            return "Continuous";
        }

        public override double GetSampleRate()
        {
            return SampleRate;
        }

        public override int GetSamplesToAcquire()
        {
            return SamplesToAcquire;
        }

        public override int GetAvailableSamples()
        {
            return AvailableSamples;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            Random rnd = new Random();
            // The delay is in milliseconds: 1000 samples at 10000 Hz gives 1000*1000/10000.0 = 100
            // ms, and the cast truncates any fraction.
            System.Threading.Thread.Sleep((int)(SamplesToAcquire * 1000 / SampleRate));
            for (int i = 0; i < buf.GetLength(0); i++)
            {
                for (int j = 0; j < buf.GetLength(1); j++)
                {
                    // NextDouble returns a value in [0,1), so each element lies in [-5, 5).
                    buf[i, j] = rnd.NextDouble() * 10 - 5;
                }
            }
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            Random rnd = new Random();
            System.Threading.Thread.Sleep((int)(SamplesToAcquire * 1000 / SampleRate));
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = rnd.NextDouble() * 10 - 5;
            }
        }

        /// <summary>
        /// samplesPerChannel is ignored, and the whole buffer is filled whatever its value.
        /// </summary>
        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            Random rnd = new Random();
            System.Threading.Thread.Sleep((int)(SamplesToAcquire * 1000 / SampleRate));
            for (int i = 0; i < buf.GetLength(0); i++)
            {
                for (int j = 0; j < buf.GetLength(1); j++)
                {
                    buf[i, j] = rnd.NextDouble() * 10 - 5;
                }
            }
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            Random rnd = new Random();
            System.Threading.Thread.Sleep((int)(SamplesToAcquire * 1000 / SampleRate));
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = rnd.NextDouble() * 10 - 5;
            }
        }

        /// <summary>
        /// Sleeps for the full acquisition time even though only one point per entry is produced.
        /// </summary>
        public override void ReadSinglePoint(ref double[] buffer)
        {
            Random rnd = new Random();
            System.Threading.Thread.Sleep((int)(SamplesToAcquire * 1000 / SampleRate));
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = rnd.NextDouble() * 10 - 5;
            }
        }

        public override void Start()
        {
           
        }

        public override void Stop()
        {
          
        }

        /// <summary>
        /// Returning false means calibration stays enabled.
        /// </summary>
        public override bool GetDisableCalibration()
        {
            // 开启校准
            return false;
        }

        /// <summary>
        /// The simulator cannot report completion, so a caller must not rely on this call.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            throw new NotSupportedException();
        }

        public override void Commit()
        {
            
            return;
        }
    }
}
