/*
 * Lets the user edit the analog-output update rate and trigger settings of the task shared for one
 * device. The constructor copies the task's current values into the controls.
 * cbTrgType_SelectedIndexChanged enables or reloads the trigger controls whenever the type
 * changes. btn_Check_Click writes the controls back into that task before closing with OK, while
 * Cancel writes nothing.
 */
using JYPXI62206;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYPXI62206AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Taken from AOTaskGlobalInfo's AOTask for this device; btn_Check_Click writes into this
        /// object directly.
        /// </summary>
        private SPJYPXI62206AOTask _task = null;
        private AOTaskGlobalInfo _aoTaskGlobalInfo = null;

        public JYPXI62206AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The shared task must be an SPJYPXI62206AOTask, because the as cast gives null for
            // any other type and the next line would then throw.
            _task = _aoTaskGlobalInfo.AOTask as SPJYPXI62206AOTask;

            // The designer limits this control to 3..1000000, so a stored rate outside that range
            // makes the assignment throw ArgumentOutOfRangeException.
            this.numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            //Trigger.
            this.cbTrgType.Items.Clear();
            this.cbTrgType.Items.AddRange(Enum.GetNames(typeof(JYPXI62206.AOTriggerType)));
            // In a DropDownList, setting Text selects the matching enum name and raises
            // SelectedIndexChanged, so the handler below also runs here before this block sets the
            // same controls.
            this.cbTrgType.Text = this._task.AORawTask.Trigger.Type.ToString();

            if (this._task.AORawTask.Trigger.Type == AOTriggerType.None)
            {
                this.cbTrgEdge.Enabled = false;
                this.numTrgDelay.Enabled = false;
                this.numTrgRetriggerCnt.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYPXI62206.AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digitial.Edge.ToString();
                this.numTrgDelay.Enabled = true;
                this.numTrgRetriggerCnt.Enabled = true;
                this.comboBox_triggersource.Enabled = true;

                this.numTrgDelay.Value = (decimal)_task.AORawTask.Trigger.Delay;
                // Both controls have a designer maximum of 10000000, and a stored value outside a
                // control's range makes the assignment throw.
                this.numTrgRetriggerCnt.Value = (decimal)_task.AORawTask.Trigger.ReTriggerCount;

                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JYPXI62206.AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digitial.Source.ToString();
            }
        }

        //Form's language
        private void JYPXI62206AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any other value leaves the texts loaded from the form's default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXI62206AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXI62206AOAdvancedConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            this._task.AORawTask.UpdateRate = (double)this.numUpdateRate.Value;
            // If the type list has no selection, its Text is empty and Enum.Parse throws.
            this._task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), this.cbTrgType.Text);
            // Only Digital copies the trigger controls into the task; for any other type the
            // stored delay, retrigger count, edge and source keep their earlier values.
            if (this._task.AORawTask.Trigger.Type == AOTriggerType.Digital)
            {
                this._task.AORawTask.Trigger.ReTriggerCount = (int)numTrgRetriggerCnt.Value;
                // The uint cast drops any fraction before the value is stored as double, so 12.6
                // is saved as 12.0.
                this._task.AORawTask.Trigger.Delay = (double)(uint)this.numTrgDelay.Value;
                this._task.AORawTask.Trigger.Digitial.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), this.cbTrgEdge.Text);
                 this._task.AORawTask.Trigger.Digitial.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), this.comboBox_triggersource.Text);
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
        /// Leaving None refills both lists and reloads edge, delay, retrigger count and source from
        /// the task, so unsaved edits are lost. For example, a delay typed as 500, followed by a
        /// switch to None and back, shows the stored delay again.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbTrgType.Text.Equals(AOTriggerType.None.ToString()))
            {
                this.cbTrgEdge.Enabled = false;
                this.numTrgDelay.Enabled = false;
                this.numTrgRetriggerCnt.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(JYPXI62206.AODigitalTriggerEdge)));
                //Recover
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digitial.Edge.ToString();

                this.numTrgDelay.Enabled = true;
                this.numTrgRetriggerCnt.Enabled = true;

                this.numTrgDelay.Value = (decimal)_task.AORawTask.Trigger.Delay;
                this.numTrgRetriggerCnt.Value = (decimal)_task.AORawTask.Trigger.ReTriggerCount;

                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(JYPXI62206.AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digitial.Source.ToString();
            }
        }
    }
}
