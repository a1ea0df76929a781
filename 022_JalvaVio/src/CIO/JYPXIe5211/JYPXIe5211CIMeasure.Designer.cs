namespace JalvaVio.CIO.JYPXIe5211
{
    partial class JYPXIe5211CIMeasure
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe5211CIMeasure));
            this.cbMeasType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Start = new System.Windows.Forms.Button();
            this.textBox_measureValue = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox_CntResult = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_LowDuration = new System.Windows.Forms.TextBox();
            this.groupBox_GenPara = new System.Windows.Forms.GroupBox();
            this.Stop = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox_CntResult.SuspendLayout();
            this.groupBox_GenPara.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbMeasType
            // 
            resources.ApplyResources(this.cbMeasType, "cbMeasType");
            this.cbMeasType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeasType.FormattingEnabled = true;
            this.cbMeasType.Items.AddRange(new object[] {
            resources.GetString("cbMeasType.Items"),
            resources.GetString("cbMeasType.Items1"),
            resources.GetString("cbMeasType.Items2"),
            resources.GetString("cbMeasType.Items3")});
            this.cbMeasType.Name = "cbMeasType";
            this.cbMeasType.Tag = "ParaConfig";
            this.cbMeasType.SelectedIndexChanged += new System.EventHandler(this.cbMeasType_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // Start
            // 
            resources.ApplyResources(this.Start, "Start");
            this.Start.Name = "Start";
            this.Start.Tag = "ParaConfig";
            this.Start.UseVisualStyleBackColor = true;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // textBox_measureValue
            // 
            resources.ApplyResources(this.textBox_measureValue, "textBox_measureValue");
            this.textBox_measureValue.Name = "textBox_measureValue";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox_CntResult
            // 
            resources.ApplyResources(this.groupBox_CntResult, "groupBox_CntResult");
            this.groupBox_CntResult.Controls.Add(this.label1);
            this.groupBox_CntResult.Controls.Add(this.textBox_LowDuration);
            this.groupBox_CntResult.Controls.Add(this.label6);
            this.groupBox_CntResult.Controls.Add(this.textBox_measureValue);
            this.groupBox_CntResult.Name = "groupBox_CntResult";
            this.groupBox_CntResult.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox_LowDuration
            // 
            resources.ApplyResources(this.textBox_LowDuration, "textBox_LowDuration");
            this.textBox_LowDuration.Name = "textBox_LowDuration";
            // 
            // groupBox_GenPara
            // 
            resources.ApplyResources(this.groupBox_GenPara, "groupBox_GenPara");
            this.groupBox_GenPara.Controls.Add(this.label3);
            this.groupBox_GenPara.Controls.Add(this.cbMeasType);
            this.groupBox_GenPara.Name = "groupBox_GenPara";
            this.groupBox_GenPara.TabStop = false;
            // 
            // Stop
            // 
            resources.ApplyResources(this.Stop, "Stop");
            this.Stop.Name = "Stop";
            this.Stop.Tag = "ParaConfig";
            this.Stop.UseVisualStyleBackColor = true;
            this.Stop.Click += new System.EventHandler(this.Stop_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // JYPXIe5211CIMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Stop);
            this.Controls.Add(this.groupBox_CntResult);
            this.Controls.Add(this.Start);
            this.Controls.Add(this.groupBox_GenPara);
            this.Name = "JYPXIe5211CIMeasure";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_CntResult.ResumeLayout(false);
            this.groupBox_CntResult.PerformLayout();
            this.groupBox_GenPara.ResumeLayout(false);
            this.groupBox_GenPara.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbMeasType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.TextBox textBox_measureValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox_CntResult;
        private System.Windows.Forms.GroupBox groupBox_GenPara;
        private System.Windows.Forms.Button Stop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_LowDuration;
        private System.Windows.Forms.Timer timer1;
    }
}
