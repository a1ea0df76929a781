/*
 * Generates pulses on one counter output. Load fills the pulse-type list from COPulseType, which
 * fires the type handler; it relabels the two value boxes and sets their ranges and defaults for
 * that type. Start builds a JY5211COTask, writes one COPulse from the type, the two values and the
 * pulse count, and starts it. The timer then watches how many pulses have gone out and clicks Stop
 * once the requested count is reached. Stop, or closing the form, stops the task.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MELDALIA;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.CIO.JYPXIe5211
{

    public partial class JYPXIe5211CO : DockContent
    {
        private JY5211COTask cotask;

        int _boardNum;
        int _counterNum;
        public JYPXIe5211CO(object boardNum, int counterNum)
        {
            InitializeComponent();
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            cbPulseUnitType.Items.AddRange(Enum.GetNames(typeof(COPulseType)));
            cbPulseUnitType.SelectedIndex = 0;
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe5211CO));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe5211CO));
            }
        }

        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                cotask = new JY5211COTask(_boardNum, _counterNum);
                cotask.Mode = COMode.Single;
                // The two boxes go in the same order for every type. numHigh_Freq is the high
                // time, high tick count or frequency, and numLow_DC is the low time, low tick
                // count or duty cycle. The decimal-to-int cast drops the fraction of the pulse
                // count, so 2.75 is sent as 2.
                cotask.WriteSinglePoint(new COPulse((COPulseType)Enum.Parse(typeof(COPulseType), cbPulseUnitType.Text),
                 (double)(numHigh_Freq.Value),
                  (double)(numLow_DC.Value),
                   (int)numericUpDown_pulseTimes.Value));
                cotask.Start();
                // Buttons and timer change only after Start() returns. A parse or task exception
                // leaves them as they were.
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
                if (cotask != null)
                {
                    cotask.Stop();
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

        private void comboBox_pulseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each branch sets Minimum and Maximum before Value. NumericUpDown pulls the current
            // value into a new range, and it throws if Value is set outside that range. Going from
            // HighLowTick to DutyCycleFrequency, for example, numLow_DC's 10000000 is cut to 0.99
            // by the new Maximum and then set to 0.5.
            if (cbPulseUnitType.Text.Equals(COPulseType.HighLowTime.ToString()))
            {
                // If the language is neither Chinese nor English, the labels keep whatever text
                // they had before.
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "高电平时间(s)";
                    label_LowLevel.Text = "低电平时间(s)";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "HighLevelTime(s)";
                    label_LowLevel.Text = "LowLevelTime(s)";
                }
                numHigh_Freq.Increment = 0.0000000001M;
                numHigh_Freq.DecimalPlaces = 10;
                numHigh_Freq.Minimum = 0.0000000125M;
                numHigh_Freq.Maximum = 56.8M;
                numHigh_Freq.Value = 0.005M;

                numLow_DC.Increment = 0.0000001M;
                numLow_DC.DecimalPlaces = 6;
                numLow_DC.Minimum = 0.0000000125M;
                numLow_DC.Maximum = 56.8M;
                numLow_DC.Value = 0.005M;

               
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.HighLowTick.ToString()))
            {
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "高电平时钟";
                    label_LowLevel.Text = "低电平时钟";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "HighLevelTick";
                    label_LowLevel.Text = "LowLevelTick";
                }
                numHigh_Freq.Increment = 1;
                numHigh_Freq.DecimalPlaces = 0;
                numHigh_Freq.Minimum = 1;
                // 4294967295 is uint.MaxValue, the largest tick count the box accepts.
                numHigh_Freq.Maximum = 4294967295;
                numHigh_Freq.Value = 10000000;

                numLow_DC.Increment =1;
                numLow_DC.DecimalPlaces = 0;
                numLow_DC.Minimum = 1;
                numLow_DC.Maximum = 4294967295;
                numLow_DC.Value = 10000000;
            }
            else if (cbPulseUnitType.Text.Equals(COPulseType.DutyCycleFrequency.ToString()))
            {
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label_HighLevel.Text = "频率(Hz)";
                    label_LowLevel.Text = "占空比";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    label_HighLevel.Text = "Frequency(Hz)";
                    label_LowLevel.Text = "DutyCycle";
                }
                numHigh_Freq.Increment = 1;
                numHigh_Freq.DecimalPlaces =2;
                numHigh_Freq.Minimum = 0.01M;
                numHigh_Freq.Maximum = 40000000;
                numHigh_Freq.Value = 1000;

                numLow_DC.Increment = 0.01M;
                numLow_DC.DecimalPlaces = 2;
                numLow_DC.Minimum = 0.01M;
                numLow_DC.Maximum = 0.99M;
                numLow_DC.Value =0.5M;
            }
            // Refresh redraws both boxes with their new decimal places and values at once.
            numLow_DC.Refresh();
            numHigh_Freq.Refresh();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cotask != null)
            {
                cotask.Stop();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {  //获取实际输出的脉冲个数(有实际输出开始计数)
            // A count of -1 turns this check off and leaves the output running until Stop. Any
            // other count ends the output once TransferedPulses reaches it; with a count of 5, the
            // first tick that sees 5 or more pulses sent stops the task.
            if (numericUpDown_pulseTimes.Value != -1)
            {
                if ((decimal)cotask.TransferedPulses >= (int)numericUpDown_pulseTimes.Value)
                {
                    // PerformClick goes through button_stop_Click, so the task is stopped and the
                    // timer and buttons reset as on a manual Stop.
                    btStop.PerformClick();
                }
            }
        }

    }
}
