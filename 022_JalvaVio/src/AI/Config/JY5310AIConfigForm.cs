/*
 * Serves five card forms with one base: each subclass hands over a lambda that casts the device's
 * shared AI task to its wrapper and returns the raw task. On OK the channels are removed and
 * re-added with symmetric limits from the range box, then mode, rate and sample count follow.
 */
using JalvaVio.AI.Implement;
using System;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form shared by the 5312 and 5315 cards: their PCIe, PXIe and USB tasks all run
    /// PRITATIX.JY5310AITask.
    /// </summary>
    public class JY5310AIConfigForm : AIConfigForm
    {
        private const int MaxChannelCount = 16;
        private PRITATIX.JY5310AITask _task;

        /// <summary>
        /// The range box lists ±10, ±5, ±2 and ±1 V, with the widest preselected.
        /// </summary>
        protected JY5310AIConfigForm(string deviceName, Func<SPAITaskBase, PRITATIX.JY5310AITask> rawTask)
            : base(deviceName, MaxChannelCount, 10, 5, 2, 1)
        {
            _task = rawTask(_aITaskGlobalInfo.AITask);
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            _task.AddChannel(channels, -range, range);
            // Frame already arrives as Finite; a mode name the driver's enum lacks makes
            // Enum.Parse throw, and the dialog shows the message.
            _task.Mode = ParseMode(_task.Mode, mode);
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }

    public class JYPCIe5312AIConfigForm : JY5310AIConfigForm
    {
        public JYPCIe5312AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5312AITask)t).AIRawTask) { }
    }

    public class JYPXIe5312AIConfigForm : JY5310AIConfigForm
    {
        public JYPXIe5312AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5312AITask)t).AIRawTask) { }
    }

    public class JYPCIe5315AIConfigForm : JY5310AIConfigForm
    {
        public JYPCIe5315AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5315AITask)t).AIRawTask) { }
    }

    public class JYPXIe5315AIConfigForm : JY5310AIConfigForm
    {
        public JYPXIe5315AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5315AITask)t).AIRawTask) { }
    }

    /// <summary>
    /// The USB form uses the same raw task type and ranges as the PCIe and PXIe ones.
    /// </summary>
    public class JYUSB5315AIConfigForm : JY5310AIConfigForm
    {
        public JYUSB5315AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYUSB5315AITask)t).AIRawTask) { }
    }
}
