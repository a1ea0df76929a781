/*
 * Puts several analog-output device task classes behind one abstract surface, SPAOTaskBase, so
 * callers can work with any device type the same way. Through it they set channels, update rate,
 * sample count and mode, write waveforms, and start or stop output. Each wrapper builds its raw
 * task from a board number in its constructor and forwards most calls straight to it, turning mode
 * strings into and out of each device's own enum. The shared FirstRows helpers cut a buffer down
 * to a requested sample count before it is forwarded. AOTaskGlobalInfo keeps one shared record per
 * device name, holding the current task, its channels and its running and ready flags.
 */
using MathNet.Numerics.Integration;
using SeeSharpTools.JY.DSP;
using SeeSharpTools.JY.GUI;
using System;
using System.Collections.Concurrent;

namespace JalvaVio.AO
{
    /// <summary>
    /// Wraps a JY5710.JY5710AOTask. AORawTask is public, so callers can reach settings the base
    /// class does not cover, such as Trigger.
    /// </summary>
    class SPJYPXIe5711AOTask : SPAOTaskBase
    {
        public JY5710.JY5710AOTask AORawTask { get; private set; }
        public SPJYPXIe5711AOTask(object boardNum)
        {
            // Convert.ToInt32 accepts an int, a numeric string or another IConvertible. A null
            // boardNum becomes 0, and a non-numeric string throws FormatException before any raw
            // task exists.
            AORawTask = new JY5710.JY5710AOTask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            // Returns the enum member name, the same form SetMode parses, so a value read here can
            // be passed straight back to SetMode.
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
            // Start runs first, and the software trigger is sent only after it and only when the
            // raw task's trigger type is SoftwareTrigger. For any other trigger type nothing more
            // is done here.
            AORawTask.Start();

            if (AORawTask.Trigger.Type == JY5710.AOTriggerType.SoftwareTrigger)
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
            // The timeout, including the default -1, is passed through unchanged, and the raw
            // task's result is returned as is.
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

        /// <summary>
        /// Only the first samplesPerChannel rows of the buffer are written.
        /// </summary>
        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            // Example: for a 1000 x 2 buffer and samplesPerChannel 300, a new 300 x 2 array is
            // written. For 1000 or more, or a negative count, the original buffer is written
            // without copying.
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

        public override void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs)
        {

        }

        public override void SetUpdateRate(double updateRate)
        {
            // No check is done here; whatever the raw task does with an unsupported rate applies.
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
            // Enum.Parse is case-sensitive in this overload and also accepts a numeric string. It
            // throws ArgumentException for a name not in JY5710.AOMode, and the mode then stays as
            // it was.
            AORawTask.Mode = (JY5710.AOMode)Enum.Parse(typeof(JY5710.AOMode), mode);
        }
    }
    /// <summary>
    /// Wraps a BelbeDex.BelbeDexAOTask. It is the only wrapper here that forwards the DDSConfig
    /// overload of WriteSinglePoint to its raw task.
    /// </summary>
    class SPBelbeDexAOTask : SPAOTaskBase
    {
        public BelbeDex.BelbeDexAOTask AORawTask { get; private set; }
        public SPBelbeDexAOTask(object boardNum)
        {
            AORawTask = new BelbeDex.BelbeDexAOTask(Convert.ToInt32(boardNum));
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

            // Same order as the JY5710 wrapper: the trigger is sent after Start, and only when the
            // trigger type is Soft.
            if (AORawTask.Trigger.Type == BelbeDex.AOTriggerType.Soft)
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

        /// <summary>
        /// Only the first samplesPerChannel rows of the buffer are written.
        /// </summary>
        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel), timeOut);
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
            // The channel count is read from the raw task's current Channels, so the trim matches
            // the buffer only if the added channels match its interleaving. Example: with 2
            // channels, samplesPerChannel 300 and 2000 values, the first 600 values are written.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs)
        {
            // The DDS settings array is handed to the raw task unchanged.
            AORawTask.WriteSinglePoint(ddsConfigs);
        }

        public override void WriteSinglePoint(double[] readValue)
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
            // Passes both range limits and a fixed fourth argument of 0 to the raw task.
            AORawTask.AddChannel(chnId, rangeLow, rangeHigh, 0);
        }

        public override void RemoveChannel(int chnId)
        {
            AORawTask.RemoveChannel(chnId);
        }

        public override void SetMode(string mode)
        {
            AORawTask.Mode = (BelbeDex.AOMode)Enum.Parse(typeof(BelbeDex.AOMode), mode);
        }
    }
    /// <summary>
    /// Wraps a ZALLENOR.JY5500AOTask, built from the board number in the same way as the other
    /// wrappers.
    /// </summary>
    public class SPJYUSB5510AOTask : SPAOTaskBase
    {
        public ZALLENOR.JY5500AOTask AORawTask { get; private set; }
        public SPJYUSB5510AOTask(object boardNum)
        {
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

            // Trigger handling matches the BelbeDex wrapper: Start first, then a software trigger
            // only for the Soft type.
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

        /// <summary>
        /// Only the first samplesPerChannel rows of the buffer are written.
        /// </summary>
        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel), timeOut);
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
            // Trimming follows the same rule as the other interleaved overloads, using the count
            // of channels currently added to the raw task.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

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
            // Both range limits go to the raw task, which applies them per channel.
            AORawTask.AddChannel(chnId, rangeLow, rangeHigh);
        }

        public override void RemoveChannel(int chnId)
        {
            AORawTask.RemoveChannel(chnId);
        }

        public override void SetMode(string mode)
        {
            AORawTask.Mode = (ZALLENOR.AOMode)Enum.Parse(typeof(ZALLENOR.AOMode), mode);
        }
    }
    /// <summary>
    /// Wraps a JYUSB61903.JYUSB61903AOTask.
    /// </summary>
    public class SPJYUSB61903AOTask : SPAOTaskBase
    {
        public JYUSB61903.JYUSB61903AOTask AORawTask { get; private set; }
        public SPJYUSB61903AOTask(object boardNum)
        {
            AORawTask = new JYUSB61903.JYUSB61903AOTask(Convert.ToInt32(boardNum));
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
            // No trigger type is checked and no software trigger is sent after Start, unlike the
            // JY5710, BelbeDex and ZALLENOR wrappers.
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

        /// <summary>
        /// Only the first samplesPerChannel rows of the buffer are written.
        /// </summary>
        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel), timeOut);
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
            // Example: with 4 channels added and samplesPerChannel 100, only the first 400
            // interleaved values reach the raw task.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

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
            // The string must name a member of JYUSB61903.AOMode, or Enum.Parse throws
            // ArgumentException.
            AORawTask.Mode = (JYUSB61903.AOMode)Enum.Parse(typeof(JYUSB61903.AOMode), mode);
        }
    }
    /// <summary>
    /// The common surface for every wrapper. Callers hold this type and never depend on a
    /// device-specific enum or raw task class.
    /// </summary>
    public abstract class SPAOTaskBase
    {
        public abstract void Start();
        public abstract void Stop();
        public abstract void AddChannel(int chnId, double rangeLow, double rangeHigh);
        public abstract void RemoveChannel(int chnId);
        public abstract void WriteData(double[] buf, int timeOut);
        public abstract void WriteData(double[] buf, int samplesPerChannel, int timeOut);
        public abstract void WriteData(double[,] buf, int timeOut);
        public abstract void WriteData(double[,] buf, int samplesPerChannel, int timeOut);
        public abstract void WriteSinglePoint(double[] readValue);
        /// <summary>
        /// Every wrapper must override the DDSConfig overload. Only SPBelbeDexAOTask passes it on
        /// to its raw task.
        /// </summary>
        public abstract void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs);
        public abstract bool WaitUntilDone(int timeout = -1);
        public abstract double GetUpdateRate();
        public abstract void SetUpdateRate(double updateRate);
        public abstract int GetSamplesToUpdate();
        public abstract void SetSamplesToUpdate(int sampleToUpdate);
        /// <summary>
        /// Mode travels as a string so the base class stays free of each device's mode enum. Values
        /// are enum member names.
        /// </summary>
        public abstract string GetMode();
        public abstract void SetMode(string mode);

        /// <summary>
        /// The first samplesPerChannel rows of buf, or buf itself when it has no more rows.
        /// </summary>
        protected static double[,] FirstRows(double[,] buf, int samplesPerChannel)
        {
            // A negative count, or one at or above the row count, returns the same array instance
            // rather than a copy.
            if (samplesPerChannel < 0 || samplesPerChannel >= buf.GetLength(0))
                return buf;
            // A count of 0 gives an array with no rows but the same column count.
            var data = new double[samplesPerChannel, buf.GetLength(1)];
            // Array.Copy walks both 2-D arrays in row-major order. So the first samplesPerChannel
            // times columns elements are exactly the first samplesPerChannel rows. For 300 rows of
            // 2 columns, that is 600 elements.
            Array.Copy(buf, data, samplesPerChannel * buf.GetLength(1));
            return data;
        }

        /// <summary>
        /// The first samplesPerChannel samples of buf, whose channels are interleaved, or buf itself
        /// when it has no more.
        /// </summary>
        protected static double[] FirstRows(double[] buf, int samplesPerChannel, int channelCount)
        {
            // Example: channelCount 2, samplesPerChannel 300, 2000 values: 600 is below 2000, so a
            // copy is made. With samplesPerChannel 1000, 2000 is not below 2000, and buf itself is
            // returned.
            if (samplesPerChannel < 0 || samplesPerChannel * channelCount >= buf.Length)
                return buf;
            var data = new double[samplesPerChannel * channelCount];
            // Copying from the start keeps the interleaved order, so for 2 channels the result
            // still runs channel 0, channel 1, channel 0, channel 1.
            Array.Copy(buf, data, data.Length);
            return data;
        }
    }

    /// <summary>
    /// Holds shared per-device state: the task in use, its channel list, and running and ready
    /// flags that callers set and read.
    /// </summary>
    class AOTaskGlobalInfo
    {
        /// <summary>
        /// Keyed by device name with the default string comparer, which is ordinal and
        /// case-sensitive, so names differing only in case get separate records.
        /// </summary>
        private static ConcurrentDictionary<string, AOTaskGlobalInfo> _instance = 
            new ConcurrentDictionary<string, AOTaskGlobalInfo>();

        private bool isDaqRunning;
        private bool isDaqReady;
        private string _deviceName;
        public SPAOTaskBase AOTask { get; set; }
        public int[] Channels { get; set; }

        public static AOTaskGlobalInfo GetInstance(string deviceName)
        {
            // The lock makes the check-then-add step atomic. Two threads asking for a new name at
            // once get the same instance, not two records where one overwrites the other.
            lock (_instance)
            {
                if (!_instance.ContainsKey(deviceName))
                {
                    _instance[deviceName] = new AOTaskGlobalInfo(deviceName);
                }
                return _instance[deviceName];
            }
        }
        /// <summary>
        /// Private, so GetInstance is the only way to get a record, and there is one per name.
        /// </summary>
        private AOTaskGlobalInfo(string deviceName)
        {
            // AOTask starts null, and SampleRate and SampleToAcquire report 0 until a task is
            // assigned.
            AOTask = null;
            _deviceName = deviceName;
        }
        public int SampleRate 
        { 
            get 
            { 
                // The cast truncates toward zero, so an update rate of 1000.7 reads as 1000. A
                // null AOTask gives 0.
                return (int)(AOTask?.GetUpdateRate() ?? 0); 
            } 
        }
        public int SampleToAcquire 
        { 
            get 
            { 
                // A null AOTask gives 0 rather than throwing.
                return AOTask?.GetSamplesToUpdate() ?? 0; 
            } 
        }
        /// <summary>
        /// A plain field with no locking. Nothing in this class sets it; only callers change it.
        /// </summary>
        public bool IsDaqRunning 
        { 
            get 
            { 
                return isDaqRunning; 
            } 
            set 
            { 
                isDaqRunning = value; 
            } 
        }

        /// <summary>
        /// Like IsDaqRunning, a stored flag that only callers set and read.
        /// </summary>
        public bool IsDaqReady 
        { 
            get 
            { 
                return isDaqReady; 
            } 
            set 
            { 
                isDaqReady = value; 
            } 
        }
    }

    /// <summary>
    /// Wraps a JYUSB61902.JYUSB61902AOTask. Like the 61903 wrapper, Start sends no software
    /// trigger.
    /// </summary>
    public class SPJYUSB61902AOTask : SPAOTaskBase
    {
        public JYUSB61902.JYUSB61902AOTask AORawTask { get; private set; }
        public SPJYUSB61902AOTask(object boardNum)
        {
            AORawTask = new JYUSB61902.JYUSB61902AOTask(Convert.ToInt32(boardNum));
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

        /// <summary>
        /// Only the first samplesPerChannel rows of the buffer are written.
        /// </summary>
        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel), timeOut);
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
            // The interleaved trim uses the raw task's current channel count, as in the other
            // wrappers.
            AORawTask.WriteData(FirstRows(buf, samplesPerChannel, AORawTask.Channels.Count), timeOut);
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
            AORawTask.WriteSinglePoint(writeValue);
        }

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
            // The string must name a member of JYUSB61902.AOMode, or Enum.Parse throws
            // ArgumentException.
            AORawTask.Mode = (JYUSB61902.AOMode)Enum.Parse(typeof(JYUSB61902.AOMode), mode);
        }
    }

    /// <summary>
    /// Start, Stop and every write overload accept input and do nothing. The getters, setters,
    /// channel methods and WaitUntilDone all throw NotSupportedException.
    /// </summary>
    public class SPSimulationAOTask : SPAOTaskBase
    {
        /// <summary>
        /// boardNum is ignored and no state is kept, so any value, including null, is accepted.
        /// </summary>
        public SPSimulationAOTask(object boardNum)
        {
        }

        public override string GetMode()
        {
            throw new NotSupportedException();
        }

        public override double GetUpdateRate()
        {
            throw new NotSupportedException();
        }

        public override int GetSamplesToUpdate()
        {
            throw new NotSupportedException();
        }

        public override void Start()
        {
        }

        public override void Stop()
        {
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            // Throws, so callers cannot wait on simulated output.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The buffer is not read, so a null or empty buffer is accepted without error.
        /// </summary>
        public override void WriteData(double[,] buf, int timeOut)
        {
        }

        public override void WriteData(double[] buf, int timeOut)
        {
        }

        public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut)
        {
        }

        public override void WriteData(double[] buf, int samplesPerChannel, int timeOut)
        {
        }

        public override void WriteSinglePoint(double[] writeValue)
        {
        }

        public override void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs)
        {
        }

        public override void SetUpdateRate(double updateRate)
        {
            throw new NotSupportedException();
        }

        public override void SetSamplesToUpdate(int sampleToUpdate)
        {
            throw new NotSupportedException();
        }

        public override void AddChannel(int chnId, double rangeLow, double rangeHigh)
        {
            throw new NotSupportedException();
        }

        public override void RemoveChannel(int chnId)
        {
            throw new NotSupportedException();
        }

        public override void SetMode(string mode)
        {
            throw new NotSupportedException();
        }
    }
}
