/*
 * Declares the WD-Dask64.dll entry points the 69852 device code calls, visible only inside this
 * assembly. JYPXIe69852Device calls WD_Register_Card with card type 0, treats a negative short as
 * failure, passes the ID as UInt16 to later calls and calls WD_Release_Card in its finalizer.
 * Buffers from WD_Buffer_Alloc are native memory to be handed back through WD_Buffer_Free, and the
 * bufferId set by WD_AI_ContBufferSetup is the bufId the read and DMA transfer calls take.
 */
using System;
using System.Runtime.InteropServices;

namespace JYPXIe69852
{
    /// <summary>
    /// WD-Dask64.dll library import declarations
    /// </summary>
    internal class PXIE69852Import
    {
        public const string WD_DLL_FILE_NAME = "WD-Dask64.dll";

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Register_Card(ushort cardType, ushort cardNum);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Release_Card(ushort cardNumber);

        /// <summary>
        /// Returns an IntPtr rather than a status; the garbage collector does not reclaim this
        /// memory.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern IntPtr WD_Buffer_Alloc(ushort cardNumber, uint size);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Buffer_Free(ushort cardNumber, IntPtr buffer);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_CH_Config(ushort cardNumber, short channel, ushort adRange);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_CH_ChangeParam(ushort cardNumber, short channel, ushort adChParam, ushort value);

        /// <summary>
        /// Each bool is marshaled as a four-byte Win32 BOOL, because no MarshalAs attribute is
        /// given.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_Config(ushort cardNumber, ushort timeBase, bool adDutyRestore, ushort convSrc, bool doubleEdged, bool bufAutoReset);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_Trig_Config(ushort cardNumber, ushort trigMode, ushort trigSrc, ushort trigPol, ushort anaTrigChan, double anaTrigLevel,
                                                     uint postTrigScans, uint preTrigScans, uint trigDelayTicks, uint reTrgCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_Set_Mode(ushort cardNumber, ushort modeCtrl, ushort iterCnt);

        /// <summary>
        /// enable crosses as a four-byte BOOL as well.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_AsyncDblBufferMode(ushort cardNumber, bool enable);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_ContBufferSetup(ushort cardNumber, IntPtr buffer, uint readCount, out ushort bufferId);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_ContBufferReset(ushort cardNumber);

        /// <summary>
        /// chans goes across as a native ushort array and numChans tells the library how many
        /// entries to read, so numChans should not exceed chans.Length.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_ContReadMultiChannels(ushort cardNumber, ushort numChans, ushort[] chans, ushort bufId, uint readCount,
                                                               uint scanIntrv, uint sampIntrv, ushort syncMode);

        /// <summary>
        /// Flags come back through out parameters; the return value carries only the status.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_AsyncCheck(ushort cardNumber, out byte stopped, out uint accessCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_AsyncDblBufferHalfReady(ushort cardNumber, out byte halfReady, out byte stopFlag);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_AsyncReTrigNextReady(ushort cardNumber, out byte ready, out byte stopFlag, out uint rdyTrigCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_ConvertCheck(ushort cardNumber, out byte stopped);

        /// <summary>
        /// timeout is a float, so a double argument needs an explicit cast.
        /// </summary>
        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_DMA_TransferBySize(ushort cardNumber, float timeout, ushort bufId, uint size,
                                                            out uint transferCount, out uint remainCount, out byte stopped);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_AI_AsyncClear(ushort cardNumber, out uint startPos, out uint accessCnt);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_SoftTriggerGen(ushort cardNumber, byte op);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Route_Signal(ushort cardNumber, ushort signal, ushort polarity, ushort dir);

        [DllImport(WD_DLL_FILE_NAME)]
        public static extern short WD_Signal_DisConn(ushort cardNumber, ushort signal, ushort polarity);
    }
}
