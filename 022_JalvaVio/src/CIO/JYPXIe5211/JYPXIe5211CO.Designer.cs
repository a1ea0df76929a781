namespace JalvaVio.CIO.JYPXIe5211
{
    partial class JYPXIe5211CO
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe5211CO));
            this.btStart = new System.Windows.Forms.Button();
            this.groupBox_PulsePara = new System.Windows.Forms.GroupBox();
            this.numericUpDown_pulseTimes = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label_LowLevel = new System.Windows.Forms.Label();
            this.numLow_DC = new System.Windows.Forms.NumericUpDown();
            this.numHigh_Freq = new System.Windows.Forms.NumericUpDown();
            this.label_HighLevel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbPulseUnitType = new System.Windows.Forms.ComboBox();
            this.btStop = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox_PulsePara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pulseTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLow_DC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHigh_Freq)).BeginInit();
            this.SuspendLayout();
            // 
            // btStart
            // 
            resources.ApplyResources(this.btStart, "btStart");
            this.btStart.Name = "btStart";
            this.btStart.Tag = "ParaConfig";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.button_start_Click);
            // 
            // groupBox_PulsePara
            // 
            resources.ApplyResources(this.groupBox_PulsePara, "groupBox_PulsePara");
            this.groupBox_PulsePara.Controls.Add(this.numericUpDown_pulseTimes);
            this.groupBox_PulsePara.Controls.Add(this.label1);
            this.groupBox_PulsePara.Controls.Add(this.label_LowLevel);
            this.groupBox_PulsePara.Controls.Add(this.numLow_DC);
            this.groupBox_PulsePara.Controls.Add(this.numHigh_Freq);
            this.groupBox_PulsePara.Controls.Add(this.label_HighLevel);
            this.groupBox_PulsePara.Controls.Add(this.label6);
            this.groupBox_PulsePara.Controls.Add(this.cbPulseUnitType);
            this.groupBox_PulsePara.Name = "groupBox_PulsePara";
            this.groupBox_PulsePara.TabStop = false;
            // 
            // numericUpDown_pulseTimes
            // 
            resources.ApplyResources(this.numericUpDown_pulseTimes, "numericUpDown_pulseTimes");
            this.numericUpDown_pulseTimes.DecimalPlaces = 3;
            this.numericUpDown_pulseTimes.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numericUpDown_pulseTimes.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_pulseTimes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDown_pulseTimes.Name = "numericUpDown_pulseTimes";
            this.numericUpDown_pulseTimes.Tag = "ParaConfig";
            this.numericUpDown_pulseTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label_LowLevel
            // 
            resources.ApplyResources(this.label_LowLevel, "label_LowLevel");
            this.label_LowLevel.Name = "label_LowLevel";
            // 
            // numLow_DC
            // 
            resources.ApplyResources(this.numLow_DC, "numLow_DC");
            this.numLow_DC.DecimalPlaces = 3;
            this.numLow_DC.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numLow_DC.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numLow_DC.Name = "numLow_DC";
            this.numLow_DC.Tag = "ParaConfig";
            this.numLow_DC.Value = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            // 
            // numHigh_Freq
            // 
            resources.ApplyResources(this.numHigh_Freq, "numHigh_Freq");
            this.numHigh_Freq.DecimalPlaces = 3;
            this.numHigh_Freq.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.numHigh_Freq.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numHigh_Freq.Name = "numHigh_Freq";
            this.numHigh_Freq.Tag = "ParaConfig";
            this.numHigh_Freq.Value = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            // 
            // label_HighLevel
            // 
            resources.ApplyResources(this.label_HighLevel, "label_HighLevel");
            this.label_HighLevel.Name = "label_HighLevel";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbPulseUnitType
            // 
            resources.ApplyResources(this.cbPulseUnitType, "cbPulseUnitType");
            this.cbPulseUnitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPulseUnitType.FormattingEnabled = true;
            this.cbPulseUnitType.Name = "cbPulseUnitType";
            this.cbPulseUnitType.Tag = "ParaConfig";
            this.cbPulseUnitType.SelectedIndexChanged += new System.EventHandler(this.comboBox_pulseType_SelectedIndexChanged);
            // 
            // btStop
            // 
            resources.ApplyResources(this.btStop, "btStop");
            this.btStop.Name = "btStop";
            this.btStop.Tag = "ParaConfig";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.button_stop_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // JYPXIe5211CO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.groupBox_PulsePara);
            this.Controls.Add(this.btStart);
            this.Name = "JYPXIe5211CO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_PulsePara.ResumeLayout(false);
            this.groupBox_PulsePara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pulseTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLow_DC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHigh_Freq)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.GroupBox groupBox_PulsePara;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbPulseUnitType;
        private System.Windows.Forms.Label label_HighLevel;
        private System.Windows.Forms.NumericUpDown numHigh_Freq;
        private System.Windows.Forms.Button btStop;
        private System.Windows.Forms.Label label_LowLevel;
        private System.Windows.Forms.NumericUpDown numLow_DC;
        private System.Windows.Forms.NumericUpDown numericUpDown_pulseTimes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
    }
}
