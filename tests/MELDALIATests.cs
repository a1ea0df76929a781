/*
 * These xUnit tests drive the counter input, counter output and digital line tasks of a card at
 * board 0. They check the values each read returns, the pulse counts each write sends, and the
 * errors Start or the constructor raise. Each test builds a task, sets Type, Mode and counts
 * before Start, then reads, writes or waits before Stop. A stopped task can be given a new Type
 * and started again. Count gives the expected edge count, so the asserts can trace sample n of
 * counter c without hard-coding each value.
 */
using System;
using System.Linq;
using MELDALIA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test uses board 0 except the absent-board case. Tasks that share a counter or terminal
    /// must be stopped before another task claims it, so the tests call Stop even when Start was
    /// expected to fail.
    /// </summary>
    public class MELDALIATests
    {
        // The stand-in (stubs/native/JY5211Core.c): count n (from 1) of counter c steps by n*(c+1)
        // from the initial count; measurements of counter c are 0.0004*(c+1) s and 0.0006*(c+1) s.
        static uint Count(uint init, int n, int channel, bool down) => down ? init - (uint)(n * (channel + 1)) : init + (uint)(n * (channel + 1));

        [Fact]
        public void EdgeCountingReadsTheBufferedCounts()
        {
            // Counter 1 steps by n*2, so counting down from 100 the five buffered counts are 98,
            // 96, 94, 92 and 90.
            var task = new JY5211CITask(0, 1);
            task.Type = CIType.EdgeCounting;
            task.Mode = CIMode.Finite;
            task.SamplesToAcquire = 5;
            task.EdgeCounting.InitialCount = 100;
            task.EdgeCounting.Direction = CountDirection.CountDown;
            task.Start();
            // WaitUntilDone must report true within 1000 ms before ReadData, so the five-sample
            // finite run has finished and the buffer is full.
            Assert.True(task.WaitUntilDone(1000));
            var buf = new uint[5];
            task.ReadData(ref buf);
            task.Stop();
            for (int n = 0; n < 5; n++)
                Assert.Equal(Count(100, n + 1, 1, true), buf[n]);
        }

        [Fact]
        public void FrequencyPeriodAndPulseComeFromTheTwoMeasuredParts()
        {
            // On counter 0 the two parts sum to 0.001 s, so Frequency reads 1/0.001 = 1000 and
            // Period reads 0.001. Pulse returns the 0.0006 part as high and the 0.0004 part as
            // low.
            var task = new JY5211CITask(0, 0);
            task.Mode = CIMode.Single;
            double value, high, low;
            task.Type = CIType.Frequency;
            task.Start();
            task.ReadSinglePoint(out value);
            task.Stop();
            Assert.Equal(1000, value, 6);
            // The same task is reused: changing Type between a Stop and the next Start is enough
            // to switch measurement.
            task.Type = CIType.Period;
            task.Start();
            task.ReadSinglePoint(out value);
            task.Stop();
            Assert.Equal(0.001, value, 9);
            task.Type = CIType.Pulse;
            task.Start();
            task.ReadSinglePoint(out high, out low);
            task.Stop();
            Assert.Equal(0.0006, high, 9);
            Assert.Equal(0.0004, low, 9);
        }

        [Fact]
        public void TwoEdgeSeparationReadsBothDirections()
        {
            // Counter 2 scales both parts by 3, giving 0.0012 s in the first array and 0.0018 s in
            // the second for every sample.
            var task = new JY5211CITask(0, 2);
            task.Type = CIType.TwoEdgeSeparation;
            task.Mode = CIMode.Finite;
            task.SamplesToAcquire = 3;
            task.Start();
            double[] first = new double[3], second = new double[3];
            task.ReadData(ref first, ref second);
            task.Stop();
            Assert.All(first, v => Assert.Equal(0.0012, v, 9));
            Assert.All(second, v => Assert.Equal(0.0018, v, 9));
        }

        [Fact]
        public void EncodersCountUpFromTheirInitialCount()
        {
            // Counter 3 steps by 4, so the first X4 read from 10 is 14. After the restart with
            // TwoPulseEncoder from 20, the second read is count 2, 20 + 8 = 28. Each read advances
            // the count, and a new Start begins again from the new initial count.
            var task = new JY5211CITask(0, 3);
            task.Mode = CIMode.Single;
            uint count;
            task.Type = CIType.QuadEncoder;
            task.QuadEncoder.EncodingType = QuadEncodingType.X4;
            task.QuadEncoder.InitialCount = 10;
            task.Start();
            task.ReadSinglePoint(out count);
            task.Stop();
            Assert.Equal(Count(10, 1, 3, false), count);
            task.Type = CIType.TwoPulseEncoder;
            task.TwoPulseEncoder.InitialCount = 20;
            task.Start();
            task.ReadSinglePoint(out count);
            task.ReadSinglePoint(out count);
            task.Stop();
            Assert.Equal(Count(20, 2, 3, false), count);
        }

        [Fact]
        public void FinitePulseTrainSendsEveryWrittenPulse()
        {
            var task = new JY5211COTask(0, 4);
            task.Mode = COMode.Finite;
            // Two pulse samples carry 3 and 5 pulses, so the finite run reports 2 transferred
            // samples and 3 + 5 = 8 pulses.
            task.WriteData(new[] { new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.25, 3), new COPulse(COPulseType.HighLowTime, 1e-6, 2e-6, 5) }, 2);
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            Assert.Equal(2UL, task.TransferedSamples);
            Assert.Equal(8U, task.TransferedPulses);
            task.Stop();
        }

        [Theory]
        [InlineData(COMode.Finite)]
        [InlineData(COMode.ContinuousWrapping)]
        public void AGroupOverThe64MiBBufferIsRefusedAtStart(COMode mode)
        {
            // 5,600,000 samples of 12 bytes exceed the 64 MiB onboard buffer.
            var task = new JY5211COTask(0, 3);
            // The same refusal is expected in Finite and ContinuousWrapping: 5,600,000 × 12 =
            // 67,200,000 bytes against 67,108,864.
            task.Mode = mode;
            task.WriteData(Enumerable.Repeat(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 1), 5600000).ToArray(), 5600000);
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            // Stop follows the refused Start before the name is checked, which releases counter 3
            // for later tests.
            task.Stop();
            Assert.Equal(JYDriverExceptionPublic.PointInvalidInFiniteMode, e.ExceptionName);
        }

        [Fact]
        public void SinglePulseTrainTakesItsPulsesOverTheFrequency()
        {
            // 100 pulses at 1000 Hz take 0.1 s. Just after Start fewer have gone out, and after a
            // 150 ms sleep all 100 have.
            var task = new JY5211COTask(0, 7);
            task.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 100));
            task.Start();
            Assert.True(task.TransferedPulses < 100);
            System.Threading.Thread.Sleep(150);
            Assert.Equal(100U, task.TransferedPulses);
            task.Stop();
        }

        [Fact]
        public void WaitUntilDoneWaitsForASinglePulseTrain()
        {
            var task = new JY5211COTask(0, 7);
            task.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 100));
            task.Start();
            // Single mode also supports WaitUntilDone. The pulse count is taken before Stop, so it
            // reflects the finished train rather than a stopped one.
            bool done = task.WaitUntilDone(1000);
            uint pulses = task.TransferedPulses;
            task.Stop();
            Assert.True(done);
            Assert.Equal(100U, pulses);
        }

        [Fact]
        public void SignalExportsOutliveAStop()
        {
            // Each route is still listed after Stop, so the next Start arms it again and Clear
            // finds it.
            var ci = new JY5211CITask(0, 2);
            ci.SignalExport.Add(CISignalExportSource.StartTrig, SignalExportDestination.PFI0);
            ci.Start();
            ci.Stop();
            // Clear after Stop must still find the route; the test passes only if neither Clear
            // throws.
            ci.SignalExport.Clear(SignalExportDestination.PFI0);
            var co = new JY5211COTask(0, 6);
            co.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 1));
            co.SignalExport.Add(COSignalExportSource.CO_Source, SignalExportDestination.PFI1);
            co.Start();
            co.Stop();
            co.SignalExport.Clear(SignalExportDestination.PFI1);
        }

        [Fact]
        public void DigitalInputReadsWhatOutputWrote()
        {
            var lines = new[] { IOTerminal.PFI20, IOTerminal.PFI21 };
            // Output is stopped before input starts on the same two PFI lines, since a terminal
            // held by a running output task is refused to input, as tested below.
            var output = new JY5211DOTask(0);
            output.AddLine(lines);
            output.Start();
            output.WriteSinglePoint(new[] { true, false });
            output.Stop();
            var input = new JY5211DITask(0);
            input.AddLine(lines);
            input.Start();
            var values = new bool[2];
            input.ReadSinglePoint(ref values);
            input.Stop();
            Assert.Equal(new[] { true, false }, values);
        }

        [Fact]
        public void AbsentBoardIsRefused()
        {
            // Board 1 is absent, so construction, not Start, throws OpenDeviceFailed.
            var e = Assert.Throws<JYDriverException>(() => new JY5211CITask(1, 0));
            Assert.Equal(JYDriverExceptionPublic.OpenDeviceFailed, e.ExceptionName);
        }

        [Fact]
        public void ATerminalHeldByOutputIsRefusedToInput()
        {
            var output = new JY5211DOTask(0);
            output.AddLine(IOTerminal.PFI30);
            output.Start();
            var input = new JY5211DITask(0);
            input.AddLine(IOTerminal.PFI30);
            // The input task is only refused at Start. AddLine on the held PFI30 succeeds.
            var e = Assert.Throws<JYDriverException>(() => input.Start());
            output.Stop();
            Assert.Equal(JYDriverExceptionPublic.HardwareResourceIsReserved, e.ExceptionName);
        }

        [Fact]
        public void ACounterRunsOneTaskAtATime()
        {
            var first = new JY5211CITask(0, 5);
            // Two tasks can be built on counter 5. Only the second Start is refused, and its
            // message names the counter.
            var second = new JY5211CITask(0, 5);
            first.Start();
            var e = Assert.Throws<JYDriverException>(() => second.Start());
            first.Stop();
            Assert.Contains("Counter:5 is reserved", e.Message);
        }

        [Fact]
        public void BufferedPulsesNeedDataBeforeStart()
        {
            var task = new JY5211COTask(0, 6);
            task.Mode = COMode.Finite;
            // A Finite output with no WriteData before Start fails with NoValidDataHasWritten.
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(JYDriverExceptionPublic.NoValidDataHasWritten, e.ExceptionName);
        }
    }
}
