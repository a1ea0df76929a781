using System;
using System.IO;
using System.Threading;
using SeldaTec.JY.DataLogger.Controls;
using SeldaTec.JY.DataLogger.FileIO;
using Xunit;

namespace Tests
{
    public class SeldaTecJYDataLoggerTests
    {
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "datalogger_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static double Sample(int group, int channel, int index)
        {
            return 100 * group + 10 * channel + index * 0.001;
        }

        /// <summary>
        /// Groups AI and BI of two channels each; one frame of 10 samples is written to AI, none to BI.
        /// </summary>
        private static FileLogger LoggerWithAnEmptyGroup(string folder)
        {
            Project project = new Project(0, "run", folder);
            foreach (string name in new[] { "AI", "BI" })
            {
                Group group = new Group { Name = name, SampleRate = 1000, FrameLength = 10 };
                group.Channels.Add(new Channel { Name = "CH0" });
                group.Channels.Add(new Channel { Name = "CH1" });
                project.Groups.Add(group);
            }
            FileLogger writer = new FileLogger(project, AccessMode.Write);
            double[,] data = new double[2, 10];
            for (int i = 0; i < 10; i++)
                data[1, i] = Sample(0, 1, i);
            writer.WriteData("AI", data);
            writer.Close();
            return new FileLogger(project.Path, AccessMode.Read) { PlotCount = 1 };
        }

        /// <summary>
        /// A project model with two groups is written by PrjModelFile, a logger opened on it appends three frames a
        /// group, and a logger opened for reading gives back every sample of every channel at each group's rate.
        /// </summary>
        [Fact]
        public void ProjectWithTwoGroupsIsWrittenAndReadBack()
        {
            string folder = NewFolder();
            Project project = new Project(0, "run", folder);
            int[] channelCounts = { 2, 3 };
            for (int g = 0; g < 2; g++)
            {
                Group group = new Group { Name = "group" + g, SampleRate = 1000 * (g + 1), FrameLength = 50 };
                for (int c = 0; c < channelCounts[g]; c++)
                {
                    group.Channels.Add(new Channel { Name = "ch" + c });
                }
                project.Groups.Add(group);
            }
            new PrjModelFile(project.Name).WritePrjModelFile(project);

            FileLogger writer = new FileLogger(project.Path, AccessMode.Write);
            for (int frame = 0; frame < 3; frame++)
            {
                for (int g = 0; g < 2; g++)
                {
                    double[,] data = new double[channelCounts[g], 50];
                    for (int c = 0; c < channelCounts[g]; c++)
                        for (int i = 0; i < 50; i++)
                            data[c, i] = Sample(g, c, frame * 50 + i);
                    writer.WriteData("group" + g, data);
                }
            }
            writer.Close();

            FileLogger reader = new FileLogger(Path.Combine(folder, "run.xml"), AccessMode.Read) { PlotCount = 3 };
            Assert.Equal("ch2", reader.Project.Groups[1].Channels[2].Name);
            Assert.Same(reader.Project.Groups[1], reader.Project.Groups[1].Channels[2].Parent);
            for (int g = 0; g < 2; g++)
            {
                ChartData chart = reader.ReadData("group" + g, "0:" + (channelCounts[g] - 1));
                Assert.Equal(1.0 / (1000 * (g + 1)), chart.dx);
                Assert.Equal(new[] { channelCounts[g], 150 }, new[] { chart.Y.GetLength(0), chart.Y.GetLength(1) });
                for (int c = 0; c < channelCounts[g]; c++)
                    for (int i = 0; i < 150; i++)
                        Assert.Equal(Sample(g, c, i), chart.Y[c, i]);
            }
            reader.Close();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A channel selection outside the group's channels, or one that is no index, is refused with "无效字符串".
        /// </summary>
        [Theory]
        [InlineData("2")]
        [InlineData("0:2")]
        [InlineData("a")]
        public void ReadingAChannelSelectionOutsideTheGroupThrows(string selection)
        {
            string folder = NewFolder();
            Project project = new Project(0, "run", folder);
            Group group = new Group { Name = "AI", SampleRate = 1000, FrameLength = 10 };
            group.Channels.Add(new Channel { Name = "CH0" });
            group.Channels.Add(new Channel { Name = "CH1" });
            project.Groups.Add(group);
            FileLogger writer = new FileLogger(project, AccessMode.Write);
            writer.WriteData("AI", new double[2, 10]);
            writer.Close();

            FileLogger reader = new FileLogger(project.Path, AccessMode.Read) { PlotCount = 1 };
            Assert.Equal("无效字符串", Assert.Throws<Exception>(() => reader.ReadData("AI", selection)).Message);
            reader.Close();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The factory's worker loads a chart made after it started, within a few update intervals: the Y channel gets
        /// the file's samples and its "TimeData" X channel the time axis.
        /// </summary>
        [Fact]
        public void GraphFactoryWorkerLoadsItsChartsAfterStarting()
        {
            string folder = NewFolder();
            FileLogger reader = LoggerWithAnEmptyGroup(folder);
            GraphFactory factory = new GraphFactory();
            JYChart chart = factory.CreateNewGraph();
            chart.XDataInfo.Add(new ChannelData { ChannelInfo = new Channel { Name = "TimeData" } });
            chart.YDataInfo.Add(new ChannelData { ChannelInfo = reader.Project.Groups[0].Channels[1], FileHandle = reader });
            for (int n = 0; n < 50 && chart.XDataInfo[0].Data == null; n++)
                Thread.Sleep(100);
            factory.RemoveAllGraphs();
            Assert.Equal(Sample(0, 1, 9), chart.YDataInfo[0].Data?[9]);
            Assert.Equal(0.003, chart.XDataInfo[0].Data[3], 9);
            reader.Close();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// An X channel whose group has recorded nothing reads as null: its data stays as it was and the Y channel is
        /// still loaded.
        /// </summary>
        [Fact]
        public void RefreshKeepsTheXDataOfAnEmptyGroup()
        {
            string folder = NewFolder();
            FileLogger reader = LoggerWithAnEmptyGroup(folder);
            GraphFactory factory = new GraphFactory();
            JYChart chart = factory.CreateNewGraph();
            double[] x = new double[10];
            chart.XDataInfo.Add(new ChannelData { ChannelInfo = reader.Project.Groups[1].Channels[0], FileHandle = reader, Data = x });
            chart.YDataInfo.Add(new ChannelData { ChannelInfo = reader.Project.Groups[0].Channels[1], FileHandle = reader });
            Exception error = Record.Exception(() => factory.Refresh());
            factory.RemoveAllGraphs();
            Assert.Null(error);
            Assert.Same(x, chart.XDataInfo[0].Data);
            Assert.Equal(Sample(0, 1, 9), chart.YDataInfo[0].Data[9]);
            reader.Close();
            Directory.Delete(folder, true);
        }
    }
}
