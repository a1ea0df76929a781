/*
 * Lets the user set up one device's analog-input task and writes the choices into it. The
 * constructor looks up the device's AITaskGlobalInfo, keeps its task, and fills the lists from
 * enum names. OK (btn_Check_Click) rebuilds the channel list, sets the mode, rate, sample count,
 * the A and B values and the trigger, then closes. Some selection handlers write to the task as
 * soon as a choice changes, so the task can differ from what is shown before OK. Cancel puts back
 * only the mode and frame flag saved at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SeeSharpTools.JY.GUI;
using JalvaVio.Device;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using MELMETO;

namespace JalvaVio.AI.Config
{
    public partial class JYPXIe9818AIConfigForm : Form
    {
        /// <summary>
        /// Task held by the device's AITaskGlobalInfo; the form writes its settings straight into
        /// this object.
        /// </summary>
        SPJYPXIe9818AITask _task;
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were when the form opened, so Cancel can undo the live
        /// writes made by cbMode_SelectedIndexChanged.
        /// </summary>
        AIMode _savedMode;
        bool _savedIsFrame;

        private const int MaxChannelCount = 8;

        public JYPXIe9818AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // The cast uses as, so a task of another type gives null and the next line throws
            // NullReferenceException; open this form only for a device whose task is
            // SPJYPXIe9818AITask.
            _task = _aITaskGlobalInfo.AITask as SPJYPXIe9818AITask;

            // Saved before any SelectedIndex is set below, because those setters raise the
            // handlers wired in InitializeComponent, and cbMode's handler would already overwrite
            // the mode.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Selects the third mode item; its handler runs at once and writes the matching mode
            // to the task.
            cbMode.SelectedIndex = 2;
            comboBox_coupling.Items.Clear();
            // Item texts equal the enum names, so the Enum.Parse calls in btn_Check_Click turn the
            // selected text back into the value.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(AICoupling)));
            comboBox_coupling.SelectedIndex = 0;

            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;
            // Range index 0 becomes the -10 to 10 span in btn_Check_Click.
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
            // Index 0 raises comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-sample box.
            comboBox_triggermode.SelectedIndex = 0;

            // Index 1 leaves the trigger off: its handler disables the whole trigger group, so the
            // form opens with Immediate triggering unless the user changes it.
            comboBox1_enabletrigger.SelectedIndex = 1;
        }

        private void JYPXIe9818AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any language value other than these two keeps the texts loaded from the form's
            // resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JalvaVio.AI.Config.JYPXIe9818AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JalvaVio.AI.Config.JYPXIe9818AIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsed first, with at most MaxChannelCount channels, so a parse error reaches
                // the catch before this method touches the task.
                int[] channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                // The list holds six ranges but only the first four have a voltage span below;
                // picking the fifth or sixth shows this message and keeps the form open.
                if (cbRange.SelectedIndex < 0 || cbRange.SelectedIndex > 3)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }
                // This runs before the range switch; an unsupported range was rejected above, with
                // an error shown, before any channel is removed.
                _task.AIRawTask.RemoveChannel(-1);
                // Each index gives a symmetric span: for example, index 2 adds every parsed
                // channel with -1 to 1 and the coupling and impedance named in their lists.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channels, -10, 10, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -5, 5, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channels, -1, 1, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channels, -0.5, 0.5, (AICoupling)Enum.Parse(typeof(AICoupling), comboBox_coupling.Text, true), (AIImpedance)Enum.Parse(typeof(AIImpedance), comboBox_impendance.Text, true));
                        break;
                    default:
                        return;
                }
                // A and B come from boxes bounded to plus or minus 100,000,000; A starts at 1 and
                // B at 0.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // "Frame" is not an AIMode name. It runs as Finite, and IsFrame carries the
                // difference. Every other item's text must match an AIMode name exactly, because
                // this Parse is case-sensitive.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true; 
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false; 
                }
                // The designer bounds the rate to 2,000 through 125,000,000 and the count to 0
                // through 1,000,000, so the ulong cast never sees a negative value.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (ulong)numSampleToAcq.Value;
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;

                // When the trigger is off, the task is set to start without a trigger.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    // Index 0 of the enable list selects an analog trigger built from the group's
                    // settings.
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    // This Parse is case-sensitive, unlike the ones below, but the items come from
                    // Enum.GetNames so the text matches.
                    _task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are set only for the second trigger mode; for other
                    // modes the value already on the task is kept.
                    if (comboBox_triggermode.SelectedIndex == 1)
                    {
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    }

                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);

                    // The comparator decides which boxes are read: Edge uses only the high box as
                    // its single threshold (default 3.00), Hysteresis uses both thresholds with a
                    // slope, and every other comparator is set up as a window with both thresholds
                    // and the window condition. Both boxes allow -10 to 10 in steps of 0.01.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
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
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediate;
                }
            }
            catch (Exception ex)
            {
                // Errors keep the form open: the message is shown and the method returns without
                // closing, and any settings written to the task before the failing step stay
                // written.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only these two are put back; channels, trigger values and pre-trigger samples
            // written by the handlers stay as they are.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 turns the trigger settings on; the pre-sample box then follows the trigger
            // mode, as in comboBox_triggermode_SelectedIndexChanged.
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_windowTriggerCondition.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_LowThreshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;
                if (comboBox_triggermode.SelectedIndex == 0)
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    // Pre-trigger samples are written when a selection changes and again on OK.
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
            // Pre-trigger samples apply only to the second mode; selecting it writes the box's
            // current value to the task at once, and Cancel does not undo that.
            if (comboBox_triggermode.SelectedIndex == 1)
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

        /// <summary>
        /// The mode goes to the shared task as soon as it is picked; Cancel restores it.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mapping as in btn_Check_Click: Frame runs as Finite with IsFrame set, and any
            // other text must be an exact AIMode name or Enum.Parse throws here, outside any try.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = AIMode.Finite;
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
