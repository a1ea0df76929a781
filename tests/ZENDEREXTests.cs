/*
 * Tests the 9516 driver on slot 0: a finite acquisition read first as raw counts and then as
 * volts, the device scan and lookup, refusal of slot 1, and Commit rejecting settings the card
 * cannot take. Unlike the 9813 tests, the acquisition calls Commit before Start.
 */
using System;
using Xunit;
using ZENDEREX;

namespace Tests
{
    public class ZENDEREXTests
    {
        // The stand-in's waveform (stubs/native/JY9516Core.c): volts of channel c at sample k.
        static double Wave(int k, int channel) => 0.01 * (channel + 1) * Math.Sin(2 * Math.PI * (k % 100) / 100);

        [Fact]
        public void FiniteAIReadsRawAndScaledData()
        {
            var task = new JY9516AITask(0);
            task.AddChannel(new[] { 1, 3 }, -1.25, 1.25, Coupling.AC, true);
            task.Mode = AIMode.Finite;
            task.SampleRate = 1000;
            task.SamplesToAcquire = 100;
            // The keys of the returned map are the channel IDs, expected in the order the channels
            // were added.
            Assert.Equal(new[] { 1, 3 }, task.DetectIEPEConnection().Keys);
            task.Commit();
            task.Start();
            // The raw buffer is flat and interleaved, so sample j of column c sits at j*2 + c.
            var raw = new int[50 * 2];
            task.ReadRawData(ref raw, 50, 1000);
            var data = new double[50, 2];
            // This read continues after the 50 raw samples, which is why the check below compares
            // it with samples 50 to 99.
            task.ReadData(ref data, 1000);
            // The two reads together take all 100 samples of SamplesToAcquire, so the task must
            // report Done.
            Assert.True(task.WaitUntilDone(1000));
            Assert.Equal(SamplingState.Done, task.State);
            task.Stop();
            for (int j = 0; j < 50; j++)
            {
                for (int c = 0; c < 2; c++)
                {
                    int id = task.Channels[c].ID;
                    // Raw counts times RawDataScaleFactor give volts, checked to 7 decimals rather
                    // than 9. For channel ID 1 at j = 25 the expected value is 0.02·sin(π/2) =
                    // 0.02 V.
                    Assert.Equal(Wave(j, id), raw[j * 2 + c] * task.Channels[c].RawDataScaleFactor, 7);
                    Assert.Equal(Wave(50 + j, id), data[j, c], 9);
                }
            }
        }

        [Fact]
        public void ScanFindsTheBoardThatOpens()
        {
            // The scan must find exactly one board, at slot 0, which matches slot 1 being refused
            // below.
            var info = Assert.Single(JY9516Device.Scan());
            Assert.Equal(0, info.SlotNum);
            Assert.Equal("v1.2.3", info.FirmwareVersion);
            Assert.Equal(2, info.HardwareVersion);
            Assert.True(info.IEPEAvailable);
            var device = JY9516Device.GetInstance(info.SlotNum);
            // Opening the scanned slot must give the same board, shown by the matching serial
            // number.
            Assert.Equal(info.SN, device.Info.SN);
            device.RefreshCalibration();
        }

        [Fact]
        public void AbsentBoardIsRefused()
        {
            Assert.Throws<JYDriverException>(() => new JY9516AITask(1));
        }

        [Theory]
        [InlineData("high-pass cutoff above 1% of the rate")]
        [InlineData("wide bandwidth above 128 kS/s")]
        [InlineData("reference trigger without post-trigger samples")]
        public void CommitRefusesSettingsTheCardCannotTake(string setting)
        {
            // Each case starts from channel 0 on the 10 V range, DC coupled, at 200 kS/s, and
            // changes one setting.
            var task = new JY9516AITask(0);
            task.AddChannel(0, AIRange._10V, Coupling.DC, false);
            task.SampleRate = 200e3;
            switch (setting)
            {
                case "high-pass cutoff above 1% of the rate":
                    // A 100 Hz cutoff is 10% of 1000 S/s, above the 1% limit.
                    task.SampleRate = 1000;
                    task.DigitalFiltering.HPF.EnableChannel(0);
                    task.DigitalFiltering.HPF.CutoffFrequency = 100;
                    break;
                case "wide bandwidth above 128 kS/s":
                    // The rate stays at 200 kS/s, above 128 kS/s.
                    task.DigitalFiltering.LPF.Mode = LPFMode.WideBandwidth;
                    break;
                default:
                    task.Mode = AIMode.Finite;
                    task.SamplesToAcquire = 100;
                    task.Trigger.Type = AITriggerType.Digital;
                    task.Trigger.Mode = AITriggerMode.Reference;
                    // 100 pre-trigger samples out of 100 to acquire leave zero post-trigger
                    // samples.
                    task.Trigger.PreTriggerSamples = 100;
                    break;
            }
            // None of the setters above throw, so the error must come from Commit and be named
            // ErrorParam.
            var e = Assert.Throws<JYDriverException>(() => task.Commit());
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }
    }
}
