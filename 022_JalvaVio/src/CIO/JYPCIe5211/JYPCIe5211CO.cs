/*
 * Docked window that drives a counter output on one board, producing a pulse train described by a
 * pulse type, two numeric values and a pulse count. The pulse type sets what the two numeric boxes
 * mean: high and low time in seconds, high and low tick counts, or frequency and duty cycle.
 * Changing the type also resets the ranges and defaults of both boxes. Start creates a task,
 * writes one COPulse and starts output. It then enables a timer that compares the transferred
 * pulse count with the requested count and clicks Stop once that count is reached. Closing the
 * form also stops the task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MELDALIA;
using System.Windows.Forms;

namespace JalvaVio.CIO.JYPCIe5211
{

    public class JYPCIe5211CO : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Set by each Start and null until the first one, hence the null checks in Stop and on
        /// closing.
        /// </summary>
        private JY5211COTask cotask;
        int _boardNum;
        int _counterNum;
        public JYPCIe5211CO(object boardNum, int counterNum)
        {
            this.InitializeComponent();
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The items are the COPulseType names, so the text that Start parses and the type
            // handler compares always names a member.
            cbPulseUnitType.Items.AddRange(Enum.GetNames(typeof(COPulseType)));
            // Selecting index 0 raises comboBox_pulseType_SelectedIndexChanged, which sets the
            // labels, ranges and defaults of both numeric boxes for the first pulse type.
            cbPulseUnitType.SelectedIndex = 0;

            if (frmDeviceList.formlanguage == "Chinese")//根据语言配置选择显示的语言
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYPCIe5211CO));
            else if (frmDeviceList.formlanguage == "English")
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYPCIe5211CO));
        }


        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                // A new task is built on every Start from the board and counter given to the
                // constructor.
                cotask = new JY5211COTask(_boardNum, _counterNum);
                this.cotask.Mode = COMode.Single;
                // The first and second box values go in as doubles, followed by the pulse count as
                // an int; what the two values mean depends on the selected pulse type.
                this.cotask.WriteSinglePoint(new COPulse((COPulseType)Enum.Parse(typeof(COPulseType), cbPulseUnitType.Text), (double)this.numHigh_Freq.Value, (double)this.numLow_DC.Value, (int)this.numericUpDown_pulseTimes.Value));
                this.cotask.Start();
                // Buttons and timer change only after Start succeeds; on an exception the message
                // is shown and the controls stay as they were.
                btStart.Enabled = false;
                btStop.Enabled = true;
                timer1.Enabled = true;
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
                // Stop can run before any Start; the null check then skips the task and only
                // resets the timer and buttons.
                if (this.cotask != null)
                {
                    this.cotask.Stop();
                }
                timer1.Enabled = false;
                btStart.Enabled = true;
                btStop.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 输出脉冲模式
        /// 由于在进行“时钟”和“时间”类型时，钳位的最大值和最小值、增量的调整等等需要进行动态设置
        /// 因此当脉冲类型发生切换时，动态根据选择框更改设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>      
        private void comboBox_pulseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each branch compares the combo box text with one enum name; a type that matches none
            // of the three leaves both boxes unchanged apart from the refresh.
            if (cbPulseUnitType.Text.Equals(COPulseType.HighLowTime.ToString()))
            {
                // 设置为时间
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    this.label_HighLevel.Text = "高电平时间(s)";
                    this.label_LowLevel.Text = "低电平时间(s)";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    this.label_HighLevel.Text = "HighLevelTime(s)";
                    this.label_LowLevel.Text = "LowLevelTime(s)";
                }
                // decimal(lo, mid, hi, negative, scale) is lo divided by 10 to the power of scale.
                // Here the step is 0.0000000001 s with 10 decimal places, the range is
                // 0.0000000125 to 56.8 s and the default is 0.005 s. Minimum and Maximum are set
                // before Value because NumericUpDown throws ArgumentOutOfRangeException for a
                // Value outside its range.
                this.numHigh_Freq.Increment = new decimal(1, 0, 0, false, (byte)10);
                this.numHigh_Freq.DecimalPlaces = 10;
                this.numHigh_Freq.Minimum = new decimal(125, 0, 0, false, (byte)10);
                this.numHigh_Freq.Maximum = new decimal(568, 0, 0, false, (byte)1);
                this.numHigh_Freq.Value = new decimal(5, 0, 0, false, (byte)3);

                // The second box uses a step of 0.0000001 with 6 decimal places, the same range
                // and the same 0.005 s default.
                this.numLow_DC.Increment = new decimal(1, 0, 0, false, (byte)7);
                this.numLow_DC.DecimalPlaces = 6;
                this.numLow_DC.Minimum = new decimal(125, 0, 0, false, (byte)10);
                this.numLow_DC.Maximum = new decimal(568, 0, 0, false, (byte)1);
                this.numLow_DC.Value = new decimal(5, 0, 0, false, (byte)3);
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.HighLowTick.ToString()))
            {
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    this.label_HighLevel.Text = "高电平时钟";
                    this.label_LowLevel.Text = "低电平时钟";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    this.label_HighLevel.Text = "HighLevelTick";
                    this.label_LowLevel.Text = "LowLevelTick";
                }
                    // Tick counts are whole numbers from 1 to UInt32.MaxValue, and both the high
                    // and low boxes default to 10,000,000.
                    this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 0;
                this.numHigh_Freq.Minimum = 1;
                this.numHigh_Freq.Maximum = UInt32.MaxValue;
                this.numHigh_Freq.Value = 10000000;


                this.numLow_DC.Increment = 1;
                this.numLow_DC.DecimalPlaces = 0;
                this.numLow_DC.Minimum = 1;
                this.numLow_DC.Maximum = UInt32.MaxValue;
                this.numLow_DC.Value = 10000000;
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.DutyCycleFrequency.ToString()))
            {

                if (frmDeviceList.formlanguage == "Chinese")
                {
                    this.label_HighLevel.Text = "频率(Hz)";
                    this.label_LowLevel.Text = "占空比";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    this.label_HighLevel.Text = "Frequency(Hz)";
                    this.label_LowLevel.Text = "DutyCycle";
                }
                // Frequency runs from 0.01 Hz to 40,000,000 Hz in steps of 1, shown with 2
                // decimals, and defaults to 1000 Hz.
                this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 2;
       

                this.numHigh_Freq.Minimum = (decimal)0.01;
                this.numHigh_Freq.Maximum = 40000000;

                this.numHigh_Freq.Value = 1000;

                // Duty cycle is a fraction from 0.01 to 0.99 with a default of 0.5, so it can
                // never reach 0 or 1.
                this.numLow_DC.Increment = (decimal)0.01;
                this.numLow_DC.DecimalPlaces = 2;
                this.numLow_DC.Minimum = (decimal)0.01;
                this.numLow_DC.Maximum = (decimal)0.99;
                this.numLow_DC.Value = (decimal)0.5;
            }
            this.numLow_DC.Refresh();
            this.numHigh_Freq.Refresh();
        }

        /// <summary>
        /// Stops the output as the window closes, if a task was ever started.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.cotask != null)
            {
                this.cotask.Stop();
            }
        }

        /// <summary>
        /// The timer is only enabled after a successful Start, so cotask is set whenever this runs.
        /// For example, with a count of 5, the first tick after TransferedPulses reaches 5 clicks
        /// Stop, which stops the task and the timer and swaps the buttons back.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((this.numericUpDown_pulseTimes.Value != -1) && ((decimal)cotask.TransferedPulses >= (int)this.numericUpDown_pulseTimes.Value))
            {
                this.btStop.PerformClick();
            }

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private System.ComponentModel.IContainer components = null;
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

        /// <summary>
        /// timer1 belongs to components, so it is disposed here along with any other contained
        /// component.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYPCIe5211CO));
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
            0});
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
            this.label6.Click += new System.EventHandler(this.label6_Click);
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
            // JYPCIe5211CO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.groupBox_PulsePara);
            this.Controls.Add(this.btStart);
            this.Name = "JYPCIe5211CO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_PulsePara.ResumeLayout(false);
            this.groupBox_PulsePara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pulseTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLow_DC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHigh_Freq)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
