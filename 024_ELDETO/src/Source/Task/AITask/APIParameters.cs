/*
 * Mutable holder for the values passed to and returned from driver calls for one analog-input
 * task, shared by reference between the task's classes. DataScaler reads ModuleNum, AdRanges,
 * wChanCfg and the cold-junction lists from it while scaling.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ELDETO.Source.Task.AITask
{
    class APIParameters
    {
        internal ushort ModuleNum;
        internal UInt16[] Channels;
        internal UInt16 NumChans;
        internal UInt16[] AdRanges;
        internal SpinLock QueueLock;
        internal UInt32 totalReadSamples;
        internal UInt16 wTrigCtrl;
        internal UInt32[] SingleRawBuffer;
        internal double[] SingleBuffer;
        /// <summary>
        /// DataScaler indexes this array by hardware channel id, so ids used with it must be below
        /// 4.
        /// </summary>
        internal UInt16[] wChanCfg = new UInt16[4];
        internal UInt16 wPollSpeed = 00009;
        internal UInt16[] wMAvgStageCh = new UInt16[4];
        internal UInt16 wThermoType = 0x0001;
        internal int fValue;
        internal UInt32 fScaleADC;
        internal double fColdJuncTemp;
        internal double fTemp;
        internal UInt32 AccessCnt;
        internal byte Stopped;
        internal IntPtr ContBuffer = IntPtr.Zero;
        internal IntPtr FiniteBuffer = IntPtr.Zero;
        internal UInt16 SyncMode = 1;
        internal bool EnableDbBuf;
        internal UInt32 ReadCount;
        internal Int32 SampleRate;
        internal byte HalfReady;
        internal bool StopFlag;
        internal UInt32[] ReadBuf;
        internal UInt32 dwTimeOut;
        internal bool HasThermoCouple;
        /// <summary>
        /// Read in step with scaleColdCounts: entry j gives the cold-junction temperature used for
        /// the next scaleColdCounts[j] sample rows. Both lists start empty.
        /// </summary>
        internal List<double> scaleColdJunc = new List<double>(10);
        internal List<int> scaleColdCounts = new List<int>(10);
        internal Queue<double> fColdFuncs;
        internal int fColdCount;
        internal int singleWriteCount;
    }
}
