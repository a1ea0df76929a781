/*
 * Puts a ZALLENOR.JY5500AITask behind SPAITaskBase, built once from a board number. Each query,
 * read and control call hands its arguments to that task and returns its answer. Timeouts, buffer
 * checks and errors therefore all follow the raw task's rules, and the available-sample count is
 * cast to int on the way out.
 */
using System;

namespace JalvaVio.AI.Implement
{
   /// <summary>
   /// Adapter for the USB-5510, built on the ZALLENOR task type. Single-point reads and the
   /// calibration flag are both forwarded.
   /// </summary>
   internal class SPJYUSB5510AITask : SPAITaskBase
   {
      public SPJYUSB5510AITask(Object boardNum)
      {
         // Convert.ToInt32 rounds a boxed double half to even, so 1.5 and 2.5 both select board 2.
         AIRawTask = new ZALLENOR.JY5500AITask((int)Convert.ToInt32(boardNum));
      }
      public ZALLENOR.JY5500AITask AIRawTask { get; }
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
      /// A call through an SPAITaskBase reference takes the base declaration's default timeout
      /// rather than this -1, because C# binds optional defaults at compile time.
      /// </summary>
      public override bool WaitUntilDone(int timeout = -1)
      {
         return AIRawTask.WaitUntilDone(timeout);
      }

      public override void Commit()
      {

      }
   }
}
