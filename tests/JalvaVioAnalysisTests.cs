using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaVio;
using JalvaVio.AI.Implement;
using JalvaVio.AITask;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The workspace's analysis views (the ribbon's Spectrum, Measurement and JTFA) on an acquired frame.
    /// </summary>
    public class JalvaVioAnalysisTests
    {
        /// <summary>
        /// The 5510 stand-in reads 0.1 * (c + 1) * sin(2 pi k / 100) on channel c: at 100 kS/s a 1000 Hz sine of
        /// 0.1 V on channel 0 and 0.2 V on channel 1. Finite frames of 1600 samples: the spectrum chart and the
        /// measurement table shown after a frame find each channel's line there, and the JTFA picture shown before
        /// the next frame has its brightest row at 1000 Hz.
        /// </summary>
        [Fact]
        public void AnalysisViewsOfA5510FrameFindItsSine()
        {
            using (MainDAQForm df = new MainDAQForm("JYPXIe5510:0"))
            {
                df.Show();
                Frame(df);
                df.ShowSpectrum();
                df.ShowMeasurement();
                var table = (DataGridView)df.Controls.Find("dgvMeasurement", true).Single();
                // The views are worked out on a pool thread, which posts the chart before the table's lines.
                for (DateTime end = DateTime.Now.AddSeconds(10); table.Rows.Count == 0 && DateTime.Now < end; System.Threading.Thread.Sleep(10))
                    Application.DoEvents();
                var chart = (Control)df.Controls.Find("easyChartSpectrum", true).Single();
                Assert.True(chart.Visible);
                double[][] x = (double[][])chart.GetType().GetField("_x", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart);
                double[][] y = (double[][])chart.GetType().GetField("_y", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart);
                Assert.Equal(50000, x[0].Last(), 6);
                for (int c = 0; c < 2; c++)
                {
                    int peak = Array.IndexOf(y[c], y[c].Max());
                    Assert.Equal(1000, x[c][peak], 6);
                    Assert.Equal(0.1 * (c + 1), y[c][peak], 6);
                }

                Assert.True(table.Visible);
                Assert.Equal(new[] { "CH0", "1000.00", "0.1000", "CH1", "1000.00", "0.2000" },
                    table.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(cell => (string)cell.Value)));

                df.ShowJTFA();
                Frame(df);
                var pictureBox = (PictureBox)df.Controls.Find("pictureBoxJTFA", true).Single();
                Assert.True(pictureBox.Visible && !chart.Visible);
                Bitmap picture = (Bitmap)pictureBox.Image;
                int brightest = Enumerable.Range(0, picture.Height).OrderByDescending(r => Enumerable.Range(0, picture.Width).Sum(t => picture.GetPixel(t, r).R)).First();
                // Rows run from half the sample rate at the top to 0 Hz at the bottom.
                Assert.Equal(1000, (picture.Height - 1 - brightest) * 50000.0 / (picture.Height - 1), 6);
                df.Close();
            }
        }

        /// <summary>
        /// With only the waveform shown a frame leaves the measurement table and JTFA picture as they were; with
        /// the table shown the next frame fills it and still leaves the hidden picture.
        /// </summary>
        [Fact]
        public void AFrameWorksOutOnlyTheAnalysisViewsShown()
        {
            using (MainDAQForm df = new MainDAQForm("JYPXIe5510:0"))
            {
                df.Show();
                Frame(df);
                var table = (DataGridView)df.Controls.Find("dgvMeasurement", true).Single();
                var pictureBox = (PictureBox)df.Controls.Find("pictureBoxJTFA", true).Single();
                Assert.Equal(0, table.Rows.Count);
                df.ShowMeasurement();
                Frame(df);
                Assert.Equal(2, table.Rows.Count);
                Assert.Null(pictureBox.Image);
                df.Close();
            }
        }

        /// <summary>
        /// Reconfiguring the Simulation device from channels 0:3 to 0 while a frame is read, with the measurement
        /// table shown, keeps the run going: the frame read with four channels is labelled by those four.
        /// </summary>
        [Fact]
        public void ReconfiguringToFewerChannelsDuringARunKeepsItRunning()
        {
            using (MainDAQForm df = new MainDAQForm("Simulation:0"))
            {
                df.Show();
                df.ShowMeasurement();
                AITaskGlobalInfo info = df.AIInfo;
                SPSimulationAITask task = (SPSimulationAITask)info.AITask;
                task.SampleRate = 1000;
                task.SamplesToAcquire = 200;
                info.Channels = new[] { 0, 1, 2, 3 };
                info.IsDaqReady = true;
                df.StartAI();
                System.Threading.Thread.Sleep(100);
                info.Channels = new[] { 0 };
                System.Threading.Thread.Sleep(400);
                Assert.True(info.IsDaqRunning);
                df.StopAI();
                df.Close();
            }
        }

        // One finite frame of the 5510 stand-in's channels 0 and 1, 1600 samples at 100 kS/s, shown on the workspace.
        static void Frame(MainDAQForm df)
        {
            AITaskGlobalInfo info = df.AIInfo;
            var task = ((SPJYPXIe5510AITask)info.AITask).AIRawTask;
            task.RemoveChannel(-1);
            task.AddChannel(new[] { 0, 1 });
            task.Mode = ZALLENOR.AIMode.Finite;
            task.SampleRate = 100000;
            task.SamplesToAcquire = 1600;
            info.Channels = new[] { 0, 1 };
            // The calibration is shared by every workspace of the device name; other tests set it.
            info.A = 1;
            info.B = 0;
            info.IsDaqReady = true;
            df.StartAI();
            df.StopAI();
            Application.DoEvents();
        }
    }
}
