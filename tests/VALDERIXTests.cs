/*
 * Checks the JY5113 card's tasks against Wave, the expected signal as a fraction of full scale.
 * Analog reads are expected as Wave × the channel's range. Record files hold raw Int16 codes,
 * Round(Wave × 32767), interleaved by scan, and previews are those codes scaled back by the range.
 * Output tasks are checked through their transfer counters, and digital output levels through a
 * digital input task on the same lines. Counter input must count edges and measure period and
 * pulse widths. The last test gathers a wrong board, channel, rate and call order that must be
 * refused.
 */
using System;
using System.IO;
using System.Threading;
using VALDERIX;
using Xunit;

namespace Tests
{
    // Jobs of 003 on the stand-in stubs/native/JY5113Core.c: AI (finite, continuous, record to file), AO,
    // DI, DO, CI counting and measurement, CO pulses.
    public class VALDERIXTests
    {
        // The stand-in's wave as a fraction of full scale: 1/4 sine of period 100 plus channel/128.
        static double Wave(int k, int channel) => 0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 128.0;

        /// <summary>
        /// Builds a board-0 AI task with the same ±rangeHigh range on every channel, at 10000 S/s
        /// unless the caller changes the rate afterwards.
        /// </summary>
        static JY5113AITask NewAITask(AIMode mode, double rangeHigh, params int[] channels)
        {
            var task = new JY5113AITask(0);
            task.AddChannel(channels, -rangeHigh, rangeHigh);
            task.Mode = mode;
            task.SampleRate = 10000;
            return task;
        }

        [Fact]
        public void FiniteAIReadsVoltsOnTheChannelRange()
        {
            // Channels 1 and 5 at ±5 V.
            var task = NewAITask(AIMode.Finite, 5, 1, 5);
            task.SamplesToAcquire = 300;
            task.Start();
            Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 300UL, 1000));
            var buf = new double[300, 2];
            task.ReadData(ref buf);
            task.Stop();
            // Spot-checks every 29th sample so the checks fall at different phases of the
            // 100-sample wave.
            for (int k = 0; k < 300; k += 29)
            {
                // For k = 25, channel 1: 0.25 × sin(π/2) + 1/128 = 0.2578125, × 5 = 1.2890625 V.
                Assert.Equal(Wave(k, 1) * 5, buf[k, 0], 9);
                Assert.Equal(Wave(k, 5) * 5, buf[k, 1], 9);
            }
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewAITask(AIMode.Continuous, 10, 3);
            task.Start();
            var buf = new double[250];
            task.ReadData(ref buf, 250);
            task.ReadData(ref buf, 250);
            task.Stop();
            // The second read starts at sample 250; 250 % 100 = 50 gives sin(π) = 0, so the value
            // is 3/128 × 10 = 0.234375 V.
            Assert.Equal(Wave(250, 3) * 10, buf[0], 9);
            // The last of 500 continuous samples is 499, so the two reads lost no samples between
            // them.
            Assert.Equal(Wave(499, 3) * 10, buf[249], 9);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = NewAITask(AIMode.Record, 2.5, 0);
            task.Record.FilePath = "/no such folder/record.bin";
            // Start must throw for the missing folder, and the Continuous Start after it must
            // still run.
            Assert.ThrowsAny<Exception>(task.Start);
            task.Mode = AIMode.Continuous;
            task.Start();
            task.Stop();
        }

        [Theory]
        [InlineData(10000, 0.2, 2000, 1000)]
        // Below 10 S/s a tenth of a second is no whole sample: the record still takes its length.
        [InlineData(5, 1, 5, 1)]
        public void RecordWritesRawFileAndScalesPreview(double rate, double seconds, int samples, int previewScans)
        {
            // Channels 0 and 7 at ±2.5 V.
            var task = NewAITask(AIMode.Record, 2.5, 0, 7);
            task.SampleRate = rate;
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "valderix_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = seconds;
            task.Start();
            var preview = new double[previewScans, 2];
            // The preview waits up to 5000 ms for previewScans scans.
            task.GetRecordPreviewData(ref preview, 5000);
            double length = 0;
            bool done = false;
            // Polls up to 500 times at 10 ms until the finite record reports done.
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            Assert.True(done);
            // The reported length must be exactly Record.Length, including at 5 S/s, where a tenth
            // of a second holds no whole sample.
            Assert.Equal(seconds, length, 9);
            // 0.2 s at 10 kHz, two channels of Int16: the raw codes, interleaved by scan.
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            // Two bytes per code per channel: 2000 × 2 × 2 = 8000 bytes at 10 kS/s, and 20 bytes
            // at 5 S/s.
            Assert.Equal(samples * 2 * 2, file.Length);
            for (int k = 0; k < samples; k += 97)
            {
                // Offset (k × 2 + 1) × 2 is channel 7 of scan k. For k = 0: 7/128 = 0.0546875, ×
                // 32767 ≈ 1791.95, so 1792 is stored; the code doesn't depend on the ±2.5 V range.
                Assert.Equal((short)Math.Round(Wave(k, 7) * 32767), BitConverter.ToInt16(file, (k * 2 + 1) * 2));
            }
            // The preview is a block the writer could hand it (it skips one while the lock is busy),
            // scaled by the part with the ±2.5 V gain.
            int n = 0;
            while (n < samples && Math.Abs(Math.Round(Wave(n, 0) * 32767) / 32767 * 2.5 - preview[0, 0]) > 1e-9) n += Math.Max((int)(rate / 10), 1);
            for (int k = 0; k < previewScans; k += 97)
            {
                // The preview equals the quantized code divided back by 32767 and scaled by 2.5,
                // so it matches the file exactly rather than the unquantized wave.
                Assert.Equal(Math.Round(Wave(n + k, 0) * 32767) / 32767 * 2.5, preview[k, 0], 9);
            }
        }

        [Fact]
        public void AOSendsEveryWrittenSample()
        {
            var task = new JY5113AOTask(0);
            task.AddChannel(new[] { 0, 2 });
            task.Mode = AOMode.Finite;
            task.SamplesToUpdate = 400;
            var buf = new double[400, 2];
            for (int k = 0; k < 400; k++)
            {
                buf[k, 0] = 5 * Wave(k, 0);
                buf[k, 1] = 1;
            }
            task.WriteData(buf);
            task.Start();
            // WaitUntilDone must report the finite update of 400 samples within 1000 ms.
            Assert.True(task.WaitUntilDone(1000));
            Assert.Equal(400UL, task.TransferedSamples);
            task.Stop();
            // Stop resets TransferedSamples to 0.
            Assert.Equal(0UL, task.TransferedSamples);
        }

        [Fact]
        public void RecordOverALongerFileKeepsOnlyTheNewSamples()
        {
            var task = NewAITask(AIMode.Record, 2.5, 0);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "valderix_record_" + Guid.NewGuid() + ".bin");
            File.WriteAllBytes(task.Record.FilePath, new byte[100000]);
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.1;
            task.Start();
            bool done = false;
            double length;
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            long size = new FileInfo(task.Record.FilePath).Length;
            File.Delete(task.Record.FilePath);
            // 0.1 s at 10 kS/s on one channel gives 1000 samples × 2 bytes = 2000 bytes, down from
            // the 100000 written before.
            Assert.Equal(1000 * 2, size);
            // A Record task that never started stops without error.
            NewAITask(AIMode.Record, 2.5, 0).Stop();
        }

        [Fact]
        public void DOLevelsReadBackOnDILines()
        {
            var doTask = new JY5113DOTask(0);
            doTask.AddChannel(new[] { 2, 9, 11 });
            doTask.WriteSinglePoint(new[] { true, false, true });
            doTask.Start();
            doTask.WriteSinglePoint(false, 11);
            doTask.Stop();
            var diTask = new JY5113DITask(0);
            diTask.AddChannel(new[] { 2, 9, 11 });
            bool level = false;
            // The DI task is never started, yet its single-point reads return the current line
            // levels.
            diTask.ReadSinglePoint(ref level, 2);
            Assert.True(level);
            diTask.ReadSinglePoint(ref level, 9);
            Assert.False(level);
            diTask.ReadSinglePoint(ref level, 11);
            Assert.False(level);
        }

        [Fact]
        public void DIBufferedReadUnpacksLinesInChannelOrder()
        {
            var doTask = new JY5113DOTask(0);
            doTask.AddChannel(new[] { 4, 6 });
            doTask.Mode = DOMode.Finite;
            doTask.Start();
            doTask.WriteData(new byte[,] { { 1, 0 }, { 0, 1 } }, 2);
            doTask.Stop();
            var diTask = new JY5113DITask(0);
            diTask.AddChannel(new[] { 6, 4 });
            diTask.Mode = DIMode.Finite;
            diTask.SamplesToAcquire = 8;
            diTask.Start();
            // All 8 finite samples are available right after Start.
            Assert.Equal(8UL, diTask.AvailableSamples);
            var buf = new byte[8, 2];
            diTask.ReadData(ref buf, 8);
            diTask.Stop();
            // DI channels are in order 6, 4, so {1, 0} in the last scan is the last DO sample,
            // which the lines keep holding after the output ends.
            Assert.Equal(new byte[] { 1, 0 }, new[] { buf[7, 0], buf[7, 1] });
        }

        [Fact]
        public void CICountsEdgesUpAndDownFromTheInitialCount()
        {
            var task = new JY5113CITask(0, 2);
            task.Type = CIType.EdgeCounting;
            task.Mode = CIMode.Finite;
            task.EdgeCounting.InitialCount = 1000;
            task.EdgeCounting.Direction = CountDirection.Down;
            task.SamplesToAcquire = 10;
            task.Start();
            var counts = new uint[10];
            task.ReadData(ref counts);
            task.Stop();
            // The first count is already 3 below the initial 1000, and the tenth is 30 below, so
            // each sample advances 3 edges.
            Assert.Equal(1000u - 3u, counts[0]);
            Assert.Equal(1000u - 30u, counts[9]);
        }

        [Fact]
        public void CIMeasuresFrequencyPeriodAndPulse()
        {
            var task = new JY5113CITask(0, 1);
            task.Mode = CIMode.Single;
            double value = 0, high = 0, low = 0;
            task.Type = CIType.Period;
            task.Start();
            task.ReadSinglePoint(ref value);
            task.Stop();
            // Counter 1's period is 1/2000 s = 0.5 ms.
            Assert.Equal(1 / 2000.0, value, 12);
            task.Type = CIType.Pulse;
            task.Start();
            task.ReadSinglePoint(ref high, ref low);
            task.Stop();
            // High 0.125 ms plus low 0.375 ms equals the 0.5 ms period, a duty cycle of 0.25.
            Assert.Equal(0.25 / 2000, high, 12);
            Assert.Equal(0.75 / 2000, low, 12);
        }

        // A buffered pulse read fills the two buffers in the order of the single-point read above.
        [Fact]
        public void CIBufferedPulseFillsTheBuffersLikeTheSingleRead()
        {
            var task = new JY5113CITask(0, 1);
            task.Type = CIType.Pulse;
            task.Mode = CIMode.Finite;
            task.SamplesToAcquire = 3;
            task.Start();
            double[] first = new double[3], second = new double[3];
            task.ReadData(ref first, ref second);
            task.Stop();
            Assert.All(first, v => Assert.Equal(0.25 / 2000, v, 12));
            // Each of the 3 buffered samples gives the same high time in the first buffer and the
            // same low time in the second.
            Assert.All(second, v => Assert.Equal(0.75 / 2000, v, 12));
        }

        [Fact]
        public void COSendsTheWrittenPulses()
        {
            var task = new JY5113COTask(0, 0);
            task.Mode = COMode.Finite;
            // 30 duty-cycle pulses at 1000 Hz plus 12 pulses given as high and low times.
            task.WriteData(new[] { new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.25, 30), new COPulse(COPulseType.HighLowTime, 1e-3, 2e-3, 12) }, 2);
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            // TransferedPulses totals both entries: 30 + 12 = 42.
            Assert.Equal(42u, task.TransferedPulses);
            task.Stop();
        }

        [Fact]
        public void COWaitUntilDoneWaitsForASinglePointTrainUpToItsTimeout()
        {
            // 200 pulses at 1 kHz take 0.2 s on the stand-in.
            var task = new JY5113COTask(0, 1);
            task.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 200));
            task.Start();
            // The 10 ms wait returns false while the 0.2 s train is still running.
            Assert.False(task.WaitUntilDone(10));
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
        }

        [Fact]
        public void WrongBoardChannelRateAndCallOrderAreRefused()
        {
            Assert.Throws<JYDriverException>(() => new JY5113AITask(1));
            var ai = new JY5113AITask(0);
            Assert.Throws<JYDriverException>(() => ai.AddChannel(64));
            ai.AddChannel(0);
            // Setting 2e6 S/s doesn't throw; the rate is refused only when Start runs, with
            // ErrorParam.
            ai.SampleRate = 2e6;
            var e = Assert.Throws<JYDriverException>(() => ai.Start());
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
            var co = new JY5113COTask(0, 3);
            // Start of the CO task on counter 3 throws.
            Assert.Throws<JYDriverException>(() => co.Start());
            var ci = new JY5113CITask(0, 0);
            ci.Mode = CIMode.Finite;
            uint count = 0;
            // A single-point read in Finite mode is refused.
            Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref count));
        }
    }
}
