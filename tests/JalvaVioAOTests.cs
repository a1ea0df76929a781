using System;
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
        /// Opens the AO view on the PXIe-5113 as the ribbon button does and generates a finite 2 V
        /// sine of 50 points a cycle on channels 1 and 2 at 500 kS/s: the card's task takes both
        /// channels, Finite mode, the view's rate and ten cycles a channel, and has sent all of
        /// them once done; Stop ends the output.
        /// </summary>
        [Fact]
        public void FiniteSineOnTwoChannels()
        {
            using (var view = new AOView("JYPXIe5113:0"))
            {
                var info = AOTaskGlobalInfo.GetInstance("JYPXIe5113:0");
                var card = ((SPJYPXIe5113AOTask)info.AOTask).AORawTask;
                view.txtChannels.Text = "1:2";
                view.numAmplitude.Value = 2;
                view.numUpdateRate.Value = 500000;
                view.numFrequency.Value = 10000;
                view.chkContinuous.Checked = false;
                view.StartOutput();
                Assert.True(info.IsDaqRunning);
                Assert.Equal(new[] { 1, 2 }, card.Channels.Select(c => c.ChannelID));
                Assert.Equal(VALDERIX.AOMode.Finite, card.Mode);
                Assert.Equal(500000, card.UpdateRate);
                Assert.Equal(500, card.SamplesToUpdate);
                Assert.True(card.WaitUntilDone(1000));
                Assert.Equal(500UL, card.TransferedSamples);
                view.StopOutput();
                Assert.False(info.IsDaqRunning);
                Assert.Equal(0UL, card.TransferedSamples);
            }
        }

        /// <summary>
        /// The BelbeDex card outputs within ±5 V: a larger amplitude is refused before anything
        /// reaches the card's task.
        /// </summary>
        [Fact]
        public void RefusesWhatTheCardCannotOutput()
        {
            using (var view = new AOView("BelbeDex:0"))
            {
                var info = AOTaskGlobalInfo.GetInstance("BelbeDex:0");
                var card = ((SPBelbeDexAOTask)info.AOTask).AORawTask;
                var channels = card.Channels.ToArray();
                view.numAmplitude.Value = 6;
                var e = Assert.Throws<ArgumentOutOfRangeException>(() => view.StartOutput());
                Assert.Contains("-5 to 5 V", e.Message);
                Assert.Equal(channels, card.Channels);
                Assert.False(info.IsDaqRunning);
            }
        }

        /// <summary>
        /// A flat buffer longer than the samples a channel asked for writes only those: 300 of 400
        /// samples a channel on the PXIe-5113's two channels send 300.
        /// </summary>
        [Fact]
        public void FlatBufferWritesOnlyTheSamplesAsked()
        {
            var task = new SPJYPXIe5113AOTask(0);
            task.AddChannel(1, -10, 10);
            task.AddChannel(2, -10, 10);
            task.SetMode("Finite");
            task.WriteData(new double[2 * 400], 300, -1);
            task.Start();
            Assert.Equal(300UL, task.AORawTask.TransferedSamples);
            task.Stop();
        }

        /// <summary>
        /// Each card's advanced form opens on its task's update rate, and OK writes a rate the card
        /// takes (the BelbeDex card's lie within 31.25 M to 250 M) into that task.
        /// </summary>
        [Theory]
        [InlineData(typeof(AlsaDexAOAdvancedConfigForm), typeof(SPAlsaDexAOTask), 1e5)]
        [InlineData(typeof(BelbeDexAOAdvancedConfigForm), typeof(SPBelbeDexAOTask), 100e6)]
        [InlineData(typeof(JYPCIe5113AOAdvancedConfigForm), typeof(SPJYPCIe5113AOTask), 1e5)]
        [InlineData(typeof(JYPCIe5510AOAdvancedConfigForm), typeof(SPJYPCIe5510AOTask), 1e5)]
        [InlineData(typeof(JYPCIe5511AOAdvancedConfigForm), typeof(SPJYPCIe5511AOTask), 1e5)]
        [InlineData(typeof(JYPCIe5515AOAdvancedConfigForm), typeof(SPJYPCIe5515AOTask), 1e5)]
        [InlineData(typeof(JYPCIe5516AOAdvancedConfigForm), typeof(SPJYPCIe5516AOTask), 1e5)]
        [InlineData(typeof(JYPCIe5711AOAdvancedConfigForm), typeof(SPJYPCIe5711AOTask), 1e5)]
        [InlineData(typeof(JYPXI62206AOAdvancedConfigForm), typeof(SPJYPXI62206AOTask), 1e5)]
        [InlineData(typeof(JYPXIe5113AOAdvancedConfigForm), typeof(SPJYPXIe5113AOTask), 1e5)]
        [InlineData(typeof(JYPXIe5510AOAdvancedConfigForm), typeof(SPJYPXIe5510AOTask), 1e5)]
        [InlineData(typeof(JYPXIe5515AOAdvancedConfigForm), typeof(SPJYPXIe5515AOTask), 1e5)]
        [InlineData(typeof(JYPXIe5711AOAdvancedConfigForm), typeof(SPJYPXIe5711AOTask), 1e5)]
        [InlineData(typeof(JYUSB5510AOAdvancedConfigForm), typeof(SPJYUSB5510AOTask), 1e5)]
        [InlineData(typeof(JYUSB61902AOAdvancedConfigForm), typeof(SPJYUSB61902AOTask), 1e5)]
        [InlineData(typeof(JYUSB61903AOAdvancedConfigForm), typeof(SPJYUSB61903AOTask), 1e5)]
        public void AdvancedFormOpensOnTheTasksRateAndOKWritesTheRate(Type formType, Type taskType, double updateRate)
        {
            string deviceName = "AdvancedForm:" + formType.Name;
            var info = AOTaskGlobalInfo.GetInstance(deviceName);
            info.AOTask = (SPAOTaskBase)Activator.CreateInstance(taskType, 0);
            using (var form = (Form)Activator.CreateInstance(formType, deviceName))
            {
                form.Show();
                var rate = (NumericUpDown)form.Controls.Find("numUpdateRate", true).Single();
                Assert.Equal((decimal)info.AOTask.GetUpdateRate(), rate.Value);
                rate.Value = (decimal)updateRate;
                ((Button)form.Controls.Find("btn_Check", true).Single()).PerformClick();
                Assert.Equal(updateRate, info.AOTask.GetUpdateRate());
            }
            info.AOTask = null;
        }

        /// <summary>
        /// The PXIe-5510's own task, keeping what the view writes to it.
        /// </summary>
        class WrittenJYPXIe5510AOTask : SPJYPXIe5510AOTask
        {
            internal double[] Written;
            public WrittenJYPXIe5510AOTask() : base(0) { }
            public override void WriteData(double[] buf, int timeOut) { Written = buf; base.WriteData(buf, timeOut); }
        }

        /// <summary>
        /// DC outputs the level set in the view: a 4 V DC on the PXIe-5510 writes 4 V on every sample.
        /// </summary>
        [Fact]
        public void DCOutputsTheLevelSet()
        {
            var info = AOTaskGlobalInfo.GetInstance("JYPXIe5510:0");
            var previous = info.AOTask;
            var task = new WrittenJYPXIe5510AOTask();
            info.AOTask = task;
            using (var view = new AOView("JYPXIe5510:0"))
            {
                view.cbWaveType.SelectedIndex = (int)JalvaVio.Device.DeviceUltility.EnumWaveType.DC;
                view.numAmplitude.Value = 4;
                view.chkContinuous.Checked = false;
                view.StartOutput();
                view.StopOutput();
            }
            info.AOTask = previous;
            Assert.NotEmpty(task.Written);
            Assert.All(task.Written, value => Assert.Equal(4.0, value, 9));
        }
    }
}
