/*
 * Takes single on-demand measurements from one counter channel of a JYUSB61902 board and shows the
 * result. One task is created in the constructor and reused, and each Start click configures it
 * from the combos and numeric box, reads one value and displays it. Changing the clock source
 * enables the external rate box only for the Other source.
 */
using System;
using System.Windows.Forms;

using JYUSB61902;
using WeifenLuo.WinFormsUI.Docking;
using SeeSharpTools.JY.Localization;

namespace JalvaVio.CIO.JYUSB61902
{
    public partial class JYUSB61902CIMeasure : DockContent
    {
        private JYUSB61902CITask citask;
        // 测量值
        private double measureValue;

        private int _boardNum;
        private int _counterNum;

        public JYUSB61902CIMeasure(object boardNum,int counterNum)
        {
            InitializeComponent();

            _boardNum = Convert.ToInt32(boardNum);
            _counterNum = counterNum;

            // The task is created once here rather than per click, so a construction failure
            // surfaces from the constructor, not from a button.
            citask = new JYUSB61902CITask(_boardNum, _counterNum);
        }

        #region 窗体加载初始化

        private void MainForm_Load(object sender, EventArgs e)
        {
            cbMeasType.Items.AddRange(Enum.GetNames(typeof(MeasureType)));
            cbMeasType.SelectedIndex = 0;

            cbClkSrc.Items.AddRange(Enum.GetNames(typeof(CIClockSource)));
            // Setting SelectedIndex raises SelectedIndexChanged, which sets the rate box's enabled
            // state for the initial source.
            cbClkSrc.SelectedIndex = 0;

            cbClkEdge.Items.AddRange(Enum.GetNames(typeof(CIClockEdge)));
            cbClkEdge.SelectedIndex = 0;

            //语言
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(JYUSB61902CIMeasure));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(JYUSB61902CIMeasure));
            }
        }

        #endregion

        #region 开始测量

        private void Start_Click(object sender, EventArgs e)
        {
            // Start stays disabled during the read and is restored in finally, so an exception
            // still leaves it clickable.
            Start.Enabled = false;
            try
            {
            measureValue = 0;

            // Mode, type and clock are set on every click, so a choice changed in the combos applies
            // to the next reading.
            citask.Mode = CIMode.Measurement;
            citask.Measure.Type = (MeasureType)Enum.Parse(typeof(MeasureType), cbMeasType.Text, true);
            citask.Measure.ClockSource = (CIClockSource)Enum.Parse(typeof(CIClockSource), cbClkSrc.Text, true);
            citask.Measure.ClockEdge = (CIClockEdge)Enum.Parse(typeof(CIClockEdge), cbClkEdge.Text, true);
            // The NumericUpDown's decimal is cast and sent even when the box is disabled for an
            // on-chip source.
            citask.Measure.ExternalClockRate = (double)numExtClkRate.Value;

            citask.ReadMeasure(ref measureValue);
            textBox_measureValue.Text = measureValue.ToString();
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
        #endregion

        private void cbClkSrc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 芯片内时钟源时不选择速率
            numExtClkRate.Enabled = cbClkSrc.Text.Equals(CIClockSource.Other.ToString());
        }

    }
}
