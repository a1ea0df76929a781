/*
 * Edits the update rate and trigger settings of the AO task that AOTaskGlobalInfo holds for one
 * device name. The constructor copies the task's current values into the controls.
 * cbTrgType_SelectedIndexChanged turns the edge and source boxes off for Soft and Immediate and
 * refills them for any other type. btn_Check_Click writes the control values back into the task
 * and closes with OK. Cancel closes without writing, so the task changes only through Check.
 */
using BelbeDex;
using JalvaVio.DOTask;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class BelbeDexAOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Check writes through this reference into the task object that AOTaskGlobalInfo holds.
        /// </summary>
        SPBelbeDexAOTask _task;
        AOTaskGlobalInfo _aoTaskGlobalInfo;

        public BelbeDexAOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            //import taskInfo
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The device's AOTask must be an SPBelbeDexAOTask; otherwise as gives null and the
            // next line throws NullReferenceException.
            _task = _aoTaskGlobalInfo.AOTask as SPBelbeDexAOTask;
            // NumericUpDown throws ArgumentOutOfRangeException unless the stored rate lies within
            // the designer range of 31250000 to 250000000.
            this.numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;
            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // With DropDownList style, setting Text selects the matching name and raises
            // SelectedIndexChanged, because InitializeComponent has already wired that handler.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            // For Soft and Immediate, the edge and source lists stay empty until the user picks
            // another type.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.Soft ||
                _task.AORawTask.Trigger.Type == AOTriggerType.Immediate)
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
                return;
            }
            cbTrgEdge.Enabled = true;
            comboBox_triggersource.Enabled = true;
            cbTrgEdge.Items.Clear();
            cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
            cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
            comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
        }

        private void BelbeDexAOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any other language value keeps the texts from the form's default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(BelbeDexAOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(BelbeDexAOAdvancedConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            // The control keeps typed entries within its range, so the saved rate is between
            // 31250000 and 250000000.
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;

            // The items are the enum's own names, so Parse always finds a match here.
            _task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), cbTrgType.Text);
            // Edge and source are saved only for Digital; other types leave the task's
            // earlier values.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.Digital)
            {
                _task.AORawTask.Trigger.Digital.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), comboBox_triggersource.Text);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// This repeats the constructor's test on the chosen name. Each switch to another type
        /// refills both lists and reselects the task's stored edge and source, not the user's last
        /// pick.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()) ||
                cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
                return;
            }
            cbTrgEdge.Enabled = true;
            comboBox_triggersource.Enabled = true;
            cbTrgEdge.Items.Clear();
            cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
            cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
            comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
        }
    }
}
