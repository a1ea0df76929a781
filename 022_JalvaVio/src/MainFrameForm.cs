/*
 * Main window that holds one docked workspace per opened device, plus a ribbon whose buttons act
 * on whichever device workspace is the active document. A single instance is reached through
 * GetInstance. ShowMainFrameForm opens or re-shows a device's MainDAQForm in the dock panel. Tab
 * switches, device state events and ribbon clicks all lead to UpdateRibbon, which recomputes the
 * buttons from the active device's configuration and AI state. Load sets the title and language
 * before HostRibbon builds the ribbon, and closing the window tries to close each opened device
 * form before exiting.
 */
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
        /// <summary>
        /// Taken at construction and shown modally once the main window first appears.
        /// </summary>
        private frmDeviceList _frmDeviceList = frmDeviceList.GetInstance();

        /// <summary>
        /// Used only by GetInstance to guard creation of the single instance.
        /// </summary>
        private static object _theLock = new object();

        private const string TitlePrefix = "JYSignalPanel V";

        private static MainFrameForm _uniqueInstance; // 窗体唯一实例

        private Ribbon ribbon1; // 功能区

        /// <summary>
        /// Double-checked creation: the outer null test skips the lock once the form exists, and
        /// the inner test stops two callers that both saw null from building two forms.
        /// </summary>
        internal static MainFrameForm GetInstance()
        {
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

        /// <summary>
        /// Calls from another thread are re-run on the UI thread through Invoke. Any exception is
        /// swallowed, so a failure gives the caller no sign.
        /// </summary>
        internal void ShowMainFrameForm(string deviceName)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new Action<string>(ShowMainFrameForm),deviceName);
                else
                {
                    MainDAQForm df;
                    // The lookup and the re-show of an already opened device happen under a lock
                    // on the shared list. If that device is found, no second form is made for it.
                    lock (MainDAQForm.OpenedDeviceList)
                    {
                        if (MainDAQForm.OpenedDeviceList.ContainsKey(deviceName))
                        {
                            MainDAQForm.OpenedDeviceList[deviceName].Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                            return;
                        }
                    }
                    df = new MainDAQForm(deviceName);
                    // The update is posted with BeginInvoke so that it runs on the UI thread,
                    // whatever thread raises the event. The IsHandleCreated test skips the update
                    // while the window has no handle, since BeginInvoke would throw then.
                    df.AIStateChanged += () => { if (IsHandleCreated) BeginInvoke(new Action(UpdateRibbon)); };
                    // The pane shows only its active document: a tab switch changes the ribbon's device.
                    df.VisibleChanged += (s, ev) => UpdateRibbon();
                    df.Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
                    // Lets pending window messages for the new document run before the method
                    // returns.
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
            // DockPanelSuite 3 shows nothing until a theme is set.
            dockPanel1.Theme = new DockPanelTheme.PlainTheme();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = TitlePrefix + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // These stay disabled only until the UpdateRibbon call at the end of HostRibbon sets
            // their real state.
            ribbonButton_start.Enabled = false;
            ribbonButton_stop.Enabled = false;
            ribBtn_channelsShow.Enabled = false;
            // Any language value other than "Chinese" or "English" leaves the default resource
            // texts.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(MainFrameForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(MainFrameForm));
            }
            HostRibbon();
        }

        /// <summary>
        /// The designer builds the ribbon's tabs but no host: one Ribbon under the toolstrip shows
        /// them, made after the language is set so the tabs carry its texts. Each button acts on
        /// the workspace of the active device.
        /// </summary>
        private void HostRibbon()
        {
            // The tabs appear in the order they are added here.
            ribbon1 = new Ribbon();
            ribbon1.Tabs.AddRange(new[] { ribbonTab2, ribbonTab3, ribbonTab5, ribbonTab_GPIO });
            Controls.Add(ribbon1);
            // Controls at the back of the z-order are docked first, so the toolstrip keeps the top
            // edge and the ribbon lies below it.
            toolStrip1.SendToBack();
            JoinRibbonButton(ribBtn_daqConfig, df => df.ConfigAI());
            // Data saving is set before StartAI, so the ribbon's save choices apply to the run
            // being started.
            JoinRibbonButton(ribbonButton_start, df => { SetDataSave(df); df.StartAI(); });
            JoinRibbonButton(ribbonButton_stop, df => df.StopAI());
            JoinRibbonButton(ribBtn_channelsShow, df => df.ShowChannels());
            JoinRibbonButton(ribBtn_showChart, df => df.ShowChart());
            JoinRibbonButton(ribBtn_StripChartShow, df => df.ShowStripChart());
            JoinRibbonButton(ribbonButton6, df => df.ShowSpectrum());
            JoinRibbonButton(ribbonButton8, df => df.ShowMeasurement());
            JoinRibbonButton(ribBtn_JTFAshow, df => df.ShowJTFA());
            JoinRibbonButton(ribbonButton_startAO, df => df.StartAO());
            JoinRibbonButton(ribbonButton_DI, df => df.ShowDI());
            JoinRibbonButton(ribbonButton_do, df => df.ShowDO());
            JoinRibbonButton(ribbonButton_CI, df => df.ShowCI());
            JoinRibbonButton(ribbonButton_CO, df => df.ShowCO());
            ribBtn_OpenWaveFile.Click += ribBtn_OpenWaveFile_Click;
            ribBtn_ColseWaveFile.Click += ribBtn_ColseWaveFile_Click;
            ribBtn_PlayBackChannelsShow.Click += ribBtn_PlayBackChannelsShow_Click;
            ribBtn_PlayBackChart.Click += ribBtn_PlayBackChart_Click;
            // The folder dialog opens only when the box becomes checked. SetDataSave reads the
            // chosen path later, when acquisition starts.
            ribCbx_specifyPath.Click += (s, ev) => { if (ribCbx_specifyPath.Checked) folerBrower_savePath.ShowDialog(); };
            dockPanel1.ActiveDocumentChanged += (s, ev) => UpdateRibbon();
            // With no device open, ActiveDevice is null, so every device button starts disabled
            // and the AI configuration button hidden.
            UpdateRibbon();
        }

        //数据存储：开始采集时按功能区的勾选设置当前设备的存储开关和路径
        private void SetDataSave(MainDAQForm df)
        {
            // When the specify-path box is unchecked, null is passed as the path.
            df.SetDataSave(ribCbx_dataSave.Checked, ribCbx_defaultPath.Checked, ribCbx_specifyPath.Checked ? folerBrower_savePath.SelectedPath : null);
        }

        //回放不属于某个设备：通道列表和波形图停靠在主窗口
        //回放：打开波形文件
        private void ribBtn_OpenWaveFile_Click(object sender, EventArgs e)
        {
            PlayBackTreeView.GetInstance().OpenWaveFile();
            // After a file is opened, its channel list is docked on the left.
            ribBtn_PlayBackChannelsShow_Click(sender, e);
        }

        //回放：关闭波形文件
        private void ribBtn_ColseWaveFile_Click(object sender, EventArgs e)
        {
            PlayBackTreeView.GetInstance().CloseWaveFile();
        }

        //回放：通道列表
        private void ribBtn_PlayBackChannelsShow_Click(object sender, EventArgs e)
        {
            PlayBackTreeView.GetInstance().Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.DockLeft);
        }

        //回放：勾选通道的波形图
        private void ribBtn_PlayBackChart_Click(object sender, EventArgs e)
        {
            // Plots the checked channels first, then docks the chart as a document.
            PlayBackTreeView.GetInstance().PlotCheckedChannels();
            PlayBackTreeView.GetInstance().ChartView.Show(dockPanel1, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }

        // The document pane's active content: DockPanel.ActiveDocument follows focus through Windows hooks, which Mono lacks.
        private MainDAQForm ActiveDevice => dockPanel1.ActiveDocumentPane?.ActiveContent as MainDAQForm;

        /// <summary>
        /// When no device document is active, the click does nothing to a device. UpdateRibbon
        /// still runs after every click, so a change made by the action, such as starting AI, shows
        /// at once.
        /// </summary>
        private void JoinRibbonButton(RibbonItem item, Action<MainDAQForm> action)
        {
            item.Click += (s, ev) =>
            {
                MainDAQForm df = ActiveDevice;
                if (df != null)
                    action(df);
                UpdateRibbon();
            };
        }

        /// <summary>
        /// Shows the AI configuration and start/stop state of the active device and the buttons
        /// its card offers.
        /// </summary>
        internal void UpdateRibbon()
        {
            MainDAQForm df = ActiveDevice;
            // A null df makes the whole left side null, so hasAI is false. The && checks below
            // then never reach df.AIInfo.
            bool hasAI = df?.Config.AITaskType != null;
            ribBtn_daqConfig.Visible = hasAI;
            // Example: ready and not running gives start on and stop off; running gives start off
            // and stop on; not ready gives both off.
            ribbonButton_start.Enabled = hasAI && df.AIInfo.IsDaqReady && !df.AIInfo.IsDaqRunning;
            ribbonButton_stop.Enabled = hasAI && df.AIInfo.IsDaqRunning;
            ribBtn_channelsShow.Enabled = ribBtn_Spectrum.Enabled = ribBtn_MeasurementView.Enabled = ribBtn_JTFAshow.Enabled = hasAI && df.AIInfo.IsDaqReady;
            ribbonButton_startAO.Enabled = df?.Config.AOTaskType != null;
            ribbonButton_DI.Enabled = df?.Config.DITaskType != null;
            ribbonButton_do.Enabled = df?.Config.DOTaskType != null;
            // Counter input and output share one flag: both buttons are enabled only when
            // CIOAppForms is non-null.
            ribbonButton_CI.Enabled = ribbonButton_CO.Enabled = df?.Config.CIOAppForms != null;
        }

        private void MainFrameForm_Shown(object sender, EventArgs e)
        {
            _frmDeviceList.ShowDialog();
        }

        private void DeviceList_Click(object sender, EventArgs e)
        {
            frmDeviceList.GetInstance().ShowDialog();
        }

        private void MainFrameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The forms are copied to a separate list first, so the closing loop does not
            // enumerate OpenedDeviceList itself.
            List<MainDAQForm> formList = new List<MainDAQForm>();
            foreach(var pair in MainDAQForm.OpenedDeviceList)
            {
                formList.Add(pair.Value);
            }
            foreach(var form in formList)
            {
                // Each close has its own try, so one failing form does not stop the others from
                // closing.
                try
                {
                    form.Close();
                }
                catch { }
            }
        }

        private void MainFrameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the main window ends the whole application, including any other windows
            // still open.
            Application.Exit();
        }

        private void tsbAbout_Click(object sender, EventArgs e)
        {
            // Shown modally, with ClickToExit set.
            LogoForm lf = new LogoForm() { ClickToExit = true };
            lf.ShowDialog();
        }
    }
}
