// Stand-in for DSAAtlantic2InterfaceForCS.DSAVendorImport, the outside interop class of the 8-channel dynamic
// signal card of 013 BrareRel, which no folder holds: a plain device. Card 0 registers as card ID 0. Acquisition
// fills the registered buffers with signed 24-bit samples (in 32-bit words) computed from the sample index and the
// channel (see Wave), for the enabled channels in ascending order; a single-buffer run is done, and the next double
// buffer ready, once its samples' time has passed at the configured rate; a retriggered run completes a shot of those
// samples each such time, the first shot and one a retrigger (count 0: no end). Scaling maps 24-bit full scale
// onto 10 V (range code 1) or 1 V (range code 10). The multi-card sync status reports every stage ready. Every
// call succeeds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DSAAtlantic2InterfaceForCS
{
    public static class DSAVendorImport
    {
        private static readonly bool[] _enabled = new bool[8];
        private static readonly List<IntPtr> _buffers = new List<IntPtr>();
        private static int[] _chans = new int[0];
        private static uint _readCount;         // samples (all channels) each buffer takes
        private static double _rate = 1;
        private static bool _dbf;
        private static ulong _index;            // next scan index
        private static uint _filled;            // double buffers or retriggered shots handed out
        private static ushort _reTrigCount;
        private static readonly Stopwatch _clock = new Stopwatch();

        /// <summary>
        /// 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale.
        /// </summary>
        private static int Wave(ulong n, int channel)
        {
            return (int)Math.Round((0.25 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + channel / 32.0) * 8388608.0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Fills one registered buffer with the next scans.
        /// </summary>
        private static void Fill(IntPtr buffer)
        {
            int nch = _chans.Length;
            for (uint k = 0; k < _readCount && nch > 0; k++)
            {
                Marshal.WriteInt32(buffer, (int)k * 4, Wave(_index + k / (uint)nch, _chans[k % nch]));
            }
            _index += nch > 0 ? _readCount / (uint)nch : 0;
        }

        /// <summary>
        /// The run's samples (one buffer's worth) have all been produced at the configured rate since its start.
        /// </summary>
        private static bool RunDone
        {
            get { return _clock.Elapsed.TotalSeconds * _rate >= _readCount / Math.Max(_chans.Length, 1); }
        }

        public static short DSA_Register_Card(ushort cardType, ushort cardNum)
        {
            return (short)(cardNum == 0 ? 0 : -1);
        }

        public static short DSA_Release_Card(ushort cardID) { return 0; }

        public static short DSA_ConfigSpeedRate(ushort cardID, ushort fncType, ushort clockSource, double sampleRate, out double actualRate)
        {
            _rate = sampleRate;
            actualRate = sampleRate;
            return 0;
        }

        public static short DSA_AI_9529_ConfigChannel(ushort cardID, ushort channel, bool enable, ushort adRange, ushort config)
        {
            _enabled[channel & 7] = enable;
            return 0;
        }

        public static short DSA_AI_AsyncDblBufferMode(ushort cardID, bool enable)
        {
            _dbf = enable;
            _buffers.Clear();
            return 0;
        }

        public static short DSA_AI_ContBufferSetup(ushort cardID, IntPtr buffer, uint readCount, out ushort bufferID)
        {
            bufferID = (ushort)_buffers.Count;
            _buffers.Add(buffer);
            return 0;
        }

        public static short DSA_AI_ContReadChannel(ushort cardID, ushort numChans, ushort fncType, ushort[] bufferIDs, uint readCount, ushort option, ushort syncMode)
        {
            var chans = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                if (_enabled[i])
                {
                    chans.Add(i);
                }
            }
            _chans = chans.ToArray();
            _readCount = readCount;
            _index = 0;
            _filled = 0;
            _clock.Restart();
            return 0;
        }

        /// <summary>
        /// A single-buffer run is done once its samples' time has passed: its buffer is then filled.
        /// </summary>
        public static short DSA_AI_AsyncCheck(ushort cardID, out bool stopped, out uint accessCnt)
        {
            stopped = RunDone;
            if (!_dbf && _buffers.Count > 0 && stopped)
            {
                Fill(_buffers[0]);
            }
            accessCnt = stopped ? _readCount : 0;
            return 0;
        }

        public static short DSA_AI_AsyncDblBufferHalfReady(ushort cardID, out bool halfReady, out bool stopFlag)
        {
            int nch = Math.Max(_chans.Length, 1);
            halfReady = _buffers.Count > 0 && _clock.Elapsed.TotalSeconds * _rate >= (_filled + 1) * (double)(_readCount / (uint)nch);
            if (halfReady)
            {
                Fill(_buffers[(int)(_filled++ % _buffers.Count)]);
            }
            stopFlag = false;
            return 0;
        }

        /// <summary>
        /// A retriggered run completes a shot each time its samples' time passes, the first and one a retrigger, and then
        /// stops. With one buffer the shots fill it one after another and rdyTrigCnt counts the shots completed; with two
        /// (double-buffer mode) each call hands out the next completed shot in the next buffer, alternating, and
        /// rdyTrigCnt tells which.
        /// </summary>
        public static short DSA_AI_AsyncReTrigNextReady(ushort cardID, out bool ready, out bool stopFlag, out ushort rdyTrigCnt)
        {
            uint shots = (uint)(_clock.Elapsed.TotalSeconds * _rate / (_readCount / Math.Max(_chans.Length, 1)));
            shots = Math.Min(shots, _reTrigCount > 0 ? _reTrigCount + 1u : uint.MaxValue);
            shots = Math.Min(shots, _buffers.Count > 1 ? _filled + 1 : uint.MaxValue);
            ready = _buffers.Count > 0 && shots > _filled;
            rdyTrigCnt = (ushort)(_buffers.Count > 1 ? _filled % 2 : shots);
            while (_buffers.Count > 0 && _filled < shots)
            {
                Fill(_buffers.Count > 1 ? _buffers[(int)(_filled++ % 2)] : _buffers[0] + (int)(_filled++ * _readCount * 4));
            }
            stopFlag = _reTrigCount > 0 && _filled > _reTrigCount;
            return 0;
        }

        public static short DSA_AI_AsyncClear(ushort cardID, out uint accessCnt)
        {
            accessCnt = _readCount;
            return 0;
        }

        public static short DSA_AI_ContVScale(ushort cardID, ushort adRange, int[] readingArray, double[] voltageArray, int count)
        {
            for (int i = 0; i < count; i++)
            {
                voltageArray[i] = readingArray[i] / 8388608.0 * (adRange == 10 ? 1 : 10);
            }
            return 0;
        }

        public static short DSA_TRG_Config(ushort cardID, ushort fncType, ushort trigMode, ushort reTrigCount, uint delayCount)
        {
            _reTrigCount = reTrigCount;
            return 0;
        }

        public static short DSA_TRG_ConfigAnalogTrigger(ushort cardID, ushort channel, ushort condition, double level) { return 0; }

        public static short DSA_TRG_SoftTriggerGen(ushort cardID) { return 0; }

        public static short DSA_TRG_SourceConn(ushort cardID, ushort terminal) { return 0; }

        public static short DSA_SYN_ConfigMultiCard(ushort cardID, ushort topology, ushort syncPulseTerminal) { return 0; }

        public static short DSA_SYN_SyncStart(ushort cardID) { return 0; }

        public static short DSA_SYN_CheckMultiCardStatus(ushort cardID, out ushort status)
        {
            status = 0x07;
            return 0;
        }
    }
}
