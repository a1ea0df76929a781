/*
 * Edits the shared analog-input settings of one device through a WinForms dialog. The constructor
 * loads the device's AITaskGlobalInfo and its task, fills the combo boxes from SOLLEREL enum names
 * and picks defaults. Some selection handlers already write the mode and pre-trigger samples to
 * the task while the dialog is open. OK (btn_Check) parses the channel text, copies every field
 * onto AIRawTask and the global info, marks the device ready and closes. Cancel puts back only the
 * saved mode and frame flag. The task is dynamic, so its member names are resolved only at run
 * time.
 */
using JalvaVio.AITask;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    public class JYPXIe6302AIConfigForm : Form
    { 
        // SPJYPXIe6302AITask, or SPJYPCIe6302AITask for the PCIe card: both hold a SOLLEREL.JY6302AITask as AIRawTask.
        private dynamic _task;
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
        private System.Windows.Forms.ComboBox comboBox_TerminalType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBox_coldcompensation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_PreSamples;
        private System.Windows.Forms.Label label_PreSamples;
        private System.Windows.Forms.ComboBox comboBox_triggermode;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox1_enabletrigger;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_triggersource;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbTrgEdge;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Per-device shared instance returned by AITaskGlobalInfo.GetInstance; writes made here
        /// are seen by other users of the same device name.
        /// </summary>
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Captured before the constructor selects a mode, because that selection already
        /// overwrites the task's mode.
        /// </summary>
        private SOLLEREL.AIMode _savedMode;
        private bool _savedIsFrame;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDown_b;
        private System.Windows.Forms.NumericUpDown numericUpDown_a;

        /// <summary>
        /// Settings dialog for one device's shared acquisition task. The task must be an
        /// SPJYPXIe6302AITask or SPJYPCIe6302AITask, because the selection handlers that fire during construction use
        /// _task without a null check.
        /// </summary>
        public JYPXIe6302AIConfigForm(string deviceName)
        {
            // Must run first: it creates the controls and wires the SelectedIndexChanged handlers
            // that the selections below trigger.
            this.InitializeComponent();

            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask;
            // Read before the cbMode selection below, which writes a new mode into the task.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Setting the index raises cbMode_SelectedIndexChanged, so the third item's mode is
            // written to the task at once; _task must already be assigned here.
            cbMode.SelectedIndex = 2;
            comboBox_TerminalType.Items.Clear();
            // Items are the ThermocoupleType names, so OK's Enum.Parse of the selected text always
            // finds a match.
            comboBox_TerminalType.Items.AddRange(Enum.GetNames(typeof(SOLLEREL.ThermocoupleType)));
            comboBox_TerminalType.SelectedIndex = 6;
            // Index 1 means built-in CJC off in the OK handler, where index 0 turns it on.
            comboBox_coldcompensation.SelectedIndex = 1;
            cbTrgEdge.Items.Clear();
            cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(SOLLEREL.AIDigitalTriggerEdge)));
            cbTrgEdge.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(SOLLEREL.AIDigitalTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;



            // Index 1 is "trigger off" in both the handler and OK; its handler disables the edge,
            // source, mode and pre-sample controls. The trigger-mode box is still empty at this
            // point.
            comboBox1_enabletrigger.SelectedIndex = 1;

            comboBox_triggermode.Items.Clear();
         comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(SOLLEREL.AITriggerMode)));
            // Raises the trigger-mode handler; if item 0 is "Reference", it enables the pre-sample
            // box and writes its value to the task.
            comboBox_triggermode.SelectedIndex = 0;
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing runs before any task write, so malformed channel text throws before the
                // task is changed.
                int[] channels = JalvaVio.Device.DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, 32);
                // From here each step writes straight to the shared task; if a later step throws,
                // the earlier writes stay in place while the dialog stays open.
                _task.AIRawTask.RemoveChannel(-1);
                _task.AIRawTask.AddChannel(channels, (SOLLEREL.ThermocoupleType)Enum.Parse(typeof(SOLLEREL.ThermocoupleType), this.comboBox_TerminalType.Text),0);
                // A and B go to the global info, not the task; both boxes allow -100000000 to
                // 100000000, and A starts at 1 while B starts at 0.
                _aITaskGlobalInfo.A= (double)this.numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                // Cleared first, then set again by whichever branch below runs.
                _aITaskGlobalInfo.IsFrame = false;
                // "Frame" is not an AIMode name: it runs as Finite and sets IsFrame. The
                // other mode items must spell AIMode names exactly.
                if (this.cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = SOLLEREL.AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (SOLLEREL.AIMode)Enum.Parse(typeof(SOLLEREL.AIMode), this.cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }


                // The rate box limits the value to 0.275 through 800 and starts at 10.
                _task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                // The cast cannot overflow because the box allows only 1 to 250000.
                _task.AIRawTask.SamplesToAcquire = (int)this.numSampleToAcq.Value;
              


                // Index 0 turns the built-in CJC on; any other index turns it off.
                if (this.comboBox_coldcompensation.SelectedIndex == 0)
                {
                    _task.AIRawTask.BuildInCJC.Enabled = true;
                }
                else
                {
                    _task.AIRawTask.BuildInCJC.Enabled = false;
                }

                // Reached only after every parse above succeeds, so a failed OK leaves IsDaqReady
                // and Channels at their earlier values.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;

             // With triggering off, the task is set to start without a trigger.
             if (this.comboBox1_enabletrigger.SelectedIndex==0)
                {
                    _task.AIRawTask.Trigger.Type = SOLLEREL.AITriggerType.Digital;
                    // The text is an AITriggerMode name because the items come from Enum.GetNames.
                    _task.AIRawTask.Trigger.Mode = (SOLLEREL.AITriggerMode)Enum.Parse(typeof(SOLLEREL.AITriggerMode), this.comboBox_triggermode.Text);         
                    if (this.comboBox_triggermode.Text == "Reference")
                    {
                        // Written only for Reference; other modes leave the earlier value on the
                        // task. The box range of 0 to 10000000 fits in uint.
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                    }
                    _task.AIRawTask.Trigger.Digital.Edge = (SOLLEREL.AIDigitalTriggerEdge)Enum.Parse(typeof(SOLLEREL.AIDigitalTriggerEdge), this.cbTrgEdge.Text);
                    _task.AIRawTask.Trigger.Digital.Source = (SOLLEREL.AIDigitalTriggerSource)Enum.Parse(typeof(SOLLEREL.AIDigitalTriggerSource), this.comboBox_triggersource.Text);
                }
                else
                {
                    // Only the type changes; the edge, source and mode already on the task stay as
                    // they were.
                    _task.AIRawTask.Trigger.Type = SOLLEREL.AITriggerType.Immediately;
                }
            }
            catch (Exception ex)
            {
                // Returning skips Close, so the user can correct the input and press OK again.
                System.Windows.Forms.MessageBox.Show(this, ex.Message, @"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            this.Close();
        }

        private void JYPXIe6302AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other value keeps the resources loaded by InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang(@"zh-Hans", this, typeof(JYPXIe6302AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang(@"en", this, typeof(JYPXIe6302AIConfigForm));
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only the mode and the frame flag are restored; pre-trigger samples written by the
            // selection handlers stay on the task.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means trigger on, matching the OK handler.
            if(this.comboBox1_enabletrigger.SelectedIndex==0)
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.comboBox_triggermode.Enabled = true;
                // The pre-sample box is usable only in Reference mode, the only mode for which OK
                // reads it.
                if(this.comboBox_triggermode.Text== "Reference")
                {
                    this.numericUpDown_PreSamples.Enabled = true;
                    // Pre-trigger samples are written to the task here, in the trigger-mode
                    // handler, and again from the current value when OK is pressed.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                }
                else
                {
                    this.numericUpDown_PreSamples.Enabled = false;
                }
            }
            else
            {
                // With the trigger off, none of the trigger settings are read by OK, so all of
                // them are locked.
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
                this.comboBox_triggermode.Enabled = false;
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox_triggermode.Text == "Reference")
            {
                this.numericUpDown_PreSamples.Enabled = true;
                // Written at once as well as on OK, so the task already holds the box's value when
                // Reference is picked.
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
            }
            else
            {
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// This writes to the task immediately; Cancel restores the mode saved on opening.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = SOLLEREL.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (SOLLEREL.AIMode)Enum.Parse(typeof(SOLLEREL.AIMode), this.cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }



        #region  Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components may be null when the designer added no container-owned components; the
            // base class then disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe6302AIConfigForm));
            this.label8 = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new System.Windows.Forms.TextBox();
            this.numSampleToAcq = new System.Windows.Forms.NumericUpDown();
            this.numSampleRate = new System.Windows.Forms.NumericUpDown();
            this.comboBox_TerminalType = new System.Windows.Forms.ComboBox(); 
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox_coldcompensation = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_PreSamples = new System.Windows.Forms.NumericUpDown();
            this.label_PreSamples = new System.Windows.Forms.Label();
            this.comboBox_triggermode = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox1_enabletrigger = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbTrgEdge = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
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
            this.numSampleToAcq.Minimum = new decimal(new int[] {
            1,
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
            this.numSampleRate.Minimum = new decimal(new int[] {
            275,
            0,
            0,
            196608});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // comboBox_TerminalType
            // 
            resources.ApplyResources(this.comboBox_TerminalType, "comboBox_TerminalType");
            this.comboBox_TerminalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TerminalType.FormattingEnabled = true;
            this.comboBox_TerminalType.Name = "comboBox_TerminalType";
            this.comboBox_TerminalType.Tag = "ParaConfig";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // comboBox_coldcompensation
            // 
            resources.ApplyResources(this.comboBox_coldcompensation, "comboBox_coldcompensation");
            this.comboBox_coldcompensation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_coldcompensation.FormattingEnabled = true;
            this.comboBox_coldcompensation.Items.AddRange(new object[] {
            resources.GetString("comboBox_coldcompensation.Items"),
            resources.GetString("comboBox_coldcompensation.Items1")});
            this.comboBox_coldcompensation.Name = "comboBox_coldcompensation";
            this.comboBox_coldcompensation.Tag = "ParaConfig";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            // comboBox_triggermode
            // 
            resources.ApplyResources(this.comboBox_triggermode, "comboBox_triggermode");
            this.comboBox_triggermode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggermode.FormattingEnabled = true;
            this.comboBox_triggermode.Name = "comboBox_triggermode";
            this.comboBox_triggermode.Tag = "ParaConfig";
            this.comboBox_triggermode.SelectedIndexChanged += new System.EventHandler(this.comboBox_triggermode_SelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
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
            this.comboBox1_enabletrigger.SelectedIndexChanged += new System.EventHandler(this.comboBox1_enabletrigger_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBox_triggersource
            // 
            resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
            this.comboBox_triggersource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggersource.FormattingEnabled = true;
            this.comboBox_triggersource.Name = "comboBox_triggersource";
            this.comboBox_triggersource.Tag = "ParaConfig";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cbTrgEdge
            // 
            resources.ApplyResources(this.cbTrgEdge, "cbTrgEdge");
            this.cbTrgEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrgEdge.FormattingEnabled = true;
            this.cbTrgEdge.Name = "cbTrgEdge";
            this.cbTrgEdge.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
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
            // JYPXIe6302AIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.numericUpDown_PreSamples);
            this.Controls.Add(this.label_PreSamples);   
            this.Controls.Add(this.comboBox_triggermode);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBox1_enabletrigger);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBox_triggersource);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbTrgEdge);
            this.Controls.Add(this.comboBox_coldcompensation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_TerminalType);
            this.Controls.Add(this.label7);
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
            this.Name = "JYPXIe6302AIConfigForm";
            this.Load += new System.EventHandler(this.JYPXIe6302AIConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
