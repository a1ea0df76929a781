/*
 * Sets up analog input for one device by writing into the device's shared AITaskGlobalInfo and its
 * SPJYUSB61903AITask, both looked up by device name in the constructor. Choosing a mode applies it
 * to the task at once, so the mode and frame flag held on opening are saved first and restored by
 * Cancel. Confirm parses up to eight channels, replaces the task's channel list, copies scale
 * factors, mode, rate and sample count, and then marks the device ready.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using JYUSB61903;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    public class JYUSB61903AIConfigForm : Form
    {
        /// <summary>
        /// The saves come before SelectedIndex is set to 2 because that assignment raises
        /// cbMode_SelectedIndexChanged, which overwrites the task mode and frame flag.
        /// </summary>
        public JYUSB61903AIConfigForm(string deviceName)
        {
            this.InitializeComponent();
            this._aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            this._task = (this._aITaskGlobalInfo.AITask as SPJYUSB61903AITask);
            this._savedMode = this._task.AIRawTask.Mode;
            this._savedIsFrame = this._aITaskGlobalInfo.IsFrame;
            if (this.cbMode.SelectedIndex < 0)
            {
                this.cbMode.SelectedIndex = 2;
            }
        }

        private void JYUSB61903AIConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61903AIConfigForm));
                return;
            }
            if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61903AIConfigForm));
            }
        }

        /// <summary>
        /// Parsing runs before RemoveChannel, so malformed channel text throws into the catch,
        /// shows the message and leaves the dialog open with the channels unchanged. IsDaqReady and
        /// Channels are set only after every earlier step succeeds, and channels are added by index
        /// alone, with no type or range.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int maxChannelCount = 0;
                maxChannelCount = 8;
                int[] channelIndex = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, maxChannelCount);
                this._task.AIRawTask.RemoveChannel(-1);
                this._task.AIRawTask.AddChannel(channelIndex);
                this._aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                this._aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                this._aITaskGlobalInfo.IsFrame = false;
                // Frame is no AIMode name; it maps to Finite with IsFrame set, and any other text
                // must parse as an AIMode.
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
        /// Puts back the mode and frame flag saved in the constructor; the form closes through the
        /// button's DialogResult of Cancel, which ends a modal dialog.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this._task.AIRawTask.Mode = this._savedMode;
            this._aITaskGlobalInfo.IsFrame = this._savedIsFrame;
        }

        /// <summary>
        /// Writes the choice to the shared objects right away, so the saved values are needed to
        /// undo it.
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
        /// Builds the controls from resources and wires the handlers. Sample rate is limited to
        /// 250000 with 10000 as default, samples to acquire to 1000000 with 1000, and A and B to
        /// plus or minus 100000000, with A starting at 1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(JYUSB61903AIConfigForm));
            this.label8 = new global::System.Windows.Forms.Label();
            this.cbMode = new global::System.Windows.Forms.ComboBox();
            this.label5 = new global::System.Windows.Forms.Label();
            this.numSampleRate = new global::System.Windows.Forms.NumericUpDown();
            this.label6 = new global::System.Windows.Forms.Label();
            this.numSampleToAcq = new global::System.Windows.Forms.NumericUpDown();
            this.label1 = new global::System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new global::System.Windows.Forms.TextBox();
            this.label7 = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.numericUpDown_b = new global::System.Windows.Forms.NumericUpDown();
            this.numericUpDown_a = new global::System.Windows.Forms.NumericUpDown();
            this.btn_cancel = new EasyButton();
            this.btn_Check = new EasyButton();
            this.numSampleRate.BeginInit();
            this.numSampleToAcq.BeginInit();
            this.numericUpDown_b.BeginInit();
            this.numericUpDown_a.BeginInit();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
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
            componentResourceManager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            componentResourceManager.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[]
            {
                250000,
                0,
                0,
                0
            });
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[]
            {
                10000,
                0,
                0,
                0
            });
            componentResourceManager.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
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
                1000,
                0,
                0,
                0
            });
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources(this.tbx_ChannelsConfig, "tbx_ChannelsConfig");
            this.tbx_ChannelsConfig.Name = "tbx_ChannelsConfig";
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
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.numericUpDown_b);
            base.Controls.Add(this.numericUpDown_a);
            base.Controls.Add(this.btn_cancel);
            base.Controls.Add(this.btn_Check);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.tbx_ChannelsConfig);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.numSampleToAcq);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.numSampleRate);
            base.Controls.Add(this.cbMode);
            base.Controls.Add(this.label8);
            base.Name = "JYUSB61903AIConfigForm";
            base.Load += new EventHandler(this.JYUSB61903AIConfigForm_Load);
            this.numSampleRate.EndInit();
            this.numSampleToAcq.EndInit();
            this.numericUpDown_b.EndInit();
            this.numericUpDown_a.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Null when the device's task is another type, and each use here dereferences it.
        /// </summary>
        private SPJYUSB61903AITask _task;

        private AITaskGlobalInfo _aITaskGlobalInfo;

        /// <summary>
        /// Mode and frame flag from before the dialog changed them.
        /// </summary>
        private AIMode _savedMode;

        private bool _savedIsFrame;

        private const int MaxChannelCount = 8;

        private IContainer components = null;

        private global::System.Windows.Forms.Label label8;

        private global::System.Windows.Forms.ComboBox cbMode;

        private global::System.Windows.Forms.Label label5;

        private global::System.Windows.Forms.NumericUpDown numSampleRate;

        private global::System.Windows.Forms.Label label6;

        private global::System.Windows.Forms.NumericUpDown numSampleToAcq;

        private global::System.Windows.Forms.Label label1;

        private global::System.Windows.Forms.TextBox tbx_ChannelsConfig;

        private EasyButton btn_cancel;

        private EasyButton btn_Check;

        private global::System.Windows.Forms.Label label7;

        private global::System.Windows.Forms.Label label9;

        private global::System.Windows.Forms.NumericUpDown numericUpDown_b;

        private global::System.Windows.Forms.NumericUpDown numericUpDown_a;
    }
}
