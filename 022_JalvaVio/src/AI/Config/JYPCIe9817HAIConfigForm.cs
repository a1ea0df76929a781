/*
 * A WinForms dialog that configures the analog-input task for one device: the constructor fills
 * the combo boxes and looks up the task, selection handlers write some settings (mode, frame flag,
 * pre-trigger samples) into the task as soon as they change, and the OK handler writes the rest
 * (channels, range, coupling, impedance, rate, sample count, trigger). Cancel puts back only the
 * mode and frame flag captured in the constructor. Everything is written into the task and the
 * global-info object directly, so there is no separate copy to commit. Any exception during OK is
 * shown in a message box and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SeeSharpTools.JY.GUI;

namespace JalvaVio.AI.Config
{
    public partial class JYPCIe9817HAIConfigForm : Form
    {
        #region Variable

        /// <summary>
        /// Obtained with an "as" cast, so it is null when the global task is of another type, and
        /// the constructor then throws on its next access to it.
        /// </summary>
        private Implement.SPJYPCIe9817HAITask _task;
        private AITask.AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Snapshot of the task mode for Cancel. It must be taken before cbMode gets a selection,
        /// because that selection fires cbMode_SelectedIndexChanged, which overwrites the mode.
        /// </summary>
        private JY9810.AIMode _savedMode;
        /// <summary>
        /// Snapshot of the frame flag for Cancel, taken for the same reason as the mode.
        /// </summary>
        private bool _savedIsFrame;
        /// <summary>
        /// Upper channel count passed to ChannelParsing when the channel text is parsed.
        /// </summary>
        private const int MaxChannelCount = 4;

        #endregion

        #region Function

        #region Construction

        public JYPCIe9817HAIConfigForm(string deviceName)
        {
            // Creates the controls and attaches their SelectedIndexChanged handlers, so each
            // SelectedIndex assignment below already runs a handler.
            InitializeComponent();

            // The form writes straight into this object looked up by device name.
            _aITaskGlobalInfo = AITask.AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as Implement.SPJYPCIe9817HAITask;

            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Setting the index fires cbMode_SelectedIndexChanged, which writes the mode and frame
            // flag to the task while the dialog is opening.
            cbMode.SelectedIndex = 2;

            comboBox_coupling.Items.Clear();
            // The items are the enum names, so the Enum.Parse calls on the combo text in
            // btn_Check_Click can map them back.
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(JY9810.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;
            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(JY9810.AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;

            // Index 0 is the -50..50 range that btn_Check_Click adds channels with.
            cbRange.SelectedIndex = 0;

            ///增加模拟窗口触发条件选择
            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogWindowCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;


                ///增加触发参数设置
                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerSource)));
                // Setting SelectedIndex to 0 on the trigger-mode combo further down runs its
                // handler, which disables the pre-samples box.
                comboBox_triggersource.SelectedIndex = 0;
                comboBox_analogTriggerEdge.Items.Clear();
                comboBox_analogTriggerEdge.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerEdge)));
                comboBox_analogTriggerEdge.SelectedIndex = 0;
                comboBox_triggercomparator.Items.Clear();
                comboBox_triggercomparator.Items.AddRange(Enum.GetNames(typeof(JY9810.AIAnalogTriggerComparator)));
                comboBox_triggercomparator.SelectedIndex = 0;
                comboBox_triggermode.Items.Clear();
                comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JY9810.AITriggerMode)));
                comboBox_triggermode.SelectedIndex = 0;

            // Index 1 runs the enable-trigger handler's else branch, so the trigger controls start
            // disabled.
            comboBox1_enabletrigger.SelectedIndex = 1; //默认不启用模拟输入触发
        }

        #endregion

        #region UI Conrtroller

        private void JYPCIe9817HAIConfigForm_Load(object sender, EventArgs e)
        {
            // Any value other than "Chinese" or "English" leaves the designer resources as they
            // are.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPCIe9817HAIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPCIe9817HAIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from parsing lands in the catch below, before anything is written
                // to the task.
                int[] analogChs = Device.DeviceUltility.ChannelParsing(this.tbx_ChannelsConfig.Text, MaxChannelCount);

                if (cbRange.SelectedIndex != 0 && cbRange.SelectedIndex != 1)
                {
                    throw new InvalidOperationException("The selected range is not supported.");
                }
                // The existing channels are removed before the range switch.
                _task.AIRawTask.RemoveChannel(-1);

                // cbRange has four items, but only index 0 (-50..50) and index 1 (-25..25) add
                // channels. Any other index is rejected above with an error, before any channel
                // is removed, and the dialog stays open.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(analogChs, -50, 50,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)
                            );
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(analogChs, -25, 25,
                            (JY9810.AICoupling)Enum.Parse(typeof(JY9810.AICoupling), comboBox_coupling.Text, true),
                            (JY9810.AIImpedance)Enum.Parse(typeof(JY9810.AIImpedance), comboBox_impendance.Text, true)
                            );
                        break;
                    default:
                        return;
                }

                // Copied as doubles from spinners whose designer defaults are 1 for a and 0 for b,
                // each limited to plus or minus 100000000.
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;

                _aITaskGlobalInfo.IsFrame=false;
                if (cbMode.Text == "Frame")
                {
                    _task.AIRawTask.Mode = JY9810.AIMode.Frame;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    // Unlike the coupling and impedance parses, this parse is case-sensitive. A
                    // text that matches no AIMode name throws, and the message box shows the
                    // error.
                    _task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), this.cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }

                // The spinner allows 2000 to 125000000 and defaults to 20000000. Writes made
                // before an exception later in this block stay on the task.
                _task.AIRawTask.SampleRate = (double)this.numSampleRate.Value;
                // The spinner has no decimal places and allows 0 to 1000000, so the UInt64 cast is
                // exact.
                _task.AIRawTask.SamplesToAcquire = (UInt64)this.numSampleToAcq.Value;

                // Reached only when channels, mode, rate and count were all written without an
                // exception.
                _aITaskGlobalInfo.IsDaqReady = true;//连接成功
                _aITaskGlobalInfo.Channels = analogChs;//记录通道


                // Index 0 means the trigger is enabled. When it is disabled, the task is set back
                // to an immediate start.
                if (this.comboBox1_enabletrigger.SelectedIndex ==0)
                {
                    ///配置模拟输入触发
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Analog;
                    // Also parsed case-sensitively from the combo text.
                    _task.AIRawTask.Trigger.Mode = (JY9810.AITriggerMode)Enum.Parse(typeof(JY9810.AITriggerMode), comboBox_triggermode.Text);
                    // This is written whenever the trigger is enabled, even when the pre-samples
                    // box is disabled by trigger mode index 0. The spinner allows 0 to 10000000.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
                    _task.AIRawTask.Trigger.Analog.Source = (JY9810.AIAnalogTriggerSource)Enum.Parse(typeof(JY9810.AIAnalogTriggerSource), comboBox_triggersource.Text, true);
                    _task.AIRawTask.Trigger.Analog.Comparator = (JY9810.AIAnalogTriggerComparator)Enum.Parse(typeof(JY9810.AIAnalogTriggerComparator), comboBox_triggercomparator.Text, true);
                    // The comparator decides which sub-object gets the thresholds. The
                    // high-threshold spinner (range -10 to 10, step 0.01, default 3.0) is shared,
                    // and it becomes Threshold for Edge.
                    if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Edge)
                    {
                        _task.AIRawTask.Trigger.Analog.Edge.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Edge.Threshold = (double)numericUpDown_highthreshold.Value;
                    }
                    else if (_task.AIRawTask.Trigger.Analog.Comparator == JY9810.AIAnalogTriggerComparator.Hysteresis)
                    {
                        // Hysteresis reuses the edge-slope combo for its slope.
                        _task.AIRawTask.Trigger.Analog.Hysteresis.Slope = (JY9810.AIAnalogTriggerEdge)Enum.Parse(typeof(JY9810.AIAnalogTriggerEdge), comboBox_analogTriggerEdge.Text, true);
                        _task.AIRawTask.Trigger.Analog.Hysteresis.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Hysteresis.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }
                    else
                    {
                        // Every comparator other than Edge and Hysteresis is configured as a
                        // window, using the window condition and both thresholds.
                        _task.AIRawTask.Trigger.Analog.Window.Condition = (JY9810.AIAnalogWindowCondition)Enum.Parse(typeof(JY9810.AIAnalogWindowCondition), comboBox_windowTriggerCondition.Text, true);
                        _task.AIRawTask.Trigger.Analog.Window.HighThreshold = (double)numericUpDown_highthreshold.Value;
                        _task.AIRawTask.Trigger.Analog.Window.LowThreshold = (double)numericUpDown_LowThreshold.Value;
                    }

                }
                else
                {
                    // Only the type changes; analog trigger settings from an earlier confirmation
                    // remain on the task.
                    _task.AIRawTask.Trigger.Type = JY9810.AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only on success; the catch returns first, so the dialog stays open after an
            // error.
            this.Close();
        }

        /// <summary>
        /// Cancel restores the mode and frame flag saved when the form opened. Pre-trigger samples
        /// already written by the selection handlers are not rolled back.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult to Cancel.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }


        /// <summary>
        /// Index 0 enables the trigger group. Index 1, the constructor default, disables every
        /// trigger control.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox1_enabletrigger.SelectedIndex ==0)
            {
                this.groupBox1_triggerparam.Enabled = true;
                
                this.groupBox1_triggerparam.Enabled = true;
                this.comboBox_triggermode.Enabled = true;
                this.comboBox_windowTriggerCondition.Enabled = true;
                this.numericUpDown_highthreshold.Enabled = true;
                this.numericUpDown_LowThreshold.Enabled = true;
                this.numericUpDown_PreSamples.Enabled = true;

                // Pre-samples stay disabled for trigger mode index 0 and are enabled for any other
                // index.
                if (this.comboBox_triggermode.SelectedIndex == 0)
                    this.numericUpDown_PreSamples.Enabled = false;
                else
                    this.numericUpDown_PreSamples.Enabled = true;
                // PreTriggerSamples is written here, in the trigger-mode handler and in
                // btn_Check_Click.
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
            }
            else
            {
                this.groupBox1_triggerparam.Enabled = false;
                this.comboBox_triggermode.Enabled = false;
                this.comboBox_windowTriggerCondition.Enabled = false;
                this.numericUpDown_highthreshold.Enabled = false;
                this.numericUpDown_LowThreshold.Enabled = false;
                this.numericUpDown_PreSamples.Enabled = false;
            }
        }


        /// <summary>
        /// 触发模式控制数字触发开始的样本数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 enables the pre-samples box; every other index disables it. The
            // enable-trigger handler instead enables it for any nonzero index.
            if (this.comboBox_triggermode.SelectedIndex == 1)
            {
                this.numericUpDown_PreSamples.Enabled = true;
                _task.AIRawTask.Trigger.PreTriggerSamples = (uint)this.numericUpDown_PreSamples.Value;
            }
            else
                this.numericUpDown_PreSamples.Enabled = false;
        }

        private void comboBox_triggercomparator_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every mode selection, including the one made in the constructor, so the task
        /// mode changes before OK is pressed. A text that matches no AIMode name makes Enum.Parse
        /// throw out of this handler.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).Text == "Frame")
            {
                _task.AIRawTask.Mode = JY9810.AIMode.Frame;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                _task.AIRawTask.Mode = (JY9810.AIMode)Enum.Parse(typeof(JY9810.AIMode), ((ComboBox)sender).Text);
                _aITaskGlobalInfo.IsFrame = false;
            }
        }
        #endregion


        #endregion
        
    }
}
