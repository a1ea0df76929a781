/*
 * Serves nine card forms, PCIe, PXIe and USB, with one base that keeps the raw task its subclass's
 * lambda pulls from the device's shared AI task. No ranges reach the base, so the range box and
 * its label stay hidden and WriteTask is handed 10, which it never uses: channels are added
 * without limits.
 */
using JalvaVio.AI.Implement;
using System;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form shared by the 5510, 5511, 5515 and 5516 cards: their PCIe, PXIe and USB tasks all
    /// run ZALLENOR.JY5500AITask. The driver passes the range on unchecked, so the channels keep its
    /// default of ±10 V.
    /// </summary>
    public class JY5500AIConfigForm : AIConfigForm
    {
        // 32 single-ended channels on the 5510/5511, 16 on the 5515/5516; the driver checks the card's own count.
        private const int MaxChannelCount = 32;
        private ZALLENOR.JY5500AITask _task;

        /// <summary>
        /// With no ranges, cbRange.SelectedIndex is -1 and btn_Check_Click never indexes _ranges,
        /// passing 10 instead.
        /// </summary>
        protected JY5500AIConfigForm(string deviceName, Func<SPAITaskBase, ZALLENOR.JY5500AITask> rawTask)
            : base(deviceName, MaxChannelCount)
        {
            // The lambda runs once, here; a shared task of another wrapper type throws
            // InvalidCastException from its cast.
            _task = rawTask(_aITaskGlobalInfo.AITask);
        }

        protected override void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range)
        {
            _task.RemoveChannel(-1);
            // Only channel numbers go to the driver; the range parameter stays unused.
            _task.AddChannel(channels);
            // Frame reaches here as Finite; Enum.Parse throws on a name the driver's enum lacks,
            // and the dialog reports it.
            _task.Mode = ParseMode(_task.Mode, mode);
            _task.SampleRate = sampleRate;
            _task.SamplesToAcquire = samples;
        }
    }

    /// <summary>
    /// The subclasses below only name their wrapper type; everything else is inherited.
    /// </summary>
    public class JYPXIe5510AIConfigForm : JY5500AIConfigForm
    {
        public JYPXIe5510AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5510AITask)t).AIRawTask) { }
    }

    public class JYUSB5510AIConfigForm : JY5500AIConfigForm
    {
        public JYUSB5510AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYUSB5510AITask)t).AIRawTask) { }
    }

    public class JYPCIe5510AIConfigForm : JY5500AIConfigForm
    {
        public JYPCIe5510AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5510AITask)t).AIRawTask) { }
    }

    public class JYPCIe5511AIConfigForm : JY5500AIConfigForm
    {
        public JYPCIe5511AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5511AITask)t).AIRawTask) { }
    }

    public class JYPXIe5511AIConfigForm : JY5500AIConfigForm
    {
        public JYPXIe5511AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5511AITask)t).AIRawTask) { }
    }

    public class JYPCIe5515AIConfigForm : JY5500AIConfigForm
    {
        public JYPCIe5515AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5515AITask)t).AIRawTask) { }
    }

    public class JYPXIe5515AIConfigForm : JY5500AIConfigForm
    {
        public JYPXIe5515AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5515AITask)t).AIRawTask) { }
    }

    public class JYPCIe5516AIConfigForm : JY5500AIConfigForm
    {
        public JYPCIe5516AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPCIe5516AITask)t).AIRawTask) { }
    }

    public class JYPXIe5516AIConfigForm : JY5500AIConfigForm
    {
        public JYPXIe5516AIConfigForm(string deviceName) : base(deviceName, t => ((SPJYPXIe5516AITask)t).AIRawTask) { }
    }
}
