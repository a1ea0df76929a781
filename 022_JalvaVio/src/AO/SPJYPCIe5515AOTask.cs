/*
 * Wraps one ZALLENOR.JY5500AOTask behind SPAOTaskBase for the PCIe5515, and most overrides forward
 * their arguments to it unchanged. Mode crosses the interface as an enum name string. GetMode
 * produces it with ToString and SetMode turns it back with Enum.Parse. Start adds one step of its
 * own: it fires a software trigger when the driver's trigger type is Soft.
 */
using System;

namespace JalvaVio.AO
{
    /// <summary>
    /// Adapts the ZALLENOR driver task to SPAOTaskBase for the PCIe5515 card. Each instance owns one
    /// driver task for one board.
    /// </summary>
    public class SPJYPCIe5515AOTask : SPAOTaskBase
    {
        public ZALLENOR.JY5500AOTask AORawTask { get; private set; }

        public SPJYPCIe5515AOTask(object boardNum)
        {
            // Convert.ToInt32 accepts an int, a long or a numeric string, so "1" selects board 1.
            // A null boardNum yields board 0, and a non-numeric string throws FormatException.
            AORawTask = new ZALLENOR.JY5500AOTask(Convert.ToInt32(boardNum));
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
            // Trigger is not set anywhere in this class, so this tests whatever was configured
            // directly on AORawTask. The trigger goes out only after Start returns, and other
            // trigger types receive no trigger here.
            if (AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Soft)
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
            // The channel count is read when this write runs, so channels added or removed
            // beforehand change the count FirstRows receives. With two channels added, FirstRows
            // gets 2.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

        /// <summary>
        /// PCle5515不支持该API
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
            AORawTask.AddChannel(chnId, rangeLow, rangeHigh);
        }

        public override void RemoveChannel(int chnId)
        {
            AORawTask.RemoveChannel(chnId);
        }

        public override void SetMode(string mode)
        {
            // The string must match an AOMode member name exactly, as GetMode returns it. An
            // unknown name throws ArgumentException and null throws ArgumentNullException.
            AORawTask.Mode = (ZALLENOR.AOMode)Enum.Parse(typeof(ZALLENOR.AOMode), mode);
        }
    }
}
