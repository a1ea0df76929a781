/*
 * A form for editing the analog-input task of one device, found by name through AITaskGlobalInfo.
 * The constructor fills the terminal, edge, source and trigger-mode lists from SOLLAREX enum names
 * and picks default entries; their change handlers already write the mode, the frame flag and
 * sometimes the pre-trigger count to the shared task. OK parses the channel text, writes the
 * channels, A, B, mode, rate, sample count and trigger settings, then sets IsDaqReady. Any
 * exception during OK shows a message and keeps the form open. Cancel puts back the mode and frame
 * flag captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SeeSharpTools.JY.Localization;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.DSP.SoundVibration.DataStructure;

namespace JalvaVio.AI.Config
{
    public class JYPXIe6301AIConfigForm : Form
    {
        // SPJYPXIe6301AITask, or SPJYPCIe6301AITask for the PCIe card: both hold a SOLLAREX.JY6301AITask as AIRawTask.
        dynamic _task;
        /// <summary>
        /// Per-device shared state: OK writes A, B, IsFrame, IsDaqReady and Channels here, and the
        /// task is read from it.
        /// </summary>
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were before the constructor's default selection overwrote
        /// them; only Cancel reads them back.
        /// </summary>
        SOLLAREX.AIMode _savedMode;
        bool _savedIsFrame;
        /// <summary>
        /// Used as the channel limit on OK whatever terminal type is chosen.
        /// </summary>
        private const int MaxFourWireChannelCount = 20;

        /// <summary>
        /// Static, so the terminal parsed on OK is shared by every instance of this form and stays
        /// set after it closes.
        /// </summary>
        public static SOLLAREX.RTDTerminal terminal;

        private System.ComponentModel.IContainer components;
        private SeeSharpTools.JY.GUI.EasyButton btn_cancel;
        private SeeSharpTools.JY.GUI.EasyButton btn_Check;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbx_ChannelsConfig;
        private System.Windows.Forms.NumericUpDown numSampleToAcq;
        private System.Windows.Forms.NumericUpDown numSampleRate;
        private System.Windows.Forms.ComboBox comboBox_PhysicalQuantityType;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_TerminalType;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_triggersource;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbTrgEdge;
        private System.Windows.Forms.ComboBox comboBox1_enabletrigger;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBox_triggermode;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDown_PreSamples;
        private System.Windows.Forms.Label label_PreSamples;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown_b;
        private System.Windows.Forms.NumericUpDown numericUpDown_a;

        public JYPXIe6301AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask;
            // Setting the index raises cbMode_SelectedIndexChanged, which writes the mode to the
            // task at once. _task must be assigned before this line.
            this._savedMode = this._task.AIRawTask.Mode;
            this._savedIsFrame = this._aITaskGlobalInfo.IsFrame;
            // _savedMode and _savedIsFrame are read above this write, so they hold the values the
            // task had before the form opened.
            this.cbMode.SelectedIndex = 2;

            comboBox_PhysicalQuantityType.SelectedIndex = 0;
            comboBox_TerminalType.Items.Clear();
            comboBox_TerminalType.Items.AddRange(Enum.GetNames(typeof(SOLLAREX.RTDTerminal)));
            // The list is built from RTDTerminal names, so OK can parse the selected text straight
            // back into the enum.
            comboBox_TerminalType.SelectedIndex = 2;

            this.cbTrgEdge.Items.Clear();
            this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(SOLLAREX.AIDigitalTriggerEdge)));
            cbTrgEdge.SelectedIndex = 0;

            this.comboBox_triggersource.Items.Clear();
            this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(SOLLAREX.AIDigitalTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            // In the handler, index 0 is the enabled branch, so index 1 starts with the edge,
            // source, mode and pre-sample controls disabled.
            this.comboBox1_enabletrigger.SelectedIndex = 1;

            this.comboBox_triggermode.Items.Clear();
            this.comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(SOLLAREX.AITriggerMode)));
            // This raises the trigger-mode handler, which enables the pre-sample box and writes
            // its value only if the first AITriggerMode name is "Reference".
            comboBox_triggermode.SelectedIndex = 0;
        }

        private void JYPXIe6301AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value leaves the texts loaded from the form's default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe6301AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe6301AIConfigForm));
            }
        }
        #region 按钮事件-确定
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int maxChannelCount = 0;
                // Enum.Parse throws on text that is not an RTDTerminal name; the catch below then
                // reports it and the form stays open.
                terminal = (SOLLAREX.RTDTerminal)Enum.Parse(typeof(SOLLAREX.RTDTerminal), this.comboBox_TerminalType.Text);
                maxChannelCount = MaxFourWireChannelCount;
                // If parsing throws, control jumps to the catch before the task's channel list is
                // touched.
                int[] channels = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, maxChannelCount);

                _task.AIRawTask.RemoveChannel(-1);
                _task.AIRawTask.AddChannel(channels);

                _aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;

                // "Frame" is not an AIMode name: it runs a Finite acquisition with IsFrame true.
                // Any other text must match an AIMode name exactly, or Enum.Parse throws.
                _aITaskGlobalInfo.IsFrame = false;
                if (this.cbMode.Text == "Frame")
                {
                    this._task.AIRawTask.Mode = SOLLAREX.AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    this._task.AIRawTask.Mode = (SOLLAREX.AIMode)Enum.Parse(typeof(SOLLAREX.AIMode), this.cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }

                // The designer caps the rate box at 800 and the sample-count box at 250000, so
                // both casts from decimal fit.
                this._task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                this._task.AIRawTask.SamplesToAcquire = (int)this.numSampleToAcq.Value;

                // IsDaqReady and Channels are set before the trigger block. If trigger parsing
                // then throws, these stay set while the error is shown.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;


                // When the trigger is off, the task is set to start without a trigger.
                if (this.comboBox1_enabletrigger.SelectedIndex == 0)//如果启动触发设置
                {
                    _task.AIRawTask.Trigger.Type = SOLLAREX.AITriggerType.Digital;
                    _task.AIRawTask.Trigger.Mode = (SOLLAREX.AITriggerMode)Enum.Parse(typeof(SOLLAREX.AITriggerMode), this.comboBox_triggermode.Text);
                    // The pre-trigger count applies only in Reference mode. The spin box allows 0
                    // to 10000000, so the UInt32 cast fits.
                    if (this.comboBox_triggermode.Text == "Reference")
                        _task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)(numericUpDown_PreSamples.Value);
                    this._task.AIRawTask.Trigger.Digital.Edge = (SOLLAREX.AIDigitalTriggerEdge)Enum.Parse(typeof(SOLLAREX.AIDigitalTriggerEdge), this.cbTrgEdge.Text);
                    this._task.AIRawTask.Trigger.Digital.Source = (SOLLAREX.AIDigitalTriggerSource)Enum.Parse(typeof(SOLLAREX.AIDigitalTriggerSource), this.comboBox_triggersource.Text);
                }
                else
                {
                    // When the trigger is disabled, only the type is written; the edge, source and
                    // mode already on the task are left as they were.
                    _task.AIRawTask.Trigger.Type = SOLLAREX.AITriggerType.Immediately;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning skips Close, so the user can correct the input. Values written to the
                // task before the failing step remain.
                return;
            }
            this.Close();
        }

        #endregion

        #region 按钮事件-取消
        /// <summary>
        /// Cancel restores the mode and frame flag saved when the dialog opened. It does not undo
        /// pre-trigger values that the combo handlers already wrote.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Channels, rate, sample count, A, B and trigger settings are written only on OK, so
            // Cancel has only the selection-time writes of cbMode to undo.
            this._task.AIRawTask.Mode = this._savedMode;
            this._aITaskGlobalInfo.IsFrame = this._savedIsFrame;
            this.Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pre-trigger count is read from the spin box when this mode changes to
        /// "Reference", and again on OK.
        /// </summary>
        private void comboBox_triggermode_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (comboBox_triggermode.Text == "Reference")
            {
                numericUpDown_PreSamples.Enabled = true;
                _task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)(numericUpDown_PreSamples.Value);
            }
            else
                numericUpDown_PreSamples.Enabled = false;
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Index 0 is the "trigger enabled" entry; every other index disables all trigger
            // controls.
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
                comboBox_triggermode.Enabled = true;
                // This repeats the trigger-mode handler's rule, so that turning the trigger back
                // on in Reference mode re-enables the pre-sample box and writes its value.
                if (comboBox_triggermode.Text == "Reference")
                {
                    numericUpDown_PreSamples.Enabled = true;
                    _task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)(numericUpDown_PreSamples.Value);
                }
                else
                    numericUpDown_PreSamples.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
                comboBox_triggermode.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// The mode and IsFrame take effect on selection; Cancel restores the earlier values.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMode.Text == "Frame")
            {
                this._task.AIRawTask.Mode = SOLLAREX.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                this._task.AIRawTask.Mode = (SOLLAREX.AIMode)Enum.Parse(typeof(SOLLAREX.AIMode), this.cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }

        /// <summary>
        /// Designer layout. Texts, positions and the cbMode and enable-trigger items come from
        /// resources. The handlers are wired here, so the constructor's SelectedIndex assignments
        /// run them. The a and b boxes range from -100000000 to 100000000; the sign bit in the
        /// decimal's fourth int makes the minimum negative. a starts at 1 and b at 0.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe6301AIConfigForm));
            this.label8 = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new System.Windows.Forms.TextBox();
            this.numSampleToAcq = new System.Windows.Forms.NumericUpDown();
            this.numSampleRate = new System.Windows.Forms.NumericUpDown();
            this.comboBox_PhysicalQuantityType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_TerminalType = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbTrgEdge = new System.Windows.Forms.ComboBox();
            this.comboBox1_enabletrigger = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBox_triggermode = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDown_PreSamples = new System.Windows.Forms.NumericUpDown();
            this.label_PreSamples = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDown_b = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_a = new System.Windows.Forms.NumericUpDown();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).BeginInit();
            this.SuspendLayout();
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1"),
            resources.GetString("cbMode.Items2")});
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbx_ChannelsConfig
            // 
            resources.ApplyResources(this.tbx_ChannelsConfig, "tbx_ChannelsConfig");
            this.tbx_ChannelsConfig.Name = "tbx_ChannelsConfig";
            // 
            // numSampleToAcq
            // 
            resources.ApplyResources(this.numSampleToAcq, "numSampleToAcq");
            this.numSampleToAcq.Maximum = new decimal(new int[] {
            250000,
            0,
            0,
            0});
            this.numSampleToAcq.Name = "numSampleToAcq";
            this.numSampleToAcq.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numSampleRate
            // 
            resources.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // comboBox_PhysicalQuantityType
            // 
            resources.ApplyResources(this.comboBox_PhysicalQuantityType, "comboBox_PhysicalQuantityType");
            this.comboBox_PhysicalQuantityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PhysicalQuantityType.FormattingEnabled = true;
            this.comboBox_PhysicalQuantityType.Items.AddRange(new object[] {
            resources.GetString("comboBox_PhysicalQuantityType.Items")});
            this.comboBox_PhysicalQuantityType.Name = "comboBox_PhysicalQuantityType";
            this.comboBox_PhysicalQuantityType.Tag = "ParaConfig";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // comboBox_TerminalType
            // 
            resources.ApplyResources(this.comboBox_TerminalType, "comboBox_TerminalType");
            this.comboBox_TerminalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TerminalType.FormattingEnabled = true;
            this.comboBox_TerminalType.Name = "comboBox_TerminalType";
            this.comboBox_TerminalType.Tag = "ParaConfig";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox_triggersource
            // 
            resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
            this.comboBox_triggersource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggersource.FormattingEnabled = true;
            this.comboBox_triggersource.Name = "comboBox_triggersource";
            this.comboBox_triggersource.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbTrgEdge
            // 
            resources.ApplyResources(this.cbTrgEdge, "cbTrgEdge");
            this.cbTrgEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrgEdge.FormattingEnabled = true;
            this.cbTrgEdge.Name = "cbTrgEdge";
            this.cbTrgEdge.Tag = "ParaConfig";
            // 
            // comboBox1_enabletrigger
            // 
            resources.ApplyResources(this.comboBox1_enabletrigger, "comboBox1_enabletrigger");
            this.comboBox1_enabletrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1_enabletrigger.FormattingEnabled = true;
            this.comboBox1_enabletrigger.Items.AddRange(new object[] {
            resources.GetString("comboBox1_enabletrigger.Items"),
            resources.GetString("comboBox1_enabletrigger.Items1")});
            this.comboBox1_enabletrigger.Name = "comboBox1_enabletrigger";
            this.comboBox1_enabletrigger.Tag = "ParaConfig";
            this.comboBox1_enabletrigger.SelectedIndexChanged += new System.EventHandler(this.comboBox1_enabletrigger_SelectedIndexChanged_1);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // comboBox_triggermode
            // 
            resources.ApplyResources(this.comboBox_triggermode, "comboBox_triggermode");
            this.comboBox_triggermode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggermode.FormattingEnabled = true;
            this.comboBox_triggermode.Name = "comboBox_triggermode";
            this.comboBox_triggermode.Tag = "ParaConfig";
            this.comboBox_triggermode.SelectedIndexChanged += new System.EventHandler(this.comboBox_triggermode_SelectedIndexChanged_1);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // numericUpDown_PreSamples
            // 
            resources.ApplyResources(this.numericUpDown_PreSamples, "numericUpDown_PreSamples");
            this.numericUpDown_PreSamples.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown_PreSamples.Name = "numericUpDown_PreSamples";
            this.numericUpDown_PreSamples.Tag = "ParaConfig";
            // 
            // label_PreSamples
            // 
            resources.ApplyResources(this.label_PreSamples, "label_PreSamples");
            this.label_PreSamples.Name = "label_PreSamples";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // numericUpDown_b
            // 
            resources.ApplyResources(this.numericUpDown_b, "numericUpDown_b");
            this.numericUpDown_b.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_b.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.numericUpDown_b.Name = "numericUpDown_b";
            // 
            // numericUpDown_a
            // 
            resources.ApplyResources(this.numericUpDown_a, "numericUpDown_a");
            this.numericUpDown_a.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_a.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.numericUpDown_a.Name = "numericUpDown_a";
            this.numericUpDown_a.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_cancel.BorderColor = System.Drawing.Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1;
            this.btn_cancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_cancel.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_cancel.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_cancel.ButtonImage")));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_cancel.ImageStretch = false;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_cancel.Shadow = true;
            this.btn_cancel.ThreeDimensional = false;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_Check
            // 
            resources.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_Check.BorderColor = System.Drawing.Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1;
            this.btn_Check.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_Check.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_Check.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_Check.ButtonImage")));
            this.btn_Check.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_Check.ImageStretch = false;
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_Check.Shadow = true;
            this.btn_Check.ThreeDimensional = false;
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // JYPXIe6301AIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.numericUpDown_PreSamples);
            this.Controls.Add(this.label_PreSamples);
            this.Controls.Add(this.comboBox_triggermode);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBox1_enabletrigger);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_triggersource);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbTrgEdge);
            this.Controls.Add(this.comboBox_PhysicalQuantityType);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.comboBox_TerminalType);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbx_ChannelsConfig);
            this.Controls.Add(this.numSampleToAcq);
            this.Controls.Add(this.numSampleRate);
            this.Name = "JYPXIe6301AIConfigForm";
            this.Load += new System.EventHandler(this.JYPXIe6301AIConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
