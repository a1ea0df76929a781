/*
 * Edits the acquisition settings of one device's shared AI task. The constructor gets the device's
 * AITaskGlobalInfo, casts its task to SPOBNORIAAITask, saves the current mode and frame flag, and
 * fills the trigger, coupling and terminal lists from enum names. Some selection handlers write to
 * the task as soon as a list changes, including while the constructor is still running, so the
 * task can change before OK is pressed. btn_Check_Click parses the channel text, copies every
 * field to the task and global info, and marks it ready. The cancel handler puts back only the
 * mode and frame flag.
 */
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using OBNORIA;
using SeeSharpTools.JY.Localization;
using System;
using System.Windows.Forms;

namespace JalvaVio.AI.Config
{
    public partial class OBNORIAAIConfigForm : Form
    {
        /// <summary>
        /// The same object as _aITaskGlobalInfo.AITask, so writes through _task change the device's
        /// shared task directly.
        /// </summary>
        SPOBNORIAAITask _task;//用户用于配置的AI任务
        AITaskGlobalInfo _aITaskGlobalInfo;//全局共享信息
        /// <summary>
        /// Taken before cbMode is set, because setting cbMode already writes Mode and IsFrame;
        /// btn_cancel_Click puts these two back.
        /// </summary>
        AIMode _savedMode;
        bool _savedIsFrame;

        /// <summary>
        /// Passed to ChannelParsing as the channel limit.
        /// </summary>
        const int maxChannelCount = 4;//绑定控件最大通道数目，初始化设置很重要无法响应用户修改

        /// <summary>
        /// 实例化JXI采集配置窗体
        /// </summary>
        /// <param name="deviceName">设备别名</param>
        public OBNORIAAIConfigForm(string deviceName)
        {
            InitializeComponent();
            //设备别名获取设备实例
            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);//获取当前设备AI全局唯一配置实例
            // Requires the device's task to be an SPOBNORIAAITask; otherwise the as-cast gives
            // null and the next line throws.
            _task = _aITaskGlobalInfo.AITask as SPOBNORIAAITask;
            //通道配置初始化
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // The handler is wired in InitializeComponent, so this assignment runs
            // cbMode_SelectedIndexChanged and writes to the task at once.
            cbMode.SelectedIndex = 2;
            cbRange.SelectedIndex = 0;


            //trigger初始化
            comboBox_TriggerSource.Items.Clear();
            // Filling from Enum.GetNames lets Enum.Parse on each list's Text succeed later, and
            // makes index i the i-th declared name.
            comboBox_TriggerSource.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerSource)));
            comboBox_TriggerSource.SelectedIndex = 0;
            comboBox_triggerCondition.Items.Clear();
            comboBox_triggerCondition.Items.AddRange(Enum.GetNames(typeof(AIAnalogTriggerCondition)));
            comboBox_triggerCondition.SelectedIndex = 0;
            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(AITriggerMode)));
            comboBox_triggermode.SelectedIndex = 0;
            // Runs comboBox1_enabletrigger_SelectedIndexChanged; index 1 disables the trigger
            // group and writes nothing to the task.
            comboBox1_enabletrigger.SelectedIndex = 1;

            comboBox_coupling.Items.Clear();
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(Coupling)));
            comboBox_coupling.SelectedIndex = 1;

            comboBox_terminal.Items.Clear();
            comboBox_terminal.Items.AddRange(Enum.GetNames(typeof(AITerminal)));
            comboBox_terminal.SelectedIndex = 0;

            comboBox_enableiepe.SelectedIndex = 1;
        }

        private void OBNORIAAIConfigForm_Load(object sender, EventArgs e)
        {
            // Any other value keeps the resources applied by InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(OBNORIAAIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(OBNORIAAIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                //1、解析通道并重新配置
                int[] chnlIndexs = DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, maxChannelCount);

                _task.AIRawTask.RemoveChannel(-1);
                if (comboBox_enableiepe.SelectedIndex == 0)
                {
                    // Every channel gets the fixed limits -10 and 10, and cbRange is not read. The
                    // final argument is true only when comboBox_enableiepe is at index 0.
                    _task.AIRawTask.AddChannel(chnlIndexs, -10, 10, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text), (AITerminal)Enum.Parse(typeof(AITerminal), comboBox_terminal.Text),true);

                }
                else
                {
                    _task.AIRawTask.AddChannel(chnlIndexs, -10, 10, (Coupling)Enum.Parse(typeof(Coupling), comboBox_coupling.Text), (AITerminal)Enum.Parse(typeof(AITerminal), comboBox_terminal.Text),false);
                }
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                _aITaskGlobalInfo.IsFrame = false;
                // Same mapping as cbMode_SelectedIndexChanged, written again so the task matches
                // the list even if no change event fired.
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);//不含Frame模式
                    _aITaskGlobalInfo.IsFrame = false;
                }
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                // The casts stay in range because the designer caps numSampleToAcq at 1,000,000
                // and numericUpDown_PreSamples at 10,000,000.
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;
                // This branch doesn't set Trigger.Type; it keeps the value last written, which is
                // Analog when the enable-trigger handler ran with index 0.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                    if (comboBox_triggermode.SelectedIndex == 1)
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                    _task.AIRawTask.Trigger.Analog.Condition = (AIAnalogTriggerCondition)Enum.Parse(typeof(AIAnalogTriggerCondition), comboBox_triggerCondition.Text);
                    _task.AIRawTask.Trigger.Analog.Threshold = (double)numericUpDown_highthreshold.Value;
                }
                else
                {
                    _task.AIRawTask.Trigger.Type = AITriggerType.None;
                }

                // Reached only when every step above succeeded, so Channels and the ready flag
                // never reflect a failed parse.
                _aITaskGlobalInfo.IsDaqReady = true;//标记配置表已发生修改，配置表已经准备就绪
                _aITaskGlobalInfo.Channels = chnlIndexs;

            }
            catch (Exception error)
            {
                // Writes made before the exception stay on the task; the form stays open so the
                // input can be corrected.
                MessageBox.Show(this, error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Trigger values written by the selection handlers are not undone. The designer gives
            // this button DialogResult.Cancel, which closes the form when it is shown modally.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
        }

        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_triggerCondition.Enabled = true;
                numericUpDown_highthreshold.Enabled = true;
                numericUpDown_PreSamples.Enabled = true;
                // Trigger settings are copied to the task when this selection changes.
                // btn_Check_Click writes them again, and sets no trigger when it is disabled.
                this._task.AIRawTask.Trigger.Type = AITriggerType.Analog;
                // These parses succeed because the list texts come from Enum.GetNames of the same
                // enums.
                this._task.AIRawTask.Trigger.Mode = (AITriggerMode)Enum.Parse(typeof(AITriggerMode), comboBox_triggermode.Text);
                this._task.AIRawTask.Trigger.Analog.Condition = (AIAnalogTriggerCondition)Enum.Parse(typeof(AIAnalogTriggerCondition), comboBox_triggerCondition.Text);
                this._task.AIRawTask.Trigger.Analog.Threshold = (double)numericUpDown_highthreshold.Value;
                // Index 0 is the first declared AITriggerMode name; only the other modes use a
                // pre-trigger count.
                if (comboBox_triggermode.SelectedIndex == 0)
                {
                    numericUpDown_PreSamples.Enabled = false;
                }
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }
            }
            else
            {
                //关闭分组中的选项的使能选项
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;
                comboBox_triggerCondition.Enabled = false;
                numericUpDown_highthreshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;
            }

        }

        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 enables the pre-trigger count and copies its current value to the task;
            // edits made to the number later are copied only by btn_Check_Click.
            if (comboBox_triggermode.SelectedIndex == 1)
            {
                numericUpDown_PreSamples.Enabled = true;
                this._task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
            }
            else
            {
                numericUpDown_PreSamples.Enabled = false;
            }
        }

        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Frame" maps to a Finite acquisition with IsFrame set to true. Any other text must
            // be an AIMode name, or Enum.Parse throws here.
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (AIMode)Enum.Parse(typeof(AIMode), cbMode.Text);//不含Frame模式
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
    }
}
