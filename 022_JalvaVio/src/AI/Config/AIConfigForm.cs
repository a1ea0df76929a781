using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.Localization;
using System;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Dialog shared by the cards whose settings are channels, mode, sample rate, samples and range.
    /// Each card's form writes them into its own driver task in WriteTask; OK then sets A, B,
    /// IsFrame, Channels and IsDaqReady on the device's shared info, as the other config forms do.
    /// </summary>
    public abstract partial class AIConfigForm : Form
    {
        protected AITaskGlobalInfo _aITaskGlobalInfo;
        private readonly int _maxChannelCount;
        private readonly double[] _ranges;

        /// <param name="ranges">The card's symmetric ranges in volts, widest first; none hides the range box.</param>
        protected AIConfigForm(string deviceName, int maxChannelCount, params double[] ranges)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _maxChannelCount = maxChannelCount;
            _ranges = ranges;
            foreach (double range in ranges)
            {
                cbRange.Items.Add("±" + range + " V");
            }
            label5.Visible = cbRange.Visible = ranges.Length > 0;
            cbRange.SelectedIndex = ranges.Length > 0 ? 0 : -1;
            cbMode.SelectedIndex = 2;
        }

        /// <summary>
        /// Writes the settings into the card's driver task. mode is an AIMode name: "Finite" when
        /// the dialog's mode is "Frame". range is the chosen range, 10 V where the card has none.
        /// </summary>
        protected abstract void WriteTask(int[] channels, string mode, double sampleRate, int samples, double range);

        /// <summary>
        /// The driver's AIMode value of the given name; current only names the driver's enum type.
        /// </summary>
        protected static T ParseMode<T>(T current, string mode) where T : struct
        {
            return (T)Enum.Parse(typeof(T), mode);
        }

        private void AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value keeps the texts from the default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(AIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing runs before the task is touched, so a rejected channel string leaves
                // the task and the shared info as they were.
                int[] channels = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, _maxChannelCount);
                // "Frame" is not an AIMode name: it runs the task as Finite and sets IsFrame.
                bool isFrame = cbMode.Text == "Frame";
                WriteTask(channels, isFrame ? "Finite" : cbMode.Text, (double)numSampleRate.Value, (int)numSampleToAcq.Value,
                          _ranges.Length > 0 ? _ranges[cbRange.SelectedIndex] : 10);
                _aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = isFrame;
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;
            }
            catch (Exception ex)
            {
                // The dialog stays open so the input can be corrected.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
