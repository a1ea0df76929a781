using System;
using System.Runtime.InteropServices;
using System.Threading;
using JYPXI62022;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 017 on the stand-in stubs/native/PXI62022Core.c.
    public class JYPXI62022Tests
    {
        // The stand-in's raw sample n of channel c (1/4 full scale sine plus c/32 full scale).
        static short Raw(int n, int c) => (short)Math.Round(8192.0 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + 1024.0 * c, MidpointRounding.AwayFromZero);

        [Fact]
        public void FiniteAIScalesEachChannelByItsRange()
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(3, -10, 10);
            task.AddChannel(5, -2.5, 2.5);
            task.SamplesToAcquire = 200;
            task.Start();
            var buf = new double[200, 2];
            task.ReadData(ref buf, 200, 5000);
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            for (int n = 0; n < 200; n++)
            {
                Assert.Equal(Raw(n, 3) / 32768.0 * 10, buf[n, 0], 9);
                Assert.Equal(Raw(n, 5) / 32768.0 * 2.5, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks), the next block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(2, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 2500;
            var buf = BackToBackBlocks.SecondBlock(task, 2500, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 2500, 5000), () => task.Stop());
            Assert.Equal(Raw(2499, 2) / 32768.0 * 10, buf[2499, 0], 9);
        }

        /// <summary>
        /// Retrigger with a fixed count: each record of 101 samples lies one rounded record length (block of 2, so
        /// 102 scans) after the last in the interleaved buffer; at 1 kHz the records come in one per poll, at
        /// 250 kHz several between two polls. The run is done with the stop, whether it comes with the last record or
        /// (late stop) on a poll after it that brings no new record.
        /// </summary>
        [Theory]
        [InlineData(1000, 3, false)]
        [InlineData(250000, 20, false)]
        [InlineData(1000, 3, true)]
        public void RetriggerReadsEveryRecordFromItsPlace(double rate, int records, bool lateStop)
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(new[] { 1, 4 }, -10, 10);
            task.SampleRate = rate;
            task.SamplesToAcquire = 101;
            task.Trigger.Type = AITriggerType.SoftWare;
            task.Trigger.ReTriggerCount = records;
            stub_late_stop(lateStop ? 1 : 0);
            task.Start();
            var buf = new double[101 * records, 2];
            task.ReadData(ref buf, 101 * records, 5000);
            var done = task.WaitUntilDone(2000);
            stub_late_stop(0);
            task.Stop();
            Assert.True(done);
            for (int n = 0; n < 101 * records; n++)
            {
                Assert.Equal(Raw(n / 101 * 102 + n % 101, 1) / 32768.0 * 10, buf[n, 0], 9);
                Assert.Equal(Raw(n / 101 * 102 + n % 101, 4) / 32768.0 * 10, buf[n, 1], 9);
            }
        }

        [DllImport("PXI62022Core.dll")]
        static extern void stub_fail_polls(short code);

        [DllImport("PXI62022Core.dll")]
        static extern void stub_late_stop(int on);

        /// <summary>
        /// A poll that fails (the single-buffer check of a finite run, the half-ready check of a continuous one) while
        /// a reader waits ends the run, and the reader gets the error.
        /// </summary>
        [Theory]
        [InlineData(AIMode.Finite)]
        [InlineData(AIMode.Continuous)]
        public void AFailedPollIsReportedToTheWaitingReader(AIMode mode)
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(0, -10, 10);
            task.Mode = mode;
            task.SampleRate = 1000;
            task.SamplesToAcquire = 700;
            task.Start();
            var fail = new Timer(_ => stub_fail_polls(-1), null, 200, Timeout.Infinite);
            try
            {
                var buf = new double[700, 1];
                var e = Assert.Throws<JYDriverException>(() => task.ReadData(ref buf, 700, 5000));
                Assert.Equal((int)JYDriverExceptionPublic.InterError, e.ErrorCode);
            }
            finally
            {
                fail.Dispose();
                stub_fail_polls(0);
                task.Stop();
            }
        }

        [Fact]
        public void ContinuousAIDeliversConsecutiveSamples()
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(new[] { 0, 1 }, -10, 10);
            task.Mode = AIMode.Continuous;
            task.SampleRate = 10000;
            task.Start();
            try
            {
                var buf = new double[1500, 2];
                task.ReadData(ref buf, 1500, 5000);
                for (int n = 0; n < 1500; n++)
                {
                    Assert.Equal(Raw(n, 1) / 32768.0 * 10, buf[n, 1], 9);
                }
                // the card is held while the task runs
                var other = new JYPXI62022AITask(0);
                other.AddChannel(2, -10, 10);
                Assert.Throws<JYDriverException>(() => other.Start());
            }
            finally
            {
                task.Stop();
            }
        }

        [Fact]
        public void SinglePointAIReadsEveryChannel()
        {
            var task = new JYPXI62022AITask(0);
            task.AddChannel(new[] { 2, 7 }, -2.5, 2.5);
            task.Mode = AIMode.SinglePoint;
            var buf = new double[2];
            task.ReadSinglePoint(ref buf);
            Assert.Equal(Raw(0, 2) / 32768.0 * 2.5, buf[0], 9);
            Assert.Equal(Raw(0, 7) / 32768.0 * 2.5, buf[1], 9);
        }

        [Fact]
        public void AIRefusesRangesBeyondTenVolts()
        {
            var task = new JYPXI62022AITask(0);
            Assert.Throws<JYDriverException>(() => task.AddChannel(0, -12, 12));
            Assert.Throws<JYDriverException>(() => task.AddChannel(16, -10, 10));
        }

        [Fact]
        public void DIReadsBackWhatDOWrote()
        {
            var doTask = new JYPXI62022DOTask(0);
            doTask.AddChannel(0, new[] { 0, 1, 3 });
            doTask.WriteSinglePoint(new[] { true, false, true });
            var diTask = new JYPXI62022DITask(0);
            diTask.AddChannel(0, new[] { 3, 1, 0 });
            var buf = new bool[3];
            diTask.ReadSinglePoint(ref buf);
            Assert.Equal(new[] { true, false, true }, buf);
            Assert.Throws<JYDriverException>(() => diTask.AddChannel(0, new[] { 4 }));
        }

        [Fact]
        public void CounterCountsFromItsInitialValue()
        {
            var ciTask = new JYPXI62022CITask(0, 1);
            ciTask.Counter.InitialCount = 500;
            uint count = 0;
            Assert.Throws<JYDriverException>(() => ciTask.ReadCounter(ref count));
            ciTask.Start();
            ciTask.ReadCounter(ref count);
            Assert.Equal(1500u, count);
            ciTask.ReadCounter(ref count);
            Assert.Equal(2500u, count);
            ciTask.Stop();
        }

        [Fact]
        public void MeasureReadsThePeriodInSeconds()
        {
            var ciTask = new JYPXI62022CITask(0, 0) { Mode = CIMode.Measure };
            ciTask.Measure.Type = MeasureType.SinglePeriodMSR;
            double period = 0;
            ciTask.ReadMeasure(ref period);
            Assert.Equal(80000 / 80e6, period, 12);
        }

        [Fact]
        public void PulseOutputHoldsItsTimerUntilStopped()
        {
            // a continuous train: a single pulse frees its timer by itself once it is done
            var coTask = new JYPXI62022COTask(0, 0) { Mode = COMode.ContGatedPulseGen };
            coTask.Start();
            // a refused counter must not free the timer the pulse output holds
            Assert.Throws<JYDriverException>(() => new JYPXI62022CITask(0, 0).Start());
            Assert.Throws<JYDriverException>(() => new JYPXI62022CITask(0, 0).Start());
            coTask.Stop();
            var ciTask = new JYPXI62022CITask(0, 0);
            ciTask.Start();
            ciTask.Stop();
        }

        [Fact]
        public void ARefusedStartOrReadFreesWhatItReserved()
        {
            var coTask = new JYPXI62022COTask(0, 0) { Mode = COMode.ContGatedPulseGen };
            coTask.Pulse.Type = COPulseType.HighLowTime;
            coTask.Pulse.Time.High = 0.001;
            coTask.Pulse.Time.Low = 0;
            Assert.Throws<JYDriverException>(() => coTask.Start());
            var ciTask = new JYPXI62022CITask(0, 0);
            ciTask.Start();
            ciTask.Stop();
            var diTask = new JYPXI62022DITask(0);
            diTask.AddChannel(0, new[] { 0, 1, 3 });
            var shortBuf = new bool[2];
            Assert.Throws<JYDriverException>(() => diTask.ReadSinglePoint(ref shortBuf));
            var buf = new bool[3];
            diTask.ReadSinglePoint(ref buf);
        }

        [Fact]
        public void ASinglePulseFreesItsTimerOnceDone()
        {
            var coTask = new JYPXI62022COTask(0, 1);
            coTask.Start();
            var ciTask = new JYPXI62022CITask(0, 1);
            Assert.True(SpinWait.SpinUntil(() => { try { ciTask.Start(); return true; } catch (JYDriverException) { return false; } }, 2000));
            ciTask.Stop();
        }
    }
}
