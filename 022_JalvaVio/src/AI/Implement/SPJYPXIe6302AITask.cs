/*
 * Exposes a SOLLEREL.JY6302AITask through SPAITaskBase. The constructor builds it for one board
 * number, and each override passes its arguments and return values straight through. Buffer
 * sizing, timeout handling and any errors therefore come from the raw task. Only
 * GetDisableCalibration answers locally, and always with false.
 */
using System;

namespace JalvaVio.AI.Implement
{
   internal class SPJYPXIe6302AITask : SPAITaskBase
   {
      public SPJYPXIe6302AITask(Object boardNum)
      {
         // Convert.ToInt32 throws OverflowException for a number outside the int range and
         // FormatException for non-numeric text, so a bad board number fails before any raw task
         // exists.
         AIRawTask = new SOLLEREL.JY6302AITask((int)Convert.ToInt32(boardNum));
      }
      public SOLLEREL.JY6302AITask AIRawTask { get; }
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
      /// When this is called through an SPAITaskBase reference, C# supplies the base declaration's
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
