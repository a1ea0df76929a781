/*
 * Maps SPAITaskBase onto a JY9810.JY9810AITask created from a board number. Unlike the adapters
 * that hard-code false, it reports the raw task's DisableCalibration flag. It also casts both
 * sample counts to int before returning them. Start, stop, waiting and the four block-read
 * overloads forward unchanged.
 */
using System;

namespace JalvaVio.AI.Implement
{
   internal class SPJYPXIe9817HAITask : SPAITaskBase
   {
      public SPJYPXIe9817HAITask(Object boardNum)
      {
         // Convert.ToInt32 returns 0 for a null argument, so a missing board number builds the
         // task for board 0 instead of throwing.
         AIRawTask = new JY9810.JY9810AITask((int)Convert.ToInt32(boardNum));
      }
      public JY9810.JY9810AITask AIRawTask { get; }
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

      /// <summary>
      /// The cast fits the raw count to the int return type of the base method.
      /// </summary>
      public override int GetSamplesToAcquire()
      {
         return (int)AIRawTask.SamplesToAcquire;
      }
      public override bool GetDisableCalibration()
      {
         return AIRawTask.DisableCalibration;
      }
      /// <summary>
      /// Passed by ref, so after the call the caller's variable holds any buffer the raw task put
      /// in its place.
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
