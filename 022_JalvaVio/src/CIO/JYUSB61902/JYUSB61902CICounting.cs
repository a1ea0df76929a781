/*
 * Runs one counter channel of a JYUSB61902 board as an edge counter in a docking window and shows
 * its running count. Load fills the three combos from the driver's enums. Start builds a fresh
 * task from the chosen clock, gate and direction, starts it and turns on the timer. Each tick then
 * reads the count into a field and displays it, and Stop or closing the window stops the task. The
 * parameter group and Start button stay locked while counting, so the settings shown match the
 * running task.
 */
using System;
using System.Windows.Forms;
using JYUSB61902;
using WeifenLuo.WinFormsUI.Docking;
using SeeSharpTools.JY.GUI;
using System.Timers;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.CIO.JYUSB61902
{
    public partial class JYUSB61902CICounting : DockContent
    {
        // 任务
        private JYUSB61902CITask citask;
        // 计数值
        private uint counterValue;

        /// <summary>
        /// Fixed at construction and used for every task that Start creates.
        /// </summary>
        private int _boardNum;
        private int _counterNum;

        public JYUSB61902CICounting(object boardNum,int counterNum)
        {
            InitializeComponent();
            // The board number arrives as an object, so Convert.ToInt32 accepts boxed numbers or
            // numeric strings; a value it cannot convert throws from the constructor.
            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;
        }

        #region 窗体加载初始化

        private void MainForm_Load(object sender, EventArgs e)
        {
            // clockSource 采样时钟
            comboBox_clockSource.Items.AddRange(Enum.GetNames(typeof(CIClockSource)));
            // Selecting index 0 in each list means the combo Text is always a valid enum name when
            // Start parses it.
            comboBox_clockSource.SelectedIndex = 0;

            // gateSource 门控信号
            comboBox_gateSourceSource.Items.AddRange(Enum.GetNames(typeof(CIGateSource)));
            comboBox_gateSourceSource.SelectedIndex = 0;
            
            // countDIR 计数方向
            comboBox_countDIR.Items.AddRange(Enum.GetNames(typeof(CountDirection)));
            comboBox_countDIR.SelectedIndex = 0;

            //语言
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61902CICounting));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61902CICounting));
            }
        }

        #endregion

        #region timer动作

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // If a read fails, the timer is switched off so the error box does not reappear on
                // every tick, but the buttons stay in the running state until Stop is pressed.
                citask.ReadCounter(ref counterValue);
                textBox_countValue.Text = counterValue.ToString();
            }
            catch (Exception exception)
            {
                timer1.Enabled = false;
                MessageBox.Show(exception.Message);
            }
        }
        #endregion

        #region 开始、停止按钮

        private void button_start_Click(object sender, EventArgs e)
        {
            try
            {
                // A new task is built on each Start; a second Start cannot happen mid-run because
                // the button is disabled until Stop.
                citask = new JYUSB61902CITask(_boardNum,_counterNum);

                counterValue = 0;

                // 设定模式
                citask.Mode = CIMode.Counting;
                // Counting restarts from zero, matching the reset of the displayed field above.
                citask.Counter.InitialCount = 0;
                citask.Counter.ClockSource = (CIClockSource)Enum.Parse(typeof(CIClockSource), comboBox_clockSource.Text, true);
                citask.Counter.GateSource = (CIGateSource)Enum.Parse(typeof(CIGateSource), comboBox_gateSourceSource.Text, true);
                citask.Counter.Direction = (CountDirection)Enum.Parse(typeof(CountDirection), comboBox_countDIR.Text, true);
                citask.Start();

                // The UI is locked only after Start succeeds; if any earlier step throws, the
                // controls stay unlocked and no ticks run.
                timer1.Enabled = true;
                groupBox_genPara.Enabled = false;
                button_Start.Enabled = false;
                button_Stop.Enabled = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void button_stop_Click(object sender, EventArgs e)
        {
            try
            {
                // The null check covers Stop or closing before any task was ever created.
                if (citask != null)
                {
                    citask.Stop();
                }

                timer1.Enabled = false;
                groupBox_genPara.Enabled = true;
                button_Start.Enabled = true;
                button_Stop.Enabled = false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
        #endregion

        // 关闭窗体时必须结束计数器
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (citask != null)
            {
                citask.Stop();
            }
        }
    }
}
