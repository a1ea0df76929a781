/*
 * Adapts an ObroTix.ObroTixAITask to SPAITaskBase. It constructs the task from a board number and
 * forwards mode, rate, sample counts, the four block-read overloads, start, stop and waiting.
 * GetDisableCalibration gives false on its own, and the internal modifier keeps construction
 * inside this assembly.
 */
using System;

namespace JalvaVio.AI.Implement
{
   internal class SPObroTixAITask : SPAITaskBase
   {
      /// <summary>
      /// Convert.ToInt32 rounds a boxed double half to even, so 0.5 gives board 0 and 1.5 gives
      /// board 2.
      /// </summary>
      public SPObroTixAITask(Object boardNum)
      {
         AIRawTask = new ObroTix.ObroTixAITask((int)Convert.ToInt32(boardNum));
      }
      public ObroTix.ObroTixAITask AIRawTask { get; }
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
      /// <summary>
      /// When this is called through an SPAITaskBase reference, C# uses the base declaration's
      /// default, not this -1.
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
