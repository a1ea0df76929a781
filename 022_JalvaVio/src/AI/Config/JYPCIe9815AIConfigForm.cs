/*
 * Edits a device's analog-input task settings in a dialog. The form writes its results into the
 * object that AITaskGlobalInfo.GetInstance returns for the device name, and into that object's
 * task; it returns nothing. The constructor saves the current mode and frame flag, then fills the
 * combo boxes from enum names and picks defaults. Setting those indexes fires the handlers, which
 * already write the mode to the task and enable or disable the trigger controls. OK parses and
 * applies channels, range, mode, rate, sample count and trigger settings, and shows any exception
 * in a message box. Cancel restores only the mode and frame flag.
 */
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.GUI;



namespace JalvaVio.AI.Config
{
    public partial class JYPCIe9815AIConfigForm : Form
    {
        /// <summary>
        /// Cast with as, so if the global info holds another task type this is null and the
        /// constructor fails with a NullReferenceException when it reads the mode.
        /// </summary>
        SPJYPCIe9815AITask _task;
        /// <summary>
        /// Upper channel limit passed to the channel-list parser in btn_Check_Click.
        /// </summary>
        const int MaxChannelCount = 4;
        //多设备公共参数
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Mode and frame flag as they were when the dialog opened. Cancel writes them back because
        /// cbMode_SelectedIndexChanged changes both on the live task before OK is pressed.
        /// </summary>
        JY9810.AIMode _savedMode;
        bool _savedIsFrame;
        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="deviceName"></param>
        public JYPCIe9815AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = (_aITaskGlobalInfo.AITask as SPJYPCIe9815AITask);

            // These snapshots must come before cbMode.SelectedIndex is set. Setting it fires
            // cbMode_SelectedIndexChanged, which InitializeComponent wires up, and that handler
            // overwrites the task's mode and the frame flag.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;

            // The items come from Enum.GetNames, so each displayed text is an exact enum name that
            // the case-insensitive Enum.Parse calls in btn_Check_Click can map back.
            comboBox_coupling.Items.Clear();
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(JY9810.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;

            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(JY9810.AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;

            // cbRange has six designer items, but only indices 0 to 3 map to a voltage range in
            // btn_Check_Click.
            cbRange.SelectedIndex = 0;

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

            // Selecting index 0 fires comboBox_triggermode_SelectedIndexChanged, which disables
            // the pre-samples box for every index except 1.
            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JY9810.AITriggerMode)));
            comboBox_triggermode.SelectedIndex = 0;

            // Index 1 fires the enable handler's else branch, so the trigger group starts
            // disabled; only index 0 turns the analog trigger on.
            comboBox1_enabletrigger.SelectedIndex = 1;//是否使能触发选项

        }

        //切换语言
        private void JYPCIe9815AIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value keeps the texts that InitializeComponent loaded from the
            // default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe9815AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPCIe9815AIConfigForm));
            }
        }
        #region 参数检查及相关事件
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsing comes first, so a bad channel string throws before the task is touched.
                // The catch below then shows the error and the dialog stays open.
                int[] channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);
                if (cbRange.SelectedIndex < 0 || cbRange.SelectedIndex > 3)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }
                // This runs before the range switch, so a failed parse below comes after the
                // task's channels were already changed here.
                _task.AIRawTask.RemoveChannel(-1);

                // Only indices 0 to 3 are handled; any other index is rejected above with an
                // error, before the channels are removed, and the dialog stays open.
                switch (cbRange.SelectedIndex)
                {
                    // Each case picks a symmetric input range in volts. For example, index 1 adds
                    // every parsed channel with -5 to 5, plus the coupling and impedance parsed
                    // from their combo box names.
                    case 0:
                        _task.AIRawTask.AddChannel(channels, -10, 10, ((JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true)), ((JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -5, 5, ((JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true)), ((JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channels, -1, 1, ((JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true)), ((JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channels, -0.5, 0.5, ((JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true)), ((JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)));
                        break;
                    default:
                        return;
                }
                // Both boxes have no decimal places, so they give whole numbers from -100000000 to
                // 100000000, converted to double.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;

                // Frame is not an AIMode name here: it runs as Finite with the frame flag set. Any
                // other cbMode text is parsed case-sensitively, so it must match an AIMode name
                // exactly, or Enum.Parse throws and the error box appears.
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
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                // numSampleToAcq ranges from 0 to 100000000, so the cast to ulong never sees a
                // negative value.
                _task.AIRawTask.SamplesToAcquire = (ulong)numSampleToAcq.Value;
                // The ready flag and channel array are set before the trigger texts are parsed. If
                // a parse below throws, these and all earlier writes stay in place while the
                // dialog remains open.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;
                // Index 0 selects the analog trigger. Any other selection sets Immediate and
                // leaves the stored analog trigger settings unchanged.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (JY9810.AITriggerMode)Enum.Parse(typeof(JY9810.AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are written only for the second AITriggerMode name,
                    // index 1. The box holds 0 to 10000000, which fits in uint.
                    if (comboBox_triggermode.SelectedIndex == 1)
                    {
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    }
                    _task.AIRawTask.Trigger.Analog.Source = (JY9810.AIAnalogTriggerSource)Enum.Parse(typeof(JY9810.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (JY9810.AIAnalogTriggerComparator)Enum.Parse(typeof(JY9810.AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // Edging uses only the high-threshold box as its level. Hysteresis uses the
                    // slope and both boxes. Every other comparator is set up as a window with the
                    // chosen window condition. Both threshold boxes range from -10 to 10 in steps
                    // of 0.01.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Edging)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (JY9810.AIAnalogWindowCondition)Enum.Parse(typeof(JY9810.AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Immediate;
                }
            }
            catch (Exception ex)
            {
                // The catch covers every parse and task write above. Returning here skips Close,
                // so the user can correct the input and press OK again.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }


        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only the mode and frame flag revert. Channels, rate and most trigger values change
            // only on OK, but PreTriggerSamples written by the trigger handlers is not restored.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            Close();
        }
        #endregion
        #region 触发相关事件
        /// <summary>
        /// Toggles the trigger controls. When the trigger is enabled, the pre-samples box follows
        /// the trigger mode, just as in comboBox_triggermode_SelectedIndexChanged.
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
                    if (comboBox_triggermode.SelectedIndex == 0)
                    {
                        numericUpDown_PreSamples.Enabled = false;//必须得有这个参数，否则第一次点的时候不会生效
                    }
                    else
                    {
                        numericUpDown_PreSamples.Enabled = true;
                        // This writes PreTriggerSamples to the live task right away, before OK.
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;//参考文档，预采样最大允许10MSa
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

        /// <summary>
        /// Trigger mode index 1 is the only one that uses pre-trigger samples. It enables the box
        /// and copies the box's current value into the task immediately.
        /// </summary>
        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;//必须得有这个参数，否则第一次点的时候不会生效
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
            }
            else
            {
                numericUpDown_PreSamples.Enabled = false;//必须得有这个参数，否则第一次点的时候不会生效
            }
        }

        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 模式选择改变事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMode.Text == "Frame")
            {

                // The mode is applied to the task on every change, before OK, and Cancel restores the earlier value.
                _task.AIRawTask.Mode = JY9810.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;


            }
            else
            {
                // The parse is case-sensitive and has no catch, so a text that is not an AIMode
                // name throws out of this event handler.
                _task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
