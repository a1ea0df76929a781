/*
 * Lets the user edit the acquisition settings of the analog input task shared under one device
 * name, and writes them into that task. The constructor looks up the device's AITaskGlobalInfo,
 * saves the task's mode and frame flag, and fills the drop-downs with JY9810 enum names so the
 * chosen text can go back through Enum.Parse. The selection handlers switch controls on or off,
 * and some of them write to the task at once. btn_Check_Click writes channels, scaling, mode,
 * rate, sample count and trigger settings, and closes only if no step throws. Cancel puts back the
 * saved mode and frame flag.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    public partial class JYPXIe9817HAIConfigForm : Form
    {
        /// <summary>
        /// Upper bound handed to DeviceUltility.ChannelParsing when the channel text box is read.
        /// </summary>
        private const int MaxChannelCount = 4;
        private SPJYPXIe9817HAITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were when the dialog opened, captured before any handler can
        /// change them; btn_cancel_Click writes them back.
        /// </summary>
        private JY9810.AIMode _savedMode;
        private bool _savedIsFrame;

        public JYPXIe9817HAIConfigForm(String deviceName)
        {
            InitializeComponent();
            this._aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // Precondition: the shared AITask must be an SPJYPXIe9817HAITask; otherwise the as
            // cast yields null and reading Mode on the next line throws.
            this._task = this._aITaskGlobalInfo.AITask as SPJYPXIe9817HAITask;


            // Must run before cbMode.SelectedIndex is set, because that assignment raises
            // cbMode_SelectedIndexChanged, which overwrites the task's mode and IsFrame.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;

            comboBox_coupling.Items.Clear();
            // Items are the enum's own names, so the same text parses back in btn_Check_Click with
            // ignoreCase set.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(JY9810.AICoupling)).ToArray());
            comboBox_coupling.SelectedIndex = 0;

            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(JY9810.AIImpedance)).ToArray());
            comboBox_impendance.SelectedIndex = 0;
            this.cbRange.SelectedIndex = 0;



            this.comboBox_windowTriggerCondition.Items.Clear();
            this.comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogWindowCondition)).ToArray());
            this.comboBox_windowTriggerCondition.SelectedIndex = 0;



            this.comboBox_triggersource.Items.Clear();
            this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerSource)).ToArray());
            this.comboBox_triggersource.SelectedIndex = 0;

            this.comboBox_analogTriggerEdge.Items.Clear();
            this.comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerEdge)));
            this.comboBox_analogTriggerEdge.SelectedIndex = 0;


            this.comboBox_triggercomparator.Items.Clear();
            this.comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerComparator)).ToArray());
            this.comboBox_triggercomparator.SelectedIndex = 0;

            this.comboBox_triggermode.Items.Clear();
            this.comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JY9810.AITriggerMode)));
            // Setting index 0 raises comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-sample box unless index 1 is chosen.
            this.comboBox_triggermode.SelectedIndex = 0;

            // Done last: index 1 raises the enable handler, which disables the whole trigger
            // group, so the dialog opens with the trigger off.
            this.comboBox1_enabletrigger.SelectedIndex = 1;
        }

        private void JYPXIe9817HAIConfigForm_Load(Object sender, EventArgs e)
        {
            // Any other value of formlanguage leaves the texts loaded from the form's resources.
            if (frmDeviceList.formlanguage == "Chinese") 
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe9817HAIConfigForm));
            } 
            else if(frmDeviceList.formlanguage == "English") 
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe9817HAIConfigForm));
            }
        }

        private void btn_Check_Click(Object sender, EventArgs e)
        {
            try
            {
                // Parsed first, so bad channel text throws before anything on the task is changed.
                Int32[] channels = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, MaxChannelCount);
                // Checked before RemoveChannel so that a rejected range leaves the task's existing
                // channels in place.
                if (cbRange.SelectedIndex != 0 && cbRange.SelectedIndex != 1)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }
                this._task.AIRawTask.RemoveChannel(-1);
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        // Index 0 passes the pair -50/50 and index 1 passes -25/25; coupling and
                        // impedance come from the combo text.
                        this._task.AIRawTask.AddChannel(channels, -50, 50, (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true), (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        this._task.AIRawTask.AddChannel(channels, -25, 25, (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true), (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    // cbRange holds three entries; the third one is rejected above, before any
                    // channel is removed, with an error shown and the dialog left open.
                    default:
                        return;
                }


                // The a and b boxes both accept -100000000 to 100000000 as whole numbers; a starts
                // at 1 and b at 0.
                this._aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                this._aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                this._aITaskGlobalInfo.IsFrame = false;
                // Same choice as cbMode_SelectedIndexChanged, made again from the final selection.
                // Other texts go through case-sensitive Enum.Parse and must match an AIMode name
                // exactly; otherwise the catch below reports the error.
                if (cbMode.Text == "Frame")
                {
                    this._task.AIRawTask.Mode = JY9810.AIMode.Frame;
                    this._aITaskGlobalInfo.IsFrame = true;
                }

                else
                {
                    this._task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), cbMode.Text);
                    this._aITaskGlobalInfo.IsFrame = false;
                }
                // numSampleRate is held to 2000 through 125000000 by the designer. numSampleToAcq
                // runs from 0 to 1000000, so the UInt64 cast cannot overflow.
                this._task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                this._task.AIRawTask.SamplesToAcquire = (UInt64)this.numSampleToAcq.Value;
                this._aITaskGlobalInfo.IsDaqReady = true;
                this._aITaskGlobalInfo.Channels = channels;
                // Index 0 turns the analog trigger on; with any other index the task is set back
                // to an immediate start.
                if (this.comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    this._task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Analog;
                    this._task.AIRawTask.Trigger.Mode = (JY9810.AITriggerMode)Enum.Parse(typeof(JY9810.AITriggerMode), this.comboBox_triggermode.Text);
                    // Index 1 is the trigger mode for which the pre-sample box is enabled; with
                    // other modes the previously stored PreTriggerSamples is left as is.
                    if (this.comboBox_triggermode.SelectedIndex == 1)
                        this._task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)this.numericUpDown_PreSamples.Value;
                    this._task.AIRawTask.Trigger.Analog.Source = (JY9810.AIAnalogTriggerSource)Enum.Parse(typeof(JY9810.AIAnalogTriggerSource), this.comboBox_triggersource.Text, true);
                    this._task.AIRawTask.Trigger.Analog.Comparator = (JY9810.AIAnalogTriggerComparator)Enum.Parse(typeof(JY9810.AIAnalogTriggerComparator), this.comboBox_triggercomparator.Text, true);
                    // Edge uses the slope and the high box only. Hysteresis adds the low box.
                    // Every other comparator falls through to the window branch, which uses the
                    // condition and both boxes. Both boxes accept -10 to 10 in steps of 0.01.
                    if (this._task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Edge)
                    {
                        this._task.AIRawTask.Trigger.Analog.Edge.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), this.comboBox_analogTriggerEdge.Text, true);
                        this._task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)this.numericUpDown_highthreshold.Value;
                    }
                    else if (this._task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Hysteresis)
                    {
                        this._task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), this.comboBox_analogTriggerEdge.Text, true);
                        this._task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        this._task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        this._task.AIRawTask.Trigger.Analog.Window.Condition = (JY9810.AIAnalogWindowCondition)Enum.Parse(typeof(JY9810.AIAnalogWindowCondition), this.comboBox_windowTriggerCondition.Text, true);
                        this._task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        this._task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }

                }
                else
                {
                    this._task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                // Values written to the task or the global info before the exception stay written.
                // Because of the return, the dialog stays open for another try.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }

        private void btn_cancel_Click(Object sender, EventArgs e)
        {
            // Only the two values saved in the constructor are put back. Channels, trigger
            // settings and anything else the handlers wrote stay as they are.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Index 0 means the trigger is on, matching the test in btn_Check_Click.
            if (this.comboBox1_enabletrigger.SelectedIndex == 0)
            {
                this.groupBox1_triggerparam.Enabled = true;
                this.groupBox1_triggerparam.Enabled = true;
                this.comboBox_triggermode.Enabled = true;
                this.comboBox_windowTriggerCondition.Enabled = true;
                this.numericUpDown_highthreshold.Enabled = true;
                this.numericUpDown_LowThreshold.Enabled = true;
                this.numericUpDown_PreSamples.Enabled = true;

                // The pre-sample box is usable only for trigger mode index 1, the same rule as
                // comboBox_triggermode_SelectedIndexChanged.
                if (this.comboBox_triggermode.SelectedIndex == 0)
                {
                    this.numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    this.numericUpDown_PreSamples.Enabled = true;
                    // PreTriggerSamples is written when a selection changes and again in
                    // btn_Check_Click.
                    this._task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)this.numericUpDown_PreSamples.Value;
                }

            }
            else
            {
                // Disabling the group box also makes all its child controls unusable; the flags
                // below are set as well.
                this.groupBox1_triggerparam.Enabled = false;
                this.comboBox_triggermode.Enabled = false;
                this.comboBox_windowTriggerCondition.Enabled = false;
                this.numericUpDown_highthreshold.Enabled = false;
                this.numericUpDown_LowThreshold.Enabled = false;
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggermode_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Fires on every change, including the index 0 set in the constructor, whether or not
            // the trigger group is enabled.
            if (this.comboBox_triggermode.SelectedIndex == 1)
            {
                this.numericUpDown_PreSamples.Enabled = true;
                // Same as in the enable handler: the value is taken now, and btn_Check_Click
                // writes the box's value again.
                this._task.AIRawTask.Trigger.PreTriggerSamples = (UInt32)this.numericUpDown_PreSamples.Value;
            }
            else
            {
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing; the comparator choice is read only in btn_Check_Click.
        /// </summary>
        private void comboBox_triggercomparator_SelectedIndexChanged(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every selection, including the one made in the constructor, and writes straight
        /// to the shared task; Cancel restores the mode saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(Object sender, EventArgs e)
        {

            // Compared as literal text against the item shown, so the check follows whatever
            // string the resources supply for that item.
            if (cbMode.Text == "Frame")
            {
                this._task.AIRawTask.Mode = JY9810.AIMode.Frame;
                this._aITaskGlobalInfo.IsFrame = true;
            }

            else
            {
                this._task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), cbMode.Text);
                this._aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
