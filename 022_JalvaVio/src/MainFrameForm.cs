using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaVio.Properties;
using System.Reflection;
using SeeSharpTools.JY.Localization;
using System.Collections.Concurrent;

namespace JalvaVio 
{
    public partial class MainFrameForm : Form
    {
        private frmDeviceList _frmDeviceList = frmDeviceList.GetInstance();

        private static object _theLock = new object();

        private const string TitlePrefix = "JYSignalPanel V";

        private static MainFrameForm _uniqueInstance; // 窗体唯一实例

        internal static MainFrameForm GetInstance()
        {
            // The outer check skips the lock once the instance exists.
            if (_uniqueInstance == null)
            {
                lock (_theLock)
                {
                    if (_uniqueInstance == null)
                    {
                        _uniqueInstance = new MainFrameForm();
                    }
                }
            }
            return _uniqueInstance;
        }

        internal void ShowMainFrameForm(string deviceName)
        {
            try
            {
                // Docking a form must happen on the UI thread; Invoke reruns this method there
                // with the same device name.
                if (this.InvokeRequired)
                    this.Invoke(new Action<string>(ShowMainFrameForm),deviceName);
                else
                {
                    MainDAQForm df;
                    lock (MainDAQForm.OpenedDeviceList)
                    {
                        if (MainDAQForm.OpenedDeviceList.ContainsKey(deviceName))
                        {
                            // A device already in OpenedDeviceList is shown again rather than
                            // opened twice.
                            MainDAQForm.OpenedDeviceList[deviceName].Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                            return;
                        }
                    }
                    df = new MainDAQForm(deviceName);
                    df.Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                    // Processes pending messages so the new view draws before this returns.
                    Application.DoEvents();
                }

            }
            catch (Exception)
            {
            }
        }

        public MainFrameForm()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = TitlePrefix + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ribbonButton_start.Enabled = false;
            ribbonButton_stop.Enabled = false;
            ribBtn_channelsShow.Enabled = false;
            // Any other value keeps the default resource language.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(MainFrameForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(MainFrameForm));
            }
        }

        private void MainFrameForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown, so the device picker appears over the visible main window and blocks
            // until it is closed.
            _frmDeviceList.ShowDialog();
        }

        private void DeviceList_Click(object sender, EventArgs e)
        {
            frmDeviceList.GetInstance().ShowDialog();
        }

        private void MainFrameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Copy first so Close runs outside the enumeration; any change Close makes to
            // OpenedDeviceList cannot break the loop.
            List<MainDAQForm> formList = new List<MainDAQForm>();
            foreach(var pair in MainDAQForm.OpenedDeviceList)
            {
                formList.Add(pair.Value);
            }
            foreach(var form in formList)
            {
                try
                {
                    form.Close();
                }
                catch { }
            }
        }

        private void MainFrameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the application even if other windows are still open.
            Application.Exit();
        }

        private void tsbAbout_Click(object sender, EventArgs e)
        {
            LogoForm lf = new LogoForm() { ClickToExit = true };
            lf.ShowDialog();
        }
    }
}
