/*
 * Connects the shared AI dialog to the BrareRel raw driver task, which is pulled from the device's
 * shared AI task at construction. On OK, WriteTask copies the dialog's settings onto it.
 */
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the BrareRel card (BrareRel.BrareRelAITask).
    /// </summary>
    public class BrareRelAIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 8;
        private BrareRel.BrareRelAITask _task;

        /// <summary>
        /// The range box offers ±10 V, preselected, and ±1 V; choosing ±1 V passes limits -1 and 1.
        /// </summary>
        public BrareRelAIConfigForm(string deviceName) : base(deviceName, MaxChannelCount, 10, 1)
        {
            _task = ((SPBrareRelAITask)_aITaskGlobalInfo.AITask).AIRawTask;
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
