/*
 * Sample clock settings for digital output. A new instance selects the internal clock and already
 * holds an external clock object set to PFI0 with expected rate 10000, so External starts
 * non-null.
 */
namespace PRITATIX
{
    public class DOSampleClock
    {
        public DOSampleClockSource Source { set; get; }
        public DOExternalSampleClock External { set; get; }
        internal DOSampleClock()
        {
            this.Source = DOSampleClockSource.Internal;
            this.External = new DOExternalSampleClock();
        }
    }

    public class DOExternalSampleClock
    {
        public ClockTerminal Terminal { set; get; }
        public double ExpectedRate { set; get; }

        internal DOExternalSampleClock()
        {
            this.Terminal = ClockTerminal.PFI0;
            ExpectedRate = 10000;
        }
    }
}
