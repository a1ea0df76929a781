using System.Linq;

namespace MELMETO
{
    /// <summary>
    /// Specifies the logging level of the driver.
    /// </summary>
    public enum JYLogLevel
    {
        /// <summary>
        /// Levels are ordered by severity, so a numeric comparison against a threshold selects
        /// which messages are emitted.
        /// </summary>
        DEBUG = 0,
        INFO = 1,
        WARN = 2,
        ERROR= 3,
        FATAL = 4,
    }

    /// <summary>
    /// Specifies the return code of the JY_XXX function.
    /// <para>0 indicates successfully, while a negative
    /// value indicates failure, or a positive value indicates a warning.
    /// </para>
    /// </summary>
    public enum JYDriverExceptionPublic
    {
        /// <summary>
        /// Zero means success in the driver's return convention, so UnKnown shares the value of a
        /// successful return.
        /// </summary>
        UnKnown = 0,
        /// <summary>
        /// Error codes are a contiguous negative block counting down from -10000; a new code should
        /// take the next free value so existing numbers keep their meaning.
        /// </summary>
        InitializeFailed = -10000,
        TimeOut = -10001,
        ErrorParam = -10002,
        IncorrectCallOrder = -10003,
        CannotCall = -10004,
        UserBufferError = -10005,
        BufferOverflow = -10006,
        BufferDownflow = -10007,
        HardwareResourceReserved = -10008,
        NotSupportOperationForCurrentDevice = -10009,
        SignalExportDestinationInvalid = -10010,
    }

    /// <summary>
    /// Specifies the working mode of the task.
    /// </summary>
    public enum AIMode
    {
        /// <summary>
        /// Finite acquisition
        /// </summary>
        Finite = 0,

        /// <summary>
        /// Continuous acquisition
        /// </summary>
        Continuous = 1,

        /// <summary>
        /// Streaming: the hardware mode Record runs in
        /// </summary>
        Stream = 2,

        /// <summary>
        /// Acquire data to file
        /// </summary>
        Record = 3,

        /// <summary>
        /// The program's names for finite acquisitions shown frame by frame
        /// </summary>
        Frame = Finite,
        Waveform = Finite,
    }

    /// <summary>
    /// Specifies the source of the sample clock.
    /// </summary>
    public enum AISampleClockSource
    {
        /// <summary>
        /// PLL output clock.
        /// </summary>
        Internal = 0,

        /// <summary>
        /// External sample clock signal.
        /// </summary>
        External = 1,
    }

    /// <summary>
    /// Specifies the coupling of an analog input channel.
    /// </summary>
    public enum AICoupling
    {
        /// <summary>
        /// DC coupling.
        /// </summary>
        DC = 0,

        /// <summary>
        /// AC coupling.
        /// </summary>
        AC = 1,
    }

    /// <summary>
    /// Specifies the impedance of an analog input channel.
    /// </summary>
    public enum AIImpedance
    {
        /// <summary>
        /// The numeric values are passed to the driver as they are, so high impedance is 0 and 50
        /// ohm is 1 even though 50 ohm is listed first.
        /// </summary>
        Impedance50Ohm = 1,
        ImpedanceHigh = 0,
    }

    /// <summary>
    /// Specifies the terminal of the sample clock source signal.
    /// </summary>
    public enum ClockTerminal
    {
        /// <summary>
        /// Only one sample clock input terminal exists, so its value is the only one the driver
        /// receives.
        /// </summary>
        CLK_IN = 0,
    }

    /// <summary>
    ///  Specifies the trigger mode of the task.
    /// </summary>
    public enum AITriggerMode
    {
        /// <summary>
        /// Start trigger.
        /// </summary>
        Start = 0,

        /// <summary>
        /// Reference trigger.
        /// </summary>
        Reference = 1,
    }

    /// <summary>
    /// Specifies the trigger type of the task.
    /// </summary>
    public enum AITriggerType
    {
        /// <summary>
        /// Immediate.
        /// </summary>
        Immediate = 0,

        /// <summary>
        /// Soft.
        /// </summary>
        Soft = 1,

        /// <summary>
        /// Digital edge trigger.
        /// </summary>
        Digital = 2,

        /// <summary>
        /// Analog trigger.
        /// </summary>
        Analog = 3,
    }

    /// <summary>
    /// Specifies the source of the digital edge trigger.
    /// </summary>
    public enum AIDigitalTriggerSource
    {
        /// <summary>
        /// PXI trigger line 0.
        /// </summary>
        PXI_Trig0 = 8,

        /// <summary>
        /// PXI trigger line 1.
        /// </summary>
        PXI_Trig1 = 9,

        /// <summary>
        /// PXI trigger line 2.
        /// </summary>
        PXI_Trig2 = 10,

        /// <summary>
        /// PXI trigger line 3.
        /// </summary>
        PXI_Trig3 = 11,

        /// <summary>
        /// PXI trigger line 4.
        /// </summary>
        PXI_Trig4 = 12,

        /// <summary>
        /// PXI trigger line 5.
        /// </summary>
        PXI_Trig5 = 13,

        /// <summary>
        /// PXI trigger line 6.
        /// </summary>
        PXI_Trig6 = 14,

        /// <summary>
        /// PXI trigger line 7.
        /// </summary>
        PXI_Trig7 = 15,

        /// <summary>
        /// PFIO.
        /// </summary>
        PFI_0 = 16,

        /// <summary>
        /// PXIe star trigger line B.
        /// </summary>
        PXIe_DStarB = 17,

        /// <summary>
        /// PXIe star trigger line C.
        /// </summary>
        PXIe_DStarC = 18,
    }

    /// <summary>
    /// Specifies the edge of the digital edge trigger.
    /// </summary>
    public enum AIDigitalTriggerEdge
    {
        /// <summary>
        /// The trigger will generate a rising edge when the trigger signal from the source goes high.
        /// </summary>
        Rising = 0,

        /// <summary>
        /// The trigger will generate a falling edge when the trigger signal from the source goes low.
        /// </summary>
        Falling = 1,
    }

    /// <summary>
    /// Specifies the source of the analog trigger.
    /// </summary>
    public enum AIAnalogTriggerSource
    {
        /// <summary>
        /// Each value equals the zero-based channel index, so a channel ID can be cast directly to
        /// this enum and back.
        /// </summary>
        Channel_0 = 0,
        Channel_1 = 1,
        Channel_2 = 2,
        Channel_3 = 3,
        Channel_4 = 4,
        Channel_5 = 5,
        Channel_6 = 6,
        Channel_7 = 7,
    }

    /// <summary>
    /// Specifies the comparator of the analog trigger.
    /// </summary>
    public enum AIAnalogTriggerComparator
    {
        /// <summary>
        /// The comparator selects which of the Edge, Hysteresis or Window settings on
        /// AIAnalogTrigger take effect.
        /// </summary>
        Edge = 0,
        Hysteresis = 1,
        Window = 2
    }

    /// <summary>
    /// Specifies the edge of the analog edge trigger.
    /// </summary>
    public enum AIAnalogTriggerEdge
    {
        /// <summary>  
        /// The trigger will generate a rising edge when the trigger signal goes over specified level.
        /// </summary>
        Rising = 0,

        /// <summary>
        /// The trigger will generate a falling edge when the trigger signal goes below specified level.
        /// </summary>
        Falling = 1,
    }

    /// <summary>
    /// Specifies the type of the analog window comparison trigger.
    /// </summary>
    public enum AIAnalogWindowCondition
    {
        /// <summary>
        /// The trigger will generate trigger signal when the trigger signal goes into specified window.
        /// </summary>
        Entering = 0,

        /// <summary>
        /// The trigger will generate trigger signal when the trigger signal goes outside the specified window.
        /// </summary>
        Leaving = 1,
    }

    /// <summary>
    /// Specifies the analog signal that will be exported to the PXI_Trigger lines or port pins.
    /// </summary>
    public enum AISignalExportSource
    {
        /// <summary>
        /// PXI trigger line 0.
        /// </summary>
        PXI_Trig0 = 8,

        /// <summary>
        /// PXI trigger line 1.
        /// </summary>
        PXI_Trig1 = 9,

        /// <summary>
        /// PXI trigger line 2.
        /// </summary>
        PXI_Trig2 = 10,

        /// <summary>
        /// PXI trigger line 3.
        /// </summary>
        PXI_Trig3 = 11,

        /// <summary>
        /// PXI trigger line 4.
        /// </summary>
        PXI_Trig4 = 12,

        /// <summary>
        /// PXI trigger line 5.
        /// </summary>
        PXI_Trig5 = 13,

        /// <summary>
        /// PXI trigger line 6.
        /// </summary>
        PXI_Trig6 = 14,

        /// <summary>
        /// PXI trigger line 7.
        /// </summary>
        PXI_Trig7 = 15,

        /// <summary>
        /// Values below 8 name internal AI signals, while 8 to 15 share their numbering with the
        /// PXI trigger lines in SignalExportDestination, so one integer space covers both sources
        /// and destinations in the routing calls.
        /// </summary>
        StartTrig = 3,

        ReferenceTrig = 4,

        /// <summary>
        /// SyncTriggerOut is the source that AISync.Commit routes to PulseRouting on a master card.
        /// </summary>
        SyncTriggerOut = 22,

        SyncValidOut = 23,

        AIClkOut = 20,

        PLLClkOut = 19,

        AIClkDivider = 7,

        SyncValidDelayOut = 25,
    }

    /// <summary>
    /// Specifies the signal export destination.
    /// </summary>
    public enum SignalExportDestination
    {
        /// <summary>
        /// PXI trigger line 0.
        /// </summary>
        PXI_Trig0 = 8,

        /// <summary>
        /// PXI trigger line 1.
        /// </summary>
        PXI_Trig1 = 9,

        /// <summary>
        /// PXI trigger line 2.
        /// </summary>
        PXI_Trig2 = 10,

        /// <summary>
        /// PXI trigger line 3.
        /// </summary>
        PXI_Trig3 = 11,

        /// <summary>
        /// PXI trigger line 4.
        /// </summary>
        PXI_Trig4 = 12,

        /// <summary>
        /// PXI trigger line 5.
        /// </summary>
        PXI_Trig5 = 13,

        /// <summary>
        /// PXI trigger line 6.
        /// </summary>
        PXI_Trig6 = 14,

        /// <summary>
        /// PXI trigger line 7.
        /// </summary>
        PXI_Trig7 = 15,

        /// <summary>
        /// PFI0
        /// </summary>
        PFI_0 = 16,
    }

    /// <summary>
    /// Specifies the topology of the multi-module synchronous topology.
    /// </summary>
    public enum SyncTopology
    {
        /// <summary>
        /// AISync.Commit passes Independent and Master to the driver by their values, but a slave
        /// is configured with the literal 3, not with Slave = 2.
        /// </summary>
        Independent = 0,
        Master = 1,
        Slave = 2,
    }

    /// <summary>
    /// Specifies the external trigger source signal of the multi-module sychronous topology.
    /// </summary>
    public enum SyncTriggerRouting
    {
        /// <summary>
        /// NONE is -1 so it can never collide with a real trigger line number; AISync.Commit tests
        /// for it before routing a trigger.
        /// </summary>
        NONE = -1,
        /// <summary>
        /// The line values match AIDigitalTriggerSource, which lets AISync.Commit cast a routing
        /// value straight into a digital trigger source for a slave card.
        /// </summary>
        PXI_Trig0 = 8,
        PXI_Trig1 = 9,
        PXI_Trig2 = 10,
        PXI_Trig3 = 11,
        PXI_Trig4 = 12,
        PXI_Trig5 = 13,
        PXI_Trig6 = 14,
        PXI_Trig7 = 15,
        PFI_0 = 16,
    }

    /// <summary>
    /// Specifies the pulse export destination for the multi-module synchronous topology.
    /// </summary>
    public enum SyncPulseRouting
    {
        /// <summary>
        /// NONE is -1 and is passed to the driver unchanged by AISync.Commit, which does not check
        /// for it before routing the sync pulse.
        /// </summary>
        NONE = -1,
        PXI_Trig0 = 8,
        PXI_Trig1 = 9,
        PXI_Trig2 = 10,
        PXI_Trig3 = 11,
        PXI_Trig4 = 12,
        PXI_Trig5 = 13,
        PXI_Trig6 = 14,
        PXI_Trig7 = 15,
        PFI_0 = 16,
    }

    /// <summary>
    /// Specifies the external reference clock source.
    /// </summary>
    public enum ReferenceClockSource
    {
        /// <summary>
        /// No external arference clock signal.
        /// </summary>
        Internal = 0,

        /// <summary>
        /// Specify the external reference clock signal.
        /// </summary>
        External = 1,
    }

    /// <summary>
    /// Specifies the file format of playback and record file.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// ZENNEMEX's specific file format with extension name ".bin".
        /// </summary>
        Bin = 0
    }

    /// <summary>
    /// Specifies the mode of record task.
    /// </summary>
    public enum RecordMode
    {
        /// <summary>
        /// Finite recording.
        /// </summary>
        Finite = 0,

        /// <summary>
        /// Infinite recording.
        /// </summary>
        Infinite = 1,
    }

    /// <summary>
    /// Specifies the terminal of the external reference clock source.
    /// </summary>
    public enum ExternalReferenceClockTerminal
    {
        /// <summary>
        /// The numbering starts at 1, unlike ClockTerminal.CLK_IN which is 0, so the two terminal
        /// enums must not be cast into each other.
        /// </summary>
        CLK_IN = 1,
        PXIe_Clk100 = 2,
    }
}
