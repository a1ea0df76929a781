/*
 * Docked window that runs single-point counter-input measurements on one board counter and polls
 * for the result. Start builds a fresh task from the chosen measurement type and starts the timer.
 * Each tick reads one value and shows it; the pulse and two-edge-separation types also return a
 * low-level time, shown in its own box. Stop, closing the form and a failed read all halt polling,
 * and Stop and close also stop the task. The task field is shared by all handlers and is only set
 * once Start has run.
 */
using MELDALIA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaVio.CIO.JYPCIe5211
{

    public class JYPCIe5211CIMeasure : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Replaced on each Start and null until then, so Stop and close check it first.
        /// </summary>
        private JY5211CITask citask;
        int _boardNum;
        int _counterNum;
        public JYPCIe5211CIMeasure(object boardNum, int counterNum)
        {
            this.InitializeComponent();
            // Convert.ToInt32 accepts any convertible object, such as a boxed int or a numeric
            // string, and throws if it cannot convert it.
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Selecting the first entry raises cbMeasType_SelectedIndexChanged; either way the
            // low-duration controls start out disabled.
            cbMeasType.SelectedIndex = 0;
            label1.Enabled = false;
            textBox_LowDuration.Enabled = false;

            if (frmDeviceList.formlanguage == "Chinese")//根据语言配置选择显示的语言
               SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPCIe5211CIMeasure));
            else if (frmDeviceList.formlanguage == "English")
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPCIe5211CIMeasure));
        }
        /// <summary>
        /// Last results read by the timer; ReadSinglePoint writes into them through out parameters
        /// on each tick.
        /// </summary>
        double measureValue = 0.0;
        double readLowLevelTime = 0.0;
        private void Start_Click(object sender, EventArgs e)
        {
            // The timer and any earlier task are stopped before a new task replaces it, so no tick
            // reads from a task that is being swapped out.
            timer1.Enabled = false;
            if (citask != null)
            {
                citask.Stop();
            }
            citask = new JY5211CITask(_boardNum, _counterNum);

            Start.Enabled = false;
            try
            {
                measureValue = 0;
                // The combo box text must match a CIType member name, or Enum.Parse throws and the
                // message is shown with the timer left off.
                citask.Type = (CIType)Enum.Parse(typeof(CIType), this.cbMeasType.Text);
                citask.Mode = CIMode.Single;
                citask.Start();
                timer1.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The Start button is only disabled while the task is being set up, and it is
                // enabled again whether Start succeeded or not.
                Start.Enabled = true;
            }
        }

        private void Stop_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (citask != null)
            {
                citask.Stop();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer1.Enabled = false;
            if (citask != null)
            {
                citask.Stop();
            }
            base.OnFormClosed(e);
        }

        private void cbMeasType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The third and fourth entries enable the second result box; all other entries disable
            // it.
            if (cbMeasType.SelectedIndex == 2 || cbMeasType.SelectedIndex == 3)
            {
                label1.Enabled = true;
                textBox_LowDuration.Enabled = true;
                if (frmDeviceList.formlanguage == "Chinese")
                  label6.Name = "高电平持续时间(s)";
                else if (frmDeviceList.formlanguage == "English")
                  label6.Name = "HighLeveLDuration(s)";
            }
            else
            {
                label1.Enabled = false;
                textBox_LowDuration.Enabled = false;
            }
        }

        /// <summary>
        /// Runs at the timer's interval, which the designer code leaves at the Windows Forms
        /// default of 100 ms. Each tick blocks the UI thread until ReadSinglePoint returns or its
        /// 10000 timeout passes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // These two types yield two values per read, so the overload with a second out
                // parameter is used and the low-duration box is enabled to show it.
                if (citask.Type == CIType.Pulse || citask.Type == CIType.TwoEdgeSeparation)
                {
                    citask.ReadSinglePoint(out measureValue, out readLowLevelTime, 10000);
                    label1.Enabled = true;
                    textBox_LowDuration.Enabled = true;
                    if (frmDeviceList.formlanguage == "Chinese")
                        label6.Name = "高电平持续时间(s)";
                    else if (frmDeviceList.formlanguage == "English")
                        label6.Name = "HighLeveLDuration(s)";
                    this.textBox_LowDuration.Text = readLowLevelTime.ToString();
                }
                else
                {
                    citask.ReadSinglePoint(out measureValue, 10000);
                    label1.Enabled = false;
                    textBox_LowDuration.Enabled = false;
                }
                this.textBox_measureValue.Text = measureValue.ToString();
            }
            catch (Exception ex)
            {
                // A read that fails, e.g. timed out with no input signal, stops the polling.
                timer1.Enabled = false;
                MessageBox.Show(ex.Message);
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbMeasType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Start;
        private System.Windows.Forms.TextBox textBox_measureValue;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox_CntResult;
        private System.Windows.Forms.GroupBox groupBox_GenPara;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_LowDuration;
        private System.Windows.Forms.Button Stop;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// timer1 was created with components as its container, so disposing components also
        /// disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPCIe5211CIMeasure));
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
            // JYPCIe5211CIMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Stop);
            this.Controls.Add(this.groupBox_CntResult);
            this.Controls.Add(this.Start);
            this.Controls.Add(this.groupBox_GenPara);
            this.Name = "JYPCIe5211CIMeasure";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_CntResult.ResumeLayout(false);
            this.groupBox_CntResult.PerformLayout();
            this.groupBox_GenPara.ResumeLayout(false);
            this.groupBox_GenPara.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
