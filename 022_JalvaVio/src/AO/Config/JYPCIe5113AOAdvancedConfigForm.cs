/*
 * Dialog that edits the update rate and trigger settings of one device's AO task, writing them
 * straight into that shared task object. The constructor copies the task's values into the
 * controls. The trigger-type handler enables, disables and refills the edge and source lists. The
 * OK handler parses the control texts back into the task. Cancel writes nothing, so the task keeps
 * its prior settings.
 */
using VALDERIX;
using JalvaVio.AO.Config.XmlProcess;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYPCIe5113AOAdvancedConfigForm : Form
    {
        private SPJYPCIe5113AOTask _task = null;
        AOTaskGlobalInfo _aoTaskGlobalInfo;
        /// <summary>
        /// The device's AO task must be an SPJYPCIe5113AOTask, or the as-cast gives null and the
        /// next line throws. Its update rate must also lie in the control's 3 to 2000000 range, or
        /// the NumericUpDown assignment throws.
        /// </summary>
        public JYPCIe5113AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            _task = _aoTaskGlobalInfo.AOTask as SPJYPCIe5113AOTask;
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // Setting Text on this drop-down list selects the matching item and raises
            // SelectedIndexChanged, so cbTrgType_SelectedIndexChanged has already run once before
            // the check below.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();

            // None and Soft need no edge or source, so both lists stay empty and disabled.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.None
                || _task.AORawTask.Trigger.Type == AOTriggerType.Soft)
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
        /// <summary>
        /// The language comes from the static frmDeviceList.formlanguage. Any value other than
        /// "Chinese" or "English" leaves the texts applied by InitializeComponent.
        /// </summary>
        private void JYPCIe5510AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe5113AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPCIe5113AOAdvancedConfigForm));
            }
        }
        /// <summary>
        /// Edge and source are read back only for the Digital type. For every other type, the
        /// task's stored digital edge and source stay as they were.
        /// </summary>
        private void btn_Check_Click(object sender, EventArgs e)
        {
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;
            _task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), cbTrgType.Text);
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
        /// A type that needs an edge and source refills both lists from the task's stored values,
        /// not from picks made earlier in this dialog, so switching away and back drops unsaved
        /// choices. Switching to None or Soft only disables the lists and keeps their items.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(AOTriggerType.None.ToString()) || cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()))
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
    }
}
