/*
 * Wraps an IxviTraAITask for one board. The constructor first gets the board through
 * JY69834Device.GetInstance and, if that returns null, throws JYDriverException with
 * InitializeFailed before any inner task exists. After that, every property and method forwards
 * directly to the inner task, so settings, channels, reads, start, stop and waiting behave as that
 * task defines them.
 */
using IxviTra;

namespace JalnoTia
{
    /// <summary>
    /// PCIe-69834的模拟量输入任务：先打开并校验板卡(JY69834Device)，采集由同型号的IxviTraAITask完成。
    /// </summary>
    public sealed class JalnoTiaAITask
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so all acquisition state is held by
        /// this inner task.
        /// </summary>
        private readonly IxviTraAITask _task;

        public JalnoTiaAITask(int boardNum)
        {
            // boardNum is cast to ushort in the default unchecked context, so a value such as -1
            // becomes 65535 before the lookup.
            if (JY69834Device.GetInstance((ushort)boardNum) == null)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed, "初始化失败，请检查板卡编号或线缆连接！");
            }
            // This line is reached only after the device check passes, so no inner task is created
            // for a board that failed to open.
            _task = new IxviTraAITask(boardNum);
        }

        public VALDERIX.AIMode Mode { get => _task.Mode; set => _task.Mode = value; }

        public double SampleRate { get => _task.SampleRate; set => _task.SampleRate = value; }

        public int SamplesToAcquire { get => _task.SamplesToAcquire; set => _task.SamplesToAcquire = value; }

        public void AddChannel(int[] channelID, double rangeLow, double rangeHigh) => _task.AddChannel(channelID, rangeLow, rangeHigh);

        public void RemoveChannel(int channelID) => _task.RemoveChannel(channelID);

        public long AvailableSamples => _task.AvailableSamples;

        public void ReadData(ref double[,] buf, int timeout) => _task.ReadData(ref buf, timeout);

        public void ReadData(ref double[] buf, int timeout) => _task.ReadData(ref buf, timeout);

        public void ReadData(ref double[,] buf, int samplesPerChannel, int timeout) => _task.ReadData(ref buf, samplesPerChannel, timeout);

        public void ReadData(ref double[] buf, int samplesPerChannel, int timeout) => _task.ReadData(ref buf, samplesPerChannel, timeout);

        public void Start() => _task.Start();

        public void Stop() => _task.Stop();

        public bool WaitUntilDone(int timeout) => _task.WaitUntilDone(timeout);
    }
}
