using JalvaVio.AITask;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the simulated card. The simulated task has no channels, mode or range of its
    /// own: it fills as many channels as the shared info lists, at the rate and count set here.
    /// </summary>
    public class SimulationAIConfigForm : AIConfigForm
    {
        private SPSimulationAITask _task;

        public SimulationAIConfigForm(string deviceName) : base(deviceName, 16)
        {
            _task = _aITaskGlobalInfo.AITask as SPSimulationAITask;
            // The simulated task always runs continuously, so the mode shows that and is not offered.
            cbMode.SelectedIndex = 1;
            cbMode.Enabled = false;
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }
}
