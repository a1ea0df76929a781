using System;
using System.IO;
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

        [Fact]
        public void ProjectWithTwoGroupsIsWrittenAndReadBack()
        {
            string xmlPath = Path.Combine(NewFolder(), "run.xml");
            Project project = new Project(0, "run", xmlPath);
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
            FileLogger writer = new FileLogger(project, AccessMode.Write);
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

            FileLogger reader = new FileLogger(xmlPath, AccessMode.Read) { PlotCount = 3 };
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
            Directory.Delete(Path.GetDirectoryName(xmlPath), true);
        }

        [Fact]
        public void OpeningAFileThatIsNoProjectThrows()
        {
            string path = Path.Combine(NewFolder(), "notes.xml");
            File.WriteAllText(path, "these are no project");
            Assert.Throws<Exception>(() => new FileLogger(path, AccessMode.Read));
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
