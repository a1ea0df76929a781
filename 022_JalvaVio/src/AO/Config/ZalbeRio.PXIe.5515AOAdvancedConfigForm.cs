/*
 * Shows the update rate and trigger settings of one device's analog-output task in a modal dialog
 * and writes them back into that task when OK is clicked. The device name selects an
 * AOTaskGlobalInfo instance, whose AOTask is the object both read and changed here. The selected
 * trigger type decides whether the edge and source lists are enabled and filled, both at
 * construction and whenever the choice changes. Cancel leaves the task unchanged, and DialogResult
 * tells a ShowDialog caller which way the dialog closed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZALLENOR;
using SeeSharpTools.JY.GUI;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.AO.Config
{
    public class JYPCIe5515AOAdvancedConfigForm : Form
    {
        /// <summary>
        /// Points to the task object that AOTaskGlobalInfo holds for this device, so changes made
        /// on OK land in that shared object.
        /// </summary>
        private SPJYPCIe5515AOTask _task;
        private AOTaskGlobalInfo _aoTaskGlobalInfo;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        private Label label_SampleRate;
        private NumericUpDown numUpdateRate;
        private EasyButton btn_cancel;
        private Label label6;
        private EasyButton btn_Check;
        private ComboBox cbTrgEdge;
        private ComboBox cbTrgType;
        private Label label8;
        private Label label1;
        private ComboBox comboBox_triggersource;

        /// <summary>
        /// Run InitializeComponent first, because the code below reads the controls it creates. The
        /// as cast means AOTask must be an SPJYPCIe5515AOTask.
        /// </summary>
        public JYPCIe5515AOAdvancedConfigForm(string deviceName)
        {
            this.InitializeComponent();

            this._aoTaskGlobalInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            this._task = this._aoTaskGlobalInfo.AOTask as SPJYPCIe5515AOTask;

            // The spinner accepts only values from 3 to 2860000, the limits set in
            // InitializeComponent; a stored rate outside that range makes this assignment throw.
            this.numUpdateRate.Value = (decimal)this._task.AORawTask.UpdateRate;

            this.cbTrgType.Items.Clear();
            this.cbTrgType.Items.AddRange(Enum.GetNames(typeof(AOTriggerType)));
            // Setting Text selects the matching enum name and raises SelectedIndexChanged, so
            // cbTrgType_SelectedIndexChanged already runs during construction.
            this.cbTrgType.Text = this._task.AORawTask.Trigger.Type.ToString();

            // The edge list is cleared whatever the trigger type is, while the source list is
            // cleared only in the else branch.
            this.cbTrgEdge.Items.Clear();

            // Immediate and Soft use no edge or source, so both lists stay disabled.
            if (this._task.AORawTask.Trigger.Type == AOTriggerType.Immediate
                || this._task.AORawTask.Trigger.Type == AOTriggerType.Soft)
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                // Filling with Enum.GetNames lets the stored edge be shown by setting Text to its
                // name.
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digital.Edge.ToString();
                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof(AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            // The decimal spinner value is converted to double, within the 3 to 2860000 limits.
            this._task.AORawTask.UpdateRate = (double)this.numUpdateRate.Value;
            this._task.AORawTask.Trigger.Type = (AOTriggerType)Enum.Parse(typeof(AOTriggerType), this.cbTrgType.Text);

            // Only Digital copies edge and source back; other types leave the task's digital
            // settings as they were.
            if (this._task.AORawTask.Trigger.Type == AOTriggerType.Digital)
            {
                this._task.AORawTask.Trigger.Digital.Edge =
                    (AODigitalTriggerEdge)Enum.Parse(typeof(AODigitalTriggerEdge), this.cbTrgEdge.Text);
                this._task.AORawTask.Trigger.Digital.Source =
                    (AODigitalTriggerSource)Enum.Parse(typeof(AODigitalTriggerSource), this.comboBox_triggersource.Text);
            }

            // Setting DialogResult to OK before Close lets the caller know the task has been
            // updated.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void JYPCIe5515AOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            // Any language string other than "Chinese" or "English" keeps the designer resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe5515AOAdvancedConfigForm));
            }
            else
            {
                if (frmDeviceList.formlanguage == "English")
                {
                    Localization.SetLang("en", this, typeof(JYPCIe5515AOAdvancedConfigForm));
                }
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Matches the selected text against the Immediate and Soft names. For any other type the
        /// lists are refilled from the task's stored values, so an edge or source picked earlier
        /// but not saved is replaced.
        /// </summary>
        private void cbTrgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbTrgType.Text.Equals(AOTriggerType.Immediate.ToString()) ||
                this.cbTrgType.Text.Equals(AOTriggerType.Soft.ToString()))
            {
                this.cbTrgEdge.Enabled = false;
                this.comboBox_triggersource.Enabled = false;
            }
            else
            {
                this.cbTrgEdge.Enabled = true;
                this.comboBox_triggersource.Enabled = true;
                this.cbTrgEdge.Items.Clear();
                this.cbTrgEdge.Items.AddRange(Enum.GetNames(typeof (AODigitalTriggerEdge)));
                this.cbTrgEdge.Text = this._task.AORawTask.Trigger.Digital.Edge.ToString();
                this.comboBox_triggersource.Items.Clear();
                this.comboBox_triggersource.Items.AddRange(Enum.GetNames(typeof (AODigitalTriggerSource)));
                this.comboBox_triggersource.Text = this._task.AORawTask.Trigger.Digital.Source.ToString();
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; the base class cleanup runs in
            // both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPCIe5515AOAdvancedConfigForm));
            this.label_SampleRate = new System.Windows.Forms.Label();
            this.numUpdateRate = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.cbTrgEdge = new System.Windows.Forms.ComboBox();
            this.cbTrgType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_triggersource = new System.Windows.Forms.ComboBox();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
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
            2860000,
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
            100000,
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
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Default;
            this.btn_cancel.BorderColor = System.Drawing.Color.Silver;
            this.btn_cancel.BorderRadius = 20;
            this.btn_cancel.BorderThickness = 1;
            this.btn_cancel.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(180)))), ((int)(((byte)(205)))));
            this.btn_cancel.ButtonColor2 = System.Drawing.Color.Silver;
            this.btn_cancel.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btn_cancel.ButtonImage")));
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.ImageSize = new System.Drawing.Size(24, 24);
            this.btn_cancel.ImageStretch = false;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.PreSetImage = SeeSharpTools.JY.GUI.EasyButton.ButtonPresetImage.None;
            this.btn_cancel.Shadow = true;
            this.btn_cancel.ThreeDimensional = false;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_Check
            // 
            resources.ApplyResources(this.btn_Check, "btn_Check");
            this.btn_Check.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Check.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Default;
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
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_triggersource);
            this.Controls.Add(this.label_SampleRate);
            this.Controls.Add(this.numUpdateRate);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.cbTrgEdge);
            this.Controls.Add(this.cbTrgType);
            this.Controls.Add(this.label8);
            this.Name = "JYPCIe5515AOAdvancedConfigForm";
            this.Load += new System.EventHandler(this.JYPCIe5515AOAdvancedConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numUpdateRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
