namespace JalvaVio.CIO.JYPCIe5211
{
    partial class JYPCIe5211CICounting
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPCIe5211CICounting));
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_countDIR = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox_genPara = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMeasType = new System.Windows.Forms.ComboBox();
            this.numericUpDown_InitialCount = new System.Windows.Forms.TextBox();
            this.button_Stop = new System.Windows.Forms.Button();
            this.button_Start = new System.Windows.Forms.Button();
            this.textBox_countValue = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox_countResult = new System.Windows.Forms.GroupBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox_genPara.SuspendLayout();
            this.groupBox_countResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBox_countDIR
            // 
            resources.ApplyResources(this.comboBox_countDIR, "comboBox_countDIR");
            this.comboBox_countDIR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_countDIR.FormattingEnabled = true;
            this.comboBox_countDIR.Name = "comboBox_countDIR";
            this.comboBox_countDIR.Tag = "ParaConfig";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBox_genPara
            // 
            resources.ApplyResources(this.groupBox_genPara, "groupBox_genPara");
            this.groupBox_genPara.Controls.Add(this.label1);
            this.groupBox_genPara.Controls.Add(this.cbMeasType);
            this.groupBox_genPara.Controls.Add(this.numericUpDown_InitialCount);
            this.groupBox_genPara.Controls.Add(this.comboBox_countDIR);
            this.groupBox_genPara.Controls.Add(this.label5);
            this.groupBox_genPara.Controls.Add(this.label4);
            this.groupBox_genPara.Name = "groupBox_genPara";
            this.groupBox_genPara.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbMeasType
            // 
            resources.ApplyResources(this.cbMeasType, "cbMeasType");
            this.cbMeasType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeasType.FormattingEnabled = true;
            this.cbMeasType.Items.AddRange(new object[] {
            resources.GetString("cbMeasType.Items"),
            resources.GetString("cbMeasType.Items1"),
            resources.GetString("cbMeasType.Items2")});
            this.cbMeasType.Name = "cbMeasType";
            this.cbMeasType.Tag = "ParaConfig";
            // 
            // numericUpDown_InitialCount
            // 
            resources.ApplyResources(this.numericUpDown_InitialCount, "numericUpDown_InitialCount");
            this.numericUpDown_InitialCount.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.numericUpDown_InitialCount.Name = "numericUpDown_InitialCount";
            this.numericUpDown_InitialCount.ReadOnly = true;
            // 
            // button_Stop
            // 
            resources.ApplyResources(this.button_Stop, "button_Stop");
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.UseVisualStyleBackColor = true;
            this.button_Stop.Click += new System.EventHandler(this.button_stop_Click);
            // 
            // button_Start
            // 
            resources.ApplyResources(this.button_Start, "button_Start");
            this.button_Start.Name = "button_Start";
            this.button_Start.Tag = "ParaConfig";
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_start_Click);
            // 
            // textBox_countValue
            // 
            resources.ApplyResources(this.textBox_countValue, "textBox_countValue");
            this.textBox_countValue.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBox_countValue.Name = "textBox_countValue";
            this.textBox_countValue.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox_countResult
            // 
            resources.ApplyResources(this.groupBox_countResult, "groupBox_countResult");
            this.groupBox_countResult.Controls.Add(this.label6);
            this.groupBox_countResult.Controls.Add(this.textBox_countValue);
            this.groupBox_countResult.Name = "groupBox_countResult";
            this.groupBox_countResult.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // JYPCIe5211CICounting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox_countResult);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.groupBox_genPara);
            this.Name = "JYPCIe5211CICounting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_genPara.ResumeLayout(false);
            this.groupBox_genPara.PerformLayout();
            this.groupBox_countResult.ResumeLayout(false);
            this.groupBox_countResult.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_countDIR;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox_genPara;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.Button button_Start;
        private System.Windows.Forms.TextBox textBox_countValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox_countResult;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox numericUpDown_InitialCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbMeasType;
    }
}
