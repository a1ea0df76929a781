/*
 * Lets the user edit the update rate and trigger settings of the analog-output task stored for one
 * device. The constructor gets the per-device AOTaskGlobalInfo, casts its AOTask to
 * SPJYPXIe5516AOTask, and loads the current values into the controls. Picking a trigger type turns
 * the edge and source lists on or off. OK writes the control values back into AORawTask and closes
 * with DialogResult.OK. Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALLENOR;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AO.Config
{
    public partial class JYPXIe5516AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// The OK handler writes the accepted values straight into this task's AORawTask; the form
        /// keeps no other copy of the settings.
        /// </summary>
        SPJYPXIe5516AOTask _task;
        AOTaskGlobalInfo _aoTaskGlobalInfo;

        public JYPXIe5516AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            this._aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The device's AOTask must be an SPJYPXIe5516AOTask: the as cast otherwise gives null,
            // and reading AORawTask on the next line throws.
            this._task = this._aoTaskGlobalInfo.AOTask as SPJYPXIe5516AOTask;
            // The stored rate must lie in the designer range of 3 to 2,860,000, or assigning Value
            // throws.
            this.numUpdateRate.Value = (decimal)this._task.AORawTask.UpdateRate;
            this.cbTrgType.Items.Clear();
            // The list holds enum member names, so the Text set below and Enum.Parse in the OK
            // handler both match by name.
            this.cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // Setting Text selects the matching item, which raises SelectedIndexChanged; the
            // handler's enable logic therefore already runs here.
            this.cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            // Immediate and Soft need no edge or source, so those lists stay disabled and empty;
            // any other type fills them from the task's Digital settings.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.Immediate || (_task.AORawTask.Trigger.Type == AOTriggerType.Soft))
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }

        private void JYPXIe5516AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Only the exact strings Chinese and English change the language; any other value
            // keeps the resources applied by InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe5516AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe5516AOAdvancedConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            _task.AORawTask.UpdateRate = (double)this.numUpdateRate.Value;
            // Parses the selected name back to the enum value; this works because the items came
            // from Enum.GetNames.
            this._task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), this.cbTrgType.Text);
            // Edge and source are saved only for Digital; for any other type the task keeps its
            // earlier Digital values.
            if (this._task.AORawTask.Trigger.Type == AOTriggerType.Digital)
            {
                this._task.AORawTask.Trigger.Digital.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), this.cbTrgEdge.Text);
                this._task.AORawTask.Trigger.Digital.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), this.comboBox_triggersource.Text);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns without touching the task, so the settings stay as loaded.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares against enum names because the list holds names. Choosing any type other
            // than Immediate or Soft rebuilds both lists and resets them to the task's stored
            // Digital values, so an unsaved pick made earlier is replaced.
            if (this.cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()) || this.cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()))
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }
    }
}
