/*
 * Maps SPAITaskBase calls onto one PRITATIX.JY5310AITask, created in the constructor and kept for
 * the adapter's lifetime. Reads, start, stop and waiting go straight through with the caller's
 * arguments. GetAvailableSamples and GetDisableCalibration both report values from the raw task,
 * with the first cast to int.
 */
using System;

namespace JalvaVio.AI.Implement
{
   /// <summary>
   /// Adapter for the USB-5315, built on the PRITATIX task type. ReadSinglePoint is a no-op here.
   /// </summary>
   internal class SPJYUSB5315AITask : SPAITaskBase
   {
      /// <summary>
      /// Convert.ToInt32 accepts a boxed int or a digit string such as "3"; non-numeric text throws
      /// FormatException before the raw task is made.
      /// </summary>
      public SPJYUSB5315AITask(Object boardNum)
      {
         AIRawTask = new PRITATIX.JY5310AITask((int)Convert.ToInt32(boardNum));
      }
      public PRITATIX.JY5310AITask AIRawTask { get; }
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
      /// <summary>
      /// The array is passed by ref, so if the raw task swaps in a new array, the caller's variable
      /// follows it.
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

      public override void Commit()
      {

      }
   }
}
