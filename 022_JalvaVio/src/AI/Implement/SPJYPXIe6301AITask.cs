/*
 * Adapts a SOLLAREX.JY6301AITask to SPAITaskBase. Unlike most adapters, its constructor also
 * passes the raw task a terminal setting read from a static member of
 * Config.JYPXIe6301AIConfigForm. After construction, each override forwards directly, including
 * single-point reads, while GetDisableCalibration reports false without asking the task.
 */
using System;

namespace JalvaVio.AI.Implement
{
   /// <summary>
   /// Declared internal, so only code in this assembly can create it.
   /// </summary>
   internal class SPJYPXIe6301AITask : SPAITaskBase
   {
      public SPJYPXIe6301AITask(Object boardNum)
      {
         // The terminal value is read here, at construction, so it must be set before the adapter
         // is built if it is to apply to this task.
         AIRawTask = new SOLLAREX.JY6301AITask((int)Convert.ToInt32(boardNum), Config.JYPXIe6301AIConfigForm.terminal);
      }
      public SOLLAREX.JY6301AITask AIRawTask { get; }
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
      /// <summary>
      /// The array goes by ref, so a replacement allocated by the raw task is seen by the caller.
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
