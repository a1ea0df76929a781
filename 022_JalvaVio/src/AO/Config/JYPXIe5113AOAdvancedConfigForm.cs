/*
 * Lets the user edit the update rate and the trigger type, edge and source of the
 * SPJYPXIe5113AOTask shared for one device. The constructor loads the task's values into the
 * controls. cbTrgType_SelectedIndexChanged enables and reloads edge and source as the type
 * changes. btn_Check_Click writes the controls back into the task before closing with OK, while
 * Cancel writes nothing.
 */
using VALDERIX;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class JYPXIe5113AOAdvancedConfigForm : Form
    {
        private SPJYPXIe5113AOTask _task = null;
        private AOTaskGlobalInfo _aoTaskGlobalInfo = null;

        public JYPXIe5113AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The shared task must be an SPJYPXIe5113AOTask, because the as cast gives null
            // otherwise and the next line would then throw.
            _task = _aoTaskGlobalInfo.AOTask as SPJYPXIe5113AOTask;

            // The designer range here is 3..2000000, and a stored rate outside it makes the
            // assignment throw ArgumentOutOfRangeException.
            this.numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            //Trigger.
            this.cbTrgType.Items.Clear();
            this.cbTrgType.Items.AddRange(Enum.GetNames(typeof(VALDERIX.AOTriggerType)));
            // Selecting the matching name raises SelectedIndexChanged, so the handler also runs
            // during construction.
            this.cbTrgType.Text = this._task.AORawTask.Trigger.Type.ToString();

            // Soft, like None, takes no edge or source, so both lists stay disabled and unfilled.
            if (this._task.AORawTask.Trigger.Type == AOTriggerType.None || this._task.AORawTask.Trigger.Type == AOTriggerType.Soft)
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(VALDERIX.AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digital.Edge.ToString();

                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(VALDERIX.AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }

        //Form's language
        private void JYPCIe5510AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any other value keeps the texts from the form's default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe5113AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe5113AOAdvancedConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            this._task.AORawTask.UpdateRate = (double)this.numUpdateRate.Value;
            // An empty selection leaves Text empty, and Enum.Parse then throws.
            this._task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), this.cbTrgType.Text);
            // Only Digital writes edge and source, so under None or Soft the task keeps its
            // earlier edge and source values.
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
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // None and Soft only disable the two lists and keep their items and selection. Any
            // other type refills them and restores the task's stored edge and source, which
            // discards choices not yet saved.
            if (this.cbTrgType.Text.Equals(AOTriggerType.None.ToString()) || this.cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()))
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(VALDERIX.AODigitalTriggerEdge)));
                //Recover
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digital.Edge.ToString();

                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(VALDERIX.AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }


    }
}
