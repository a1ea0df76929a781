using System.Diagnostics;
using System.Linq;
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
            Assert.InRange(ratio, 0.9, 2);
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
