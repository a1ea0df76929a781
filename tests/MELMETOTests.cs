using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MELMETO;
using Xunit;

namespace Tests
{
    // Jobs of 011 on the stand-in stubs/native/JY9818Core.c: AI finite, continuous, record to file.
    public class MELMETOTests
    {
        // The stand-in's 16-bit code: 1/4 full scale sine of period 100 plus channel/32 full scale.
        static short Raw(int k, int channel) => (short)Math.Round((0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 32.0) * 32768, MidpointRounding.AwayFromZero);

        static JY9818AITask NewTask(AIMode mode, double rangeHigh, params int[] channels)
        {
            var task = new JY9818AITask(0);
            task.AddChannel(channels, -rangeHigh, rangeHigh);
            task.Mode = mode;
            task.SampleRate = 10000;
            return task;
        }

        [Fact]
        public void FiniteAIReadsVoltsOnTheChannelRange()
        {
            var task = NewTask(AIMode.Finite, 5, 0, 3);
            task.SamplesToAcquire = 1000;
            task.Start();
            Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 1000UL, 1000));
            var buf = new double[1000, 2];
            task.ReadData(ref buf, 10000);
            task.Stop();
            for (int k = 0; k < 1000; k += 37)
            {
                Assert.Equal(Raw(k, 0) / 32768.0 * 5, buf[k, 0], 12);
                Assert.Equal(Raw(k, 3) / 32768.0 * 5, buf[k, 1], 12);
            }
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewTask(AIMode.Continuous, 10, 1, 2);
            task.Start();
            var buf = new double[500];
            var buf2 = new double[1000, 2];
            task.ReadData(ref buf, 10000);
            task.ReadData(ref buf2, 30, 10000);
            task.ReadData(ref buf, 10000);
            task.Stop();
            // 500 values are 250 scans of the two channels, and the 2D read takes its 30 scans
            // though its buffer holds 1000; the last read starts at scan 280.
            Assert.Equal(Raw(280, 1) / 32768.0 * 10, buf[0], 12);
            Assert.Equal(Raw(529, 2) / 32768.0 * 10, buf[499], 12);
        }

        [Fact]
        public void RecordWritesRawFileAndScalesPreview()
        {
            var task = NewTask(AIMode.Record, 2, 0, 5);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "melmeto_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.2;
            task.Start();
            var preview = new double[512, 2];
            task.GetRecordPreviewData(ref preview, 512, 5000);
            double length = 0;
            bool done = false;
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            Assert.True(done);
            Assert.Equal(0.2, length, 9);
            // 0.2 s at 10 kHz, two channels of Int16 codes interleaved by scan.
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            Assert.Equal(2000 * 2 * 2, file.Length);
            for (int k = 0; k < 2000; k += 97)
            {
                Assert.Equal(Raw(k, 0), BitConverter.ToInt16(file, k * 4));
                Assert.Equal(Raw(k, 5), BitConverter.ToInt16(file, k * 4 + 2));
            }
            // The preview is the head of a 1024-scan block, scaled on the ±2 V range.
            int start = Math.Abs(preview[0, 1] - Raw(0, 5) / 32768.0 * 2) < 1e-12 ? 0 : 1024;
            for (int k = 0; k < 512; k += 31)
            {
                Assert.Equal(Raw(start + k, 0) / 32768.0 * 2, preview[k, 0], 12);
            }
        }

        // A second recording on the same task sizes its preview as the first did: 512 scans fit.
        [Fact]
        public void SecondRecordKeepsThePreviewSize()
        {
            var task = NewTask(AIMode.Record, 2, 0, 5);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "melmeto_record_" + Guid.NewGuid() + ".bin");
            var preview = new double[512, 2];
            for (int run = 0; run < 2; run++)
            {
                task.Start();
                task.GetRecordPreviewData(ref preview, 512, 5000);
                task.Stop();
            }
            File.Delete(task.Record.FilePath);
        }

        // Stop frees the record blocks: at 125 MS/s 16 of 32 MiB, which four more runs would
        // otherwise add to the process.
        [Fact]
        public void RecordStopFreesItsBlocks()
        {
            var task = NewTask(AIMode.Record, 2, 0);
            task.SampleRate = 125000000;
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "melmeto_record_" + Guid.NewGuid() + ".bin");
            task.Record.Length = 0.001;
            long before = 0;
            for (int run = 0; run < 5; run++)
            {
                task.Start();
                bool done = false;
                for (int i = 0; i < 500 && !done; i++)
                {
                    Thread.Sleep(10);
                    task.GetRecordStatus(out double length, out done);
                }
                task.Stop();
                Assert.True(done);
                if (run == 0)
                {
                    before = System.Diagnostics.Process.GetCurrentProcess().VirtualMemorySize64;
                }
            }
            // The file, unbuffered at this rate, holds all 125,000 samples (a tail of no whole sectors).
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            Assert.Equal(125000 * 2, file.Length);
            Assert.Equal(Raw(124999, 0), BitConverter.ToInt16(file, 249998));
            Assert.InRange(System.Diagnostics.Process.GetCurrentProcess().VirtualMemorySize64 - before, long.MinValue, 512L << 20);
        }

        // A Record Start that the busy board refuses ends its writer, which closes the file; a
        // Start whose file cannot be created is refused too.
        [Fact]
        public void RefusedRecordStartEndsItsWriter()
        {
            var running = NewTask(AIMode.Continuous, 10, 0);
            running.Start();
            var task = NewTask(AIMode.Record, 2, 0);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "melmeto_record_" + Guid.NewGuid() + ".bin");
            Assert.Throws<JYDriverException>(() => task.Start());
            running.Stop();
            Thread.Sleep(100);
            task.GetRecordStatus(out double length, out bool done);
            task.Stop();
            File.Delete(task.Record.FilePath);
            Assert.True(done);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "melmeto_missing_" + Guid.NewGuid(), "record.bin");
            Assert.Throws<JYDriverException>(() => task.Start());
        }

        [DllImport("JY9818Core.dll")]
        static extern void stub_fail_reads(int code);

        // A write the disk refuses (/dev/full) or a failed raw read ends the recording with its error.
        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, -10001)]
        public void RecordReportsAFailedWriteOrRead(bool diskFull, int readError)
        {
            var task = NewTask(AIMode.Record, 2, 0);
            task.Record.FilePath = diskFull ? "/dev/full" : Path.Combine(Path.GetTempPath(), "melmeto_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Infinite;
            stub_fail_reads(readError);
            task.Start();
            try
            {
                Assert.Throws<JYDriverException>(() =>
                {
                    for (int i = 0; i < 500; i++)
                    {
                        Thread.Sleep(10);
                        task.GetRecordStatus(out double length, out bool done);
                    }
                });
            }
            finally
            {
                stub_fail_reads(0);
                task.Stop();
                if (!diskFull)
                {
                    File.Delete(task.Record.FilePath);
                }
            }
        }

        [Fact]
        public void StartRefusesRateOutOfRangeAndUnalignedThreeChannelCount()
        {
            var task = NewTask(AIMode.Finite, 10, 0);
            task.SampleRate = 1000;
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
            task = NewTask(AIMode.Finite, 10, 0, 1, 2);
            task.SamplesToAcquire = 1001;
            Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Throws<JYDriverException>(() => task.AddChannel(1));
        }
    }
}
