/*
 * Tests that drive the AlsaDex AI, CI, AO, DI and DO tasks on board 0 through their public
 * members. Each test builds its own tasks, so no state carries over between tests. Read samples
 * are compared with Volts, and record files are checked by their byte length and their last
 * double. Refused settings are checked by the exception type and its ExceptionName, or by
 * VALDERIX.JYDriverException from the record status.
 */
using System;
using System.Threading;
using AlsaDex;
using JYDriverExceptionPublic = BelbeDex.JYDriverExceptionPublic;
using Xunit;

namespace Tests
{
    // Jobs of 012 on the stand-in stubs/native/AlsaDexCore.c: AI, CI, AO, DI, DO.
    public class AlsaDexTests
    {
        // The stand-in's wave in volts: 1/4 full scale sine of period 100 plus channel/64, full scale 10 V.
        static double Volts(int k, int channel) => Math.Round((0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 64.0) * 2147483647.0, MidpointRounding.AwayFromZero) / 2147483647.0 * 10;

        [Fact]
        public void FiniteAIReadsInterleavedVolts()
        {
            // Channels 2 and 17 fill columns 0 and 1 of buf, one row per sample.
            var task = new AlsaDexAITask(0);
            task.AddChannel(new[] { 2, 17 }, -10, 10, AITerminal.RSE);
            task.Mode = AIMode.Finite;
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1000;
            task.Start();
            // At 10 kS/s the 1000 samples take 0.1 s, so waiting up to 1 s for all of them keeps
            // the read from depending on its 10 s timeout.
            Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 1000UL, 1000));
            var buf = new double[1000, 2];
            task.ReadData(ref buf, 1000, 10000);
            task.Stop();
            // Every 37th sample (0, 37, …, 999) falls at many phases of the period of 100, and 12
            // places hold because Volts repeats the same quantization. For example, k = 25 on
            // channel 2 gives (0.25 + 2/64) * 10 = 2.8125 V.
            for (int k = 0; k < 1000; k += 37)
            {
                Assert.Equal(Volts(k, 2), buf[k, 0], 12);
                Assert.Equal(Volts(k, 17), buf[k, 1], 12);
            }
        }

        /// <summary>
        /// Each case's samples is rate * seconds: 10000 * 0.2 = 2000, and 5 * 1 = 5.
        /// </summary>
        [Theory]
        [InlineData(10000, 0.2, 2000)]
        // Below 10 S/s a tenth of a second is no whole sample: the record still takes its length.
        [InlineData(5, 1, 5)]
        public void FiniteRecordWritesItsLengthAndEnds(double rate, double seconds, int samples)
        {
            var path = System.IO.Path.GetTempFileName();
            var task = new AlsaDexAITask(0);
            task.AddChannel(new[] { 2, 17 }, -10, 10, AITerminal.RSE);
            task.Mode = AIMode.Record;
            task.SampleRate = rate;
            task.Record.FilePath = path;
            task.Record.Length = seconds;
            task.Start();
            // Polls every 20 ms until the status reports done, or until the record length plus 2 s
            // has passed.
            bool done = false;
            for (var deadline = DateTime.Now.AddSeconds(seconds + 2); !done && DateTime.Now < deadline; Thread.Sleep(20))
                task.GetRecordStatus(out double length, out done);
            task.Stop();
            Assert.True(done);
            var data = System.IO.File.ReadAllBytes(path);
            System.IO.File.Delete(path);
            // The file holds only the raw doubles: for example 2000 samples * 2 channels * 8 bytes
            // = 32000 bytes.
            Assert.Equal(samples * 2 * 8, data.Length);
            // The last double is channel 17's value of the last sample, so each sample's channels
            // are stored in the order they were added.
            Assert.Equal(Volts(samples - 1, 17), BitConverter.ToDouble(data, data.Length - 8), 12);
        }

        [Fact]
        public void RecordWriteErrorIsReportedByTheStatus()
        {
            var task = new AlsaDexAITask(0);
            task.AddChannel(0, -10, 10, AITerminal.RSE);
            task.Mode = AIMode.Record;
            task.SampleRate = 10000;
            // Every write to /dev/full fails, so the recording hits a write error as soon as it
            // writes.
            task.Record.FilePath = "/dev/full";
            task.Start();
            var deadline = DateTime.Now.AddSeconds(2);
            // The loop ends only by an exception; if GetRecordStatus raises none within 2 s,
            // Assert.Throws fails.
            Assert.Throws<VALDERIX.JYDriverException>(() =>
            {
                while (DateTime.Now < deadline)
                {
                    task.GetRecordStatus(out double length, out bool done);
                    Thread.Sleep(20);
                }
            });
            task.Stop();
        }

        [Fact]
        public void SinglePointAIRefusesAShortBufferAndFillsALongerOne()
        {
            var task = new AlsaDexAITask(0);
            task.AddChannel(new[] { 2, 17 }, -10, 10, AITerminal.RSE);
            task.Mode = AIMode.Single;
            var shortBuf = new double[1];
            // A single entry cannot hold one value for each of the two channels.
            var e = Assert.Throws<JYDriverException>(() => task.ReadSinglePoint(ref shortBuf));
            Assert.Equal(JYDriverExceptionPublic.InvalidUserDataBuffer, e.ExceptionName);
            var buf = new double[] { 99, 99, 99, 99 };
            task.ReadSinglePoint(ref buf);
            task.Stop();
            // At the same sample the sine term cancels, leaving the offset difference (17 - 2) /
            // 64 * 10 = 2.34375 V.
            Assert.Equal((17 - 2) / 64.0 * 10, buf[1] - buf[0], 6);
            // Only one entry per channel is written, so the third entry keeps its 99.
            Assert.Equal(99, buf[2]);
        }

        [Fact]
        public void CICountsEdgesFromTheInitialCountAndKeepsTheMeasuredValue()
        {
            var task = new AlsaDexCITask(0, 1);
            task.EdgeCounting.InitialCount = 5;
            task.Start();
            uint count = 0;
            task.ReadSinglePoint(ref count);
            // Each read adds 2000 edges to InitialCount 5, giving 2005 and then 4005.
            Assert.Equal(2005u, count);
            task.ReadSinglePoint(ref count);
            Assert.Equal(4005u, count);
            task.Stop();
            // Frequency keeps the driver's first value, period its second.
            double value = 0;
            task.Type = CIType.Frequency;
            task.Start();
            task.ReadSinglePoint(ref value);
            Assert.Equal(2000, value, 9);
            task.Stop();
            task.Type = CIType.Period;
            task.Start();
            task.ReadSinglePoint(ref value);
            task.Stop();
            // 1 / 2000 s = 0.0005 s, which matches the 2000 Hz frequency read above.
            Assert.Equal(1 / 2000.0, value, 12);
        }

        [Fact]
        public void AOWritesFiniteWaveformAndFinishes()
        {
            var task = new AlsaDexAOTask(0);
            task.AddChannel(0);
            // Channel 3 gets a ±5 V range, so its constant -1 V below is within range.
            task.AddChannel(3, -5, 5);
            task.Mode = AOMode.Finite;
            task.UpdateRate = 10000;
            task.SamplesToUpdate = 100;
            var buf = new double[100, 2];
            for (int k = 0; k < 100; k++)
            {
                buf[k, 0] = Volts(k, 0);
                buf[k, 1] = -1;
            }
            task.WriteData(buf, 1000);
            task.Start();
            // 100 samples at 10 kS/s take 10 ms, well within the 1 s wait.
            Assert.True(task.WaitUntilDone(1000));
            task.Stop();
        }

        [Fact]
        public void DOLevelsWrittenBeforeStartGoOutAtStart()
        {
            var doTask = new AlsaDexDOTask(0);
            doTask.Mode = DOMode.OnDemand;
            doTask.AddChannel(4);
            var levels = new[] { true, false, false, true, true, false, true, false };
            // The levels are written before Start, and DI reads them back without a Start of its
            // own.
            doTask.WriteSinglePoint(levels);
            doTask.Start();
            var diTask = new AlsaDexDITask(0);
            diTask.AddChannel(4);
            var read = new bool[8];
            diTask.ReadSinglePoint(ref read);
            Assert.Equal(levels, read);
        }

        [Fact]
        public void DIReadsWhatDOLastWroteOnEachPort()
        {
            var doTask = new AlsaDexDOTask(0);
            doTask.AddChannel(1);
            doTask.AddChannel(2);
            doTask.Start();
            // The ten levels fill port 1 with entries 0–7 and port 2's first two lines with
            // entries 8–9 (false, true). Port 2's other lines read false.
            doTask.WriteSinglePoint(new[] { true, true, false, false, false, false, false, false, false, true });
            var diTask = new AlsaDexDITask(0);
            diTask.Mode = DIMode.Edge;
            diTask.AddChannel(2);
            // Adding port 2 a second time throws nothing, and the eight-entry read still holds
            // port 2's eight levels.
            diTask.AddChannel(2);
            diTask.Start();
            var read = new bool[8];
            diTask.ReadSinglePoint(ref read);
            Assert.Equal(new[] { false, true, false, false, false, false, false, false }, read);
        }

        [Fact]
        public void SettingsOutsideTheCardAreRefused()
        {
            var ai = new AlsaDexAITask(0);
            // Channel 9 with a Differential terminal is refused when it is added.
            var e = Assert.Throws<JYDriverException>(() => ai.AddChannel(9, -10, 10, AITerminal.Differential));
            Assert.Equal(JYDriverExceptionPublic.ChannelNumberParameterInvalid, e.ExceptionName);
            // Four channels share the 500 kS/s converter.
            ai.AddChannel(new[] { 0, 1, 2, 3 });
            // Four channels at 200 kS/s need 800 kS/s, above the 500 kS/s limit. The setter
            // accepts the rate and Start refuses it.
            ai.SampleRate = 200000;
            e = Assert.Throws<JYDriverException>(() => ai.Start());
            Assert.Equal(JYDriverExceptionPublic.SampleRateParameterInvalid, e.ExceptionName);
            var ao = new AlsaDexAOTask(0);
            // The setter refuses 3 MS/s, and Start with no channel added throws as well.
            Assert.Throws<JYDriverException>(() => ao.UpdateRate = 3e6);
            Assert.Throws<JYDriverException>(() => ao.Start());
            var ci = new AlsaDexCITask(0, 0);
            var counts = new uint[4];
            ci.Mode = CIMode.Finite;
            ci.Start();
            // In Finite mode a single-point read after Start is refused.
            e = Assert.Throws<JYDriverException>(() => ci.ReadSinglePoint(ref counts[0]));
            Assert.Equal(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, e.ExceptionName);
            ci.Stop();
        }
    }
}
