/*
 * Runs a single-mode counter input task on one counter of a board and shows its count. Load fills
 * the direction list and picks the first entries. The Start click builds a fresh task from the
 * settings, starts it and enables a timer whose ticks read one value into the result box. Stop
 * halts the task and polling, closing the form stops the task, and the settings group and buttons
 * are toggled so settings change only while no task runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SeeSharpTools.JY.ArrayUtility;
using MELDALIA;


namespace JalvaVio.CIO.JYPXIe5211
{
    public class JYPXIe5211CICounting : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region DAQmx Tasks and Channels
        /// <summary>
        /// Created anew by each Start click and null until the first one, which is why Stop and
        /// FormClosing check it.
        /// </summary>
        private JY5211CITask citask;
        #endregion

        #region Global Variables
        private uint counterValue;
        private int _boardNum;
        private int _counterNum;
        #endregion

        public JYPXIe5211CICounting(object boardNum, int counterNum)
        {
            InitializeComponent();
            // Convert.ToInt32 accepts a boxed number or numeric string and throws otherwise, so a
            // bad board value fails here at construction.
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        #region EventHandlers

        private void MainForm_Load(object sender, EventArgs e)
        {
            comboBox_countDIR.Items.AddRange(Enum.GetNames(typeof(CountDirection)));
            comboBox_countDIR.SelectedIndex = 0;

            cbMeasType.SelectedIndex = 0;

            // Only the two values checked here switch the language; any other value keeps the
            // designer's resource texts.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPXIe5211CICounting));
            }

            if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPXIe5211CICounting));
            }
        }

        /// <summary>
        /// With no Interval set in the designer, the timer ticks at the WinForms default of 100 ms
        /// while enabled.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                this.citask.ReadSinglePoint(out this.counterValue);
                this.textBox_countValue.Text = this.counterValue.ToString();
            }
            catch (Exception ex)
            {
                // The timer is disabled before the modal message box, because a WinForms timer
                // keeps ticking inside that box's message loop and each failed read would open
                // another box.
                this.timer1.Enabled = false;
                MessageBox.Show(ex.Message);
            }
        }

        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                //声明CI任务
                this.citask = new MELDALIA.JY5211CITask(_boardNum, _counterNum);

                this.counterValue = 0;

                // Parsing is case-sensitive, so the resource texts of cbMeasType must match CIType
                // names exactly; a mismatch throws into the catch below and leaves the form
                // unchanged.
                this.citask.Type = (CIType)Enum.Parse(typeof(CIType), this.cbMeasType.Text, false);

                this.citask.Mode = CIMode.Single;

                // The box is read-only and filled from resources; uint.Parse throws on empty,
                // negative or non-numeric text.
                this.citask.EdgeCounting.InitialCount = uint.Parse(this.numericUpDown_InitialCount.Text);

                this.citask.EdgeCounting.Direction = (CountDirection)Enum.Parse(typeof(CountDirection), this.comboBox_countDIR.Text, false);

                this.citask.Start();

                // Polling starts only after Start returns, so a failed Start never leaves the
                // timer reading an unstarted task.
                this.timer1.Enabled = true;

                groupBox_genPara.Enabled = false;
                this.button_Start.Enabled = false;
                this.button_Stop.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button_stop_Click(object sender, EventArgs e)
        {
            try
            {
                // Stop can run before any Start, while citask is still null.
                if (this.citask != null)
                {
                    this.citask.Stop();
                }

                this.timer1.Enabled = false;

                groupBox_genPara.Enabled = true;
                this.button_Start.Enabled = true;
                this.button_Stop.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.citask != null)
            {
                this.citask.Stop();
            }
        }

        #endregion

        #region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
            // components holds timer1, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPXIe5211CICounting));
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
            // JYPXIe5211CICounting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox_countResult);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.groupBox_genPara);
            this.Name = "JYPXIe5211CICounting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_genPara.ResumeLayout(false);
            this.groupBox_genPara.PerformLayout();
            this.groupBox_countResult.ResumeLayout(false);
            this.groupBox_countResult.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Self-generated variable declaration

        private System.ComponentModel.IContainer components;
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
        private TextBox numericUpDown_InitialCount;
        private Label label1;
        private ComboBox cbMeasType; 
        #endregion
    }
}
