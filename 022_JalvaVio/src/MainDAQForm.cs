/*
 * Runs one device's analog-input workspace. The constructor puts the device's driver task into the
 * per-device AITaskGlobalInfo, ConfigAI fills that shared info through the card's dialog, and
 * StartAI hands acquisition to a background thread. That thread reads frames, scales them by A and
 * B, publishes and saves them, and posts the views to the window thread, skipping display while
 * the window is still busy. Views that were hidden during acquisition are recomputed from the last
 * frame when shown. The other commands open the AO, DIO and counter windows for the same device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using JalvaVio.AI;
using JalvaVio.AITask;
using JalvaVio.Device;
using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.Statistics;
using SeeSharpTools.JY.ArrayUtility;
using SeldaTec.JY.DataLogger.FileIO;
using WeifenLuo.WinFormsUI.Docking;

namespace JalvaVio
{
    /// <summary>
    /// 单个设备的工作区：AI配置、开始/停止采集、波形图、滚动图和通道列表
    /// </summary>
    public partial class MainDAQForm : DockContent
    {
        /// <summary>
        /// 已打开的设备，键为设备名称"设备类型:板卡号"
        /// </summary>
        public static Dictionary<string, MainDAQForm> OpenedDeviceList = new Dictionary<string, MainDAQForm>();

        private string _deviceName;
        //采集线程
        private Thread _aiThread;
        //窗口还未显示完上一帧时为true，此时新帧只读取和保存
        private volatile bool _viewPending;
        //工作区最后读取的一帧，及其通道和采样率
        private Tuple<double[,], int[], double> _lastFrame;

        //设备配置
        internal DeviceConfig Config { get; private set; }

        //本设备的AI全局信息
        internal AITaskGlobalInfo AIInfo { get; private set; }

        /// <summary>
        /// Raised on the acquisition thread when the acquisition ends, so the ribbon can show it.
        /// </summary>
        internal event Action AIStateChanged;

        /// <summary>
        /// deviceName must begin with a SupportDeviceType member name before its first ':';
        /// otherwise Enum.Parse throws.
        /// </summary>
        public MainDAQForm(string deviceName)
        {
            InitializeComponent();
            _deviceName = deviceName;
            this.Text = this.TabText = deviceName;
            object deviceID;
            Config = DeviceConfig.Devices[(SupportDeviceType)Enum.Parse(typeof(SupportDeviceType), deviceName.Split(':')[0])];
            DeviceUltility.GetDeviceIDFromName(deviceName, out deviceID);
            AIInfo = AITaskGlobalInfo.GetInstance(deviceName);
            if (Config.AITaskType != null)
            {
                // A new task replaces the one the shared info held for this name; when the table
                // entry has no AI task type, the shared task is left as it is.
                AIInfo.AITask = Activator.CreateInstance(Config.AITaskType, deviceID) as SPAITaskBase;
            }
            lock (OpenedDeviceList)
            {
                OpenedDeviceList[deviceName] = this;
            }
        }

        /// <summary>
        /// 打开设备的AI配置窗口；配置完成后按所选通道更新图表和通道列表
        /// </summary>
        internal void ConfigAI()
        {
            using (Form configForm = Activator.CreateInstance(Config.AITaskConfigFormType, _deviceName) as Form)
            {
                configForm.ShowDialog();
            }
            // The shared config dialog sets IsDaqReady only on OK, so after Cancel a device
            // configured earlier is redrawn with its stored channels.
            if (AIInfo.IsDaqReady)
            {
                List<DaqChannelInfo> chnsInfo = AIInfo.Channels.Select(chn => new DaqChannelInfo { ChannelName = "CH" + chn }).ToList();
                DeviceUltility.ModifyEasyChartX(easyChartX1, chnsInfo);
                DeviceUltility.ModifyEasyChartX(easyChartSpectrum, chnsInfo);
                DeviceUltility.ModifyStripChart(stripChart1, chnsInfo);
                DeviceUltility.ModifyDataGridView(dgvChannels, chnsInfo);
            }
        }

        /// <summary>
        /// 开始采集：配置就绪且未在采集时启动采集线程
        /// </summary>
        internal void StartAI()
        {
            // The flags are checked and set on the calling thread before the thread exists, so a
            // second call while acquiring returns at once.
            if (!AIInfo.IsDaqReady || AIInfo.IsDaqRunning)
                return;
            AIInfo.IsDaqRunning = true;
            AIInfo.IsDaqExit = false;
            _aiThread = new Thread(AcquireLoop) { IsBackground = true };
            _aiThread.Start();
        }

        /// <summary>
        /// 停止采集，等待采集线程读完当前一帧后退出
        /// </summary>
        internal void StopAI()
        {
            // Clearing the flag ends the loop only at its next condition check; Join then waits
            // until AcquireLoop has closed the file and set IsDaqExit. Before any start, _aiThread
            // is null and nothing waits.
            AIInfo.IsDaqRunning = false;
            _aiThread?.Join();
        }

        /// <summary>
        /// Continuous mode starts the task once and reads frame after frame until stopped; frame
        /// mode (IsFrame) runs a finite acquisition per frame until stopped; any other mode
        /// acquires one frame.
        /// </summary>
        private void AcquireLoop()
        {
            SPAITaskBase task = AIInfo.AITask;
            bool continuous = task.GetMode() == "Continuous";
            try
            {
                if (continuous)
                    task.Start();
                do
                {
                    // Channels and buffer size are read again for each frame; the buffer has a row
                    // a sample and a column a channel, e.g. 1000 samples of 2 channels is [1000,
                    // 2].
                    int[] channels = AIInfo.Channels;
                    double[,] buf = new double[task.GetSamplesToAcquire(), channels.Length];
                    // Outside continuous mode, every frame is its own start, read and stop.
                    if (!continuous)
                        task.Start();
                    task.ReadData(ref buf, -1);
                    if (!continuous)
                        task.Stop();
                    // The read buffer holds one column a channel; the view holds one row a channel,
                    // scaled by the calibration A * x + B.
                    double[,] viewData = new double[buf.GetLength(1), buf.GetLength(0)];
                    for (int i = 0; i < buf.GetLength(0); i++)
                    {
                        for (int j = 0; j < buf.GetLength(1); j++)
                        {
                            // Example: A = 2, B = 0.5 and raw buf[3, 1] = 1.0 give viewData[1, 3]
                            // = 2.5.
                            viewData[j, i] = AIInfo.A * buf[i, j] + AIInfo.B;
                        }
                    }
                    // The frame is published and the event set before the file write and the
                    // display.
                    AIInfo.ViewData = viewData;
                    AIInfo.ViewDataSetEvent.Set();
                    SaveData(viewData);
                    _lastFrame = Tuple.Create(viewData, channels, task.GetSampleRate());
                    // Frames that arrive before the window has handled the previous frame's
                    // updates are only read and saved; continue in a do-while still evaluates the
                    // loop condition, so a stop is still seen.
                    if (_viewPending)
                        continue;
                    DeviceUltility.UpdateChartData(easyChartX1, viewData, 0, 1.0 / task.GetSampleRate());
                    ShowData(viewData);
                    ShowAnalysis(viewData, channels, task.GetSampleRate());
                    if (IsHandleCreated)
                    {
                        // The reset is queued behind the posts of ShowData and ShowAnalysis, which
                        // the window runs in order, so the flag clears only once those updates are
                        // done. Without a handle nothing is posted and the flag stays false.
                        _viewPending = true;
                        BeginInvoke(new Action(() => _viewPending = false));
                    }
                } while ((continuous || AIInfo.IsFrame) && AIInfo.IsDaqRunning);
                if (continuous)
                    task.Stop();
            }
            catch (Exception ex)
            {
                // The task is stopped in every mode, and an error from Stop itself is swallowed so
                // the original error is the one reported.
                try { task.Stop(); } catch { }
                if (IsHandleCreated)
                    BeginInvoke(new Action(() => MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
            }
            // Reached after success and failure alike, so the file is closed and the flags are
            // cleared even when reading throws.
            CloseDataSave();
            AIInfo.IsDaqRunning = false;
            AIInfo.IsDaqExit = true;
            AIStateChanged?.Invoke();
        }

        /// <summary>
        /// 滚动图追加本帧数据，通道列表显示各通道的最大值、最小值、平均值和有效值
        /// </summary>
        private void ShowData(double[,] viewData)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<double[,]>(ShowData), viewData);
                return;
            }
            stripChart1.Plot(viewData, MajorOrder.Row);
            // Rows run to the smaller of the list's row count and the frame's channel count, so a
            // list built for other channels is not overrun; the first cell keeps the channel name.
            for (int i = 0; i < dgvChannels.Rows.Count && i < viewData.GetLength(0); i++)
            {
                double[] chnData = Enumerable.Range(0, viewData.GetLength(1)).Select(j => viewData[i, j]).ToArray();
                dgvChannels.Rows[i].SetValues(dgvChannels.Rows[i].Cells[0].Value, ArrayStatistics.Maximum(chnData).ToString("F4"), ArrayStatistics.Minimum(chnData).ToString("F4"), ArrayStatistics.Mean(chnData).ToString("F4"), ArrayStatistics.RootMeanSquare(chnData).ToString("F4"));
            }
        }

        /// <summary>
        /// From the frame read with channels at the task's sample rate, worked out on the calling thread for the views
        /// shown: every channel's amplitude spectrum on the spectrum chart and each channel's strongest line above DC
        /// in the measurement table, and the first channel's time-frequency picture.
        /// </summary>
        private void ShowAnalysis(double[,] viewData, int[] channels, double sampleRate)
        {
            int n = viewData.GetLength(1);
            // With both spectrum views hidden the array has no rows, lines is empty and neither
            // view is touched, so the table keeps its last rows; ShowLastFrame fills them when one
            // is shown.
            bool spectraNeeded = easyChartSpectrum.Visible || dgvMeasurement.Visible;
            double[,] spectrum = new double[spectraNeeded ? viewData.GetLength(0) : 0, n / 2 + 1];
            object[][] lines = new object[spectrum.GetLength(0)][];
            for (int i = 0; i < lines.Length; i++)
            {
                double[] s = AmplitudeSpectrum(Enumerable.Range(0, n).Select(j => viewData[i, j]).ToArray());
                int peak = 0;
                for (int k = 0; k < s.Length; k++)
                {
                    spectrum[i, k] = s[k];
                    // Starting above k = 0 keeps DC out; peak == 0 takes the first line above DC,
                    // and strict > keeps the lowest of equal lines. With one sample no such line
                    // exists, and DC is reported.
                    if (k > 0 && (peak == 0 || s[k] > s[peak]))
                        peak = k;
                }
                lines[i] = new object[] { "CH" + channels[i], (peak * sampleRate / n).ToString("F2"), s[peak].ToString("F4") };
            }
            if (spectraNeeded)
                DeviceUltility.UpdateChartData(easyChartSpectrum, spectrum, 0, sampleRate / n);
            Bitmap picture = pictureBoxJTFA.Visible ? JTFAPicture(Enumerable.Range(0, n).Select(j => viewData[0, j]).ToArray()) : null;
            if (IsHandleCreated)
                BeginInvoke(new Action(() =>
                {
                    if (spectraNeeded)
                        dgvMeasurement.Rows.Clear();
                    foreach (object[] line in lines)
                        dgvMeasurement.Rows.Add(line);
                    if (picture == null)
                        return;
                    // The old image is disposed only after the new one is in place, so the box
                    // never paints a disposed bitmap.
                    Image old = pictureBoxJTFA.Image;
                    pictureBoxJTFA.Image = picture;
                    old?.Dispose();
                }));
        }

        //新显示的视图按工作区最后读取的一帧计算，在线程池线程上算，窗口线程不等
        private void ShowLastFrame()
        {
            Tuple<double[,], int[], double> frame = _lastFrame;
            if (frame != null)
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    //算完前工作区已关闭时BeginInvoke抛出InvalidOperationException，此时无需显示
                    try { ShowAnalysis(frame.Item1, frame.Item2, frame.Item3); } catch (InvalidOperationException) { }
                });
        }

        //幅度谱：0到采样率一半的n/2+1条谱线，直流为均值，其余为该频率正弦的幅值
        private static double[] AmplitudeSpectrum(double[] x)
        {
            Complex[] c = x.Select(v => new Complex(v, 0)).ToArray();
            Fourier.Forward(c, FourierOptions.Matlab);
            // Lines other than DC and, for even lengths, the Nyquist line are doubled to add in
            // the mirrored negative frequency. Example: a sine of amplitude 2 lying exactly on a
            // line of 1000 samples gives |c[k]| = 1000, /1000 = 1, ×2 = 2.
            return Enumerable.Range(0, x.Length / 2 + 1).Select(k => c[k].Magnitude / x.Length * (k == 0 || 2 * k == x.Length ? 1 : 2)).ToArray();
        }

        /// <summary>
        /// Amplitude spectra of half-overlapping pieces of an eighth of x, one column a piece (time across),
        /// 0 Hz at the bottom (frequency up), brightness the amplitude over the picture's largest.
        /// </summary>
        private static Bitmap JTFAPicture(double[] x)
        {
            // Pieces are an eighth of x long (at least 2) and step by half a piece; the count
            // keeps the last piece whole. Example: 1024 samples give pieces of 128 stepping by 64,
            // so (1024 - 128) / 64 + 1 = 15 columns of 65 lines, a 15 × 65 picture.
            int len = Math.Max(2, x.Length / 8);
            double[][] columns = Enumerable.Range(0, Math.Max(1, (x.Length - len) / (len / 2) + 1)).Select(t => AmplitudeSpectrum(x.Skip(t * (len / 2)).Take(len).ToArray())).ToArray();
            double max = columns.SelectMany(c => c).Max();
            Bitmap picture = new Bitmap(columns.Length, columns[0].Length);
            for (int t = 0; t < columns.Length; t++)
            {
                for (int f = 0; f < columns[t].Length; f++)
                {
                    int v = max > 0 ? (int)(255 * columns[t][f] / max) : 0;
                    picture.SetPixel(t, columns[t].Length - 1 - f, Color.FromArgb(v, v, v));
                }
            }
            return picture;
        }

        //显示通道列表
        internal void ShowChannels()
        {
            dgvChannels.Visible = !dgvChannels.Visible;
        }

        //波形图、滚动图、频谱图和时频图占同一位置，只显示其一
        private void ShowView(Control view)
        {
            foreach (Control c in new Control[] { easyChartX1, stripChart1, easyChartSpectrum, pictureBoxJTFA })
                c.Visible = c == view;
        }

        //显示波形图
        internal void ShowChart()
        {
            ShowView(easyChartX1);
        }

        //显示滚动图
        internal void ShowStripChart()
        {
            ShowView(stripChart1);
        }

        //显示频谱图
        internal void ShowSpectrum()
        {
            ShowView(easyChartSpectrum);
            // ShowAnalysis skips hidden views, so a view that has just been shown is filled from
            // the last frame instead of waiting for the next.
            ShowLastFrame();
        }

        //显示测量表
        internal void ShowMeasurement()
        {
            dgvMeasurement.Visible = !dgvMeasurement.Visible;
            ShowLastFrame();
        }

        //显示第一个通道的时频图
        internal void ShowJTFA()
        {
            ShowView(pictureBoxJTFA);
            ShowLastFrame();
        }

        //模拟输出（AO部分实现）
        internal void StartAO()
        {
            new AO.AOView(_deviceName).Show(TopLevelControl);
        }

        //数字输入输出窗口，关闭时只隐藏
        private DIO.DIOMainView _dioView;

        //已打开的计数器窗体，键为CIOAppForms的键
        private Dictionary<string, DockContent> _cioForms = new Dictionary<string, DockContent>();

        //数字输入（DIO部分实现）
        internal void ShowDI()
        {
            // One DIO view serves both DI and DO; it is created on first use and shown again
            // afterwards.
            if (_dioView == null)
            {
                _dioView = new DIO.DIOMainView(_deviceName);
            }
            _dioView.Show(DockPanel, DockState.Document);
        }

        //数字输出（DIO部分实现）
        internal void ShowDO()
        {
            ShowDI();
        }

        //计数输入（CIO部分实现）
        internal void ShowCI()
        {
            ShowCIOForms(true);
        }

        //计数输出（CIO部分实现）
        internal void ShowCO()
        {
            ShowCIOForms(false);
        }

        /// <summary>
        /// CI opens the "Counting" and "Measure" forms, CO the "CO" form, each on the first counter
        /// it supports; an open form is shown again.
        /// </summary>
        private void ShowCIOForms(bool ci)
        {
            object deviceID;
            DeviceUltility.GetDeviceIDFromName(_deviceName, out deviceID);
            foreach (var app in Config.CIOAppForms.Where(a => (a.Key != "CO") == ci))
            {
                DockContent form;
                // A form the user closed and disposed is built anew, with the device ID and the
                // entry's first supported counter.
                if (!_cioForms.TryGetValue(app.Key, out form) || form.IsDisposed)
                {
                    form = _cioForms[app.Key] = (DockContent)Activator.CreateInstance(app.Value.FormType, deviceID, app.Value.SupportCounter[0]);
                }
                form.Show(DockPanel, DockState.Document);
            }
        }

        //数据存储：开关、文件夹和本次采集的文件
        private bool _dataSave;
        private string _savePath;
        private FileLogger _fileLogger;

        //数据存储的开关和路径；默认路径或未选文件夹时存到程序目录下的Data文件夹
        internal void SetDataSave(bool dataSave, bool defaultPath, string specifiedPath)
        {
            _dataSave = dataSave;
            _savePath = defaultPath || string.IsNullOrEmpty(specifiedPath) ? Path.Combine(Application.StartupPath, "Data") : specifiedPath;
        }

        /// <summary>
        /// With data save on, the first frame of an acquisition opens a new project
        /// "&lt;device&gt;_&lt;time&gt;" in a folder of its own under the save path, with one group "AI" of
        /// the acquired channels; every frame is appended to it.
        /// </summary>
        private void SaveData(double[,] viewData)
        {
            if (!_dataSave)
                return;
            // The logger is null until an acquisition's first saved frame and is reset by
            // CloseDataSave, so each acquisition writes one project.
            if (_fileLogger == null)
            {
                // ':' is replaced because Windows file names cannot contain it; the millisecond
                // time stamp gives each acquisition its own folder.
                string name = _deviceName.Replace(':', '_') + DateTime.Now.ToString("_yyyyMMdd_HHmmss_fff");
                Project project = new Project(0, name, Path.Combine(_savePath, name));
                Group group = new Group { Name = "AI", SampleRate = AIInfo.AITask.GetSampleRate(), FrameLength = viewData.GetLength(1) };
                group.Channels.AddRange(AIInfo.Channels.Select(chn => new Channel { Name = "CH" + chn }));
                project.Groups.Add(group);
                _fileLogger = new FileLogger(project, AccessMode.Write);
            }
            _fileLogger.WriteData("AI", viewData);
        }

        //采集结束时关闭本次存储的文件
        private void CloseDataSave()
        {
            _fileLogger?.Close();
            _fileLogger = null;
        }

        /// <summary>
        /// Closing ends the acquisition, drops the device's AI task and leaves OpenedDeviceList,
        /// so opening the device again starts afresh.
        /// </summary>
        private void MainDAQForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // StopAI waits for the acquisition thread, so the task is out of use before it is
            // dropped.
            StopAI();
            AIInfo.AITask = null;
            // A workspace opened again for this device must be configured before StartAI runs.
            AIInfo.IsDaqReady = false;
            lock (OpenedDeviceList)
            {
                OpenedDeviceList.Remove(_deviceName);
            }
        }
    }
}
