/*
 * Edits the analog-input setup of one device's shared acquisition task and writes it back when OK
 * is pressed. The constructor looks up the AITaskGlobalInfo for the device name, keeps its task as
 * SPJYPCIe9516AITask, fills the combo boxes with enum names and picks defaults, which fires the
 * change handlers. cbMode's handler writes the acquisition mode and the frame flag straight into
 * the shared objects, so Cancel puts back the two values saved at construction. btn_Check_Click
 * rebuilds the channels, range, sample settings and trigger from the controls and then closes; any
 * exception is shown in a message box and the form stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeeSharpTools.JY.Localization;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using ZENDEREX;

namespace JalvaVio.AI.Config
{
    public partial class JYPCIe9516AIConfigForm: Form
    {       
        /// <summary>
        /// The task comes from AITaskGlobalInfo.GetInstance(deviceName), and every write in this
        /// form goes to it directly; the form keeps no copy of the settings.
        /// </summary>
        SPJYPCIe9516AITask _task;
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were before this form changed them; only these two are put
        /// back by btn_cancel_Click.
        /// </summary>
        AIMode _savedMode;
        bool _savedIsFrame;

        /// <summary>
        /// Passed as the limit to DeviceUltility.ChannelParsing when the channel text is read.
        /// </summary>
        const int MaxChannelCount = 16;
        
        public JYPCIe9516AIConfigForm(string deviceName)
        {
            
            InitializeComponent();
            
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // _task must be set before cbMode.SelectedIndex is assigned, because that assignment
            // runs cbMode_SelectedIndexChanged, which writes through _task.
            _task = _aITaskGlobalInfo.AITask as SPJYPCIe9516AITask;
            // This writes the mode to the shared task at once; btn_cancel_Click restores the
            // values saved here.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;

            comboBox_coupling.Items.Clear();
            // Enum.GetNames lists names in order of their underlying values, so a SelectedIndex
            // here is a position in that order, and the Text is turned back into the enum with
            // Enum.Parse in btn_Check_Click.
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
            // Going from -1 to 0 runs comboBox_triggermode_SelectedIndexChanged, which disables
            // the pre-samples control.
            comboBox_triggermode.SelectedIndex = 0;
            // Set last: index 1 runs the else branch of the enable-trigger handler, which disables
            // the trigger group after the other trigger controls have their defaults.
            comboBox1_enabletrigger.SelectedIndex = 1;            
        }

        void JYPCIe9516AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value leaves the texts loaded from the resources by
            // InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPCIe9516AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPCIe9516AIConfigForm));
            }
        }

        void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                #region Parameter Verification
                // Parsed first; if it throws, the catch below shows the message before anything on
                // the task has been changed.
                int[] channels = DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, MaxChannelCount);
                // -1 is passed before AddChannel, so the channels are added again from the parsed
                // list; from here on a failure leaves the task partly updated, since earlier
                // writes are not undone.
                _task.AIRawTask.RemoveChannel(-1);
                // Index 0 of the IEPE combo means enabled; any other index, including -1, means
                // disabled.
                bool isIepeEnabled;
                if (comboBox_enableIEPE.SelectedIndex == 0)
                {
                    isIepeEnabled = true;
                }
                else
                {
                    isIepeEnabled = false;
                }
                // Each range index doubles the span of the one before it: index 0 gives -0.3125 to
                // 0.3125, index 3 gives -2.5 to 2.5 and index 5 gives -10 to 10. Coupling is
                // parsed from the combo text, ignoring case.
                switch (cbRange.SelectedIndex)
                {
                    case (0):
                        {
                            _task.AIRawTask.AddChannel(channels, -0.3125, 0.3125,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }
                    case (1):
                        {
                            _task.AIRawTask.AddChannel(channels, -0.625, 0.625,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }
                    case (2):
                        {
                            _task.AIRawTask.AddChannel(channels, -1.25, 1.25,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }
                    case (3):
                        {
                            _task.AIRawTask.AddChannel(channels, -2.5, 2.5,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }
                    case (4):
                        {
                            _task.AIRawTask.AddChannel(channels, -5, 5,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }
                    case (5):
                        {
                            _task.AIRawTask.AddChannel(channels, -10, 10,
                                (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text, true), isIepeEnabled);
                            break;
                        }

                    // Reached only with no range selected (-1): the method returns after the
                    // channels were removed and without closing the form.
                    default:
                        {
                            return;
                        }
                }
                // A and B are stored on the shared info object, not on the task.
                _aITaskGlobalInfo.A = (double)this.numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)this.numericUpDown_b.Value;
                // Both branches below set the flag again; this false stays only if Enum.Parse
                // throws.
                _aITaskGlobalInfo.IsFrame = false;
                // Same rule as cbMode_SelectedIndexChanged: "Frame" is not parsed but mapped to
                // raw AIMode 0 with IsFrame true, so Frame and AIMode 0 differ only in that flag.
                // Any other text must be an AIMode name, or Enum.Parse throws and the catch shows
                // the message.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = (AIMode)0;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                _task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                // The control caps the count at 128000, so the int cast cannot overflow.
                _task.AIRawTask.SamplesToAcquire = (int)this.numSampleToAcq.Value;
                // Marked ready before the trigger block runs, so a trigger parse error still
                // leaves IsDaqReady true.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;
                //Trigger
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    // Runs only when the enable combo is at index 0; otherwise the trigger type is
                    // set to Immediately.
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    // Index 1 is the second AITriggerMode name in value order; only then are
                    // pre-trigger samples written, and other modes keep whatever value the task
                    // already held.
                    if (comboBox_triggermode.SelectedIndex == 1)
                    {
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                    }
                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // Edge uses the slope and the high threshold only; Hysteresis uses the slope
                    // and both thresholds; any other comparator is handled as a window, which uses
                    // the window condition instead of a slope. Both threshold controls are limited
                    // to -10..10 in steps of 0.01.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)this.numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (AIAnalogWindowCondition)Enum.Parse(typeof(AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)this.numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)this.numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediately;
                }
                #endregion

            }
            catch (Exception ex)
            {
                // The form stays open so the entries can be corrected; writes made before the
                // exception remain on the task.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
            
        }
        /// <summary>
        /// Mode and frame flag are restored because cbMode's handler wrote them while the form was
        /// open; the button's DialogResult is Cancel.
        /// </summary>
        void btn_cancel_Click(object sender, EventArgs e)
        {
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the trigger controls. PreSamples is then enabled for every trigger
            // mode index except 0, while comboBox_triggermode_SelectedIndexChanged enables it only
            // at index 1.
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
                    // PreTriggerSamples is also written by btn_Check_Click, so later edits of the
                    // control are applied on OK.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                }
            }
            else
            {
                // The group box holds the trigger controls, so disabling it disables them too;
                // their own Enabled flags are cleared as well.
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                comboBox_windowTriggerCondition.Enabled = false;
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_LowThreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes PreTriggerSamples as soon as index 1 is chosen; btn_Check_Click writes it
            // again from the control on OK.
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
            }
            else
            {
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs when the constructor sets index 2 and on each user change, writing the shared
            // task before OK is pressed; btn_cancel_Click undoes these two writes.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = (ZENDEREX.AIMode)0;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (ZENDEREX.AIMode)Enum.Parse(typeof(ZENDEREX.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
        
    }
}
