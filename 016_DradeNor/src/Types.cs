using System;
using System.Runtime.InteropServices;

namespace DradeNor
{
    /// <summary>
    /// Sequential layout keeps field order and packing as declared. Reordering or retyping a field
    /// changes the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct WD_DEVICE
    {
        public ushort wModuleType;
        public ushort wCardID;
        public ushort geo_addr;
        public ushort Reserved;

        /// <summary>
        /// Marshaled as a fixed 64-byte ANSI buffer, so longer names are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string dispname;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct wd_hist_bin
    {
        public UInt32 bin_id;
        public double value;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct wd_histogram
    {
        public UInt32 n;
        /// <summary>
        /// These fields are raw pointers, and this struct holds no ownership of the memory they
        /// point to.
        /// </summary>
        public IntPtr range;
        public IntPtr bin;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct wd_record
    {
        public double max;
        public double min;
        public double mean;
        public double p2p;
        public double std;
        public double rms;
        public double period;
        public double freq;
        public double negwidth;
        public double poswidth;
        public double negdutycycle;
        public double posdutycycle;
        public double risetime;
        public double falltime;
        public wd_hist_bin high;
        public wd_hist_bin low;
        public double ampl;
        public double pospreshoot;
        public double posovershoot;
        public double negpreshoot;
        public double negovershoot;
        public double cyclemean;
        public double cyclerms;
        public double fft_ampl;
        public double fft_freq;
        /// <summary>
        /// When this struct is marshaled to native code, the array must hold exactly 10 elements. A
        /// shorter array makes the marshaler throw.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public double[] reserved;
    }

    public delegate void CallbackDelegate();
}
