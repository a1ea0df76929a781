/*
 * Puts an IxviTra.IxviTraAITask behind SPAITaskBase. It builds the task from a board number and
 * forwards mode, rate, sample counts, block reads, start, stop and waiting to it. Because the raw
 * task is created once and kept in a get-only property, every call made through one adapter
 * reaches the same device task.
 */
using System;

namespace JalvaVio.AI.Implement
{
   public class SPIxviTraAITask : SPAITaskBase
   {
      /// <summary>
      /// Convert.ToInt32 rounds a boxed double half to even, so 2.5 selects board 2 and 3.5 selects
      /// board 4.
      /// </summary>
      public SPIxviTraAITask(Object boardNum)
      {
         AIRawTask = new IxviTra.IxviTraAITask((int)Convert.ToInt32(boardNum));
      }
      public IxviTra.IxviTraAITask AIRawTask { get; }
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

      /// <summary>
      /// The explicit cast turns the raw count into the int that the base signature returns.
      /// </summary>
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
