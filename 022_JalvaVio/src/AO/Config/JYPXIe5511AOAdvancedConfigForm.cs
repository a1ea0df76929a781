/*
 * Lets the user view and change one device's AO update rate and trigger settings. The constructor
 * reads the current rate, trigger type, edge and source from the device's shared task into the
 * controls. The trigger-type handler then enables or refills the edge and source lists whenever
 * the type changes. Nothing is written back until the confirm button: it converts the control
 * values back to the task's types and closes with DialogResult.OK. Cancel closes with
 * DialogResult.Cancel and leaves the task as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SeeSharpTools.JY.GUI;
using System.Security.Cryptography;
using SeeSharpTools.JY.ArrayUtility;
using SeeSharpTools.JY.DSP.Fundamental;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using SeeSharpTools.JXI.DSP;
using SeeSharpTools.JY.DSP.SoundVibration;
using MathNet.Numerics;

namespace JalvaVio.AO.Config
{
    public partial class JYPXIe5511AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Task the dialog reads from and writes to. It is taken from the per-device
        /// AOTaskGlobalInfo, so changes made here go to that device's task.
        /// </summary>
        private SPJYPXIe5511AOTask _task;
        AOTaskGlobalInfo _aoTaskGlobalInfo;

        public JYPXIe5511AOAdvancedConfigForm(string deviceName)
        {
            InitializeComponent();

            // InitializeComponent must run before this, because the lines below fill controls it
            // creates.
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);

            // The device's task must be an SPJYPXIe5511AOTask; with any other type the 'as' cast
            // gives null and the next line throws.
            _task = _aoTaskGlobalInfo.AOTask as SPJYPXIe5511AOTask;

            // NumericUpDown rejects values outside its designer range of 3 to 2860000. A stored
            // rate of 100000 is shown as is, but a rate of 1 throws here.
            numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;

            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AOTriggerType)));
            // The list holds enum names, so setting Text to the stored type's name selects it,
            // raising SelectedIndexChanged and running cbTrgType_SelectedIndexChanged.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();

            if (_task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Soft || _task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Immediate)
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
            }
            else
            {
                cbTrgEdge.Enabled = true;
                comboBox_triggersource.Enabled = true;

                // Edge and source lists are filled only for digital trigger types; for Soft or
                // Immediate they stay empty and disabled.
                cbTrgEdge.Items.Clear();
                cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerEdge)));
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();

                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerSource)));
                comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }

        private void JYPXIe5511AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any formlanguage value other than these two leaves the form's default resources in
            // place.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe5511AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe5511AOAdvancedConfigForm));
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            // Rate and trigger type are written on every confirm, whatever type is chosen.
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;
            // Edge and source are written only for Digital; other types leave the task's
            // digital settings as they were.
            _task.AORawTask.Trigger.Type = (ZALLENOR.AOTriggerType)Enum.Parse(typeof(ZALLENOR.AOTriggerType), cbTrgType.Text);
            if (_task.AORawTask.Trigger.Type == ZALLENOR.AOTriggerType.Digital)
            {
                _task.AORawTask.Trigger.Digital.Edge = (ZALLENOR.AODigitalTriggerEdge)Enum.Parse(typeof(ZALLENOR.AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (ZALLENOR.AODigitalTriggerSource)Enum.Parse(typeof(ZALLENOR.AODigitalTriggerSource), comboBox_triggersource.Text);
            }

            // Setting DialogResult lets a caller of ShowDialog tell confirm from cancel.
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
            // Compares names, so the check follows whatever Text the list shows. Example:
            // "Immediate" disables both lists, while any other name enables them.
            if (cbTrgType.Text.Equals(ZALLENOR.AOTriggerType.Soft.ToString()) || cbTrgType.Text.Equals(ZALLENOR.AOTriggerType.Immediate.ToString()))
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
                // Each time a non-Soft, non-Immediate type is chosen, the edge and source are
                // reloaded from the task, so edits made earlier in the dialog are dropped.
                cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();

                comboBox_triggersource.Items.Clear();
                comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(ZALLENOR.AODigitalTriggerSource)));
                comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }
    }
}
