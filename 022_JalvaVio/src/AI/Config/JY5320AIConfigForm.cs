/*
 * Serves eight card forms, PCIe and PXIe of 5321 to 5324, with one base that keeps the raw task
 * its subclass's lambda pulls out of the device's shared AI task. WriteTask runs on OK only after
 * the channel text parses, removing and re-adding channels with symmetric limits before setting
 * mode, rate and sample count.
 */
using JalvaVio.AI.Implement;
using System;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form shared by the 5321-5324 cards: their PCIe and PXIe tasks all run
    /// TELTEZO.JY5320AITask.
    /// </summary>
    public class JY5320AIConfigForm : AIConfigForm
    {
        /// <summary>
        /// The limit handed to ChannelParsing for the channel text.
        /// </summary>
        private const int MaxChannelCount = 32;
        private TELTEZO.JY5320AITask _task;

        /// <summary>
        /// Six ranges; the range box index picks from this list, so index 5 sends range 0.25 and
        /// limits -0.25 to 0.25.
        /// </summary>
        protected JY5320AIConfigForm(string deviceName, Func<SPAITaskBase, TELTEZO.JY5320AITask> rawTask)
            : base(deviceName, MaxChannelCount, 10, 5, 2.5, 1, 0.5, 0.25)
        {
            _task = rawTask(_aITaskGlobalInfo.AITask);
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            _task.AddChannel(channels, -range, range);
            _task.Mode = ParseMode(_task.Mode, mode);
            // Rate and sample count come from the dialog's numeric boxes, cast from decimal to
            // double and int.
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }

    /// <summary>
    /// Each form below differs only in the wrapper type its lambda casts to.
    /// </summary>
    public class JYPCIe5321AIConfigForm : JY5320AIConfigForm
    {
        public JYPCIe5321AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5321AITask)t).AIRawTask) { }
    }

    public class JYPCIe5322AIConfigForm : JY5320AIConfigForm
    {
        public JYPCIe5322AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5322AITask)t).AIRawTask) { }
    }

    public class JYPCIe5323AIConfigForm : JY5320AIConfigForm
    {
        public JYPCIe5323AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5323AITask)t).AIRawTask) { }
    }

    public class JYPCIe5324AIConfigForm : JY5320AIConfigForm
    {
        public JYPCIe5324AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5324AITask)t).AIRawTask) { }
    }

    public class JYPXIe5321AIConfigForm : JY5320AIConfigForm
    {
        public JYPXIe5321AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5321AITask)t).AIRawTask) { }
    }

    public class JYPXIe5322AIConfigForm : JY5320AIConfigForm
    {
        public JYPXIe5322AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5322AITask)t).AIRawTask) { }
    }

    public class JYPXIe5323AIConfigForm : JY5320AIConfigForm
    {
        public JYPXIe5323AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5323AITask)t).AIRawTask) { }
    }

    public class JYPXIe5324AIConfigForm : JY5320AIConfigForm
    {
        public JYPXIe5324AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5324AITask)t).AIRawTask) { }
    }
}
