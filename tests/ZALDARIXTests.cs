/*
 * Tests the 9813 analog-input task on board 0: a finite two-channel acquisition checked against
 * the expected waveform, when the task reports done, and the settings the driver refuses. Each
 * task test first calls RemoveChannel(-1) and then adds its own channels. It stops the task in a
 * finally block, so a failed assertion still stops the board before the next test opens it.
 */
using System;
using System.Threading;
using Xunit;
using ZALDARIX;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 001 on the stand-in stubs/native/JY9813Core.c: device open and reference clock, and
    // 9813 AI as the program's SPJY*9813AITask and config forms drive it.
    public class ZALDARIXTests
    {
        // The stand-in's waveform: 1/4 full scale sine of period 100 plus channel/32 full scale, on the channel's range.
        static double Wave(int k, int channel, double low, double high) =>
            (0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 32.0) * (high - low) / 2 + (high + low) / 2;

        [Fact]
        public void FiniteAIReadsTheChannelsOnTheirRanges()
        {
            var task = new JY9813AITask(0);
            task.RemoveChannel(-1);
            task.AddChannel(new[] { 1, 3 }, -5, 5, AICoupling.DC, AIImpedance.Impedance50Ohm);
            task.Mode = AIMode.Finite;
            task.SampleRate = 1e6;
            task.SamplesToAcquire = 500;
            task.Trigger.Type = AITriggerType.Analog;
            task.Trigger.Analog.Comparator = AIAnalogTriggerComparator.Window;
            task.Start();
            try
            {
                // SpinUntil returns false after 1000 ms, so a task that never buffers all 500
                // samples fails the test instead of hanging.
                Assert.True(SpinWait.SpinUntil(() => task.AvailableSamples == 500UL, 1000));
                Assert.True(task.WaitUntilDone(-1));
                // Rows are samples and columns are channels in AddChannel order, so column 0 holds
                // channel 1 and column 1 holds channel 3.
                var buf = new double[500, 2];
                task.ReadData(ref buf, -1);
                // Stepping by 37 checks 14 samples, at k = 0, 37, …, 481.
                for (int k = 0; k < 500; k += 37)
                {
                    // At k = 0 the sine term is zero, so channel 1 expects (1/32)·5 = 0.15625 V
                    // and channel 3 expects 0.46875 V, to nine decimals.
                    Assert.Equal(Wave(k, 1, -5, 5), buf[k, 0], 9);
                    Assert.Equal(Wave(k, 3, -5, 5), buf[k, 1], 9);
                }
            }
            finally
            {
                task.Stop();
            }
            // This is checked after the finally block, so it holds once Stop has run.
            Assert.Equal(0, (int)task.AvailableSamples);
        }

        [Fact]
        public void FiniteAIIsDoneWhenItsSamplesAreTransferred()
        {
            var task = new JY9813AITask(0);
            task.RemoveChannel(-1);
            task.AddChannel(new[] { 0 }, -1, 1, AICoupling.DC, AIImpedance.ImpedanceHigh);
            task.Mode = AIMode.Finite;
            task.SampleRate = 2000;
            task.SamplesToAcquire = 400;
            task.Start();
            try
            {
                // At 2000 S/s the 400 samples take 200 ms, so a 50 ms wait must still find the
                // task running.
                Assert.False(task.WaitUntilDone(50));
                var buf = new double[400];
                // All 400 samples are read here, and the next wait expects that transfer to
                // complete the task.
                task.ReadData(ref buf, 1000);
                Assert.True(task.WaitUntilDone(1000));
            }
            finally
            {
                task.Stop();
            }
        }

        [Fact]
        public void WrongBoardChannelRateAndClockChangeWhileRunningAreRefused()
        {
            Assert.Throws<JYDriverException>(() => JY9813Device.GetInstance(1));
            var task = new JY9813AITask(0);
            task.RemoveChannel(-1);
            // Channel 4 is refused. Adding channel 0 alone on the next line then succeeds.
            Assert.Throws<JYDriverException>(() => task.AddChannel(new[] { 0, 4 }, -1, 1, AICoupling.AC, AIImpedance.ImpedanceHigh));
            task.AddChannel(new[] { 0 }, -1, 1, AICoupling.AC, AIImpedance.ImpedanceHigh);
            task.SampleRate = 100;
            // The 100 S/s rate is set without error and is refused only at Start.
            Assert.Throws<JYDriverException>(() => task.Start());
            task.SampleRate = 1e6;
            task.Start();
            try
            {
                // Committing the device's reference clock fails while this task is running.
                Assert.Throws<JYDriverException>(() => JY9813Device.GetInstance(0).ReferenceClock.Commit());
            }
            finally
            {
                task.Stop();
            }
        }
    }
}
