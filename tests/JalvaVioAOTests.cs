using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaVio.AO;
using JalvaVio.AO.Config;
using Xunit;

namespace Tests
{
    public class JalvaVioAOTests
    {
        /// <summary>
        /// Passes every call on to the card's own SP task and keeps the samples written to it.
        /// </summary>
        class RecordingAOTask : SPAOTaskBase
        {
            internal readonly SPAOTaskBase Inner;
            internal double[] Written;
            internal RecordingAOTask(SPAOTaskBase inner) { Inner = inner; }
            public override void Start() => Inner.Start();
            public override void Stop() => Inner.Stop();
            public override void AddChannel(int chnId, double rangeLow, double rangeHigh) => Inner.AddChannel(chnId, rangeLow, rangeHigh);
            public override void RemoveChannel(int chnId) => Inner.RemoveChannel(chnId);
            public override void WriteData(double[] buf, int timeOut) { Written = buf; Inner.WriteData(buf, timeOut); }
            public override void WriteData(double[] buf, int samplesPerChannel, int timeOut) { Written = buf; Inner.WriteData(buf, samplesPerChannel, timeOut); }
            public override void WriteData(double[,] buf, int timeOut) => Inner.WriteData(buf, timeOut);
            public override void WriteData(double[,] buf, int samplesPerChannel, int timeOut) => Inner.WriteData(buf, samplesPerChannel, timeOut);
            public override void WriteSinglePoint(double[] readValue) => Inner.WriteSinglePoint(readValue);
            public override void WriteSinglePoint(BelbeDex.DDSConfig[] ddsConfigs) => Inner.WriteSinglePoint(ddsConfigs);
            public override bool WaitUntilDone(int timeout = -1) => Inner.WaitUntilDone(timeout);
            public override double GetUpdateRate() => Inner.GetUpdateRate();
            public override void SetUpdateRate(double updateRate) => Inner.SetUpdateRate(updateRate);
            public override int GetSamplesToUpdate() => Inner.GetSamplesToUpdate();
            public override void SetSamplesToUpdate(int sampleToUpdate) => Inner.SetSamplesToUpdate(sampleToUpdate);
            public override string GetMode() => Inner.GetMode();
            public override void SetMode(string mode) => Inner.SetMode(mode);
        }

        // One card per AO driver: 003, 007, 012, 021 and the 5711, USB-61902/61903, PXI-62206 stand-ins.
        public static IEnumerable<object[]> Cards => new[] { "JYPXIe5113:0", "JYUSB5510:0", "AlsaDex:0", "BelbeDex:0", "JYPXIe5711:0", "JYUSB61902:0", "JYUSB61903:0", "JYPXI62206:0" }.Select(name => new object[] { name });

        /// <summary>
        /// Opens the AO view on the card as the ribbon button does, wraps the task the view made,
        /// generates a 2 V sine of 100 points a cycle on channels 0 and 1 at the card's own update
        /// rate, checks what reached the task, then stops.
        /// </summary>
        static void GenerateSine(string deviceName, bool continuous, string mode)
        {
            using (var view = new AOView(deviceName))
            {
                var info = AOTaskGlobalInfo.GetInstance(deviceName);
                var task = new RecordingAOTask(info.AOTask);
                info.AOTask = task;
                view.numAmplitude.Value = 2;
                view.numFrequency.Value = view.numUpdateRate.Value / 100;
                view.chkContinuous.Checked = continuous;
                view.StartOutput();
                Assert.True(info.IsDaqRunning);
                Assert.Equal(mode, task.GetMode());
                Assert.Equal(1000, task.GetSamplesToUpdate());
                // Ten cycles, interleaved a sample a channel: both channels peak at 2 V a quarter
                // cycle in, and the wave repeats every 100 samples.
                Assert.Equal(2 * 1000, task.Written.Length);
                Assert.Equal(2.0, task.Written[2 * 25], 9);
                Assert.Equal(2.0, task.Written[2 * 25 + 1], 9);
                Assert.Equal(2.0, task.Written.Max(), 9);
                Assert.Equal(-2.0, task.Written.Min(), 9);
                Assert.Equal(task.Written[2 * 10], task.Written[2 * 110], 9);
                view.StopOutput();
                Assert.False(info.IsDaqRunning);
                info.AOTask = task.Inner;
            }
        }

        [Theory, MemberData(nameof(Cards))]
        public void FiniteSineOnTwoChannels(string deviceName)
        {
            GenerateSine(deviceName, false, "Finite");
        }

        [Theory, MemberData(nameof(Cards))]
        public void ContinuousSineOnTwoChannels(string deviceName)
        {
            GenerateSine(deviceName, true, "ContinuousWrapping");
        }

        /// <summary>
        /// The BelbeDex card outputs within ±5 V on 2 channels: a larger amplitude, a third
        /// channel or fewer than 2 points a cycle are refused before anything reaches the task.
        /// </summary>
        [Fact]
        public void RefusesWhatTheCardCannotOutput()
        {
            using (var view = new AOView("BelbeDex:0"))
            {
                var info = AOTaskGlobalInfo.GetInstance("BelbeDex:0");
                var task = new RecordingAOTask(info.AOTask);
                info.AOTask = task;
                view.numAmplitude.Value = 6;
                Assert.Throws<ArgumentOutOfRangeException>(() => view.StartOutput());
                view.numAmplitude.Value = 5;
                view.txtChannels.Text = "0:2";
                Assert.Throws<Exception>(() => view.StartOutput());
                view.txtChannels.Text = "0:1";
                view.numFrequency.Value = view.numUpdateRate.Value;
                Assert.Throws<Exception>(() => view.StartOutput());
                Assert.Null(task.Written);
                Assert.False(info.IsDaqRunning);
                info.AOTask = task.Inner;
            }
        }

        /// <summary>
        /// Each advanced form loads its resources and shows on its card's task.
        /// </summary>
        [Theory]
        [InlineData(typeof(AlsaDexAOAdvancedConfigForm), typeof(SPAlsaDexAOTask))]
        [InlineData(typeof(BelbeDexAOAdvancedConfigForm), typeof(SPBelbeDexAOTask))]
        [InlineData(typeof(JYPCIe5113AOAdvancedConfigForm), typeof(SPJYPCIe5113AOTask))]
        [InlineData(typeof(JYPCIe5510AOAdvancedConfigForm), typeof(SPJYPCIe5510AOTask))]
        [InlineData(typeof(JYPCIe5511AOAdvancedConfigForm), typeof(SPJYPCIe5511AOTask))]
        [InlineData(typeof(JYPCIe5515AOAdvancedConfigForm), typeof(SPJYPCIe5515AOTask))]
        [InlineData(typeof(JYPCIe5516AOAdvancedConfigForm), typeof(SPJYPCIe5516AOTask))]
        [InlineData(typeof(JYPCIe5711AOAdvancedConfigForm), typeof(SPJYPCIe5711AOTask))]
        [InlineData(typeof(JYPXI62206AOAdvancedConfigForm), typeof(SPJYPXI62206AOTask))]
        [InlineData(typeof(JYPXIe5113AOAdvancedConfigForm), typeof(SPJYPXIe5113AOTask))]
        [InlineData(typeof(JYPXIe5510AOAdvancedConfigForm), typeof(SPJYPXIe5510AOTask))]
        [InlineData(typeof(JYPXIe5511AOAdvancedConfigForm), typeof(SPJYPXIe5511AOTask))]
        [InlineData(typeof(JYPXIe5515AOAdvancedConfigForm), typeof(SPJYPXIe5515AOTask))]
        [InlineData(typeof(JYPXIe5516AOAdvancedConfigForm), typeof(SPJYPXIe5516AOTask))]
        [InlineData(typeof(JYPXIe5711AOAdvancedConfigForm), typeof(SPJYPXIe5711AOTask))]
        [InlineData(typeof(JYUSB5510AOAdvancedConfigForm), typeof(SPJYUSB5510AOTask))]
        [InlineData(typeof(JYUSB61902AOAdvancedConfigForm), typeof(SPJYUSB61902AOTask))]
        [InlineData(typeof(JYUSB61903AOAdvancedConfigForm), typeof(SPJYUSB61903AOTask))]
        [InlineData(typeof(SimulationAOAdvancedConfigForm), null)]
        public void AdvancedFormOpens(Type formType, Type taskType)
        {
            string deviceName = "AdvancedForm:" + formType.Name;
            var info = AOTaskGlobalInfo.GetInstance(deviceName);
            if (taskType != null)
                info.AOTask = (SPAOTaskBase)Activator.CreateInstance(taskType, 0);
            using (var form = (Form)(taskType == null ? Activator.CreateInstance(formType) : Activator.CreateInstance(formType, deviceName)))
            {
                form.Show();
                Assert.Equal("AO Advanced Settings", form.Text);
                form.Close();
            }
            info.AOTask = null;
        }

        /// <summary>
        /// DC outputs the level set in the view: a 4 V DC on the PXIe-5510 writes 4 V on every sample.
        /// </summary>
        [Fact]
        public void DCOutputsTheLevelSet()
        {
            using (var view = new AOView("JYPXIe5510:0"))
            {
                var info = AOTaskGlobalInfo.GetInstance("JYPXIe5510:0");
                var task = new RecordingAOTask(info.AOTask);
                info.AOTask = task;
                view.cbWaveType.SelectedIndex = (int)JalvaVio.Device.DeviceUltility.EnumWaveType.DC;
                view.numAmplitude.Value = 4;
                view.chkContinuous.Checked = false;
                view.StartOutput();
                view.StopOutput();
                info.AOTask = task.Inner;
                Assert.NotEmpty(task.Written);
                Assert.All(task.Written, value => Assert.Equal(4.0, value, 9));
            }
        }
    }
}
