/*
 * Loads the update rate and trigger settings of a device's shared analog output task into the
 * controls, and writes them back when the check button is clicked. Trigger choices are shown and
 * parsed by enum name, so each list's text always maps back to an enum value. Picking a trigger
 * type turns the edge and source lists on or off. The check button closes with OK, and cancel
 * closes with Cancel without writing anything back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlsaDex;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AO.Config
{
    public partial class AlsaDexAOAdvancedConfigForm : Form
    {

        /// <summary>
        /// Refers to the same task object held by the shared info, so the assignments in
        /// btn_Check_Click change that task directly.
        /// </summary>
        private SPAlsaDexAOTask _task;
        private AOTaskGlobalInfo _aoTaskGlobalInfo;

        public AlsaDexAOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The shared task for this device must be an SPAlsaDexAOTask, or the as-cast yields
            // null and the next line throws.
            _task = _aoTaskGlobalInfo.AOTask as SPAlsaDexAOTask;
            // The control only accepts values from 3 to 3000000, so a stored rate outside that
            // range makes this assignment throw.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;
            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // Setting Text on this drop-down list selects the matching name and raises
            // cbTrgType_SelectedIndexChanged, which already sets the edge and source lists before
            // the block below.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            // None and software triggers use no edge or source, so those lists stay disabled and
            // unfilled.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.NoneTrigger || _task.AORawTask.Trigger.Type == AOTriggerType.SoftwareTrigger)
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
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

        private void btn_Check_Click(object sender, EventArgs e)
        {

            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;
            _task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), cbTrgType.Text);
            // Edge and source are written only for a digital trigger; for any other type, the
            // stored values stay as they were.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.DigitalTrigger)
            {
                _task.AORawTask.Trigger.Digital.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), comboBox_triggersource.Text);
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void AlsaDexAOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // If formlanguage matches neither value, no language is set and the form keeps its
            // default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(AlsaDexAOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(AlsaDexAOAdvancedConfigForm));
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(AOTriggerType.NoneTrigger.ToString()) ||
              cbTrgType.Text.Equals(AOTriggerType.SoftwareTrigger.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
                // Refilling the lists discards any pick that was not saved and shows the task's
                // stored edge and source again.
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
                comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }
   }
}
