/*
 * Connects the shared AI dialog to the USB-61210 raw driver task, which is pulled from the
 * device's shared AI task at construction. On OK, WriteTask copies the dialog's settings onto it.
 */
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the USB-61210 card (JYUSB61210.JYUSB61210AITask).
    /// </summary>
    public class JYUSB61210AIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 4;
        private JYUSB61210.JYUSB61210AITask _task;

        /// <summary>
        /// ±10 V is preselected and ±2 V is the other choice; choosing ±2 V passes limits -2 and 2.
        /// </summary>
        public JYUSB61210AIConfigForm(string deviceName) : base(deviceName, MaxChannelCount, 10, 2)
        {
            _task = ((SPJYUSB61210AITask)_aITaskGlobalInfo.AITask).AIRawTask;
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
