/*
 * Edits the shared analog-input task of one device, found through AITaskGlobalInfo.GetInstance.
 * The constructor fills the combo boxes from enum names and records the task's mode and frame
 * flag. OK parses every control into the task and the global info, and closes only if nothing
 * throws; otherwise it shows the error and keeps the dialog open. The mode box and the trigger
 * boxes write to the task as soon as they change, so Cancel puts back only the recorded mode and
 * frame flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlsaDex;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using SeeSharpTools.JY.GUI;
using JalvaVio.Device;
namespace JalvaVio.AI.Config
{
    public partial class AlsaDexAIConfigForm : Form
    {
        /// <summary>
        /// Task and global info are shared with the rest of the program, so writes here outlive the
        /// dialog.
        /// </summary>
        SPAlsaDexAITask _task;
        AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Snapshot restored by Cancel, because cbMode changes write to the task immediately.
        /// </summary>
        AIMode _savedMode;
        bool _savedIsFrame;
        /// <summary>
        /// Channel bound handed to ChannelParsing when the terminal is Diff; any other terminal
        /// uses the next constant.
        /// </summary>
        const int MaxDiffChannelCount = 16;
        const int MaxSEChannelCount = 32;
        /// <summary>
        /// Setting SelectedIndex on each combo here fires its SelectedIndexChanged handler, so the
        /// task can already change while the dialog is being built.
        /// </summary>
        public AlsaDexAIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            // The device's task must be an SPAlsaDexAITask; otherwise _task is null and the
            // cbMode assignment below throws.
            _task = _aITaskGlobalInfo.AITask as SPAlsaDexAITask;
            cbTerminal.Items.Clear();
            // Items are enum names, so Enum.Parse in OK can turn cbTerminal.Text back into an
            // AITerminal.
            cbTerminal.Items.AddRange(Enum.GetNames(typeof(AITerminal)));
            // Must run before cbMode.SelectedIndex is set below, because that fires
            // cbMode_SelectedIndexChanged and overwrites Mode and IsFrame.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            cbMode.SelectedIndex = 2;
            cbTerminal.SelectedIndex = 0;
            cbRange.SelectedIndex = 0;
            //窗口触发参数
            comboBox_windowTriggerCondition.Items.Clear();
            // Each trigger combo lists its enum's names for the same reason: OK reads the choice
            // back with Enum.Parse on the text.
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;
            //触发源
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;
            //边沿触发参数
            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerEdge)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;
            //比较器选择
            comboBox_triggercomparator.Items.Clear();
            comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerComparator)));
            comboBox_triggercomparator.SelectedIndex = 0;
            //触发器触发模式参数设定
            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(AITriggerMode)));
            // Index 0 fires comboBox_triggermode_SelectedIndexChanged, which disables the
            // pre-sample box.
            comboBox_triggermode.SelectedIndex = 0;
            //默认的选择触发开关
            comboBox1_enabletrigger.SelectedIndex = 1;
        }
        private void AlsaDexAIConfigForm_Load(object sender, EventArgs e)
        {
            // Other language values leave the texts from the resource file unchanged.
            if(frmDeviceList.formlanguage=="Chinese")
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(AlsaDexAIConfigForm));
            else if (frmDeviceList.formlanguage == "English")
            { 
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(AlsaDexAIConfigForm));
            }
        }

        /// <summary>
        /// Writes channels, scaling values, mode, timing and trigger into the shared task. Any
        /// exception is caught and shown, and the dialog stays open.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int channelcount = 0;
          
                // Throws if the text is not an AITerminal name, which sends control to the message
                // box.
                AITerminal terminal = (AITerminal)Enum.Parse(typeof(AITerminal), cbTerminal.Text);                
                if (terminal == AITerminal.Diff)
                {
                    channelcount = MaxDiffChannelCount;
                }
                else
                { 
                    channelcount = MaxSEChannelCount;
                }                
             
                // Parsing runs before RemoveChannel, so a bad channel string leaves the task's
                // channels untouched.
                int[] channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, channelcount);
                _task.AIRawTask.RemoveChannel(-1);
                // Each range index halves the limit: 0 gives ±10, 1 ±5, 2 ±2.5, 3 ±1.25, 4 ±0.625.
                // Any other index returns before mode, rate or trigger are written and leaves the
                // dialog open.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channels, -10.0, 10.0, terminal);
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -5.0, 5.0, terminal);
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channels, -2.5, 2.5, terminal);
                        break;
                    case 3:
                        _task.AIRawTask.AddChannel(channels, -1.25, 1.25, terminal);
                        break;
                    case 4:
                        _task.AIRawTask.AddChannel(channels, -0.625, 0.625, terminal);
                        break;
                    default:
                        return;
                }
                _aITaskGlobalInfo.IsFrame = false;
                // Both values come from boxes limited to ±100,000,000; the designer gives A a
                // default of 1 and B 0.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                // Same mapping as cbMode_SelectedIndexChanged, repeated so the result holds even
                // if the handler never ran.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Single;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode),cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                // The designer caps the rate at 500,000 and the sample count at 1,000,000, so the
                // int cast cannot overflow.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;
                //按需挂接触发参数
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    //第一步设置触发参数
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    //第二步选择触发模式
                    _task.AIRawTask.Trigger.Mode  = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    // Pre-trigger samples are copied only for mode index 1; otherwise the task
                    // keeps its previous value.
                    if (comboBox_triggermode.SelectedIndex == 1)
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    //第三步  选择触发源
                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    //第三步选择触发比较方式  边沿   滞回   窗口模式
                    _task.AIRawTask.Trigger.Analog.Comparator = (AIAnalogTriggerComparator)Enum.Parse(typeof(AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // Edge uses only the high-threshold box; Hysteresis and the final branch,
                    // which takes any other comparator, also read the low box. Both boxes run from
                    // -10 to 10 in steps of 0.01; the high one starts at 3.0.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Edge)
                    {
                        //触发信号边沿选择
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        //触发电平值
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == AIAnalogTriggerComparator.Hysteresis)
                    {
                        //滞回触发设置
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (AIAnalogTriggerEdge)Enum.Parse(typeof(AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                        
                    }
                    else
                    {
                        //窗口触发设置
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (AIAnalogWindowCondition)Enum.Parse(typeof(AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                        
                    }
                }                
                else
                {
                    // Only the type is changed here; the analog sub-settings keep whatever they
                    // held before.
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediate;
                }
            }
            catch (Exception err)
            {
                // Returning here skips Close so the user can correct the input.
                MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }
            this.Close();
        }

        /// <summary>
        /// Restores only mode and frame flag; PreTriggerSamples written by the trigger handlers
        /// stays on the task.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }       
        
        /// <summary>
        /// Index 0 enables the trigger group and its inputs; the pre-sample box then follows the
        /// trigger mode, staying disabled for mode index 0.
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
                    numericUpDown_PreSamples.Enabled = false;//连续采集不需要采集前置点
                else {
                    numericUpDown_PreSamples.Enabled = true;
                    // PreTriggerSamples is copied here and again on OK. The box's range of 0 to
                    // 10,000,000 fits in uint.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
                    

            }
            else
            {                
                // The child controls are disabled one by one as well as the group, so they stay
                // off if the group is enabled again.
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                
                comboBox_windowTriggerCondition.Enabled = false;
                
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_LowThreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        /// <summary>
        /// Only mode index 1 uses pre-trigger samples, so the box is enabled and its value copied
        /// to the task just for that index.
        /// </summary>
        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_triggermode.SelectedIndex == 1)
            { numericUpDown_PreSamples.Enabled = true;
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
            }
            else
                numericUpDown_PreSamples.Enabled = false;
        }

        /// <summary>
        /// Comparator choice is read only when OK is pressed.
        /// </summary>
        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {           
           
        }

        /// <summary>
        /// This writes to the shared task at selection time; Cancel restores the mode and frame
        /// flag saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Frame" is not parsed as an AIMode name: it becomes Single with IsFrame set. Any
            // other text must match an AIMode name for Enum.Parse to succeed.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = AIMode.Single;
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
