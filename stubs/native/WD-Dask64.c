/* Stand-in for the WD-series digitizer library WD-Dask64.dll (card register, channel/trigger setup,
   DMA buffers, finite, double-buffered and SDRAM acquisition). One card of each type, number 0, answers a
   register; its card ID is its type, so a run knows its card.
   Acquisition fills the caller's registered buffers with signed 16-bit samples computed from the sample
   index and the channel (see wave); a finite, retriggered or SDRAM run is done, and a double-buffer half
   ready, once its samples' time has passed at the scan interval, counted in ticks of the card's timebase:
   80 MHz for the 9834 cards (types 0x37, 0x39), 200 MHz for any other; a retriggered run into one buffer
   completes one shot (its samples over the retrigger count) each such time. Every call succeeds. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <time.h>

static struct
{
    void *buf[2];
    uint32_t size[2];        /* samples (all channels) each registered buffer holds */
    int nbuf, dbf, next_buf;
    uint16_t nch, ch[64];
    uint32_t read_count;     /* samples per channel of one half (double buffer) or of the whole run */
    uint32_t scan_ticks;
    uint32_t retrig;         /* retrigger count (0: no end) */
    uint64_t index;          /* next sample index per channel */
    uint64_t halves;         /* halves or retriggered shots handed out since the start */
    uint64_t left;           /* samples (all channels) still to move in an SDRAM run */
    double t0;
} ai;

static double timebase_hz = 200e6;

#include "clock.h"

/* 1/4 full scale sine of period 100 samples, offset by channel * 1/32 full scale */
static int16_t wave(uint64_t n, int channel)
{
    return (int16_t)lround(8192.0 * sin(2 * M_PI * (double)(n % 100) / 100.0) + 1024.0 * channel);
}

/* scans (samples per channel) produced since the start at the scan interval */
static double scans(void)
{
    return (now() - ai.t0) * timebase_hz / ai.scan_ticks;
}

/* fills count samples (interleaved over the scan list) into buf and advances the sample index */
static void fill(void *buf, uint32_t count)
{
    int16_t *p = buf;
    uint32_t scans = ai.nch ? count / ai.nch : 0;
    for (uint32_t i = 0; i < scans; i++)
        for (int k = 0; k < ai.nch; k++)
            *p++ = wave(ai.index + i, ai.ch[k]);
    ai.index += scans;
}

short WD_Register_Card(uint16_t cardType, uint16_t cardNum) { return cardNum == 0 ? (short)cardType : -1; }
short WD_Release_Card(uint16_t card) { return 0; }
void *WD_Buffer_Alloc(uint16_t card, uint32_t bytes) { return calloc(1, bytes); }
short WD_Buffer_Free(uint16_t card, void *buf) { free(buf); return 0; }
short WD_AI_CH_Config(uint16_t card, short channel, uint16_t range) { return 0; }
short WD_AI_CH_ChangeParam(uint16_t card, short channel, uint16_t param, uint16_t value) { return 0; }
short WD_AI_Config(uint16_t card, uint16_t timebase, int dutyRestore, uint16_t convSrc, int doubleEdged, int autoReset) { return 0; }
short WD_AI_Trig_Config(uint16_t card, uint16_t mode, uint16_t source, uint16_t action, uint16_t channel, double level,
                        uint32_t post, uint32_t pre, uint32_t delay, uint32_t count)
{
    ai.retrig = count;
    return 0;
}
short WD_AI_Set_Mode(uint16_t card, uint16_t mode, uint16_t option) { return 0; }
short WD_SoftTriggerGen(uint16_t card, uint8_t op) { return 0; }
short WD_SSI_SourceConn(uint16_t card, uint16_t signal) { return 0; }
short WD_SSI_SourceClear(uint16_t card) { return 0; }
short WD_Route_Signal(uint16_t card, uint16_t signal, uint16_t polarity, uint16_t dir) { return 0; }
short WD_Signal_DisConn(uint16_t card, uint16_t signal, uint16_t polarity) { return 0; }

short WD_AI_AsyncDblBufferMode(uint16_t card, int enable)
{
    ai.dbf = enable;
    ai.nbuf = 0;
    return 0;
}

short WD_AI_ContBufferSetup(uint16_t card, void *buf, uint32_t count, uint16_t *bufId)
{
    ai.nbuf %= 2;
    ai.buf[ai.nbuf] = buf;
    ai.size[ai.nbuf] = count;
    *bufId = (uint16_t)ai.nbuf++;
    return 0;
}

short WD_AI_ContBufferReset(uint16_t card)
{
    ai.nbuf = 0;
    return 0;
}

short WD_AI_ContReadMultiChannels(uint16_t card, uint16_t numChans, const uint16_t *chans, uint16_t bufId, uint32_t readCount,
                                  uint32_t scanIntrv, uint32_t sampIntrv, uint16_t syncMode)
{
    ai.nch = numChans > 64 ? 64 : numChans;
    for (int k = 0; k < ai.nch; k++)
        ai.ch[k] = chans[k];
    ai.read_count = readCount;
    ai.scan_ticks = scanIntrv ? scanIntrv : 1;
    timebase_hz = card == 0x37 || card == 0x39 ? 80e6 : 200e6;
    ai.index = ai.halves = 0;
    ai.next_buf = bufId;
    ai.left = (uint64_t)readCount * ai.nch;
    ai.t0 = now();
    return 0;
}

/* finite run: done once its scans' time has passed; the whole run then lands in the first buffer */
short WD_AI_AsyncCheck(uint16_t card, uint8_t *stopped, uint32_t *accessCnt)
{
    uint32_t count = ai.read_count * ai.nch;
    if (count > ai.size[0])
        count = ai.size[0];
    *stopped = scans() >= ai.read_count;
    *accessCnt = *stopped ? count : 0;
    if (*stopped)
        fill(ai.buf[0], count);
    return 0;
}

short WD_AI_AsyncDblBufferHalfReady(uint16_t card, uint8_t *halfReady, uint8_t *stopFlag)
{
    int b = ai.next_buf;
    *halfReady = *stopFlag = 0;
    if ((now() - ai.t0) * timebase_hz / ai.scan_ticks < (double)(ai.halves + 1) * (ai.size[b] / (ai.nch ? ai.nch : 1)))
        return 0;
    fill(ai.buf[b], ai.size[b]);
    ai.halves++;
    ai.next_buf = (b + 1) % (ai.nbuf ? ai.nbuf : 1);
    *halfReady = 1;
    return 0;
}

/* retriggered run: with one buffer, a shot (the run's scans over the retrigger count) completes each time its
   scans' time passes, up to the count and no more than the buffer holds; the shots fill it one after another,
   idx counts those completed and the call after the last one reports the stop. With two, once the time of the
   next buffer's records has passed they are in it, idx tells which, and the task stops */
short WD_AI_AsyncReTrigNextReady(uint16_t card, uint8_t *ready, uint8_t *stop, uint32_t *idx)
{
    int b = ai.next_buf;
    *ready = *stop = 0;
    *idx = (uint32_t)b;
    if (ai.nbuf < 2) {
        uint32_t shot = ai.read_count / (ai.retrig ? ai.retrig : 1);
        uint64_t most = ai.size[0] / (shot * ai.nch), shots = (uint64_t)(scans() / shot);
        if (ai.retrig && most > ai.retrig)
            most = ai.retrig;
        shots = shots < most ? shots : most;
        *stop = ai.halves >= most;
        *ready = shots > ai.halves;
        *idx = (uint32_t)shots;
        for (; ai.halves < shots; ai.halves++)
            fill((int16_t *)ai.buf[0] + ai.halves * shot * ai.nch, shot * ai.nch);
        return 0;
    }
    if (scans() < (double)(ai.halves + 1) * (ai.size[b] / (ai.nch ? ai.nch : 1)))
        return 0;
    fill(ai.buf[b], ai.size[b]);
    ai.halves++;
    ai.next_buf = (b + 1) % (ai.nbuf ? ai.nbuf : 1);
    *ready = *stop = 1;
    *idx = (uint32_t)b;
    return 0;
}

/* SDRAM run: converted once its scans' time has passed */
short WD_AI_ConvertCheck(uint16_t card, uint8_t *stopped)
{
    *stopped = scans() >= ai.read_count;
    return 0;
}

/* SDRAM run: moves up to size samples of what is left into the buffer */
short WD_AI_DMA_TransferBySize(uint16_t card, float timeout, uint16_t bufId, uint32_t size, uint32_t *transferCount,
                               uint32_t *remainCount, uint8_t *stopped)
{
    uint32_t count = ai.left < size ? (uint32_t)ai.left : size;
    fill(ai.buf[bufId % 2], count);
    ai.left -= count;
    *transferCount = count;
    *remainCount = (uint32_t)ai.left;
    *stopped = ai.left == 0;
    return 0;
}

short WD_AI_AsyncClear(uint16_t card, uint32_t *startPos, uint32_t *accessCnt)
{
    *startPos = 0;
    *accessCnt = 0;
    return 0;
}

/* ---- 019 IxviTra / 015 JalnoTia (69834 cards): PXI slot register, full range, waveform measurement,
   and what the card check reads: the serial number of the stand-in card and an EEPROM left blank
   (every word reads 0xFFFF), which holds no check code. ---- */
#include <string.h>

short WD_Register_Card_By_PXISlot_GA(uint16_t cardType, uint16_t slot) { return -1; }

/* peak-to-peak volts of a range code: 1 +-10 V, 2 +-5 V, 3 +-1 V, 4 +-0.5 V, 5 +-0.1 V */
double WD_GetADFullRange(uint16_t range)
{
    static const double full[] = { 0, 20, 10, 2, 1, 0.2 };
    return range < 6 ? full[range] : 0;
}

/* amplitude and time measures of the caller's waveform (rate in kS/s); the record starts with
   max, min, mean, p2p, std, rms, period (s), freq (Hz), neg/pos width (s), neg/pos duty cycle (0-1) */
short WD_MeasureStatistic(uint16_t card, double rateKS, double fullRange, const double *data, uint32_t count, double *record, void *histogram)
{
    double max = data[0], min = data[0], sum = 0, sq = 0;
    for (uint32_t i = 0; i < count; i++) {
        max = data[i] > max ? data[i] : max;
        min = data[i] < min ? data[i] : min;
        sum += data[i];
        sq += data[i] * data[i];
    }
    double mean = sum / count, mid = (max + min) / 2, dt = 1 / (rateKS * 1000);
    long first = -1, last = -1, edges = 0, high = 0;
    for (uint32_t i = 1; i < count; i++) {
        if (data[i - 1] < mid && data[i] >= mid) {
            first = first < 0 ? (long)i : first;
            last = i;
            edges++;
        }
        if (first >= 0 && data[i] >= mid)
            high++;
    }
    for (uint32_t i = last > 0 ? (uint32_t)last : count; i < count; i++)
        high -= data[i] >= mid;
    double period = edges > 1 ? (last - first) * dt / (edges - 1) : 0;
    double duty = edges > 1 ? (double)high / (last - first) : 0;
    double values[12] = { max, min, mean, max - min, sqrt(sq / count - mean * mean), sqrt(sq / count), period,
                          period > 0 ? 1 / period : 0, (1 - duty) * period, duty * period, 1 - duty, duty };
    memcpy(record, values, sizeof(values));
    return 0;
}

short WD_GetSerialNumber(uint16_t card, uint8_t *sn, uint8_t numToRead, uint8_t *readCnt)
{
    static const char serial[] = "SN69834000";
    uint8_t n = numToRead < sizeof(serial) - 1 ? numToRead : sizeof(serial) - 1;
    memcpy(sn, serial, n);
    *readCnt = n;
    return 0;
}

uint32_t I2C_EEReadEx3(uint16_t card, uint32_t bank, uint32_t bankSize, uint32_t addr, uint32_t width)
{
    return width >= 4 ? 0xFFFFFFFFu : (1u << (8 * width)) - 1;
}
