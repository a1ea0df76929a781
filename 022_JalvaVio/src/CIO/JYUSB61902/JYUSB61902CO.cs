/*
 * Configures and runs a counter output task on one counter of a USB device. Load fills the mode,
 * gate, clock and pulse-unit lists from enum names and selects the first entry of each, which
 * fires the two selection handlers. The mode handler enables or disables the low/duty and
 * pulse-count inputs. The pulse-unit handler relabels the two value inputs and resets their ranges
 * and defaults. The Start click builds a new task from these controls, reading the two inputs as
 * times, ticks or frequency and duty cycle according to the pulse unit, and starts it; Stop and
 * form closing stop it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SeeSharpTools.JY.ArrayUtility;
using JYUSB61902;

namespace JalvaVio.CIO.JYUSB61902
{
    public class JYUSB61902CO : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region DAQmx Tasks and Channels
        /// <summary>
        /// Assigned at the top of each Start click, before configuration, so even a Start that
        /// throws leaves the new unstarted task here; null until the first Start, hence the checks
        /// in Stop and FormClosing.
        /// </summary>
        private JYUSB61902COTask cotask;
        #endregion

        #region Global Variables
        private int _boardNum;
        private int _counterNum;
        #endregion

        public JYUSB61902CO(object boardNum, int counterNum)
        {      
            InitializeComponent();
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        #region EventHandlers

        private void MainForm_Load(object sender, EventArgs e)
        {
            cbAppType.Items.AddRange(Enum.GetNames(typeof(COMode)));
            cbGateSrc.Items.AddRange(Enum.GetNames(typeof(COGateSource)));
            cbClkSrc.Items.AddRange(Enum.GetNames(typeof(COClockSource)));
            cbPulseUnitType.Items.AddRange(Enum.GetNames(typeof(COPulseType)));

            // The pulse unit is selected before the mode, so its handler runs while cbAppType.Text
            // is still empty; if the first unit is Frequency, that handler's mode parse fails and
            // it returns without setting ranges.
            cbPulseUnitType.SelectedIndex = 0;
            // Selecting the mode afterwards runs cbAppType_SelectedIndexChanged, which turns a
            // Frequency unit into Tick for the modes that do not take it.
            cbAppType.SelectedIndex = 0;
            cbGateSrc.SelectedIndex = 0;
            cbClkSrc.SelectedIndex = 0;

            //多语言支持

            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(JYUSB61902CO));
            }

            if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(JYUSB61902CO));
            }

        }

        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                //Create Task
                this.cotask = new JYUSB61902COTask(_boardNum, _counterNum);

                //Config Task Parameters
                this.cotask.Mode = (COMode)Enum.Parse(typeof(COMode), this.cbAppType.Text);

                this.cotask.Clock.Source = (COClockSource)Enum.Parse(typeof(COClockSource), this.cbClkSrc.Text, true);

                this.cotask.Gate.Source = (COGateSource)Enum.Parse(typeof(COGateSource), this.cbGateSrc.Text, true);

                this.cotask.Pulse.Type = (COPulseType)Enum.Parse(typeof(COPulseType), this.cbPulseUnitType.Text, true);

                // The two numeric inputs are shared: their meaning follows the pulse unit, and the
                // ranges set by comboBox_pulseType_SelectedIndexChanged keep each value within
                // what the matching branch expects.
                if (this.cotask.Pulse.Type == COPulseType.Time)
                {
                    this.cotask.Pulse.Time.High = Convert.ToDouble(this.numHigh_Freq.Value);
                    this.cotask.Pulse.Time.Low = Convert.ToDouble(this.numLow_DC.Value);
                }
                else if (this.cotask.Pulse.Type == COPulseType.Tick)
                {
                    // Convert.ToUInt32 rounds a decimal to the nearest integer, half to even, and
                    // throws OverflowException above uint.MaxValue; the Tick range limits input to
                    // 1..uint.MaxValue with no decimals.
                    this.cotask.Pulse.Tick.High = Convert.ToUInt32(this.numHigh_Freq.Value);
                    this.cotask.Pulse.Tick.Low = Convert.ToUInt32(this.numLow_DC.Value);
                }
                else
                {
                    this.cotask.Pulse.DutyCycleFrequency.Frequency = Convert.ToDouble(this.numHigh_Freq.Value);
                    this.cotask.Pulse.DutyCycleFrequency.DutyCycle = Convert.ToDouble(this.numLow_DC.Value);
                }

                if (this.cotask.Mode == COMode.TP)
                {
                    // The explicit decimal-to-uint cast truncates, so with the input's three
                    // decimal places 2.999 sends 2; only the TP mode sends a count.
                    this.cotask.Pulse.Count = ((uint)this.numericUpDown_pulseTimes.Value);
                }

                this.cotask.Start();

                // Only the general settings group is locked while running.
                groupBox_genPara.Enabled = false;
                btStart.Enabled = false;
                btStop.Enabled = true;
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
                if (cotask != null)
                {
                    cotask.Stop();
                }

                groupBox_genPara.Enabled = true;
                btStart.Enabled = true;
                btStop.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbAppType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The initial value is only a placeholder; an empty or unknown mode text returns
            // before any control changes.
            COMode mode = COMode.DigitalFrequencyOut;
            try
            {
                mode = (COMode)Enum.Parse(typeof(COMode), cbAppType.Text);
            }
            catch
            {
                return;
            }

            switch (mode)
            {
                case COMode.FrequencyDivision:
                case COMode.StopWatch:
                // These three modes take only the high value, so the low/duty input is disabled.
                case COMode.SingleTrigger:
                    numLow_DC.Enabled = false;

                    try
                    {
                        if ((COPulseType)Enum.Parse(typeof(COPulseType), this.cbPulseUnitType.Text) == COPulseType.Frequency)
                        {
                            // Setting Text on a drop-down list selects the matching item and fires
                            // comboBox_pulseType_SelectedIndexChanged, which applies the Tick
                            // labels and ranges.
                            this.cbPulseUnitType.Text = COPulseType.Tick.ToString();
                        }
                    }
                    catch
                    {
                        // A failed parse, as when no pulse unit is selected yet, is ignored so the
                        // rest of the mode setup still runs.
                        ;
                    }

                    numericUpDown_pulseTimes.Enabled = false;
                    break;

                case COMode.PulseWidthMeasurement:
                case COMode.PeriodMeasurement:
                case COMode.DigitalFrequencyOut:
                case COMode.ChangeDetection:
                    numLow_DC.Enabled = true;
                    numericUpDown_pulseTimes.Enabled = false;
                    break;

                // Only TP enables the pulse count input, which Start reads into Pulse.Count.
                case COMode.TP:
                    numLow_DC.Enabled = true;
                    numericUpDown_pulseTimes.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Sets labels, step, decimal places, range and default of both value inputs for the
        /// selected unit; Start reads the inputs according to the same unit.
        /// </summary>
        private void comboBox_pulseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPulseUnitType.Text.Equals(COPulseType.Time.ToString()))
            {
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "高电平时间(s)";
                    label_LowLevel.Text = "低电平时间(s)";
                }

                if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "HighLevelTime(s)";
                    label_LowLevel.Text = "LowLevelTime(s)";
                }

                // Each decimal(lo, mid, hi, negative, scale) here is lo divided by ten to the
                // scale: step 1e-10, minimum 1.25e-8, maximum 56.8, default 0.005.
                this.numHigh_Freq.Increment = new decimal(1, 0, 0, false, 10);
                this.numHigh_Freq.DecimalPlaces = 10;
                this.numHigh_Freq.Minimum = new decimal(125, 0, 0, false, 10);
                this.numHigh_Freq.Maximum = new decimal(568, 0, 0, false, 1);
                // Value is set last because NumericUpDown throws when a value lies outside the
                // current range; coming from Tick, where the minimum is 1, 0.005 would be rejected
                // before the minimum is lowered.
                this.numHigh_Freq.Value = new decimal(5, 0, 0, false, 3);

                // Low time uses step 1e-7 with 6 decimal places and the same range and default as
                // the high time.
                this.numLow_DC.Increment = new decimal(1, 0, 0, false, 7);
                this.numLow_DC.DecimalPlaces = 6;
                this.numLow_DC.Minimum = new decimal(125, 0, 0, false, 10);
                this.numLow_DC.Maximum = new decimal(568, 0, 0, false, 1); 
                this.numLow_DC.Value = new decimal(5, 0, 0, false, 3);
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.Tick.ToString()))
            {
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "高电平时钟";
                    label_LowLevel.Text = "低电平时钟";
                }
                if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "HighLevelTick";
                    label_LowLevel.Text = "LowLevelTick";
                }
                this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 0;
                this.numHigh_Freq.Minimum = 1;
                // uint.MaxValue is the largest tick count that Convert.ToUInt32 in Start accepts
                // without overflow.
                this.numHigh_Freq.Maximum = uint.MaxValue;
                this.numHigh_Freq.Value = 10000000;

                this.numLow_DC.Increment = 1;
                this.numLow_DC.DecimalPlaces = 0;
                this.numLow_DC.Minimum = 1;
                this.numLow_DC.Maximum = uint.MaxValue;
                this.numLow_DC.Value = 10000000;
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.Frequency.ToString()))
            {
                COMode mode = COMode.DigitalFrequencyOut;
                try
                {
                    // Whether Frequency is allowed depends on the mode; with no mode selected yet,
                    // as during Load, the handler returns without changing anything.
                    mode = (COMode)Enum.Parse(typeof(COMode), cbAppType.Text);
                }
                catch
                {
                    return;
                }
                switch (mode)
                {
                    case COMode.FrequencyDivision:
                    case COMode.StopWatch:
                    case COMode.SingleTrigger:
                        // Selecting index 1 re-enters this handler with the second pulse unit,
                        // which applies that unit's settings; this call then returns so the
                        // Frequency settings are not laid over them.
                        this.cbPulseUnitType.SelectedIndex = 1;
                        return;
                }
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "频率(Hz)";
                    label_LowLevel.Text = "占空比";
                }
                if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "Frequency(Hz)";
                    label_LowLevel.Text = "DutyCycle";
                }
                this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 2;
                // Frequency runs from 0.01 Hz to 40,000,000 Hz with a default of 1000 Hz.
                this.numHigh_Freq.Minimum = new decimal(1, 0, 0, false, 2);
                this.numHigh_Freq.Maximum = 40000000;
                this.numHigh_Freq.Value = 1000;

                // Duty cycle runs from 0.01 to 0.99 in steps of 0.01, default 0.5.
                this.numLow_DC.Increment = new decimal(1, 0, 0, false, 2);
                this.numLow_DC.DecimalPlaces = 2;
                this.numLow_DC.Minimum = new decimal(1, 0, 0, false, 2);
                this.numLow_DC.Maximum = new decimal(99, 0, 0, false, 2);
                this.numLow_DC.Value = new decimal(5, 0, 0, false, 1);
            }

            // Reached only when no early return was taken; repaints both inputs with their new
            // settings.
            numLow_DC.Refresh();
            numHigh_Freq.Refresh();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cotask != null)
            {
                // Stops the most recently created task, whether or not Stop was already pressed.
                cotask.Stop();
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYUSB61902CO));
            this.groupBox_genPara = new System.Windows.Forms.GroupBox();
            this.cbGateSrc = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbClkSrc = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAppType = new System.Windows.Forms.ComboBox();
            this.btStart = new System.Windows.Forms.Button();
            this.groupBox_PulsePara = new System.Windows.Forms.GroupBox();
            this.numericUpDown_pulseTimes = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label_LowLevel = new System.Windows.Forms.Label();
            this.numLow_DC = new System.Windows.Forms.NumericUpDown();
            this.btUpdateParam = new System.Windows.Forms.Button();
            this.numHigh_Freq = new System.Windows.Forms.NumericUpDown();
            this.label_HighLevel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbPulseUnitType = new System.Windows.Forms.ComboBox();
            this.btStop = new System.Windows.Forms.Button();
            this.groupBox_genPara.SuspendLayout();
            this.groupBox_PulsePara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pulseTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLow_DC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHigh_Freq)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_genPara
            // 
            resources.ApplyResources(this.groupBox_genPara, "groupBox_genPara");
            this.groupBox_genPara.Controls.Add(this.cbGateSrc);
            this.groupBox_genPara.Controls.Add(this.label5);
            this.groupBox_genPara.Controls.Add(this.label4);
            this.groupBox_genPara.Controls.Add(this.cbClkSrc);
            this.groupBox_genPara.Controls.Add(this.label2);
            this.groupBox_genPara.Controls.Add(this.cbAppType);
            this.groupBox_genPara.Name = "groupBox_genPara";
            this.groupBox_genPara.TabStop = false;
            // 
            // cbGateSrc
            // 
            resources.ApplyResources(this.cbGateSrc, "cbGateSrc");
            this.cbGateSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGateSrc.FormattingEnabled = true;
            this.cbGateSrc.Name = "cbGateSrc";
            this.cbGateSrc.Tag = "ParaConfig";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbClkSrc
            // 
            resources.ApplyResources(this.cbClkSrc, "cbClkSrc");
            this.cbClkSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClkSrc.FormattingEnabled = true;
            this.cbClkSrc.Name = "cbClkSrc";
            this.cbClkSrc.Tag = "ParaConfig";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbAppType
            // 
            resources.ApplyResources(this.cbAppType, "cbAppType");
            this.cbAppType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAppType.FormattingEnabled = true;
            this.cbAppType.Name = "cbAppType";
            this.cbAppType.Tag = "ParaConfig";
            this.cbAppType.SelectedIndexChanged += new System.EventHandler(this.cbAppType_SelectedIndexChanged);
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
            this.groupBox_PulsePara.Controls.Add(this.btUpdateParam);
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
            // btUpdateParam
            // 
            resources.ApplyResources(this.btUpdateParam, "btUpdateParam");
            this.btUpdateParam.Name = "btUpdateParam";
            this.btUpdateParam.Tag = "ParaConfig";
            this.btUpdateParam.UseVisualStyleBackColor = true;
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
            // JYUSB61902CO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.groupBox_PulsePara);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.groupBox_genPara);
            this.Name = "JYUSB61902CO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox_genPara.ResumeLayout(false);
            this.groupBox_genPara.PerformLayout();
            this.groupBox_PulsePara.ResumeLayout(false);
            this.groupBox_PulsePara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_pulseTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLow_DC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHigh_Freq)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Self-generated variable declaration

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_genPara;
        private Button btStart;
        private Label label4;
        private ComboBox cbClkSrc;
        private ComboBox cbGateSrc;
        private Label label5;
        private GroupBox groupBox_PulsePara;
        private Label label6;
        private ComboBox cbPulseUnitType;
        private Label label_HighLevel;
        /// <summary>
        /// Holds the high time, high tick count or frequency, depending on the pulse unit.
        /// </summary>
        private NumericUpDown numHigh_Freq;
        private Button btStop;
        private Label label_LowLevel;
        /// <summary>
        /// Holds the low time, low tick count or duty cycle, depending on the pulse unit.
        /// </summary>
        private NumericUpDown numLow_DC;
        private Button btUpdateParam;
        private Label label2;
        private ComboBox cbAppType;
        /// <summary>
        /// The designer gives this input three decimal places with step 0.001 and a range of 1 to
        /// 100,000,000.
        /// </summary>
        private NumericUpDown numericUpDown_pulseTimes;
        private Label label1;
        #endregion
    }
}
