using System.ComponentModel;
using System.Windows.Forms;
using SeeSharpTools.JY.GUI;

namespace JalvaVio.CIO.JYUSB61903
{
    partial class JYUSB61903CICounting
    {
        private IContainer components = null;
        #region IDE自动生成代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYUSB61903CICounting));
            this.comboBox_clockSource = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_gateSourceSource = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_countDIR = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox_genPara = new System.Windows.Forms.GroupBox();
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
            // comboBox_clockSource
            //
            resources.ApplyResources(this.comboBox_clockSource, "comboBox_clockSource");
            this.comboBox_clockSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_clockSource.FormattingEnabled = true;
            this.comboBox_clockSource.Name = "comboBox_clockSource";
            this.comboBox_clockSource.Tag = "ParaConfig";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // comboBox_gateSourceSource
            //
            resources.ApplyResources(this.comboBox_gateSourceSource, "comboBox_gateSourceSource");
            this.comboBox_gateSourceSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_gateSourceSource.FormattingEnabled = true;
            this.comboBox_gateSourceSource.Name = "comboBox_gateSourceSource";
            this.comboBox_gateSourceSource.Tag = "ParaConfig";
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
            this.groupBox_genPara.Controls.Add(this.comboBox_countDIR);
            this.groupBox_genPara.Controls.Add(this.label5);
            this.groupBox_genPara.Controls.Add(this.comboBox_gateSourceSource);
            this.groupBox_genPara.Controls.Add(this.label4);
            this.groupBox_genPara.Controls.Add(this.label3);
            this.groupBox_genPara.Controls.Add(this.comboBox_clockSource);
            this.groupBox_genPara.Name = "groupBox_genPara";
            this.groupBox_genPara.TabStop = false;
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
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox_countResult);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.groupBox_genPara);
            this.Name = "JYUSB61903CICounting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_genPara.ResumeLayout(false);
            this.groupBox_genPara.PerformLayout();
            this.groupBox_countResult.ResumeLayout(false);
            this.groupBox_countResult.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ComboBox comboBox_clockSource;
        private Label label3;
        private ComboBox comboBox_gateSourceSource;
        private Label label4;
        private ComboBox comboBox_countDIR;
        private Label label5;
        private GroupBox groupBox_genPara;
        private Button button_Stop;
        private Button button_Start;
        private TextBox textBox_countValue;
        private Label label6;
        private GroupBox groupBox_countResult;
        private Timer timer1;
        #endregion
    }
}
