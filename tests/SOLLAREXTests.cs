using System;
using SOLLAREX;
using SOLLAREX.Utility;
using Xunit;
using RTDType = SOLLAREX.RTDType;

namespace Tests
{
    public class SOLLAREXTests
    {
        // The stand-in's waveform (stubs/native/JY6301Core.c): degrees C of channel c at sample k.
        static double Temperature(int k, int channel) => 25 + 5.0 * (channel + 1) * Math.Sin(2 * Math.PI * (k % 100) / 100);

        // The RTD type only passes through to the card; the types differ in the convertors, below.
        [Fact]
        public void RTDAcquisitionReadsTemperatureAndResistance()
        {
            RTDType type = RTDType.TCR3851;
            var task = new JY6301AITask(0, RTDTerminal.FourWire);
            task.RTDType = type;
            task.AddChannel(new[] { 0, 19 });
            task.Mode = AIMode.Finite;
            task.SampleRate = 800;
            task.SamplesToAcquire = 100;
            task.Start();
            var temperatures = new double[50, 2];
            task.ReadData(ref temperatures, 50, 1000);
            // The second half of the period takes channel 19 down to -75 degrees.
            var resistances = new double[50, 2];
            task.ReadRawData(ref resistances, 50, 1000);
            Assert.True(task.WaitUntilDone(1000));
            task.Stop();
            for (int j = 0; j < 50; j++)
            {
                for (int c = 0; c < 2; c++)
                {
                    int id = task.Channels[c].ChannelID;
                    Assert.Equal(Temperature(j, id), temperatures[j, c], 9);
                    double converted = RTD.ConvertResistanceToTemperature(resistances[j, c], (SOLLAREX.Utility.RTDType)(int)type);
                    Assert.Equal(Temperature(50 + j, id), converted, 1e-3);
                }
            }
        }

        // A per-channel count whose total over all channels passes the int range is cut to the
        // 128,000,000 total, not refused for the board's memory nor handed on uncut.
        [Theory]
        [InlineData(RTDTerminal.FourWire, 120000000, 6400000)]
        public void FiniteCountOverTheTotalIsCutOnAllChannels(RTDTerminal terminal, int samples, int cut)
        {
            var task = new JY6301AITask(0, terminal);
            task.AddChannel(-1);
            task.Mode = AIMode.Finite;
            task.SampleRate = 800;
            task.SamplesToAcquire = samples;
            task.Start();
            Assert.Equal(cut, task.SamplesToAcquire);
            task.Stop();
        }

        // Each convertor's resistance at 100 degrees as its file states it, and back to temperature
        // on both sides of 0 degrees.
        [Theory]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3851, R0.R100ohm, 138.5055)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3851, R0.R1000ohm, 1385.055)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3916, R0.R100ohm, 139.152)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3920, R0.R100ohm, 139.200)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3911, R0.R100ohm, 139.107)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3928, R0.R100ohm, 139.297)]
        [InlineData(SOLLAREX.Utility.RTDType.TCR3750, R0.R1000ohm, 1374.98)]
        public void ConvertorsGiveTheirResistanceAndConvertBack(SOLLAREX.Utility.RTDType type, R0 r0, double at100)
        {
            Assert.Equal(at100, RTD.ConvertTemperatureToResistance(100, type, r0), 0.001);
            foreach (double t in new[] { -150.5, -40, 0, 100, 600 })
            {
                Assert.Equal(t, RTD.ConvertResistanceToTemperature(RTD.ConvertTemperatureToResistance(t, type, r0), type, r0), 1e-3);
            }
        }

        // Below 0 degrees the cubic term is C*(t-100)*t^3: 199.52 ohm at -200, and the same below it.
        [Fact]
        public void TCR3750BelowZeroUsesTheCubicTermOfTMinus100()
        {
            Assert.Equal(199.52, RTD.ConvertTemperatureToResistance(-200, SOLLAREX.Utility.RTDType.TCR3750, R0.R1000ohm), 1e-6);
            Assert.Equal(199.52, RTD.ConvertTemperatureToResistance(-250, SOLLAREX.Utility.RTDType.TCR3750, R0.R1000ohm), 1e-6);
        }

        // A record file that cannot take the data (/dev/full) ends the recording with an error
        // reported by the status call, not with an exception that ends the process.
        [Fact]
        public void RecordWriteErrorIsReportedByTheStatus()
        {
            var task = new JY6301AITask(0, RTDTerminal.FourWire);
            task.AddChannel(0);
            task.Mode = AIMode.Record;
            task.SampleRate = 800;
            task.Record.FilePath = "/dev/full";
            task.Record.Mode = VALDERIX.RecordMode.Infinite;
            task.Start();
            var deadline = DateTime.Now.AddSeconds(2);
            Assert.Throws<VALDERIX.JYDriverException>(() =>
            {
                while (DateTime.Now < deadline)
                {
                    task.GetRecordStatus(out ulong length, out bool done);
                    System.Threading.Thread.Sleep(20);
                }
            });
            task.Stop();
        }

        // A recording over a longer file from an earlier run leaves only its own 0.1 s: 80 samples of 8 bytes.
        [Fact]
        public void RecordReplacesALongerEarlierFile()
        {
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllBytes(path, new byte[4096]);
            var task = new JY6301AITask(0, RTDTerminal.FourWire);
            task.AddChannel(0);
            task.Mode = AIMode.Record;
            task.SampleRate = 800;
            task.Record.FilePath = path;
            task.Record.Mode = VALDERIX.RecordMode.Finite;
            task.Record.Length = 0.1;
            task.Start();
            bool done = false;
            for (var deadline = DateTime.Now.AddSeconds(2); !done && DateTime.Now < deadline; System.Threading.Thread.Sleep(20))
            {
                task.GetRecordStatus(out ulong length, out done);
            }
            task.Stop();
            Assert.Equal(640, new System.IO.FileInfo(path).Length);
            System.IO.File.Delete(path);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = new JY6301AITask(0, RTDTerminal.FourWire);
            task.AddChannel(0);
            task.Mode = AIMode.Record;
            task.SampleRate = 800;
            task.Record.FilePath = "/no such folder/record.bin";
            Assert.Throws<System.IO.DirectoryNotFoundException>(task.Start);
            task.Mode = AIMode.Continuous;
            task.Start();
            task.Stop();
        }

        // A setting the card refuses (stubs/native/JY6301Core.c) fails Start, whichever call of its step refused it.
        [Theory]
        [InlineData("external clock above 800 S/s")]
        [InlineData("retrigger count in a continuous run")]
        public void SettingTheCardRefusesFailsStart(string setting)
        {
            var task = new JY6301AITask(0, RTDTerminal.FourWire);
            task.AddChannel(0);
            task.Mode = AIMode.Continuous;
            if (setting == "external clock above 800 S/s")
            {
                task.SampleClock.Source = AISampleClockSource.External;
                task.SampleClock.External.ExpectedRate = 1000;
            }
            else
            {
                task.Trigger.Type = AITriggerType.Digital;
                task.Trigger.ReTriggerCount = 2;
            }
            var e = Assert.Throws<JYDriverException>(task.Start);
            task.Stop();
            Assert.Equal(JYDriverExceptionPublic.StartTaskFailed, e.ExceptionName);
        }

        [Fact]
        public void AbsentBoardIsRefused()
        {
            Assert.Throws<JYDriverException>(() => new JY6301AITask(1, RTDTerminal.FourWire));
        }

        [Theory]
        [InlineData("sample rate below 0.275")]
        [InlineData("channel 20 on 4-wire")]
        [InlineData("32 channels changed to 4-wire")]
        [InlineData("reference trigger in continuous mode")]
        public void WrongSettingIsRefused(string setting)
        {
            var task = new JY6301AITask(0, RTDTerminal.TwoWire);
            Action act;
            switch (setting)
            {
                case "sample rate below 0.275":
                    act = () => task.SampleRate = 0.2;
                    break;
                case "channel 20 on 4-wire":
                    task.RTDTerminal = RTDTerminal.FourWire;
                    act = () => task.AddChannel(20);
                    break;
                case "32 channels changed to 4-wire":
                    task.AddChannel(-1);
                    task.RTDTerminal = RTDTerminal.FourWire;
                    act = task.Start;
                    break;
                default:
                    task.AddChannel(0);
                    task.Mode = AIMode.Continuous;
                    task.Trigger.Type = AITriggerType.Digital;
                    task.Trigger.Mode = AITriggerMode.Reference;
                    act = task.Start;
                    break;
            }
            var e = Assert.Throws<JYDriverException>(act);
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }
    }
}
