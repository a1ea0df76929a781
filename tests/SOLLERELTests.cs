/*
 * Checks the JY6302 thermocouple task against signals the tests compute in advance: Emf gives each
 * channel's voltage per sample and BoardCJ the card's own cold-junction temperature. Expected
 * readings come from Thermocouple.ConvertEMFToTemperature, which is fed microvolts and a
 * cold-junction temperature, so every acquisition check doubles as a check of that conversion. One
 * finite acquisition is run twice on the same task, first with the built-in cold junction and then
 * with a user temperature. Further cases cover Record mode at a rate below 2 S/s, a record path
 * that cannot be opened, an absent board, and settings that must throw ErrorParam.
 */
using System;
using SOLLEREL;
using SOLLEREL.Utility;
using Xunit;

namespace Tests
{
    public class SOLLERELTests
    {
        // The stand-in's signals (stubs/native/JY6302Core.c): EMF in volts of channel c at sample k,
        // and the board's cold-junction temperature of channel c.
        static double Emf(int k, int channel) => 1e-4 * (channel + 1) * (1 + Math.Sin(2 * Math.PI * (k % 100) / 100));
        /// <summary>
        /// Channel 20 gives 25 + 0.1 × 20 = 27 °C; channel 2 gives 25.2 °C.
        /// </summary>
        static double BoardCJ(int channel) => 25 + 0.1 * channel;

        [Fact]
        public void ThermocoupleAcquisitionIsColdJunctionCompensated()
        {
            var task = new JY6302AITask(0);
            var types = new[] { ThermocoupleType.TypeK, ThermocoupleType.TypeT };
            // Channels 2 and 20 get types K and T respectively, with one entry of the third array
            // per channel.
            task.AddChannel(new[] { 2, 20 }, types, new[] { 0.0, 0.0 });
            task.Mode = AIMode.Finite;
            // 800 S/s is the highest rate the task accepts; 801 is refused further down.
            task.SampleRate = 800;
            task.SamplesToAcquire = 10;
            var builtIn = new double[10, 2];
            task.Start();
            task.ReadData(ref builtIn, 1000);
            // WaitUntilDone must report completion once all 10 finite samples have been read.
            Assert.True(task.WaitUntilDone(1000));
            task.Stop();

            // The same task and channel list are reused, so the second pass differs only in where
            // the cold-junction temperature comes from.
            task.BuildInCJC.Enabled = false;
            // Passing -1 sets the temperature for every channel, since both channels are checked
            // against 30 °C below.
            task.SetCJTemperature(-1, 30);
            var user = new double[10, 2];
            task.Start();
            task.ReadData(ref user, 1000);
            task.Stop();

            for (int j = 0; j < 10; j++)
            {
                for (int c = 0; c < 2; c++)
                {
                    int id = task.Channels[c].ChannelID;
                    // Each channel is checked against its own channel ID, not its column. For j =
                    // 0 and ID 2, Emf = 1e-4 × 3 × 1 = 300 µV, converted as type K with a cold
                    // junction of 25.2 °C.
                    Assert.Equal(Thermocouple.ConvertEMFToTemperature(types[c], Emf(j, id) * 1e6, BoardCJ(id)), builtIn[j, c], 9);
                    // The user pass uses the same EMF as the built-in pass, so any difference
                    // between the two results comes only from 30 °C replacing BoardCJ.
                    Assert.Equal(Thermocouple.ConvertEMFToTemperature(types[c], Emf(j, id) * 1e6, 30), user[j, c], 9);
                }
            }
        }

        [Theory]
        [InlineData(ThermocoupleType.TypeB)]
        [InlineData(ThermocoupleType.TypeE)]
        [InlineData(ThermocoupleType.TypeJ)]
        [InlineData(ThermocoupleType.TypeK)]
        [InlineData(ThermocoupleType.TypeN)]
        [InlineData(ThermocoupleType.TypeR)]
        [InlineData(ThermocoupleType.TypeS)]
        [InlineData(ThermocoupleType.TypeT)]
        [InlineData(ThermocoupleType.TypeC)]
        [InlineData(ThermocoupleType.TypeA)]
        public void EMFOfATemperatureConvertsBack(ThermocoupleType type)
        {
            // The EMF a 300 degree junction gives against a 25 degree cold junction, from the forward
            // table; the inverse table fits it to within a few tenths of a degree.
            double emf = Thermocouple.ConvertTemperatureToEMF(type, 300) - Thermocouple.ConvertTemperatureToEMF(type, 25);
            // The conversion is checked to within ±0.25 °C of the 300 °C that produced the EMF,
            // for each of the ten types.
            Assert.InRange(Thermocouple.ConvertEMFToTemperature(type, emf, 25), 299.75, 300.25);
        }

        [Fact]
        public void RecordBelowTwoSamplesPerSecondPreviewsAndReplacesTheFile()
        {
            // At 1.5 S/s one write block (2 samples per channel) is more than one second of data;
            // the path holds a longer earlier recording.
            string path = System.IO.Path.GetTempFileName();
            // 4096 bytes of zeros are written first, so the length check further down fails unless
            // the recording replaces the older, longer content.
            System.IO.File.WriteAllBytes(path, new byte[4096]);
            var task = new JY6302AITask(0);
            task.AddChannel(new[] { 0, 1 }, ThermocoupleType.TypeK);
            task.Mode = AIMode.Record;
            task.SampleRate = 1.5;
            task.Record.FilePath = path;
            var preview = new double[1, 2];
            task.Start();
            // Requests one scan of preview with a 3000 ms wait, which leaves room for a write
            // block that lasts more than a second at 1.5 S/s.
            task.GetRecordPreviewData(ref preview, 1, 3000);
            task.Stop();

            // The preview's first value is sample 0 of channel 0: 1e-4 V = 100 µV as type K
            // against a 25 °C board cold junction.
            Assert.Equal(Thermocouple.ConvertEMFToTemperature(ThermocoupleType.TypeK, Emf(0, 0) * 1e6, BoardCJ(0)), preview[0, 0], 9);
            // After Stop the file holds 16 bytes, one scan of two channels at 8 bytes each, so
            // nothing of the earlier 4096 bytes survives.
            Assert.Equal(1 * 2 * 8, new System.IO.FileInfo(path).Length);
            System.IO.File.Delete(path);
        }

        // A record file that cannot be created fails Start and leaves the card stopped, so the next Start runs.
        [Fact]
        public void RecordFileThatCannotBeCreatedFailsStartAndStopsTheCard()
        {
            var task = new JY6302AITask(0);
            task.AddChannel(0, ThermocoupleType.TypeK);
            task.Mode = AIMode.Record;
            task.Record.FilePath = "/no such folder/record.bin";
            // The missing folder must surface as DirectoryNotFoundException out of Start.
            Assert.Throws<System.IO.DirectoryNotFoundException>(task.Start);
            task.Mode = AIMode.Continuous;
            // This second Start succeeds only if the failed Record start left the card stopped.
            task.Start();
            task.Stop();
        }

        [Fact]
        public void AbsentBoardIsRefused()
        {
            // Board 0 is present and board 1 is not, so constructing a task on board 1 throws.
            Assert.Throws<JYDriverException>(() => new JY6302AITask(1));
        }

        [Theory]
        [InlineData("sample rate above 800")]
        [InlineData("channel 32")]
        [InlineData("channel 32 in an array")]
        [InlineData("channel 32 in an array with a range")]
        [InlineData("channel 32 in an array of types")]
        [InlineData("cold junction above 255.9921")]
        [InlineData("reference trigger in continuous mode")]
        [InlineData("trigger in single point mode")]
        public void WrongSettingIsRefused(string setting)
        {
            var task = new JY6302AITask(0);
            task.AddChannel(0, ThermocoupleType.TypeK);
            Action act;
            switch (setting)
            {
                case "sample rate above 800":
                    act = () => task.SampleRate = 801;
                    break;
                case "channel 32":
                    act = () => task.AddChannel(32, ThermocoupleType.TypeK);
                    break;
                case "channel 32 in an array":
                    act = () => task.AddChannel(new[] { 32 }, ThermocoupleType.TypeK);
                    break;
                case "channel 32 in an array with a range":
                    // Each AddChannel overload is tried with channel 32, so every overload has to
                    // check the channel number itself.
                    act = () => task.AddChannel(new[] { 32 }, ThermocoupleType.TypeK, 0, 100);
                    break;
                case "channel 32 in an array of types":
                    act = () => task.AddChannel(new[] { 32 }, new[] { ThermocoupleType.TypeK }, new[] { 0.0 });
                    break;
                case "cold junction above 255.9921":
                    // 256 exceeds the 255.9921 upper limit for a cold-junction temperature.
                    act = () => task.SetCJTemperature(0, 256);
                    break;
                case "reference trigger in continuous mode":
                    task.Mode = AIMode.Continuous;
                    task.Trigger.Type = AITriggerType.Digital;
                    task.Trigger.Mode = AITriggerMode.Reference;
                    // The reference trigger is accepted as a setting and refused only when Start
                    // runs in Continuous mode.
                    act = task.Start;
                    break;
                default:
                    // Any trigger type other than the default, combined with Single mode, is
                    // refused at Start.
                    task.Mode = AIMode.Single;
                    task.Trigger.Type = AITriggerType.Digital;
                    act = task.Start;
                    break;
            }
            var e = Assert.Throws<JYDriverException>(act);
            // Every refused setting must carry ErrorParam, not just any JYDriverException.
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
        }
    }
}
