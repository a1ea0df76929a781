/*
 * Tests the JY5500 task classes for analog input and output, counter input and output, and digital
 * input and output. Each test builds its tasks with 0 as the first constructor argument. Most
 * tests follow the same order: create the task, add channels, set the mode and rates, Start, then
 * read or wait, then Stop. Readings are checked against Wave, the expected counts and the rates
 * the card chooses. Other tests check that bad channels, ports and rates throw JYDriverException
 * with a given ErrorCode. The DO and DI tasks are used in pairs, so levels written by one are read
 * back through the other.
 */
using System;
using Xunit;
using ZALLENOR;

namespace Tests
{
    public class ZALLENORTests
    {
        // The stand-in's waveform (stubs/native/JY5500Core.c): volts of channel c at sample k.
        static double Wave(int k, int channel) => 0.1 * (channel + 1) * Math.Sin(2 * Math.PI * (k % 100) / 100);

        [Fact]
        public void FiniteAIReadsTheBoardsWaveform()
        {
            var task = new JY5500AITask(0);
            task.AddChannel(new[] { 1, 3 }, -10, 10);
            task.Mode = AIMode.Finite;
            // 1e8 / 30000 is 3333.33, so the divider becomes 3333 and the rate read back is about
            // 30003.0003 S/s, not 30000.
            task.SampleRate = 30000;
            task.SamplesToAcquire = 100;
            task.Start();
            var data = new double[60, 2];
            // Data columns follow the AddChannel order, so column 0 holds channel 1 and column 1
            // holds channel 3.
            task.ReadData(ref data, 1000);
            // 100 samples were acquired and 60 were read, which leaves 40.
            Assert.Equal(40UL, task.AvailableSamples);
            task.Stop();
            for (int j = 0; j < 60; j++)
            {
                // The check uses 12 decimal places. For example, at j = 25 channel 1 gives 0.2 *
                // sin(pi/2) = 0.2.
                Assert.Equal(Wave(j, 1), data[j, 0], 12);
                Assert.Equal(Wave(j, 3), data[j, 1], 12);
            }
            // The rate is the 100 MHz board clock over a whole divider: 1e8 / 3333.
            Assert.Equal(1e8 / 3333, task.SampleRate, 6);
        }

        [Theory]
        [InlineData(25000, 1, 25000)]
        // Below 10 S/s a tenth of a second is no whole sample: the record still takes its length.
        [InlineData(5, 1, 5)]
        public void FiniteRecordWritesItsLengthAndEnds(double rate, double seconds, int samples)
        {
            // GetTempFileName creates an empty file, and the record then writes into it.
            var path = System.IO.Path.GetTempFileName();
            var task = new JY5500AITask(0);
            task.AddChannel(new[] { 0, 2 });
            task.Mode = AIMode.Record;
            task.SampleRate = rate;
            task.Record.FilePath = path;
            task.Record.Length = seconds;
            // A Stop before the first Start has no recording to end.
            task.Stop();
            task.Start();
            bool done = false;
            // Polls every 20 ms until the record reports done or until the record length plus 2 s
            // has passed.
            for (var deadline = DateTime.Now.AddSeconds(seconds + 2); !done && DateTime.Now < deadline; System.Threading.Thread.Sleep(20))
                task.GetRecordStatus(out double length, out done);
            task.Stop();
            Assert.True(done);
            var data = System.IO.File.ReadAllBytes(path);
            // The file is deleted before the assertions, so it is removed even when one of them
            // fails.
            System.IO.File.Delete(path);
            // The file holds raw doubles for two channels. For example, 25000 samples * 2 * 8
            // bytes is 400000 bytes, and 5 samples is 80 bytes.
            Assert.Equal(samples * 2 * 8, data.Length);
            // The last 8 bytes must be the last sample of channel 2, the second channel added.
            // This means each sample's channel values are written side by side.
            Assert.Equal(Wave(samples - 1, 2), BitConverter.ToDouble(data, data.Length - 8), 12);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = new JY5500AITask(0);
            task.AddChannel(0);
            task.Mode = AIMode.Record;
            task.Record.FilePath = "/no such folder/record.bin";
            // Start has to throw here. Otherwise the Start in Continuous mode below would show
            // nothing about the card being left stopped.
            Assert.Throws<System.IO.DirectoryNotFoundException>(task.Start);
            task.Mode = AIMode.Continuous;
            task.Start();
            task.Stop();
        }

        [Fact]
        public void RecordWriteErrorIsReportedByTheStatus()
        {
            var task = new JY5500AITask(0);
            task.AddChannel(0);
            task.Mode = AIMode.Record;
            // Writes to /dev/full fail because the device is out of space, so the record can open
            // the file but cannot write to it.
            task.Record.FilePath = "/dev/full";
            task.Record.Mode = RecordMode.Infinite;
            task.Start();
            var deadline = DateTime.Now.AddSeconds(2);
            // The write error has to surface from GetRecordStatus within 2 s. If the loop ends
            // without an exception, the test fails.
            Assert.Throws<VALDERIX.JYDriverException>(() =>
            {
                while (DateTime.Now < deadline)
                {
                    task.GetRecordStatus(out double length, out bool done);
                    System.Threading.Thread.Sleep(20);
                }
            });
            task.Stop();
        }

        [Fact]
        public void SignalExportsOutliveAStop()
        {
            // Each route is still listed after Stop, so the next Start arms it again and Clear
            // finds it.
            var ai = new JY5500AITask(0);
            ai.AddChannel(0);
            // Each task exports to its own PFI line, so no two routes share a destination.
            ai.SignalExport.Add(AISignalExportSource.StartTrig, SignalExportDestination.PFI0);
            ai.Start();
            ai.Stop();
            ai.SignalExport.Clear(SignalExportDestination.PFI0);
            var ao = new JY5500AOTask(0);
            ao.AddChannel(0);
            ao.SignalExport.Add(AOSignalExportSource.StartTrig, SignalExportDestination.PFI1);
            ao.Stop();
            ao.SignalExport.Clear(SignalExportDestination.PFI1);
            var ci = new JY5500CITask(0, 1);
            ci.SignalExport.Add(CISignalExportSource.StartTrig, SignalExportDestination.PFI2);
            ci.Start();
            ci.Stop();
            ci.SignalExport.Clear(SignalExportDestination.PFI2);
            var co = new JY5500COTask(0, 1);
            // Sets one pulse at 1000 Hz with a 0.5 duty cycle for the counter to emit.
            co.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.5, 1));
            co.SignalExport.Add(COSignalExportSource.Output, SignalExportDestination.PFI3);
            co.Start();
            co.Stop();
            co.SignalExport.Clear(SignalExportDestination.PFI3);
            var dO = new JY5500DOTask(0);
            dO.AddChannel(0);
            dO.SignalExport.Add(DOSignalExportSource.StartTrig, SignalExportDestination.PFI4);
            dO.Start();
            dO.Stop();
            dO.SignalExport.Clear(SignalExportDestination.PFI4);
        }

        [Fact]
        public void FiniteAOIsGenerated()
        {
            var task = new JY5500AOTask(0);
            task.AddChannel(new[] { 0, 2 }, -5, 5);
            task.Mode = AOMode.Finite;
            task.UpdateRate = 3000;
            task.SamplesToUpdate = 100;
            var wave = new double[100, 2];
            for (int i = 0; i < 100; i++)
                wave[i, 0] = wave[i, 1] = 2.5 * Math.Sin(2 * Math.PI * i / 100);
            task.WriteData(wave);
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            Assert.Equal(100UL, task.TransferedSamples);
            task.Stop();
            // 1e8 / 3000 is 33333.33, so the divider is 33333 and the rate read back is about
            // 3000.03.
            Assert.Equal(1e8 / 33333, task.UpdateRate, 6);
        }

        [Fact]
        public void EdgeCountingReadsCounts()
        {
            var task = new JY5500CITask(0, 1);
            task.Type = CIType.EdgeCounting;
            task.Mode = CIMode.Finite;
            task.SamplesToAcquire = 10;
            task.EdgeCounting.InitialCount = 5;
            task.Start();
            // All 10 samples are expected to be available as soon as Start returns, without any
            // wait.
            Assert.Equal(10UL, task.AvailableSamples);
            var counts = new uint[10];
            task.ReadData(ref counts, 10);
            task.Stop();
            for (int k = 0; k < 10; k++)
                Assert.Equal((uint)(5 + (k + 1) * 2), counts[k]);
        }

        [Fact]
        public void PeriodAndFrequencyMeasurementsReadTheirOwnValue()
        {
            // Counter 2 sees a 3000 Hz signal; the task picks the period or the frequency of the
            // driver's two values.
            var task = new JY5500CITask(0, 2);
            task.Type = CIType.Period;
            task.Mode = CIMode.Continuous;
            task.Start();
            var periods = new double[5];
            task.ReadData(ref periods);
            task.Stop();
            // Each period is 1/3000 s, about 333.33 µs, checked to 12 places.
            Assert.All(periods, p => Assert.Equal(1.0 / 3000, p, 12));

            // The same task is reconfigured after Stop and started again.
            task.Type = CIType.Frequency;
            task.Mode = CIMode.Single;
            task.Start();
            double frequency = 0;
            task.ReadSinglePoint(ref frequency);
            task.Stop();
            Assert.Equal(3000, frequency, 9);
        }

        [Fact]
        public void COPulsesAreGenerated()
        {
            var task = new JY5500COTask(0, 0);
            task.WriteSinglePoint(new COPulse(COPulseType.DutyCycleFrequency, 1000, 0.25, 10));
            task.Start();
            // 10 pulses at 1000 Hz take about 10 ms.
            Assert.True(task.WaitUntilDone());
            Assert.Equal(10u, task.TransferedPulses);
            task.Stop();

            task.Mode = COMode.Finite;
            task.WriteData(new[] { new COPulse(COPulseType.HighLowTime, 1e-6, 1e-6, 3), new COPulse(COPulseType.HighLowTick, 200, 400, 4) }, 2);
            task.Start();
            Assert.True(task.WaitUntilDone());
            // The pulse counts of the two specs add up: 3 + 4 is 7.
            Assert.Equal(7u, task.TransferedPulses);
            task.Stop();
        }

        [Fact]
        public void DOLevelsStagedBeforeStartAreOutputAtStart()
        {
            var doTask = new JY5500DOTask(0);
            doTask.AddChannel(new[] { 1, 4 });
            var levels = new bool[16];
            levels[0] = levels[7] = levels[9] = true;
            doTask.WriteSinglePoint(levels);
            doTask.Start();
            var diTask = new JY5500DITask(0);
            diTask.AddChannel(4);
            var port4 = new bool[8];
            diTask.ReadSinglePoint(ref port4, 4);
            Assert.Equal(new[] { false, true, false, false, false, false, false, false }, port4);
            // Writing 8 false levels to port 4 alone clears that port while the task keeps
            // running.
            doTask.WriteSinglePoint(new bool[8], 4);
            diTask.ReadSinglePoint(ref port4, 4);
            Assert.DoesNotContain(true, port4);
            doTask.Stop();
        }

        [Fact]
        public void DIReadsThePortsBits()
        {
            var doTask = new JY5500DOTask(0);
            doTask.AddChannel(-1);
            doTask.Start();
            var lines = new bool[8];
            lines[0] = lines[2] = lines[7] = true;
            // The write to port 2 is accepted, so the -1 channel covers port 2.
            doTask.WriteSinglePoint(lines, 2);
            doTask.Stop();

            var task = new JY5500DITask(0);
            task.AddChannel(2);
            task.Mode = DIMode.Finite;
            task.SamplesToAcquire = 10;
            task.Start();
            var samples = new byte[10];
            task.ReadData(ref samples, 10);
            task.Stop();
            Assert.All(samples, b => Assert.Equal(0x85, b));
        }

        [Fact]
        public void SettingsTheCardCannotTakeAreRefused()
        {
            var ai = new JY5500AITask(0);
            // Channel 9 in differential mode is refused when it is added.
            var e = Assert.Throws<JYDriverException>(() => ai.AddChannel(9, -10, 10, AITerminal.Differential));
            Assert.Equal((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid, e.ErrorCode);
            e = Assert.Throws<JYDriverException>(() => ai.SampleRate = 2.5e6);
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);
            e = Assert.Throws<JYDriverException>(() => new JY5500AOTask(0).UpdateRate = 3e6);
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);
            var co = new JY5500COTask(0, 3);
            // Counter 3 is started with no pulse written, and Start fails with StartTaskFailed.
            e = Assert.Throws<JYDriverException>(() => co.Start());
            Assert.Equal((int)JYDriverExceptionPublic.StartTaskFailed, e.ErrorCode);
        }

        [Fact]
        public void PortsNotOnTheTaskAreRefused()
        {
            var doTask = new JY5500DOTask(0);
            doTask.AddChannel(0);
            // Only port 0 is on this task, so a write to port 3 is refused.
            var e = Assert.Throws<JYDriverException>(() => doTask.WriteSinglePoint(new bool[8], 3));
            Assert.Equal((int)JYDriverExceptionPublic.WritePointInvalid, e.ErrorCode);
            var diTask = new JY5500DITask(0);
            e = Assert.Throws<JYDriverException>(() => diTask.AddChannel(6));
            Assert.Equal((int)JYDriverExceptionPublic.ChannelNumberParameterInvalid, e.ErrorCode);
            diTask.AddChannel(0);
            var port = new bool[8];
            // A port missing from the task is refused at read time with ReadDataFailed, while a
            // port that does not exist, such as 6, is refused when it is added.
            e = Assert.Throws<JYDriverException>(() => diTask.ReadSinglePoint(ref port, 1));
            Assert.Equal((int)JYDriverExceptionPublic.ReadDataFailed, e.ErrorCode);
        }
    }
}
