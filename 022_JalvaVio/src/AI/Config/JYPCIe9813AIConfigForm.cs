/*
 * Edits the shared analog-input task for one device. The constructor looks up the device's global
 * info and its task, records the current acquisition mode and frame flag, and fills the combo
 * boxes from enum names with default selections. Check parses the channel text, replaces the
 * channel list, and writes range, coupling, impedance, mode, rate, sample count, the A/B values
 * and the trigger settings before closing; any exception shows a message box and leaves the form
 * open. Changing the mode selection writes to the task at once, so Cancel puts back the recorded
 * mode and frame flag.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    /// <summary>
    /// 关于9813的配置窗口
    /// </summary>
    public partial class JYPCIe9813AIConfigForm : Form
    {
        /// <summary>
        /// 9813的task
        /// </summary>
        private SPJYPCIe9813AITask _task;

        /// <summary>
        /// 配置的global
        /// </summary>
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Captured before any combo selection is set, because setting cbMode's index fires a
        /// handler that overwrites the task's mode and the frame flag.
        /// </summary>
        private ZALDARIX.AIMode _savedMode;
        private bool _savedIsFrame;

        /// <summary>
        /// Upper bound on channel indexes handed to ChannelParsing on every Check.
        /// </summary>
        private const int MaxSEChannelCount = 4;


        /// <summary>
        /// 构造函数。
        /// </summary>
        public JYPCIe9813AIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // The `as` cast yields null when the task is not an SPJYPCIe9813AITask, and the next
            // line then throws a NullReferenceException.
            _task = _aITaskGlobalInfo.AITask as SPJYPCIe9813AITask;
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;
            cbRange.SelectedIndex = 0;

            comboBox_coupling.Items.Clear();
            // Items are enum names in Enum.GetNames order, so the default indexes follow that
            // order; Check later parses each combo's text back into the enum, so the text must
            // stay an exact name.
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
            comboBox_triggermode.SelectedIndex = 0;
            // Index 1 means trigger off; this fires comboBox1_enabletrigger_SelectedIndexChanged,
            // which disables the trigger controls on open.
            comboBox1_enabletrigger.SelectedIndex = 1;//默认不开启触发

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

        #region 多语言部分

        private void JYPCIe9813AIConfigForm_Load(object sender, EventArgs e)
        {
            // The language comes from the static frmDeviceList.formlanguage; any value other than
            // the two checked leaves the designer's resource text unchanged.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe9813AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPCIe9813AIConfigForm));
            }
        }

        #endregion
        #region 按钮事件处理部分
        /// <summary>
        /// 检查按钮：对通道进行相应配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int ChannelCount = 0;

                ChannelCount = MaxSEChannelCount;
                
           
                // Parses the channel text against a count of 4.
                var channelIndexs = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, ChannelCount);

                // Channels are removed before the range switch runs. If cbRange has no selection
                // (index -1), the default case returns after the removal, adds no channels and
                // keeps the form open.
                _task.AIRawTask.RemoveChannel(-1);
                // The range index maps to symmetric limits: 0 → ±10, 1 → ±5, 2 → ±1, 3 → ±0.5.
                // Coupling is parsed case-insensitively, while impedance is parsed
                // case-sensitively.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channelIndexs, -10, 10, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channelIndexs, -5.0, 5.0, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channelIndexs, -1.0, 1.0, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channelIndexs, -0.5, 0.5, (ZALDARIX.AICoupling)Enum.Parse(typeof(ZALDARIX.AICoupling), comboBox_coupling.Text, true), (ZALDARIX.AIImpedance)Enum.Parse(typeof(ZALDARIX.AIImpedance), comboBox_Impedance.Text));
                        break;
                    default:
                        return;
                }

                // A and B are only stored on the global info here; nothing in this form applies
                // them to the task.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // Same mapping as cbMode_SelectedIndexChanged. "Frame" runs the task as NFinite
                // and raises IsFrame. Any other text must be an exact AIMode name, or Enum.Parse
                // throws and the error box appears.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = ZALDARIX.AIMode.NFinite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (ZALDARIX.AIMode)Enum.Parse(typeof(ZALDARIX.AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                // The designer limits these values: a rate from 2,000 to 20,000,000 and up to
                // 8,000,000 samples, with 0 allowed. The decimal casts therefore fit.
                _task.AIRawTask.SamplesToAcquire = (ulong)numSampleToAcq.Value;
                // Readiness and channels are set before the trigger is configured. If the trigger
                // parsing throws, these writes and all earlier ones stay on the task and the
                // global info.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channelIndexs;

                // Index 0 means trigger on, the same rule the enable handler uses. With trigger
                // off, only the trigger type is changed and the other trigger fields keep their
                // previous values.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = ZALDARIX.AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (ZALDARIX.AITriggerMode)Enum.Parse(typeof(ZALDARIX.AITriggerMode), comboBox_triggermode.Text);
                    _task.AIRawTask.Trigger.Analog.Source = (ZALDARIX.AIAnalogTriggerSource)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (ZALDARIX.AIAnalogTriggerComparator)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // The comparator chooses which sub-setting is filled. Edge uses the
                    // high-threshold box as its single threshold. Hysteresis takes its slope from
                    // the edge combo and uses both thresholds. Any other comparator goes to
                    // Window. The thresholds range from -10 to 10 in steps of 0.01.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == ZALDARIX.AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (ZALDARIX.AIAnalogTriggerEdge)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == ZALDARIX.AIAnalogTriggerComparator.Hysteresis)
                    {
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (ZALDARIX.AIAnalogTriggerEdge)Enum.Parse(typeof(ZALDARIX.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (ZALDARIX.AIAnalogWindowCondition)Enum.Parse(typeof(ZALDARIX.AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = ZALDARIX.AITriggerType.Immediate;
                }
                // This test does not depend on the trigger being enabled, so pre-trigger samples
                // are written whenever mode index 1 is selected, even for an Immediate trigger.
                // The box's maximum of 10,000,000 fits in a uint.
                if (comboBox_triggermode.SelectedIndex == 1)
                {
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            catch (Exception ex)
            {
                // Returning here skips Close, so the user can correct the input; writes made
                // before the exception are kept.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only the mode and the frame flag are restored. Other values written during the
            // dialog's lifetime, such as pre-trigger samples set by the enable handler, stay on
            // the task.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enabling also re-checks the trigger mode. Index 0 disables pre-samples, while index
            // 1 enables them and copies the current pre-sample count to the task at once, before
            // Check runs.
            if (comboBox1_enabletrigger.SelectedIndex == 0)//开启触发，启动采集控件中触发的相关的部分
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_triggersource.Enabled = true;
                comboBox_analogTriggerEdge.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_LowThreshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;
                if (comboBox_triggermode.SelectedIndex == 0)//延时触发-->预采样点数无
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else//预采样触发
                { 
                    numericUpDown_PreSamples.Enabled = true;
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;//需要提前进行触发配置
                }
            }
            else //不开启触发，
            {
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                comboBox_triggersource.Enabled = false;
                comboBox_analogTriggerEdge.Enabled = false;
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_LowThreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 of the trigger mode list, in Enum.GetNames order, allows a pre-sample
            // count; the same index controls the write in Check.
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;
            }
            else//延时触发中预采样点数不可调
            {
                numericUpDown_PreSamples.Enabled = false;
            }
        }


        #endregion

        /// <summary>
        /// The mode is written to the shared task as soon as the selection changes; Cancel restores
        /// the mode and frame flag saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The literal "Frame" is tested on the displayed text, then the same mapping as in
            // Check is applied. A text that is not an AIMode name makes Enum.Parse throw here, and
            // unlike Check nothing catches it.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = ZALDARIX.AIMode.NFinite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (ZALDARIX.AIMode)Enum.Parse(typeof(ZALDARIX.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
