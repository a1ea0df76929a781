/*
 * Checks the JYUSB67230 digital and counter tasks on board 0. DO writes are read back through DI,
 * with the buffer following the DI channel order. A change on a monitored DI line is latched from
 * OnDIStateEvent. A counter task's reads, reset and frequency are checked. Counter tasks are
 * stopped in finally, so a failed assert does not leave a counter held for later tests. The
 * remaining tests expect JYDriverException for bad or repeated lines, a short buffer, a read
 * before Start, a second user of a counter and board 1.
 */
using JYUSB67230;
using Xunit;
using JYDriverException = VALDERIX.JYDriverException;

namespace Tests
{
    // Jobs of 025 on the stand-in stubs/native/USB67230Core.c: DI reads back what DO last wrote, a
    // change of a monitored DI line raises the event, counters count 1000 edges per read and measure
    // (counter + 1) * 1000 Hz.
    public class JYUSB67230Tests
    {
        [Fact]
        public void DIReadsBackWhatDOWrote()
        {
            var doTask = new JYUSB67230DOTask(0);
            doTask.AddChannel(new[] { 1, 4, 6 });
            doTask.WriteSinglePoint(new[] { true, false, true });
            var diTask = new JYUSB67230DITask(0);
            diTask.AddChannel(new[] { 6, 4, 1 });
            var buf = new bool[3];
            diTask.ReadSinglePoint(ref buf);
            Assert.Equal(new[] { true, false, true }, buf);
        }

        [Fact]
        public void ChangeOfMonitoredLineRaisesDIStateEvent()
        {
            var doTask = new JYUSB67230DOTask(0);
            doTask.AddChannel(new[] { 2 });
            doTask.WriteSinglePoint(new[] { false });
            var diTask = new JYUSB67230DITask(0) { DIStateEventMask = 1 << 2 };
            ushort? latched = null;
            diTask.OnDIStateEvent += (s, e) => latched = e.Data;
            diTask.DIStateMointorStart();
            doTask.WriteSinglePoint(new[] { true });
            diTask.DIStateMointorStop();
            Assert.True(latched.HasValue);
            Assert.Equal(1 << 2, latched.Value & (1 << 2));
        }

        [Fact]
        public void CounterCountsResetsAndMeasuresFrequency()
        {
            var ciTask = new JYUSB67230CITask(0, 1);
            ciTask.Start();
            try
            {
                uint count = 0;
                // Each read adds 1000 to the count: 1000, then 2000, and 1000 again after
                // ResetCounter.
                ciTask.ReadCounter(ref count);
                Assert.Equal(1000u, count);
                ciTask.ReadCounter(ref count);
                Assert.Equal(2000u, count);
                ciTask.ResetCounter();
                ciTask.ReadCounter(ref count);
                Assert.Equal(1000u, count);
                double frequency = 0;
                ciTask.ReadFrequency(ref frequency);
                // Counter 1 measures (1 + 1) × 1000 = 2000 Hz.
                Assert.Equal(2000.0, frequency);
            }
            finally
            {
                ciTask.Stop();
            }
        }

        [Fact]
        public void CounterRefusesReadBeforeStartAndASecondUser()
        {
            var ciTask = new JYUSB67230CITask(0, 0);
            uint count = 0;
            Assert.Throws<JYDriverException>(() => ciTask.ReadCounter(ref count));
            ciTask.Start();
            try
            {
                // A second task on counter 0 of the same board cannot Start while the first one
                // holds it.
                Assert.Throws<JYDriverException>(() => new JYUSB67230CITask(0, 0).Start());
            }
            finally
            {
                ciTask.Stop();
            }
        }

        [Fact]
        public void BadLinesAndShortBuffersAreRefused()
        {
            var diTask = new JYUSB67230DITask(0);
            Assert.Throws<JYDriverException>(() => diTask.AddChannel(new[] { 16 }));
            diTask.AddChannel(new[] { 0, 1 });
            Assert.Throws<JYDriverException>(() => diTask.AddChannel(new[] { 1 }));
            var buf = new bool[1];
            // A one-slot buffer for two lines is refused.
            Assert.Throws<JYDriverException>(() => diTask.ReadSinglePoint(ref buf));
            // the refused read released its lines, so a full read goes through
            buf = new bool[2];
            diTask.ReadSinglePoint(ref buf);
        }

        [Fact]
        public void AbsentBoardIsRefused()
        {
            Assert.Throws<JYDriverException>(() => new JYUSB67230DOTask(1));
        }
    }
}
