/*
 * A dialog that edits the analog input task held by the AITaskGlobalInfo for one device name. The
 * constructor fills the combo boxes from the driver's enum names and snapshots the current mode
 * and frame flag. Several handlers write into the task as the user changes selections. OK then
 * parses the channel text and writes channels, the two coefficients, mode, rate, sample count and
 * trigger settings before closing. Cancel puts back only the snapshotted mode and frame flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaVio.AI.Implement;
using SeeSharpTools.JY.Localization;
using JalvaVio.AITask;

namespace JalvaVio.AI.Config
{
    public partial class JYPXIe69852AIConfigForm : Form
    {
        /// <summary>
        /// The form writes straight into this task and into _aITaskGlobalInfo, not into a copy, so
        /// every change is live on the shared objects.
        /// </summary>
        private SPJYPXIe69852AITask _task;
        private AITaskGlobalInfo _aITaskGlobalInfo;
        /// <summary>
        /// Taken before cbMode.SelectedIndex is set below, because that assignment fires
        /// cbMode_SelectedIndexChanged, which overwrites the task's Mode and IsFrame.
        /// </summary>
        private JYPXIe69852.AIMode _savedMode;
        private bool _savedIsFrame;

        /// <summary>
        /// Passed to ChannelParsing as the channel limit for the text box input.
        /// </summary>
        private const int MaxChannelCount = 2;
        public JYPXIe69852AIConfigForm(string deviceName)
        {
            InitializeComponent();

            _aITaskGlobalInfo = AITaskGlobalInfo.GetInstance(deviceName);
            _task = _aITaskGlobalInfo.AITask as SPJYPXIe69852AITask;

            //init controls
            _savedMode = _task.AIRawTask.Mode;
            _savedIsFrame = _aITaskGlobalInfo.IsFrame;
            // Fires cbMode_SelectedIndexChanged, so the task's mode and IsFrame change here
            // already, before the user touches anything.
            cbMode.SelectedIndex = 2;

            comboBox_coupling.Items.Clear();
            comboBox_coupling.Items.AddRange(Enum.GetNames(typeof(JYPXIe69852.AICoupling)));
            comboBox_coupling.SelectedIndex = 0;

            comboBox_impendance.Items.Clear();
            comboBox_impendance.Items.AddRange(Enum.GetNames(typeof(JYPXIe69852.AIImpedance)));
            comboBox_impendance.SelectedIndex = 0;

            cbRange.SelectedIndex = 0;

            comboBox_windowTriggerCondition.Items.Clear();
            comboBox_windowTriggerCondition.Items.AddRange(Enum.GetNames(typeof(JYPXIe69852.AIAnalogTriggerCondition)));
            comboBox_windowTriggerCondition.SelectedIndex = 0;

            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JYPXIe69852.AIAnalogTriggerSource)));
            comboBox_triggersource.SelectedIndex = 0;

            comboBox_triggermode.Items.Clear();
            comboBox_triggermode.Items.AddRange(Enum.GetNames(typeof(JYPXIe69852.AITriggerMode)));
            // Fires comboBox_triggermode_SelectedIndexChanged with index 0, which disables the
            // pre-trigger samples box.
            comboBox_triggermode.SelectedIndex = 0;

            // Index 1 is the "trigger off" choice: the handler fires and disables the whole
            // trigger group. Index 0 is read as "trigger on" everywhere else.
            comboBox1_enabletrigger.SelectedIndex = 1;

        }


        private void JYPXIe69852AIConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe69852AIConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe69852AIConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            try
            {

                // Runs first so bad channel text throws into the catch block before any task
                // setting is touched.
                int[] channels = JalvaVio.Device.DeviceUltility.ChannelParsing(tbx_ChannelsConfig.Text, MaxChannelCount);

                //Config Channels
                _task.AIRawTask.RemoveChannel(-1);
                // Range index maps to symmetric limits: 0 gives ±10, 1 gives ±2, 2 gives ±0.2.
                // Coupling and impedance are parsed back from the combo text, ignoring case.
                switch (cbRange.SelectedIndex)
                {
                    case 0:
                        _task.AIRawTask.AddChannel(channels, -10, 10,
                        (JYPXIe69852.AICoupling)Enum.Parse(typeof(JYPXIe69852.AICoupling), comboBox_coupling.Text, true),
            (JYPXIe69852.AIImpedance)Enum.Parse(typeof(JYPXIe69852.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 1:
                        _task.AIRawTask.AddChannel(channels, -2, 2,
                        (JYPXIe69852.AICoupling)Enum.Parse(typeof(JYPXIe69852.AICoupling), comboBox_coupling.Text, true),
            (JYPXIe69852.AIImpedance)Enum.Parse(typeof(JYPXIe69852.AIImpedance), comboBox_impendance.Text, true));
                        break;
                    case 2:
                        _task.AIRawTask.AddChannel(channels, -0.2, 0.2,
                        (JYPXIe69852.AICoupling)Enum.Parse(typeof(JYPXIe69852.AICoupling), comboBox_coupling.Text, true),
            (JYPXIe69852.AIImpedance)Enum.Parse(typeof(JYPXIe69852.AIImpedance), comboBox_impendance.Text, true));
                        break;

                    // With no range selected the method returns without closing the dialog, after
                    // the channels have already been removed.
                    default:
                        return;

                }
                _aITaskGlobalInfo.A = (double)numericUpDown_a.Value;
                _aITaskGlobalInfo.B = (double)numericUpDown_b.Value;
                // Both branches below set IsFrame again.
                _aITaskGlobalInfo.IsFrame = false;
                // Config Mode
                if (cbMode.Text == "Frame")
                {
                    // "Frame" is not an AIMode value. The task runs Finite, and the IsFrame
                    // flag carries the difference.
                    _task.AIRawTask.Mode = JYPXIe69852.AIMode.Finite;
                    _aITaskGlobalInfo.IsFrame = true;
                }
                else
                {
                    // Parsed without ignoreCase, so every cbMode item other than "Frame" must
                    // match an AIMode name exactly.
                    _task.AIRawTask.Mode = (JYPXIe69852.AIMode)Enum.Parse(typeof(JYPXIe69852.AIMode), cbMode.Text);
                    _aITaskGlobalInfo.IsFrame = false;
                }

                // Config SampleRate & Samples
                _task.AIRawTask.SampleRate = (double)numSampleRate.Value;
                _task.AIRawTask.SamplesToAcquire = (int)numSampleToAcq.Value;

                // Reached only when every step above succeeded.
                _aITaskGlobalInfo.IsDaqReady = true;
                _aITaskGlobalInfo.Channels = channels;

                // Index 0 selects an analog trigger. Any other choice sets an Immediate trigger
                // and leaves the analog fields as they were.
                if (comboBox1_enabletrigger.SelectedIndex == 0)
                {
                    _task.AIRawTask.Trigger.Type = JYPXIe69852.AITriggerType.Analog;
                    _task.AIRawTask.Trigger.Mode = (JYPXIe69852.AITriggerMode)Enum.Parse(typeof(JYPXIe69852.AITriggerMode), comboBox_triggermode.Text);
                    _task.AIRawTask.Trigger.Analog.Source = (JYPXIe69852.AIAnalogTriggerSource)Enum.Parse(typeof(JYPXIe69852.AIAnalogTriggerSource), comboBox_triggersource.Text, true);

                    _task.AIRawTask.Trigger.Analog.Condition = (JYPXIe69852.AIAnalogTriggerCondition)Enum.Parse(typeof(JYPXIe69852.AIAnalogTriggerCondition), comboBox_windowTriggerCondition.Text, true);

                    // The threshold box limits this to −10…10 in steps of 0.01, with a default of
                    // 3.00.
                    _task.AIRawTask.Trigger.Analog.Level = (double)numericUpDown_threshold.Value;

                    // Pre-trigger samples are written only for trigger mode index 1. For other
                    // modes the task keeps whatever value it had. The box's range of 0…10000000
                    // fits the uint cast.
                    if (comboBox_triggermode.SelectedIndex == 1)
                        _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;

                }
                else
                {
                    _task.AIRawTask.Trigger.Type = JYPXIe69852.AITriggerType.Immediate;
                }

            }
            catch (Exception ex)
            {
                // The dialog stays open. Any settings written before the failing step remain on
                // the task.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Close();

        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Undoes what cbMode_SelectedIndexChanged wrote since the constructor ran, including
            // the write triggered by the constructor itself. Other settings are left as they are.
            _task.AIRawTask.Mode = _savedMode;
            _aITaskGlobalInfo.IsFrame = _savedIsFrame;
            this.Close();
        }

        #region
        /// <summary>
        /// The trigger-mode check inside mirrors comboBox_triggermode_SelectedIndexChanged. Turning
        /// triggering back on therefore re-applies the current pre-trigger state and may write
        /// PreTriggerSamples.
        /// </summary>
        private void comboBox1_enabletrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1_enabletrigger.SelectedIndex == 0)
            {
                groupBox1_triggerparam.Enabled = true;
                groupBox1_triggerparam.Enabled = true;
                comboBox_triggermode.Enabled = true;
                comboBox_windowTriggerCondition.Enabled = true;
                numericUpDown_threshold.Enabled = true;

                numericUpDown_PreSamples.Enabled = true;
                
                if (comboBox_triggermode.SelectedIndex == 0) //continuesample 
                    numericUpDown_PreSamples.Enabled = false;
                else
                {
                    numericUpDown_PreSamples.Enabled = true;
                    // PreTriggerSamples is written here, in the trigger-mode handler and again by
                    // OK.
                    _task.AIRawTask.Trigger.PreTriggerSamples = (uint)numericUpDown_PreSamples.Value;
                }

            }
            else
            {
                groupBox1_triggerparam.Enabled = false;
                comboBox_triggermode.Enabled = false;

                comboBox_windowTriggerCondition.Enabled = false;
                numericUpDown_threshold.Enabled = false;
                numericUpDown_PreSamples.Enabled = false;

            }




        }



        private void comboBox_triggermode_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Index 1 is the only mode that enables pre-trigger samples and writes them to the
            // task right away. Every other index just disables the box.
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



        #endregion

        #region 

        /// <summary>
        /// Mode is written to the task as soon as the selection changes. Cancel restores it.
        /// </summary>
        private void cbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbMode.Text == "Frame")
            {
                _task.AIRawTask.Mode = JYPXIe69852.AIMode.Finite;
                _aITaskGlobalInfo.IsFrame = true;
            }
            else
            {
                // An item that matches no AIMode name makes Enum.Parse throw here, inside the
                // event handler and outside any try block.
                _task.AIRawTask.Mode = (JYPXIe69852.AIMode)Enum.Parse(typeof(JYPXIe69852.AIMode), cbMode.Text);
                _aITaskGlobalInfo.IsFrame = false;
            }

        }
        #endregion

    }

}
