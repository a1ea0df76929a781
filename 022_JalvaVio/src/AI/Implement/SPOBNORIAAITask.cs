/*
 * Wraps an OBNORIA.OBNORIAAITask so SPAITaskBase callers can use it. The task is built from a
 * board number and then serves every forwarded query, read and control call. Sample counts come
 * back without a cast, and GetDisableCalibration reports false rather than asking the raw task.
 */
using System;

namespace JalvaVio.AI.Implement
{
   public class SPOBNORIAAITask : SPAITaskBase
   {
      /// <summary>
      /// A digit string such as "5" selects board 5, and a boxed 5.5 rounds half to even and
      /// selects board 6.
      /// </summary>
      public SPOBNORIAAITask(Object boardNum)
      {
         AIRawTask = new OBNORIA.OBNORIAAITask((int)Convert.ToInt32(boardNum));
      }
      public OBNORIA.OBNORIAAITask AIRawTask { get; }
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
      /// Passed on by ref, so the caller's variable ends up holding whatever array the raw task
      /// leaves in it.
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
