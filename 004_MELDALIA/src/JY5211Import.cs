namespace MELDALIA
{
    using System;
    using System.Runtime.InteropServices;

    internal class JY5211Import
    {
        /// <summary>
        /// Reference clock source codes for MELDALIA_SetDeviceReferenceClock, which is also given
        /// the source frequency.
        /// </summary>
        public const int MELDALIA_M2C_Onboard_10M = 0; //10M on board Clock
        public const int MELDALIA_PXIe_CLK100_100M = 1; //100M from PXI bus
        public const int MELDALIA_PXIe_DSTARA = 2; //From PXI bus system configuration

        /// <summary>
        /// Timebase source codes for the CI and CO SetTimebase calls. The external frequency
        /// argument is relevant only with MELDALIA_External_Timebase.
        /// </summary>
        public const int MELDALIA_Internal_MainClk_200M = 0;//200M main clock inside device
        public const int MELDALIA_Internal_Timebase_5M = 1;//5M timebase of device
        public const int MELDALIA_Internal_Timebase_100K = 2;//100K timebase
        public const int MELDALIA_External_Timebase = 3;//external timebase

        // CI Operating Mode(0-2)
        public const int MELDALIA_CI_Single = 0; //Single measurement
        public const int MELDALIA_CI_Finite = 1; //Finite measurement
        public const int MELDALIA_CI_Continuous = 2; //continuous measurement

        // CO Operating Mode(0-3)
        public const int MELDALIA_CO_Single = 0; //Single measurement
        public const int MELDALIA_CO_Finite = 1; //Finite measurement
        public const int MELDALIA_CO_ContinuousWrapping = 2; //continuous measurement
        public const int MELDALIA_CO_ContinuousNoWrapping = 3; //continuous measurement

        // Counter Type
        public const int MELDALIA_CI_Count_Up = 0x0; //Up counter
        public const int MELDALIA_CI_Count_Down = 0x1; //down counter
        public const int MELDALIA_CI_Count_External = 0x2; //external counter direction

        /// <summary>
        /// Measurement type values for MELDALIA_CI_SetCounterType. They reuse 0 to 2 from the
        /// direction codes above, so the two sets cannot be mixed.
        /// </summary>
        public const int MELDALIA_CI_EdgeCount = 0x0; //edge count
        public const int MELDALIA_CI_Measure_FrequencyOrPeriod = 0x1; //measure frequency
        public const int MELDALIA_CI_Measure_PulseWidth = 0x2; //measure pulse width
        public const int MELDALIA_CI_Measure_EdgeSeparation = 0x3; //measure edge width
        public const int MELDALIA_CI_EncoderX1 = 0x4; //x1 frequency multiplier
        public const int MELDALIA_CI_EncoderX2 = 0x5; //x2 frequency multiplier
        public const int MELDALIA_CI_EncoderX4 = 0x6; //x4 frequency multiplier
        public const int MELDALIA_CI_EncoderTwoPulse = 0x7; //measure the difference between two counters

        //PFI number
        public const int MELDALIA_Counter_PFI_0 = 0;
        public const int MELDALIA_Counter_PFI_1 = 1;
        public const int MELDALIA_Counter_PFI_2 = 2;
        public const int MELDALIA_Counter_PFI_3 = 3;
        public const int MELDALIA_Counter_PFI_4 = 4;
        public const int MELDALIA_Counter_PFI_5 = 5;
        public const int MELDALIA_Counter_PFI_6 = 6;
        public const int MELDALIA_Counter_PFI_7 = 7;
        public const int MELDALIA_Counter_PFI_8 = 8;
        public const int MELDALIA_Counter_PFI_9 = 9;
        public const int MELDALIA_Counter_PFI_10 = 10;
        public const int MELDALIA_Counter_PFI_11 = 11;
        public const int MELDALIA_Counter_PFI_12 = 12;
        public const int MELDALIA_Counter_PFI_13 = 13;
        public const int MELDALIA_Counter_PFI_14 = 14;
        public const int MELDALIA_Counter_PFI_15 = 15;
        public const int MELDALIA_Counter_PFI_16 = 16;
        public const int MELDALIA_Counter_PFI_17 = 17;
        public const int MELDALIA_Counter_PFI_18 = 18;
        public const int MELDALIA_Counter_PFI_19 = 19;
        public const int MELDALIA_Counter_PFI_20 = 20;
        public const int MELDALIA_Counter_PFI_21 = 21;
        public const int MELDALIA_Counter_PFI_22 = 22;
        public const int MELDALIA_Counter_PFI_23 = 23;
        public const int MELDALIA_Counter_PFI_24 = 24;
        public const int MELDALIA_Counter_PFI_25 = 25;
        public const int MELDALIA_Counter_PFI_26 = 26;
        public const int MELDALIA_Counter_PFI_27 = 27;
        public const int MELDALIA_Counter_PFI_28 = 28;
        public const int MELDALIA_Counter_PFI_29 = 29;
        public const int MELDALIA_Counter_PFI_30 = 30;
        public const int MELDALIA_Counter_PFI_31 = 31;
        public const int MELDALIA_Counter_PFI_32 = 32;
        public const int MELDALIA_Counter_PFI_33 = 33;
        public const int MELDALIA_Counter_PFI_34 = 34;
        public const int MELDALIA_Counter_PFI_35 = 35;
        public const int MELDALIA_Counter_PFI_36 = 36;
        public const int MELDALIA_Counter_PFI_37 = 37;
        public const int MELDALIA_Counter_PFI_38 = 38;
        public const int MELDALIA_Counter_PFI_39 = 39;

        /// <summary>
        /// PXI trigger terminal codes continue straight after PFI 39, so the terminal space runs
        /// without gaps from 0 up to 72.
        /// </summary>
        public const int MELDALIA_PXITrig_0 = 40;       //!< PXI trigger number 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_1 = 41;       //!< PXI trigger number 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_2 = 42;       //!< PXI trigger number 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_3 = 43;       //!< PXI trigger number 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_4 = 44;       //!< PXI trigger number 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_5 = 45;       //!< PXI trigger number 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_6 = 46;       //!< PXI trigger number 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXITrig_7 = 47;       //!< PXI trigger number 7, see #MELDALIA_SignalRouting
        public const int MELDALIA_PXI_STAR = 48;        //!< PXI trigger star of PXE device, see #MELDALIA_SignalRouting

        public const int MELDALIA_CO_Out_0 = 49;        //!< CO output terminal number 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_1 = 50;        //!< CO output terminal number 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_2 = 51;        //!< CO output terminal number 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_3 = 52;        //!< CO output terminal number 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_4 = 53;        //!< CO output terminal number 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_5 = 54;        //!< CO output terminal number 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_6 = 55;        //!< CO output terminal number 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Out_7 = 56;        //!< CO output terminal number 7, see #MELDALIA_SignalRouting

        public const int MELDALIA_CI_Trigger_0 = 57;    //!< trigger of counter input 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_1 = 58;    //!< trigger of counter input 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_2 = 59;    //!< trigger of counter input 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_3 = 60;    //!< trigger of counter input 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_4 = 61;    //!< trigger of counter input 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_5 = 62;    //!< trigger of counter input 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_6 = 63;    //!< trigger of counter input 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_Trigger_7 = 64;    //!< trigger of counter input 7, see #MELDALIA_SignalRouting

        public const int MELDALIA_CO_Trigger_0 = 65;    //!< trigger of counter output 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_1 = 66;    //!< trigger of counter output 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_2 = 67;    //!< trigger of counter output 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_3 = 68;    //!< trigger of counter output 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_4 = 69;    //!< trigger of counter output 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_5 = 70;    //!< trigger of counter output 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_6 = 71;    //!< trigger of counter output 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_CO_Trigger_7 = 72;    //!< trigger of counter output 7, see #MELDALIA_SignalRouting

        /// <summary>
        /// These sample clock codes reuse the exact values 57 to 64 of the CI trigger codes above.
        /// The call they are passed to decides which one is meant, so a lookup or switch that holds
        /// both sets will collide.
        /// </summary>
        public const int MELDALIA_CI_SampleClock_0 = 57;//!< sample clock of counter input 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_1 = 58;//!< sample clock of counter input 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_2 = 59;//!< sample clock of counter input 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_3 = 60;//!< sample clock of counter input 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_4 = 61;//!< sample clock of counter input 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_5 = 62;//!< sample clock of counter input 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_6 = 63;//!< sample clock of counter input 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_CI_SampleClock_7 = 64;//!< sample clock of counter input 7, see #MELDALIA_SignalRouting

        //signal source equip to board terminals
        public const int MELDALIA_Source_CI_Trigger_0 = 24;  //!< from trigger of counter input 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_1 = 25;  //!< from trigger of counter input 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_2 = 26;  //!< from trigger of counter input 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_3 = 27;  //!< from trigger of counter input 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_4 = 28;  //!< from trigger of counter input 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_5 = 29;  //!< from trigger of counter input 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_6 = 30;  //!< from trigger of counter input 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_Trigger_7 = 31;  //!< from trigger of counter input 7, see #MELDALIA_SignalRouting

        public const int MELDALIA_Source_CO_Trigger_0 = 32;  //!< from trigger of counter output 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_1 = 33;  //!< from trigger of counter output 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_2 = 34;  //!< from trigger of counter output 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_3 = 35;  //!< from trigger of counter output 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_4 = 36;  //!< from trigger of counter output 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_5 = 37;  //!< from trigger of counter output 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_6 = 38;  //!< from trigger of counter output 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Trigger_7 = 39;  //!< from trigger of counter output 7, see #MELDALIA_SignalRouting

        public const int MELDALIA_Source_CI_SampleClock_0 = 8;//!< from sample clock of counter input 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_1 = 9;//!< from sample clock of counter input 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_2 = 10;//!< from sample clock of counter input 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_3 = 11;//!< from sample clock of counter input 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_4 = 12;//!< from sample clock of counter input 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_5 = 13;//!< from sample clock of counter input 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_6 = 14;//!< from sample clock of counter input 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CI_SampleClock_7 = 15;//!< from sample clock of counter input 7, see #MELDALIA_SignalRouting

        //debug signal, used only for debug, all not connect to board terminals
        public const int MELDALIA_DEBUG_Internal_50M = 49; //!< from internal base 50M
        public const int MELDALIA_DEBUG_Internal_5M = 50; //!< from internal base 5M
        public const int MELDALIA_DEBUG_Internal_100K = 51; //!< from internal base 100K

        //from CO output
        public const int MELDALIA_Source_CO_Out_0 = 52;  //!< from CO output 0, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_1 = 53;  //!< from CO output 1, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_2 = 54;  //!< from CO output 2, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_3 = 55;  //!< from CO output 3, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_4 = 56;  //!< from CO output 4, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_5 = 57;  //!< from CO output 5, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_6 = 58;  //!< from CO output 6, see #MELDALIA_SignalRouting
        public const int MELDALIA_Source_CO_Out_7 = 59;  //!< from CO output 7, see #MELDALIA_SignalRouting

        /// <summary>
        /// This shares 60 with MELDALIA_CI_Trigger_3 and MELDALIA_CI_SampleClock_3, and it is valid
        /// only in the source position.
        /// </summary>
        public const int MELDALIA_Constant0 = 60;  //!< constant 0 singnal output, see #MELDALIA_SignalRouting

        // Sample Clock Source
        public const int MELDALIA_CI_NoClk = 0;        //!< used as a sole channel
        public const int MELDALIA_CI_ImplicitClk = 1;  //!< trigger from Counter0 or Counter1
        public const int MELDALIA_CI_InternalClk = 2;  //!< use internal timebase as sample clock
        public const int MELDALIA_CI_ExternalClk = 3;  //!< use exernal timebase as smaple clock

        /// <summary>
        /// Idle level values for the IdleState argument of MELDALIA_CO_SetCounterParament.
        /// </summary>
        public const int MELDALIA_CO_LowLevel = 0;
        public const int MELDALIA_CO_HighLevel = 1;

        //trigger type
        public const int MELDALIA_TriggerType_Immediately = 0;    //!< immediately triggered by calling the #MELDALIA_CI_Start or #MELDALIA_CO_Start instruction
        public const int MELDALIA_TriggerType_Digital = 1;        //!< digital trigger input, set the trigger parameter by calling the #MELDALIA_CI_SetDigitalStartTrigger or #MELDALIA_CO_SetDigitalStartTrigger instruction
        /// <summary>
        /// The value 2 is not defined here. Soft is 3, so the codes cannot be treated as a dense
        /// 0..N range.
        /// </summary>
        public const int MELDALIA_TriggerType_Soft = 3;           //!< software trigger by calling the #MELDALIA_CI_SendSoftTrigger instruction

        //trigger edge
        public const int MELDALIA_DigitalTriggerEdge_Rising = 0;   //!< digital rising edge trigger
        public const int MELDALIA_DigitalTriggerEdge_Falling = 1;   //!< digital falling edge trigger

        // Level Standard
        public const int MELDALIA_Level_1p8 = 0x0;       //!< Corresponding to 1.8V level standard
        public const int MELDALIA_Level_2p5 = 0x1;       //!< Corresponding to 2.5V level standard
        public const int MELDALIA_Level_3p3 = 0x2;       //!< Corresponding to 3.3V level standard
        public const int MELDALIA_Level_5p0 = 0x3;       //!< Corresponding to 5.0V level standard

        // Sync Mode
        public const int MELDALIA_SyncMode_Sole = 0x0;   //!< Single working mode
        public const int MELDALIA_SyncMode_Master = 0x1;   //!< Counter or CO main channel
        public const int MELDALIA_SyncMode_Slave = 0x2;   //!< Counter or CO assist channel

        //counter input event signal waiting state
        public const int MELDALIA_CI_CounterEventSignalIdleState_Low = 0;
        public const int MELDALIA_CI_CounterEventSignalIdleState_High = 1;

        //IMPORT DLL FILE
        public const string ZALBERIO_DLL_FILE_NAME = "JY5211Core.dll";

        #region Device Manage API

        /// <summary>
        /// Every import uses Cdecl. A mismatch with the native export unbalances the stack on
        /// return. All calls return an int status code that the caller must check.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_Open(int slotNumber, out IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_OpenByName(string cardName, out IntPtr hDevice);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_GetDeviceID(IntPtr hDevice, out int deviceID);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_GetDeviceSerialNumber(IntPtr hDevice, byte[] serialNumber, int length = 10);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_Close(IntPtr hDevice);


        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_SetPFIPower(IntPtr hDevice, int levelStandard);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_SetPFIFilter(IntPtr hDevice, int line, bool filterEnabled, int minPulseWidth, out int actualMinPulseWidth);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_SetDeviceReferenceClock(IntPtr hDevice, int refClkSource, int refClkSourceFreq);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_GetCurrentReferenceClock(IntPtr hDevice, out int refClkSource);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_GetReferenceClockLockedState(IntPtr hDevice, out int locked);

        /// <summary>
        /// Source and terminal codes are separate numbering spaces. sourceSignal takes a
        /// MELDALIA_Source_ or DEBUG code and terminal takes a PFI, PXITrig, CO_Out, trigger or
        /// sample clock code, so the same integer can name different signals in the two arguments.
        /// </summary>
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_SignalRouting(IntPtr hDevice, int sourceSignal, int terminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_DisconnectSignalRouting(IntPtr hDevice, int terminal);

        #endregion
        #region Counter Input API
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_EnableChannel(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetCounterType(IntPtr hDevice, uint channel, int measureType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetZReloadEnabled(IntPtr hDevice, uint channel, bool zSignalEnable);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetCounterParament(IntPtr hDevice, uint channel, uint initCount, int countDirection);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetSourceTermianl(IntPtr hDevice, uint channel, int sourceTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetGateTermianl(IntPtr hDevice, uint channel, int gateTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetAuxTermianl(IntPtr hDevice, uint channel, int auxTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetEdgeCountEventTerminal(IntPtr hDevice, uint channel, int evtTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetEdgeCountEvent(IntPtr hDevice, uint channel, int idleState, uint threshold);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetSignalReverse(IntPtr hDevice, uint channel, int reverseMask);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetOutTermianl(IntPtr hDevice, uint channel, int outTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetSampleMode(IntPtr hDevice, uint channel, int mode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetSampleClock(IntPtr hDevice, uint channel, int clkSource, int externalSampleClkTerminal, double SampleRate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetTimebase(IntPtr hDevice, uint channel, int timebaseSrc, double externalTimebaseFreq, out double actualTimebaseFreq);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetSamplesToAcquire(IntPtr hDevice, uint channel, uint samplesToAcquire);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_ReadSingleCountValue(IntPtr hDevice, uint channel, out uint countValue);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_ReadSingleMeasureValue(IntPtr hDevice, uint channel, out double measureValue1, out double measureValue2, int timeout);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_ReadCountValues(IntPtr hDevice, uint channel, uint[] countValues, uint dataLength, int timeout, out ulong actualReadLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_ReadMeasureValues(IntPtr hDevice, uint channel, double[] measureValues1, double[] measureValues2, uint dataLength, int timeout, out ulong actualReadLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_Start(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_Stop(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_CheckBufferStatus(IntPtr hDevice, uint channel, out ulong avaliableSamples, out ulong transferedSamples, out bool overrun);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SetPauseTriggerLevel(IntPtr hDevice, uint channel, bool enable, int pauseTriggerActiveLevel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_SendSoftTrigger(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CI_ConfigSync(IntPtr hDevice, uint channel, int syncMode, int terminal);

        #endregion
        #region Counter Output API
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_EnableChannel(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetCounterParament(IntPtr hDevice, uint channel, int pulseCount, int IdleState, double delay);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetSourceTermianl(IntPtr hDevice, uint channel, int sourceTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetTimebase(IntPtr hDevice, uint channel, int timebaseSrc, double externalTimebaseFreq, out double actualTimebaseFreq);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetOutTermianl(IntPtr hDevice, uint channel, int OutTerminal);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetSampleMode(IntPtr hDevice, uint channel, int mode);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetSamplesToUpdate(IntPtr hDevice, uint channel, uint samplesToUpdate);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetFrequency(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetFrequencyOnFly(IntPtr hDevice, uint channel, uint highTicks, uint lowTicks);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_Start(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_Stop(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_WriteData(IntPtr hDevice, uint channel, uint[] dataBuffer, uint dataLength, int timeout, out uint actualWriteLength);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_CheckBufferStatus(IntPtr hDevice, uint channel, out uint bufferAvailable, out ulong samplesTransfered, out bool underflow);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_CheckCounterStatus(IntPtr hDevice, uint channel, out uint pulseTransfered, out bool underflow);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetStartTriggerType(IntPtr hDevice, uint channel, int triggerType);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SetDigitalStartTrigger(IntPtr hDevice, uint channel, int triggerSource, int triggerEdge);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_SendSoftTrigger(IntPtr hDevice, uint channel);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_CO_ConfigSync(IntPtr hDevice, uint channel, int syncMode, int terminal);

        #endregion
        #region General Purpose Input/Output API
        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_DI_EnableLines(IntPtr hDevice, uint[] lines, uint linesCount);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_DI_ReadSinglePoint(IntPtr hDevice, uint[] lines, uint linesCount, uint[] regValues);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_DO_EnableLines(IntPtr hDevice, uint[] lines, uint linesCount);

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_DO_WriteSinglePoint(IntPtr hDevice, uint[] lines, uint linesCount, uint[] regValues);
        #endregion

        [DllImport(ZALBERIO_DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MELDALIA_SetDeviceStatusLed(IntPtr hDevice, bool enable, double frequency);
    }
}
