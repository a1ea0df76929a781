/*
 * Edits the update rate and trigger settings (type, edge, delay and retrigger count) of one
 * device's shared analog-output task. The constructor loads these from the task's AORawTask, and
 * the trigger-type handler enables or disables the trigger controls and reloads them from the
 * task. OK parses the controls back into the task and closes with DialogResult.OK, while Cancel
 * writes nothing. The designer makes Enter act as OK and Esc as Cancel.
 */
using SeeSharpTools.JY.DSP.SoundVibration;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;
using System;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYUSB61902AOAdvancedConfigForm : Form
    {
        private SPJYUSB61902AOTask _task;
        private AOTaskGlobalInfo _aoTaskGlobalInfo;

        public JYUSB61902AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // With as, any registered AOTask that is not an SPJYUSB61902AOTask gives null, and the
            // following dereference throws.
            _task = _aoTaskGlobalInfo.AOTask as SPJYUSB61902AOTask;

            // The designer range is 3 to 1000000, and a stored rate outside it makes this
            // assignment throw.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(JYUSB61902.AOTriggerType)));
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();

            // None disables edge, delay and retrigger count; every other type enables and fills
            // them.
            if (_task.AORawTask.Trigger.Type == JYUSB61902.AOTriggerType.None)
            {
                cbTrgEdge.Enabled = false;
                numTrgDelay.Enabled = false;
                numTrgRetriggerCnt.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYUSB61902.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();

                numTrgDelay.Enabled = true;
                numTrgRetriggerCnt.Enabled = true;
                // Delay accepts 0 to 10000000 and retrigger count -1 to 10000000, and stored
                // values beyond these make the assignments throw.
                numTrgDelay.Value = (uint)_task.AORawTask.Trigger.Delay;
                numTrgRetriggerCnt.Value = _task.AORawTask.Trigger.ReTriggerCount;
            }
        }

        private void JYUSB61902AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61902AOAdvancedConfigForm));
            }
            else if(frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61902AOAdvancedConfigForm));
            }

        }
        private void btn_Check_Click(object sender, EventArgs e)
        {
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;

            _task.AORawTask.Trigger.Type = (JYUSB61902.AOTriggerType)Enum.Parse(typeof(JYUSB61902.AOTriggerType), cbTrgType.Text);
            // Only Digital writes delay, retrigger count and edge; None stores just the rate and
            // type and leaves the earlier trigger details in the task.
            if (_task.AORawTask.Trigger.Type == JYUSB61902.AOTriggerType.Digital)
            {
                _task.AORawTask.Trigger.ReTriggerCount = (int)numTrgRetriggerCnt.Value;
                _task.AORawTask.Trigger.Delay = (uint)numTrgDelay.Value;
                _task.AORawTask.Trigger.Digital.Edge = (JYUSB61902.AODigitalTriggerEdge)Enum.Parse(typeof(JYUSB61902.AODigitalTriggerEdge), cbTrgEdge.Text);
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
            // The comparison is by enum name because the items are the strings from Enum.GetNames,
            // not enum values.
            if (cbTrgType.Text.Equals(JYUSB61902.AOTriggerType.None.ToString()))
            {
                cbTrgEdge.Enabled = false;
                numTrgDelay.Enabled = false;
                numTrgRetriggerCnt.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYUSB61902.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();

                numTrgDelay.Enabled = true;
                numTrgRetriggerCnt.Enabled = true;
                // Values are reloaded from the task, so switching to None and back shows the
                // stored delay, retrigger count and edge rather than unsaved edits.
                numTrgDelay.Value = (uint)_task.AORawTask.Trigger.Delay;
                numTrgRetriggerCnt.Value = _task.AORawTask.Trigger.ReTriggerCount;
            }
        }
    }
}
