using System;
using System.Linq;
using System.Windows.Forms;
using JalvaVio.Device;

namespace JalvaVio.AO
{
    /// <summary>
    /// 模拟输出界面：通道、波形、幅值、频率、更新率（在设备表的限值内），高级设置，开始/停止
    /// </summary>
    internal class AOView : Form
    {
        private string _deviceName;
        private DeviceConfig _config;
        private AOTaskGlobalInfo _aoInfo;

        internal TextBox txtChannels = new TextBox { Text = "0:1" };
        internal ComboBox cbWaveType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal NumericUpDown numAmplitude = new NumericUpDown { DecimalPlaces = 3, Maximum = 1000, Value = 1 };
        internal NumericUpDown numFrequency = new NumericUpDown { DecimalPlaces = 1, Minimum = 0.1M, Maximum = 100000000, Value = 1000 };
        internal NumericUpDown numUpdateRate = new NumericUpDown { Minimum = 3 };
        internal CheckBox chkContinuous = new CheckBox { Text = frmDeviceList.formlanguage == "Chinese" ? "连续" : "Continuous", AutoSize = true };

        /// <summary>
        /// The device's AO task is taken from AOTaskGlobalInfo, or made from the table's
        /// AOTaskType when the device has none yet, so the advanced form edits the same task.
        /// </summary>
        public AOView(string deviceName)
        {
            _deviceName = deviceName;
            bool zh = frmDeviceList.formlanguage == "Chinese";
            Text = (zh ? "模拟输出 - " : "AO - ") + deviceName;
            _config = DeviceConfig.Devices[(SupportDeviceType)Enum.Parse(typeof(SupportDeviceType), deviceName.Split(':')[0])];
            _aoInfo = AOTaskGlobalInfo.GetInstance(deviceName);
            if (_aoInfo.AOTask == null)
            {
                object deviceID;
                DeviceUltility.GetDeviceIDFromName(deviceName, out deviceID);
                _aoInfo.AOTask = Activator.CreateInstance(_config.AOTaskType, deviceID) as SPAOTaskBase;
            }

            cbWaveType.Items.AddRange(Enum.GetNames(typeof(DeviceUltility.EnumWaveType)));
            cbWaveType.SelectedIndex = (int)DeviceUltility.EnumWaveType.Sine;
            numUpdateRate.Maximum = (decimal)_config.AOMaxUpdateRate;
            numUpdateRate.Value = (decimal)_aoInfo.AOTask.GetUpdateRate();
            // Opens at 100 points a cycle of the card's own rate, so Start works as the view opens.
            numFrequency.Value = numUpdateRate.Value / 100;
            chkContinuous.Enabled = chkContinuous.Checked = _config.AOSupportContinuous;

            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            Action<string, Control> addRow = (text, control) =>
            {
                table.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(control);
            };
            addRow((zh ? "通道 (最多 " : "Channels (max ") + _config.AOMaxChannelCount + ")", txtChannels);
            addRow(zh ? "波形" : "Waveform", cbWaveType);
            addRow(string.Format(zh ? "幅值 (V, {0} 至 {1})" : "Amplitude (V, {0} to {1})", _config.AOMaxRangeLow, _config.AOMaxRangeHigh), numAmplitude);
            addRow(zh ? "频率 (Hz)" : "Frequency (Hz)", numFrequency);
            addRow(zh ? "更新率 (S/s)" : "Update Rate (S/s)", numUpdateRate);
            addRow("", chkContinuous);
            var btnAdvanced = new Button { Text = zh ? "高级..." : "Advanced..." };
            var btnStart = new Button { Text = zh ? "开始" : "Start" };
            var btnStop = new Button { Text = zh ? "停止" : "Stop" };
            btnAdvanced.Click += (s, e) => RunWithMessage(ShowAdvanced);
            btnStart.Click += (s, e) => RunWithMessage(StartOutput);
            btnStop.Click += (s, e) => RunWithMessage(StopOutput);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnAdvanced, btnStart, btnStop });
            table.Controls.Add(buttons);
            table.SetColumnSpan(buttons, 2);
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormClosed += (s, e) => { if (_aoInfo.IsDaqRunning) StopOutput(); };
        }

        private void RunWithMessage(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The card's advanced form reads the task's update rate, so the view's rate is written to
        /// the task first and read back after OK.
        /// </summary>
        internal void ShowAdvanced()
        {
            _aoInfo.AOTask.SetUpdateRate((double)numUpdateRate.Value);
            using (Form form = Activator.CreateInstance(_config.AOTaskAdvancedConfigFormType, _deviceName) as Form)
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    numUpdateRate.Value = Math.Min(numUpdateRate.Maximum, (decimal)_aoInfo.AOTask.GetUpdateRate());
            }
        }

        /// <summary>
        /// Writes ten whole cycles of the chosen wave on every channel (interleaved one sample a
        /// channel), then starts: continuous (wrapping, so the cycles repeat) where the card and
        /// the check box allow it, finite otherwise. DC outputs the amplitude as its level.
        /// </summary>
        internal void StartOutput()
        {
            if (_aoInfo.IsDaqRunning)
                return;
            double amplitude = (double)numAmplitude.Value;
            // The card's range from the device table: a wave it cannot output is refused.
            if (-amplitude < _config.AOMaxRangeLow || amplitude > _config.AOMaxRangeHigh)
                throw new ArgumentOutOfRangeException("amplitude", amplitude, string.Format("Amplitude must lie within {0} to {1} V.", _config.AOMaxRangeLow, _config.AOMaxRangeHigh));
            int[] channels = DeviceUltility.ChannelParsing(txtChannels.Text, _config.AOMaxChannelCount);
            SPAOTaskBase task = _aoInfo.AOTask;
            foreach (int chn in _aoInfo.Channels ?? new int[0])
                task.RemoveChannel(chn);
            _aoInfo.Channels = channels;
            foreach (int chn in channels)
                task.AddChannel(chn, _config.AOMaxRangeLow, _config.AOMaxRangeHigh);

            double updateRate = (double)numUpdateRate.Value;
            int cyclePoints = (int)(updateRate / (double)numFrequency.Value);
            int samplesPerChannel = cyclePoints * 10;
            var wave = (DeviceUltility.EnumWaveType)cbWaveType.SelectedIndex;
            double[] buf = DeviceUltility.WaveInterleave(samplesPerChannel, channels.Select(chn => DeviceUltility.WaveGenerator(wave, amplitude, wave == DeviceUltility.EnumWaveType.DC ? amplitude : 0, cyclePoints)).ToArray());

            task.SetUpdateRate(updateRate);
            task.SetMode(chkContinuous.Checked ? "ContinuousWrapping" : "Finite");
            task.SetSamplesToUpdate(samplesPerChannel);
            task.WriteData(buf, -1);
            task.Start();
            _aoInfo.IsDaqRunning = true;
        }

        internal void StopOutput()
        {
            _aoInfo.AOTask.Stop();
            _aoInfo.IsDaqRunning = false;
        }
    }
}
