/*
 * Describes the counter-input timebase: a choice among three internal frequencies or an external
 * terminal, whose frequency the user declares.
 */
using System;

namespace VALDERIX
{
    public sealed class CIExternalTimebase
    {
        public InputTerminal Terminal { get; set; }
        public double Frequency { get; set; }
        internal CIExternalTimebase()
        {
            Terminal = InputTerminal.PFI0;
            // The external default is PFI0 at a declared 100 MHz.
            Frequency = 1e8;
        }
    }
    public sealed class CITimebase
    {
        public CITimebaseSource Source { get; set; }
        public CIExternalTimebase External { get; set; }
        /// <summary>
        /// Converts the selected source to hertz. For External it returns the user-set Frequency,
        /// not a measured value. Any enum value not listed here throws NotImplementedException.
        /// </summary>
        internal double ActualFreq
        {
            get
            {
                double freq = 0;
                switch (Source)
                {
                    case CITimebaseSource.Internal100MHz:
                        freq = 1e8;
                        break;
                    case CITimebaseSource.Internal5MHz:
                        freq = 5e6;
                        break;
                    case CITimebaseSource.Internal100kHz:
                        freq = 1e5;
                        break;
                    case CITimebaseSource.External:
                        freq = External.Frequency;
                        break;
                    default:
                        throw new NotImplementedException();
                }
                return freq;
            }
        }
        internal CITimebase()
        {
            Source = CITimebaseSource.Internal100MHz;
            External = new CIExternalTimebase();
        }
    }
}
