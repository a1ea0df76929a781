/*
 * Serves the PCIe and PXIe 5113 forms with one base. Each subclass hands over a lambda that casts
 * the device's shared AI task to its own wrapper and returns the raw task, which the base keeps
 * for WriteTask.
 */
using JalvaVio.AI.Implement;
using System;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form shared by the 5113 cards: the PCIe and PXIe tasks both run VALDERIX.JY5113AITask.
    /// </summary>
    public class JY5113AIConfigForm : AIConfigForm
    {
        // 64 single-ended channels; the driver adds them as RSE.
        private const int MaxChannelCount = 64;
        private VALDERIX.JY5113AITask _task;

        /// <summary>
        /// Protected, so only the subclasses build it; a shared task of another wrapper type throws
        /// InvalidCastException inside the lambda.
        /// </summary>
        protected JY5113AIConfigForm(string deviceName, Func<SPAITaskBase, VALDERIX.JY5113AITask> rawTask)
            : base(deviceName, MaxChannelCount, 10, 5, 2.5)
        {
            _task = rawTask(_aITaskGlobalInfo.AITask);
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            // Ranges are ±10, ±5 and ±2.5 V; ±2.5 V gives limits -2.5 and 2.5.
            _task.AddChannel(channels, -range, range);
            _task.Mode = ParseMode(_task.Mode, mode);
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }

    public class JYPCIe5113AIConfigForm : JY5113AIConfigForm
    {
        public JYPCIe5113AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5113AITask)t).AIRawTask) { }
    }

    public class JYPXIe5113AIConfigForm : JY5113AIConfigForm
    {
        public JYPXIe5113AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5113AITask)t).AIRawTask) { }
    }
}
