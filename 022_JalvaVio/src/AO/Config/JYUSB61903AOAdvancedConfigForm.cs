/*
 * Lets the user edit the update rate and trigger settings of the shared JYUSB61903 analog output
 * task for one device, writing straight into that task's AORawTask. The constructor copies the
 * task's current values into the controls. cbTrgType_SelectedIndexChanged enables or disables the
 * trigger detail controls as the trigger type changes. btn_Check_Click writes the values back and
 * returns OK, while btn_cancel_Click returns Cancel and leaves the task as it was.
 */
using System;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYUSB61903AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// The device's AO task, taken from the shared global info, so edits here change the same
        /// object other code holds.
        /// </summary>
        private SPJYUSB61903AOTask _task;
        private AOTaskGlobalInfo _aoTaskGlobalInfo;
        public JYUSB61903AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            // The instance is looked up by device name, so every form opened for the same device
            // edits the same task.
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            _task = _aoTaskGlobalInfo.AOTask as SPJYUSB61903AOTask;
            // Setting Value throws if the task's rate falls outside the designer range of 3 to
            // 1,000,000.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;
            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(JYUSB61903.AOTriggerType)));
            // The combo is a DropDownList, so setting Text selects the matching enum name and
            // raises SelectedIndexChanged, which runs the same enabling logic.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            if (_task.AORawTask.Trigger.Type == JYUSB61903.AOTriggerType.NoTrigger)
            {
                cbTrgEdge.Enabled = false;
                numTrgDelay.Enabled = false;
                numTrgRetriggerCnt.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYUSB61903.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                numTrgDelay.Enabled = true;
                numTrgRetriggerCnt.Enabled = true;
                numTrgDelay.Value = (decimal)_task.AORawTask.Trigger.Delay;
                numTrgRetriggerCnt.Value = (decimal)_task.AORawTask.Trigger.ReTriggerCount;
            }
        }

        /// <summary>
        /// Picks the UI language from frmDeviceList.formlanguage. Any value other than "Chinese" or
        /// "English" keeps the designer's default resources.
        /// </summary>
        private void JYUSB61903AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYUSB61903AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            { 
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYUSB61903AOAdvancedConfigForm)); 
            }
        }
        private void btn_Check_Click(object sender, EventArgs e)
        {
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;
            // The combo only holds enum names, so Enum.Parse of its text always matches a member.
            _task.AORawTask.Trigger.Type = (JYUSB61903.AOTriggerType)Enum.Parse(typeof(JYUSB61903.AOTriggerType), cbTrgType.Text);
            // Edge, delay and retrigger count are written back only for DigitalLevel. For any
            // other type the task keeps its earlier values.
            if (_task.AORawTask.Trigger.Type == JYUSB61903.AOTriggerType.DigitalLevel)
            {
                _task.AORawTask.Trigger.ReTriggerCount = (int)numTrgRetriggerCnt.Value;
                _task.AORawTask.Trigger.Delay = (UInt32)numTrgDelay.Value;
                _task.AORawTask.Trigger.Digital.Edge = (JYUSB61903.AODigitalTriggerEdge)Enum.Parse(typeof(JYUSB61903.AODigitalTriggerEdge), cbTrgEdge.Text);
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each change reloads edge, delay and retrigger count from the task, so any unsaved edits
        /// in those controls are discarded.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(JYUSB61903.AOTriggerType.NoTrigger.ToString()))
            {
                cbTrgEdge.Enabled = false;
                numTrgDelay.Enabled = false;
                numTrgRetriggerCnt.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYUSB61903.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
                numTrgDelay.Enabled = true;
                numTrgRetriggerCnt.Enabled = true;
                numTrgDelay.Value = (decimal)_task.AORawTask.Trigger.Delay;
                numTrgRetriggerCnt.Value = (decimal)_task.AORawTask.Trigger.ReTriggerCount;
            }
        }

        /// <summary>
        /// Nothing is written to the task, so closing with Cancel leaves it unchanged.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
