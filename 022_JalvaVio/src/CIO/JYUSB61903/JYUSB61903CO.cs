/*
 * Configures and runs counter pulse output on the chosen board and counter, with Start and Stop
 * buttons that lock and unlock the settings. Load fills four drop-downs with enum names. The
 * output-mode and pulse-unit handlers set label text, numeric ranges and which inputs are enabled,
 * and each can trigger the other by changing its selection. Start builds a new output task from
 * the current selections and starts it. Depending on the pulse type, it reads the two numeric
 * boxes as high/low times, high/low ticks, or frequency and duty cycle. Stop and form closing both
 * stop the most recently created task.
 */
using JYUSB61903;
using SeeSharpTools.JY.Localization;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JalvaVio.CIO.JYUSB61903
{
    public class JYUSB61903CO : DockContent
    {
        /// <summary>
        /// Null until the first Start. Each Start replaces it with a new task, and Stop and
        /// FormClosing act only on the latest one.
        /// </summary>
        private JYUSB61903COTask cotask;
        private int _boardNum;
        private int _counterNum;
        private IContainer components;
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
        private NumericUpDown numHigh_Freq;
        private Button btStop;
        private Label label_LowLevel;
        private NumericUpDown numLow_DC;
        private Label label2;
        private ComboBox cbAppType;
        private Button btUpdateParam;
        private NumericUpDown numericUpDown_pulseTimes;
        private Label label1;
        public JYUSB61903CO(object boardNum, int counterNum)
        {
            this.InitializeComponent();
            // The board number arrives as an object and is converted with Convert.ToInt32, which
            // throws if the value is not numeric.
            this._boardNum = Convert.ToInt32(boardNum);
            this._counterNum = counterNum;
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61903CO));
            }
            else if(frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61903CO));
            }
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            this.cbAppType.Items.AddRange(Enum.GetNames(typeof(COMode)));
            this.cbGateSrc.Items.AddRange(Enum.GetNames(typeof(COGateSource)));
            this.cbClkSrc.Items.AddRange(Enum.GetNames(typeof(COClockSource)));
            this.cbPulseUnitType.Items.AddRange(Enum.GetNames(typeof(COPulseType)));
            // The pulse unit is selected before the mode because the mode handler reads the
            // pulse-unit text. Any handler that parses a combo still holding no selection either
            // returns early or skips that step.
            this.cbPulseUnitType.SelectedIndex = 0;
            this.cbAppType.SelectedIndex = 0;
            this.cbGateSrc.SelectedIndex = 0;
            this.cbClkSrc.SelectedIndex = 0;
        }

        private void button_start_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The two numeric boxes hold different quantities depending on the pulse type, as
                // set up by comboBox_pulseType_SelectedIndexChanged. The branches below read them
                // to match.
                this.cotask = new JYUSB61903COTask(this._boardNum, this._counterNum);
                // Parsed case-sensitively, unlike the other three combos. The text always comes
                // from Enum.GetNames, so the names match exactly.
                this.cotask.Mode = (COMode)Enum.Parse(typeof(COMode), cbAppType.Text);
                this.cotask.Clock.Source = (COClockSource)Enum.Parse(typeof(COClockSource), cbClkSrc.Text, true);
                this.cotask.Gate.Source = (COGateSource)Enum.Parse(typeof(COGateSource), cbGateSrc.Text, true);
                this.cotask.Pulse.Type =(COPulseType)Enum.Parse(typeof(COPulseType), cbPulseUnitType.Text, true);
                if (cotask.Pulse.Type == COPulseType.PulseTime)
                {
                    this.cotask.Pulse.Time.PulseHighTime = Convert.ToDouble(numHigh_Freq.Value);
                    this.cotask.Pulse.Time.PulseLowTime = Convert.ToDouble(numLow_DC.Value);
                }
                else if (cotask.Pulse.Type == COPulseType.PulseTick)
                {
                    // Tick counts go to the task as unsigned integers. The tick-mode range of 1 to
                    // UInt32.MaxValue set in the pulse-type handler keeps the conversion within
                    // range.
                    this.cotask.Pulse.Tick.High = Convert.ToUInt32(numHigh_Freq.Value);
                    this.cotask.Pulse.Tick.Low = Convert.ToUInt32(numLow_DC.Value);
                }
                else
                {
                    // Any type other than PulseTime and PulseTick ends up here. The first box is
                    // then the frequency in Hz and the second the duty cycle, a fraction from 0.01
                    // to 0.99.
                    this.cotask.Pulse.DutyCycleFrequency.Frequency = Convert.ToDouble(numHigh_Freq.Value);
                    this.cotask.Pulse.DutyCycleFrequency.DutyCycle = Convert.ToDouble(numLow_DC.Value);
                }
                if (cotask.Mode == COMode.GeneratePulseTrain)
                {
                    // The explicit cast truncates the decimal, and the box allows three decimal
                    // places, so 2.5 becomes 2 pulses.
                    cotask.Pulse.Count = (uint)numericUpDown_pulseTimes.Value;
                }
                // The controls are locked only after Start returns. If any earlier step throws,
                // the message box appears and the form stays editable.
                this.cotask.Start();
                this.groupBox_genPara.Enabled = false;
                this.btStart.Enabled = false;
                this.btStop.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button_stop_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.cotask != null)
                {
                    this.cotask.Stop();
                }
                // The controls are unlocked even when no task was ever created.
                this.groupBox_genPara.Enabled = true;
                this.btStart.Enabled = true;
                this.btStop.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
              
        /// <summary>
        /// 输出类型更改事件
        /// </summary>
        private void cbAppType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Placeholder only. If the parse fails, the method returns before this value is used.
            COMode mode = COMode.OneShotTick;
            try
            {
                mode =(COMode)Enum.Parse(typeof(COMode), cbAppType.Text);
            }
            catch
            {
                // Reached when the combo text is not a mode name, for example before any item is
                // selected.
                return;
            }
            switch (mode)
            {
                case COMode.PulseFreq:
                case COMode.PulseTime:
                case COMode.PulseTicks:
                    // In the three continuous pulse modes the second box is disabled and frequency
                    // units are swapped for ticks. Setting Text on a drop-down list selects the
                    // matching item, which runs the pulse-type handler so it loads the tick
                    // ranges.
                    this.numLow_DC.Enabled = false;
                    // The parse throws while the unit combo is still empty. The empty catch lets
                    // the rest of this case run.
                    try
                    {
                        if (((COPulseType)Enum.Parse(typeof(COPulseType), cbPulseUnitType.Text)) == COPulseType.PulseFreq)
                        {
                            this.cbPulseUnitType.Text = COPulseType.PulseTick.ToString();
                        }
                    }
                    catch
                    {
                    }                  
                    // The pulse count matters only in GeneratePulseTrain mode, so only that case
                    // enables it.
                    this.numericUpDown_pulseTimes.Enabled = false;
                    break;
                case COMode.OneShot:
                case COMode.OneShotTick:
                case COMode.OneShotTrigger:
                case COMode.OneShotTriggerTicks:
                    this.numLow_DC.Enabled = true;
                    this.numericUpDown_pulseTimes.Enabled = false;
                    break;
                case COMode.GeneratePulseTrain:
                    this.numLow_DC.Enabled = true;
                    this.numericUpDown_pulseTimes.Enabled = true;
                    break;
                // Any other mode leaves the enabled states unchanged.
                default:
                    break;
            }
        }

        private void comboBox_pulseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Branches on the selected unit name. Labels are rewritten only for the two known
            // languages, but the ranges and defaults are set for every language.
            if (cbPulseUnitType.Text.Equals(COPulseType.PulseTime.ToString()))
            {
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
                // Value is assigned last in each branch, after Minimum and Maximum, because
                // NumericUpDown throws ArgumentOutOfRangeException when Value is outside the
                // current range. Raising Minimum first simply moves any lower old value up to it.
                this.numHigh_Freq.Increment = 0.000000001M;
                this.numHigh_Freq.DecimalPlaces = 10;
                this.numHigh_Freq.Minimum = 0.0000000125M;
                this.numHigh_Freq.Maximum = 56.8M;
                this.numHigh_Freq.Value = 0.005M;
                this.numLow_DC.Increment = 0.0000001M;
                this.numLow_DC.DecimalPlaces = 6;
                this.numLow_DC.Minimum = 0.0000000125M;
                this.numLow_DC.Maximum = 56.8M;
                this.numLow_DC.Value = 0.005M;

            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.PulseTick.ToString()))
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
                this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 0;
                this.numHigh_Freq.Minimum = 1;
                // A default of 10000000 ticks is used for both the high and low levels.
                this.numHigh_Freq.Maximum = UInt32.MaxValue;
                this.numHigh_Freq.Value = 10000000;
                this.numLow_DC.Increment = 1;
                this.numLow_DC.DecimalPlaces = 0;
                this.numLow_DC.Minimum = 1;
                this.numLow_DC.Maximum = UInt32.MaxValue;
                this.numLow_DC.Value = 10000000;
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.PulseFreq.ToString()))
            {
                // Frequency units are refused in the three continuous pulse modes. The handler
                // selects item 1 and returns, and that selection change runs this handler again
                // for the unit at item 1.
                COMode mode = COMode.OneShotTick;
                try
                {
                    mode = (COMode)Enum.Parse(typeof(COMode), cbAppType.Text);
                }
                catch
                {
                    // If no mode is selected yet, the labels and ranges are left as they are.
                    return;
                }
                switch (mode)
                {
                    case COMode.PulseFreq:
                    case COMode.PulseTime:
                    case COMode.PulseTicks:
                        this.cbPulseUnitType.SelectedIndex = 1;
                        return;
                    default:
                        break;
                }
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
                // In this unit the first box is the frequency in Hz and the second a duty-cycle
                // fraction, matching the frequency branch of button_start_Click. For example, the
                // defaults give 1000 Hz at a duty cycle of 0.5.
                this.numHigh_Freq.Increment = 1;
                this.numHigh_Freq.DecimalPlaces = 2;
                this.numHigh_Freq.Minimum = 0.01M;
                this.numHigh_Freq.Maximum = 40_000_000M;
                this.numHigh_Freq.Value = 1_000M;
                this.numLow_DC.Increment = 0.01M;
                this.numLow_DC.DecimalPlaces = 2;
                this.numLow_DC.Minimum = 0.01M;
                this.numLow_DC.Maximum = 0.99M;
                this.numLow_DC.Value = 0.5M;
            }
            // Redraws both boxes so the new decimal places and values appear at once.
            this.numLow_DC.Refresh();
            this.numHigh_Freq.Refresh();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Calls Stop on the last task created, if there is one, even if the Stop button was
            // already pressed.
            if (this.cotask != null)
            {
                this.cotask.Stop();
            }
        }

        /// <summary>
        /// When disposing managed resources, releases the designer component container, then lets
        /// the base dock content clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that loads text and positions from the form's resources. The numeric
        /// boxes start with three-decimal ranges, which the pulse-type handler replaces whenever a
        /// unit is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JYUSB61903CO));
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
            // JYUSB61903CO
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.groupBox_PulsePara);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.groupBox_genPara);
            this.Name = "JYUSB61903CO";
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
    }
}
