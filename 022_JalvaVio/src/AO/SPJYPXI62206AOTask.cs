/*
 * Wraps one JYPXI62206.JYPXI62206AOTask behind SPAOTaskBase, and most overrides forward their
 * arguments straight to it. Mode crosses the interface as an enum name string. GetMode produces it
 * with ToString and SetMode turns it back with Enum.Parse. Unlike the other adapters here, Start
 * sends no software trigger of its own; it only calls the driver's Start.
 */
using System;

namespace JalvaVio.AO
{
    public class SPJYPXI62206AOTask : SPAOTaskBase
    {
        /// <summary>
        /// 中间转换实例
        /// </summary>
        public JYPXI62206.JYPXI62206AOTask AORawTask { get; private set; }

        public SPJYPXI62206AOTask(object boardNum)
        {
            // Convert.ToInt32 accepts an int, a long or a numeric string, so "2" selects board 2.
            // A null boardNum becomes board 0, and a non-numeric string throws FormatException.
            AORawTask = new JYPXI62206.JYPXI62206AOTask(Convert.ToInt32(boardNum));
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
            AORawTask.WriteData(buf, timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

        /// <summary>
        /// PXI62206不支持该API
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
            // unknown name throws ArgumentException and null throws ArgumentNullException. A
            // numeric string such as "0" is accepted as the underlying value.
            AORawTask.Mode = (JYPXI62206.AOMode)Enum.Parse(typeof(JYPXI62206.AOMode), mode);
        }
    }
}
