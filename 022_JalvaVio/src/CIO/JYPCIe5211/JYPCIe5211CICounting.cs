/*
 * Counts edges on one counter of a board and shows the running count. Load fills the direction
 * list and picks the first entries. Start builds a new JY5211CITask from the chosen type, the
 * initial count and the direction, then starts it. From then the timer reads the counter once per
 * tick until Stop, a failed read or closing the form ends the session.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MELDALIA;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.CIO.JYPCIe5211
{

    public partial class JYPCIe5211CICounting : DockContent
    {
        private JY5211CITask citask;

        uint counterValue;

        int _boardNum;
        int _counterNum;
        public JYPCIe5211CICounting(object boardNum,int counterNum)
        {
            InitializeComponent();
            // Convert.ToInt32 accepts a boxed int or a numeric string such as "1". Any other value
            // throws here, before the form is shown.
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            comboBox_countDIR.Items.AddRange(Enum.GetNames(typeof(CountDirection)));
            comboBox_countDIR.SelectedIndex = 0;
            cbMeasType.SelectedIndex = 0;

            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPCIe5211CICounting));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPCIe5211CICounting));
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // A failed read turns the timer off first, so the error box appears once instead
                // of on every tick.
                citask.ReadSinglePoint(out counterValue);
                textBox_countValue.Text = counterValue.ToString();
            }
            catch (Exception ex)
            {
                timer1.Enabled = false;
                MessageBox.Show(ex.Message);
            }
        }

        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                citask = new MELDALIA.JY5211CITask(_boardNum, _counterNum);

                counterValue = 0;

                // Enum.Parse is case-sensitive here, so each type string in the list must match a
                // CIType name exactly. A mismatch, or a non-numeric initial count in uint.Parse,
                // throws into the catch. The inputs then stay enabled and the timer stays off.
                citask.Type = (CIType)Enum.Parse(typeof(CIType), cbMeasType.Text, false);
                citask.Mode = CIMode.Single;
                citask.EdgeCounting.InitialCount = uint.Parse(numericUpDown_InitialCount.Text);
                citask.EdgeCounting.Direction = (CountDirection)Enum.Parse(typeof(CountDirection), comboBox_countDIR.Text, false);
                citask.Start();

                timer1.Enabled = true;
                // Locking the parameter group keeps the shown settings equal to those of the
                // running task.
                groupBox_genPara.Enabled = false;
                button_Start.Enabled = false;
                button_Stop.Enabled = true;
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
                // If Stop throws, the resets below are skipped, so the controls stay in the
                // running state and only the message is shown.
                if (citask != null)
                {
                    citask.Stop();
                }
                timer1.Enabled = false;
                groupBox_genPara.Enabled = true;
                button_Start.Enabled = true;
                button_Stop.Enabled = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (citask != null)
            {
                citask.Stop();
            }
        }

    }
}
