using System.Linq;
using JalvaVio;
using JalvaVio.AITask;
using JalvaVio.Device;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start jobs: the device table, the docked workspace and AI acquisition on the
    /// Simulation device.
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

        [Fact]
        public void PickedDeviceDocksAsWorkspaceWithItsAITask()
        {
            MainFrameForm.GetInstance().ShowMainFrameForm("JYPXIe5113:0");
            MainDAQForm df = MainDAQForm.OpenedDeviceList["JYPXIe5113:0"];
            Assert.Equal(DockState.Document, df.DockState);
            Assert.IsType<JalvaVio.AI.Implement.SPJYPXIe5113AITask>(AITaskGlobalInfo.GetInstance("JYPXIe5113:0").AITask);
        }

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
            info.Channels = DeviceUltility.ChannelParsing("0:3", 4);
            info.A = 2;
            info.B = 1;
            info.IsDaqReady = true;
            df.StartAI();
            Assert.True(info.ViewDataSetEvent.Wait(5000));
            df.StopAI();
            Assert.False(info.IsDaqRunning);
            Assert.True(info.IsDaqExit);
            // One row a channel; the stand-in's values in +-5 come back as 2x + 1 in [-9, 11].
            Assert.Equal(4, info.ViewData.GetLength(0));
            Assert.Equal(100, info.ViewData.GetLength(1));
            double[] values = info.ViewData.Cast<double>().ToArray();
            Assert.True(values.All(v => v >= -9 && v <= 11) && values.Any(v => v > 5));
            df.Close();
            Assert.False(MainDAQForm.OpenedDeviceList.ContainsKey("Simulation:0"));
            Assert.Null(info.AITask);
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
