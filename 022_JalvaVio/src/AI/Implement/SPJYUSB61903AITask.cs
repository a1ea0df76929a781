/*
 * Forwards the SPAITaskBase contract to a JYUSB61903.JYUSB61903AITask built from a board number in
 * the constructor. Because the raw task is stored once in a get-only property, the Start, read,
 * WaitUntilDone and Stop calls of one acquisition all act on the same object. Only
 * GetDisableCalibration answers locally, with false.
 */
using System;

namespace JalvaVio.AI.Implement
{
   /// <summary>
   /// Internal, so only code within this assembly can construct it.
   /// </summary>
   internal class SPJYUSB61903AITask : SPAITaskBase
   {
      public SPJYUSB61903AITask(Object boardNum)
      {
         // Convert.ToInt32 returns 0 for null and throws for non-numeric text or for values
         // outside the int range.
         AIRawTask = new JYUSB61903.JYUSB61903AITask((int)Convert.ToInt32(boardNum));
      }
      public JYUSB61903.JYUSB61903AITask AIRawTask { get; }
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
      /// Passed by ref, so an array the raw task allocates or replaces is seen by the caller.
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

      public override bool WaitUntilDone(int timeout = -1)
      {
         return AIRawTask.WaitUntilDone(timeout);
      }

      public override void Commit()
      {

      }
   }
}
