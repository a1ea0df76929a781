/*
 * Edits the analog-input setup of one device's shared acquisition task through a modal dialog. The
 * constructor looks up the device's AITaskGlobalInfo, saves the task's current mode and frame
 * flag, and fills the enum-backed combo boxes with enum names so that their Text can go straight
 * to Enum.Parse later. Choosing a mode writes it to the task at once, which is why Cancel puts the
 * two saved values back. OK reads the controls, rebuilds the channel list, sets range, impedance,
 * mode, rate, sample count, scale factors and trigger, marks the device ready and closes; an
 * exception keeps the dialog open and shows its message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.GUI;
using JYPCIe69814;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AI.Config
{
    public class JYPCIe9814AIConfigForm : Form
    {
        /// <summary>
        /// The task and the per-device shared settings this dialog writes into; both come from the
        /// device name passed to the constructor.
        /// </summary>
        SPJYPCIe9814AITask _task;
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were before the dialog changed anything; Cancel restores
        /// them.
        /// </summary>
        JYPCIe69814.AIMode _savedMode;
        bool _savedIsFrame;

        const int MaxSEChannelCount = 4;

        public JYPCIe9814AIConfigForm(string deviceName)
        {
            InitializeComponent();

            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as SPJYPCIe9814AITask;

            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Setting SelectedIndex raises SelectedIndexChanged, so this line already writes a
            // mode to the task, and the saved values must be taken before it.
            cbMode.SelectedIndex = 2;
            cbRange.SelectedIndex = 0;
            comboBox_Impedance.Items.Clear();
            // Each item's text is an enum name, which is what btn_Check_Click parses back; index 1
            // selects the second declared impedance.
            comboBox_Impedance.Items.AddRange(Enum.GetNames(typeof(JYPCIe69814.AIImpedance)));
            comboBox_Impedance.SelectedIndex = 1;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JYPCIe69814.AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(JYPCIe69814.AIAnalogTriggerCondition)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JYPCIe69814.AITriggerMode)));
            // Trigger mode is set before the enable choice, so the enable handler sees index 0 and
            // leaves the pre-trigger box disabled; index 1 on the enable box means trigger off and
            // disables the whole trigger group.
            comboBox_triggermode.SelectedIndex = 0;

            comboBox1_enabletrigger.SelectedIndex = 1;
        }

        /// <summary>
        /// Picks the UI culture from the device list's language setting; any other value leaves the
        /// resources as the designer loaded them.
        /// </summary>
        private void JYPCIe9814AIConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe9814AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPCIe9814AIConfigForm));
            }
        }

        /// <summary>
        /// Applies the controls to the task in a single pass. Steps run in order, so a parse
        /// failure partway through leaves the earlier settings already written; the catch shows the
        /// message and returns without closing.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int MaxChannel = 0;
                MaxChannel = 4;
                // The channel text is parsed against a limit of 4 channels into an index array,
                // which is also stored in the shared info further down.
                int[] ChannelsList = JalvaVio.Device.DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, MaxChannel);
                //2、添加通道
                _task.AIRawTask.RemoveChannel(-1);//清除上一次的通道列表
                // Range index maps to a symmetric input range: 0 to ±10, 1 to ±5, 2 to ±1 and 3 to
                // ±0.5, so this order must match the cbRange items in the resources. Any other
                // index, such as -1 with nothing selected, returns without closing the dialog.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(ChannelsList, -10, 10, (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_Impedance.Text));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(ChannelsList, -5, 5, (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_Impedance.Text));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(ChannelsList, -1, 1, (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_Impedance.Text));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(ChannelsList, -0.5, 0.5, (AIImpedance)Enum.Parse(typeof(AIImpedance), this.comboBox_Impedance.Text));
                        break;
                    default: return;
                }
                // The scale factors A and B are kept in the shared info, not on the card task.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // "Frame" is not parsed as an AIMode. The card runs in Finite mode and IsFrame
                // records the choice. Keep this in step with cbMode_SelectedIndexChanged.
                if (this.cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = JYPCIe69814.AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (JYPCIe69814.AIMode)Enum.Parse(typeof(JYPCIe69814.AIMode), this.cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;
                // The device is marked ready once mode, rate and sample count are set.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = ChannelsList;
                // Index 0 of the enable box means trigger on; source, condition and level come
                // from the trigger group, and source and condition are parsed case-insensitively.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = JYPCIe69814.AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (JYPCIe69814.AITriggerMode)(Enum.Parse(typeof(JYPCIe69814.AITriggerMode), comboBox_triggermode.Text));
                    _task.AIRawTask.Trigger.Analog.Source = (JYPCIe69814.AIAnalogTriggerSource)Enum.Parse(typeof(JYPCIe69814.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Condition = (JYPCIe69814.AIAnalogTriggerCondition)Enum.Parse(typeof(JYPCIe69814.AIAnalogTriggerCondition), comboBox_analogTriggerEdge.Text, true);
                    _task.AIRawTask.Trigger.Analog.Level = (double)numericUpDown_threshold.Value;
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = JYPCIe69814.AITriggerType.Immediate;
                }
                // Pre-trigger samples are written only for trigger mode index 1, the same index
                // that enables their box; in any other mode the task keeps its previous value.
                if (comboBox_triggermode.SelectedIndex == 1)
                {
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }


        /// <summary>
        /// Puts back the mode and frame flag captured in the constructor, which undoes what
        /// cbMode_SelectedIndexChanged wrote while the dialog was open.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        /// <summary>
        /// Enables the trigger controls only for index 0; disabling the group box also disables
        /// every control inside it.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox1_enabletrigger.SelectedIndex == 0)
            {
                this.groupBox1_triggerparam.Enabled = true;

                comboBox_triggermode.Enabled = true;
                comboBox_triggersource.Enabled = true;
                comboBox_analogTriggerEdge.Enabled = true;
                numericUpDown_threshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;

                // The pre-trigger count is editable only for trigger mode index 1, and in that
                // case its current value is written to the task right away.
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
                this.groupBox1_triggerparam.Enabled = false;

                comboBox_triggermode.Enabled = false;
                comboBox_triggersource.Enabled = false;
                comboBox_analogTriggerEdge.Enabled = false;
                numericUpDown_threshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the pre-trigger box in step with the trigger mode, using the same index 1 test
        /// that OK uses.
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

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs on every selection, including the one made in the constructor; Cancel
            // restores the mode saved when the dialog opened.
            if (this.cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = JYPCIe69814.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                // Any item other than Frame must spell an AIMode name exactly, because Enum.Parse
                // here is case-sensitive and throws out of this handler on a mismatch.
                _task.AIRawTask.Mode = (JYPCIe69814.AIMode)Enum.Parse(typeof(JYPCIe69814.AIMode), this.cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Texts, positions and the mode, range and enable-trigger item lists come
        /// from the form's resources, so their order sets the indexes that the handlers test.
        /// Decimal literals use the four-int bit form: the threshold steps by 0.01 (scale 2 in the
        /// flags) between -10 and 10 and starts at 3.0 (30 with scale 1). Sample rate tops out at
        /// 80,000,000 and starts at 10,000,000, and samples to acquire tops out at 8,000,000. A and
        /// B span ±100,000,000, and A starts at 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPCIe9814AIConfigForm));
            this.groupBox1_triggerparam = new System.Windows.Forms.GroupBox();
            this.comboBox_analogTriggerEdge = new System.Windows.Forms.ComboBox();
            this.label_triggerEdge = new System.Windows.Forms.Label();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_triggermode = new System.Windows.Forms.ComboBox();
            this.numericUpDown_threshold = new System.Windows.Forms.NumericUpDown();
            this.label_HighThreshold = new System.Windows.Forms.Label();
            this.numericUpDown_PreSamples = new System.Windows.Forms.NumericUpDown();
            this.label_PreSamples = new System.Windows.Forms.Label();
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
            this.comboBox_Impedance = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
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
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_analogTriggerEdge);
            this.groupBox1_triggerparam.Controls.Add(this.label_triggerEdge);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggersource);
            this.groupBox1_triggerparam.Controls.Add(this.label12);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggermode);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_threshold);
            this.groupBox1_triggerparam.Controls.Add(this.label_HighThreshold);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label10);
            this.groupBox1_triggerparam.Name = "groupBox1_triggerparam";
            this.groupBox1_triggerparam.TabStop = false;
            // 
            // comboBox_analogTriggerEdge
            // 
            resources.ApplyResources(this.comboBox_analogTriggerEdge, "comboBox_analogTriggerEdge");
            this.comboBox_analogTriggerEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            resources.GetString("cbRange.Items2"),
            resources.GetString("cbRange.Items3")});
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
            8000000,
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
            80000000,
            0,
            0,
            0});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            // 
            // comboBox_Impedance
            // 
            resources.ApplyResources(this.comboBox_Impedance, "comboBox_Impedance");
            this.comboBox_Impedance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Impedance.FormattingEnabled = true;
            this.comboBox_Impedance.Name = "comboBox_Impedance";
            this.comboBox_Impedance.Tag = "ParaConfig";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // JYPCIe9814AIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.comboBox_Impedance);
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
            this.Name = "JYPCIe9814AIConfigForm";
            this.Load += new System.EventHandler(this.JYPCIe9814AIConfigForm_Load);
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

        /// <summary>
        /// Controls built in InitializeComponent; the ones tagged ParaConfig are the impedance,
        /// trigger-enable and trigger-parameter controls.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1_triggerparam;
        private System.Windows.Forms.ComboBox comboBox_analogTriggerEdge;
        private System.Windows.Forms.Label label_triggerEdge;
        private System.Windows.Forms.ComboBox comboBox_triggersource;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_triggermode;
        private System.Windows.Forms.NumericUpDown numericUpDown_threshold;
        private System.Windows.Forms.Label label_HighThreshold;
        private System.Windows.Forms.NumericUpDown numericUpDown_PreSamples;
        private System.Windows.Forms.Label label_PreSamples;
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
        private System.Windows.Forms.ComboBox comboBox_Impedance;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDown_b;
        private System.Windows.Forms.NumericUpDown numericUpDown_a;
    }
}
