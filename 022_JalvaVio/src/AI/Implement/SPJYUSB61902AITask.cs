/*
 * Presents a JYUSB61902.JYUSB61902AITask as an SPAITaskBase, creating it once per adapter from a
 * board number. Queries, block reads, single-point reads, start, stop and waiting are forwarded
 * with the caller's arguments, so their limits and exceptions are those of the raw task. The
 * calibration flag is always reported as false.
 */
using System;

namespace JalvaVio.AI.Implement
{
   public class SPJYUSB61902AITask : SPAITaskBase
   {
      public SPJYUSB61902AITask(Object boardNum)
      {
         // Convert.ToInt32 rounds a boxed double half to even, so 4.5 selects board 4.
         AIRawTask = new JYUSB61902.JYUSB61902AITask((int)Convert.ToInt32(boardNum));
      }
      /// <summary>
      /// Public and get-only, so callers can use raw-task members the base type lacks while the
      /// adapter keeps the same instance.
      /// </summary>
      public JYUSB61902.JYUSB61902AITask AIRawTask { get; }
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
      /// Through an SPAITaskBase reference, the base declaration's default applies instead of this
      /// -1.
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
