/*
 * Connects the shared AI dialog to the PXI-62022 raw driver task, which is pulled from the
 * device's shared AI task at construction. On OK, WriteTask copies the dialog's settings onto it.
 */
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the PXI-62022 card (JYPXI62022.JYPXI62022AITask).
    /// </summary>
    public class JYPXI62022AIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 16;
        private JYPXI62022.JYPXI62022AITask _task;

        /// <summary>
        /// ±10 V is preselected and ±2.5 V is the other choice; AddChannel gets -range to range.
        /// </summary>
        public JYPXI62022AIConfigForm(string deviceName) : base(deviceName, MaxChannelCount, 10, 2.5)
        {
            _task = ((SPJYPXI62022AITask)_aITaskGlobalInfo.AITask).AIRawTask;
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
