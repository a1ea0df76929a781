/*
 * Runs JYPXIe69852AITask on board 0 through finite, retriggered, continuous, record and raw reads.
 * It compares the returned values with Raw, which recomputes the sample the native library gives
 * at index n of channel c. A scaled value is expected to equal raw / 32768 times the channel's
 * upper range limit, to nine decimal places. Each test builds its own task, adds channels before
 * Start, reads and then Stops. The record tests poll GetRecordStatus until done and derive the
 * file size from the reported length. The last tests check that a channel off the card and too low
 * a rate throw JYDriverException.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using JYPXIe69852;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;
using JYDriverExceptionPublic = VALDERIX.JYDriverExceptionPublic;

namespace Tests
{
    // Jobs of 020 on the stand-in stubs/native/WD-Dask64.c: AI finite, continuous and record to file.
    public class JYPXIe69852Tests
    {
        // The stand-in's raw sample n of channel c (1/4 full scale sine plus c/32 full scale).
        static short Raw(int n, int c) => (short)Math.Round(8192.0 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + 1024.0 * c, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Gives a board 0 task in the given mode at 1e6 S/s; tests that need another rate
        /// overwrite SampleRate after this call.
        /// </summary>
        static JYPXIe69852AITask NewAITask(AIMode mode)
        {
            var task = new JYPXIe69852AITask(0);
            task.Mode = mode;
            task.SampleRate = 1e6;
            return task;
        }

        [Fact]
        public void FiniteAIScalesEachChannelByItsRange()
        {
            var task = NewAITask(AIMode.Finite);
            // Channels fill buffer columns in the order they are added: channel 1 (±0.2) goes to
            // column 0 and channel 0 (±10) to column 1, as the asserts below expect.
            task.AddChannel(1, -0.2, 0.2);
            // AC coupling and high impedance leave the expected values unchanged; only the range
            // enters the scaling.
            task.AddChannel(0, -10, 10, AICoupling.AC, AIImpedance.ImpedanceHigh);
            task.SamplesToAcquire = 1000;
            task.Start();
            var buf = new double[1000, 2];
            task.ReadData(ref buf, 1000, 5000);
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            for (int n = 0; n < 1000; n++)
            {
                // Worked example for n = 25: Raw(25, 1) = round(8192 × sin(π/2) + 1024) = 9216,
                // and 9216 / 32768 × 0.2 = 0.05625.
                Assert.Equal(Raw(n, 1) / 32768.0 * 0.2, buf[n, 0], 9);
                Assert.Equal(Raw(n, 0) / 32768.0 * 10, buf[n, 1], 9);
            }
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks), the next block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = NewAITask(AIMode.Finite);
            task.AddChannel(1, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 2500;
            // Checking index 2499 of the returned buffer catches a block that ended before its
            // 2500th sample.
            var buf = BackToBackBlocks.SecondBlock(task, 2500, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 2500, 5000), () => task.Stop());
            Assert.Equal(Raw(2499, 1) / 32768.0 * 10, buf[2499, 0], 9);
        }

        /// <summary>
        /// A retriggered run of 3 shots returns their samples in order (1024 a shot, so the run is no whole number
        /// of the stand-in wave's 100-sample periods).
        /// </summary>
        [Fact]
        public void RetriggeredFiniteAIReturnsEveryShot()
        {
            var task = NewAITask(AIMode.Finite);
            task.AddChannel(1, -10, 10);
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1024;
            // ReTriggerCount 3 gives 3 shots of SamplesToAcquire each from one Start, so 3 × 1024
            // = 3072 samples are read in a single call.
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = 3;
            task.Start();
            var buf = new double[3072, 1];
            task.ReadData(ref buf, 3072, 5000);
            task.Stop();
            for (int n = 0; n < 3072; n++)
            {
                // n runs on across shot edges, so sample 1024 (the first of shot 2) is expected to
                // be Raw(24, 1), with no gap or repeat between shots.
                Assert.Equal(Raw(n, 1) / 32768.0 * 10, buf[n, 0], 9);
            }
        }

        /// <summary>
        /// From the workspace: the config form's OK with its default mode Frame (1000 samples), then Start gives a block.
        /// </summary>
        [Fact]
        public void ConfigFormFrameGivesARunThatReturnsABlock()
        {
            var df = new JalvaVio.MainDAQForm("JYPXIe69852:0");
            df.Show();
            using (var form = new JalvaVio.AI.Config.JYPXIe69852AIConfigForm("JYPXIe69852:0"))
            {
                form.Show();
                ((System.Windows.Forms.NumericUpDown)form.Controls.Find("numSampleToAcq", true)[0]).Value = 1000;
                // btn_Check_Click is non-public, so it is invoked by reflection with the form as
                // sender, as an OK click would.
                form.GetType().GetMethod("btn_Check_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            // Reset before StartAI, so that the Wait below is released only by a block set after
            // this Start.
            df.AIInfo.ViewDataSetEvent.Reset();
            df.StartAI();
            Assert.True(df.AIInfo.ViewDataSetEvent.Wait(5000));
            df.StopAI();
            df.Close();
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewAITask(AIMode.Continuous);
            task.AddChannel(1, -2, 2);
            task.Start();
            var buf = new double[3000, 1];
            task.ReadData(ref buf, 3000, 5000);
            // The second read overwrites buf with samples 3000 to 5999, so index 0 is compared
            // with sample 3000 and index 2999 with sample 5999.
            task.ReadData(ref buf, 3000, 5000);
            task.Stop();
            Assert.Equal(Raw(3000, 1) / 32768.0 * 2, buf[0, 0], 9);
            Assert.Equal(Raw(5999, 1) / 32768.0 * 2, buf[2999, 0], 9);
        }

        [Fact]
        public void RecordWritesRawSamplesToFile()
        {
            var task = NewAITask(AIMode.Record);
            // Channel -1 adds every channel; the file checks below show two, channel 0 then
            // channel 1 in each scan.
            task.AddChannel(-1, -10, 10);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "jypxie69852_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.1;
            task.Start();
            double length = 0;
            bool done = false;
            // Polls every 10 ms for up to 500 tries (about 5 s) and ends early once done; length
            // keeps the last reported recorded time in seconds.
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            byte[] file = File.ReadAllBytes(task.Record.FilePath);
            File.Delete(task.Record.FilePath);
            Assert.True(done);
            // Expected size is scans × 2 channels × 2 bytes; for a length of 0.1 s at 1e6 S/s that
            // is 100000 scans, or 400000 bytes.
            Assert.Equal((int)Math.Round(length * 1e6) * 2 * 2, file.Length);
            // Checks every 997th scan; each 4-byte scan holds channel 0's Int16 and then channel
            // 1's.
            for (int n = 0; n < file.Length / 4; n += 997)
            {
                Assert.Equal(Raw(n, 0), BitConverter.ToInt16(file, n * 4));
                Assert.Equal(Raw(n, 1), BitConverter.ToInt16(file, n * 4 + 2));
            }
        }

        [Fact]
        public void RawReadIntoAFlatBufferOfOddLengthLeavesTheSlotPastTheLastScan()
        {
            var task = NewAITask(AIMode.Finite);
            task.AddChannel(-1, -10, 10);
            task.SamplesToAcquire = 1000;
            task.Start();
            // 1000 scans of 2 channels fill indexes 0 to 1999 scan by scan; index 2000 holds the
            // marker 7, which must survive the read.
            var buf = new short[2001];
            buf[2000] = 7;
            task.ReadRawData(ref buf, 5000);
            task.Stop();
            // Index 1999 is scan 999, channel 1 (999 × 2 + 1).
            Assert.Equal(Raw(999, 1), buf[1999]);
            Assert.Equal(7, buf[2000]);
        }

        [Fact]
        public void StopReleasesAWaitUntilDoneOnAnotherThread()
        {
            var task = NewAITask(AIMode.Continuous);
            task.AddChannel(1, -2, 2);
            task.Start();
            bool done = false;
            // On a continuous task, WaitUntilDone without a timeout blocks until Stop; done keeps
            // its return value.
            var waiter = new Thread(() => done = task.WaitUntilDone()) { IsBackground = true };
            waiter.Start();
            // The sleep gives the waiter time to enter WaitUntilDone; Join(5000) fails the test if
            // Stop does not release it.
            Thread.Sleep(100);
            task.Stop();
            Assert.True(waiter.Join(5000));
            Assert.True(done);
        }

        [Fact]
        public void RecordOverALongerFileLeavesOnlyTheNewRecord()
        {
            var task = NewAITask(AIMode.Record);
            task.AddChannel(-1, -10, 10);
            task.Record.FilePath = Path.Combine(Path.GetTempPath(), "jypxie69852_record_" + Guid.NewGuid() + ".bin");
            task.Record.Mode = RecordMode.Finite;
            task.Record.Length = 0.1;
            // The 1000000 zero bytes exceed the 0.1 s record (400000 bytes), so a matching size
            // shows the old tail was cut off.
            File.WriteAllBytes(task.Record.FilePath, new byte[1000000]);
            task.Start();
            double length = 0;
            bool done = false;
            for (int i = 0; i < 500 && !done; i++)
            {
                Thread.Sleep(10);
                task.GetRecordStatus(out length, out done);
            }
            task.Stop();
            long size = new FileInfo(task.Record.FilePath).Length;
            File.Delete(task.Record.FilePath);
            Assert.True(done);
            Assert.Equal((int)Math.Round(length * 1e6) * 2 * 2, size);
        }

        [Fact]
        public void ChannelOutsideTheCardIsRefused()
        {
            var task = new JYPXIe69852AITask(0);
            // Channel 2 is off the card, so the whole list is refused and channel 0 is not added
            // either.
            var e = Assert.Throws<JYDriverException>(() => task.AddChannel(new[] { 0, 2 }, -2, 2));
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
            Assert.Empty(task.Channels);
        }

        [Fact]
        public void SampleRateBelowTheCardsFloorIsRefusedAtStart()
        {
            var task = NewAITask(AIMode.Finite);
            task.AddChannel(0, -2, 2);
            // The setter takes 1000 S/s; the card's lowest rate is checked only when Start runs.
            task.SampleRate = 1000;
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(-10002, e.ErrorCode);   // SolbeNorCode.ErrorParam
        }
    }
}
