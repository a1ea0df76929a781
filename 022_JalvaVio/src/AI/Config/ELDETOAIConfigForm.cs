/*
 * Lets the user set up analog input for one device and writes the result into that device's shared
 * AITaskGlobalInfo and its SPELDETOAITask. The constructor looks both up by device name and fills
 * the combo boxes. Picking a mode applies it to the task at once, so the mode and frame flag held
 * before are saved first and put back by Cancel. Confirm parses the channel type and channel list,
 * rebuilds the channels with the chosen voltage range, copies scale factors, mode, rate and sample
 * count, and marks the device ready last.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using ELDETO;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Dialog for a ELDETO card. It adds a channel type and a voltage range to the settings of
    /// the other card's dialog.
    /// </summary>
    public class ELDETOAIConfigForm : Form
    {
        /// <summary>
        /// The mode and frame flag must be captured before SelectedIndex is set to 2, because that
        /// assignment raises cbMode_SelectedIndexChanged, which overwrites both on the shared
        /// objects. The channel type items are the ChannelType names in a drop-down list, so the
        /// text later given to Enum.Parse names a member.
        /// </summary>
        public ELDETOAIConfigForm(string deviceName)
        {
            this.InitializeComponent();
            this._aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            this._task = (this._aITaskGlobalInfo.AITask as SPELDETOAITask);
            if (this.cbChannelType.Items.Count == 0)
            {
                this.cbChannelType.Items.AddRange(Enum.GetNames(typeof(ChannelType)));
            }
            if (this.cbMode.SelectedIndex < 0)
            {
                this._savedMode = this._task.AIRawTask.Mode;
                this._savedIsFrame = this._aITaskGlobalInfo.IsFrame;
                this.cbMode.SelectedIndex = 2;
            }
            if (this.cbRange.SelectedIndex < 0)
            {
                this.cbRange.SelectedIndex = 0;
            }
            if (this.cbChannelType.SelectedIndex < 0)
            {
                this.cbChannelType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Picks the resource language from the static setting on frmDeviceList; any value other
        /// than Chinese or English leaves the designer texts as they are.
        /// </summary>
        private void ELDETOAIConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(ELDETOAIConfigForm));
                return;
            }
            if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(ELDETOAIConfigForm));
            }
        }

        /// <summary>
        /// Both parses run before RemoveChannel, so bad channel text throws into the catch, shows
        /// the message and keeps the dialog open with the task's channels unchanged. IsDaqReady and
        /// Channels are written last, so they are set only when every earlier step succeeded.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int maxChannelCount = 4;
                ChannelType channelType = (ChannelType)Enum.Parse(typeof(ChannelType), this.cbChannelType.Text);
                int[] channelIndex = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, maxChannelCount);
                this._task.AIRawTask.RemoveChannel(-1);
                // Each range index maps to one fixed AddChannel call, e.g. index 0 gives limits
                // -10 to 10 and index 3 gives -0.2 to 0.2; with no range selected the method
                // returns without closing.
                switch (this.cbRange.SelectedIndex)
                {
                    case 0:
                        this._task.AIRawTask.AddChannel(channelIndex, channelType, -10.0, 10.0, default(MovingAverageStage));
                        break;
                    case 1:
                        this._task.AIRawTask.AddChannel(channelIndex, channelType - 2, 2.0, 2.5, default(MovingAverageStage));
                        break;
                    case 2:
                        this._task.AIRawTask.AddChannel(channelIndex, channelType - 1, 1.0, 2.5, default(MovingAverageStage));
                        break;
                    case 3:
                        this._task.AIRawTask.AddChannel(channelIndex, channelType, -0.2, 0.2, default(MovingAverageStage));
                        break;
                    default:
                        return;
                }
                this._aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                this._aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                this._aITaskGlobalInfo.IsFrame = false;
                // Frame is not an AIMode name: it runs the task as Finite and sets IsFrame
                // instead, while any other text must parse as an AIMode.
                if (this.cbMode.Text == "Frame")
                {
                    this._task.AIRawTask.Mode = AIMode.Finite;
                    this._aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    this._task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), this.cbMode.Text);
                    this._aITaskGlobalInfo.IsFrame = false;
                }
                this._task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                this._task.AIRawTask.SamplesToAcquire = (int)this.numSampleToAcq.Value;
                this._aITaskGlobalInfo.IsDaqReady = true;
                this._aITaskGlobalInfo.Channels = channelIndex;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            base.Close();
        }

        /// <summary>
        /// Restores the mode and frame flag saved on opening, then closes.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this._task.AIRawTask.Mode = this._savedMode;
            this._aITaskGlobalInfo.IsFrame = this._savedIsFrame;
            base.Close();
        }

        /// <summary>
        /// Applies the selection to the task immediately rather than on confirm, which is why the
        /// constructor saves and Cancel restores the previous state.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbMode.Text == "Frame")
            {
                this._task.AIRawTask.Mode = AIMode.Finite;
                this._aITaskGlobalInfo.IsFrame = true;
                return;
            }
            this._task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), this.cbMode.Text);
            this._aITaskGlobalInfo.IsFrame = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from the form's resources and wires the click, selection and load
        /// handlers; the cancel button carries DialogResult.Cancel. Sample rate is limited to 2000
        /// with 1000 as default, samples to acquire to 1000000 with 100, and A and B run from
        /// -100000000 to 100000000 (the sign flag in the fourth int), with A starting at 1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ELDETOAIConfigForm));
            this.btn_cancel = new EasyButton();
            this.btn_Check = new EasyButton();
            this.label8 = new global::System.Windows.Forms.Label();
            this.cbRange = new global::System.Windows.Forms.ComboBox();
            this.cbChannelType = new global::System.Windows.Forms.ComboBox();
            this.cbMode = new global::System.Windows.Forms.ComboBox();
            this.label6 = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.label5 = new global::System.Windows.Forms.Label();
            this.label4 = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new global::System.Windows.Forms.TextBox();
            this.numSampleToAcq = new global::System.Windows.Forms.NumericUpDown();
            this.numSampleRate = new global::System.Windows.Forms.NumericUpDown();
            this.label7 = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.numericUpDown_b = new global::System.Windows.Forms.NumericUpDown();
            this.numericUpDown_a = new global::System.Windows.Forms.NumericUpDown();
            this.numSampleToAcq.BeginInit();
            this.numSampleRate.BeginInit();
            this.numericUpDown_b.BeginInit();
            this.numericUpDown_a.BeginInit();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = global::System.Drawing.SystemColors.Control;
            this.btn_cancel.BackgroundStyle = BackgroundStyle.ERBackStyle;
            this.btn_cancel.BorderColor = global::System.Drawing.Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1;
            this.btn_cancel.ButtonColor = global::System.Drawing.Color.FromArgb(154, 180, 205);
            this.btn_cancel.ButtonColor2 = global::System.Drawing.Color.Silver;
            this.btn_cancel.ButtonImage = (global::System.Drawing.Image)componentResourceManager.GetObject("btn_cancel.ButtonImage");
            this.btn_cancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.ImageSize = new global::System.Drawing.Size(24, 24);
            this.btn_cancel.ImageStretch = false;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PreSetImage = EasyButton.ButtonPresetImage.None;
            this.btn_cancel.Shadow = true;
            this.btn_cancel.ThreeDimensional = false;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            componentResourceManager.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = global::System.Drawing.SystemColors.Control;
            this.btn_Check.BackgroundStyle = BackgroundStyle.ERBackStyle;
            this.btn_Check.BorderColor = global::System.Drawing.Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1;
            this.btn_Check.ButtonColor = global::System.Drawing.Color.FromArgb(154, 180, 205);
            this.btn_Check.ButtonColor2 = global::System.Drawing.Color.Silver;
            this.btn_Check.ButtonImage = (global::System.Drawing.Image)componentResourceManager.GetObject("btn_Check.ButtonImage");
            this.btn_Check.ImageSize = new global::System.Drawing.Size(24, 24);
            this.btn_Check.ImageStretch = false;
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.PreSetImage = EasyButton.ButtonPresetImage.None;
            this.btn_Check.Shadow = true;
            this.btn_Check.ThreeDimensional = false;
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new EventHandler(this.btn_Check_Click);
            componentResourceManager.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            componentResourceManager.ApplyResources(this.cbRange, "cbRange");
            this.cbRange.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRange.FormattingEnabled = true;
            this.cbRange.Items.AddRange(new object[]
            {
                componentResourceManager.GetString("cbRange.Items"),
                componentResourceManager.GetString("cbRange.Items1"),
                componentResourceManager.GetString("cbRange.Items2"),
                componentResourceManager.GetString("cbRange.Items3")
            });
            this.cbRange.Name = "cbRange";
            componentResourceManager.ApplyResources(this.cbChannelType, "cbChannelType");
            this.cbChannelType.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChannelType.FormattingEnabled = true;
            this.cbChannelType.Name = "cbChannelType";
            componentResourceManager.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[]
            {
                componentResourceManager.GetString("cbMode.Items"),
                componentResourceManager.GetString("cbMode.Items1"),
                componentResourceManager.GetString("cbMode.Items2")
            });
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new EventHandler(this.cbMode_SelectedIndexChanged);
            componentResourceManager.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            componentResourceManager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            componentResourceManager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            componentResourceManager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources(this.tbx_ChannelsConfig, "tbx_ChannelsConfig");
            this.tbx_ChannelsConfig.Name = "tbx_ChannelsConfig";
            componentResourceManager.ApplyResources(this.numSampleToAcq, "numSampleToAcq");
            this.numSampleToAcq.Maximum = new decimal(new int[]
            {
                1000000,
                0,
                0,
                0
            });
            this.numSampleToAcq.Name = "numSampleToAcq";
            this.numSampleToAcq.Value = new decimal(new int[]
            {
                100,
                0,
                0,
                0
            });
            componentResourceManager.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[]
            {
                2000,
                0,
                0,
                0
            });
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[]
            {
                1000,
                0,
                0,
                0
            });
            componentResourceManager.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            componentResourceManager.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            componentResourceManager.ApplyResources(this.numericUpDown_b, "numericUpDown_b");
            this.numericUpDown_b.Maximum = new decimal(new int[]
            {
                100000000,
                0,
                0,
                0
            });
            this.numericUpDown_b.Minimum = new decimal(new int[]
            {
                100000000,
                0,
                0,
                -2147483648
            });
            this.numericUpDown_b.Name = "numericUpDown_b";
            componentResourceManager.ApplyResources(this.numericUpDown_a, "numericUpDown_a");
            this.numericUpDown_a.Maximum = new decimal(new int[]
            {
                100000000,
                0,
                0,
                0
            });
            this.numericUpDown_a.Minimum = new decimal(new int[]
            {
                100000000,
                0,
                0,
                -2147483648
            });
            this.numericUpDown_a.Name = "numericUpDown_a";
            this.numericUpDown_a.Value = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.numericUpDown_b);
            base.Controls.Add(this.numericUpDown_a);
            base.Controls.Add(this.btn_cancel);
            base.Controls.Add(this.btn_Check);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.cbRange);
            base.Controls.Add(this.cbChannelType);
            base.Controls.Add(this.cbMode);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.tbx_ChannelsConfig);
            base.Controls.Add(this.numSampleToAcq);
            base.Controls.Add(this.numSampleRate);
            base.Name = "ELDETOAIConfigForm";
            base.Load += new EventHandler(this.ELDETOAIConfigForm_Load);
            this.numSampleToAcq.EndInit();
            this.numSampleRate.EndInit();
            this.numericUpDown_b.EndInit();
            this.numericUpDown_a.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The as cast gives null when the device's task is another type, and every later use
        /// dereferences it.
        /// </summary>
        private SPELDETOAITask _task;

        /// <summary>
        /// Per-device shared state from GetInstance; this dialog writes channels, scale factors,
        /// the frame flag and readiness into it.
        /// </summary>
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag from before the dialog changed them, written back by Cancel.
        /// </summary>
        private AIMode _savedMode;
        private bool _savedIsFrame;

        private const int MaxDiffChannelCount = 16;

        private const int MaxSEChannelCount = 16;

        private IContainer components = null;

        private EasyButton btn_cancel;

        private EasyButton btn_Check;

        private global::System.Windows.Forms.Label label8;

        private global::System.Windows.Forms.ComboBox cbRange;

        private global::System.Windows.Forms.ComboBox cbChannelType;

        private global::System.Windows.Forms.ComboBox cbMode;

        private global::System.Windows.Forms.Label label6;

        private global::System.Windows.Forms.Label label2;

        private global::System.Windows.Forms.Label label5;

        private global::System.Windows.Forms.Label label4;

        private global::System.Windows.Forms.Label label1;

        private global::System.Windows.Forms.TextBox tbx_ChannelsConfig;

        private global::System.Windows.Forms.NumericUpDown numSampleToAcq;

        private global::System.Windows.Forms.NumericUpDown numSampleRate;

        private global::System.Windows.Forms.Label label7;

        private global::System.Windows.Forms.Label label9;

        private global::System.Windows.Forms.NumericUpDown numericUpDown_b;

        private global::System.Windows.Forms.NumericUpDown numericUpDown_a;
    }
}
