/*
 * Splash window that is reused as the about box. It shows a title and the running assembly's
 * version, and closes on a click only when ClickToExit is set.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace JalvaVio
{
    /// <summary>
    /// 启动画面，也用作关于窗口
    /// </summary>
    public partial class LogoForm : Form
    {
        /// <summary>
        /// 单击窗口即关闭（关于窗口用）；启动画面由程序自己关闭
        /// </summary>
        public bool ClickToExit { get; set; }

        public LogoForm()
        {
            InitializeComponent();
            labelVersion.Text = "V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void LogoForm_Click(object sender, EventArgs e)
        {
            // ClickToExit defaults to false, so clicks are ignored unless the caller sets it.
            if (ClickToExit)
                this.Close();
        }
    }
}
