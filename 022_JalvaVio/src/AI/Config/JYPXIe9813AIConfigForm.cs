/*
 * A Windows Forms dialog that edits the analog-input task held by the shared AITaskGlobalInfo for
 * one device name. The constructor takes that instance, saves the task's current mode and frame
 * flag, and fills the coupling, impedance and trigger lists from enum names so their text can be
 * parsed back later. The mode list writes to the task as soon as its selection changes. Check
 * reads every control into the task and closes. Cancel restores only the saved mode and frame
 * flag. Any exception during Check is shown in a message box, and the dialog stays open.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using JalvaVio.RunTime;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Works on shared state, not a private copy, so every write reaches the task that other
    /// holders of the same AITaskGlobalInfo use.
    /// </summary>
    public class JYPXIe9813AIConfigForm : Form
    {
        /// <summary>
        /// Null if the shared task is not an SPJYPXIe9813AITask, in which case the constructor
        /// throws on its next line.
        /// </summary>
        private SPJYPXIe9813AITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Captured before the constructor selects a mode, because that selection already
        /// overwrites the task's mode; Cancel writes it back.
        /// </summary>
        private ZALDARIX.AIMode _savedMode;
        private bool _savedIsFrame;
        /// <summary>
        /// Upper limit handed to ChannelParsing along with the channel text.
        /// </summary>
        private const int MaxSEChannelCount = 4;
        public JYPXIe9813AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // The shared task must be an SPJYPXIe9813AITask; the cast then gives access to
            // AIRawTask.
            _task = _aITaskGlobalInfo.AITask as SPJYPXIe9813AITask;
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Handlers are already wired by InitializeComponent, so this fires
            // cbMode_SelectedIndexChanged and writes the mode into the shared task right away.
            cbMode.SelectedIndex = 2;
            cbRange.SelectedIndex = 0;
            comboBox_coupling.Items.Clear();
            // Enum names are listed as they are, so Enum.Parse in btn_Check_Click can turn the
            // selected text back into the value.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;

            comboBox_Impedance.Items.Clear();
            comboBox_Impedance.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AIImpedance)));
            comboBox_Impedance.SelectedIndex = 1;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AITriggerMode)));
            // Index 0 fires comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-trigger sample box.
            comboBox_triggermode.SelectedIndex = 0;
            // Index 1 is the non-analog choice: its handler disables the trigger controls, and
            // btn_Check_Click then sets an Immediate trigger.
            comboBox1_enabletrigger.SelectedIndex = 1;

            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;

            comboBox_triggercomparator.Items.Clear();
            comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AIAnalogTriggerComparator)));
            comboBox_triggercomparator.SelectedIndex = 0;

            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(ZALDARIX.AIAnalogTriggerEdge)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;
        }

        /// <summary>
        /// Any formlanguage other than "Chinese" or "English" leaves the texts loaded from
        /// resources by InitializeComponent.
        /// </summary>
        private void JYPXIe9813AIConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe9813AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe9813AIConfigForm));
            }
        }

        /// <summary>
        /// Writes to the task in a fixed order: channels, A/B, mode, rate, sample count, ready
        /// flag, channel list, trigger. Steps finished before an exception stay written, because
        /// the catch only reports it.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int maxChannelCount = 0;
                maxChannelCount = MaxSEChannelCount;
                int[] channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, maxChannelCount);

                // Runs only after ChannelParsing has returned, so malformed channel text throws
                // before the task's channels are changed.
                _task.AIRawTask.RemoveChannel(-1);
                // Index maps to a symmetric range: 0 is ±10, 1 is ±5, 2 is ±1, 3 is ±0.5. An index not listed
                // returns here, before mode, rate, count and trigger are written, and the dialog
                // stays open.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        // Coupling is parsed ignoring case and impedance is parsed with case; both
                        // texts come from the enum names loaded in the constructor, so they match.
                        _task.AIRawTask.AddChannel(channels, -10, 10, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -5, 5, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channels, -1, 1, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channels, -0.5, 0.5, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    default:
                        return;
                }

                // numericUpDown_a starts at 1 and numericUpDown_b at 0; both allow values from
                // -100,000,000 to 100,000,000.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // config MeasurementMode
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = ZALDARIX.AIMode.MultiSample;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (ZALDARIX.AIMode)Enum.Parse(typeof(ZALDARIX.AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                // config SampleRate     
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                // config SamplesToAcquire attribute
                _task.AIRawTask.SamplesToAcquire = (ulong)numSampleToAcq.Value;
                // Set before the trigger block, so a trigger parse failure still leaves IsDaqReady
                // true and Channels set to the new list.
                _aITaskGlobalInfo.IsDaqReady = true;

                _aITaskGlobalInfo.Channels = channels;

                // Only index 0 configures an analog trigger; every other index gives an Immediate
                // trigger.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = ZALDARIX.AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (ZALDARIX.AITriggerMode)Enum.Parse(typeof(ZALDARIX.AITriggerMode), comboBox_triggermode.Text);

                    _task.AIRawTask.Trigger.Analog.Source = (ZALDARIX.AIAnalogTriggerSource)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (ZALDARIX.AIAnalogTriggerComparator)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // Edge uses the high-threshold box as its single threshold. Hysteresis uses
                    // both boxes plus the slope. Any other comparator falls through to the window
                    // branch.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == ZALDARIX.AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (ZALDARIX.AIAnalogTriggerEdge)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)this.numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == ZALDARIX.AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (ZALDARIX.AIAnalogTriggerEdge)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (ZALDARIX.AIAnalogWindowCondition)Enum.Parse(typeof(ZALDARIX.AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = ZALDARIX.AITriggerType.Immediate;
                }
                // This check sits outside the trigger-enable branch, so pre-trigger samples are
                // written whenever trigger mode index 1 is selected, with an Immediate trigger as
                // well.
                if (comboBox_triggermode.SelectedIndex == 1)
                {
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            catch (Exception ex)
            {
                // The return skips Close, so the user can correct the input and press Check again.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Only mode and frame flag are undone; channels, rate, trigger and ready flag written by
        /// an earlier failed Check stay on the task.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }
        /// <summary>
        /// Index 0 enables the trigger controls. The pre-trigger box is enabled only for trigger
        /// mode index 1, and its value is pushed to the task at once, before Check.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_triggersource.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_LowThreshold.Enabled = true;
                //enable or disable pre samples
                numericUpDown_PreSamples.Enabled = true;
                if (comboBox_triggermode.SelectedIndex == 0)
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            else
            {
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                comboBox_triggersource.Enabled = false;
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_LowThreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }
        /// <summary>
        /// Mirrors the pre-trigger rule in the enable handler but ignores whether the trigger is
        /// enabled. It also fires from the constructor.
        /// </summary>
        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;
            }
            else
            {
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// Writes straight to the shared task on every selection change; Cancel restores the mode
        /// saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mapping as in btn_Check_Click. It also runs when the constructor selects index
            // 2, which is why the saved values are read first.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = ZALDARIX.AIMode.MultiSample;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (ZALDARIX.AIMode)Enum.Parse(typeof(ZALDARIX.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }

        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for that.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and reads their layout and item texts from the form's resources, so
        /// range and mode entries come from there. It also wires the handlers for mode, trigger
        /// enable, trigger mode, both buttons and Load. Threshold boxes span -10 to 10 in steps of
        /// 0.01, with the high threshold starting at 3.0. The sample rate spans 2,000 to 20,000,000
        /// and starts at 10,000,000. The sample count allows up to 8,000,000 and starts at
        /// 1,000,000.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JYPXIe9813AIConfigForm));
            this.groupBox1_triggerparam = new GroupBox();
            this.comboBox_triggercomparator = new ComboBox();
            this.label13 = new Label();
            this.comboBox_windowTriggerCondition = new ComboBox();
            this.numericUpDown_highthreshold = new NumericUpDown();
            this.label_windowTriggerCondition = new Label();
            this.label7 = new Label();
            this.label_LowThreshold = new Label();
            this.numericUpDown_LowThreshold = new NumericUpDown();
            this.comboBox_analogTriggerEdge = new ComboBox();
            this.label_triggerEdge = new Label();
            this.comboBox_triggersource = new ComboBox();
            this.label12 = new Label();
            this.comboBox_triggermode = new ComboBox();
            this.numericUpDown_PreSamples = new NumericUpDown();
            this.label_PreSamples = new Label();
            this.label10 = new Label();
            this.comboBox1_enabletrigger = new ComboBox();
            this.label11 = new Label();
            this.label8 = new Label();
            this.cbRange = new ComboBox();
            this.cbMode = new ComboBox();
            this.label6 = new Label();
            this.label2 = new Label();
            this.label5 = new Label();
            this.label1 = new Label();
            this.tbx_ChannelsConfig = new TextBox();
            this.numSampleToAcq = new NumericUpDown();
            this.numSampleRate = new NumericUpDown();
            this.comboBox_Impedance = new ComboBox();
            this.label3 = new Label();
            this.comboBox_coupling = new ComboBox();
            this.label4 = new Label();
            this.label9 = new Label();
            this.label14 = new Label();
            this.numericUpDown_b = new NumericUpDown();
            this.numericUpDown_a = new NumericUpDown();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            this.groupBox1_triggerparam.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDown_highthreshold)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_LowThreshold)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_PreSamples)).BeginInit();
            ((ISupportInitialize)(this.numSampleToAcq)).BeginInit();
            ((ISupportInitialize)(this.numSampleRate)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_b)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown_a)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1_triggerparam
            // 
            resources.ApplyResources(this.groupBox1_triggerparam, "groupBox1_triggerparam");
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggercomparator);
            this.groupBox1_triggerparam.Controls.Add(this.label13);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_windowTriggerCondition);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_highthreshold);
            this.groupBox1_triggerparam.Controls.Add(this.label_windowTriggerCondition);
            this.groupBox1_triggerparam.Controls.Add(this.label7);
            this.groupBox1_triggerparam.Controls.Add(this.label_LowThreshold);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_LowThreshold);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_analogTriggerEdge);
            this.groupBox1_triggerparam.Controls.Add(this.label_triggerEdge);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggersource);
            this.groupBox1_triggerparam.Controls.Add(this.label12);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggermode);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label10);
            this.groupBox1_triggerparam.Name = "groupBox1_triggerparam";
            this.groupBox1_triggerparam.TabStop = false;
            // 
            // comboBox_triggercomparator
            // 
            resources.ApplyResources(this.comboBox_triggercomparator, "comboBox_triggercomparator");
            this.comboBox_triggercomparator.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_triggercomparator.FormattingEnabled = true;
            this.comboBox_triggercomparator.Name = "comboBox_triggercomparator";
            this.comboBox_triggercomparator.Tag = "ParaConfig";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // comboBox_windowTriggerCondition
            // 
            resources.ApplyResources(this.comboBox_windowTriggerCondition, "comboBox_windowTriggerCondition");
            this.comboBox_windowTriggerCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_windowTriggerCondition.FormattingEnabled = true;
            this.comboBox_windowTriggerCondition.Name = "comboBox_windowTriggerCondition";
            this.comboBox_windowTriggerCondition.Tag = "ParaConfig";
            // 
            // numericUpDown_highthreshold
            // 
            resources.ApplyResources(this.numericUpDown_highthreshold, "numericUpDown_highthreshold");
            this.numericUpDown_highthreshold.DecimalPlaces = 2;
            this.numericUpDown_highthreshold.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numericUpDown_highthreshold.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_highthreshold.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.numericUpDown_highthreshold.Name = "numericUpDown_highthreshold";
            this.numericUpDown_highthreshold.Tag = "ParaConfig";
            this.numericUpDown_highthreshold.Value = new decimal(new int[] { 30, 0, 0, 65536 });
            // 
            // label_windowTriggerCondition
            // 
            resources.ApplyResources(this.label_windowTriggerCondition, "label_windowTriggerCondition");
            this.label_windowTriggerCondition.Name = "label_windowTriggerCondition";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label_LowThreshold
            // 
            resources.ApplyResources(this.label_LowThreshold, "label_LowThreshold");
            this.label_LowThreshold.Name = "label_LowThreshold";
            // 
            // numericUpDown_LowThreshold
            // 
            resources.ApplyResources(this.numericUpDown_LowThreshold, "numericUpDown_LowThreshold");
            this.numericUpDown_LowThreshold.DecimalPlaces = 2;
            this.numericUpDown_LowThreshold.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.numericUpDown_LowThreshold.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_LowThreshold.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.numericUpDown_LowThreshold.Name = "numericUpDown_LowThreshold";
            this.numericUpDown_LowThreshold.Tag = "ParaConfig";
            // 
            // comboBox_analogTriggerEdge
            // 
            resources.ApplyResources(this.comboBox_analogTriggerEdge, "comboBox_analogTriggerEdge");
            this.comboBox_analogTriggerEdge.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_analogTriggerEdge.FormattingEnabled = true;
            this.comboBox_analogTriggerEdge.Name = "comboBox_analogTriggerEdge";
            this.comboBox_analogTriggerEdge.Tag = "ParaConfig";
            // 
            // label_triggerEdge
            // 
            resources.ApplyResources(this.label_triggerEdge, "label_triggerEdge");
            this.label_triggerEdge.Name = "label_triggerEdge";
            // 
            // comboBox_triggersource
            // 
            resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
            this.comboBox_triggersource.DropDownStyle = ComboBoxStyle.DropDownList;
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
            this.comboBox_triggermode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_triggermode.FormattingEnabled = true;
            this.comboBox_triggermode.Name = "comboBox_triggermode";
            this.comboBox_triggermode.Tag = "ParaConfig";
            this.comboBox_triggermode.SelectedIndexChanged += new EventHandler(this.comboBox_triggermode_SelectedIndexChanged);
            // 
            // numericUpDown_PreSamples
            // 
            resources.ApplyResources(this.numericUpDown_PreSamples, "numericUpDown_PreSamples");
            this.numericUpDown_PreSamples.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.numericUpDown_PreSamples.Name = "numericUpDown_PreSamples";
            this.numericUpDown_PreSamples.Tag = "ParaConfig";
            // 
            // label_PreSamples
            // 
            resources.ApplyResources(this.label_PreSamples, "label_PreSamples");
            this.label_PreSamples.Name = "label_PreSamples";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // comboBox1_enabletrigger
            // 
            resources.ApplyResources(this.comboBox1_enabletrigger, "comboBox1_enabletrigger");
            this.comboBox1_enabletrigger.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1_enabletrigger.FormattingEnabled = true;
            this.comboBox1_enabletrigger.Items.AddRange(new object[] {
            resources.GetString("comboBox1_enabletrigger.Items"),
            resources.GetString("comboBox1_enabletrigger.Items1")});
            this.comboBox1_enabletrigger.Name = "comboBox1_enabletrigger";
            this.comboBox1_enabletrigger.Tag = "ParaConfig";
            this.comboBox1_enabletrigger.SelectedIndexChanged += new EventHandler(this.comboBox1_enabletrigger_SelectedIndexChanged);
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
            this.cbRange.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRange.FormattingEnabled = true;
            this.cbRange.Items.AddRange(new object[] {
            resources.GetString("cbRange.Items"),
            resources.GetString("cbRange.Items1"),
            resources.GetString("cbRange.Items2"),
            resources.GetString("cbRange.Items3")});
            this.cbRange.Name = "cbRange";
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1"),
            resources.GetString("cbMode.Items2")});
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new EventHandler(this.cbMode_SelectedIndexChanged);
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
            this.numSampleToAcq.Maximum = new decimal(new int[] { 8000000, 0, 0, 0 });
            this.numSampleToAcq.Name = "numSampleToAcq";
            this.numSampleToAcq.Value = new decimal(new int[] { 1000000, 0, 0, 0 });
            // 
            // numSampleRate
            // 
            resources.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[] { 20000000, 0, 0, 0 });
            this.numSampleRate.Minimum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] { 10000000, 0, 0, 0 });
            // 
            // comboBox_Impedance
            // 
            resources.ApplyResources(this.comboBox_Impedance, "comboBox_Impedance");
            this.comboBox_Impedance.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Impedance.FormattingEnabled = true;
            this.comboBox_Impedance.Name = "comboBox_Impedance";
            this.comboBox_Impedance.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBox_coupling
            // 
            resources.ApplyResources(this.comboBox_coupling, "comboBox_coupling");
            this.comboBox_coupling.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_coupling.FormattingEnabled = true;
            this.comboBox_coupling.Name = "comboBox_coupling";
            this.comboBox_coupling.Tag = "ParaConfig";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // numericUpDown_b
            // 
            resources.ApplyResources(this.numericUpDown_b, "numericUpDown_b");
            this.numericUpDown_b.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.numericUpDown_b.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
            this.numericUpDown_b.Name = "numericUpDown_b";
            // 
            // numericUpDown_a
            // 
            resources.ApplyResources(this.numericUpDown_a, "numericUpDown_a");
            this.numericUpDown_a.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            this.numericUpDown_a.Minimum = new decimal(new int[] { 100000000, 0, 0, -2147483648 });
            this.numericUpDown_a.Name = "numericUpDown_a";
            this.numericUpDown_a.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = SystemColors.Control;
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_cancel.BorderColor = Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1;
            this.btn_cancel.ButtonColor = Color.FromArgb(154, 180, 205);
            this.btn_cancel.ButtonColor2 = Color.Silver;
            this.btn_cancel.ButtonImage = (Image)resources.GetObject("btn_cancel.ButtonImage");
            this.btn_cancel.DialogResult = DialogResult.Cancel;
            this.btn_cancel.ImageSize = new Size(24, 24);
            this.btn_cancel.ImageStretch = false;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_cancel.Shadow = true;
            this.btn_cancel.ThreeDimensional = false;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // btn_Check
            // 
            resources.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = SystemColors.Control;
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_Check.BorderColor = Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1;
            this.btn_Check.ButtonColor = Color.FromArgb(154, 180, 205);
            this.btn_Check.ButtonColor2 = Color.Silver;
            this.btn_Check.ButtonImage = (Image)resources.GetObject("btn_Check.ButtonImage");
            this.btn_Check.ImageSize = new Size(24, 24);
            this.btn_Check.ImageStretch = false;
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_Check.Shadow = true;
            this.btn_Check.ThreeDimensional = false;
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new EventHandler(this.btn_Check_Click);
            // 
            // JYPXIe9813AIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.comboBox_coupling);
            this.Controls.Add(this.comboBox_Impedance);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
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
            this.Name = "JYPXIe9813AIConfigForm";
            this.Load += new EventHandler(this.JYPXIe9813AIConfigForm_Load);
            this.groupBox1_triggerparam.ResumeLayout(false);
            this.groupBox1_triggerparam.PerformLayout();
            ((ISupportInitialize)(this.numericUpDown_highthreshold)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_LowThreshold)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_PreSamples)).EndInit();
            ((ISupportInitialize)(this.numSampleToAcq)).EndInit();
            ((ISupportInitialize)(this.numSampleRate)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_b)).EndInit();
            ((ISupportInitialize)(this.numericUpDown_a)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Created in InitializeComponent; btn_Check_Click reads the values of these controls when
        /// Check is pressed.
        /// </summary>
        private GroupBox groupBox1_triggerparam;
        private ComboBox comboBox_analogTriggerEdge;
        private Label label_triggerEdge;
        private ComboBox comboBox_triggersource;
        private Label label12;
        private ComboBox comboBox_triggermode;
        private NumericUpDown numericUpDown_PreSamples;
        private Label label_PreSamples;
        private Label label10;
        private ComboBox comboBox1_enabletrigger;
        private Label label11;
        private SeeSharpTools.JY.GUI.EasyButton btn_cancel;
        private Label label8;
        private ComboBox cbRange;
        private SeeSharpTools.JY.GUI.EasyButton btn_Check;
        private ComboBox cbMode;
        private Label label6;
        private Label label2;
        private Label label5;
        private Label label1;
        private TextBox tbx_ChannelsConfig;
        private NumericUpDown numSampleToAcq;
        private NumericUpDown numSampleRate;
        private ComboBox comboBox_Impedance;
        private Label label3;
        private ComboBox comboBox_windowTriggerCondition;
        private NumericUpDown numericUpDown_highthreshold;
        private Label label_windowTriggerCondition;
        private Label label7;
        private Label label_LowThreshold;
        private NumericUpDown numericUpDown_LowThreshold;
        private ComboBox comboBox_triggercomparator;
        private Label label13;
        private ComboBox comboBox_coupling;
        private Label label4;
        private Label label9;
        private Label label14;
        private NumericUpDown numericUpDown_b;
        private NumericUpDown numericUpDown_a;
    }
}
