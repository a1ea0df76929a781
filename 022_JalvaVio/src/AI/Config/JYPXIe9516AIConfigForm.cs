/*
 * A dialog that edits the analog-input settings of a shared task, looked up by device name. The
 * constructor fills each enum-backed combo from the enum names and picks the defaults, and Load
 * switches the form language. OK parses the channel text, sets up the channels, writes the range,
 * coupling, IEPE, mode, rate, sample count, A/B values and trigger settings onto the task and
 * global info, then closes. The mode, and in some cases pre-trigger samples, are written as soon
 * as a selection changes. Cancel puts back only the mode and frame flag captured at construction.
 */
using ZENDEREX;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace JalvaVio.AI.Config
{
    public partial class JYPXIe9516AIConfigForm : Form
    {
        /// <summary>
        /// Upper limit passed to the channel parser along with the text typed in the channel box.
        /// </summary>
        private const int MaxChannelCount = 16;
        private SPJYPXIe9516AITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        private AIMode _savedMode;
        private bool _savedIsFrame;

        public JYPXIe9516AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as SPJYPXIe9516AITask;
            // The mode and frame flag are captured before any selection is set below, because
            // setting cbMode fires its handler, which writes to the task straight away.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Fires cbMode_SelectedIndexChanged, so the task mode is already overwritten while the
            // dialog opens; Cancel relies on the values saved just above.
            cbMode.SelectedIndex = 2;

            comboBox_coupling.Items.Clear();
            comboBox_coupling.Items.AddRange(System.Enum.GetNames(typeof(Coupling)));
            comboBox_coupling.SelectedIndex = 0;
            comboBox_enableIEPE.SelectedIndex = 1;


            cbRange.SelectedIndex = 0;
            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(System.Enum.GetNames(typeof(AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(System.Enum.GetNames(typeof(AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(System.Enum.GetNames(typeof(AIAnalogTriggerEdge)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;

            comboBox_triggercomparator.Items.Clear();
            comboBox_triggercomparator.Items.AddRange(System.Enum.GetNames(typeof(AIAnalogTriggerComparator)));
            comboBox_triggercomparator.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(System.Enum.GetNames(typeof(AITriggerMode)));
            comboBox_triggermode.SelectedIndex = 0;
            // Index 1 fires the enable-trigger handler, which disables the trigger group and its
            // controls on open.
            comboBox1_enabletrigger.SelectedIndex = 1;
        }
        private void JYPXIe9516AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value leaves the resource defaults loaded by InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe9516AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe9516AIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
            {
            try
            {
                // If parsing throws, the catch below shows the message and the task has not yet
                // been changed.
                int[] channelsToAdd = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                _task.AIRawTask.RemoveChannel(-1);
                bool IEPE;
                // Index 0 of the IEPE combo means enabled; any other index means disabled.
                if (comboBox_enableIEPE.SelectedIndex == 0)
                {
                    IEPE = true;
                }
                else
                {
                    IEPE = false;
                }
                // Each range index gives symmetric limits that double per step: 0 gives ±0.3125 V,
                // 1 gives ±0.625, up to 5 giving ±10. Coupling text is parsed ignoring case.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channelsToAdd, -0.3125, 0.3125, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channelsToAdd, -0.625, 0.625, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channelsToAdd, -1.25, 1.25, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channelsToAdd, -2.5, 2.5, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    case 4:
                        _task.AIRawTask.AddChannel(channelsToAdd, -5, 5, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    case 5:
                        _task.AIRawTask.AddChannel(channelsToAdd, -10, 10, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), IEPE);
                        break;
                    default:
                        // Returns without a message and without closing; nothing after the switch
                        // is written.
                        return;
                }
                // Both controls have no decimal places, so A and B arrive as whole numbers in
                // ±100,000,000. A defaults to 1 and B to 0.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // "Frame" is not an AIMode value. It runs the task in Continuous mode and sets
                // IsFrame instead. Any other entry must exactly match an AIMode member name,
                // because this Parse call is case-sensitive.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Continuous;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                // The control limits cap the rate at 256,000 and the sample count at 128,000. Both
                // can be 0, since no minimum is set.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;

                // Set before the trigger block, so an exception thrown there leaves this flag true
                // while the dialog stays open.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channelsToAdd;

                // Index 0 of the enable combo turns on the analog trigger; anything else selects
                // immediate start.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are only written when trigger mode index 1 is chosen;
                    // otherwise the task keeps its previous value.
                    if (comboBox_triggermode.SelectedIndex == 1)
                    {
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    }
                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // Only the settings group for the chosen comparator is written. Edge uses
                    // just the high threshold and the edge. Window ignores the edge combo.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        // Hysteresis uses the edge combo and both thresholds. Each threshold lies
                        // in ±10 with two decimals and a step of 0.01; high defaults to 3.00 and
                        // low to 0.
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (AIAnalogWindowCondition)Enum.Parse(typeof(AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediately;
                }
            }
            catch (Exception ex)
            {
                // Returning here keeps the dialog open, so the user can correct the input and
                // press OK again.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only these two values are rolled back. Pre-trigger samples written by the selection
            // handlers stay on the task.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        /// <summary>
        /// Index 0 enables the trigger settings. The else branch disables each child control on its
        /// own, so enabling the group alone would leave them greyed out; each one is therefore
        /// switched back on here.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_windowTriggerCondition.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_LowThreshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;
                // Trigger mode index 0 has no use for pre-trigger samples, so that box stays
                // disabled. Any other index enables it.
                if (comboBox_triggermode.SelectedIndex == 0)
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    // Pre-trigger samples are copied to the task when a selection changes and
                    // again by the OK handler. The 0 to 10,000,000 range of the control always
                    // fits in a uint.
                    this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                }
                return;
            }
            else
            {
                this.groupBox1_triggerparam.Enabled = false;
                this.comboBox_triggermode.Enabled = false;
                this.comboBox_windowTriggerCondition.Enabled = false;
                this.numericUpDown_highthreshold.Enabled = false;
                this.numericUpDown_LowThreshold.Enabled = false;
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// Index 1 enables the pre-trigger box and copies its current value to the task at once.
        /// Other indexes only disable the box and leave the task value unchanged.
        /// </summary>
        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox_triggermode.SelectedIndex == 1)
            {
                this.numericUpDown_PreSamples.Enabled = true;
                this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
            }
            else
            {
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The selected mode goes to the shared task as soon as the selection changes; Cancel
        /// restores the mode saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = AIMode.Continuous;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                // Unlike the OK handler, no try/catch wraps this call. Any combo text other than
                // "Frame" must parse as an AIMode name.
                _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
