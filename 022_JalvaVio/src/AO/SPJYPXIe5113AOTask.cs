/*
 * Wraps one VALDERIX.JY5113AOTask behind SPAOTaskBase for the PXIe card, and most overrides pass
 * their arguments straight to it. Mode crosses the interface as an enum name string. GetMode
 * produces it with ToString and SetMode converts it back with Enum.Parse. Start adds one step of
 * its own: it sends a software trigger when the driver's trigger type is SwTrig.
 */
using System;

namespace JalvaVio.AO
{
    /// <summary>
    /// Adapts the VALDERIX driver task to SPAOTaskBase for the PXIe card. Each instance owns one
    /// driver task for one board.
    /// </summary>
    internal class SPJYPXIe5113AOTask : SPAOTaskBase
    {
        public VALDERIX.JY5113AOTask AORawTask { get; private set; }

        public SPJYPXIe5113AOTask(object boardNum)
        {
            // Convert.ToInt32 accepts an int, a long or a numeric string, so "0" selects board 0.
            // A null boardNum also gives board 0, and a non-numeric string throws FormatException.
            AORawTask = new VALDERIX.JY5113AOTask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            return AORawTask.Mode.ToString();
        }

        public override double GetUpdateRate()
        {
            return AORawTask.UpdateRate;
        }

        public override int GetSamplesToUpdate()
        {
            return AORawTask.SamplesToUpdate;
        }

        public override void Start()
        {
            AORawTask.Start();
            // Trigger is not set in this class, so this tests whatever was configured directly on
            // AORawTask. The trigger is sent only after Start returns, and other trigger types get
            // none from this method.
            if (AORawTask.Trigger.Type == VALDERIX.AOTriggerType.SwTrig)
            {
                AORawTask.SendSoftwareTrigger();
            }
        }

        public override void Stop()
        {
            AORawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            return AORawTask.WaitUntilDone(timeout);
        }

        public override void WriteData(double[,] buf, int timeOut)
        {
            AORawTask.WriteData(buf, timeOut);
        }

        public override void WriteData(double[] buf, int timeOut)
        {
            AORawTask.WriteData(buf, timeOut);
        }

        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel), timeOut);
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
            // The channel count is read at the moment of the write, so channels added or removed
            // earlier change the count FirstRows receives. With two channels added, FirstRows gets
            // 2.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

        /// <summary>
        /// PXIE5113不支持该API
        /// </summary>
        /// <param name="ddsConfigs"></param>
        public override void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs)
        {

        }

        public override void SetUpdateRate(double updateRate)
        {
            AORawTask.UpdateRate = updateRate;
        }

        public override void SetSamplesToUpdate(int sampleToUpdate)
        {
            AORawTask.SamplesToUpdate = sampleToUpdate;
        }

        public override void AddChannel(int chnId, double rangeLow, double rangeHigh)
        {
            AORawTask.AddChannel(chnId);
        }

        public override void RemoveChannel(int chnId)
        {
            AORawTask.RemoveChannel(chnId);
        }

        public override void SetMode(string mode)
        {
            // The string must match an AOMode member name exactly, as GetMode returns it. An
            // unknown name throws ArgumentException and null throws ArgumentNullException.
            AORawTask.Mode = (VALDERIX.AOMode)Enum.Parse(typeof(VALDERIX.AOMode), mode);
        }
    }
}
