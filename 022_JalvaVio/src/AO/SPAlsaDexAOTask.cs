/*
 * Wraps one AlsaDex.AlsaDexAOTask behind SPAOTaskBase, and most overrides pass their arguments
 * straight to it. Mode crosses the interface as an enum name string. GetMode produces it with
 * ToString and SetMode turns it back with Enum.Parse. Start adds one step of its own: it fires a
 * software trigger when the driver's trigger type is SwTrig.
 */
using System;

namespace JalvaVio.AO
{
    /// <summary>
    /// Adapts the AlsaDex driver task to the common SPAOTaskBase interface. Each instance owns
    /// one driver task for one board.
    /// </summary>
    internal class SPAlsaDexAOTask : SPAOTaskBase
    {
        public AlsaDex.AlsaDexAOTask AORawTask { get; private set; }

        /// <summary>
        /// Convert.ToInt32 accepts an int, a long or a numeric string, so "2" selects board 2. A
        /// null boardNum yields board 0, and a non-numeric string throws FormatException.
        /// </summary>
        public SPAlsaDexAOTask(object boardNum)
        {
            AORawTask = new AlsaDex.AlsaDexAOTask(Convert.ToInt32(boardNum));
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
            // Nothing in this class sets Trigger, so this tests whatever was configured directly
            // on AORawTask. The trigger goes out only after Start has returned, and for other
            // trigger types this method sends none.
            if (AORawTask.Trigger.Type == AlsaDex.AOTriggerType.SwTrig)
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
            // The channel count is read at call time, so channels added or removed before this
            // write change the count FirstRows receives. With two channels added, FirstRows gets
            // 2.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

        /// <summary>
        /// PCIE5111不支持该API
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
            // The string must match a member name exactly, as GetMode returns it. An unknown name
            // throws ArgumentException and null throws ArgumentNullException.
            AORawTask.Mode = (AlsaDex.AOMode)Enum.Parse(typeof(AlsaDex.AOMode), mode);
        }
    }
}
