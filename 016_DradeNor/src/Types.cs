/*
 * Declares marshaling layouts and integer constants for the WD library: sequential structs keep
 * fields in declared order for native interop, while internal enums hold the library's codes.
 */
using System;
using System.Runtime.InteropServices;

namespace DradeNor
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct WD_DEVICE
    {
        public ushort wModuleType;
        public ushort wCardID;
        public ushort geo_addr;
        public ushort Reserved;

        /// <summary>
        /// Marshaled inline as a fixed 64-character ANSI buffer; when written out, a longer name is
        /// cut to 63 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string dispname;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct wd_hist_bin
    {
        public UInt32 bin_id;
        public double value;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct wd_histogram
    {
        public UInt32 n;
        /// <summary>
        /// Raw pointers: the marshaler does not follow them, so the arrays they point to must be
        /// read manually, for example with Marshal.PtrToStructure or Marshal.Copy.
        /// </summary>
        public IntPtr range;
        public IntPtr bin;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct wd_record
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
        /// <summary>
        /// Embedded inline, each bin adding a UInt32 and a double to the record layout.
        /// </summary>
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
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public double[] reserved;
    }

    /// <summary>
    /// When handed to native code, keep the delegate instance referenced while it may be called, or
    /// the garbage collector can reclaim it.
    /// </summary>
    public delegate void CallbackDelegate();

    /// <summary>
    /// WD库的常量，取值与同系列驱动中的写法一致
    /// </summary>
    internal enum ADRange
    {
        AD_B_10_V = 1,
        AD_B_2_V = 0x17,
        AD_B_0_2_V = 0x19
    }

    internal enum ADChParam
    {
        AI_COUPLING = 0,
        AI_IMPEDANCE = 1
    }

    internal enum BaseClkSrc
    {
        CLKIN = 0,
        SSI_BASECLK = 1,
        INNER_BASECLK = 3,
        PLL_REF_EXT = 5
    }

    internal enum TrigModeType
    {
        POST_TRIG = 0,
        MIDDLE_TRIG = 1,
        PREBEFORE_TRIG = 2,
        DALAY_TRIG = 3
    }

    /// <summary>
    /// Numbering differs from the public AITriggerType: software is 0 here but 1 there.
    /// </summary>
    internal enum ADTrigger
    {
        AI_TRIGGER_SOFT = 0,
        AI_TRIGGER_ADC = 1,
        AI_TRIGGER_EXTTRIG = 2,
        AI_TRIGGER_SSI = 3
    }

    internal enum ACQ_TRIGGER_ACTION
    {
        AI_ACQ_TRIGGER_DO_SAMPLE_FALLING_AcqSrcN001 = 0,
        AI_ACQ_TRIGGER_DO_SAMPLE_RISING_AcqSrcP001 = 1
    }

    internal enum ADvancedFuncType
    {
        SOFT_TRIG_OUTPUT = 0x0040
    }
}
