/*
 * Checks the JY5320 card's tasks. Analog input must turn 32-bit codes into volts by code /
 * 0x7FFFFFFF × the channel's upper range, for buffered reads, record previews and record files
 * alike, and the file must hold 4 bytes per code. Counter input must count edges and measure
 * period and frequency of a known pulse train. Counter output must report every pulse it sent.
 * Digital output is read back through digital input. The remaining cases check channels, ports and
 * modes that must be refused.
 */
using System;
using System.Threading;
using TELTEZO;
using Xunit;

namespace Tests
{
    public class TELTEZOTests
    {
        // The stand-in (stubs/native/JY5320Core.c), a 24-bit card: raw code of channel c at sample n,
        // read in the upper 16 of 32 bits.
        static int Raw(int n, int channel) => (1000 * (channel + 1) + n % 1000) << 16;

        [Fact]
        public void FiniteAIScalesThe32BitCodesByTheRangeGain()
        {
            var task = new JY5320AITask(0);
            // Channels 1 and 30 get ±10 V and ±1 V ranges, so each channel is scaled by its own
            // gain, not by the first channel's.
            task.AddChannel(new[] { 1, 30 }, new[] { -10.0, -1.0 }, new[] { 10.0, 1.0 }, new[] { AIBandWidth._25KHz, AIBandWidth._220KHz });
            task.SampleRate = 10000;
            task.SamplesToAcquire = 100;
            task.Start();
            // SpinUntil polls for up to 1000 ms until all 100 finite samples have arrived, so
            // ReadData below doesn't have to wait.
            Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 100UL, 1000));
            var buf = new double[100, 2];
            task.ReadData(ref buf, 100);
            task.Stop();
            for (int n = 0; n < 100; n++)
            {
                // For n = 0 on channel 1 the code is 2000 << 16 = 131072000, and 131072000 /
                // 2147483647 × 10 ≈ 0.61035 V.
                Assert.Equal(Raw(n, 1) / (double)0x7FFFFFFF * 10.0, buf[n, 0], 9);
                // Channel 30's codes go up to 31999 << 16, which still fits a signed 32-bit int,
                // scaled by its 1 V range.
                Assert.Equal(Raw(n, 30) / (double)0x7FFFFFFF * 1.0, buf[n, 1], 9);
            }
        }

        [Fact]
        public void ReadDataTakesOnlyTheRequestedSamples()
        {
            var task = new JY5320AITask(0);
            task.AddChannel(new[] { 1 }, new[] { -10.0 }, new[] { 10.0 }, new[] { AIBandWidth._25KHz });
            task.SampleRate = 10000;
            task.SamplesToAcquire = 100;
            task.Start();
            var buf = new double[50, 1];
            // Each read takes only the 10 samples requested into rows 0–9 of the 50-row buffer,
            // and the second read continues where the first stopped.
            task.ReadData(ref buf, 10, 1000);
            task.ReadData(ref buf, 10, 1000);
            task.Stop();
            // Row 0 holds sample 10, so the second read both followed on from the first and
            // overwrote the buffer from its start.
            Assert.Equal(Raw(10, 1) / (double)0x7FFFFFFF * 10.0, buf[0, 0], 9);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = new JY5320AITask(0);
            task.AddChannel(1);
            task.Mode = AIMode.Record;
            task.Record.FilePath = "/no such folder/record.bin";
            // Any exception type passes here, unlike the JY6302 test, which requires
            // DirectoryNotFoundException.
            Assert.ThrowsAny<Exception>(task.Start);
            task.Mode = AIMode.Continuous;
            task.Start();
            task.Stop();
        }

        [Theory]
        [InlineData(10000, 0.5, 5000, 10)]
        // Below 10 S/s a tenth of a second is no whole sample: the record still takes its length.
        [InlineData(5, 1, 5, 1)]
        public void RecordReplacesALongerFileAndPreviewScalesEachChannelByItsRange(double rate, double length, int samples, int previewScans)
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TELTEZOTests.long.bin");
            // The file is filled with 100000 bytes first, so the length check at the end only
            // passes if the recording truncates it.
            System.IO.File.WriteAllBytes(path, new byte[100000]);
            var task = new JY5320AITask(0);
            task.AddChannel(new[] { 1, 30 }, new[] { -10.0, -2.5 }, new[] { 10.0, 2.5 }, new[] { AIBandWidth._25KHz, AIBandWidth._25KHz });
            task.Mode = AIMode.Record;
            // Stop on a task that never started must not throw.
            task.Stop();
            task.SampleRate = rate;
            task.Record.FilePath = path;
            // Length is in seconds: 0.5 s at 10000 S/s gives 5000 samples, and 1 s at 5 S/s gives
            // 5.
            task.Record.Length = length;
            task.Start();
            // The one-dimensional preview holds previewScans scans interleaved by channel, so
            // preview[0] is channel 1 and preview[1] is channel 30 of the same scan.
            var preview = new double[previewScans * 2];
            task.GetRecordPreviewData(ref preview, previewScans, 1000);
            double seconds;
            bool done;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // GetRecordStatus is polled every 20 ms until it reports done or 5 s have passed.
            do
            {
                Thread.Sleep(20);
                task.GetRecordStatus(out seconds, out done);
            } while (!done && watch.ElapsedMilliseconds < 5000);
            task.Stop();
            // The preview starts a block the writer could hand it (it skips one while the lock is busy).
            int n = 0;
            while (n < samples && Math.Abs(Raw(n, 1) / (double)0x7FFFFFFF * 10.0 - preview[0]) > 1e-9) n += Math.Max((int)(rate / 10), 1);
            Assert.Equal(Raw(n, 1) / (double)0x7FFFFFFF * 10.0, preview[0], 9);
            Assert.Equal(Raw(n, 30) / (double)0x7FFFFFFF * 2.0, preview[1], 9);
            // 5000 samples × 2 channels × 4 bytes = 40000 bytes, less than the 100000 written
            // earlier; at 5 S/s the file is 40 bytes.
            Assert.Equal(samples * 2 * 4, new System.IO.FileInfo(path).Length);
        }

        [Fact]
        public void CounterInputCountsAndMeasures()
        {
            var task = new JY5320CITask(0, 0);
            task.Type = CIType.EdgeCounting;
            task.Mode = CIMode.Finite;
            task.SamplesToAcquire = 4;
            // Counting down from 50, the first sample read is 49, so the initial count itself is
            // never returned.
            task.EdgeCounting.InitialCount = 50;
            task.EdgeCounting.Direction = CountDirection.Down;
            task.Start();
            var counts = new uint[4];
            task.ReadData(ref counts);
            task.Stop();
            Assert.Equal(new uint[] { 49, 48, 47, 46 }, counts);
            // Counter 0 sees a pulse train high 0.4 ms and low 0.6 ms: period 0.001 s, frequency 1000 Hz.
            task.Type = CIType.Period;
            task.Mode = CIMode.Single;
            task.Start();
            double period = 0;
            task.ReadSinglePoint(ref period);
            task.Stop();
            // Period mode on the same task, switched to Single, must read 0.001 s.
            Assert.Equal(0.001, period, 9);
            task.Type = CIType.Frequency;
            task.Start();
            double frequency = 0;
            task.ReadSinglePoint(ref frequency);
            task.Stop();
            // Frequency mode is the reciprocal of that period, checked to six decimals.
            Assert.Equal(1000, frequency, 6);
        }

        [Fact]
        public void FinitePulseTrainSendsEveryWrittenPulse()
        {
            var task = new JY5320COTask(0, 1);
            task.Mode = COMode.Finite;
            // Writes two pulse entries as two samples: 4 duty-cycle pulses at 1000 Hz, then 6
            // pulses given in high and low ticks.
            task.WriteData(new[] { new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 4), new COPulse(COPulseType.HighLowTick, 20, 30, 6) }, 2);
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            Assert.Equal(2UL, task.TransferedSamples);
            // TransferedSamples counts entries (2) and TransferedPulses counts pulses (4 + 6 =
            // 10).
            Assert.Equal(10U, task.TransferedPulses);
            task.Stop();
        }

        [Fact]
        public void SinglePointTrainWaitUntilDoneWaitsUpToItsTimeout()
        {
            // 200 pulses at 1 kHz take 0.2 s on the stand-in.
            var task = new JY5320COTask(0, 0);
            task.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 200));
            task.Start();
            // The 10 ms wait expires while the train is still running; it returns false and the
            // train keeps going.
            Assert.False(task.WaitUntilDone(10));
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
        }

        [Fact]
        public void DigitalInputReadsWhatOutputWrote()
        {
            var output = new JY5320DOTask(0);
            output.AddChannel(new[] { 5, 6 });
            output.Start();
            // The four values fill two lines per port in the order of AddChannel: port 5 gets
            // {true, false} and port 6 gets {false, true}.
            output.WriteSinglePoint(new[] { true, false, false, true });
            output.Stop();
            var input = new JY5320DITask(0);
            input.AddChannel(new[] { 6, 5 });
            input.Start();
            var port = new bool[2];
            // The port argument selects port 5's two lines, whatever the order in which the input
            // task added its ports.
            input.ReadSinglePoint(ref port, 5);
            var all = new bool[4];
            input.ReadSinglePoint(ref all);
            input.Stop();
            Assert.Equal(new[] { true, false }, port);
            // Reading all ports follows the input task's order, 6 then 5: {false, true} followed
            // by {true, false}.
            Assert.Equal(new[] { false, true, true, false }, all);
        }

        [Fact]
        public void OutputKeepsEachPortsValueWhenAnEarlierPortIsRemoved()
        {
            var output = new JY5320DOTask(0);
            output.AddChannel(new[] { 3, 4 });
            // Writes port 4 alone while port 3 is still in the task.
            output.WriteSinglePoint(new[] { true, true }, 4);
            output.RemoveChannel(3);
            output.Start();
            output.Stop();
            var input = new JY5320DITask(0);
            input.AddChannel(4);
            input.Start();
            var port = new bool[2];
            input.ReadSinglePoint(ref port, 4);
            input.Stop();
            // Port 4 still reads {true, true} after port 3 is removed and the task runs, so
            // removing a channel doesn't shift values onto the wrong port.
            Assert.Equal(new[] { true, true }, port);
        }

        [Fact]
        public void PortPastTheCardIsRefused()
        {
            // Port 8 is refused by AddChannel on both input and output tasks, with a single port
            // and with an array.
            Assert.Throws<JYDriverException>(() => new JY5320DITask(0).AddChannel(8));
            Assert.Throws<JYDriverException>(() => new JY5320DOTask(0).AddChannel(new[] { 8 }));
        }

        [Fact]
        public void ChannelOutsideTheCardIsRefused()
        {
            var task = new JY5320AITask(0);
            // Channel 30 is accepted above but 32 is not, and the refusal must carry ErrorParam.
            var e = Assert.Throws<JYDriverException>(() => task.AddChannel(32));
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }

        [Fact]
        public void SinglePointReadNeedsSingleMode()
        {
            var task = new JY5320AITask(0);
            task.AddChannel(0);
            double value = 0;
            // The task was never switched to Single mode, so the single-point read throws
            // ErrorParam.
            var e = Assert.Throws<JYDriverException>(() => task.ReadSinglePoint(ref value, 0));
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }
    }
}
