/*
 * Dialog that edits the update rate and trigger settings of the analog-output task registered for
 * one device name. The constructor copies the shared task's current values into the controls.
 * cbTrgType_SelectedIndexChanged enables and refills the edge and source lists whenever the
 * trigger type changes. btn_Check_Click writes the controls back into the same task object before
 * closing with OK, while Cancel closes without writing, so the task keeps its earlier values.
 */
using System;
using System.Windows.Forms;
using ZALLENOR;
using SeldaTec.JY.DataLogger;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AO.Config
{
    public partial class JYPCIe5516AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Refers to the task held by the device's AOTaskGlobalInfo instance, so writes through it
        /// change that object itself.
        /// </summary>
        SPJYPCIe5516AOTask _task;
        AOTaskGlobalInfo _aoTaskGlobalInfo;
        public JYPCIe5516AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();

            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The device's task must be an SPJYPCIe5516AOTask; any other type gives null here and
            // the next line throws.
            _task = _aoTaskGlobalInfo.AOTask as SPJYPCIe5516AOTask;
            // The designer allows only 3 to 2860000, so a stored rate outside that range throws; a
            // rate of 100000.0 shows as 100000.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;
            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // With a DropDownList, setting Text selects the matching name and raises
            // SelectedIndexChanged, so the handler below already runs once during construction.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            // Immediate and Soft need neither edge nor source, so both lists are disabled for
            // them.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.Immediate || _task.AORawTask.Trigger.Type == AOTriggerType.Soft)
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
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
            // Enum.Parse throws on text that is not an AOTriggerType name; the list holds only
            // those names.
            _task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), cbTrgType.Text);
            // Edge and source are written only for Digital; for other types the task keeps its
            // previous edge and source.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.Digital)
            {
                _task.AORawTask.Trigger.Digital.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), comboBox_triggersource.Text);
            }
            // DialogResult is set before Close so a caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void JYPCIe5516AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any value other than Chinese or English leaves the texts that InitializeComponent
            // applied from resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe5516AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang(@"en", this, typeof(JYPCIe5516AOAdvancedConfigForm));
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares by name because the list holds enum names; choosing Immediate or Soft
            // disables the other two lists without clearing their items.
            if (cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()) || cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
                // Clearing before refilling keeps repeated type changes from duplicating entries,
                // and the lists then preselect the task's stored edge and source, not the last
                // choice shown.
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
