/*
 * Edits the update rate and trigger of the SPJYPXIe5711AOTask that AOTaskGlobalInfo holds for one
 * device name, and builds its own controls in InitializeComponent. The constructor copies the
 * task's rate, trigger type, edge and source into the controls. cbTrgType_SelectedIndexChanged
 * turns the edge and source boxes off for SwTrig and Immediate and refills them otherwise.
 * btn_Check_Click_1 writes the values back into the task and closes with OK, while Cancel closes
 * without writing.
 */
using JY5710;
using JalvaVio.DOTask;
using SeeSharpTools.JY.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public class JYPXIe5711AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Check writes through this reference into the task object that AOTaskGlobalInfo holds.
        /// </summary>
        SPJYPXIe5711AOTask _task;
        AOTaskGlobalInfo _aoTaskGlobalInfo;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_SampleRate;
        private System.Windows.Forms.NumericUpDown numUpdateRate;
        private System.Windows.Forms.Label label6;
        private SeeSharpTools.JY.GUI.EasyButton btn_Check;
        private System.Windows.Forms.ComboBox cbTrgEdge;
        private System.Windows.Forms.ComboBox cbTrgType;
        private System.Windows.Forms.Label label8;
        private SeeSharpTools.JY.GUI.EasyButton btn_canccel;
        private SeeSharpTools.JY.GUI.EasyButton btn_cancell;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_triggersource;

        public JYPXIe5711AOAdvancedConfigForm(string deviceName)
        {
            // This must run first, because every control field stays null until
            // InitializeComponent creates the controls and wires their handlers.
            InitializeComponent();
            //import taskInfo
            _aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            // The device's AOTask must be an SPJYPXIe5711AOTask; otherwise as gives null and the
            // next line throws NullReferenceException.
            _task = _aoTaskGlobalInfo.AOTask as SPJYPXIe5711AOTask;
            // NumericUpDown throws ArgumentOutOfRangeException unless the stored rate is within
            // the designer range of 3 to 2000000. The designer default of 2000000 is replaced
            // here.
            this.numUpdateRate.Value = (decimal)_task.AORawTask.UpdateRate;
            // triggers
            cbTrgType.Items.Clear();
            cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // Setting Text selects the matching enum name and raises SelectedIndexChanged through
            // the handler that is already wired.
            cbTrgType.Text = _task.AORawTask.Trigger.Type.ToString();
            // The test reads the selected text, which equals Type.ToString() because the items are
            // the enum's names.
            if (cbTrgType.Text.Equals(AOTriggerType.SwTrig.ToString()) ||
                cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
                return;
            }
            cbTrgEdge.Enabled = true;
            comboBox_triggersource.Enabled = true;
            cbTrgEdge.Items.Clear();
            cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
            cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
            comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
        }

        private void btn_Check_Click_1(object sender, EventArgs e)
        {
            _task.AORawTask.UpdateRate = (double)numUpdateRate.Value;

            _task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), cbTrgType.Text);
            // Edge and source are saved only for DigitalEdgeTrigger. Any other type still enables
            // the boxes in cbTrgType_SelectedIndexChanged, but leaves the task's earlier values in
            // place.
            if (_task.AORawTask.Trigger.Type == AOTriggerType.DigitalEdgeTrigger)
            {
                _task.AORawTask.Trigger.Digital.Edge = (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), cbTrgEdge.Text);
                _task.AORawTask.Trigger.Digital.Source = (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), comboBox_triggersource.Text);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancell_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs on each selection change, including the one the constructor causes by setting Text.
        /// Refilling reselects the task's stored edge and source, so the user's last pick is lost.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbTrgType.Text.Equals(AOTriggerType.SwTrig.ToString()) ||
                cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()))
            {
                cbTrgEdge.Enabled = false;
                comboBox_triggersource.Enabled = false;
                return;
            }
            cbTrgEdge.Enabled = true;
            comboBox_triggersource.Enabled = true;
            cbTrgEdge.Items.Clear();
            cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
            cbTrgEdge.Text = _task.AORawTask.Trigger.Digital.Edge.ToString();
            comboBox_triggersource.Items.Clear();
            comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
            comboBox_triggersource.Text = _task.AORawTask.Trigger.Digital.Source.ToString();
        }

        private void JYPXIe5711AOAdvancedConfigForm_Load_1(object sender, EventArgs e)
        {
            // Any other language value keeps the texts from the form's default resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe5711AOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe5711AOAdvancedConfigForm));
            }
        }

        /// <summary>
        /// The container is disposed only on the explicit disposing path. The base Form then
        /// disposes the child controls in its Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their localized layout and text from the form's resources,
        /// sets the rate range of 3 to 2000000, and wires the Check, Cancel, trigger-type and Load
        /// handlers. BeginInit and SuspendLayout hold back value checks and layout until every
        /// property is set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe5711AOAdvancedConfigForm));
            this.label_SampleRate = new System.Windows.Forms.Label();
            this.numUpdateRate = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.cbTrgEdge = new System.Windows.Forms.ComboBox();
            this.cbTrgType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.btn_cancell = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            ((System.ComponentModel.ISupportInitialize)(this.numUpdateRate)).BeginInit();
            this.SuspendLayout();
            // 
            // label_SampleRate
            // 
            resources.ApplyResources(this.label_SampleRate, "label_SampleRate");
            this.label_SampleRate.Name = "label_SampleRate";
            // 
            // numUpdateRate
            // 
            resources.ApplyResources(this.numUpdateRate, "numUpdateRate");
            this.numUpdateRate.Maximum = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            this.numUpdateRate.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numUpdateRate.Name = "numUpdateRate";
            this.numUpdateRate.Tag = "ParaConfig";
            this.numUpdateRate.Value = new decimal(new int[] {
            2000000,
            0,
            0,
            0});
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbTrgEdge
            // 
            resources.ApplyResources(this.cbTrgEdge, "cbTrgEdge");
            this.cbTrgEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrgEdge.FormattingEnabled = true;
            this.cbTrgEdge.Name = "cbTrgEdge";
            this.cbTrgEdge.Tag = "ParaConfig";
            // 
            // cbTrgType
            // 
            resources.ApplyResources(this.cbTrgType, "cbTrgType");
            this.cbTrgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTrgType.FormattingEnabled = true;
            this.cbTrgType.Name = "cbTrgType";
            this.cbTrgType.Tag = "ParaConfig";
            this.cbTrgType.SelectedIndexChanged += new System.EventHandler(this.cbTrgType_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBox_triggersource
            // 
            resources.ApplyResources(this.comboBox_triggersource, "comboBox_triggersource");
            this.comboBox_triggersource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggersource.FormattingEnabled = true;
            this.comboBox_triggersource.Name = "comboBox_triggersource";
            this.comboBox_triggersource.Tag = "ParaConfig";
            // 
            // btn_cancell
            // 
            resources.ApplyResources(this.btn_cancell, "btn_cancell");
            this.btn_cancell.BackColor = System.Drawing.SystemColors.Control;
            this.btn_cancell.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_cancell.BorderColor = System.Drawing.Color.Silver;
            this.btn_cancell.BorderRadius = 20;
            this.btn_cancell.BorderThickness = 1;
            this.btn_cancell.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_cancell.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_cancell.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_cancell.ButtonImage")));
            this.btn_cancell.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancell.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_cancell.ImageStretch = false;
            this.btn_cancell.Name = "btn_cancell";
            this.btn_cancell.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_cancell.Shadow = true;
            this.btn_cancell.ThreeDimensional = false;
            this.btn_cancell.UseVisualStyleBackColor = false;
            this.btn_cancell.Click += new System.EventHandler(this.btn_cancell_Click);
            // 
            // btn_Check
            // 
            resources.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
            this.btn_Check.BorderColor = System.Drawing.Color.Silver;
            this.btn_Check.BorderRadius = 20;
            this.btn_Check.BorderThickness = 1;
            this.btn_Check.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_Check.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_Check.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_Check.ButtonImage")));
            this.btn_Check.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_Check.ImageStretch = false;
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_Check.Shadow = true;
            this.btn_Check.ThreeDimensional = false;
            this.btn_Check.UseVisualStyleBackColor = false;
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click_1);
            // 
            // JYPXIe5711AOAdvancedConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_triggersource);
            this.Controls.Add(this.btn_cancell);
            this.Controls.Add(this.label_SampleRate);
            this.Controls.Add(this.numUpdateRate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.cbTrgEdge);
            this.Controls.Add(this.cbTrgType);
            this.Controls.Add(this.label8);
            this.Name = "JYPXIe5711AOAdvancedConfigForm";
            this.Load += new System.EventHandler(this.JYPXIe5711AOAdvancedConfigForm_Load_1);
            ((System.ComponentModel.ISupportInitialize)(this.numUpdateRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
