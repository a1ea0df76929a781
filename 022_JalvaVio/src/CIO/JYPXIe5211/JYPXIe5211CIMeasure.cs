/*
 * Measures one input signal on a counter and shows the reading while the task runs. Start stops
 * any earlier task, builds a new JY5211CITask of the type chosen in the list, and starts it in
 * single-point mode. The timer then reads one value per tick until Stop, a failed read or closing
 * the form. For Pulse and TwoEdgeSeparation the second value goes to the low-duration box. Both
 * the type handler and each tick enable or disable that box to match.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MELDALIA;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.CIO.JYPXIe5211
{

    public partial class JYPXIe5211CIMeasure : DockContent
    {
        private JY5211CITask citask;

        int _boardNum;
        int _counterNum;
        public JYPXIe5211CIMeasure(object boardNum,int counterNum)
        {
            InitializeComponent();
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises cbMeasType_SelectedIndexChanged. Index 0 is neither 2
            // nor 3, so the handler already disables the low-duration controls.
            cbMeasType.SelectedIndex = 0;
            label1.Enabled = false;
            textBox_LowDuration.Enabled = false;

            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYPXIe5211CIMeasure));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYPXIe5211CIMeasure));
            }
        }

        private void Start_Click(object sender, EventArgs e)
        {
            // Turning off polling and stopping the old task first means a repeated Start replaces
            // the running task instead of leaving it active.
            timer1.Enabled = false;
            if (citask != null)
            {
                citask.Stop();
            }
            citask = new JY5211CITask(_boardNum, _counterNum);

            // Start is greyed out while the task is configured. The finally block enables it again
            // whether or not starting succeeded. The timer comes on only if citask.Start()
            // returned.
            Start.Enabled = false;
            try
            {
                measureValue = 0;

                citask.Type = (CIType)Enum.Parse(typeof(CIType), cbMeasType.Text, false);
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
                Start.Enabled = true;
            }
        }
        /// <summary>
        /// measureValue holds the main reading, which is the high-level time for the two-value
        /// types, and readLowLevelTime holds the second one. Each tick's read overwrites both.
        /// </summary>
        double measureValue = 0;
        double readLowLevelTime = 0;
        private void Stop_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (citask != null)
            {
                citask.Stop();
            }
        }

        /// <summary>
        /// Runs the same steps as Stop_Click before the base class raises FormClosed.
        /// </summary>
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
            // Indices 2 and 3 are the types with a second, low-level reading. Keep them in step
            // with the item order and the Pulse/TwoEdgeSeparation check in timer1_Tick.
            if (cbMeasType.SelectedIndex == 2 || cbMeasType.SelectedIndex == 3)
            {
                label1.Enabled = true;
                textBox_LowDuration.Enabled = true;
                if (frmDeviceList.formlanguage == "Chinese")
                {
                    label6.Name = "高电平持续时间(s)";
                }
                else if (frmDeviceList.formlanguage == "English")
                {
                    label6.Name = "HighLeveLDuration(s)";
                }
            }
            else
            {
                label1.Enabled = false;
                textBox_LowDuration.Enabled = false;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Pulse and TwoEdgeSeparation return two values, high time then low time. Every other
                // type returns one.
                if (citask.Type == CIType.Pulse || citask.Type == CIType.TwoEdgeSeparation)
                {
                    citask.ReadSinglePoint(out measureValue, out readLowLevelTime, 10000);
                    // This follows citask.Type, which is fixed at Start, so the enabled state
                    // matches the running task even if the list selection changed afterwards.
                    label1.Enabled = true;
                    textBox_LowDuration.Enabled = true;

                    if (frmDeviceList.formlanguage == "Chinese")
                    { label6.Name = "高电平持续时间(s)"; }
                    else if (frmDeviceList.formlanguage == "English")
                    { label6.Name = "HighLeveLDuration(s)"; }

                    textBox_LowDuration.Text = readLowLevelTime.ToString();
                }
                else
                {
                    citask.ReadSinglePoint(out measureValue, 10000);
                    label1.Enabled = false;
                    textBox_LowDuration.Enabled = false;
                }

                textBox_measureValue.Text = measureValue.ToString();
            }
            catch (Exception ex)
            {
                // A read that fails, e.g. timed out with no input signal, stops the polling.
                timer1.Enabled = false;
                MessageBox.Show(ex.Message);
            }
        }
    }
}
