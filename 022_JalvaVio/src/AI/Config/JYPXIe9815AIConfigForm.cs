/*
 * Edits the analog input settings of one device's shared task through a dialog. The constructor
 * looks up the device's global info, keeps its current mode and frame flag, and fills the combo
 * boxes with enum names so that later Enum.Parse calls on their text map back to enum values. OK
 * reads the controls, writes channels, range, coupling, impedance, mode, rate, sample count and
 * trigger into the task, and closes the dialog. If anything throws, a message is shown and the
 * dialog stays open. The mode and trigger handlers write to the task while the dialog is open, and
 * Cancel restores the saved mode and frame flag.
 */
using JY9810;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    public partial class JYPXIe9815AIConfigForm : Form
    {
        /// <summary>
        /// The device's task, found through the global info by device name and cast with as, so it
        /// is null if that task is of another type.
        /// </summary>
        private SPJYPXIe9815AITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Snapshot of the task mode taken before any handler runs, so Cancel can undo the live
        /// writes made by cbMode_SelectedIndexChanged.
        /// </summary>
        private AIMode _savedMode;
        private bool _savedIsFrame;

        /// <summary>
        /// Passed to DeviceUltility.ChannelParsing as the upper limit when the channel text is
        /// parsed.
        /// </summary>
        private const int MaxChannelCount = 4;
        public JYPXIe9815AIConfigForm(string deviceName)
        {
            InitializeComponent();

            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as SPJYPXIe9815AITask;

            //设置默认值
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;
            comboBox_coupling.Items.Clear();
            // Items are the exact enum names, so btn_Check_Click can turn the chosen text back
            // into the enum with Enum.Parse.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(AICoupling)));
            comboBox_coupling.SelectedIndex = 0;

            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;

            cbRange.SelectedIndex = 0;

            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerEdge)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;


            comboBox_triggercomparator.Items.Clear();
            comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerComparator)));
            comboBox_triggercomparator.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(AITriggerMode)));
            // Setting index 0 raises comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-sample box because only index 1 enables it.
            comboBox_triggermode.SelectedIndex = 0;

            //默认不勾选触发
            comboBox1_enabletrigger.SelectedIndex = 1;

        }




        private void JYPXIe9815AIConfigForm_Load(object sender, EventArgs e)
        {
            // Only the two language values are handled; any other value leaves the texts loaded
            // from resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe9815AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe9815AIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int[] _channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                // Only the first four range entries map to voltage limits in the switch below. The
                // check runs before RemoveChannel, so a rejected range leaves the earlier channels
                // in place.
                if (cbRange.SelectedIndex < 0 || cbRange.SelectedIndex > 3)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }

                //移除原先通道配置
                _task.AIRawTask.RemoveChannel(-1);

                // The index picks symmetric limits. For example, index 1 adds the parsed channels
                // with -5 to 5, and index 3 adds them with -0.5 to 0.5. Coupling and impedance are
                // parsed from the combo text without regard to case.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(_channels, -10, 10, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(_channels, -5, 5, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(_channels, -1, 1, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(_channels, -0.5d, 0.5d, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    default:
                        return;
                }

                _aITaskGlobalInfo.A = Convert.ToDouble(this.numericUpDown_a.Value);
                _aITaskGlobalInfo.B = Convert.ToDouble(this.numericUpDown_b.Value);

                // Cleared first, then set again by the branch below, so the flag always matches
                // the mode chosen in this call.
                _aITaskGlobalInfo.IsFrame = false;//是否显示帧

                // "Frame" is not an AIMode name. It runs the task as Continuous and marks the
                // global info for frame display instead.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Continuous;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    // This Parse is case-sensitive, so any other item text must match an AIMode
                    // name exactly or the catch below shows the error.
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;//是否显示帧
                }

                _task.AIRawTask.SampleRate = Convert.ToDouble(this.numSampleRate.Value);
                // The decimal value is cast to ulong. The control allows 0 to 100000000 with no
                // decimal places, so the value fits.
                _task.AIRawTask.SamplesToAcquire = (ulong)this.numSampleToAcq.Value;

                // Marked ready only after mode, rate and sample count have been written without
                // error.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = _channels;

                // Index 0 means the trigger is enabled. The constructor selects index 1, which
                // gives an immediate trigger.
                if (this.comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are written only for trigger mode index 1. The control
                    // caps them at 10000000, so ToUInt32 does not overflow.
                    if (comboBox_triggermode.SelectedIndex == 1)
                        _task.AIRawTask.Trigger.PreTriggerSamples = Convert.ToUInt32(numericUpDown_PreSamples.Value);

                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);

                    // Edge uses the slope and only the high threshold box. Hysteresis uses the
                    // slope and both thresholds. Any other comparator is treated as a window,
                    // using its condition and both thresholds. Each threshold box holds -10 to 10
                    // in steps of 0.01.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = Convert.ToDouble(numericUpDown_highthreshold.Value);

                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = Convert.ToDouble(this.numericUpDown_highthreshold.Value);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = Convert.ToDouble(this.numericUpDown_LowThreshold.Value);
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (AIAnalogWindowCondition)Enum.Parse(typeof(AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = Convert.ToDouble(this.numericUpDown_highthreshold.Value);
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = Convert.ToDouble(this.numericUpDown_LowThreshold.Value);
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                // Settings written to the task before the exception stay on it. Returning here
                // keeps the dialog open so the user can correct the input.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only the two values captured in the constructor are restored. Other values written
            // while the dialog was open, such as pre-trigger samples, stay as they are.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;

            this.Close();
        }

        /// <summary>
        /// The pre-trigger sample count reaches the task here, in the trigger-mode handler and in
        /// btn_Check_Click.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the trigger group. Inside it, the pre-sample box is enabled and its
            // value written to the task unless trigger mode index 0 is selected.
            if (this.comboBox1_enabletrigger.SelectedIndex == 0)
            {
                this.groupBox1_triggerparam.Enabled = true;

                this.groupBox1_triggerparam.Enabled = true;
                this.comboBox_triggermode.Enabled = true;
                this.comboBox_windowTriggerCondition.Enabled = true;
                this.numericUpDown_highthreshold.Enabled = true;
                this.numericUpDown_LowThreshold.Enabled = true;
                this.numericUpDown_PreSamples.Enabled = true;

                if (comboBox_triggermode.SelectedIndex == 0)
                    this.numericUpDown_PreSamples.Enabled = false;
                else
                {
                    this.numericUpDown_PreSamples.Enabled = true;
                    _task.AIRawTask.Trigger.PreTriggerSamples = Convert.ToUInt32(numericUpDown_PreSamples.Value);
                }
            }
            else
            {
                // Disabling the group box also disables its child controls. The individual flags
                // are cleared so they stay off if the group is enabled again before this handler
                // runs.
                this.groupBox1_triggerparam.Enabled = false;
                this.comboBox_triggermode.Enabled = false;
                this.comboBox_windowTriggerCondition.Enabled = false;
                this.numericUpDown_highthreshold.Enabled = false;
                this.numericUpDown_LowThreshold.Enabled = false;
                this.numericUpDown_PreSamples.Enabled = false;
            }

        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 enables the pre-sample box, and it also writes the current value to the
            // task straight away.
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                this.numericUpDown_PreSamples.Enabled = true;
                _task.AIRawTask.Trigger.PreTriggerSamples = Convert.ToUInt32(numericUpDown_PreSamples.Value);
            }
            else
                this.numericUpDown_PreSamples.Enabled = false;
        }


        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This writes the mode as soon as the selection changes, before OK. Cancel restores the
        /// previous mode.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same mapping as btn_Check_Click: "Frame" becomes Continuous with the frame
            // flag set, and any other text is parsed as an AIMode name.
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

        }
    }
}
