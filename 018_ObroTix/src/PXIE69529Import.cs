/*
 * Declares the DSA-Dask64 native calls used by the ObroTix code. They cover card registration by
 * number or by ID, sample rate setup, per-channel configuration, buffered acquisition with polling
 * and clearing, conversion of raw readings to volts, trigger setup and routing, and multi-card
 * synchronization. Every function returns a short.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroTix
{
    /// <summary>
    /// DSA-Dask64.dll library import declarations
    /// </summary>
    internal class PXIE69529Import
    {
        /// <summary>
        /// Every DllImport in this class names this constant.
        /// </summary>
        public const string DSA_DLL_FILE_NAME = "DSA-Dask64.dll";

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_Register_Card(ushort cardType, ushort cardNum);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_Register_Card_ByID(ushort cardType, ushort cardNum);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_Release_Card(ushort cardID);

        /// <summary>
        /// The requested rate goes in as a double, and the rate the card reports comes back through
        /// actualRate.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_ConfigSpeedRate(ushort cardID, ushort fncType, ushort clockSource, double sampleRate, out double actualRate);

        /// <summary>
        /// A single call both enables or disables the channel and sets its range and configuration.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_9529_ConfigChannel(ushort cardID, ushort channel, bool enable, ushort adRange, ushort config);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_AsyncDblBufferMode(ushort cardID, bool enable);

        /// <summary>
        /// One ID comes back per call, and DSA_AI_ContReadChannel later receives these IDs as an
        /// array.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_ContBufferSetup(ushort cardID, IntPtr buffer, uint readCount, out ushort bufferID);

        /// <summary>
        /// Takes an array of buffer IDs, unlike the single bufId of the WD and D2K read calls.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_ContReadChannel(ushort cardID, ushort numChans, ushort fncType, ushort[] bufferIDs, uint readCount, ushort option, ushort syncMode);

        /// <summary>
        /// Flags here are bool, which default marshalling maps to a 4-byte Win32 BOOL rather than
        /// the single bytes used in the WD and D2K imports.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_AsyncCheck(ushort cardID, out bool stopped, out uint accessCnt);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_AsyncDblBufferHalfReady(ushort cardID, out bool halfReady, out bool stopFlag);

        /// <summary>
        /// The ready trigger count is a ushort here, while the WD and D2K versions return a uint.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_AsyncReTrigNextReady(ushort cardID, out bool ready, out bool stopFlag, out ushort rdyTrigCnt);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_AsyncClear(ushort cardID, out uint accessCnt);

        /// <summary>
        /// Converts count raw int readings from readingArray into voltageArray using the given
        /// range code, so both arrays need at least count elements.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_AI_ContVScale(ushort cardID, ushort adRange, int[] readingArray, double[] voltageArray, int count);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_TRG_Config(ushort cardID, ushort fncType, ushort trigMode, ushort reTrigCount, uint delayCount);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_TRG_ConfigAnalogTrigger(ushort cardID, ushort channel, ushort condition, double level);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_TRG_SoftTriggerGen(ushort cardID);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_TRG_SourceConn(ushort cardID, ushort terminal);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_TRG_SourceClear(ushort cardID);

        /// <summary>
        /// Sets the topology and the sync pulse terminal for multi-card operation; the ObroTix
        /// AISync settings feed values of this kind.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_SYN_ConfigMultiCard(ushort cardID, ushort topology, ushort syncPulseTerminal);

        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_SYN_SyncStart(ushort cardID);

        /// <summary>
        /// The status comes back as a ushort through out, so it can be polled after
        /// DSA_SYN_SyncStart.
        /// </summary>
        [DllImport(DSA_DLL_FILE_NAME)]
        public static extern short DSA_SYN_CheckMultiCardStatus(ushort cardID, out ushort status);
    }
}
