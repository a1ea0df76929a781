/*
 * Lets the user configure analog input on one named device. The constructor looks up the device's
 * shared task info and fills the combo boxes from enum names, so that later Enum.Parse calls on
 * the box text map back to enum values. Changing the mode box writes the acquisition mode to the
 * task at once, and Cancel restores only that mode and the frame flag. The OK button parses
 * channels, range, coupling, impedance, scaling, rate, sample count and trigger settings into the
 * task, then marks the device ready.
 */
using System;
using System.Windows.Forms;
using SeeSharpTools.JY.Localization;
using SeeSharpTools.JY.GUI;
using JalvaVio.Device;

namespace JalvaVio.AI.Config
{
    public class DradeNorAIConfigForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The task this form configures; it comes from the device's shared task info, so every
        /// change here is seen by other users of that task.
        /// </summary>
        Implement.SPDradeNorAITask _task = null;
        /// <summary>
        /// Per-device shared state that receives the channels, the A and B values, the frame flag
        /// and the ready flag.
        /// </summary>
        AITask.AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Acquisition mode as it was before the form opened; btn_cancel_Click restores it because
        /// cbMode_SelectedIndexChanged writes the mode while the form is open.
        /// </summary>
        DradeNor.AIMode _savedMode;
        /// <summary>
        /// Frame flag captured alongside _savedMode for the same restore on cancel.
        /// </summary>
        bool _savedIsFrame;

        /// <summary>
        /// Upper limit handed to DeviceUltility.ChannelParsing for the channel text.
        /// </summary>
        const int MaxChannelCount = 2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1_triggerparam;
        private System.Windows.Forms.ComboBox comboBox_triggersource;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_triggermode;
        private System.Windows.Forms.NumericUpDown numericUpDown_threshold;
        private System.Windows.Forms.Label label_HighThreshold;
        private System.Windows.Forms.NumericUpDown numericUpDown_PreSamples;
        private System.Windows.Forms.ComboBox comboBox_windowTriggerCondition;
        private System.Windows.Forms.Label label_PreSamples;
        private System.Windows.Forms.Label label_windowTriggerCondition;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox1_enabletrigger;
        private System.Windows.Forms.Label label11;
        private SeeSharpTools.JY.GUI.EasyButton btn_cancel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbRange;
        private SeeSharpTools.JY.GUI.EasyButton btn_Check;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbx_ChannelsConfig;
        private System.Windows.Forms.NumericUpDown numSampleToAcq;
        private System.Windows.Forms.NumericUpDown numSampleRate;
        private System.Windows.Forms.ComboBox comboBox_coupling;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_impendance;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown_b;
        private System.Windows.Forms.NumericUpDown numericUpDown_a;

        public DradeNorAIConfigForm(string deviceName)
        {
            InitializeComponent();
            // The "as" cast yields null when the shared task has another type.
            _aITaskGlobalInfo = AITask.AITaskGlobalInfo.GetInstance(deviceName); _task = _aITaskGlobalInfo.AITask as Implement.SPDradeNorAITask;

            // Saved before cbMode.SelectedIndex is set below, because that assignment fires
            // cbMode_SelectedIndexChanged, which overwrites the task mode and IsFrame.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Also fires cbMode_SelectedIndexChanged, which applies the mode for the item at index
            // 2 to the task.
            cbMode.SelectedIndex = 2;
            comboBox_coupling.Items.Clear();
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(DradeNor.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;
            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(DradeNor.AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;
            cbRange.SelectedIndex = 0;

            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(DradeNor.AIAnalogTriggerCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(DradeNor.AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(DradeNor.AITriggerMode)));
            // Selecting index 0 fires comboBox_triggermode_SelectedIndexChanged, which disables
            // the pre-trigger box.
            comboBox_triggermode.SelectedIndex = 0;

            // Index 1 means the trigger is off; the change handler disables the trigger controls
            // to match.
            comboBox1_enabletrigger.SelectedIndex = 1;
        }

        private void DradeNorAIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value leaves the texts loaded from the form's resources.
            if (frmDeviceList.formlanguage == "Chinese")
                Localization.SetLang("zh-Hans", this, typeof(DradeNorAIConfigForm));
            else if (frmDeviceList.formlanguage == "English")
                Localization.SetLang("en", this, typeof(DradeNorAIConfigForm));
        }

        private void btn_Check_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Channels are parsed before anything on the task changes, so a parse exception
                // leaves the task configuration as it was.
                int[] channel = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                _task.AIRawTask.RemoveChannel(-1);

                // Each index selects a symmetric input range. For example, index 1 calls
                // AddChannel with -2 and 2, and index 2 calls it with -0.2 and 0.2.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        // Coupling and impedance are parsed case-insensitively from text that the
                        // constructor filled from the enum names.
                        _task.AIRawTask.AddChannel(channel, -10, 10, (DradeNor.AICoupling)Enum.Parse(typeof(DradeNor.AICoupling), comboBox_coupling.Text, true), (DradeNor.AIImpedance)Enum.Parse(typeof(DradeNor.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channel, -2, 2, (DradeNor.AICoupling)Enum.Parse(typeof(DradeNor.AICoupling), comboBox_coupling.Text, true), (DradeNor.AIImpedance)Enum.Parse(typeof(DradeNor.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channel, -0.2, 0.2, (DradeNor.AICoupling)Enum.Parse(typeof(DradeNor.AICoupling), comboBox_coupling.Text, true), (DradeNor.AIImpedance)Enum.Parse(typeof(DradeNor.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    default:
                        // Any other index leaves without closing the form and without applying the
                        // remaining settings.
                        return;

                }
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // "Frame" is not parsed as an AIMode name. It maps to Finite and sets IsFrame, the
                // same mapping cbMode_SelectedIndexChanged uses.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = DradeNor.AIMode.Finite;

                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    // This parse is case-sensitive, so the item text must match an AIMode name
                    // exactly or an exception is raised and caught below.
                    _task.AIRawTask.Mode = (DradeNor.AIMode)Enum.Parse(typeof(DradeNor.AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }

                // The designer limits this box to 20,000,000 through 200,000,000.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                // The designer caps the sample count at 1,000,000, so the int cast cannot
                // overflow.
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;
                // Set only after the channels, rate and sample count are in place.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channel;

                // Index 0 means the trigger is enabled. With index 1, the trigger type is set to
                // Immediate; the other Trigger settings keep their earlier values.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = DradeNor.AITriggerType.Analog;
                    // Trigger mode is parsed case-sensitively; source and condition below ignore
                    // case.
                    _task.AIRawTask.Trigger.Mode = (DradeNor.AITriggerMode)Enum.Parse(typeof(DradeNor.AITriggerMode), comboBox_triggermode.Text);
                    _task.AIRawTask.Trigger.Analog.Source = (DradeNor.AIAnalogTriggerSource)Enum.Parse(typeof(DradeNor.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Condition = (DradeNor.AIAnalogTriggerCondition)Enum.Parse(typeof(DradeNor.AIAnalogTriggerCondition), comboBox_windowTriggerCondition.Text, true);
                    _task.AIRawTask.Trigger.Analog.Level = (double)numericUpDown_threshold.Value;
                    // Only trigger-mode index 1 writes the pre-trigger count. For example, with
                    // 500 in the box, PreTriggerSamples becomes 500.
                    if (comboBox_triggermode.SelectedIndex == 1)
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = DradeNor.AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                // Settings written before the exception stay on the task. The form stays open so
                // the user can correct the input.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }
        private void btn_cancel_Click(object sender, System.EventArgs e)
        {
            // Only mode and frame flag need restoring, because the channel, rate and trigger
            // settings reach the task only through btn_Check_Click.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_windowTriggerCondition.Enabled = true;
                numericUpDown_threshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;

                // Even with the trigger enabled, the pre-trigger box is enabled only for
                // trigger-mode index 1, matching comboBox_triggermode_SelectedIndexChanged.
                if (comboBox_triggermode.SelectedIndex == 0)
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    // The box value is written to the task as soon as the trigger is turned on in
                    // mode index 1, not only on OK.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            else
            {
                // Disabling the group box also disables the controls inside it; the explicit lines
                // keep each control's own Enabled flag off.
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                comboBox_windowTriggerCondition.Enabled = false;
                numericUpDown_threshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;
                // The pre-trigger count is read when the mode changes. btn_Check_Click writes
                // PreTriggerSamples again on OK.
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
            }
            else
            {
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the one set in the constructor, so the
            // task mode follows the box while the form is open.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = DradeNor.AIMode.Finite;

                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (DradeNor.AIMode)Enum.Parse(typeof(DradeNor.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the shared task and its info are not owned by
            // this form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DradeNorAIConfigForm));
            this.groupBox1_triggerparam = new System.Windows.Forms.GroupBox();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_triggermode = new System.Windows.Forms.ComboBox();
            this.numericUpDown_threshold = new System.Windows.Forms.NumericUpDown();
            this.label_HighThreshold = new System.Windows.Forms.Label();
            this.numericUpDown_PreSamples = new System.Windows.Forms.NumericUpDown();
            this.comboBox_windowTriggerCondition = new System.Windows.Forms.ComboBox();
            this.label_PreSamples = new System.Windows.Forms.Label();
            this.label_windowTriggerCondition = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox1_enabletrigger = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbRange = new System.Windows.Forms.ComboBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new System.Windows.Forms.TextBox();
            this.numSampleToAcq = new System.Windows.Forms.NumericUpDown();
            this.numSampleRate = new System.Windows.Forms.NumericUpDown();
            this.comboBox_coupling = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_impendance = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDown_b = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_a = new System.Windows.Forms.NumericUpDown();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            this.groupBox1_triggerparam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_threshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1_triggerparam
            // 
            resources.ApplyResources(this.groupBox1_triggerparam, "groupBox1_triggerparam");
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggersource);
            this.groupBox1_triggerparam.Controls.Add(this.label12);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggermode);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_threshold);
            this.groupBox1_triggerparam.Controls.Add(this.label_HighThreshold);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_windowTriggerCondition);
            this.groupBox1_triggerparam.Controls.Add(this.label_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label_windowTriggerCondition);
            this.groupBox1_triggerparam.Controls.Add(this.label10);
            this.groupBox1_triggerparam.Name = "groupBox1_triggerparam";
            this.groupBox1_triggerparam.TabStop = false;
            // 
            // comboBox_triggersource
            // 
            resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
            this.comboBox_triggersource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggersource.FormattingEnabled = true;
            this.comboBox_triggersource.Name = "comboBox_triggersource";
            this.comboBox_triggersource.Tag = "ParaConfig";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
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
            // numericUpDown_threshold
            // 
            resources.ApplyResources(this.numericUpDown_threshold, "numericUpDown_threshold");
            this.numericUpDown_threshold.DecimalPlaces = 2;
            this.numericUpDown_threshold.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDown_threshold.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_threshold.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDown_threshold.Name = "numericUpDown_threshold";
            this.numericUpDown_threshold.Tag = "ParaConfig";
            this.numericUpDown_threshold.Value = new decimal(new int[] {
            30,
            0,
            0,
            65536});
            // 
            // label_HighThreshold
            // 
            resources.ApplyResources(this.label_HighThreshold, "label_HighThreshold");
            this.label_HighThreshold.Name = "label_HighThreshold";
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
            // comboBox_windowTriggerCondition
            // 
            resources.ApplyResources(this.comboBox_windowTriggerCondition, "comboBox_windowTriggerCondition");
            this.comboBox_windowTriggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_windowTriggerCondition.FormattingEnabled = true;
            this.comboBox_windowTriggerCondition.Name = "comboBox_windowTriggerCondition";
            this.comboBox_windowTriggerCondition.Tag = "ParaConfig";
            // 
            // label_PreSamples
            // 
            resources.ApplyResources(this.label_PreSamples, "label_PreSamples");
            this.label_PreSamples.Name = "label_PreSamples";
            // 
            // label_windowTriggerCondition
            // 
            resources.ApplyResources(this.label_windowTriggerCondition, "label_windowTriggerCondition");
            this.label_windowTriggerCondition.Name = "label_windowTriggerCondition";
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
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbRange
            // 
            resources.ApplyResources(this.cbRange, "cbRange");
            this.cbRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRange.FormattingEnabled = true;
            this.cbRange.Items.AddRange(new object[] {
            resources.GetString("cbRange.Items"),
            resources.GetString("cbRange.Items1"),
            resources.GetString("cbRange.Items2")});
            this.cbRange.Name = "cbRange";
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            1000000,
            0,
            0,
            0});
            this.numSampleToAcq.Name = "numSampleToAcq";
            this.numSampleToAcq.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            // 
            // numSampleRate
            // 
            resources.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[] {
            200000000,
            0,
            0,
            0});
            this.numSampleRate.Minimum = new decimal(new int[] {
            20000000,
            0,
            0,
            0});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] {
            20000000,
            0,
            0,
            0});
            // 
            // comboBox_coupling
            // 
            resources.ApplyResources(this.comboBox_coupling, "comboBox_coupling");
            this.comboBox_coupling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_coupling.FormattingEnabled = true;
            this.comboBox_coupling.Name = "comboBox_coupling";
            this.comboBox_coupling.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBox_impendance
            // 
            resources.ApplyResources(this.comboBox_impendance, "comboBox_impendance");
            this.comboBox_impendance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_impendance.FormattingEnabled = true;
            this.comboBox_impendance.Name = "comboBox_impendance";
            this.comboBox_impendance.Tag = "ParaConfig";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Color;
            this.btn_cancel.BorderColor = System.Drawing.Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1F;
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
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Color;
            this.btn_Check.BorderColor = System.Drawing.Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1F;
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
            // DradeNorAIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.comboBox_coupling);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox_impendance);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1_triggerparam);
            this.Controls.Add(this.comboBox1_enabletrigger);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbRange);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbx_ChannelsConfig);
            this.Controls.Add(this.numSampleToAcq);
            this.Controls.Add(this.numSampleRate);
            this.Name = "DradeNorAIConfigForm";
            this.Load += new System.EventHandler(this.DradeNorAIConfigForm_Load);
            this.groupBox1_triggerparam.ResumeLayout(false);
            this.groupBox1_triggerparam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_threshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
