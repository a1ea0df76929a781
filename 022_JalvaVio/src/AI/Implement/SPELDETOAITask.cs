/*
 * Adapts an ELDETO.ELDETOAITask to the SPAITaskBase contract, so the rest of the program can drive
 * it like the other analog-input adapters. The constructor creates the raw task once from a board
 * number, and each override then forwards to it. Start, read, wait and stop therefore all act on
 * that single object, while GetDisableCalibration answers false on its own.
 */
using System;

namespace JalvaVio.AI.Implement
{
   public class SPELDETOAITask : SPAITaskBase
   {
      /// <summary>
      /// Convert.ToInt32 takes a boxed int or a numeric string; null gives board 0, and non-numeric
      /// text throws FormatException.
      /// </summary>
      public SPELDETOAITask(Object boardNum)
      {
         AIRawTask = new ELDETO.ELDETOAITask((int)Convert.ToInt32(boardNum));
      }
      public ELDETO.ELDETOAITask AIRawTask { get; }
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

      /// <summary>
      /// The buffer is passed on by ref, so an array the raw task reallocates reaches the caller's
      /// variable.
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
      /// C# takes an optional argument's default from the static type of the call, so a call
      /// through an SPAITaskBase reference uses the base declaration's default, not this -1.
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
