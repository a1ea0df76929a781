/*
 * Connects the shared AI dialog to the JalnoTia raw driver task, which is pulled from the device's
 * shared AI task at construction. On OK, WriteTask copies the dialog's settings onto it.
 */
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the JalnoTia card (JalnoTia.JalnoTiaAITask).
    /// </summary>
    public class JalnoTiaAIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 4;
        private JalnoTia.JalnoTiaAITask _task;

        /// <summary>
        /// Four ranges, with ±10 V preselected; ±1 V passes limits -1 and 1 to AddChannel.
        /// </summary>
        public JalnoTiaAIConfigForm(string deviceName) : base(deviceName, MaxChannelCount, 10, 5, 1, 0.5)
        {
            _task = ((SPJalnoTiaAITask)_aITaskGlobalInfo.AITask).AIRawTask;
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            _task.AddChannel(channels, -range, range);
            _task.Mode = ParseMode(_task.Mode, mode);
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }
}
