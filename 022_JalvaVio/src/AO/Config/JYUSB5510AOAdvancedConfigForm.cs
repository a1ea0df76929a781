/*
 * Edits the update rate and trigger settings of one device's shared analog-output task in a
 * dialog. The constructor looks the task up through AOTaskGlobalInfo.GetInstance and fills the
 * controls from its AORawTask. Changing the trigger type enables or disables the edge and source
 * lists and refills them. OK writes the controls back into the task and closes with
 * DialogResult.OK, while Cancel closes without writing anything.
 */
using SeeSharpTools.JY.DSP.SoundVibration;
using SeeSharpTools.JY.Localization;
using System;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYUSB5510AOAdvancedConfigForm : Form
    {
        private SPJYUSB5510AOTask _task;
        private AOTaskGlobalInfo _aoTaskGlobalInfo;

        public JYUSB5510AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The cast uses as, so the device's registered AOTask must be an SPJYUSB5510AOTask;
            // any other type leaves _task null and the next line throws.
            _task = _aoTaskGlobalInfo.AOTask as SPJYUSB5510AOTask;

            // NumericUpDown throws for values outside its designer range of 3 to 2860000, so a
            // stored rate such as 5000000 fails here.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AOTriggerType)));
            // Setting Text on a drop-down list selects the matching item, which already fires
            // cbTrgType_SelectedIndexChanged; the block below then repeats the same enabling and
            // filling.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();

            // For Immediate and Soft, the edge and source lists stay empty and disabled.
            if (_task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Immediate || _task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Soft)
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerSource)));
                comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }


        }

        private void JYUSB5510AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any language value other than Chinese or English keeps the resources applied by
            // InitializeComponent.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB5510AOAdvancedConfigForm));
            }
            else if(frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB5510AOAdvancedConfigForm));
            }

        }
        private void btn_Check_Click(object sender, EventArgs e)
        {
            // Values are written straight into _task.AORawTask in this order: rate, then type,
            // then the digital details.
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;

            _task.AORawTask.Trigger.Type = (ZALLENOR.AOTriggerType)Enum.Parse(typeof(ZALLENOR.AOTriggerType), cbTrgType.Text);
            // Edge and source are written only for Digital; for every other type they keep the
            // values the task already holds.
            if (_task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Digital)
            {
                _task.AORawTask.Trigger.Digital.Edge = (ZALLENOR.AODigitalTriggerEdge)Enum.Parse(typeof(ZALLENOR.AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (ZALLENOR.AODigitalTriggerSource)Enum.Parse(typeof(ZALLENOR.AODigitalTriggerSource), comboBox_triggersource.Text);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(ZALLENOR.AOTriggerType.Immediate.ToString()) || cbTrgType.Text.Equals(ZALLENOR.AOTriggerType.Soft.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;
                // The lists are refilled from the task's stored edge and source, not from the
                // previous selection, so choosing Soft and then Digital again drops an unsaved
                // edge choice and shows the stored one.
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerSource)));
                comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }
    }
}
