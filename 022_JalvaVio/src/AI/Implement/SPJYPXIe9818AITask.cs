/*
 * Wraps a MELMETO.JY9818AITask for SPAITaskBase callers. It builds the task from a board number
 * and forwards mode, rate, counts, the calibration flag, block reads, start, stop and waiting.
 * Both sample counts are cast to int, and GetDisableCalibration reports the raw task's own flag.
 */
using System;

namespace JalvaVio.AI.Implement
{
   internal class SPJYPXIe9818AITask : SPAITaskBase
   {
      public SPJYPXIe9818AITask(Object boardNum)
      {
         // A boxed double is rounded to the nearest even integer on a tie, so 7.5 gives board 8
         // and 6.5 gives board 6.
         AIRawTask = new MELMETO.JY9818AITask((int)Convert.ToInt32(boardNum));
      }
      /// <summary>
      /// Set once in the constructor and public, so callers can reach raw-task members that
      /// SPAITaskBase does not expose.
      /// </summary>
      public MELMETO.JY9818AITask AIRawTask { get; }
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
         return (int)AIRawTask.SamplesToAcquire;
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
