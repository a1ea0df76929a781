/*
 * Edits the analog-input settings of the task that AITaskGlobalInfo.GetInstance shares for one
 * device name. The constructor fills the combo boxes from enum names and picks default selections.
 * Load then applies the language. OK parses the controls into the task and shared info, and closes
 * only if nothing threw. Mode changes reach the task as soon as they are picked. Cancel writes
 * back the mode and frame flag captured at construction.
 */
using System;
using System.Windows.Forms;
using ObroTix;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AI.Config
{
    public partial class ObroTixAIConfigForm : Form
    {
        /// <summary>
        /// Obtained with an as cast, so the shared task must be an SPObroTixAITask; otherwise this
        /// is null and reading its Mode in the constructor throws.
        /// </summary>
        private SPObroTixAITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        private AIMode _savedMode;
        private bool _savedIsFrame;
        /// <summary>
        /// Upper bound passed to channel parsing whatever terminal type is chosen.
        /// </summary>
        private const int MaxDiffChannelCount = 8;//板卡最大通道数

        public ObroTixAIConfigForm(string deviceName)
        {
            InitializeComponent();
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as SPObroTixAITask;

            #region 初始化选项

            // The designer adds no terminal items, so the list is built from AITerminal names; OK
            // later parses the selected text back with Enum.Parse.
            if (cbTerminal.Items.Count == 0)
            {
                cbTerminal.Items.AddRange(Enum.GetNames(typeof(AITerminal)));
            }
            // Captured before the default mode is selected, because setting cbMode.SelectedIndex
            // fires cbMode_SelectedIndexChanged, which already writes a mode to the task.
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Index 2 is the last of the three resource-defined mode items.
            if (cbMode.SelectedIndex < 0)
                cbMode.SelectedIndex = 2;
            if (cbTerminal.SelectedIndex < 0)
                cbTerminal.SelectedIndex = 0;
            if (cbRange.SelectedIndex < 0)
                cbRange.SelectedIndex = 0;
            if (cbCoupling.Items.Count == 0)
            {
                cbCoupling.Items.AddRange(Enum.GetNames(typeof(Coupling)));
            }
            if (cbCoupling.SelectedIndex < 0)
                cbCoupling.SelectedIndex = 0;

            // Each trigger list is cleared and refilled from its enum, so its text always parses
            // back in OK.
            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(AITriggerMode)));
            comboBox_triggermode.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_analogTriggerEdge.Items.Clear();
            comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerCondition)));
            comboBox_analogTriggerEdge.SelectedIndex = 0;

            // Index 1 means trigger disabled; setting it fires the handler that disables the
            // trigger group box.
            comboBox1_enabletrigger.SelectedIndex = 1;

            #endregion
        }

        private void ObroTixAIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value leaves the form's default resources in place.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(ObroTixAIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(ObroTixAIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                int maxChannelCount = 0;
                // Enum.Parse throws on text that matches no name; the catch below shows the
                // message and keeps the dialog open.
                AITerminal aiInput = (AITerminal)Enum.Parse(typeof(AITerminal), cbTerminal.Text);
                Coupling coupling = (Coupling)Enum.Parse(typeof(Coupling), cbCoupling.Text);

                maxChannelCount = MaxDiffChannelCount;
                //更新通道配置
                int[] channels = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, maxChannelCount);

                // Called before the range switch adds the parsed channels.
                _task.AIRawTask.RemoveChannel(-1);

                //设置量程，PXI69529只有-10~10V或-1~1V量程
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channels, -10, 10, coupling, aiInput, checkBoxIEPE.Checked);
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -1, 1, coupling, aiInput, checkBoxIEPE.Checked);
                        break;
                    // cbRange has two designer items, so user selections reach only 0 or 1; any
                    // other index leaves without a message or closing.
                    default:
                        return;
                }

                // A defaults to 1 and B to 0, each limited to ±100,000,000.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;

                // "Frame" is not an AIMode name; it becomes Finite plus IsFrame, while other texts
                // must match AIMode names.
                _aITaskGlobalInfo.IsFrame = false;
                if(cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }
                // The designer limits the rate to 8000–204800 and the sample count to 0–1,000,000
                // with no decimals, so the int cast loses nothing.
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;

                // Reached only if every step above succeeded.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;

                // Index 0 means trigger enabled. Otherwise the task's trigger type is set to
                // immediate.
                if(comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                    // Parsing ignores case here.
                    _task.AIRawTask.Trigger.Analog.Source = (AIAnalogTriggerSource)Enum.Parse(typeof(AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Condition = (AIAnalogTriggerCondition)Enum.Parse(typeof(AIAnalogTriggerCondition), comboBox_analogTriggerEdge.Text, true);
                    _task.AIRawTask.Trigger.Analog.Level = (double)numericUpDown_threshold.Value;
                    // Delay steps by 0.01 within 0–10000; the threshold spans -10 to 10 with
                    // default 3.00.
                    _task.AIRawTask.Trigger.Delay = (double)numericUpDown_delaytime.Value;
                }
                else
                {
                    // Only the type changes; earlier analog settings stay on the trigger object.
                    _task.AIRawTask.Trigger.Type = AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                // Settings written before the exception stay on the task.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Only mode and frame flag are restored, since the mode handler is the only code that
            // changes the task before OK.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            Close();
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The delay control has no own toggle; it follows the group box, which disables all
            // its children.
            if(comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;

                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_triggersource.Enabled = true;
                comboBox_analogTriggerEdge.Enabled = true;
                numericUpDown_threshold.Enabled = true;
            }
            else
            {
                groupBox1_triggerparam.Enabled = false;

                comboBox_triggermode.Enabled = false;
                comboBox_triggersource.Enabled = false;
                comboBox_analogTriggerEdge.Enabled = false;
                numericUpDown_threshold.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the mode to the shared task as soon as it is picked; Cancel restores the mode
        /// saved when the dialog opened.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mapping as OK, applied immediately on each selection, including the
            // constructor's default.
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
