/*
 * Shows a configuration dialog for a JY9810-family analog input task that belongs to one device
 * name, and writes the chosen settings into that device's shared task and global info objects. The
 * constructor looks up the shared objects, saves the current mode and frame flag, and then fills
 * the combo boxes from the JY9810 enum names. Setting those default selections already fires the
 * selection handlers. OK parses the channels and applies range, coupling, impedance, mode, timing
 * and trigger settings, closing only if every step succeeds. Cancel puts back the saved mode and
 * frame flag and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using JalvaVio.Device;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using JalvaVio.AI;
using JalvaVio.AI.Implement;

namespace JalvaVio.AI.Config
{
    public partial class JYPCIe9817AIConfigForm : Form
    {
        /// <summary>
        /// The dialog writes into the shared per-device task and info objects directly. It returns
        /// nothing, so changes made by the selection handlers take effect even if the dialog is
        /// cancelled, except the mode and frame flag, which Cancel restores.
        /// </summary>
        // SPJYPCIe9817AITask, or SPJYPXIe9817AITask for the PXIe card: both hold a JY9810.JY9810AITask as AIRawTask.
        dynamic _task;
        /// <summary>
        /// Per-device shared settings from GetInstance; OK stores the parsed channels, the two spin
        /// values A and B, the frame flag and the ready flag here.
        /// </summary>
        AITask.AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Both are captured in the constructor before any default selection runs, so Cancel can
        /// undo what cbMode_SelectedIndexChanged writes.
        /// </summary>
        JY9810.AIMode _savedMode;
        bool _savedIsFrame;
        /// <summary>
        /// Upper bound handed to channel parsing for the text box list.
        /// </summary>
        const int MaxChannelCount = 4;
        public JYPCIe9817AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITask.AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask;
            // Read before cbMode.SelectedIndex is assigned below, because that assignment raises
            // cbMode_SelectedIndexChanged, which overwrites the task mode and frame flag; _task
            // must also be set before that line.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;//0:单次,1:连续,2:帧
            comboBox_coupling.Items.Clear();
            // Item text equals the enum member names, so the Enum.Parse calls in btn_Check_Click
            // map the selected text straight back to the enum value.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(JY9810.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;
            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(JY9810.AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;
            // Index 0 is the -10 to 10 range in btn_Check_Click.
            cbRange.SelectedIndex = 0;
            //several trigger params below
            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;
            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerEdge)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;
            comboBox_triggercomparator.Items.Clear();
            comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerComparator)));
            comboBox_triggercomparator.SelectedIndex = 0;
            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JY9810.AITriggerMode)));
            // Setting index 0 raises comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-trigger sample box.
            comboBox_triggermode.SelectedIndex = 0;
            // The assignment raises comboBox1_enabletrigger_SelectedIndexChanged, which disables
            // the whole trigger group until index 0 is picked.
            comboBox1_enabletrigger.SelectedIndex = 1;//default is disabled
        }

        private void JYPCIe9817AIConfigForm_Load(object sender, EventArgs e)
        {
            //设置form为语言包
            if (frmDeviceList.formlanguage == "Chinese")
            {
                // Any other language value leaves the texts loaded from the default resources.
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPCIe9817AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPCIe9817AIConfigForm));
            }
        }


        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                #region add channel
                //prepare params
                int[] mutipleChannel = null;
                // Parsing runs first; if it throws, the catch shows the message and the task's
                // channels are untouched.
                mutipleChannel = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                // Only the first four range entries have a mapping; no selection or an index above
                // 3 throws here, before any channel is removed.
                if (cbRange.SelectedIndex < 0 || cbRange.SelectedIndex > 3)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }
                _task.AIRawTask.RemoveChannel(-1);
                // Each index picks a symmetric input range: 0 gives -10 to 10, 1 gives -5 to 5, 2
                // gives -1 to 1, 3 gives -0.5 to 0.5; coupling and impedance are parsed
                // case-insensitively from the combo texts.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(mutipleChannel, -10d, 10d,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(mutipleChannel, -5d, 5d,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(mutipleChannel, -1, 1,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(mutipleChannel, -0.5, 0.5,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    default:
                        return;
                }
                // Both spin boxes allow -100000000 to 100000000; numericUpDown_a starts at 1 and
                // numericUpDown_b at 0.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                #endregion
                #region single or frame
                _aITaskGlobalInfo.IsFrame = false;
                // Same mapping as cbMode_SelectedIndexChanged: the "Frame" entry becomes a finite
                // acquisition with the frame flag set, and any other text must exactly match an
                // AIMode name because this parse is case-sensitive.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = JY9810.AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                #endregion
                #region time params
                // The sample rate box allows 2000 to 125000000 and defaults to 20000000; the
                // sample count allows 0 to 100000000 and defaults to 1000000, so the ulong cast
                // never sees a negative value.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (ulong)numSampleToAcq.Value;
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = mutipleChannel;
                #endregion
                #region trigger
                // Index 0 means enabled. When disabled, the trigger type is set to immediate and
                // other earlier trigger settings on the task are left as they were.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Analog;//Always use analog trigger.
                    _task.AIRawTask.Trigger.Mode = (JY9810.AITriggerMode)Enum.Parse(typeof(JY9810.AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are written only for index 1, from a box allowing 0 to
                    // 10000000; with index 0 the task keeps whatever count it held before.
                    if (comboBox_triggermode.SelectedIndex == 1)// 1 for re-trigger
                    {
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    }
                    // Source and comparator are parsed case-insensitively; the comparator is then
                    // read back from the task to choose which threshold block to fill.
                    _task.AIRawTask.Trigger.Analog.Source = (JY9810.AIAnalogTriggerSource)Enum.Parse(typeof(JY9810.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (JY9810.AIAnalogTriggerComparator)Enum.Parse(typeof(JY9810.AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    //edge
                    if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Edge)
                    {
                        // Edge uses only the high-threshold box, which defaults to 3.00 and ranges
                        // from -10 to 10 in steps of 0.01.
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }//Hysteresis
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }//Window
                    else
                    {
                        // Any comparator other than Edge or Hysteresis lands here; window uses
                        // both thresholds plus the condition, and the edge combo is ignored.
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (JY9810.AIAnalogWindowCondition)Enum.Parse(typeof(JY9810.AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Immediate;
                }
                #endregion
            }
            catch (Exception ee)
            {
                // Returning without Close keeps the dialog open so the input can be corrected;
                // settings written to the task before the failure stay there.
                MessageBox.Show(this, ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }


        private void btn_cancel_Click(object sender, EventArgs e)
        {
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the group and its inputs; the pre-trigger box stays disabled while
            // the trigger mode index is 0, otherwise it is enabled and its current count is pushed
            // to the task at once.
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_windowTriggerCondition.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_LowThreshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;
                if (comboBox_triggermode.SelectedIndex == 0)// 0 for non-retrigger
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
                comboBox_windowTriggerCondition.Enabled = false;
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_LowThreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 enables the pre-trigger box and copies its present value to the task
            // immediately; later edits of the box reach the task only through OK.
            if (comboBox_triggermode.SelectedIndex == 1)// 1 for re-trigger
            {
                numericUpDown_PreSamples.Enabled = true;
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
            // Runs on every mode selection, including the default set in the constructor, so the
            // task mode follows the combo even before OK is pressed.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = JY9810.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
