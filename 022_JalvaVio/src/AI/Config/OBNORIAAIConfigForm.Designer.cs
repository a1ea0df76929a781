namespace JalvaVio.AI.Config
{
    partial class OBNORIAAIConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBNORIAAIConfigForm));
            this.groupBox1_triggerparam = new System.Windows.Forms.GroupBox();
            this.comboBox_TriggerSource = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_triggermode = new System.Windows.Forms.ComboBox();
            this.numericUpDown_highthreshold = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDown_PreSamples = new System.Windows.Forms.NumericUpDown();
            this.comboBox_triggerCondition = new System.Windows.Forms.ComboBox();
            this.label_PreSamples = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox1_enabletrigger = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbRange = new System.Windows.Forms.ComboBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbx_ChannelsConfig = new System.Windows.Forms.TextBox();
            this.numSampleToAcq = new System.Windows.Forms.NumericUpDown();
            this.numSampleRate = new System.Windows.Forms.NumericUpDown();
            this.comboBox_coupling = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_terminal = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_enableiepe = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numericUpDown_b = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_a = new System.Windows.Forms.NumericUpDown();
            this.btn_cancel = new SeeSharpTools.JY.GUI.EasyButton();
            this.btn_Check = new SeeSharpTools.JY.GUI.EasyButton();
            this.groupBox1_triggerparam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_highthreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1_triggerparam
            // 
            resources.ApplyResources(this.groupBox1_triggerparam, "groupBox1_triggerparam");
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_TriggerSource);
            this.groupBox1_triggerparam.Controls.Add(this.label4);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggermode);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_highthreshold);
            this.groupBox1_triggerparam.Controls.Add(this.label7);
            this.groupBox1_triggerparam.Controls.Add(this.numericUpDown_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.comboBox_triggerCondition);
            this.groupBox1_triggerparam.Controls.Add(this.label_PreSamples);
            this.groupBox1_triggerparam.Controls.Add(this.label3);
            this.groupBox1_triggerparam.Controls.Add(this.label10);
            this.groupBox1_triggerparam.Name = "groupBox1_triggerparam";
            this.groupBox1_triggerparam.TabStop = false;
            // 
            // comboBox_TriggerSource
            // 
            resources.ApplyResources(this.comboBox_TriggerSource, "comboBox_TriggerSource");
            this.comboBox_TriggerSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_TriggerSource.FormattingEnabled = true;
            this.comboBox_TriggerSource.Name = "comboBox_TriggerSource";
            this.comboBox_TriggerSource.Tag = "ParaConfig";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBox_triggermode
            // 
            resources.ApplyResources(this.comboBox_triggermode, "comboBox_triggermode");
            this.comboBox_triggermode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggermode.FormattingEnabled = true;
            this.comboBox_triggermode.Name = "comboBox_triggermode";
            this.comboBox_triggermode.Tag = "ParaConfig";
            this.comboBox_triggermode.SelectedIndexChanged += new System.EventHandler(this.comboBox_triggermode_SelectedIndexChanged);
            // 
            // numericUpDown_highthreshold
            // 
            resources.ApplyResources(this.numericUpDown_highthreshold, "numericUpDown_highthreshold");
            this.numericUpDown_highthreshold.DecimalPlaces = 2;
            this.numericUpDown_highthreshold.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDown_highthreshold.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown_highthreshold.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.numericUpDown_highthreshold.Name = "numericUpDown_highthreshold";
            this.numericUpDown_highthreshold.Tag = "ParaConfig";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // numericUpDown_PreSamples
            // 
            resources.ApplyResources(this.numericUpDown_PreSamples, "numericUpDown_PreSamples");
            this.numericUpDown_PreSamples.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDown_PreSamples.Name = "numericUpDown_PreSamples";
            this.numericUpDown_PreSamples.Tag = "ParaConfig";
            // 
            // comboBox_triggerCondition
            // 
            resources.ApplyResources(this.comboBox_triggerCondition, "comboBox_triggerCondition");
            this.comboBox_triggerCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_triggerCondition.FormattingEnabled = true;
            this.comboBox_triggerCondition.Name = "comboBox_triggerCondition";
            this.comboBox_triggerCondition.Tag = "ParaConfig";
            // 
            // label_PreSamples
            // 
            resources.ApplyResources(this.label_PreSamples, "label_PreSamples");
            this.label_PreSamples.Name = "label_PreSamples";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // comboBox1_enabletrigger
            // 
            resources.ApplyResources(this.comboBox1_enabletrigger, "comboBox1_enabletrigger");
            this.comboBox1_enabletrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1_enabletrigger.FormattingEnabled = true;
            this.comboBox1_enabletrigger.Items.AddRange(new object[] {
            resources.GetString("comboBox1_enabletrigger.Items"),
            resources.GetString("comboBox1_enabletrigger.Items1")});
            this.comboBox1_enabletrigger.Name = "comboBox1_enabletrigger";
            this.comboBox1_enabletrigger.Tag = "ParaConfig";
            this.comboBox1_enabletrigger.SelectedIndexChanged += new System.EventHandler(this.comboBox1_enabletrigger_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbRange
            // 
            resources.ApplyResources(this.cbRange, "cbRange");
            this.cbRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRange.FormattingEnabled = true;
            this.cbRange.Items.AddRange(new object[] {
            resources.GetString("cbRange.Items")});
            this.cbRange.Name = "cbRange";
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1"),
            resources.GetString("cbMode.Items2")});
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbx_ChannelsConfig
            // 
            resources.ApplyResources(this.tbx_ChannelsConfig, "tbx_ChannelsConfig");
            this.tbx_ChannelsConfig.Name = "tbx_ChannelsConfig";
            // 
            // numSampleToAcq
            // 
            resources.ApplyResources(this.numSampleToAcq, "numSampleToAcq");
            this.numSampleToAcq.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numSampleToAcq.Name = "numSampleToAcq";
            this.numSampleToAcq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // numSampleRate
            // 
            resources.ApplyResources(this.numSampleRate, "numSampleRate");
            this.numSampleRate.Maximum = new decimal(new int[] {
            128000,
            0,
            0,
            0});
            this.numSampleRate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            // 
            // comboBox_coupling
            // 
            resources.ApplyResources(this.comboBox_coupling, "comboBox_coupling");
            this.comboBox_coupling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_coupling.FormattingEnabled = true;
            this.comboBox_coupling.Name = "comboBox_coupling";
            this.comboBox_coupling.Tag = "ParaConfig";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBox_terminal
            // 
            resources.ApplyResources(this.comboBox_terminal, "comboBox_terminal");
            this.comboBox_terminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_terminal.FormattingEnabled = true;
            this.comboBox_terminal.Name = "comboBox_terminal";
            this.comboBox_terminal.Tag = "ParaConfig";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // comboBox_enableiepe
            // 
            resources.ApplyResources(this.comboBox_enableiepe, "comboBox_enableiepe");
            this.comboBox_enableiepe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_enableiepe.FormattingEnabled = true;
            this.comboBox_enableiepe.Items.AddRange(new object[] {
            resources.GetString("comboBox_enableiepe.Items"),
            resources.GetString("comboBox_enableiepe.Items1")});
            this.comboBox_enableiepe.Name = "comboBox_enableiepe";
            this.comboBox_enableiepe.Tag = "ParaConfig";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // numericUpDown_b
            // 
            resources.ApplyResources(this.numericUpDown_b, "numericUpDown_b");
            this.numericUpDown_b.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_b.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.numericUpDown_b.Name = "numericUpDown_b";
            // 
            // numericUpDown_a
            // 
            resources.ApplyResources(this.numericUpDown_a, "numericUpDown_a");
            this.numericUpDown_a.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_a.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.numericUpDown_a.Name = "numericUpDown_a";
            this.numericUpDown_a.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_cancel.BackgroundStyle = SeeSharpTools.JY.GUI.BackgroundStyle.Vertical;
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
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // OBNORIAAIConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.numericUpDown_b);
            this.Controls.Add(this.numericUpDown_a);
            this.Controls.Add(this.comboBox_enableiepe);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.comboBox_terminal);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.comboBox_coupling);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.groupBox1_triggerparam);
            this.Controls.Add(this.comboBox1_enabletrigger);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbRange);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbx_ChannelsConfig);
            this.Controls.Add(this.numSampleToAcq);
            this.Controls.Add(this.numSampleRate);
            this.Name = "OBNORIAAIConfigForm";
            this.Load += new System.EventHandler(this.OBNORIAAIConfigForm_Load);
            this.groupBox1_triggerparam.ResumeLayout(false);
            this.groupBox1_triggerparam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_highthreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PreSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleToAcq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_a)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1_triggerparam;
        private System.Windows.Forms.ComboBox comboBox_triggermode;
        private System.Windows.Forms.NumericUpDown numericUpDown_highthreshold;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDown_PreSamples;
        private System.Windows.Forms.ComboBox comboBox_triggerCondition;
        private System.Windows.Forms.Label label_PreSamples;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox1_enabletrigger;
        private System.Windows.Forms.Label label11;
        private SeeSharpTools.JY.GUI.EasyButton btn_cancel;
        private SeeSharpTools.JY.GUI.EasyButton btn_Check;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbRange;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbx_ChannelsConfig;
        private System.Windows.Forms.NumericUpDown numSampleToAcq;
        private System.Windows.Forms.NumericUpDown numSampleRate;
        private System.Windows.Forms.ComboBox comboBox_TriggerSource;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_coupling;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_terminal;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_enableiepe;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numericUpDown_b;
        private System.Windows.Forms.NumericUpDown numericUpDown_a;
    }
}
