/*
 * These xUnit tests cover analog input, digital input and digital output tasks on a card at board
 * 0. They check how raw codes scale to volts by channel range, and how continuous and bounded
 * reads pick up where the last ended. They also check that a recording writes exactly its length
 * to file, with its preview scaled per channel. Raw gives the expected code of each channel and
 * sample, and the asserts multiply it by a per-range factor over 32767. The later tests check how
 * ports unpack and which settings AddChannel, Start or the preview call refuse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRITATIX;
using Xunit;

namespace Tests
{
    public class PRITATIXTests
    {
        // The stand-in (stubs/native/JY5310Core.c): raw code of channel c at sample n.
        static short Raw(int n, int channel) => (short)(1000 * (channel + 1) + n % 1000);

        [Fact]
        public void FiniteAIScalesRawCodesByTheRangeGain()
        {
            var task = new JY5310AITask(0);
            // Channels 1 and 3 take ranges ±10 and ±5, expected to scale by 10.83 and 5.42. For
            // example, sample 0 of channel 1 is raw 2000, which reads as 2000/32767 × 10.83 ≈
            // 0.661 V.
            task.AddChannel(new[] { 1, 3 }, new[] { -10.0, -5.0 }, new[] { 10.0, 5.0 });
            task.SampleRate = 10000;
            task.SamplesToAcquire = 100;
            task.Start();
            // SpinUntil waits up to 1000 ms for all 100 samples to be available before ReadData
            // takes them.
            Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 100UL, 1000));
            var buf = new double[100, 2];
            task.ReadData(ref buf, 100);
            task.Stop();
            for (int n = 0; n < 100; n++)
            {
                Assert.Equal(Raw(n, 1) / 32767.0 * 10.83, buf[n, 0], 9);
                Assert.Equal(Raw(n, 3) / 32767.0 * 5.42, buf[n, 1], 9);
            }
        }

        [Fact]
        public void ContinuousAIReadsOnWhereTheLastReadEnded()
        {
            var task = new JY5310AITask(0);
            task.AddChannel(2, -1, 1);
            task.Mode = AIMode.Continuous;
            task.SampleRate = 1000;
            task.Start();
            var watch = Stopwatch.StartNew();
            // The loop waits up to 2 s for 50 samples. The second read continues from the first,
            // so buf holds samples 50 to 99 of channel 2 on the ±1 range, factor 1.08.
            while (task.AvailableSamples < 50 && watch.ElapsedMilliseconds < 2000)
                Thread.Sleep(10);
            var buf = new double[50, 1];
            task.ReadData(ref buf, 50);
            task.ReadData(ref buf, 50);
            Assert.True(task.TransferedSamples >= 50);
            task.Stop();
            Assert.Equal(Raw(50, 2) / 32767.0 * 1.08, buf[0, 0], 9);
            Assert.Equal(Raw(99, 2) / 32767.0 * 1.08, buf[49, 0], 9);
        }

        [Theory]
        [InlineData(10000, 0.5, 5000)]
        // Below 10 S/s a tenth of a second is no whole sample: the record still takes its length.
        [InlineData(5, 1, 5)]
        public void RecordWritesTheRequestedLengthToFile(double rate, double length, int samples)
        {
            string path = Path.Combine(Path.GetTempPath(), "PRITATIXTests.bin");
            // File.Delete does nothing when the file is absent, so the test starts without a
            // leftover file from an earlier run.
            File.Delete(path);
            var task = new JY5310AITask(0);
            task.AddChannel(4);
            task.Mode = AIMode.Record;
            task.SampleRate = rate;
            task.Record.FilePath = path;
            task.Record.Length = length;
            task.Start();
            double seconds;
            bool done;
            var watch = Stopwatch.StartNew();
            do
            {
                Thread.Sleep(20);
                task.GetRecordStatus(out seconds, out done);
            } while (!done && watch.ElapsedMilliseconds < 5000);
            task.Stop();
            Assert.True(done);
            // The reported seconds must match the requested length, not just any value once done
            // is set.
            Assert.Equal(length, seconds, 9);
            byte[] file = File.ReadAllBytes(path);
            Assert.Equal(samples * 2, file.Length);
            Assert.Equal(Raw(0, 4), BitConverter.ToInt16(file, 0));
            Assert.Equal(Raw(samples - 1, 4), BitConverter.ToInt16(file, file.Length - 2));
        }

        [Fact]
        public void ReadDataTakesOnlyTheRequestedSamples()
        {
            var task = new JY5310AITask(0);
            task.AddChannel(2, -1, 1);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 100;
            task.Start();
            var buf = new double[50, 1];
            // Only the 10 requested samples are read into the 50-row buffer. The second read
            // starts at sample 10, which is what buf[0] holds afterwards.
            task.ReadData(ref buf, 10, 1000);
            task.ReadData(ref buf, 10, 1000);
            task.Stop();
            Assert.Equal(Raw(10, 2) / 32767.0 * 1.08, buf[0, 0], 9);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = new JY5310AITask(0);
            task.AddChannel(4);
            task.Mode = AIMode.Record;
            task.Record.FilePath = "/no such folder/record.bin";
            // Any exception type is accepted here. The Continuous Start that follows is what shows
            // the card was left stopped.
            Assert.ThrowsAny<Exception>(task.Start);
            task.Mode = AIMode.Continuous;
            task.Start();
            task.Stop();
        }

        [Fact]
        public void RecordReplacesALongerFileAndPreviewScalesEachChannelByItsRange()
        {
            string path = Path.Combine(Path.GetTempPath(), "PRITATIXTests.long.bin");
            // The 100000-byte file is longer than the 5000 × 2 channels × 2 bytes = 20000 the
            // recording writes. The final size of 20000 shows the file was replaced, not
            // overwritten in place.
            File.WriteAllBytes(path, new byte[100000]);
            var task = new JY5310AITask(0);
            task.AddChannel(new[] { 1, 3 }, new[] { -10.0, -1.0 }, new[] { 10.0, 1.0 });
            task.Mode = AIMode.Record;
            // Stop on a task that was never started must not throw.
            task.Stop();
            task.SampleRate = 10000;
            task.Record.FilePath = path;
            task.Record.Length = 0.5;
            task.Start();
            var preview = new double[20];
            // The 1D preview interleaves the two channels by scan. preview[0] is channel 1 scaled
            // by 10.83, and preview[1] is channel 3 on ±1, scaled by 1.08.
            task.GetRecordPreviewData(ref preview, 10, 1000);
            double seconds;
            bool done;
            var watch = Stopwatch.StartNew();
            do
            {
                Thread.Sleep(20);
                task.GetRecordStatus(out seconds, out done);
            } while (!done && watch.ElapsedMilliseconds < 5000);
            task.Stop();
            Assert.Equal(Raw(0, 1) / 32767.0 * 10.83, preview[0], 9);
            Assert.Equal(Raw(0, 3) / 32767.0 * 1.08, preview[1], 9);
            Assert.Equal(5000 * 2 * 2, new FileInfo(path).Length);
        }

        [Fact]
        public void DigitalInputUnpacksEachPortFromTheSamples()
        {
            var task = new JY5310DITask(0);
            task.AddChannel(new[] { 1, 3 });
            task.Mode = DIMode.Finite;
            task.SamplesToAcquire = 300;
            task.Start();
            var buf = new byte[300, 2];
            task.ReadData(ref buf, 300);
            task.Stop();
            // The stand-in's buffered DI sample n is the number n; port p holds bits 2p and 2p+1.
            for (int n = 0; n < 300; n++)
            {
                // For sample 12, (12 >> 2) & 3 = 3 lands in port 1 and (12 >> 6) & 3 = 0 in port
                // 3.
                Assert.Equal((n >> 2) & 3, buf[n, 0]);
                Assert.Equal((n >> 6) & 3, buf[n, 1]);
            }
        }

        [Fact]
        public void DigitalOutputSendsThePortValuesThatInputReadsBack()
        {
            var output = new JY5310DOTask(0);
            output.AddChannel(2);
            output.Mode = DOMode.Finite;
            output.SamplesToUpdate = 3;
            // The last value written is 2, binary 10, so port 2 reads back bit 0 false and bit 1
            // true.
            output.WriteData(new byte[] { 3, 1, 2 }, 3);
            output.Start();
            Assert.True(output.WaitUntilDone(1000));
            Assert.Equal(3UL, output.TransferedSamples);
            output.Stop();
            var input = new JY5310DITask(0);
            input.AddChannel(2);
            input.Start();
            var values = new bool[2];
            input.ReadSinglePoint(ref values, 2);
            input.Stop();
            Assert.Equal(new[] { false, true }, values);
        }

        [Fact]
        public void ChannelOutsideTheCardIsRefused()
        {
            var task = new JY5310AITask(0);
            // AddChannel refuses channel 16 at once with ErrorParam.
            var e = Assert.Throws<JYDriverException>(() => task.AddChannel(16));
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }

        [Fact]
        public void RateAboveTheCardMaximumIsRefusedAtStart()
        {
            var task = new JY5310AITask(0);
            task.AddChannel(0);
            // A rate of 6e6 is accepted when set and only refused at Start. The check compares the
            // numeric ErrorCode rather than the name.
            task.SampleRate = 6e6;
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal((int)JYDriverExceptionPublic.ErrorParam, e.ErrorCode);
        }

        [Fact]
        public void RecordPreviewOutsideRecordModeIsRefused()
        {
            var task = new JY5310AITask(0);
            task.AddChannel(0);
            var buf = new double[10];
            // The default mode is not Record, so asking for preview data fails with CannotCall.
            var e = Assert.Throws<JYDriverException>(() => task.GetRecordPreviewData(ref buf, 10));
            Assert.Equal(JYDriverExceptionPublic.CannotCall, e.ExceptionName);
        }
    }
}
