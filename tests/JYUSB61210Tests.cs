using System;
using System.IO;
using System.Threading;
using JYUSB61210;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 023 on the stand-in stubs/native/USB61210Core.c.
    public class JYUSB61210Tests
    {
        // The stand-in's raw sample n of channel c (1/4 full scale sine plus c/32 full scale).
        static short Raw(int n, int c) => (short)Math.Round(8192.0 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + 1024.0 * c, MidpointRounding.AwayFromZero);

        [Fact]
        public void FiniteAIScalesTenVoltRange()
        {
            var task = new JYUSB61210AITask(0);
            task.AddChannel(new[] { 0, 3 }, -10, 10);
            task.SamplesToAcquire = 200;
            task.Start();
            var buf = new double[200, 2];
            task.ReadData(ref buf, 200, 5000);
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            for (int n = 0; n < 200; n++)
            {
                Assert.Equal(Raw(n, 0) / 32768.0 * 10, buf[n, 0], 9);
                Assert.Equal(Raw(n, 3) / 32768.0 * 10, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks), the next block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = new JYUSB61210AITask(0);
            task.AddChannel(2, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 2500;
            var buf = BackToBackBlocks.SecondBlock(task, 2500, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 2500, 5000), () => task.Stop());
            Assert.Equal(Raw(2499, 2) / 32768.0 * 10, buf[2499, 0], 9);
        }

        [Fact]
        public void ContinuousAIScalesTwoVoltRange()
        {
            var task = new JYUSB61210AITask(0);
            task.AddChannel(1, -2, 2);
            task.Mode = VALDERIX.AIMode.Continuous;
            task.SampleRate = 2000;
            task.Start();
            try
            {
                var buf = new double[300];
                task.ReadData(ref buf, 300, 5000);
                for (int n = 0; n < 300; n++)
                {
                    Assert.Equal(Raw(n, 1) / 32768.0 * 2, buf[n], 9);
                }
            }
            finally
            {
                task.Stop();
            }
        }

        [Fact]
        public void RecordWritesTheSamplesToFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "JYUSB61210Record.bin");
            File.Delete(path);
            var task = new JYUSB61210AITask(0);
            task.AddChannel(new[] { 0, 2 }, -10, 10);
            task.Mode = VALDERIX.AIMode.Record;
            task.Record.FilePath = path;
            task.Record.Length = 0.1;
            task.Start();
            bool done = false;
            for (int i = 0; i < 500 && !(done && new FileInfo(path).Length >= 512); i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out double length, out done);
            }
            task.Stop();
            byte[] file = File.ReadAllBytes(path);
            Assert.Equal(512, file.Length);
            for (int n = 0; n < 128; n++)
            {
                Assert.Equal(Raw(n, 0), BitConverter.ToInt16(file, n * 4));
                Assert.Equal(Raw(n, 2), BitConverter.ToInt16(file, n * 4 + 2));
            }
        }

        /// <summary>
        /// A record stopped before its length writes what it fetched (500 samples a fetch, 512 a block), so it ends in a
        /// part short of a block, written padded to whole sectors as the file is unbuffered: the file holds exactly the
        /// recorded samples.
        /// </summary>
        [Fact]
        public void RecordStoppedBeforeItsLengthHoldsExactlyTheRecordedSamples()
        {
            string path = Path.Combine(Path.GetTempPath(), "JYUSB61210RecordStopped.bin");
            var task = new JYUSB61210AITask(0);
            task.AddChannel(1, -10, 10);
            task.Mode = VALDERIX.AIMode.Record;
            task.SampleRate = 10000;
            task.Record.FilePath = path;
            task.Record.Length = 10;
            task.Start();
            Thread.Sleep(300);
            task.Stop();
            task.GetRecordStatus(out double length, out bool done);
            byte[] file = File.ReadAllBytes(path);
            File.Delete(path);
            Assert.NotEqual(0, file.Length % 1024);
            Assert.Equal((int)Math.Round(length * 10000) * 2, file.Length);
            Assert.Equal(Raw(file.Length / 2 - 1, 1), BitConverter.ToInt16(file, file.Length - 2));
        }

        // Records 0.1 s of the given channels to path and returns the file (the task is stopped).
        static byte[] Record(JYUSB61210AITask task, string path)
        {
            task.Start();
            bool done = false;
            for (int i = 0; i < 500 && !(done && new FileInfo(path).Length > 0); i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out double length, out done);
            }
            task.Stop();
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// A second record of the same task over a larger file: the file holds just the new 0.1 s
        /// (no old bytes after it), and the second record is as long as the first.
        /// </summary>
        [Fact]
        public void RecordAgainOverALargerFileKeepsOnlyTheNewRecord()
        {
            string path = Path.Combine(Path.GetTempPath(), "JYUSB61210Record.bin");
            File.WriteAllBytes(path, new byte[4096]);
            var task = new JYUSB61210AITask(0);
            task.AddChannel(new[] { 0, 2 }, -10, 10);
            task.Mode = VALDERIX.AIMode.Record;
            task.Record.FilePath = path;
            task.Record.Length = 0.1;
            Assert.Equal(512, Record(task, path).Length);
            Assert.Equal(512, Record(task, path).Length);
        }

        /// <summary>
        /// A record of three channels writes whole rows, each of one sample of every channel.
        /// </summary>
        [Fact]
        public void ThreeChannelRecordWritesWholeRows()
        {
            string path = Path.Combine(Path.GetTempPath(), "JYUSB61210Record3.bin");
            File.Delete(path);
            int[] channels = { 0, 1, 3 };
            var task = new JYUSB61210AITask(0);
            task.AddChannel(channels, -10, 10);
            task.Mode = VALDERIX.AIMode.Record;
            task.Record.FilePath = path;
            task.Record.Length = 0.1;
            byte[] file = Record(task, path);
            Assert.Equal(0, file.Length % 6);
            Assert.True(file.Length >= 600);
            for (int n = 0; n < file.Length / 6; n++)
                for (int c = 0; c < 3; c++)
                    Assert.Equal(Raw(n, channels[c]), BitConverter.ToInt16(file, n * 6 + c * 2));
        }

        [Fact]
        public void SinglePointAIReadsEveryChannel()
        {
            var task = new JYUSB61210AITask(0);
            task.AddChannel(new[] { 1, 3 }, -2, 2);
            task.Mode = VALDERIX.AIMode.Single;
            var buf = new double[2];
            task.ReadSinglePoint(ref buf);
            Assert.Equal(Raw(0, 1) / 32768.0 * 2, buf[0], 9);
            Assert.Equal(Raw(0, 3) / 32768.0 * 2, buf[1], 9);
        }

        [Fact]
        public void AIRefusesBadChannelsAndTooFastRates()
        {
            var task = new JYUSB61210AITask(0);
            Assert.Throws<JYDriverException>(() => task.AddChannel(4, -10, 10));
            Assert.Throws<JYDriverException>(() => task.AddChannel(0, -12, 12));
            // the four channels share the 2 MHz converter
            task.AddChannel(-1, -10, 10);
            task.SampleRate = 1e6;
            Assert.Throws<JYDriverException>(() => task.Start());
        }

        [Fact]
        public void DIReadsBackWhatDOWrote()
        {
            var doTask = new JYUSB61210DOTask(0);
            doTask.AddChannel(new[] { 0, 2, 3 });
            doTask.WriteSinglePoint(new[] { true, true, false });
            var diTask = new JYUSB61210DITask(0);
            diTask.AddChannel(new[] { 3, 2, 0 });
            var buf = new bool[3];
            diTask.ReadSinglePoint(ref buf);
            Assert.Equal(new[] { false, true, true }, buf);
            doTask.RemoveChannel(new[] { 0, 3 });
            doTask.WriteSinglePoint(new[] { false });
            diTask.ReadSinglePoint(ref buf);
            Assert.Equal(new[] { false, false, true }, buf);
        }
    }
}
