/*
 * Runs xUnit checks on the ELDETO analog-input, digital, counter and pulse-output tasks, comparing
 * each reading with a value rebuilt from the sine pattern S, rounded by Quantized and converted as
 * the class comment states. Finite reads go through ReadFinite, and tests that leave a task
 * running stop it in a finally block. That matters because a running task holds lines or timers
 * that later tasks, in this test or the next, are refused.
 */
using System;
using ELDETO;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 024 on the stand-in stubs/native/USB62401Core.c: raw values are micro-units of volts
    // (ohms on RTD inputs, EMF/10 on thermocouple inputs), the cold junction reads 25 C and the
    // thermocouple conversion is 40 uV/C.
    public class ELDETOTests
    {
        /// <summary>
        /// Sine repeating every 100 samples with amplitude 0.1*(c+1); for example n=25, c=2 gives
        /// sin(π/2)*0.3 = 0.3.
        /// </summary>
        static double S(int n, int c) => 0.1 * (c + 1) * Math.Sin(2 * Math.PI * (n % 100) / 100.0);
        /// <summary>
        /// Rounds to a whole number of micro-units, halves away from zero, so the expected value
        /// matches the integer raw value the task scales.
        /// </summary>
        static double Quantized(double value) => Math.Round(value * 1e6, MidpointRounding.AwayFromZero) * 1e-6;

        /// <summary>
        /// The order matters: the sample count must be set before Start, and Stop comes only after
        /// the read. The buffer has one column per channel, in the order the channels were added.
        /// </summary>
        static double[,] ReadFinite(ELDETOAITask task, int samples, int channels)
        {
            task.SamplesToAcquire = samples;
            task.Start();
            var buf = new double[samples, channels];
            task.ReadData(ref buf, samples, 5000);
            task.Stop();
            return buf;
        }

        [Fact]
        public void FiniteVoltageAI()
        {
            var task = new ELDETOAITask(0);
            // Channels 0 and 2 become columns 0 and 1, which is why column 1 is compared with S(n,
            // 2).
            task.AddChannel(new[] { 0, 2 }, ChannelType.AI_Volt, -2.5, 2.5);
            var buf = ReadFinite(task, 100, 2);
            for (int n = 0; n < 100; n++)
            {
                Assert.Equal(Quantized(S(n, 0)), buf[n, 0], 9);
                Assert.Equal(Quantized(S(n, 2)), buf[n, 1], 9);
            }
        }

        [Fact]
        public void FiniteThermocoupleAIUsesTheColdJunction()
        {
            var task = new ELDETOAITask(0);
            task.AddChannel(1, ChannelType.ThermoCouple_K_Type);
            var buf = ReadFinite(task, 100, 1);
            for (int n = 0; n < 100; n++)
            {
                // For example n=25 gives S=0.2, so the EMF is 0.02 V; 0.02/40e-6 = 500, plus 25
                // gives 525 C.
                Assert.Equal(25 + Quantized(S(n, 1) / 10) / 40e-6, buf[n, 0], 6);
            }
        }

        [Fact]
        public void ContinuousRTDAIGivesDegrees()
        {
            var task = new ELDETOAITask(0);
            task.AddChannel(3, ChannelType.PT100_3Wire);
            // Continuous mode sets no sample count, so the read alone decides how many samples
            // arrive.
            task.Mode = AIMode.Continuous;
            task.Start();
            var buf = new double[300, 1];
            try
            {
                task.ReadData(ref buf, 300, 5000);
            }
            finally
            {
                // Stop runs even if the read throws, so the channel is not left held for later
                // tests.
                task.Stop();
            }
            for (int n = 0; n < 300; n++)
            {
                // For example n=0 gives 110 ohms, and (110-100)/0.3851 is about 25.97 degrees.
                Assert.Equal((Quantized(110 + 10 * S(n, 3)) - 100) / 0.3851, buf[n, 0], 6);
            }
        }

        [Fact]
        public void AIRefusesBadChannelsWithItsOwnMessages()
        {
            var task = new ELDETOAITask(0);
            task.AddChannel(0, ChannelType.AI_Volt);
            Assert.Throws<JYDriverException>(() => task.AddChannel(4, ChannelType.AI_Volt));
            // the refused channel cleared every channel, so the task has none to start with
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal("No channel is added.", e.Message);
        }

        [Fact]
        public void DIReadsBackWhatDOWrote()
        {
            var doTask = new ELDETODOTask(0);
            var diTask = new ELDETODITask(0);
            try
            {
                doTask.AddChannel(new[] { 0, 1 });
                doTask.WriteSinglePoint(new[] { false, true });
                // The DI channels are listed as 1 then 0, so the written {false, true} reads back
                // swapped as {true, false}.
                diTask.AddChannel(new[] { 1, 0 });
                var buf = new bool[2];
                diTask.ReadSinglePoint(ref buf);
                Assert.Equal(new[] { true, false }, buf);
                // A fresh task is used, so this refusal leaves diTask's channels untouched.
                Assert.Throws<JYDriverException>(() => new ELDETODITask(0).AddChannel(4));
            }
            finally
            {
                doTask.Stop();
                diTask.Stop();
            }
        }

        [Fact]
        public void DOStartedAfterDIDrivesItsLines()
        {
            var diTask = new ELDETODITask(0);
            var doTask = new ELDETODOTask(0);
            try
            {
                diTask.AddChannel(new[] { 0 });
                // DI is started before DO is set up, yet the read still sees the line DO drives.
                diTask.Start();
                doTask.AddChannel(new[] { 0 });
                doTask.WriteSinglePoint(new[] { true });
                var buf = new bool[1];
                diTask.ReadSinglePoint(ref buf);
                Assert.True(buf[0]);
            }
            finally
            {
                doTask.Stop();
                diTask.Stop();
            }
        }

        [Fact]
        public void CounterCountsFromItsInitialValue()
        {
            var ciTask = new ELDETOCITask(0) { InitCount = 300 };
            ciTask.Start();
            try
            {
                uint count = 0;
                // Each read here is 1000 above the last, counting up from the initial 300.
                ciTask.ReadCounter(ref count);
                Assert.Equal(1300u, count);
                ciTask.ReadCounter(ref count);
                Assert.Equal(2300u, count);
                double period = 0;
                // A Counter-mode task refuses a period read and reports the mode in its message.
                var e = Assert.Throws<JYDriverException>(() => ciTask.ReadMeasure(ref period));
                Assert.Equal("Not allowed in mode Counter.", e.Message);
            }
            finally
            {
                ciTask.Stop();
            }
        }

        [Fact]
        public void MeasureReadsThePeriodInSeconds()
        {
            var ciTask = new ELDETOCITask(0) { Mode = CIMode.Measure };
            double period = 0;
            ciTask.ReadMeasure(ref period);
            // 80000 ticks at 80e6 Hz is 1e-3 s.
            Assert.Equal(80000 / 80e6, period, 12);
        }

        [Fact]
        public void PulseOutputHoldsTheDigitalLinesUntilStopped()
        {
            var coTask = new ELDETOCOTask(0) { Mode = COMode.ContGatedPulseGen };
            coTask.Start();
            // While the pulse train runs, both a digital input and a counter are refused.
            Assert.Throws<JYDriverException>(() => new ELDETODITask(0).AddChannel(0));
            Assert.Throws<JYDriverException>(() => new ELDETOCITask(0).Start());
            coTask.Stop();
            // After Stop the same digital line is accepted again.
            new ELDETODITask(0).AddChannel(0);
        }
    }
}
