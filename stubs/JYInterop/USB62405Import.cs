// Stand-in for JYInterop.USB62405Import, the outside interop class of the 4-channel USB card of 002 OBNORIA, which no
// folder holds: a plain device. Card 0 registers as card ID 0. Acquisition delivers signed 24-bit samples (in 32-bit
// words) computed from the sample index and the channel (see Wave), interleaved by scan for the channels started; a
// single-buffer or retriggered run is done, and a double-buffer half ready, once its samples' time has passed at the
// sample rate. Scaling maps 24-bit full scale onto 10 V. A DI read of the port gives back what DO last wrote. Every call succeeds.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JYInterop
{
    public static class USB62405Import
    {
        private static ushort[] _chans = new ushort[0];
        private static IntPtr _buffer;
        private static uint _readCount;         // samples (all channels) of the run
        private static double _rate = 1;
        private static bool _dbf;
        private static ulong _index;            // next scan index
        private static uint _halves;            // double-buffer halves handed out
        private static readonly Stopwatch _clock = new Stopwatch();
        private static uint _port;              // what DO last wrote

        /// <summary>
        /// 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale.
        /// </summary>
        private static int Wave(ulong n, int channel)
        {
            return (int)Math.Round((0.25 * Math.Sin(2 * Math.PI * (n % 100) / 100.0) + channel / 32.0) * 8388608.0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Writes count samples (all channels) at element offset start and moves on by their scans.
        /// </summary>
        private static void Fill(IntPtr buffer, uint start, uint count)
        {
            int nch = _chans.Length;
            for (uint k = 0; k < count && nch > 0; k++)
            {
                Marshal.WriteInt32(buffer, (int)(start + k) * 4, Wave(_index + k / (uint)nch, _chans[k % nch]));
            }
            _index += nch > 0 ? count / (uint)nch : 0;
        }

        /// <summary>
        /// The run's samples have all been produced at the sample rate since its start.
        /// </summary>
        private static bool RunDone
        {
            get { return _clock.Elapsed.TotalSeconds * _rate >= _readCount / Math.Max(_chans.Length, 1); }
        }

        public static short UD_Register_Card(ushort cardType, ushort cardNum)
        {
            return (short)(cardNum == 0 ? 0 : -1);
        }

        public static short UD_Release_Card(ushort cardID) { return 0; }

        public static short UD_AI_2405_Chan_Config(ushort cardID, ushort chan0, ushort chan1, ushort chan2, ushort chan3) { return 0; }

        public static short UD_AI_2405_Trig_Config(ushort cardID, ushort clkConfig, ushort trigConfig, ushort chipConfig,
            uint lsCount, uint preTrigCount, uint hsCount, uint threshold) { return 0; }

        public static short UD_DIO_2405_Config(ushort cardID, ushort part1, ushort part2) { return 0; }

        public static short UD_AI_AsyncDblBufferMode(ushort cardID, bool enable)
        {
            _dbf = enable;
            return 0;
        }

        public static short UD_AI_ContReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] ranges,
            IntPtr buffer, uint readCount, double sampleRate, ushort syncMode)
        {
            _chans = new ushort[numChans];
            Array.Copy(chans, _chans, numChans);
            _buffer = buffer;
            _readCount = readCount;
            _rate = sampleRate;
            _index = 0;
            _halves = 0;
            _clock.Restart();
            return 0;
        }

        /// <summary>
        /// A single-buffer run is done once its samples' time has passed: its whole buffer is then filled.
        /// </summary>
        public static short UD_AI_AsyncCheck(ushort cardID, out byte stopped, out uint accessCnt)
        {
            stopped = (byte)(RunDone ? 1 : 0);
            if (!_dbf && stopped == 1)
            {
                Fill(_buffer, 0, _readCount);
            }
            accessCnt = stopped == 1 ? _readCount : 0;
            return 0;
        }

        /// <summary>
        /// A retriggered run has every record in, and stops, once its samples' time has passed.
        /// </summary>
        public static short UD_AI_AsyncReTrigNextReady(ushort cardID, out byte ready, out byte stopped, out uint rdyBufIndexOrCount)
        {
            ready = (byte)(RunDone ? 1 : 0);
            stopped = ready;
            rdyBufIndexOrCount = ready == 1 ? _readCount : 0;
            return 0;
        }

        public static short UD_AI_AsyncDblBufferHalfReady(ushort cardID, out byte ready, out byte stopped)
        {
            int nch = Math.Max(_chans.Length, 1);
            ready = (byte)(_clock.Elapsed.TotalSeconds * _rate >= (_halves + 1) * (double)(_readCount / 2 / nch) ? 1 : 0);
            stopped = 0;
            return 0;
        }

        public static short UD_AI_AsyncDblBufferTransfer32(ushort cardID, IntPtr buffer)
        {
            Fill(buffer, 0, _readCount / 2);
            _halves++;
            return 0;
        }

        public static short UD_AI_AsyncBufferTransfer32(ushort cardID, IntPtr buffer, uint start, uint count)
        {
            Fill(buffer, start, count);
            return 0;
        }

        public static short UD_AI_AsyncClear(ushort cardID, out uint accessCnt)
        {
            accessCnt = _readCount;
            return 0;
        }

        public static short UD_AI_ReadMultiChannels(ushort cardID, ushort numChans, ushort[] chans, ushort[] ranges, uint[] values)
        {
            for (int i = 0; i < numChans; i++)
            {
                values[i] = (uint)Wave(0, chans[i]);
            }
            return 0;
        }

        public static short UD_AI_VoltScale32(ushort cardID, ushort adRange, ushort inType, uint reading, out double voltage)
        {
            voltage = (int)reading / 8388608.0 * 10;
            return 0;
        }

        public static short UD_AI_ContVScale32(ushort cardID, ushort adRange, ushort inType, uint[] readings, double[] voltages, int count)
        {
            for (int i = 0; i < count; i++)
            {
                voltages[i] = (int)readings[i] / 8388608.0 * 10;
            }
            return 0;
        }

        public static short UD_AI_ContVScale32(ushort cardID, ushort adRange, ushort inType, IntPtr readings, IntPtr voltages, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Marshal.WriteInt64(voltages, i * 8, BitConverter.DoubleToInt64Bits(Marshal.ReadInt32(readings, i * 4) / 8388608.0 * 10));
            }
            return 0;
        }

        public static short UD_DI_ReadPort(ushort cardID, ushort port, out uint value)
        {
            value = _port;
            return 0;
        }

        public static short UD_DO_WritePort(ushort cardID, ushort port, uint value)
        {
            _port = value;
            return 0;
        }
    }
}
