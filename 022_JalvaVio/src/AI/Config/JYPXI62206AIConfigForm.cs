using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the PXI-62206 card (JYPXI62206.JYPXI62206AITask, which takes no range).
    /// </summary>
    public class JYPXI62206AIConfigForm : AIConfigForm
    {
        // The driver names no channel count; 16 as the related PXI-62022, whose driver holds 16 differential channels.
        private const int MaxChannelCount = 16;
        private JYPXI62206.JYPXI62206AITask _task;

        public JYPXI62206AIConfigForm(string deviceName) : base(deviceName, MaxChannelCount)
        {
            _task = ((SPJYPXI62206AITask)_aITaskGlobalInfo.AITask).AIRawTask;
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
