/*
 * Holds the counter-input sample clock settings: a source selector plus separate option objects
 * for internal, implicit and external clocks. Each option object is filled with defaults when it
 * is constructed.
 */
using System;

namespace VALDERIX
{
    public class CISampleClock
    {
        // SampleClock Source
        public CISampleClockSource Source { get; set; }
        public CIExternalSampleClock External { get; set; }
        public CIImplicitSampleClock Implicit { get; set; }
        /// <summary>
        /// Internal is get-only and keeps the instance made in the constructor, while the other two
        /// option objects can be replaced.
        /// </summary>
        public CIInternalSampleClock Internal { get; }
        internal CISampleClock()
        {
            Source = CISampleClockSource.Internal;
            Implicit = new CIImplicitSampleClock();
            Internal = new CIInternalSampleClock();
            External = new CIExternalSampleClock();
        }
    }
    public class CIInternalSampleClock
    {
        // SampleClock Rate
        private double _rate;
        public double Rate {
            get 
            {
                // The reported rate is snapped to a 200 MHz base divided by a whole number. For
                // example, a requested 3000 gives 66666.67, floored to 66666, so reading Rate
                // returns about 3000.03.
                uint freq = (uint)Math.Floor(2e8 / _rate);
                return 2e8 / freq;
            }
            set
            {
                _rate = value;
                if (_rate <= 0)
                {
                    throw new JYDriverException(JYDriverExceptionPublic.InvalidParameter, "SampleRate cannot less than or equal to 0");
                }
            }
        }
        // Ignore first SampleClock
        private bool _ignoreFirstSampleClock;
        public bool IgnoreFirstSampleClock {
            get
            {
                return _ignoreFirstSampleClock;
            }
            set
            {
                _ignoreFirstSampleClock = value;
            }
        }

        internal CIInternalSampleClock()
        {
            // Goes through the setter, so the default also passes the positive-rate check.
            Rate = 1000;
            _ignoreFirstSampleClock = true;
        }
    }
    public class CIImplicitSampleClock
    {
        public double ExpectedRate { get; set; }
        internal CIImplicitSampleClock()
        {
            ExpectedRate = 1000;
        }
    }
    public class CIExternalSampleClock
    {
        public ClockTerminal Terminal { get; set; }
        public double ExpectedRate { get; set; }
        private bool _ignoreFirstSampleClock;
        public bool IgnoreFirstSampleClock
        {
            get
            {
                return _ignoreFirstSampleClock;
            }
            set
            {
                _ignoreFirstSampleClock = value;
            }
        }
        internal CIExternalSampleClock()
        {
            ExpectedRate = 1000;
            _ignoreFirstSampleClock = true;
        }
    }
}
