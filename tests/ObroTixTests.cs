/*
 * Runs the card-0 AI task in finite, retriggered, continuous and record modes, with and without
 * master sync settings. It compares what the task returns with Code and Volts at each sample
 * index. NewAITask gives every test the same setup, a symmetric range on the listed channels at
 * 10000 S/s. Each test then sets its mode options before Start and reads or polls the record
 * status before Stop. Record tests read the written file back as 4-byte Int32 codes, one per
 * channel per sample, interleaved by channel. The last test checks that a rate under the card's
 * floor fails Start with ErrorParam.
 */
using System;
using System.IO;
using System.Threading;
using ObroTix;
using Xunit;

namespace Tests
{
    // Jobs of 018 on the stand-in stubs/native/DSA-Dask64.c: AI finite, continuous, record to file, with
    // multi-card sync settings.
    public class ObroTixTests
    {
        // The stand-in's 24-bit code: 1/4 full scale sine of period 100 plus channel/32 full scale.
        static int Code(int k, int channel) =>
            (int)Math.Round((0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 32.0) * 8388608, MidpointRounding.AwayFromZero);

        // Volts through the card's scaling: ranges within ±1 V take code 10 (1 V full scale), others 10 V.
        static double Volts(int k, int channel, double fullScale) => Code(k, channel) / 8388608.0 * fullScale;

        /// <summary>
        /// rangeHigh sets the full scale that Volts must use: 1 gives ±1 V and a 1 V full scale, 10
        /// gives ±10 V and 10 V; every listed channel gets the same range.
        /// </summary>
        static ObroTixAITask NewAITask(AIMode mode, double rangeHigh, params int[] channels)
        {
            var task = new ObroTixAITask(0);
            task.AddChannel(channels, -rangeHigh, rangeHigh);
            task.Mode = mode;
            task.SampleRate = 10000;
            return task;
        }

        [Fact]
        public void FiniteAIReadsVoltsOnTheChannelRange()
        {
            // Channels 1 and 6 at ±1 V, so Volts takes fullScale 1; buf column 0 is channel 1 and
            // column 1 is channel 6.
            var task = NewAITask(AIMode.Finite, 1, 1, 6);
            task.SamplesToAcquire = 500;
            task.Start();
            var buf = new double[500, 2];
            // No WaitUntilDone comes first: the read's 5000 ms timeout covers waiting for the 500
            // samples, which take 50 ms at 10000 S/s.
            task.ReadData(ref buf, 500, 5000);
            task.Stop();
            for (int k = 0; k < 500; k += 37)
            {
                Assert.Equal(Volts(k, 1, 1), buf[k, 0], 9);
                Assert.Equal(Volts(k, 6, 1), buf[k, 1], 9);
            }
        }

        [Fact]
        public void RetriggeredFiniteAIReturnsEveryShot()
        {
            var task = NewAITask(AIMode.Finite, 10, 2);
            task.SamplesToAcquire = 1000;
            task.Trigger.Type = AITriggerType.Digital;
            // ReTriggerCount 2 means three shots of SamplesToAcquire each, 3000 samples in all,
            // which a single read of 3000 collects.
            task.Trigger.ReTriggerCount = 2;
            task.Start();
            var buf = new double[3000, 1];
            task.ReadData(ref buf, 3000, 5000);
            task.Stop();
            for (int k = 0; k < 3000; k += 37)
            {
                Assert.Equal(Volts(k, 2, 10), buf[k, 0], 9);
            }
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewAITask(AIMode.Continuous, 10, 3);
            task.Start();
            var buf = new double[250, 1];
            task.ReadData(ref buf, 250, 5000);
            // The second read yields samples 250 to 499, hence Volts(250, …) at row 0 and
            // Volts(499, …) at row 249.
            task.ReadData(ref buf, 250, 5000);
            task.Stop();
            Assert.Equal(Volts(250, 3, 10), buf[0, 0], 9);
            Assert.Equal(Volts(499, 3, 10), buf[249, 0], 9);
        }

        [Fact]
        public void RecordWritesRawCodesToFile()
        {
            var task = NewAITask(AIMode.Record, 10, 0, 2);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "obrotix_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            // Length is in seconds: 0.2 s at 10000 S/s is 2000 samples per channel, the span that
            // the file check with k < 2000 covers.
            task.Record.Length = 0.2;
            task.Start();
            double length = 0;
            bool done = false;
            // Polls every 10 ms for at most 500 rounds, about 5 s, until the status reports done;
            // length comes back as the recorded time in seconds.
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            Assert.True(done);
            Assert.True(length >= 0.2);
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            // File size is samples × channels × 4 bytes: for a length of 0.2, 2000 × 2 × 4 =
            // 16000.
            Assert.Equal((int)(length * 10000) * 2 * 4, file.Length);
            for (int k = 0; k < 2000; k += 97)
            {
                // Sample k of channel slot c sits at byte (k × 2 + c) × 4; for example, k = 97 in
                // slot 1 (channel 2) starts at byte 780.
                Assert.Equal(Code(k, 0), BitConverter.ToInt32(file, k * 2 * 4));
                Assert.Equal(Code(k, 2), BitConverter.ToInt32(file, (k * 2 + 1) * 4));
            }
        }

        [Fact]
        public void SyncedMasterAcquiresOnThePXITriggerLines()
        {
            var task = NewAITask(AIMode.Continuous, 1, 5);
            // The sync pulse, trigger and timebase go to three PXI trigger lines; the read must
            // still return samples 0 to 99 of channel 5 on the ±1 V range.
            task.Sync.Topology = SyncTopology.Master;
            task.Sync.SyncPulseRouting = SyncSignalTernimal.PXITrig0;
            task.Sync.TriggerExport = SyncSignalTernimal.PXITrig1;
            task.Sync.TimeBaseExport = SyncSignalTernimal.PXITrig2;
            task.Start();
            var buf = new double[100, 1];
            task.ReadData(ref buf, 100, 5000);
            task.Stop();
            // A synced task's Stop waits for the start signal that this Stop has taken, so the
            // finalizer's second Stop would wait for ever and hold up the runner's exit.
            GC.SuppressFinalize(task);
            Assert.Equal(Volts(0, 5, 1), buf[0, 0], 9);
            Assert.Equal(Volts(99, 5, 1), buf[99, 0], 9);
        }

        [Fact]
        public void AIReadsIntoOneDimensionalAndLargerBuffers()
        {
            // Channel 1 gets ±1 V and channel 6 gets ±10 V, so each is scaled with its own full
            // scale in the checks below.
            var task = new ObroTixAITask(0);
            task.AddChannel(1, -1, 1);
            task.AddChannel(6, -10, 10);
            task.Mode = AIMode.Finite;
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1500;
            task.Start();
            // Interleaved, each channel on its own range.
            var flat = new double[1000];
            // The three reads take samples 0–499, 500–999 and 1000–1499 in turn, which the checks
            // match with index offsets 0, 500 and 1000.
            task.ReadData(ref flat, 500, 5000);
            var rows = new double[600, 2];
            // rows has 600 rows, but only the first 500 are filled; a buffer larger than the count
            // is accepted.
            task.ReadData(ref rows, 500, 5000);
            var ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(1000 * sizeof(double));
            var viaPtr = new double[1000];
            // The pointer overload writes 500 × 2 doubles into unmanaged memory, which is copied
            // out before the memory is freed.
            task.ReadData(ptr, 500, 5000);
            System.Runtime.InteropServices.Marshal.Copy(ptr, viaPtr, 0, 1000);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            task.Stop();
            for (int k = 0; k < 500; k += 37)
            {
                Assert.Equal(Volts(k, 1, 1), flat[2 * k], 9);
                Assert.Equal(Volts(k, 6, 10), flat[2 * k + 1], 9);
                Assert.Equal(Volts(500 + k, 6, 10), rows[k, 1], 9);
                Assert.Equal(Volts(1000 + k, 1, 1), viaPtr[2 * k], 9);
                Assert.Equal(Volts(1000 + k, 6, 10), viaPtr[2 * k + 1], 9);
            }
        }

        [Fact]
        public void AIRunsWithoutRetriggerAfterARetriggeredRunAndWithLongInfiniteRecords()
        {
            var task = NewAITask(AIMode.Finite, 10, 2);
            task.SamplesToAcquire = 1000;
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = 2;
            task.Start();
            var buf = new double[3000, 1];
            task.ReadData(ref buf, 3000, 5000);
            task.Stop();
            // With ReTriggerCount back at 0, the next Start must give a plain 1000-sample finite
            // run, whose samples overwrite the first 1000 rows of buf.
            task.Trigger.ReTriggerCount = 0;
            task.Start();
            task.ReadData(ref buf, 1000, 5000);
            task.Stop();
            Assert.Equal(Volts(999, 2, 10), buf[999, 0], 9);

            // Infinite retriggering of records longer than 0.2 s, without and with a trigger rate.
            task = NewAITask(AIMode.Finite, 10, 2);
            task.SamplesToAcquire = 3000;
            task.Trigger.Type = AITriggerType.Digital;
            // -1 retriggers without end; each read of 3000 takes one 3000-sample record, 0.3 s at
            // 10000 S/s, and Stop ends the run for both ReTriggerFrequency values.
            task.Trigger.ReTriggerCount = -1;
            foreach (int rate in new[] { 0, 10 })
            {
                task.Trigger.ReTriggerFrequency = rate;
                task.Start();
                task.ReadData(ref buf, 3000, 5000);
                task.Stop();
                Assert.Equal(Volts(2999, 2, 10), buf[2999, 0], 9);
            }
        }

        [Fact]
        public void SyncedMasterRecordsToFileAndStopsAgain()
        {
            var task = NewAITask(AIMode.Record, 10, 0);
            task.Sync.Topology = SyncTopology.Master;
            task.Sync.SyncPulseRouting = SyncSignalTernimal.PXITrig0;
            task.Sync.TriggerExport = SyncSignalTernimal.PXITrig1;
            task.Sync.TimeBaseExport = SyncSignalTernimal.PXITrig2;
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "obrotix_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.2;
            // Over a longer earlier file.
            File.WriteAllBytes(task.Record.FilePath, new byte[100000]);
            task.Start();
            double length = 0;
            bool done = false;
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            // Stop returns, and so does a second one (as the finalizer makes).
            for (int i = 0; i < 2; i++)
            {
                // Each Stop runs on a background thread joined for 5 s, so a Stop that hangs fails
                // the assertion instead of blocking the test run.
                var stop = new Thread(task.Stop) { IsBackground = true };
                stop.Start();
                Assert.True(stop.Join(5000));
            }
            Assert.True(done);
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            // One channel gives 2000 samples × 4 bytes = 8000 bytes for 0.2 s, not the 100000
            // bytes written before.
            Assert.Equal((int)(length * 10000) * 4, file.Length);
            Assert.Equal(Code(1999, 0), BitConverter.ToInt32(file, 1999 * 4));
        }

        [Fact]
        public void SampleRateBelowTheCardsFloorIsRefused()
        {
            var task = NewAITask(AIMode.Finite, 10, 0);
            // 1000 S/s is below the card's floor; the setter accepts it, and Start refuses it with
            // ErrorParam.
            task.SampleRate = 1000;
            var e = Assert.Throws<VALDERIX.JYDriverException>(() => task.Start());
            Assert.Equal(VALDERIX.JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }
    }
}
