/*
 * Declares the integer constants and the native entry points through which managed code drives a
 * data-acquisition device in AlsaDexCore.dll. The device areas are analog input and output,
 * digital input and output, counter input and output, triggering, clocking and signal routing. No
 * device state is kept on the managed side. A handle from AlsaDex_Open or AlsaDex_OpenByName is
 * passed as the first argument to each later call and finally to AlsaDex_Close. The constants are
 * the argument values those calls take for modes, trigger types, edges, terminals and time bases,
 * and each binding returns an int status with results in out parameters or caller-allocated
 * arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace AlsaDex
{
    /// <summary>
    /// Every member is static or const, so the class is used by name and never instantiated. With
    /// no access modifier it is internal to its assembly. Many groups reuse the same small
    /// integers: 0 is finite mode, RSE, internal clock, rising edge, PFI 0 and the 200M time base.
    /// A value therefore only has meaning to the call that receives it, and the int type does not
    /// stop a constant from the wrong group being passed.
    /// </summary>
    class AlsaDexImport
    {
        #region enum
        //AI
        public const int AlsaDex_AI_Finite = 0;
        /// <summary>
        /// Acquisition modes for AlsaDex_AI_SetMode. AI has three modes ending with Single at 2,
        /// while the AO and DO groups have four and put Single at 3, so copying a mode value
        /// between modules changes its meaning.
        /// </summary>
        public const int AlsaDex_AI_Continuous = 1;
        public const int AlsaDex_AI_Single = 2;

        /// <summary>
        /// Input terminal configuration values. AlsaDex_AI_EnableChannel is the only binding here
        /// with a per-channel int array named terminal.
        /// </summary>
        public const int AlsaDex_AI_RSE = 0;
        public const int AlsaDex_AI_NRSE = 1;
        public const int AlsaDex_AI_Diff = 2;

        /// <summary>
        /// The only clock-source constants declared. The AI, AO, DI and DO SetSampleClock bindings
        /// all take an int clockSource followed by an externalClockTerminal and an expected rate.
        /// </summary>
        public const int AlsaDex_AI_InternalClock = 0;
        public const int AlsaDex_AI_ExternalClock = 1;

        //AO
        public const int AlsaDex_AO_Finite = 0;
        /// <summary>
        /// AO modes for AlsaDex_AO_SetMode, which takes a uint. They split the continuous case into
        /// wrapping and non-wrapping variants, which moves Single to 3.
        /// </summary>
        public const int AlsaDex_AO_ContinuousWrapping = 1;
        public const int AlsaDex_AO_ContinuousNoWrapping = 2;
        public const int AlsaDex_AO_Single = 3;

        //DI
        public const int AlsaDex_DI_Finite = 0;
        /// <summary>
        /// DI modes for AlsaDex_DI_SetMode. They use the same numbering as the AI modes, but the DI
        /// binding takes an int.
        /// </summary>
        public const int AlsaDex_DI_Continuous = 1;
        public const int AlsaDex_DI_Single = 2;

        //DO
        public const int AlsaDex_DO_Finite = 0;
        /// <summary>
        /// DO modes for AlsaDex_DO_SetMode. They have the same numbering as the AO modes, but the
        /// DO binding takes an int.
        /// </summary>
        public const int AlsaDex_DO_ContinuousWrapping = 1;
        public const int AlsaDex_DO_ContinuousNoWrapping = 2;
        public const int AlsaDex_DO_Single = 3;

        //Trigger
        public const int AlsaDex_TriggerType_Immediately = 0;
        /// <summary>
        /// Trigger types for the Set*StartTriggerType and Set*ReferenceTriggerType bindings. Analog
        /// trigger setters are declared only for AI, so the Analog value fits only the AI
        /// trigger-type calls. The Soft type pairs with the Send*SoftTrigger bindings that each
        /// module declares.
        /// </summary>
        public const int AlsaDex_TriggerType_Digital = 1;
        public const int AlsaDex_TriggerType_Analog = 2;
        public const int AlsaDex_TriggerType_Soft = 3;

        /// <summary>
        /// Edge values for the triggerEdge argument of the digital start and reference trigger
        /// setters in every module.
        /// </summary>
        public const int AlsaDex_DigitalTriggerEdge_Rising = 0;
        public const int AlsaDex_DigitalTriggerEdge_Falling = 1;

        /// <summary>
        /// Each PFI trigger source equals its line number, so line n is passed as n; for example
        /// PFI 7 is 7. These values match the Counter_PFI and PFI_OUT groups below.
        /// </summary>
        public const int AlsaDex_DigitalTriggerSource_PFI_0 = 0;
        public const int AlsaDex_DigitalTriggerSource_PFI_1 = 1;
        public const int AlsaDex_DigitalTriggerSource_PFI_2 = 2;
        public const int AlsaDex_DigitalTriggerSource_PFI_3 = 3;
        public const int AlsaDex_DigitalTriggerSource_PFI_4 = 4;
        public const int AlsaDex_DigitalTriggerSource_PFI_5 = 5;
        public const int AlsaDex_DigitalTriggerSource_PFI_6 = 6;
        public const int AlsaDex_DigitalTriggerSource_PFI_7 = 7;
        public const int AlsaDex_DigitalTriggerSource_PFI_8 = 8;
        public const int AlsaDex_DigitalTriggerSource_PFI_9 = 9;
        public const int AlsaDex_DigitalTriggerSource_PFI_10 = 10;
        public const int AlsaDex_DigitalTriggerSource_PFI_11 = 11;
        public const int AlsaDex_DigitalTriggerSource_PFI_12 = 12;
        public const int AlsaDex_DigitalTriggerSource_PFI_13 = 13;
        public const int AlsaDex_DigitalTriggerSource_PFI_14 = 14;
        public const int AlsaDex_DigitalTriggerSource_PFI_15 = 15;

        /// <summary>
        /// Signal identifiers start at 16, above the PFI numbers 0 to 15, so the two ranges never
        /// collide in one int. They are not contiguous and counter inputs and outputs interleave:
        /// CI0 is 68 and CO0 is 69, CI1 is 73 and CO1 is 74. No formula maps a counter index to its
        /// value, so use the named constant.
        /// </summary>
        public const int AlsaDex_AI_StartTrig = 16;
        public const int AlsaDex_AI_ReferenceTrig = 17;
        public const int AlsaDex_DI_StartTrig = 22;
        public const int AlsaDex_DI_ReferenceTrig = 23;
        public const int AlsaDex_AO_StartTrig = 26;
        public const int AlsaDex_DO_StartTrig = 29;
        public const int AlsaDex_CI0_StartTrig = 68;
        public const int AlsaDex_CI1_StartTrig = 73;
        public const int AlsaDex_CI2_StartTrig = 76;
        public const int AlsaDex_CI3_StartTrig = 79;
        public const int AlsaDex_CO0_StartTrig = 69;
        public const int AlsaDex_CO1_StartTrig = 74;
        public const int AlsaDex_CO2_StartTrig = 77;
        public const int AlsaDex_CO3_StartTrig = 80;

        //Clock
        public const int AlsaDex_AI_SampleClock = 20;
        public const int AlsaDex_AO_SampleClock = 28;
        public const int AlsaDex_DI_SampleClock = 53;
        public const int AlsaDex_DO_SampleClock = 54;
        public const int AlsaDex_CI0_SampleClock = 36;
        public const int AlsaDex_CI1_SampleClock = 50;
        public const int AlsaDex_CI2_SampleClock = 59;
        public const int AlsaDex_CI3_SampleClock = 65;
        public const int AlsaDex_CO_0_Output = 37;
        public const int AlsaDex_CO_1_Output = 51;
        public const int AlsaDex_CO_2_Output = 60;
        public const int AlsaDex_CO_3_Output = 66;

        //AnalogTriggerCondition
        public const int AlsaDex_AnalogTriggerCondition_RisingHysteresis = 0;
        /// <summary>
        /// Conditions for the triggerCondition argument of the AI analog trigger setters. Values 0
        /// and 1 are the hysteresis conditions and 2 and 3 the window conditions.
        /// </summary>
        public const int AlsaDex_AnaloglTriggerCondition_FallingHysteresis = 1;
        public const int AlsaDex_AnalogTriggerCondition_EnteringWindow = 2;
        public const int AlsaDex_AnaloglTriggerCondition_LeavingWindow = 3;

        /// <summary>
        /// These overlap the values used by the Set*TriggerType calls, where 2 means Analog, but
        /// here 0 and 1 select hysteresis or window. Keep the two groups apart.
        /// </summary>
        public const int AlsaDex_AnalogTriggerType_Hysteresis = 0;
        public const int AlsaDex_AnalogTriggerType_Window = 1;

        //CI
        //CI CounterType
        public const int AlsaDex_CI_Count_Up = 0;
        /// <summary>
        /// Counter-input counting values 0 to 2, passed as a plain int.
        /// </summary>
        public const int AlsaDex_CI_Count_Down = 1;
        public const int AlsaDex_CI_Count_External = 2;

        //CI Mode
        public const int AlsaDex_CI_EdgeCount = 0;
        /// <summary>
        /// Counter-input modes 0 to 7 for AlsaDex_CI_SetMode. Count results are read back as UInt32
        /// values and measurement results as two doubles per sample, through separate reader
        /// bindings.
        /// </summary>
        public const int AlsaDex_CI_Measure_FrequencyOrPeriod = 1;
        public const int AlsaDex_CI_Measure_Pulse = 2;
        public const int AlsaDex_CI_Measure_EdgeSeparation = 3;
        public const int AlsaDex_CI_EncoderX1 = 4;
        public const int AlsaDex_CI_EncoderX2 = 5;
        public const int AlsaDex_CI_EncoderX4 = 6;
        public const int AlsaDex_CI_EncoderTwoPulse = 7;

        //CI SampleClockType
        public const int AlsaDex_CI_ImplicitClk = 0;
        /// <summary>
        /// Values for the clockType argument of AlsaDex_CI_SetSampleClock. Here internal is 1 and 0
        /// is the implicit clock, whereas in the AI clock group 0 is internal, so the two groups
        /// cannot be swapped.
        /// </summary>
        public const int AlsaDex_CI_Internal = 1;
        public const int AlsaDex_CI_External = 2;

        //CO
        public const int AlsaDex_CO_LowLevel = 0;
        /// <summary>
        /// Low and high level values 0 and 1. They are passed as int wherever a binding takes a
        /// level or state.
        /// </summary>
        public const int AlsaDex_CO_HighLevel = 1;

        #endregion

        #region define
        //PFI
        public const int AlsaDex_Counter_PFI_0 = 0;
        /// <summary>
        /// Counter PFI values equal the line number, 0 to 15, like the digital trigger sources.
        /// They fit the int terminal arguments of the CI_Set*Terminal bindings.
        /// </summary>
        public const int AlsaDex_Counter_PFI_1 = 1;
        public const int AlsaDex_Counter_PFI_2 = 2;
        public const int AlsaDex_Counter_PFI_3 = 3;
        public const int AlsaDex_Counter_PFI_4 = 4;
        public const int AlsaDex_Counter_PFI_5 = 5;
        public const int AlsaDex_Counter_PFI_6 = 6;
        public const int AlsaDex_Counter_PFI_7 = 7;
        public const int AlsaDex_Counter_PFI_8 = 8;
        public const int AlsaDex_Counter_PFI_9 = 9;
        public const int AlsaDex_Counter_PFI_10 = 10;
        public const int AlsaDex_Counter_PFI_11 = 11;
        public const int AlsaDex_Counter_PFI_12 = 12;
        public const int AlsaDex_Counter_PFI_13 = 13;
        public const int AlsaDex_Counter_PFI_14 = 14;
        public const int AlsaDex_Counter_PFI_15 = 15;

        //PFI Out Config
        public const int AlsaDex_PFI0_OUT = 0;
        /// <summary>
        /// Output route values for PFI lines also equal the line number, 0 to 15.
        /// </summary>
        public const int AlsaDex_PFI1_OUT = 1;
        public const int AlsaDex_PFI2_OUT = 2;
        public const int AlsaDex_PFI3_OUT = 3;
        public const int AlsaDex_PFI4_OUT = 4;
        public const int AlsaDex_PFI5_OUT = 5;
        public const int AlsaDex_PFI6_OUT = 6;
        public const int AlsaDex_PFI7_OUT = 7;
        public const int AlsaDex_PFI8_OUT = 8;
        public const int AlsaDex_PFI9_OUT = 9;
        public const int AlsaDex_PFI10_OUT = 10;
        public const int AlsaDex_PFI11_OUT = 11;
        public const int AlsaDex_PFI12_OUT = 12;
        public const int AlsaDex_PFI13_OUT = 13;
        public const int AlsaDex_PFI14_OUT = 14;
        public const int AlsaDex_PFI15_OUT = 15;
        /// <summary>
        /// PXI trigger outputs run from 0x20 to 0x27, that is 32 to 39, leaving 16 to 31 unused so
        /// no PFI line shares a value with them. For example, PXITrig5 is 0x25, which is 37. 37 is
        /// also AlsaDex_CO_0_Output, so these values only make sense in the argument that takes
        /// them.
        /// </summary>
        public const int AlsaDex_PXITrig0_OUT = 0x20;
        public const int AlsaDex_PXITrig1_OUT = 0x21;
        public const int AlsaDex_PXITrig2_OUT = 0x22;
        public const int AlsaDex_PXITrig3_OUT = 0x23;
        public const int AlsaDex_PXITrig4_OUT = 0x24;
        public const int AlsaDex_PXITrig5_OUT = 0x25;
        public const int AlsaDex_PXITrig6_OUT = 0x26;
        public const int AlsaDex_PXITrig7_OUT = 0x27;

        //Timebase
        public const int AlsaDex_TimeBase_200M = 0;
        /// <summary>
        /// Time base selectors for the timeBase argument of AlsaDex_CI_SetTimeBase and
        /// AlsaDex_CO_SetTimeBase.
        /// </summary>
        public const int AlsaDex_TimeBase_5M = 1;
        public const int AlsaDex_TimeBase_100K = 2;

        #endregion
        /// <summary>
        /// Declared const because attribute arguments must be compile-time constants. The runtime
        /// resolves the library on the first call to any binding, not when the class loads. A
        /// missing file shows up as a DllNotFoundException at that first call, and a missing export
        /// as an EntryPointNotFoundException. Every binding declares Cdecl, so the caller removes
        /// the arguments from the stack after the call.
        /// </summary>
        public const string ZALBERIO_DLL_FILE_NAME = "AlsaDexCore.dll";
        /// <summary>
        /// The native side writes an opaque device handle into hDevice. Check the returned status
        /// before using that handle in any other call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_Open(int slotNumber, out IntPtr hDevice);

        /// <summary>
        /// The string is marshaled under the default ANSI character set as a null-terminated byte
        /// string.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_OpenByName(string slotNumber, out IntPtr hDevice);

        /// <summary>
        /// sourceSignal and terminal are plain ints, so any constant compiles here. The signal
        /// identifiers from 16 upward and the PFI and PXI output values are the groups whose names
        /// fit these two roles.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_SignalRouting(IntPtr hDevice, int sourceSignal, int terminal);

        /// <summary>
        /// The native side writes the identifier into the out int. Check the status first.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_GetDeviceID(IntPtr hDevice, out int deviceID);

        /// <summary>
        /// The caller allocates serialNumber. Byte arrays are blittable, so the marshaler pins the
        /// array and the native writes land in it directly. length is what the native side is told
        /// the buffer holds, and it defaults to 10 when omitted, so the array must hold at least
        /// that many bytes: new byte[10] with the default, new byte[16] if 16 is passed.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);

        /// <summary>
        /// This binds to the same native export as AlsaDex_SignalRouting through EntryPoint, so
        /// calling it sends exactly the same call with the same arguments. Any change to the
        /// connect signature has to be matched here, or one of the two will push the wrong argument
        /// list onto the native call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, EntryPoint = "AlsaDex_SignalRouting", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DisconnectSignalRouting(IntPtr hDevice, int sourceSignal, int terminal);


        /// <summary>
        /// bool marshals by default as a four-byte value with non-zero meaning true. The same
        /// applies to every bool and out bool in this class.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_SetDeviceStatusLed(IntPtr hDevice, bool enable, uint frequency);

        /// <summary>
        /// Pass the handle returned by AlsaDex_Open or AlsaDex_OpenByName. No managed record shows
        /// whether it has already been closed.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_Close(IntPtr hDevice);

        #region AI

        /// <summary>
        /// channelCount is the single length passed for all four arrays, so each must hold at least
        /// that many entries, with entry i of each describing the same channel. Under the default
        /// ANSI character set char is not blittable, so channels is copied and converted to one
        /// byte per element for the call. The double and int arrays are pinned instead.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion, int[] terminal);

        /// <summary>
        /// clockSource takes AlsaDex_AI_InternalClock or AlsaDex_AI_ExternalClock. The terminal and
        /// expected rate follow as separate arguments.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /// <summary>
        /// The out parameter receives the rate the native side reports. Read it back rather than
        /// assume the requested value was applied.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /// <summary>
        /// Like AlsaDex_AI_SetSampleRate, this reports the resulting scan rate through the out
        /// parameter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetScanRate(IntPtr hDevice, double scanRate, out double actualScanRate);

        /// <summary>
        /// AI and AO take the mode as uint, while DI, DO, CI and CO take int. Pass the matching
        /// AlsaDex_*_ constants, whose values are non-negative, so either width carries them
        /// unchanged.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetMode(IntPtr hDevice, uint mode);

        /// <summary>
        /// The count is a uint here, while AlsaDex_DI_SetSamplesToAcquire takes an int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetSamplesToAcquire(IntPtr hDevice, uint sampleToAcquire);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_Stop(IntPtr hDevice);

        /// <summary>
        /// The array is pinned for the call only, and dataLength is passed separately rather than
        /// taken from the array. Keep dataLength within the array's size and use actualReadLength
        /// to know how much of the buffer was filled.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadData(IntPtr hDevice, double[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// C# picks this overload when an IntPtr is passed. The caller then owns the memory, such
        /// as an AllocHGlobal block or a pinned GCHandle, and must keep it valid and large enough
        /// for the whole call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Raw samples come back as four-byte int elements. Otherwise this behaves like the double
        /// overload.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadRawData(IntPtr hDevice, int[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
       
        /// <summary>
        /// This is the pointer form of the raw read. The caller owns the buffer's lifetime, as in
        /// the IntPtr form of AlsaDex_AI_ReadData.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// The values are written into the caller's pinned double array. Channels are identified by
        /// an int here, while the CI and CO bindings take a uint channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadSinglePoint(IntPtr hDevice, double[] dataBuffer, int channelID);

        /// <summary>
        /// Raw single points use uint elements, while AlsaDex_AI_ReadRawData uses int. Both stay
        /// four bytes per element.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_ReadRawSinglePoint(IntPtr hDevice, uint[] dataBuffer, int channelID);

        /// <summary>
        /// Takes one of the AlsaDex_TriggerType_ values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetStartTriggerType(IntPtr hDevice, int triggerTyp);

        /// <summary>
        /// triggerSource takes a PFI trigger source value and triggerEdge one of the edge values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// The analog source is a uint here, unlike the int source of the digital setter. The high
        /// threshold comes before the low one, and swapped doubles still compile.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogWindowStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// The edge form takes a single threshold instead of a high and low pair.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogEdgeStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);

        /// <summary>
        /// Same argument layout as the window form: uint source, condition, then high and low
        /// thresholds.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogHysteresisStartTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// The reference-trigger counterpart of AlsaDex_AI_SetStartTriggerType, with the same
        /// trigger type values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// The reference forms of the analog setters keep the same argument order as the start
        /// forms, high threshold first.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogWindowReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogEdgeReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double threshold);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetAnalogHysteresisReferenceTrigger(IntPtr hDevice, uint triggerSource, int triggerCondition, double highThreshold, double lowThreshold);

        /// <summary>
        /// The count is passed as a uint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        /// <summary>
        /// The count is a 64-bit unsigned value on every platform, unlike the 32-bit counts
        /// elsewhere.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SetReTriggerCount(IntPtr hDevice, UInt64 reTriggerCount);

        /// <summary>
        /// All three results come back through out parameters. Both sample counts are 64-bit here,
        /// as for DI and CI.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_CheckBufferStatus(IntPtr hDevice, out UInt64 avaliableSamples, out UInt64 transSamples, out bool overrun);

        /// <summary>
        /// The AI and DI soft triggers take a triggerMode int, the AO and DO ones take only the
        /// handle, and the CI and CO ones take a channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AI_SendSoftTrigger(IntPtr hDevice, int triggerMode);

        /// <summary>
        /// Passing true sends a non-zero four-byte value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DisableAICalibration(IntPtr hDevice, bool DisableCalibration);


        #endregion

        #region DI
        /// <summary>
        /// portNum is the number of entries read from port, so the array must hold at least that
        /// many.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_AddLines(IntPtr hDevice, int[] port, uint portNum);

        /// <summary>
        /// Digital samples are uint elements in a pinned array. dataLength and actualReadLength
        /// work as in the AI reads.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_ReadData(IntPtr hDevice, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// The byte array is pinned and receives the port value or values for portID.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_ReadSinglePoint(IntPtr hDevice, Byte[] readValue, int portID);

        /// <summary>
        /// Reports the resulting rate through the out parameter, like the AI setter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetSampleRate(IntPtr hDevice, double sampleRate, out double actualSampleRate);

        /// <summary>
        /// There are no DI-specific clock constants. The AI clock values are the only ones
        /// declared.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_Stop(IntPtr hDevice);

        /// <summary>
        /// Takes the DI mode values as an int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetMode(IntPtr hDevice, int mode);

        /// <summary>
        /// The count is an int here, unlike the uint count of the AI binding.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetSamplesToAcquire(IntPtr hDevice, int samplesToAcquire);

        /// <summary>
        /// Both counts are 64-bit, whereas the DO, AO and CO status bindings report available
        /// samples as a 32-bit value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_CheckBufferStatus(IntPtr hDevice, out UInt64 avaliableSamples, out UInt64 transSamples, out bool overrun);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetStartTriggerType(IntPtr hDevice, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// The reference-trigger type uses the same AlsaDex_TriggerType_ values as the start
        /// trigger.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetReferenceTriggerType(IntPtr hDevice, int triggerTyp);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetDigitalReferenceTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// The count is passed as a uint, as for AI.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SetPreTriggerSamples(IntPtr hDevice, uint preTriggerSamples);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DI_SendSoftTrigger(IntPtr hDevice, int triggerMode);

        #endregion

        #region DO
        /// <summary>
        /// portNum is the number of entries read from port, as for AlsaDex_DI_AddLines.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_AddLines(IntPtr hDevice, int[] port, uint portNum);

        /// <summary>
        /// The pinned uint array supplies dataLength elements. The count out parameter keeps the
        /// name actualReadLength.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_WriteData(IntPtr hDevice, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Takes a pinned byte array for portID, whereas AlsaDex_DO_WriteSinglePortPoint passes one
        /// byte by value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_WriteSinglePoint(IntPtr hDevice, Byte[] writeValues, int portID);

        /// <summary>
        /// The byte is passed by value, so no array or pinning is involved.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_WriteSinglePortPoint(IntPtr hDevice, Byte dataBuffer, int port);

        /// <summary>
        /// Reports the applied update rate through the out parameter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_Stop(IntPtr hDevice);

        /// <summary>
        /// Takes the DO mode values as an int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetMode(IntPtr hDevice, int mode);

        /// <summary>
        /// The count is an int here, while the AO and CO counterparts take a uint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetSamplesToUpdate(IntPtr hDevice, int samplesToUpdate);

        /// <summary>
        /// availableSamples is 32-bit here while transSamples is 64-bit. Declare the caller's
        /// variables with exactly these types.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_CheckBufferStatus(IntPtr hDevice, out UInt32 availableSamples, out UInt64 transSamples, out bool overrun);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetStartTriggerType(IntPtr hDevice, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// done comes back as an out bool after at most the timeOut wait. The status still needs
        /// checking.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_WaitUntilDone(IntPtr hDevice, out bool done, int timeOut);

        /// <summary>
        /// Takes only the handle, unlike the AI and DI soft triggers.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SendSoftTrigger(IntPtr hDevice);

        /// <summary>
        /// The state is a plain int, and the level constants are the values that fit it.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DO_SetOutputCompleteState(IntPtr hDevice, int state);
        #endregion

        #region AO
        /// <summary>
        /// Same layout as the AI form without the terminal array. channelCount bounds channels,
        /// lowRegion and highRegion, and channels is converted to one byte per char.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_EnableChannel(IntPtr hDevice, uint channelCount, char[] channels, double[] lowRegion, double[] highRegion);
        
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetSampleClock(IntPtr hDevice, int clockSource, int externalClockTerminal, double expectedRate);

        /// <summary>
        /// Reports the applied update rate through the out parameter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetUpdateRate(IntPtr hDevice, double updateRate, out double actualUpdateRate);

        /// <summary>
        /// Takes the AO mode values as a uint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetMode(IntPtr hDevice, uint mode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetSamplesToUpdate(IntPtr hDevice, uint sampleToUpdate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_Start(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_Stop(IntPtr hDevice);

        /// <summary>
        /// UInt16 elements give two bytes per raw value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WriteRawSinglePoint(IntPtr hDevice, UInt16[] writeValue, int channel);

        /// <summary>
        /// The double array is pinned and carries the value for the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WriteSinglePoint(IntPtr hDevice, double[] writeValue, int channel);

        /// <summary>
        /// ushort is the same type as UInt16, so raw AO buffers are two bytes per element.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WriteRawData(IntPtr hDevice, ushort[] dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// The pointer form of the raw write leaves the buffer's lifetime to the caller.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WriteRawData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);

        /// <summary>
        /// Only the pointer form exists for non-raw AO writes, so the caller must allocate or pin
        /// the buffer and keep it valid for the call.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WriteData(IntPtr hDevice, IntPtr dataBuffer, uint dataLength, int timeOut, out uint actualReadLength);
        
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetStartTriggerType(IntPtr hDevice, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetDigitalStartTrigger(IntPtr hDevice, int triggerSource, int triggerEdge);

        /// <summary>
        /// Like the DO form, it returns completion through an out bool and takes a timeout.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_WaitUntilDone(IntPtr hDevice, out bool done, int timeOut);

        /// <summary>
        /// Uses the same 32-bit available and 64-bit transferred widths as the DO status binding.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_CheckBufferStatus(IntPtr hDevice, out UInt32 availableSamples, out UInt64 transSamples, out bool overrun);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_DisableAOCalibration(IntPtr hDevice, bool DisableCalibration);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SendSoftTrigger(IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_AO_SetOutputCompleteState(IntPtr hDevice, int state);
        #endregion

        #region CI
        /// <summary>
        /// From here on each counter binding takes a uint channel right after the handle, so one
        /// device handle serves several counters.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_EnableChannel(IntPtr hDevice, uint channel);

        /// <summary>
        /// Passes an initial count and a direction as ints for the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetCounterParament(IntPtr hDevice, uint channel, int initCount, int countDirection);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetCounterType(IntPtr hDevice, uint channel, int type);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetSignalReverse(IntPtr hDevice, uint channel, int SignalReverse);

        /// <summary>
        /// The bool goes across as a four-byte value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetZReloadEnabled(IntPtr hDevice, uint channel, bool ZReloadEnabled);

        /// <summary>
        /// Takes the CI mode values 0 to 7.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetMode(IntPtr hDevice, uint channel, int mode);

        /// <summary>
        /// clockType takes the CI sample clock type values, not the AI clock values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetSampleClock(IntPtr hDevice, uint channel, int clockType, int externalClockSource, double sampleRate);

        /// <summary>
        /// Reports the resulting rate for that channel through the out parameter.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetSampleRate(IntPtr hDevice, uint channel, double sampleRate, out double actualSampleRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetSamplesToAcquire(IntPtr hDevice, uint channel, UInt32 samplesToAcquire);

        /// <summary>
        /// idleState is an int and threshold a uint.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetEdgeCountEvent(IntPtr hDevice, uint channel, int idleState, uint threshold);

        /// <summary>
        /// enable goes across as a four-byte bool, and the level is a plain int.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetPauseTriggerLevel(IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);

        /// <summary>
        /// A single count comes back as an unsigned 32-bit value.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_ReadSingleCountValue(IntPtr hDevice, uint channel, out UInt32 countValue);

        /// <summary>
        /// Each measurement yields two doubles. The wait is bounded by timeOut.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_ReadSingleMeasureValue(IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeOut);

        /// <summary>
        /// The uint array is pinned and filled with up to dataLength counts. The number read comes
        /// back as 64-bit even though dataLength is 32-bit.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_ReadCountValues(IntPtr hDevice, uint channel, UInt32[] countValuesunsigned, uint dataLength, int timeOut, out UInt64 actualReadLength);

        /// <summary>
        /// The two double arrays are parallel: entry i of each belongs to the same sample, so both
        /// must hold at least dataLength elements.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_ReadMeasureValues(IntPtr hDevice, uint channel, double[] measureValues1, double[] measureValues2, uint dataLength, int timeOut, out UInt64 actualReadLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_Start(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_Stop(IntPtr hDevice, uint channel);

        /// <summary>
        /// Same 64-bit counts as the AI and DI status bindings, plus the channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_CheckBufferStatus(IntPtr hDevice, uint channel, out UInt64 avaliableSamples, out UInt64 transSamples, out bool overrun);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        /// <summary>
        /// The digital start trigger setters for CI and CO take the channel before the source and
        /// edge.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);
        
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SendSoftTrigger(IntPtr hDevice, uint channel);

        /// <summary>
        /// Takes one of the AlsaDex_TimeBase_ values.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetTimeBase(IntPtr hDevice, uint channel, int timeBase);

        /// <summary>
        /// The four terminal setters each take one int terminal for the given channel. The
        /// Counter_PFI values fit these.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetSourceTerminal(IntPtr hDevice, uint channel, int sourceTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetGateTerminal(IntPtr hDevice, uint channel, int gateTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetAuxTerminal(IntPtr hDevice, uint channel, int AUXTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CI_SetOutTerminal(IntPtr hDevice, uint channel, int OUTTerminal);
        #endregion

        #region CO
        /// <summary>
        /// Output counters also take a uint channel after the handle.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_EnableChannel(IntPtr hDevice, uint channel);

        /// <summary>
        /// pulseCount is an int, IdleState an int level and delay a double.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetCounterParament(IntPtr hDevice, uint channel, int pulseCount, int IdleState, double delay);
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetMode(IntPtr hDevice, uint channel, int mode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetSamplesToUpdate(IntPtr hDevice, uint channel, UInt32 samplesToUpdate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetOutTerminal(IntPtr hDevice, uint channel, int OUTTerminal);

        /// <summary>
        /// Both tick counts are unsigned 32-bit and are passed separately, never as a computed
        /// frequency.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetFrequency(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        /// <summary>
        /// Takes the same arguments as AlsaDex_CO_SetFrequency.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetFrequencyOnFly(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_Start(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_Stop(IntPtr hDevice, uint channel);

        /// <summary>
        /// The uint array is pinned and supplies up to dataLength values. The number written comes
        /// back in actualWriteLength.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_WriteData(IntPtr hDevice, uint channel, uint[] dataBuffer, uint dataLength, int timeOut, out uint actualWriteLength);

        /// <summary>
        /// Here available samples is a uint and transferred samples 64-bit, matching the AO and DO
        /// status bindings.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_CheckBufferStatus(IntPtr hDevice, uint channel, out uint avaliableSamples, out UInt64 transSamples, out bool overrun);

        /// <summary>
        /// Reports a 32-bit pulse count and an overrun flag.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_CheckCounterStatus(IntPtr hDevice, uint channel, out uint pulseTransfered, out bool overrun);

        /// <summary>
        /// Unlike the AO and DO versions, this wait takes no timeout argument.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_WaitUntilDone(IntPtr hDevice, uint channel, out bool done);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetTimeBase(IntPtr hDevice, uint channel, int timeBase);

        /// <summary>
        /// Takes one of the AlsaDex_TriggerType_ values for the given channel.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_CO_SendSoftTrigger(IntPtr hDevice, uint channel);

        #endregion

        /// <summary>
        /// line is an int. The native side reports the minimum pulse width it applied through
        /// actualMinPulseWidth, which may differ from the request.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int AlsaDex_SetPFIFilter(IntPtr hDevice, int line, bool filterEnabled, int minPulseWidth, out int actualMinPulseWidth);

    }
}
