using System;
using System.IO;
using System.Threading;
using JYPCIe69814;
using Xunit;
using JYDriverExceptionPublic = VALDERIX.JYDriverExceptionPublic;

namespace Tests
{
    // Jobs of 014 on the stand-in stubs/native/WD-Dask64.c: AI finite, continuous and record to file.
    public class JYPCIe69814Tests
    {
        // The stand-in's raw sample n of channel c (1/4 full scale sine plus c/32 full scale).
        static short Raw(int n, int c) => (short)Math.Round(8192.0 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + 1024.0 * c, MidpointRounding.AwayFromZero);

        static JYPCIe69814AITask NewAITask(AIMode mode, double rangeHigh, params int[] channels)
        {
            var task = new JYPCIe69814AITask(0);
            task.AddChannel(channels, -rangeHigh, rangeHigh);
            task.Mode = mode;
            task.SampleRate = 1e6;
            return task;
        }

        [Fact]
        public void FiniteAIScalesEachChannelByItsRange()
        {
            var task = NewAITask(AIMode.Finite, 5, 1, 3);
            task.SamplesToAcquire = 1000;
            task.Start();
            var buf = new double[1000, 2];
            task.ReadData(ref buf, 1000, 5000);
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            for (int n = 0; n < 1000; n++)
            {
                Assert.Equal(Raw(n, 1) / 32768.0 * 5, buf[n, 0], 9);
                Assert.Equal(Raw(n, 3) / 32768.0 * 5, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks), the next block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = NewAITask(AIMode.Finite, 10, 2);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 5000;
            var buf = BackToBackBlocks.SecondBlock(task, 5000, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 5000, 5000), () => task.Stop());
            Assert.Equal(Raw(4999, 2) / 32768.0 * 10, buf[4999, 0], 9);
        }

        /// <summary>
        /// A retriggered run of 3 shots returns their samples in order (1024 a shot, so the run is no whole number
        /// of the stand-in wave's 100-sample periods).
        /// </summary>
        [Fact]
        public void RetriggeredFiniteAIReturnsEveryShot()
        {
            var task = NewAITask(AIMode.Finite, 10, 2);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1024;
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = 3;
            task.Start();
            var buf = new double[3072, 1];
            task.ReadData(ref buf, 3072, 5000);
            task.Stop();
            for (int n = 0; n < 3072; n++)
            {
                Assert.Equal(Raw(n, 2) / 32768.0 * 10, buf[n, 0], 9);
            }
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewAITask(AIMode.Continuous, 0.5, 2);
            task.Start();
            var buf = new double[3000, 1];
            task.ReadData(ref buf, 3000, 5000);
            task.ReadData(ref buf, 3000, 5000);
            task.Stop();
            Assert.Equal(Raw(3000, 2) / 32768.0 * 0.5, buf[0, 0], 9);
            Assert.Equal(Raw(5999, 2) / 32768.0 * 0.5, buf[2999, 0], 9);
        }

        [Fact]
        public void RecordWritesRawSamplesToFile()
        {
            var task = NewAITask(AIMode.Record, 10, 0, 3);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "jypcie69814_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.1;
            task.Start();
            double length = 0;
            bool done = false;
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            Assert.True(done);
            Assert.Equal((int)Math.Round(length * 1e6) * 2 * 2, file.Length);
            for (int n = 0; n < file.Length / 4; n += 997)
            {
                Assert.Equal(Raw(n, 0), BitConverter.ToInt16(file, n * 4));
                Assert.Equal(Raw(n, 3), BitConverter.ToInt16(file, n * 4 + 2));
            }
        }

        [Theory]
        [InlineData(4, 10, AIImpedance.ImpedanceHigh)]   // the card has channels 0..3
        [InlineData(0, 10, AIImpedance.Impedance50)]     // ±10 V takes no 50 Ω input
        public void ChannelTheCardCannotTakeIsRefused(int channel, double rangeHigh, AIImpedance impedance)
        {
            var task = new JYPCIe69814AITask(0);
            var e = Assert.Throws<JYDriverException>(() => task.AddChannel(channel, -rangeHigh, rangeHigh, impedance));
            Assert.Equal((int)JYDriverExceptionPublic.ErrorParam, e.ErrorCode);
            Assert.Empty(task.Channels);
        }

        [Fact]
        public void StartWithoutChannelsIsRefused()
        {
            var task = new JYPCIe69814AITask(0);
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(JYDriverExceptionPublic.CannotCall, e.ExceptionName);
        }
    }
}
