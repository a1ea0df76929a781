/*
 * Adapts a JYUSB61210.JYUSB61210AITask to SPAITaskBase. The constructor creates the raw task from
 * a board number, and each override forwards to it, with sample counts returned without a cast.
 * GetDisableCalibration is the exception and reports false without consulting the task.
 */
using System;

namespace JalvaVio.AI.Implement
{
   public class SPJYUSB61210AITask : SPAITaskBase
   {
      /// <summary>
      /// Null gives board 0, text that is not a number throws FormatException, and a value beyond
      /// the int range throws OverflowException.
      /// </summary>
      public SPJYUSB61210AITask(Object boardNum)
      {
         AIRawTask = new JYUSB61210.JYUSB61210AITask((int)Convert.ToInt32(boardNum));
      }
      public JYUSB61210.JYUSB61210AITask AIRawTask { get; }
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


      /// <summary>
      /// The buffer is forwarded by ref, so any array the raw task substitutes reaches the caller.
      /// </summary>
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
