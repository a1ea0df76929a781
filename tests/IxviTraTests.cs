using System;
using IxviTra;
using Xunit;
using AIMode = VALDERIX.AIMode;
using AITriggerType = DradeNor.AITriggerType;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 019 on the stand-in stubs/native/WD-Dask64.c.
    public class IxviTraTests
    {
        // The stand-in's raw sample n of channel c (1/4 full scale sine plus c/32 full scale).
        static short Raw(int n, int c) => (short)Math.Round(8192.0 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + 1024.0 * c, MidpointRounding.AwayFromZero);

        [Fact]
        public void FiniteAIScalesEachChannelByItsRange()
        {
            var task = new IxviTraAITask(0);
            task.AddChannel(1, -10, 10);
            task.AddChannel(3, -1, 1);
            task.SampleRate = 1e6;
            task.SamplesToAcquire = 1000;
            task.Start();
            var buf = new double[1000, 2];
            task.ReadData(ref buf, 1000, 5000);
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            for (int n = 0; n < 1000; n++)
            {
                Assert.Equal(Raw(n, 1) / 32768.0 * 10, buf[n, 0], 9);
                Assert.Equal(Raw(n, 3) / 32768.0 * 1, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks), the next block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = new IxviTraAITask(0);
            task.AddChannel(0, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 5000;
            var buf = BackToBackBlocks.SecondBlock(task, 5000, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 5000), () => task.Stop());
            Assert.Equal(Raw(4999, 0) / 32768.0 * 10, buf[4999, 0], 9);
        }

        /// <summary>
        /// The program's device scan opens the PCIe-69814 (another WD card, another timebase) after this card; a block
        /// still takes samples / rate.
        /// </summary>
        [Fact]
        public void FiniteBlockTakesSamplesOverRateAfterTheScanOpensThe69814()
        {
            var task = new IxviTraAITask(0);
            new JYPCIe69814.JYPCIe69814AITask(0);
            task.AddChannel(0, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 5000;
            var buf = new double[5000, 1];
            var clock = System.Diagnostics.Stopwatch.StartNew();
            task.Start();
            task.ReadData(ref buf, 5000);
            task.Stop();
            Assert.InRange(clock.Elapsed.TotalSeconds, 0.45, 0.75);
            // The driver's own Stop of the finite run may still be under way: it is waited for (as in BackToBackBlocks),
            // so it clears no run of the next test's task on the card.
            (task.GetType().GetField("_pendingStop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(task) as IAsyncResult)?.AsyncWaitHandle.WaitOne();
        }

        /// <summary>
        /// A retriggered run of 3 shots on two channels returns their samples in order (1024 a shot, so the run is
        /// no whole number of the stand-in wave's 100-sample periods).
        /// </summary>
        [Fact]
        public void RetriggeredFiniteAIOnTwoChannelsReturnsEveryShot()
        {
            var task = new IxviTraAITask(0);
            task.AddChannel(0, -10, 10);
            task.AddChannel(1, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1024;
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = 3;
            task.Start();
            var buf = new double[3072, 2];
            task.ReadData(ref buf, 3072, 5000);
            task.Stop();
            for (int n = 0; n < 3072; n++)
            {
                Assert.Equal(Raw(n, 0) / 32768.0 * 10, buf[n, 0], 9);
                Assert.Equal(Raw(n, 1) / 32768.0 * 10, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Endless retriggered shots of 0.3 s at 10 triggers a second: a shot is longer than the 0.2 s a buffer half
        /// packs, so each half holds one shot.
        /// </summary>
        [Fact]
        public void EndlessRetriggerOfShotsLongerThanTheBufferTimeReturnsItsShots()
        {
            var task = new IxviTraAITask(0);
            task.AddChannel(0, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 3000;
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = -1;
            task.Trigger.ReTriggerFrequency = 10;
            task.Start();
            var buf = new double[6000, 1];
            task.ReadData(ref buf, 6000, 5000);
            task.Stop();
            for (int n = 0; n < 6000; n++)
                Assert.Equal(Raw(n, 0) / 32768.0 * 10, buf[n, 0], 9);
        }

        /// <summary>
        /// Record on three channels: every preview block starts at channel 0, so each column keeps its channel; stopped
        /// before its 2 s, the file holds exactly the recorded samples.
        /// </summary>
        [Fact]
        public void RecordPreviewOnThreeChannelsKeepsEachChannelInItsColumn()
        {
            var task = new IxviTraAITask(0);
            task.Mode = AIMode.Record;
            task.AddChannel(new[] { 0, 1, 2 }, -10, 10);
            task.SampleRate = 1e5;
            task.Record.FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ixvitra_record_" + Guid.NewGuid() + ".bin");
            task.Record.Length = 2;
            task.Start();
            var buf = new double[4096, 3];
            for (int k = 0; k < 4; k++)
            {
                // a new preview block comes every 0.16 s: the read finds it there and does not queue its wait
                System.Threading.Thread.Sleep(300);
                task.GetRecordPreviewData(ref buf, 4096, 5000);
                for (int n = 0; n < 4096; n += 97)
                {
                    Assert.Equal(1024 / 32768.0 * 10, buf[n, 1] - buf[n, 0], 9);
                    Assert.Equal(1024 / 32768.0 * 10, buf[n, 2] - buf[n, 1], 9);
                }
            }
            task.Stop();
            task.GetRecordStatus(out double length, out bool done);
            Assert.Equal((long)Math.Round(length * 1e5) * 3 * 2, new System.IO.FileInfo(task.Record.FilePath).Length);
            System.IO.File.Delete(task.Record.FilePath);
        }

        [Fact]
        public void SquareWaveIsMeasured()
        {
            // 10 kHz at 1 MS/s, high for 30 of every 100 samples
            var wave = new double[1000];
            for (int n = 0; n < wave.Length; n++)
            {
                wave[n] = n % 100 < 30 ? 2.5 : -0.5;
            }
            SquareWaveResult result = new IxviTraAITask(0).MeasureSquareWave(wave, 1e6);
            Assert.Equal(2.5, result.Max);
            Assert.Equal(-0.5, result.Min);
            Assert.Equal(1e4, result.Frequency, 6);
            Assert.Equal(0.3, result.PositiveDutyCycle, 9);
        }

        [Fact]
        public void AIRefusesFiftyOhmsOnTheTenVoltRangeAndAnEmptyTask()
        {
            var task = new IxviTraAITask(0);
            Assert.Throws<JYDriverException>(() => task.AddChannel(0, -10, 10, AIImpedance.Impedance50));
            Assert.Throws<JYDriverException>(() => task.Start());
            task.AddChannel(0, -1, 1, AIImpedance.Impedance50);
        }
    }
}
