/*
 * Drives the card-0 AI, DI and DO task classes end to end and checks their results against the
 * expected waveform from Volts. Each AI test builds its task through NewTask, then runs Start, one
 * or more reads and Stop in that order. It compares selected samples with Volts at the matching
 * sample index, so the continuous and back-to-back tests show that the index carries on across
 * reads and runs. The DO/DI test writes lines and reads them back. The last test checks which
 * settings raise JYDriverException and with which ExceptionName.
 */
using System;
using OBNORIA;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;
using JYDriverExceptionPublic = VALDERIX.JYDriverExceptionPublic;

namespace Tests
{
    // Jobs of 002 on the stand-in stubs/JYInterop (USB62405Import): AI finite and continuous, DI, DO.
    public class OBNORIATests
    {
        // The stand-in's 24-bit code in volts: 1/4 full scale sine of period 100 plus channel/32, full scale 10 V.
        static double Volts(int k, int channel) => Math.Round((0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 32.0) * 8388608, MidpointRounding.AwayFromZero) / 8388608 * 10;

        /// <summary>
        /// Every channel gets the ±10 V range, DC coupling and the differential terminal at 10000
        /// S/s, so the 10 V full scale in Volts applies to all reads; callers set SamplesToAcquire
        /// or trigger settings afterwards, before Start.
        /// </summary>
        static OBNORIAAITask NewTask(AIMode mode, params int[] channels)
        {
            var task = new OBNORIAAITask(0);
            task.AddChannel(channels, -10, 10, Coupling.DC, AITerminal.Differential);
            task.Mode = mode;
            task.SampleRate = 10000;
            return task;
        }

        [Fact]
        public void FiniteAIReadsScaledSamplesAndFinishes()
        {
            var task = NewTask(AIMode.Finite, 0, 2);
            task.SamplesToAcquire = 1000;
            task.Start();
            Assert.True(task.WaitUntilDone(5000));
            var buf = new double[1000, 2];
            // WaitUntilDone has already returned true, so all 1000 samples are in; buf is
            // [samples, channels], its columns in the order of the channel list given to NewTask.
            task.ReadData(ref buf, 5000);
            task.Stop();
            // A step of 37 checks 28 samples spread over several periods of the 100-sample sine,
            // for example k = 37, which Volts maps to sin(2π·0.37).
            for (int k = 0; k < 1000; k += 37)
            {
                Assert.Equal(Volts(k, 0), buf[k, 0], 12);
                Assert.Equal(Volts(k, 2), buf[k, 1], 12);
            }
        }

        [Fact]
        public void ContinuousAIReadsFollowOnAcrossReads()
        {
            var task = NewTask(AIMode.Continuous, 3);
            task.Start();
            var buf = new double[500];
            task.ReadData(ref buf, 5000);
            // The second read returns samples 500 to 999, continuing where the first ended, so
            // buf[0] is compared with Volts(500, 3) and buf[499] with Volts(999, 3).
            task.ReadData(ref buf, 5000);
            task.Stop();
            Assert.Equal(Volts(500, 3), buf[0], 12);
            Assert.Equal(Volts(999, 3), buf[499], 12);
        }

        /// <summary>
        /// Frame mode: the driver ends a finite block with a Stop of its own on another thread; when that Stop comes
        /// after the next Start (see BackToBackBlocks, with the thread pool busy, as this Stop takes no lock), the next
        /// block must still read all its samples.
        /// </summary>
        [Fact]
        public void FiniteBlocksBackToBackEachReadAllTheirSamples()
        {
            var task = NewTask(AIMode.Finite, 1);
            task.SamplesToAcquire = 2500;
            // Only the second block's buffer comes back here; its final sample at index 2499
            // matching Volts(2499, 1) shows that block read all 2500 samples.
            var buf = BackToBackBlocks.SecondBlock(task, 2500, () => task.Start(), (ref double[,] b) => task.ReadData(ref b, 2500, 5000), () => task.Stop(), true);
            Assert.Equal(Volts(2499, 1), buf[2499, 0], 12);
        }

        [Fact]
        public void ContinuousAfterARetriggeredRunReadsFollowOn()
        {
            var task = NewTask(AIMode.Finite, 3);
            task.SamplesToAcquire = 500;
            // The count is cleared again before the switch to continuous, because a continuous
            // task with a retrigger count is refused at Start, as the last test shows.
            task.Trigger.ReTriggerCount = 2;
            task.Start();
            Assert.True(task.WaitUntilDone(5000));
            task.Stop();
            task.Trigger.ReTriggerCount = 0;
            task.Mode = AIMode.Continuous;
            task.Start();
            var buf = new double[500];
            task.ReadData(ref buf, 5000);
            task.ReadData(ref buf, 5000);
            task.Stop();
            // After two continuous reads of 500, buf[499] must hold the waveform at sample 999, as
            // in a continuous run started fresh.
            Assert.Equal(Volts(999, 3), buf[499], 12);
        }

        [Fact]
        public void DOLinesReadBackOnDILines()
        {
            var doTask = new OBNORIADOTask(0);
            doTask.AddChannel(new[] { 0, 1 });
            doTask.Start();
            doTask.WriteSinglePoint(new[] { true, false });
            var diTask = new OBNORIADITask(0);
            diTask.AddChannel(new[] { 1, 0 });
            var read = new bool[2];
            diTask.ReadSinglePoint(ref read);
            Assert.Equal(new[] { false, true }, read);
            doTask.RemoveChannel(0);
            doTask.AddChannel(new[] { 1 });
            doTask.WriteSinglePoint(new[] { true });
            diTask.ReadSinglePoint(ref read);
            Assert.Equal(new[] { true, false }, read);
        }

        [Fact]
        public void SettingsOutsideTheCardAreRefused()
        {
            var task = new OBNORIAAITask(0);
            // A low limit above the high limit is refused, as is channel 4, which lies outside the
            // card's channels.
            Assert.Throws<JYDriverException>(() => task.AddChannel(0, 5, -5));
            Assert.Throws<JYDriverException>(() => task.AddChannel(4));
            task = NewTask(AIMode.Finite, 0);
            // The setter accepts 200000 S/s; only Start refuses it, with ErrorParam.
            task.SampleRate = 200000;
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
            // Retriggering needs a finite acquisition.
            task = NewTask(AIMode.Continuous, 0);
            task.Trigger.ReTriggerCount = 2;
            Assert.Throws<JYDriverException>(() => task.Start());
            var doTask = new OBNORIADOTask(0);
            // Writing to a DO task that has no channels and was never started fails with
            // CannotCall rather than ErrorParam.
            e = Assert.Throws<JYDriverException>(() => doTask.WriteSinglePoint(new bool[0]));
            Assert.Equal(JYDriverExceptionPublic.CannotCall, e.ExceptionName);
            Assert.Throws<JYDriverException>(() => new OBNORIADITask(0).AddChannel(new[] { 2 }));
        }
    }
}
