/*
 * Connects the shared AI dialog to the IxviTra raw driver task, which is pulled from the device's
 * shared AI task at construction. On OK, WriteTask copies the dialog's settings onto it.
 */
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the IxviTra card (IxviTra.IxviTraAITask).
    /// </summary>
    public class IxviTraAIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 4;
        private IxviTra.IxviTraAITask _task;

        /// <summary>
        /// Four ranges, with ±10 V preselected; picking ±0.5 V makes AddChannel get -0.5 and 0.5.
        /// </summary>
        public IxviTraAIConfigForm(string deviceName) : base(deviceName, MaxChannelCount, 10, 5, 1, 0.5)
        {
            _task = ((SPIxviTraAITask)_aITaskGlobalInfo.AITask).AIRawTask;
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
