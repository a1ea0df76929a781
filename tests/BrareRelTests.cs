/*
 * Checks the BrareRel AI task end to end: NewTask builds a task, each test starts it, reads and
 * stops it, and Volts gives the expected volts for sample k of a channel. Finite reads into column
 * and flat buffers, retriggered and continuous reads, and refusal of bad settings are covered.
 */
using System;
using BrareRel;
using ObroTix;
using Xunit;
using AISync = BrareRel.AISync;
using SyncSignalTernimal = BrareRel.SyncSignalTernimal;
using JYDriverException = VALDERIX.JYDriverException;
using JYDriverExceptionPublic = VALDERIX.JYDriverExceptionPublic;

namespace Tests
{
    // Jobs of 013 on the stand-in stubs/DSAAtlantic2InterfaceForCS (DSAVendorImport): AI finite and continuous,
    // with multi-card sync settings.
    public class BrareRelTests
    {
        // The stand-in's 24-bit code in volts: 1/4 full scale sine of period 100 plus channel/32, full scale 10 V.
        static double Volts(int k, int channel) => Math.Round((0.25 * Math.Sin(2 * Math.PI * (k % 100) / 100.0) + channel / 32.0) * 8388608, MidpointRounding.AwayFromZero) / 8388608 * 10;

        /// <summary>
        /// Every channel gets the ±10 V range, so readings compare with Volts(k, c) unscaled. Only
        /// the mode and rate vary after the channels are added.
        /// </summary>
        static BrareRelAITask NewTask(AIMode mode, params int[] channels)
        {
            var task = new BrareRelAITask(0);
            task.AddChannel(channels, -10, 10, Coupling.DC, AITerminal.Differential, false);
            task.Mode = mode;
            task.SampleRate = 10000;
            return task;
        }

        [Fact]
        public void FiniteAIReturnsTheChannelsInTheOrderAdded()
        {
            // Three channels are padded with channel 0 to four on the card; the padding is dropped.
            var task = NewTask(AIMode.Finite, 5, 2, 6);
            task.SamplesToAcquire = 1000;
            task.Start();
            Assert.True(task.WaitUntilDone(5000));
            var buf = new double[1000, 3];
            task.ReadData(ref buf, 5000);
            task.Stop();
            // A step of 37 checks 28 spread rows. Columns follow the order the channels were added
            // (5, 2, 6), not channel number.
            for (int k = 0; k < 1000; k += 37)
            {
                Assert.Equal(Volts(k, 5), buf[k, 0], 12);
                Assert.Equal(Volts(k, 2), buf[k, 1], 12);
                Assert.Equal(Volts(k, 6), buf[k, 2], 12);
            }
        }

        [Fact]
        public void FiniteAIIntoAFlatBufferScalesEachChannelByItsRange()
        {
            var task = new BrareRelAITask(0);
            task.AddChannel(2, -10, 10);
            task.AddChannel(5, -1, 1);
            task.Mode = AIMode.Finite;
            task.SampleRate = 10000;
            task.SamplesToAcquire = 1000;
            task.Start();
            Assert.True(task.WaitUntilDone(5000));
            // A flat buffer interleaves the channels: sample k of the first channel sits at 2k and
            // of the second at 2k + 1, so 1000 samples of two channels need 2000 slots.
            var buf = new double[2000];
            task.ReadData(ref buf, 1000, 5000);
            task.Stop();
            for (int k = 0; k < 1000; k += 37)
            {
                Assert.Equal(Volts(k, 2), buf[2 * k], 12);
                // Channel 5 has the ±1 V range, so its reading is one tenth of the ±10 V value
                // Volts gives.
                Assert.Equal(Volts(k, 5) / 10, buf[2 * k + 1], 12);
            }
        }

        [Fact]
        public void RetriggeredFiniteAIReturnsEveryShot()
        {
            var task = NewTask(AIMode.Finite, 4);
            task.SamplesToAcquire = 1000;
            task.Trigger.Type = AITriggerType.Digital;
            task.Trigger.ReTriggerCount = 2;
            task.Start();
            // Three shots of 1000 samples fill the 3000 rows; the last row must hold sample 2999,
            // so the shots follow on in order.
            var buf = new double[3000, 1];
            task.ReadData(ref buf, 5000);
            task.Stop();
            Assert.Equal(Volts(2999, 4), buf[2999, 0], 12);
        }

        [Fact]
        public void ContinuousAIAsSyncMasterReadsFollowOn()
        {
            var task = NewTask(AIMode.Continuous, 3);
            task.Sync = new AISync { Topology = SyncTopology.Master, SyncPulseRouting = SyncSignalTernimal.SSI, TriggerExport = SyncSignalTernimal.SSI, TimeBaseExport = SyncSignalTernimal.SSI };
            task.Start();
            var buf = new double[500, 1];
            task.ReadData(ref buf, 5000);
            // The second read overwrites buf, so the checks below see only its 500 samples.
            task.ReadData(ref buf, 5000);
            task.Stop();
            // Row 0 holding sample 500 shows the second read starts where the first ended.
            Assert.Equal(Volts(500, 3), buf[0, 0], 12);
            Assert.Equal(Volts(999, 3), buf[499, 0], 12);
        }

        [Fact]
        public void SettingsOutsideTheCardAreRefused()
        {
            var task = new BrareRelAITask(0);
            // A low limit above the high limit is refused.
            Assert.Throws<JYDriverException>(() => task.AddChannel(0, 5, -5));
            Assert.Throws<JYDriverException>(() => task.AddChannel(8));
            task.AddChannel(1);
            // Channel 1 is already in the task, so this list is refused.
            Assert.Throws<JYDriverException>(() => task.AddChannel(new[] { 2, 1 }));
            task.SampleRate = 1000;
            // The rate setter takes 1000; the rate is only checked at Start, which refuses both
            // 1000 and 300000.
            var e = Assert.Throws<JYDriverException>(() => task.Start());
            Assert.Equal(JYDriverExceptionPublic.ErrorParam, e.ExceptionName);
            task.SampleRate = 300000;
            Assert.Throws<JYDriverException>(() => task.Start());
        }
    }
}
