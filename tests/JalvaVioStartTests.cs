using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaVio;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using JalvaVio.Device;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start jobs: the device table, and AI acquisition in the Simulation device's workspace.
    /// </summary>
    public class JalvaVioStartTests
    {
        [Fact]
        public void DeviceTableListsSimulationAndStandInBoardZero()
        {
            Assert.Equal(new[] { "Simulation:0" }, DeviceConfig.Devices[SupportDeviceType.Simulation].DeviceList);
            // The 5113 stand-in answers board 0 only.
            Assert.Equal(new[] { "JYPCIe5113:0" }, DeviceConfig.Devices[SupportDeviceType.JYPCIe5113].DeviceList);
            Assert.Equal(new[] { "DradeNor:0" }, DeviceConfig.Devices[SupportDeviceType.DradeNor].DeviceList);
            Assert.Equal(new[] { "JYPXIe69852:0" }, DeviceConfig.Devices[SupportDeviceType.JYPXIe69852].DeviceList);
        }

        /// <summary>
        /// The workspace's acquisition loop hands the scaled frames to ViewData until stopped; closing the workspace
        /// releases the task.
        /// </summary>
        [Fact]
        public void AcquisitionOnSimulationDeliversScaledDataUntilStoppedAndClosingReleasesTheTask()
        {
            MainDAQForm df = new MainDAQForm("Simulation:0");
            df.Show();
            AITaskGlobalInfo info = df.AIInfo;
            // What the Simulation AI config form sets: 4 channels at 1000 S/s, calibration 2x + 1.
            SPSimulationAITask task = (SPSimulationAITask)info.AITask;
            task.SampleRate = 1000;
            task.SamplesToAcquire = 100;
            info.Channels = DeviceUltility.ChannelParsing("0:3", 16);
            info.A = 2;
            info.B = 1;
            info.IsDaqReady = true;
            info.ViewDataSetEvent.Reset();
            df.StartAI();
            Assert.True(info.ViewDataSetEvent.Wait(5000));
            df.StopAI();
            Assert.False(info.IsDaqRunning);
            Assert.True(info.IsDaqExit);
            // One row a channel; the task's values in +-5 come back as 2x + 1 in [-9, 11].
            Assert.Equal(4, info.ViewData.GetLength(0));
            Assert.Equal(100, info.ViewData.GetLength(1));
            double[] values = info.ViewData.Cast<double>().ToArray();
            Assert.True(values.All(v => v >= -9 && v <= 11) && values.Any(v => v > 5));
            df.Close();
            Assert.False(MainDAQForm.OpenedDeviceList.ContainsKey("Simulation:0"));
            Assert.Null(info.AITask);
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        static IEnumerable<Control> Descendants(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        // The control the ribbon shows for one of the main window's ribbon items, found by its text as a user finds it.
        static T RibbonView<T>(MainFrameForm frame, string item) where T : Control
        {
            string text = Field<RibbonItem>(frame, item).Text;
            return Descendants(Field<Ribbon>(frame, "ribbon1")).OfType<T>().Single(c => c.Text == text);
        }

        // The main window opens the device list on Shown; it is cancelled, and the devices opened on this window.
        static MainFrameForm ShowMainWindow()
        {
            using (var cancel = new System.Windows.Forms.Timer { Interval = 100 })
            {
                cancel.Tick += (s, e) => { foreach (var list in Application.OpenForms.OfType<frmDeviceList>().ToArray()) list.Close(); };
                cancel.Start();
                var frame = new MainFrameForm();
                frame.Show();
                return frame;
            }
        }

        /// <summary>
        /// With the Simulation device and the PCIe-5113 open side by side, the main window's ribbon acts on the
        /// tab in front: Start with Save Data checked runs only the Simulation device, Start on the 5113's tab
        /// with Save Data cleared runs the 5113, Stop there stops only the 5113, and Stop back on the Simulation
        /// tab stops it; only the Simulation acquisition was saved.
        /// </summary>
        [Fact]
        public void RibbonStartStopAndSaveDataActOnTheActiveDeviceOnly()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ribbon_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var frame = ShowMainWindow();
            MainDAQForm sim = null, card = null;
            try
            {
                frame.ShowMainFrameForm("Simulation:0");
                frame.ShowMainFrameForm("JYPCIe5113:0");
                sim = MainDAQForm.OpenedDeviceList["Simulation:0"];
                card = MainDAQForm.OpenedDeviceList["JYPCIe5113:0"];
                // What the two config forms set: channels 0 and 1, 100 samples a frame.
                var simTask = (SPSimulationAITask)sim.AIInfo.AITask;
                simTask.SampleRate = 1000;
                simTask.SamplesToAcquire = 100;
                var cardTask = ((JalvaVio.AI.Implement.SPJYPCIe5113AITask)card.AIInfo.AITask).AIRawTask;
                cardTask.AddChannel(new[] { 0, 1 }, -10, 10);
                cardTask.Mode = VALDERIX.AIMode.Continuous;
                cardTask.SampleRate = 10000;
                cardTask.SamplesToAcquire = 100;
                foreach (var df in new[] { sim, card })
                {
                    df.AIInfo.Channels = new[] { 0, 1 };
                    df.AIInfo.IsDaqReady = true;
                }
                // The folder picked for Specify Path.
                Field<FolderBrowserDialog>(frame, "folerBrower_savePath").SelectedPath = folder;
                Field<RibbonCheckBox>(frame, "ribCbx_specifyPath").Checked = true;
                Button start = RibbonView<Button>(frame, "ribbonButton_start"), stop = RibbonView<Button>(frame, "ribbonButton_stop");
                CheckBox save = RibbonView<CheckBox>(frame, "ribCbx_dataSave");

                // Activate is what a click on the device's tab does.
                sim.Activate();
                save.Checked = true;
                sim.AIInfo.ViewDataSetEvent.Reset();
                start.PerformClick();
                Assert.True(sim.AIInfo.IsDaqRunning);
                Assert.False(card.AIInfo.IsDaqRunning);
                Assert.True(sim.AIInfo.ViewDataSetEvent.Wait(5000));

                card.Activate();
                save.Checked = false;
                card.AIInfo.ViewDataSetEvent.Reset();
                start.PerformClick();
                Assert.True(card.AIInfo.IsDaqRunning);
                Assert.True(card.AIInfo.ViewDataSetEvent.Wait(5000));
                stop.PerformClick();
                Assert.False(card.AIInfo.IsDaqRunning);
                Assert.True(card.AIInfo.IsDaqExit);
                Assert.True(sim.AIInfo.IsDaqRunning);

                sim.Activate();
                stop.PerformClick();
                Assert.False(sim.AIInfo.IsDaqRunning);
                Assert.True(sim.AIInfo.IsDaqExit);
                Assert.StartsWith("Simulation_0_", Path.GetFileName(Assert.Single(Directory.GetDirectories(folder))));
            }
            finally
            {
                // Closing a workspace stops its acquisition; the window is disposed, not closed, as closing it ends the program.
                sim?.Close();
                card?.Close();
                frame.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// In the main window the PXIe-5510's continuous blocks of 1000 samples at 1 MS/s come far faster than the
        /// workspace draws them; with the window's messages pumped, the ribbon's Stop clicked a second in ends the run
        /// within a few seconds.
        /// </summary>
        [Fact]
        public void RibbonStopEndsARunWhoseBlocksComeFasterThanTheWindowDrawsThem()
        {
            var frame = ShowMainWindow();
            frame.ShowMainFrameForm("JYPXIe5510:0");
            MainDAQForm df = MainDAQForm.OpenedDeviceList["JYPXIe5510:0"];
            // What the PXIe-5510 AI config form sets for channels 0,1, Continuous, 1 MS/s, 1000 samples.
            var task = ((SPJYPXIe5510AITask)df.AIInfo.AITask).AIRawTask;
            task.RemoveChannel(-1);
            task.AddChannel(new[] { 0, 1 });
            task.Mode = ZALLENOR.AIMode.Continuous;
            task.SampleRate = 1000000;
            task.SamplesToAcquire = 1000;
            df.AIInfo.Channels = new[] { 0, 1 };
            df.AIInfo.IsDaqReady = true;
            frame.UpdateRibbon();
            Button start = RibbonView<Button>(frame, "ribbonButton_start"), stop = RibbonView<Button>(frame, "ribbonButton_stop");
            start.PerformClick();
            Assert.True(df.AIInfo.IsDaqRunning);
            Stopwatch clock = Stopwatch.StartNew();
            long stopped = 0;
            // Like a user's click, the window's timer gets through only when the window has caught up; the second
            // timer ends a run that the click does not reach.
            using (var click = new System.Windows.Forms.Timer { Interval = 1000, Enabled = true })
            using (new System.Threading.Timer(_ => df.AIInfo.IsDaqRunning = false, null, 6000, -1))
            {
                click.Tick += (s, e) => { click.Stop(); stop.PerformClick(); stopped = clock.ElapsedMilliseconds; };
                while (stopped == 0)
                    Application.DoEvents();
            }
            Assert.True(df.AIInfo.IsDaqExit);
            df.Close();
            frame.Dispose();
            Assert.InRange(stopped, 1000, 4000);
        }

        /// <summary>
        /// Frame mode runs one finite block after another; a card takes samples / rate for each, so on the USB-61902
        /// five blocks of 100 samples at 2000 S/s take about five times 50 ms.
        /// </summary>
        [Fact]
        public void FrameModeOnACardTakesSamplesOverRateABlock()
        {
            MainDAQForm df = new MainDAQForm("JYUSB61902:0");
            df.Show();
            AITaskGlobalInfo info = df.AIInfo;
            // What the USB-61902 AI config form sets for channels 0:1, Frame, 2000 S/s, 100 samples.
            var task = ((SPJYUSB61902AITask)info.AITask).AIRawTask;
            task.RemoveChannel(-1);
            task.AddChannel(new[] { 0, 1 });
            task.Mode = JYUSB61902.AIMode.Finite;
            task.SampleRate = 2000;
            task.SamplesToAcquire = 100;
            info.Channels = new[] { 0, 1 };
            info.IsFrame = true;
            info.IsDaqReady = true;
            info.ViewDataSetEvent.Reset();
            Stopwatch clock = Stopwatch.StartNew();
            df.StartAI();
            for (int i = 0; i < 5; i++)
            {
                Assert.True(info.ViewDataSetEvent.Wait(5000));
                info.ViewDataSetEvent.Reset();
            }
            double ratio = clock.Elapsed.TotalSeconds / (5 * 100 / 2000.0);
            df.StopAI();
            info.IsFrame = false;
            df.Close();
            Assert.InRange(ratio, 0.9, 3);
        }

        [Fact]
        public void ChannelStringOutsideTheCardIsRejected()
        {
            Assert.Equal(new[] { 0, 1, 3 }, DeviceUltility.ChannelParsing("0:1,3", 4));
            Assert.ThrowsAny<System.Exception>(() => DeviceUltility.ChannelParsing("0:4", 4));
            Assert.ThrowsAny<System.Exception>(() => DeviceUltility.ChannelParsing("a", 4));
        }
    }
}
