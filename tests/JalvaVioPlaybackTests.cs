/*
 * Runs a short Simulation acquisition saved to a temporary folder, then opens the saved file in
 * the playback panel and checks that the plotted channels end with the last frame seen live. A
 * second test opens a file that is not a project and expects an error box and no new tree node.
 * Both tests use the one panel that GetInstance returns, and the class fixture disposes it after
 * the last test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalvaVio;
using JalvaVio.AITask;
using Xunit;

namespace Tests
{
    public class JalvaVioPlaybackTests : IClassFixture<JalvaVioPlaybackTests.PlaybackPanel>
    {
        // The program's one playback panel is disposed after these tests: a form left to the
        // finalizer when the domain unloads would reach for the display after it has gone.
        public class PlaybackPanel : IDisposable
        {
            public void Dispose()
            {
                PlayBackTreeView.GetInstance().ChartView.Dispose();
                PlayBackTreeView.GetInstance().Dispose();
            }
        }

        [Fact]
        public void SavedAcquisitionIsPlayedBackForTheCheckedChannels()
        {
            string folder = Path.Combine(Path.GetTempPath(), "playback_" + Guid.NewGuid().ToString("N"));
            MainDAQForm df = new MainDAQForm("Simulation:0");
            // Reading Handle creates the window handle without showing the form.
            IntPtr handle = df.Handle;
            SPSimulationAITask task = (SPSimulationAITask)df.AIInfo.AITask;
            task.SampleRate = 1000;
            task.SamplesToAcquire = 100;
            df.AIInfo.Channels = new[] { 0, 1, 2 };
            df.AIInfo.IsDaqReady = true;
            df.SetDataSave(true, false, folder);
            // Cleared so the wait below counts only frames from this run.
            df.AIInfo.ViewData = null;
            df.StartAI();
            // Stopped once a second frame is shown, so at least two frames are saved.
            double[,] firstFrame = null;
            // firstFrame latches the first non-null ViewData, and the wait ends once ViewData
            // holds a different array, or after 10 s.
            SpinWait.SpinUntil(() => (firstFrame = firstFrame ?? df.AIInfo.ViewData) != null && df.AIInfo.ViewData != firstFrame, 10000);
            df.StopAI();
            double[,] lastFrame = df.AIInfo.ViewData;

            PlayBackTreeView view = PlayBackTreeView.GetInstance();
            // Single fails unless exactly one xml file was saved under the folder.
            view.OpenWaveFile(Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories).Single());
            // The first project's first group holds the channel nodes; checking nodes 0 and 2
            // should plot CH0 and CH2.
            TreeNode group = view.treeViewNode.Nodes[0].Nodes[0];
            group.Nodes[0].Checked = true;
            group.Nodes[2].Checked = true;
            view.PlotCheckedChannels();

            Assert.Equal(new[] { "CH0", "CH2" }, view.Chart.YDataInfo.Select(x => x.ChannelInfo.Name));
            for (int c = 0; c < 2; c++)
            {
                double[] data = view.Chart.YDataInfo[c].Data;
                // Played data is a whole number of 100-sample frames, at least two of them.
                Assert.True(data.Length >= 200 && data.Length % 100 == 0);
                for (int i = 0; i < 100; i++)
                    Assert.Equal(lastFrame[2 * c, i], data[data.Length - 100 + i]);
            }
            view.CloseWaveFile();
            df.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OpeningAFileThatIsNoProjectIsReportedAndListsNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), "playback_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "these are no project");
            string shown = null;
            // This timer ticks on this thread's message loop, so it can fire while OpenWaveFile is
            // still running. It records the form titled Error and closes it.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error");
                shown = box?.Text;
                box?.Close();
            };
            closer.Start();
            PlayBackTreeView view = PlayBackTreeView.GetInstance();
            // Counted before opening, so the check below shows that the bad file added no project.
            int projects = view.treeViewNode.Nodes.Count;
            view.OpenWaveFile(path);
            closer.Stop();
            closer.Dispose();

            Assert.Equal("Error", shown);
            Assert.Equal(projects, view.treeViewNode.Nodes.Count);
            File.Delete(path);
        }
    }
}
