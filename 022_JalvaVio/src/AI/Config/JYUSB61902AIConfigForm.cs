using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the USB-61902 card (JYUSB61902.JYUSB61902AITask, which takes no range), as the USB-61903 form.
    /// </summary>
    public class JYUSB61902AIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 8;
        private JYUSB61902.JYUSB61902AITask _task;

        public JYUSB61902AIConfigForm(string deviceName) : base(deviceName, MaxChannelCount)
        {
            _task = ((SPJYUSB61902AITask)_aITaskGlobalInfo.AITask).AIRawTask;
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            _task.AddChannel(channels);
            _task.Mode = ParseMode(_task.Mode, mode);
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }
}
