/*
 * Tests for the BelbeDex AO, DO and DI tasks on board 0, covering arbitrary-waveform and DDS
 * generation and digital level loopback. They check refused settings by the ErrorCode of
 * VALDERIX.JYDriverException, and read a device-list record by reflection. Each test builds and
 * stops its own tasks.
 */
using System;
using BelbeDex;
using Xunit;

namespace Tests
{
    public class BelbeDexTests
    {
        [Fact]
        public void FiniteArbitraryWaveformIsGenerated()
        {
            var task = new BelbeDexAOTask(0);
            task.AddChannel(0, -1.0, 1.0);
            task.Mode = AOMode.Finite;
            // At 100 MS/s the 1000 samples are ten periods of 100, with peaks of ±1 inside the
            // requested ±1 V.
            task.UpdateRate = 100e6;
            task.SamplesToUpdate = 1000;
            var wave = new double[1000];
            for (int i = 0; i < wave.Length; i++)
                wave[i] = Math.Sin(2 * Math.PI * i / 100);
            task.WriteData(wave);
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            task.Stop();
            // The range snaps to the card's ±1.25 V and the rate is the one the card reports back.
            Assert.Equal(1.25, task.Channels[0].RangeHigh);
            Assert.Equal(-1.25, task.Channels[0].RangeLow);
            Assert.Equal(100e6, task.UpdateRate);
        }

        [Fact]
        public void DDSWaveformIsGenerated()
        {
            var task = new BelbeDexAOTask(0);
            // A range of ±0.5 V is kept as given, while the ±1.0 V above becomes ±1.25 V. The
            // square's amplitude of 0.4 fits inside it.
            task.AddChannel(1, -0.5, 0.5);
            task.Mode = AOMode.DDS;
            task.WriteSinglePoint(new DDSConfig { WaveformType = WaveformType.Square, Frequency = 1e6, Amplitude = 0.4 });
            task.Start();
            Assert.True(task.WaitUntilDone(1000));
            task.Stop();
            Assert.Equal(0.5, task.Channels[0].RangeHigh);
        }

        [Fact]
        public void DOLevelsWrittenBeforeStartAreOutputAtStart()
        {
            var doTask = new BelbeDexDOTask(0);
            doTask.AddChannel(new[] { 3, 6 });
            doTask.WriteSinglePoint(true, 6);
            doTask.WriteSinglePoint(false, 3);
            doTask.Start();
            var diTask = new BelbeDexDITask(0);
            diTask.AddChannel(-1);
            diTask.Start();
            bool level = false;
            diTask.ReadSinglePoint(ref level, 6);
            Assert.True(level);
            doTask.WriteSinglePoint(false, 6);
            diTask.ReadSinglePoint(ref level, 6);
            Assert.False(level);
            diTask.Stop();
            doTask.Stop();
        }

        [Fact]
        public void DOLevelStaysWithItsLineWhenAnEarlierLineIsRemoved()
        {
            var doTask = new BelbeDexDOTask(0);
            doTask.AddChannel(new[] { 1, 4 });
            doTask.WriteSinglePoint(true, 4);
            doTask.RemoveChannel(1);
            doTask.Start();
            var diTask = new BelbeDexDITask(0);
            diTask.AddChannel(-1);
            diTask.Start();
            bool level = false;
            diTask.ReadSinglePoint(ref level, 4);
            diTask.Stop();
            doTask.Stop();
            Assert.True(level);
        }

        [Fact]
        public void DIReadsLevelsInChannelOrder()
        {
            var doTask = new BelbeDexDOTask(0);
            doTask.AddChannel(-1);
            doTask.Start();
            // Entries 5 and 6 are high, so DI channels 5, 2, 0 read true, true, false in the order
            // they were added.
            doTask.WriteSinglePoint(new[] { false, false, true, false, false, true, true, false });
            var diTask = new BelbeDexDITask(0);
            diTask.AddChannel(new[] { 5, 2, 0 });
            diTask.Start();
            var levels = new bool[3];
            diTask.ReadSinglePoint(ref levels);
            diTask.Stop();
            doTask.Stop();
            Assert.Equal(new[] { true, true, false }, levels);
        }

        [Fact]
        public void AOSettingsTheCardCannotTakeAreRefused()
        {
            var task = new BelbeDexAOTask(0);
            // 100 MS/s is accepted in the first test, while 10 MS/s is refused with
            // InvalidParameter.
            var e = Assert.Throws<VALDERIX.JYDriverException>(() => task.UpdateRate = 10e6);
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);

            // The channel's range must fit in ±5 V.
            e = Assert.Throws<VALDERIX.JYDriverException>(() => task.AddChannel(0, -10, 10));
            // This refusal carries SolbeNor.Error_ParamInvalid rather than a
            // JYDriverExceptionPublic code.
            Assert.Equal(SolbeNor.Error_ParamInvalid, e.ErrorCode);

            // DDS: only in DDS mode, and no amplitude above the channel's range.
            task.AddChannel(0, -0.5, 0.5);
            // Writing a DDSConfig while the mode is not DDS is refused with InvalidOperation.
            e = Assert.Throws<VALDERIX.JYDriverException>(() => task.WriteSinglePoint(new DDSConfig()));
            Assert.Equal((int)JYDriverExceptionPublic.InvalidOperation, e.ErrorCode);
            task.Mode = AOMode.DDS;
            // An amplitude of 1.0 exceeds the channel's 0.5 V range, so it is refused with
            // InvalidParameter.
            e = Assert.Throws<VALDERIX.JYDriverException>(() => task.WriteSinglePoint(new DDSConfig { Amplitude = 1.0 }));
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);
        }

        [Fact]
        public void DigitalLinesOutsideTheCardAreRefused()
        {
            var doTask = new BelbeDexDOTask(0);
            doTask.AddChannel(1);
            var e = Assert.Throws<VALDERIX.JYDriverException>(() => doTask.WriteSinglePoint(true, 2));
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);
            e = Assert.Throws<VALDERIX.JYDriverException>(() => new BelbeDexDITask(0).AddChannel(8));
            Assert.Equal((int)JYDriverExceptionPublic.InvalidParameter, e.ErrorCode);
        }

        /// <summary>
        /// The device list's record of slot 0 reads back with each version field in its place.
        /// </summary>
        [Fact]
        public void DeviceListRecordOfSlot0KeepsItsVersionFields()
        {
            // Slot 0 is passed as ushort, and the two nulls are the places the method fills in.
            // args[2] then holds the record whose fields are read by name.
            var args = new object[] { (ushort)0, null, null };
            // GetFittedDeviceInfo is private and static, so it is invoked by reflection with a
            // null target.
            typeof(BelbeDexDevice).GetMethod("GetFittedDeviceInfo", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, args);
            Func<string, object> field = name => args[2].GetType().GetField(name).GetValue(args[2]);
            Assert.Equal("Board0", field("aliasName"));
            Assert.Equal("A1", field("HardwareVer"));
            Assert.Equal("V1", field("FirmwareVer"));
        }
    }
}
